/*
 * Shows one ranking row in one of two layouts, local-server or cross-server, chosen by
 * bShowServerName. SetUp switches the two root objects so only one layout is visible, then fills
 * that layout's labels from a CeleRankRoleInfo. A null info stands for the current player when
 * unranked. In that case the rank shows an out-of-list text, the name and server come from the
 * player's own role and login data, and the finish count comes from the count argument. The info
 * stays in theCurInfo until Release clears it.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using message;
    using RENLABEX.Game;

    /// <summary>
    /// 藏劫谷玩家排行Item
    /// </summary>
    public class UiTreasureMapRankItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("本服排名根结点")]
        private GameObject m_uiLocalRankRoot;
        [SerializeField, Header("跨服排行根结点")]
        private GameObject m_uiRankRoot;
        [SerializeField, Header("本服排名")]
        private UILabel m_uiLocalRankL;
        [SerializeField, Header("本服玩家名字")]
        private UILabel m_uiLocalRoleName;
        [SerializeField, Header("本服完成次数")]
        private UILabel m_uiLocalFinishCountL;


        [SerializeField, Header("跨服排名")]
        private UILabel m_uiRankL;
        [SerializeField, Header("跨服玩家名字")]
        private UILabel m_uiRoleName;
        [SerializeField, Header("跨服区服名称")]
        private UILabel m_uiServerName;
        [SerializeField, Header("跨服完成次数")]
        private UILabel m_uiFinishCountL;

        /// <summary>
        /// Last info passed to SetUp; this class only stores it and clears it.
        /// </summary>
        private CeleRankRoleInfo theCurInfo;

        /// <summary>
        /// The count argument is used only when info is null. Ranked rows show info.money as the
        /// finish count instead.
        /// </summary>
        public void SetUp(CeleRankRoleInfo info, bool bShowServerName, int count = 0)
        {
            theCurInfo = info;
            // Cross-server layout: the local root is hidden and the cross-server root is shown
            // before its labels are filled.
            if (bShowServerName)
            {
                CTools.SetActive(m_uiLocalRankRoot, false);
                CTools.SetActive(m_uiRankRoot, true);
                if (m_uiRankL != null)
                {// 排名
                    if (info != null)
                    {
                        // The rank text is info.sort as it is, so 3 shows as "3".
                        m_uiRankL.text = info.sort.ToString();
                    }
                    else
                    {
                        m_uiRankL.text = CTools.GetTextByStrID(90192878);//榜外
                    }
                }
                if (m_uiRoleName != null)
                {// 角色名
                    if (info != null)
                    {
                        m_uiRoleName.text = info.roleName;
                    }
                    else
                    {
                        // Without info the row describes the current player, so the name comes
                        // from the player's own role info.
                        m_uiRoleName.text = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
                    }
                }
                if (m_uiServerName != null)
                {// 区服名称
                    if (info != null)
                    {
                        m_uiServerName.text = info.serverName;
                    }
                    else
                    {
                        // The server name falls back to the server the account logged into.
                        m_uiServerName.text = CGameMaster.Instance.Account.aLoginInfo.servername;
                    }
                }
                if (m_uiFinishCountL != null)
                {// 完成次数
                    if (info != null)
                    {
                        // The finish count is read from the money field of the rank info.
                        m_uiFinishCountL.text = info.money.ToString();
                    }
                    else
                    {
                        // For example, SetUp(null, true, 7) shows the out-of-list text, the
                        // player's own name and server, and 7.
                        m_uiFinishCountL.text = count.ToString();
                    }
                    
                }
            }
            else
            {
                // The local layout mirrors the branch above but has no server-name label.
                CTools.SetActive(m_uiLocalRankRoot, true);
                CTools.SetActive(m_uiRankRoot, false);
                if (m_uiLocalRankL != null)
                {// 排名
                    if (info != null)
                    {
                        m_uiLocalRankL.text = info.sort.ToString();
                    }
                    else
                    {
                        m_uiLocalRankL.text = CTools.GetTextByStrID(90192878);//榜外
                    }
                }
                if (m_uiLocalRoleName != null)
                {// 角色名
                    if (info != null)
                    {
                        m_uiLocalRoleName.text = info.roleName;
                    }
                    else
                    {
                        m_uiLocalRoleName.text = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
                    }
                }
                if (m_uiLocalFinishCountL != null)
                {// 完成次数
                    if (info != null)
                    {
                        m_uiLocalFinishCountL.text = info.money.ToString();
                    }
                    else
                    {
                        m_uiLocalFinishCountL.text = count.ToString();
                    }
                    
                }
            }
            
        }

        public override void Release()
        {
            // Drops the stored rank info reference before the base release.
            this.theCurInfo = null;
            base.Release();
        }
    }
}
