/*
 * Shows one opponent card on the expedition screen: rank, name, battle power, the win streak on
 * the player's own card, challenge and quick-challenge buttons, and a 3D model of the role. The
 * parent sets UiLogic and calls Init, then calls SetUp with each refresh's level info; SetUp
 * compares the role's SpriteId with the one kept in m_roleId and reloads the model and replays the
 * tweens only when it changed. Release clears the kept id, info and model, so the next SetUp
 * treats the role as new. Both buttons pass the kept info to the logic's start methods.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

//遗迹之战-等级段位
namespace RENLABEX.Ui
{
    public class UiNewExpeditionLevelPanel : NGUIPanelBase
    {
        [SerializeField][Tooltip("排名")]
        UILabel m_uiRank;
        [SerializeField][Tooltip("名字")]
        UILabel m_uiName;
        [SerializeField][Tooltip("战力")]
        UILabel m_uiGsNum;
        [SerializeField][Tooltip("自己连续胜场数")]
        UILabel m_uiWinNum;
        [SerializeField][Tooltip("战力居中Table")]
        UITable m_uiGsTable;
        [SerializeField][Tooltip("开始挑战")]
        GameObject m_objStartChallenge;
        [SerializeField][Tooltip("是自己时显示root")]
        GameObject m_objSelfeRoot;
        [SerializeField][Tooltip("不是自己时显示root")]
        GameObject m_objNotSelfeRoot;
        [SerializeField][Tooltip("魔王显示root")]
        GameObject m_objRageRoot;

        [SerializeField][Tooltip("刷新动画")]
        UITweener[] m_uiTween;

        [Header("模型挂点")]
        [SerializeField][Tooltip("模型挂点")]
        Transform m_uiModelHost;

        [SerializeField][Tooltip("快速挑战按钮")]
        GameObject m_objQuickStart;
        [SerializeField][Tooltip("快速挑战按钮Icon置灰")]
        RenlabexUISprite m_sprQuickStartIcon;

        private CNewExpeditionLevelInfo m_info;
        private UiNewExpeditionLogic m_iUiLogic;

        /// <summary>
        /// Owned by this panel: created in ShowRoleInfo and destroyed before each reload and on
        /// Release.
        /// </summary>
        private CSpriteModel m_aRoleSpriteModel = null;
        /// <summary>
        /// SpriteId of the last role shown; -1 means none, so the first SetUp after Init or Release
        /// counts as a change unless a role's SpriteId is itself -1.
        /// </summary>
        private int m_roleId = -1;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiNewExpeditionLogic;
            ToolsForUI.AddClickEvent(m_objStartChallenge, OnClickStartChallenge);
            ToolsForUI.AddClickEvent(m_objQuickStart, OnClickQuickStart);
        }

        public override void Release()
        {
            m_roleId = -1;
            m_info = null;
            ReleaseSpriteModel();
            base.Release();
            m_iUiLogic = null;
        }

        public void SetUp(CNewExpeditionLevelInfo info)
        {
            m_info = info;
            // A null info or role info leaves labels, model and m_roleId as they were, though
            // m_info is already replaced.
            if (m_info == null || m_info.aLevelRoleInfo == null) return;
            // E.g. a refresh returning the same opponent keeps the model and skips the tweens,
            // while a different opponent triggers both.
            var bIsPlayTween = m_roleId != m_info.aLevelRoleInfo.SpriteId;
            m_roleId = m_info.aLevelRoleInfo.SpriteId;
            SetUi(bIsPlayTween);
        }

        void SetUi(bool bIsPlayTween)
        {
            // The player's own card is found by SpriteId equal to the own RoleId; it hides both
            // challenge buttons and shows the self root and win streak.
            var bIsSelf = m_info.aLevelRoleInfo.SpriteId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
            // Rank 0 or below shows a fallback text instead of the ranked text.
            if (m_uiRank != null) m_uiRank.text = m_info.nRank > 0 ? CTools.GetTextByStrID(90200238, m_info.nRank) : CTools.GetTextByStrID(90200317);
            if (m_uiName != null) m_uiName.text = m_info.aLevelRoleInfo.RoleName;
            if (m_uiGsNum != null) m_uiGsNum.text = m_info.aLevelRoleInfo.BattlePower + "";
            // Repositioned after the power text changes so the table re-lays out around the new
            // width.
            if (m_uiGsTable != null) m_uiGsTable.Reposition();
            if (m_uiWinNum != null) m_uiWinNum.text = bIsSelf ? CTools.GetTextByStrID(90200240, m_iUiLogic.NewExpeditionProgressInfo.WinNumKeep) : string.Empty;

            CommonDesigner.SetObjectVisable(m_objStartChallenge, !bIsSelf);
            CommonDesigner.SetObjectVisable(m_objSelfeRoot, bIsSelf);
            CommonDesigner.SetObjectVisable(m_objNotSelfeRoot, !bIsSelf);
            CommonDesigner.SetObjectVisable(m_objRageRoot, m_info.bIsRage);

            CommonDesigner.SetObjectVisable(m_objQuickStart, !bIsSelf);
            if (m_sprQuickStartIcon != null)
            {
                // The quick icon only turns gray when isShowQuickBtn is false; the button stays
                // visible, and a click then shows a notice.
                m_sprQuickStartIcon.gray = !m_iUiLogic.MoudlePlay.LogicExpedition.NewExpeditionProgressInfo.isShowQuickBtn;
            }

            if (bIsPlayTween)
            {
                ShowRoleInfo();
                PlayTweens();
            }
        }

        void PlayTweens()
        {
            if (m_uiTween != null && m_uiTween.Length > 0)
            {
                for (int i = 0; i < m_uiTween.Length; i++)
                {
                    var tween = m_uiTween[i];
                    if (tween != null)
                    {
                        // Resetting before PlayForward restarts each tween from its start even if
                        // it already finished.
                        tween.ResetToBeginning();
                        tween.PlayForward();
                    }
                }
            }
        }

        /// <summary>
        /// The old model is destroyed first, so repeated calls never leave two models; with no
        /// Avatar or no host, no model is shown.
        /// </summary>
        public void ShowRoleInfo()
        {
            ReleaseSpriteModel();
            if (m_info != null && m_info.aLevelRoleInfo != null && m_info.aLevelRoleInfo.Avatar != null && m_uiModelHost != null)
            {
                m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI, m_info.aLevelRoleInfo.Avatar);
                // The new model takes the host's layer and fits to the host before it is attached
                // through the UI manager under this UiLogic.
                m_aRoleSpriteModel.ChangeLayer(m_uiModelHost.gameObject.layer);
                m_aRoleSpriteModel.RootFitTo(m_uiModelHost, true);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aRoleSpriteModel, m_uiModelHost);
            }
        }

        void ReleaseSpriteModel()
        {
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.Destroy();
                m_aRoleSpriteModel = null;
            }
        }

        void OnClickStartChallenge(GameObject go)
        {
            if (m_iUiLogic != null && m_info != null)
            {
                m_iUiLogic.StartExpedition(m_info);
            }
        }

        void OnClickQuickStart(GameObject go)
        {
            // Checked first: when isShowQuickBtn is false the player gets a notice and no quick
            // start is requested.
            if (!m_iUiLogic.MoudlePlay.LogicExpedition.NewExpeditionProgressInfo.isShowQuickBtn)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90300832);
                return;
            }
            if (m_iUiLogic != null && m_info != null)
            {
                m_iUiLogic.StartQuickExpedition(m_info);
            }
        }
    }
}
