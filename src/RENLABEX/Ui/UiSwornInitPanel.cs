/*
 * Shows the initial sworn screen: rule and welfare texts, the item cost for starting a sworn
 * group, and one of three UiSwornBtn buttons chosen from the team's sworn state. Init casts
 * UiLogic to UiMyDragonTeamDetailsLogic and subscribes to bag updates so the item count stays
 * current; Release unsubscribes. SetUp(int) sets the scroll view's panel depth, and
 * SetUp(MySwornModel) fills the texts, lays out the rule table, resets scrolling, then sets up the
 * item and buttons. Button clicks go to the logic's CreateSworn, AddSworn and ApplySworn.
 */
namespace RENLABEX.Ui
{
	using UnityEngine.UI;
	using UnityEngine;
	using RENLABEX;
	using RENLABEX.Data;
	using RENLABEX.Engine;
	using RENLABEX.Game;
	using LiteCommon;
	using LiteExtra;

	/// <summary>
	/// 界面UiSwornInitPanel的代码模版。
	/// </summary>
	public class UiSwornInitPanel : UiItemCommonPanelBase
	{
		#region MB Variables Methods
        [UnityEngine.Header("左侧描述相关")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("描述的Table")]
        UITable m_uiSwornRuleTable;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("描述的ScorllView")]
        UIScrollView m_uiSwornRuleScorllView;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("结义的规则")]
        UiSwornRule m_uiSwornRule;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("结义的福利")]
        UiSwornRule m_uiSwornWelfare;

        [UnityEngine.Header("发起结义需要消耗物品的显示")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("使用物品的图标")]
        UISprite m_uiUseItemIcon;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("物品的数量显示")]
        UILabel m_uiUseItemNum;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("物品的点击处理")]
        GameObject m_uiUseItemCollider;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("物品的显示隐藏开关")]
        GameObject m_uiUseItemSwitch;

        [UnityEngine.Header("按钮")]
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("发起结义的按钮")]
        UiSwornBtn m_uiBtnCreate;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("加入结义的按钮")]
        UiSwornBtn m_uiBtnAdd;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("申请结义的按钮")]
        UiSwornBtn m_uiBtnApply;

		#endregion

        UiMyDragonTeamDetailsLogic m_iUiLogic;
        ItemNeed m_aItemParam;
        #region Ui Interface

        public override void Init()
        {
            // Init expects UiLogic to be a UiMyDragonTeamDetailsLogic, since the next line
            // dereferences the cast result.
            m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
            CLogicItem aLogicItem = m_iUiLogic.MoudlePlay.ItemLogic;
            aLogicItem.EventOnBagUpdate += UpdateUseItemNum;
            base.Init();
        }

        public override void Release()
        {
            // Release also copes with Init never having set the logic.
            if (m_iUiLogic != null)
            {
                CLogicItem aLogicItem = m_iUiLogic.MoudlePlay.ItemLogic;
                aLogicItem.EventOnBagUpdate -= UpdateUseItemNum;
            }
            base.Release();
        }

        public void SetUp(int nPanelDepth)
        {
            if (m_uiSwornRuleScorllView != null)
            {
                var useUIPanel = m_uiSwornRuleScorllView.GetComponent<UIPanel>();
                if (useUIPanel != null)
                {
                    // The scroll view's panel sits 50 above the given depth, e.g. 100 gives 150,
                    // so in NGUI it draws over the base panel.
                    useUIPanel.depth = nPanelDepth + 50;
                }
            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="mySwornModel"></param>
        public void SetUp(MySwornModel mySwornModel)
        {
            SwornConfigData aData = SwornConfigData.Get();
            if (m_uiSwornRule != null)
            {
                // The formatted rule text needs the first configured item and its item data; if
                // any part is missing, the plain text IDs are used instead.
                if (aData != null && aData.SwornUseItem != null && aData.SwornUseItem.Count > 0 && aData.SwornUseItem[0].aItemData != null)
                    m_uiSwornRule.SetUp(CTools.GetTextByStrID(90095755), CTools.GetTextByStrID(90095756, aData.nOpenDragonTeamLevel, aData.nOpenPlayerLevel, aData.nSwornFriendNum, aData.SwornUseItem[0].nNumber, aData.SwornUseItem[0].aItemData.name));
                else
                    m_uiSwornRule.SetUp(90095755, 90095756);
            }

            if (m_uiSwornWelfare != null)
            {
                m_uiSwornWelfare.SetUp(90095757, 90095758);
            }

            if (m_uiSwornRuleTable != null)
            {
                // The table is repositioned before the scroll view is reset, so the reset works on
                // the new layout.
                m_uiSwornRuleTable.Reposition();
            }

            if (m_uiSwornRuleScorllView != null)
            {
                m_uiSwornRuleScorllView.ResetPosition();
            }

            InitUseItem();

            InitBtn(mySwornModel);
        }

        #region 创建结义需要物品的数据
        void InitUseItem()
        {
            // Only the first configured item is used. With none configured, m_aItemParam keeps any
            // earlier value, and a null one ends the method here.
            if (SwornConfigData.Get().SwornUseItem != null && SwornConfigData.Get().SwornUseItem.Count > 0)
            {
                m_aItemParam = SwornConfigData.Get().SwornUseItem[0];
            }

            if (m_aItemParam == null)
                return;

            SetIcon(m_uiUseItemIcon, m_aItemParam.aItemData.icon);
            UpdateUseItemNum();
        }

        void UpdateUseItemNum()
        {
            if (m_aItemParam == null)
            {
                return;
            }
            // Counts items ignoring binding. Example: owning 1 of 3 gives "[ff0000]1[-]/3" with
            // the owned count colour-tagged; owning 3 of 3 gives "3/3".
            int nHaveNum = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_aItemParam.nItemDataID, true);
            string strShow = null;
            if (nHaveNum < m_aItemParam.nNumber)
            {
                strShow = "[ff0000]" + nHaveNum + "[-]/" + m_aItemParam.nNumber;
            }
            else
            {
                strShow = nHaveNum + "/" + m_aItemParam.nNumber;
            }
            if (m_uiUseItemNum != null)
            {
                m_uiUseItemNum.text = strShow;
            }
        }
		#endregion

        /// <summary>
        /// 初始化按钮
        /// </summary>
        void InitBtn(MySwornModel mySwornModel)
        {
            // nShowBtn picks the visible button (1 create, 2 add, 3 apply, 0 none); a nonzero
            // nBtnClick greys whichever is shown.
            int nShowBtn = 0;
            int nBtnClick = 0;
            var bLeader = m_iUiLogic != null && m_iUiLogic.MoudlePlay.DragonLogic.BTeamLeader;

            switch (mySwornModel.TeamSwornStateType)
            {
                case ETeamSwornStateType.eAcictiveTeam_NotSworn:
                case ETeamSwornStateType.ePassiveTeam_NotSworn:
                    // Example: a NotSworn state with a leader shows the create button greyed; a
                    // non-leader sees no button.
                    if (bLeader)
                    {
                        nShowBtn = 1;
                        nBtnClick = 1;
                    }
                    break;
                // A leader in this state gets the create button without greying.
                case ETeamSwornStateType.eAcitveTeam_InSwornInvitation:
                    if (bLeader)
                    {
                        nShowBtn = 1;
                    }
                    break;
                case ETeamSwornStateType.eAcitveTeam_CanRequetApply:
                    {
                        // The add button is shown to any member and greyed while BConditionSatisfy
                        // is false; the apply case below works the same way.
                        nShowBtn = 2;
                        if (!mySwornModel.BConditionSatisfy)
                        {
                            nBtnClick = 1;
                        }
                    }
                    break;
                case ETeamSwornStateType.ePassiveTeam_CanSwornInvitation:
                    nShowBtn = 3;
                    if (!mySwornModel.BConditionSatisfy)
                    {
                        nBtnClick = 1;
                    }
                    break;
                // Any other state leaves all three buttons hidden.
                default:
                    break;
            }

            if (m_uiBtnCreate != null)
            {
                m_uiBtnCreate.SetUp(nShowBtn == 1, OnClickCreate, nBtnClick != 0);
                // The item cost is shown only with the create button, and only when that button is
                // assigned.
                CommonDesigner.SetObjectVisable(m_uiUseItemSwitch, nShowBtn == 1);
            }
            if (m_uiBtnAdd != null)
            {
                m_uiBtnAdd.SetUp(nShowBtn == 2, OnClickAdd, nBtnClick != 0);
            }
            if (m_uiBtnApply != null)
            {
                m_uiBtnApply.SetUp(nShowBtn == 3, OnClickApply, nBtnClick != 0);
            }

            if (m_uiUseItemCollider != null)
            {
                UIEventListener.Get(m_uiUseItemCollider).onClick = OnClickQuickBuy;
            }
        }
        #region 按钮点击
        /// <summary>
        /// Opens quick buy for the cost item's ID; nothing happens before an item has been loaded.
        /// </summary>
        void OnClickQuickBuy(GameObject go)
        {
            if (m_aItemParam == null)
                return;
            m_iUiLogic.MoudlePlay.OpenUiForType(E_UIForType.UI_QuickBuy, m_aItemParam.nItemDataID, 0, string.Empty);
        }

        /// <summary>
        /// This overload is the EventOnBagUpdate handler added in Init; it does not use the bag
        /// info.
        /// </summary>
        void UpdateUseItemNum(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // The count is refreshed when items are added, updated or removed.
            if (eType != E_BagUpdateType.Add && eType != E_BagUpdateType.update && eType != E_BagUpdateType.Remove)
                return;
            UpdateUseItemNum();
        }

        void OnClickApply(GameObject go)
        {
            if (m_iUiLogic != null)
                m_iUiLogic.ApplySworn();
        }

        void OnClickAdd(GameObject go)
        {
            if (m_iUiLogic != null)
                m_iUiLogic.AddSworn();
        }

        void OnClickCreate(GameObject go)
        {
            if (m_iUiLogic != null)
                m_iUiLogic.CreateSworn();
        }
        #endregion
		#endregion
	}
}
