/*
 * Fills the last-round results popup from one BossData. SetData checks the killer guild name to
 * choose between a "none" view and a details view, writes the guild, main-force player and killing
 * player through text templates, and binds the close button. The designer's KOButton creates the
 * popup under its anchor, resets its scale and position, and only then calls SetData, so the popup
 * has no close handler until that call.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Popup with the results of the last round for one boss.
    /// </summary>
    public class UiFieldBossKOPanel : NGUIPanelBase
    {
        /// <summary>
        /// m_uiKO is written only in the no-result branch, and the details branch leaves its text
        /// unchanged.
        /// </summary>
        [SerializeField] [Header ("上轮战况")] private UILabel m_uiKO;
        [SerializeField] [Header ("击杀公会")] private UILabel m_uiKOGuild;
        [SerializeField] [Header("主力玩家")] private UILabel m_uiKOMainForce;
        [SerializeField][Header("击杀玩家")] private UILabel m_uiKOPlayer;
        [SerializeField][Header("击杀隐藏挂点")] private GameObject m_uiKORoot;
        [SerializeField][Header("暂无挂点")] private GameObject m_uiNone;
        [SerializeField][Header("关闭")] private GameObject m_uiBack;

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// aBossData must not be null, because its UnionName is read before any other step.
        /// </summary>
        public void SetData(BossData aBossData)
        {
            // An empty killer guild name means there is no last-round result, so the "none" view
            // is shown instead of the details.
            if (string.IsNullOrEmpty(aBossData.UnionName))
            {
                if (m_uiKO != null)
                {
                    m_uiKO.text = CTools.GetTextByStrID(90098419);
                }
                if (m_uiNone != null)
                {
                    m_uiNone.SetActive(true);
                }
                // Both branches set m_uiNone and m_uiKORoot to opposite states, so exactly one of
                // them is visible when both are assigned.
                if (m_uiKORoot != null)
                {
                    m_uiKORoot.SetActive(false);
                }
            }
            else
            {
                if (m_uiNone != null)
                {
                    m_uiNone.SetActive(false);
                }
                if (m_uiKORoot != null)
                {
                    m_uiKORoot.SetActive(true);
                }

                if (m_uiKOGuild != null)
                {
                    // Each name that is empty falls back to the same "none" text inside its own
                    // template.
                    if (string.IsNullOrEmpty(aBossData.UnionName))
                    {
                        m_uiKOGuild.text = CTools.GetTextByStrID(90098344, new[] {CTools.GetTextByStrID(90098419)});
                    }
                    else
                    {
                        m_uiKOGuild.text = CTools.GetTextByStrID(90098344, new[] {aBossData.UnionName});
                    }
                }

                if (m_uiKOMainForce != null)
                {
                    // RoleName and RoleKOName are checked on their own, so a result with a guild
                    // but no player names still shows the details view with "none" in those rows.
                    if (string.IsNullOrEmpty(aBossData.RoleName))
                    {
                        m_uiKOMainForce.text = CTools.GetTextByStrID(90098345, new[] {CTools.GetTextByStrID(90098419)});
                    }
                    else
                    {
                        m_uiKOMainForce.text = CTools.GetTextByStrID(90098345, new[] {aBossData.RoleName});
                    }
                }

                if (m_uiKOPlayer != null)
                {
                    if (string.IsNullOrEmpty(aBossData.RoleKOName))
                    {
                        m_uiKOPlayer.text = CTools.GetTextByStrID(90098346, new[] {CTools.GetTextByStrID(90098419)});
                    }
                    else
                    {
                        m_uiKOPlayer.text = CTools.GetTextByStrID(90098346, new[] {aBossData.RoleKOName});
                    }

                }
            }

            // The close button is bound here rather than in Init, so it works only after SetData
            // has been called.
            if (m_uiBack != null)
            {
                UIEventListener.Get(m_uiBack).onClick = Back;
            }
        }
        private void Back(GameObject go)
        {
            // Back removes the popup's own GameObject through UiLogic instead of hiding it, so a
            // closed popup is never shown again.
            this.UiLogic.RemovePanel(gameObject);
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
