/*
 * Pairs an interest id with an interest level as a plain data holder.
 */
using LiteCommon;

namespace RENLABEX.Data
{
    public class InterestPreInfo
    {
        public int nInsterestID;
        public int nInsterestLevel;
    }
}
