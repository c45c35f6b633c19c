/*
 * Is one node of a tree: it holds any object, an index and a list of child nodes. A new node
 * starts with an empty child list and an index of -1, a value that no list position can have.
 */
using System;
using System.Collections.Generic;
namespace ZonesFramework
{
    /// <summary>
    /// This object is used to build the node tree for the condition.  
    /// </summary>
    [Serializable]
    public class ZNode
    {
        /// <summary>
        /// Untyped, so callers must check the type before casting.
        /// </summary>
        private Object m_nodeObject;
        private int m_nodeIndex;
        private List<ZNode> m_zNodes;

        public Object NodeObject
        {
            get { return m_nodeObject; }
            set { m_nodeObject = value; }
        }

        public int NodeIndex
        {
            get { return m_nodeIndex; }
            set { m_nodeIndex = value; }
        }

        public List<ZNode> zNodes
        {
            get { return m_zNodes; }
            set { m_zNodes = value; }
        }

        public ZNode()
        {
            zNodes = new List<ZNode>();
            NodeIndex = -1;
        }
    }
}
