/*
 * Plain holder for an event's type, count and house values.
 */
namespace RENLABEX.Data
{
    public class EventSetUp
    {
        public int nEventType;
        public int nEventCount;
        public int nEventHouse;
    }
}
