/*
 * Holds three invade-progress flags for boss, key and box, all set together by the constructor;
 * the fields are public, so callers can change them later.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// 入侵进度
    /// </summary>
    public class CInstanceInvadeProgressInfo
    {
        /// <summary>
        /// boss
        /// </summary>
        public bool m_bBossState;
        /// <summary>
        /// 没有的宝箱钥匙
        /// </summary>
        public bool m_bKeyState;
        public bool m_bBoxState;

        public CInstanceInvadeProgressInfo(bool BossState, bool KeyState, bool BoxState)
        {
            m_bBossState = BossState;
            m_bKeyState = KeyState;
            m_bBoxState = BoxState;
        }
    }
}
