using System.IO;
using System.Xml;

namespace Player
{
    /// <summary>
    /// Settings kept as the appSettings entries of an XML .config file:
    /// &lt;configuration&gt;&lt;appSettings&gt;&lt;add key="Units" value="Metric" /&gt;... A missing file
    /// reads as empty and is created on the first write.
    /// </summary>
    public class ConfigSettings
    {
        private string m_path;
        private XmlDocument m_doc = new XmlDocument();

        /// <summary>
        /// When set, SetValue writes the file at once.
        /// </summary>
        public bool AutoWrite = false;

        public ConfigSettings(string path)
        {
            m_path = path;
            if (File.Exists(path))
                m_doc.Load(path);
            else
                m_doc.LoadXml("<configuration><appSettings /></configuration>");
        }

        public bool ConfigExists
        {
            get { return File.Exists(m_path); }
        }

        /// <summary>
        /// Null when the key is absent.
        /// </summary>
        public string GetString(string key)
        {
            XmlElement entry = FindEntry(key);
            return entry == null ? null : entry.GetAttribute("value");
        }

        public void SetValue(string key, string value)
        {
            XmlElement entry = FindEntry(key);
            if (entry == null)
            {
                entry = m_doc.CreateElement("add");
                entry.SetAttribute("key", key);
                m_doc.SelectSingleNode("/configuration/appSettings").AppendChild(entry);
            }
            entry.SetAttribute("value", value);
            if (AutoWrite)
                Write();
        }

        public void Write()
        {
            m_doc.Save(m_path);
        }

        private XmlElement FindEntry(string key)
        {
            foreach (XmlElement entry in m_doc.SelectNodes("/configuration/appSettings/add"))
            {
                if (entry.GetAttribute("key") == key)
                    return entry;
            }
            return null;
        }
    }
}
