/*
 * Plain holder for one scoring event's values and current score.
 */
namespace RENLABEX.Data
{
    public class ScoreEvent
    {
        public int nEventIntegral;
        public int nEventTime;
        public int nEventType;
        public int nCurScore;
        public int nEventCount;
    }
}
