/*
 * Holds one parameter: a string value, a flag that records whether a value was assigned, and
 * optional comma-separated key=value data. ValidateParms checks a list of these for assigned
 * values, and GetOptionalParm parses the optional data into a dictionary.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

#pragma warning disable 618 //mute obsolete warnings

namespace ZonesAuthor.template20
{
    public class wigParm
    {
        private string m_value;
        private string m_optionalData;
        private bool m_valueSet;
        /// <summary>
        /// Assigning Value, even to null, sets ValueSet to true. The getter returns the stored
        /// string unchanged.
        /// </summary>
        public string Value
        {
            get
            {
                if (m_value == null)
                {
                    return m_value;
                }
                string test = m_value;
                return test;
            }

            set
            {
                m_value = value;
                ValueSet = true;
            }
        }
        public string OptionalData
        {
            get
            {
                return m_optionalData;
            }
            set
            {
                m_optionalData = value;
            }
        }
        public bool ValueSet
        {
            get
            {
                return m_valueSet;
            }

            set
            {
                m_valueSet = value;
            }
        }

        public wigParm()
        {

        }
        /// <summary>
        /// Returns true for an empty list. Otherwise it returns true only if every parameter has
        /// ValueSet, and it stops at the first one that does not.
        /// </summary>
        public static bool ValidateParms(List<wigParm>parms)
        {
            bool ok = false;

            if (parms.Count==0)
            {
                return true;
            }
           foreach (wigParm p in parms)
            {
                ok = p.ValueSet;
                if (!ok) { break; }
            }
            return ok;
        }
        /// <summary>
        /// Returns null when OptionalData is null. For example, "a = 1,,b=2" yields {a:"1", b:"2"}.
        /// A repeated key makes Add throw, and an entry without "=" makes pv[1] throw.
        /// </summary>
        public static Dictionary<string,string>GetOptionalParm(wigParm parm)
        {
            if (parm.OptionalData == null)
            {
                return null;
            }
            Dictionary<string,string> optPars = new Dictionary<string, string>();
            // RemoveEmptyEntries drops the empty pieces left by adjacent or trailing commas.
            string[] vals = parm.OptionalData.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] pv;
            foreach (string f in vals)
            {
                pv = f.Split("=".ToCharArray());
                optPars.Add(pv[0].Trim(), pv[1].Trim());
            }
            return optPars;
        }
    }
}
