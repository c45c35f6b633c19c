/*
 * Pairs a line of error text with the wigEvent it belongs to, through plain settable properties
 * with no checks.
 */
namespace ZonesAuthor.template20
{
    public class wigErrorObject
    {
        private string m_errorline;
        private wigEvent m_wigErrEvent;

        public string Errorline
        {
            get { return m_errorline; }
            set { m_errorline = value; }
        }
        public wigEvent WigErrEvent
        {
            get { return m_wigErrEvent; }
            set { m_wigErrEvent = value; }
        }
    }
}
