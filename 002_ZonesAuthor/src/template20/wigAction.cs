using System;
using System.Collections.Generic;

namespace ZonesAuthor.template20
{
    /// <summary>
    /// One action of an event's script lines: the action template's Name and its parameter values.
    /// </summary>
    public class wigAction
    {
        #region Class Variables

        private string m_name;
        List<wigParm> m_parms;
        #endregion

        #region Properties

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public List<wigParm> Parms
        {
            get { return m_parms; }
            set { m_parms = value; }
        }
        #endregion

        public wigAction()
        {
            Parms = new List<wigParm>();
        }

        /// <summary>
        /// Returns null when no template matches Name. Parameters fill "[parm1]", "[parm2]" and so
        /// on by list position, starting at 1.
        /// </summary>
        public string GetTemplateWithData()
        {
            string action_tpl = "";
            template20.wigTAction wp = template20.wigTemplates.GetTemplateForActionName(this.Name);
            if (wp == null)
            {
                return null;
            }
            action_tpl = wp.Template;  // Set the default template

            string p;
            int i = 1;
            foreach (wigParm pm in Parms)
            {
                p = "[parm" + i.ToString() + "]";
                action_tpl = action_tpl.Replace(p, pm.Value);
                i++;
            }
            return (action_tpl);
        }
    }
}
