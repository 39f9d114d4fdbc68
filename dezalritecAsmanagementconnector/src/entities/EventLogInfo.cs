/*
 * Carries the event-number range from the EVENTCOUNT reply. getEventlogInfo sets both bounds to -1
 * when the connection fails, and getEvents(int) uses the upper bound as its end.
 */
namespace de.zalritec.As.management.connector.entities
{
    public class EventLogInfo
    {
        private int lowerbound;
        private int upperbound;

        public int getLowerbound()
        {
            return lowerbound;
        }

        public void setLowerbound(int lowerbound)
        {
            this.lowerbound = lowerbound;
        }

        public int getUpperbound()
        {
            return upperbound;
        }

        public void setUpperbound(int upperbound)
        {
            this.upperbound = upperbound;
        }
    }
}
