/*
 * Pairs one picture ID with an integer weight; both default to zero.
 */
using LiteExtra;
using RENLABEX.Map;

namespace RENLABEX.Data
{
    public class thePicAndWeight
    {
        public int theWeight;

        public int thePicID;
    }
}
