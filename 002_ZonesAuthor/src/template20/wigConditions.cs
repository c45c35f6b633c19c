/*
 * A named condition entry holding a description, a comment and a list of script lines. ToString
 * returns Description, so controls that display items through ToString show that text.
 */
using System.Collections;

namespace ZonesAuthor.template20
{
    public class wigConditions
    {
        private string m_description;
        private string m_comment;
        private ArrayList m_scriptLines;

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        public string Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }
        public ArrayList ScriptLines
        {
            get { return m_scriptLines; }
            set { m_scriptLines = value; }
        }

        public override string ToString()
        {
            return Description;
        }

        public wigConditions()
        {
            // ScriptLines starts as an empty list rather than null, so lines can be added at once;
            // the setter can still replace it.
            ScriptLines = new ArrayList();
        }



    }
}
