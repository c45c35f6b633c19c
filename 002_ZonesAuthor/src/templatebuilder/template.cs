using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.IO;

namespace ZonesAuthor.templatebuilder
{
    /// <summary>
    /// Reads the whole embedded template library once, when the object is constructed.
    /// </summary>
    public class Template
    {
        /// <summary>
        /// Contain the list of entries from the XML template library
        /// </summary>
        private List<TemplateData> templateList;

        /// <summary>
        /// Provides set/get to the templateList private member
        /// </summary>
        public List<TemplateData> TemplateList
        {
            get { return templateList; }
            set { templateList = value; }
        }

        /// <summary>
        /// When the template class is initialized, call the private method
        /// that will parse the XML library to create the templateList
        /// </summary>
        public Template()
        {
            LoadTemplateData();
        }

        /// <summary>
        /// Load and parse the XML template library to create the templateList
        /// </summary>
        private void LoadTemplateData()
        {
            templateList = new List<TemplateData>();

            // Get the XML template library
            Stream fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("ZonesAuthor.templatebuilder.cartridgetemplates.xml");

            // Read and store the xml in a local XmlDocument
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(fs);
            fs.Close();

            // Iterate through the Enum that defines that template areas:  triggers/conditions/compares/actions
            foreach (templateType tmpType in Enum.GetValues(typeof(templateType)))
            {
                GetNodeData(tmpType, xmldoc);
            }
        }

        /// <summary>
        /// This initial method to parse the template xml file will get the XmlNodeList by the
        /// template type value.  Then iterate through and parse each area by calling another method to get the data
        /// </summary>
        /// <param name="ttype">templateType: Trigger, Condition, Compare, Action</param>
        /// <param name="doc">The template xml document that was initially loaded</param>
        private void GetNodeData(templateType ttype, XmlDocument doc)
        {            
            // Only the first element with this tag is read. If there is none, xmlWords[0] is null
            // and the loop below throws.
            System.Xml.XmlNodeList xmlWords = doc.GetElementsByTagName(ttype.ToString().ToLower());

            TemplateData tData;
            string ename;

            // The nesting is area tag, then an element-type child such as "zone", then one node
            // per sentence.
            foreach (XmlNode xnode in xmlWords[0].ChildNodes)
            {
                foreach (XmlNode sn in xnode.ChildNodes)
                {
                    if (sn.NodeType != XmlNodeType.Comment)
                    {
                        tData = new TemplateData();

                        tData.Links = new List<string>();
                        // The sentence, key and template attributes are required, and a missing
                        // one throws here. Subkey and internalkey are optional and stay unset when
                        // absent.
                        tData.Sentence = sn.Attributes["sentence"].InnerText;                        
                        tData.Key = sn.Attributes["key"].InnerText;
                        tData.TemplateText = sn.Attributes["template"].InnerText;
                        try
                        {
                            tData.SubKey = sn.Attributes["subkey"].InnerText;
                        }
                        catch { }
                        try
                        {
                            tData.InternalKey = sn.Attributes["internalkey"].InnerText;
                        }
                        catch { }
                        tData.TemplateArea = xnode.Name;
                        tData.TType = ttype;

                        // Capitalizes the first letter, for example "zone" becomes "Zone". The
                        // name must match an elementType member or Enum.Parse throws
                        // ArgumentException.
                        ename = xnode.Name.Substring(0, 1);
                        ename = ename.ToUpper() + xnode.Name.Substring(1);
                        tData.EType = (elementType)Enum.Parse(typeof(elementType), ename, true);
                        foreach (XmlNode ln in sn.ChildNodes)
                        {
                            tData.Links.Add(ln.Attributes["data"].InnerText);
                            // Group is overwritten for each link, so the last link's value wins.
                            tData.Group = XmlConvert.ToBoolean(ln.Attributes["group"].InnerText);
                            try
                            {
                                // LinkPropertyOnly, LinkData and LinkObjectType each get exactly
                                // one entry per link, keeping them index-aligned with Links.
                                tData.LinkPropertyOnly.Add(XmlConvert.ToBoolean(ln.Attributes["propertyonly"].InnerText));
                            }
                            catch
                            {
                                // A missing or unparsable propertyonly attribute counts as false,
                                // so the lists stay aligned.
                                tData.LinkPropertyOnly.Add(false);
                            }
                            tData.LinkData.Add(null);
                            tData.LinkObjectType.Add(String.Empty);
                        }
                        templateList.Add(tData);
                    }
                }
            }
        }

        /// <summary>
        /// Find each entry in the templateList that matches the templateType and elementType specified
        /// </summary>
        /// <param name="ttype">templateType</param>
        /// <param name="etype">elementType</param>
        /// <returns>List<TemplateData></returns>
        public List<TemplateData> GetSetencesForArea(templateType ttype, elementType etype)
        {
            // Returns a new list, empty when nothing matches, that holds the same TemplateData
            // instances as templateList.
            List<TemplateData> retd = new List<TemplateData>();

            foreach (TemplateData dt in templateList)
            {
                if (dt.TType == ttype && dt.EType == etype)
                {
                    retd.Add(dt);
                }
            }

            return retd;
        }

        /// <summary>
        /// this defines the elements that can be used in the template.
        /// </summary>
        public enum elementType
        {
            General,
            Cartridge,
            Zone,
            Item,
            Character,
            Task,
            Timer,
            Variable,
            Media,
            Gps,
            Interaction,
            Input,
            ZInput,
            MessageBox
        }

        /// <summary>
        /// defines the template types that can be selected.
        /// </summary>
        public enum templateType
        {
            Triggers,
            Conditions,
            Compares,
            Actions
        }
    }
}
