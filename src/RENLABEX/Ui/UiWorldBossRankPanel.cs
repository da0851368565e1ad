/*
 * Draws one row of a world-boss damage ranking: rank, player name, damage, an object for alternate
 * rows and an object for the player's own entry. SetUp and SetUpByFront fill the same widgets from
 * a WorldBossRankInfo and differ only in the rank text. SetUp shows "-" for rank 0, while
 * SetUpByFront prints the number as it is. Both end in SetWorldBossRankIcon, which shows a sprite
 * and hides the rank label for ranks 1 to 3. For every other rank, zero included, it hides the
 * sprite and shows the label.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWorldBossRankPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("排名的文字")]
        UILabel m_uiRankNum;

        [SerializeField]
        [Tooltip("排名的图片")]
        UISprite m_uiRankIcon;

        [SerializeField]
        [Tooltip("排名的名字")]
        UILabel m_uiRankPlayerName;

        [SerializeField]
        [Tooltip("排名的伤害")]
        UILabel m_uiRankDamage;

        [SerializeField]
        [Tooltip("如果是自己的开关")]
        GameObject m_uiSelfSwitch;

        [SerializeField]
        [Tooltip("单数显示的UI")]
        GameObject m_uiSingularShowSwitch;

        public void SetUp(WorldBossRankInfo aSelfInfo, int nIndex = 0)
        {
            if (aSelfInfo == null)
            {
                return;
            }

            // nIndex is the row's position in its list; even indices (0, 2, 4 …) turn the
            // alternate-row object on and odd ones turn it off.
            if (m_uiSingularShowSwitch != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSingularShowSwitch, nIndex % 2 == 0);
            }

            if (m_uiRankNum != null)
            {
                // Rank 0 is shown as a dash, not as the digit.
                m_uiRankNum.text = aSelfInfo.nRankNum == 0 ? "-" : aSelfInfo.nRankNum.ToString();
            }

            string corlor = string.Empty;
            // The name keeps its own color unless the entry is the player's, in which case it gets
            // the own-entry color prefix.
            GetNameCorlor(ref corlor, aSelfInfo);
            if (m_uiRankPlayerName != null)
            {
                m_uiRankPlayerName.text = corlor + aSelfInfo.strRankName;
            }

            if (m_uiRankDamage != null)
            {
                m_uiRankDamage.text = CTools.ShowWPipecesOver(aSelfInfo.nDamageNum);
            }

            // Unlike the other widgets, the own-entry object is passed without a null check.
            CommonDesigner.SetObjectVisable(m_uiSelfSwitch, aSelfInfo.bIsSelf);
            SetWorldBossRankIcon(aSelfInfo);
        }

        /// <summary>
        /// Writes through ref only for the player's own entry; otherwise the caller's value, here
        /// an empty string, is left as it is.
        /// </summary>
        void GetNameCorlor(ref string strCorlor, WorldBossRankInfo aSelfInfo)
        {
            if (aSelfInfo.bIsSelf)
            {
                strCorlor = "[54a3ed]";
            }
        }

        void SetWorldBossRankIcon(WorldBossRankInfo aSelfInfo)
        {

            // Rank 0 is ruled out first so it falls through to the label; rank 2 sets the icon,
            // while rank 4 or rank 0 does not.
            bool bIsSetIcon = aSelfInfo.nRankNum != 0 && aSelfInfo.nRankNum <= 3 ? true : false;

            if (bIsSetIcon)
            {
                int nIconID = 0;
                switch (aSelfInfo.nRankNum)
                {
                    case 1:
                        nIconID = 91202309;
                        break;
                    case 2:
                        nIconID = 91202310;
                        break;
                    case 3:
                        nIconID = 91202311;
                        break;
                }

                // Reached only for ranks 1 to 3, so the switch always yields one of its three IDs
                // here.
                SetIcon(m_uiRankIcon, nIconID);
            }

            if (m_uiRankIcon != null)
            {
                // Sprite and label are toggled on opposite values of the same flag so only one of
                // them shows, each guarded on its own reference.
                CommonDesigner.SetObjectVisable(m_uiRankIcon.gameObject, bIsSetIcon);
            }

            if (m_uiRankNum != null)
            {
                CommonDesigner.SetObjectVisable(m_uiRankNum.gameObject, !bIsSetIcon);
            }
        }

        public void SetUpByFront(WorldBossRankInfo worldBossRankInfo, int nIndex = 0)
        {
            if (worldBossRankInfo == null)
            {
                return;
            }

            if (m_uiSingularShowSwitch != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSingularShowSwitch, nIndex % 2 == 0);
            }

            if (m_uiRankNum != null)
            {
                // Unlike SetUp, rank 0 prints as "0"; SetWorldBossRankIcon then hides the sprite
                // and leaves that label visible.
                m_uiRankNum.text = worldBossRankInfo.nRankNum.ToString();
            }

            string corlor = string.Empty;
            GetNameCorlor(ref corlor, worldBossRankInfo);
            if (m_uiRankPlayerName != null)
            {
                m_uiRankPlayerName.text = corlor + worldBossRankInfo.strRankName;
            }

            if (m_uiRankDamage != null)
            {
                m_uiRankDamage.text = CTools.ShowWPipecesOver(worldBossRankInfo.nDamageNum);
            }

            CommonDesigner.SetObjectVisable(m_uiSelfSwitch, worldBossRankInfo.bIsSelf);
            SetWorldBossRankIcon(worldBossRankInfo);
        }

    }
}
