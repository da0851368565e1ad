/*
 * Pairs a rank with its float multiple as two public fields.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    public class UnionDunegonRank
    {
        public int Rank;
        public float Multiple;
    }
}
