/*
 * Drives a tabbed dragon-vein activity screen. Init binds the close button, the six stage toggles,
 * the rules button and the hide-page toggle to their handlers. When showing finishes, ShowFinished
 * reads the current activity stage from the logic's module, selects the toggle for that stage and
 * fills the introduction label through that toggle's handler. It then moves the current-state
 * marker to that toggle's height. The hide-page toggle mirrors the IsHideAdPage flag on
 * LogicUnionDragonVein: ShowFinished reads it into the toggle and OnHidePageClick writes it back.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonVeinFightingDesigner : NGUIDesignerBase
    {
        #region 属性

        #region 界面挂点

        [SerializeField]
        [Tooltip("关闭按钮")]
        public GameObject m_uiCloseBtn;

        [SerializeField]
        [Tooltip("宣战按钮")]
        public UIToggle m_uiWarClareBtn;

        [SerializeField]
        [Tooltip("竞价按钮")]
        public UIToggle m_uiAuctionBtn;

        [SerializeField]
        [Tooltip("报名按钮")]
        public UIToggle m_uiSignUpBtn;

        [SerializeField]
        [Tooltip("战斗按钮")]
        public UIToggle m_uiFightBtn;

        [SerializeField]
        [Tooltip("结算按钮")]
        public UIToggle m_uiClearingBtn;

        [SerializeField]
        [Tooltip("休战按钮")]
        public UIToggle m_uiTruceBtn;

        [SerializeField]
        [Tooltip("规则详情按钮")]
        public GameObject m_uiDetailRulesBtn;

        [SerializeField]
        [Tooltip("活动介绍文字")]
        public UILabel m_uiActivityIntroduceLabel;

        [SerializeField]
        [Tooltip("当前状态")]
        public GameObject m_uiCurrentState;

        [Header("是否隐藏此页面")]
        public UIToggle m_uiHidePage;

        #endregion

        #endregion

        /// <summary>
        /// Set in Init by casting UiLogic; ShowFinished and the handlers that use it assume it is
        /// not null.
        /// </summary>
        UiDragonVeinFightingLogic m_iLogic;

        #region 方法

        public override void Init()
        {
            // The cast is done before any click events are bound, so every handler below can
            // already use m_iLogic.
            m_iLogic = UiLogic as UiDragonVeinFightingLogic;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_uiWarClareBtn, OnWarClareBtnClick);
            ToolsForUI.AddClickEvent(m_uiAuctionBtn, OnAuctionBtnClick);
            ToolsForUI.AddClickEvent(m_uiSignUpBtn, OnSignUpBtnClick);
            ToolsForUI.AddClickEvent(m_uiFightBtn, OnFightBtnClick);
            ToolsForUI.AddClickEvent(m_uiClearingBtn, OnClearingBtnClick);
            ToolsForUI.AddClickEvent(m_uiTruceBtn, OnTruceBtnClick);
            ToolsForUI.AddClickEvent(m_uiDetailRulesBtn, OnDetailRulesBtnClick);
            ToolsForUI.AddClickEvent(m_uiHidePage, OnHidePageClick);
            // Base initialisation runs only after all handlers are bound.
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void OnCloseBtnClick(GameObject go)
        {
            m_iLogic.Close();
        }

        public override void ShowFinished()
        {
            // Without the marker, ShowFinished skips the stage selection and the hide-page sync as
            // well, not just the marker move.
            if (m_uiCurrentState == null)
            {
                base.ShowFinished();
                return;
            }
            // Example: in the Auction stage the auction toggle is switched on and the auction text
            // is put in the label. The marker then takes the auction button's y while keeping its
            // own x and z.
            switch (m_iLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.eActivityStage)
            {
                // Both EndToEnd and TruceTogether select the truce toggle. Any stage not listed
                // falls to default and leaves the toggles, label and marker unchanged.
                case Game.E_DragonVeinActivityStage.E_DragonVeinActivityStage_EndToEnd:
                    m_uiTruceBtn.value = true;
                    // The handler is called directly so the label text matches the toggle just
                    // selected in code.
                    OnTruceBtnClick(m_uiTruceBtn.gameObject);
                    // Only the world-space y is copied, so the marker slides vertically beside the
                    // buttons without changing its horizontal place or depth.
                    m_uiCurrentState.transform.position = new Vector3(m_uiCurrentState.transform.position.x, m_uiTruceBtn.transform.position.y, m_uiCurrentState.transform.position.z);
                    break;
                case Game.E_DragonVeinActivityStage.DeclareWar:
                    m_uiWarClareBtn.value = true;
                    OnWarClareBtnClick(m_uiWarClareBtn.gameObject);
                    m_uiCurrentState.transform.position = new Vector3(m_uiCurrentState.transform.position.x, m_uiWarClareBtn.transform.position.y, m_uiCurrentState.transform.position.z);
                    break;
                case Game.E_DragonVeinActivityStage.Auction:
                    m_uiAuctionBtn.value = true;
                    OnAuctionBtnClick(m_uiAuctionBtn.gameObject);
                    m_uiCurrentState.transform.position = new Vector3(m_uiCurrentState.transform.position.x, m_uiAuctionBtn.transform.position.y, m_uiCurrentState.transform.position.z);
                    break;
                case Game.E_DragonVeinActivityStage.SignUp:
                    m_uiSignUpBtn.value = true;
                    OnSignUpBtnClick(m_uiSignUpBtn.gameObject);
                    m_uiCurrentState.transform.position = new Vector3(m_uiCurrentState.transform.position.x, m_uiSignUpBtn.transform.position.y, m_uiCurrentState.transform.position.z);
                    break;
                case Game.E_DragonVeinActivityStage.Battle:
                    m_uiFightBtn.value = true;
                    OnFightBtnClick(m_uiFightBtn.gameObject);
                    m_uiCurrentState.transform.position = new Vector3(m_uiCurrentState.transform.position.x, m_uiFightBtn.transform.position.y, m_uiCurrentState.transform.position.z);
                    break;
                case Game.E_DragonVeinActivityStage.E_DragonVeinActivityStage_Clear:
                    m_uiClearingBtn.value = true;
                    OnClearingBtnClick(m_uiClearingBtn.gameObject);
                    m_uiCurrentState.transform.position = new Vector3(m_uiCurrentState.transform.position.x, m_uiClearingBtn.transform.position.y, m_uiCurrentState.transform.position.z);
                    break;
                case Game.E_DragonVeinActivityStage.E_DragonVeinActivityStage_TruceTogether:
                    m_uiTruceBtn.value = true;
                    OnTruceBtnClick(m_uiTruceBtn.gameObject);
                    m_uiCurrentState.transform.position = new Vector3(m_uiCurrentState.transform.position.x, m_uiTruceBtn.transform.position.y, m_uiCurrentState.transform.position.z);
                    break;
                default:
                    break;
            }
            // The toggle is optional; when present it shows the flag value last written by
            // OnHidePageClick.
            if (m_uiHidePage != null)
            {
                m_uiHidePage.Set(m_iLogic.MoudlePlay.LogicUnionDragonVein.IsHideAdPage);
            }


            base.ShowFinished();
        }

        /// <summary>
        /// Each stage handler ignores its argument and only swaps the introduction text, so
        /// ShowFinished can reuse it for the selected stage.
        /// </summary>
        public void OnWarClareBtnClick(GameObject go)
        {
            m_uiActivityIntroduceLabel.text = CTools.GetTextByStrID(90162203);
        }

        public void OnAuctionBtnClick(GameObject go)
        {
            m_uiActivityIntroduceLabel.text = CTools.GetTextByStrID(90162204);
        }

        public void OnSignUpBtnClick(GameObject go)
        {
            m_uiActivityIntroduceLabel.text = CTools.GetTextByStrID(90162205);
        }

        public void OnFightBtnClick(GameObject go)
        {
            m_uiActivityIntroduceLabel.text = CTools.GetTextByStrID(90162206);
        }

        public void OnClearingBtnClick(GameObject go)
        {
            m_uiActivityIntroduceLabel.text = CTools.GetTextByStrID(90162207);
        }

        public void OnTruceBtnClick(GameObject go)
        {
            m_uiActivityIntroduceLabel.text = CTools.GetTextByStrID(90162208);
        }

        public void OnDetailRulesBtnClick(GameObject go)
        {
            // Rule details come from the shared explanation window, opened with the dragon-vein
            // fight rule entry.
            m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E_Rule_DragonVeinFight);
        }

        void OnHidePageClick(GameObject go)
        {
            // The toggle has already changed when the click arrives, so its current value is
            // stored as the new flag.
            m_iLogic.MoudlePlay.LogicUnionDragonVein.IsHideAdPage = m_uiHidePage.value;
        }

        #endregion
    }
}
