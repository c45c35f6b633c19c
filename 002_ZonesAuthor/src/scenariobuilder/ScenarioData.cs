/*
 * Loads the builder's scenario catalogue from the embedded scenarios.xml once, through the static
 * instance, into ScenarioList. Each entry is a ScenarioTopic holding Scenario objects with their
 * InputData blanks. Every caller shares those objects through Instance, and ResetInputData clears
 * the values picked into them so the same list can be filled again.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// The scenario topics the builder offers, read once from the embedded scenarios.xml: one
    /// topic element per topic, in it one scenario element per sentence with an input element
    /// per blank.
    /// </summary>
    public class ScenarioData
    {
        /// <summary>
        /// Built by the static initializer. An exception while loading surfaces as a
        /// TypeInitializationException on first use.
        /// </summary>
        private static ScenarioData m_instance = new ScenarioData();
        public ArrayList ScenarioList = new ArrayList();

        public static ScenarioData Instance
        {
            get { return m_instance; }
        }

        private ScenarioData()
        {
            XmlDocument doc = new XmlDocument();
            using (Stream fs = Assembly.GetExecutingAssembly().GetManifestResourceStream("ZonesAuthor.scenariobuilder.scenarios.xml"))
                doc.Load(fs);
            // Ids keep counting across topics from 1: two topics of three scenarios each get ids 1
            // to 6.
            int id = 0;
            foreach (XmlElement t in doc.DocumentElement.GetElementsByTagName("topic"))
            {
                ScenarioTopic topic = new ScenarioTopic();
                topic.Topic = t.GetAttribute("name");
                foreach (XmlElement s in t.GetElementsByTagName("scenario"))
                {
                    Scenario scenario = new Scenario();
                    scenario.Id = ++id;
                    scenario.Keyword = s.GetAttribute("keyword");
                    scenario.Verb = s.GetAttribute("verb");
                    scenario.Statement = s.GetAttribute("statement");
                    scenario.Sentence = s.GetAttribute("sentence");
                    // GetElementsByTagName matches descendants at any depth. The blanks are added
                    // in document order, which fixes the {n} index each one fills.
                    foreach (XmlElement i in s.GetElementsByTagName("input"))
                    {
                        InputData iData = new InputData();
                        iData.name = i.GetAttribute("name");
                        iData.type = i.GetAttribute("type");
                        iData.obj = i.GetAttribute("obj");
                        iData.objects = i.GetAttribute("objects");
                        scenario.InputData.Add(iData);
                    }
                    topic.Scenarios.Add(scenario);
                }
                ScenarioList.Add(topic);
            }
        }

        /// <summary>
        /// Clears the values picked into every blank of every scenario of the topics.
        /// </summary>
        public static void ResetInputData(ArrayList scenarioList)
        {
            foreach (ScenarioTopic topic in scenarioList)
            {
                foreach (Scenario scenario in topic.Scenarios)
                {
                    foreach (InputData iData in scenario.InputData)
                    {
                        // val, objval and valSet are cleared together so that no blank keeps a
                        // text without its value.
                        iData.val = null;
                        iData.objval = null;
                        iData.valSet = false;
                    }
                }
            }
        }
    }
}
