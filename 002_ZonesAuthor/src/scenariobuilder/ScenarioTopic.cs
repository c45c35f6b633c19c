/*
 * Holds a topic name together with an untyped list of scenarios, both exposed as settable
 * properties.
 */
using System.Collections;

namespace ZonesAuthor.scenariobuilder
{
    public class ScenarioTopic
    {

        public string Topic
        {
            get
            {
                return m_topic;
            }
            set
            {
                m_topic = value;
            }
        }

        public ArrayList Scenarios
        {
            get
            {
                return m_scenarios;
            }
            set
            {
                m_scenarios = value;
            }
        }
        private string m_topic;
        private ArrayList m_scenarios;

        public ScenarioTopic()
        {
            // The list starts empty rather than null, so callers can add to it at once; assigning
            // Scenarios can still replace it with any value.
            m_scenarios = new ArrayList();
        }
    }
}
