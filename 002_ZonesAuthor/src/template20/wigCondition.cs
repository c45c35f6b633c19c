/*
 * Holds one condition. Its name picks a condition template, its ordered parameters fill that
 * template's numbered placeholders, and an optional join word is put in front of the result.
 */
using System;
using System.Collections.Generic;

namespace ZonesAuthor.template20
{
    /// <summary>
    /// Summary description for wigCondition.
    /// </summary>
    public class wigCondition 
    {
        #region Class Variables

        private string m_name;
        private string m_join;
        List<wigParm> m_parms;
        #endregion

        #region Properties

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Join
        {
            get { return m_join; }
            set { m_join = value; }
        }

        public List<wigParm> Parms
        {
            get { return m_parms; }
            set { m_parms = value; }
        }
        #endregion

        public wigCondition()
        {
            Parms = new List<wigParm>();
        }

        /// <summary>
        /// Returns null when no template matches Name. With the template "[parm1] == [parm2]",
        /// parameters x and 5, and Join "and", the result is "and x == 5".
        /// </summary>
        public string GetTemplateWithData()
        {
            string condition_tpl = "";
            template20.wigTCondition wp = template20.wigTemplates.GetTemplateForConditionName(this.Name);
            if (wp == null)
            {
                return null;
            }
            condition_tpl = wp.Template;  // Set the default template

            string p;
            int i = 1;
            // Placeholders are numbered from 1 in list order, so a placeholder beyond the
            // parameter count stays in the text unchanged.
            foreach (wigParm pm in Parms)
            {
                p = "[parm" + i.ToString() + "]";
                condition_tpl = condition_tpl.Replace(p, pm.Value);
                i++;
            }
            if ((Join != null) && (Join != ""))
            {
                condition_tpl = Join + " " + condition_tpl;
            }

            return (condition_tpl);
        }
    }
}
