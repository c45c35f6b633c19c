using System;
using System.Collections;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// One rule sentence of a topic. Verb says where it is offered ("When", "Evaluate" or "Do");
    /// Sentence holds a {n} blank for each InputData entry, in order; Keyword names the event
    /// or action the rule stands for.
    /// </summary>
    public class Scenario
    {
        public int Id;
        public string Keyword;
        public string Sentence;
        public string Statement;
        public string Verb;
        public ArrayList InputData = new ArrayList();

        /// <summary>
        /// The sentence with each blank filled by its value, or by its name while it has none.
        /// </summary>
        public override string ToString()
        {
            object[] data = new object[InputData.Count];
            for (int i = 0; i < data.Length; i++)
            {
                InputData iData = (InputData)InputData[i];
                data[i] = iData.val != null ? iData.val : iData.name;
            }
            return String.Format(Sentence, data);
        }
    }

    /// <summary>
    /// One blank of a scenario sentence. type names the picker that fills it ("Object", "Event",
    /// "Action", "Property", "Value", "Operand", "Message", "Input", "Notify", else the object
    /// types to pick from); obj and objects narrow the choice. val is the text shown, objval the
    /// value picked.
    /// </summary>
    public class InputData
    {
        public string name;
        public string obj;
        public string objects;
        public string type;
        public string val;
        public object objval;
        public bool valSet;
    }
}
