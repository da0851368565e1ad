/*
 * Plain data holder pairing a level number with an unlocked flag.
 */
namespace RENLABEX.Game
{
    public class CRoleLevelProgessScrollInfo
    {
        public int nLevel;
        public bool bUnLock;
    }
}
