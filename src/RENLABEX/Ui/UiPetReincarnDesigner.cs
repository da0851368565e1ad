/*
 * Drives a pet rebirth screen for the pet selected in a UiPetReincarnLogic. It shows the pet's
 * details, before and after icons with levels, and the money and item cost, and it passes button
 * presses on to that logic. Init caches the typed logic and subscribes to three events on
 * MoudlePlay, and Release removes the same three, so the two must stay paired. ShowFinished fills
 * the screen through UpdatePetParam and wires the buttons, while the left and right arrows redraw
 * only when the logic reports a change of selection. Coin and material events refresh only the
 * cost display, and a PetOutParam update for the shown pet closes the screen.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物转生界面
    /// </summary>
    public class UiPetReincarnDesigner : NGUIDesignerBase
    {
        #region Serializable Field

        #region 宠物模型

        [SerializeField, Tooltip("宠物详情的挂点")]
        private Transform m_uiPetDetailsTraPoint;

        [SerializeField, Tooltip("宠物详情")]
        private UiPetDetailsInfoPanel m_uiPetDetails;

        #endregion 宠物模型

        #region 上部分

        [SerializeField, Tooltip("转生描述")]
        private UILabel m_uiReincarnDepict;//转生描述

        [SerializeField, Tooltip("花费钱的数量")]
        private UILabel m_uiCostMoneyNum;//花费钱的数量

        [SerializeField, Tooltip("钱币的icon")]
        private UISprite m_uiCostMoneyIcon;//钱币的icon

        #endregion 上部分

        #region 中间部分

        [SerializeField, Tooltip("转生前的宠物")]
        private UiPetIconModelPanel m_uiPetReincarnAgoPanel;

        [SerializeField, Tooltip("转生前的宠物等级")]
        private UILabel m_uiPetReincarnAgoLevel;

        [SerializeField, Tooltip("转生后的宠物")]
        private UiPetIconModelPanel m_uiPetReincarnLaterPanel;

        [SerializeField, Tooltip("转生后的宠物等级")]
        private UILabel m_uiPetReincarnLaterLevel;

        [SerializeField, Tooltip("转生的消耗的物品")]
        private UiCommonSmallItemPanel m_uiPetReincarnNeedItem;

        #endregion 中间部分

        #region 按钮

        [Header("按钮")]
        [SerializeField, Tooltip("转生按钮")]
        private GameObject m_uiBtnPetReincarn;

        [SerializeField, Tooltip("向左按钮")]
        private GameObject m_uiBtnLeft;

        [SerializeField, Tooltip("向右按钮")]
        private GameObject m_uiBtnRight;

        [SerializeField, Tooltip("帮助按钮")]
        private GameObject m_uiBtnHelp;

        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose;

        #endregion 按钮

        #endregion Serializable Field

        /// <summary>
        /// Typed view of UiLogic, set in Init. It is null when UiLogic is some other type; then no
        /// events are subscribed and ShowFinished fills nothing.
        /// </summary>
        UiPetReincarnLogic m_iUiLogic;

        #region Method

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiPetReincarnLogic;
            if (m_iUiLogic != null)
            {
                // Handlers are attached before base.Init. Each needs a matching removal in
                // Release, or the events keep referencing this designer after it is released.
                m_iUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam += UpdatePetCompleteParam;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged += RefreshCoinNumChanged;
                m_iUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += RefreshItemMaterial;
            }

            base.Init();
        }

        /// <summary>
        /// Each real change refreshes all cost entries, since nRefreshItem stays at -1, whichever
        /// coinType changed.
        /// </summary>
        void RefreshCoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            // Refreshes cost whenever the amount changes, so the red mark on the cost follows
            // both spending and gains.
            if(lastValue == newValue)
            {
                return;
            }

            RefreshItem();
        }

        /// <summary>
        /// Narrows the refresh to cost entries whose item id equals nItemId, so other entries keep
        /// their text.
        /// </summary>
        void RefreshItemMaterial(int nItemId)
        {
            RefreshItem(nItemId);
        }

        public override void ShowFinished()
        {
            // Everything below depends on the typed logic, so a designer whose UiLogic is another
            // type gets only the base behaviour.
            if (m_iUiLogic != null)
            {
                if (m_uiReincarnDepict != null)
                {
                    m_uiReincarnDepict.text = CTools.GetTextByStrID(90098025);
                }
                UpdatePetParam();
                // onClick is assigned rather than added to, so repeated ShowFinished calls replace
                // the handlers instead of stacking them.
                InitBtn();
            }

            base.ShowFinished();
        }

        void InitBtn()
        {
            if (m_uiBtnPetReincarn != null)
            {
                UIEventListener.Get(m_uiBtnPetReincarn).onClick = OnClickReincarn;
            }
            if (m_uiBtnLeft != null)
            {
                UIEventListener.Get(m_uiBtnLeft).onClick = OnClickLeft;
            }
            if (m_uiBtnRight != null)
            {
                UIEventListener.Get(m_uiBtnRight).onClick = OnClickRight;
            }
            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }
            if (m_uiBtnHelp != null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
            }
        }

        //更新宠物信息
        void UpdatePetParam()
        {
            // With no pet selected the screen keeps what it showed. Otherwise it refreshes
            // details, then rebirth panels and cost, then the arrows.
            if (m_iUiLogic.aSelectPetModel == null)
            {
                return;
            }

            InitPetModel();
            InitPetReincarn();
            UpdateBtnShow();
        }

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam -= UpdatePetCompleteParam;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged -= RefreshCoinNumChanged;
                m_iUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial -= RefreshItemMaterial;
            }

            // The details panel may have been created at runtime by InitPetModel; it is released
            // here together with this designer.
            if (m_uiPetDetails != null)
            {
                m_uiPetDetails.Release();
            }

            base.Release();
        }

        void UpdatePetCompleteParam(string strSpriteID, E_PetUpdateParamType eType)
        {
            // The sprite id is compared only when a pet is selected. Other update types, or
            // another pet's id, are ignored.
            if (eType == E_PetUpdateParamType.PetOutParam && m_iUiLogic.aSelectPetModel != null && m_iUiLogic.aSelectPetModel.SpriteID.Equals(strSpriteID))
            {
                m_iUiLogic.Close();
            }
        }

        void UpdateBtnShow()
        {
            bool bHasLeft = false;
            bool bHasRight = false;
            // The logic fills both flags by reference, and each arrow is hidden while its flag
            // stays false.
            m_iUiLogic.UpdateArrows(ref bHasLeft, ref bHasRight);

            CommonDesigner.SetObjectVisable(m_uiBtnLeft, bHasLeft);
            CommonDesigner.SetObjectVisable(m_uiBtnRight, bHasRight);
        }

        //初始化转生信息
        void InitPetReincarn()
        {
            if (m_uiPetReincarnAgoPanel != null)
            {
                m_uiPetReincarnAgoPanel.UiLogic = UiLogic;
                m_uiPetReincarnAgoPanel.Init();
                m_uiPetReincarnAgoPanel.SetUp(m_iUiLogic.aSelectPetModel);
                if (m_uiPetReincarnAgoLevel != null)
                {
                    // The before panel is given -1 for its level call. The after panel gets the
                    // rebirth count plus one, so a pet reborn twice shows the text for 3.
                    m_uiPetReincarnAgoLevel.text = m_uiPetReincarnAgoPanel.SetUpLevel(-1);
                }
            }
            if (m_uiPetReincarnLaterPanel != null)
            {
                m_uiPetReincarnLaterPanel.UiLogic = UiLogic;
                m_uiPetReincarnLaterPanel.Init();
                m_uiPetReincarnLaterPanel.SetUp(m_iUiLogic.aSelectPetModel);
                if (m_uiPetReincarnLaterLevel != null)
                {
                    m_uiPetReincarnLaterLevel.text= m_uiPetReincarnLaterPanel.SetUpLevel(m_iUiLogic.aSelectPetModel.PetRebirthCount + 1, 1,true);
                }
            }

            // Both panels are re-initialised with the current selected pet on every call, so arrow
            // navigation can reuse this path.
            RefreshItem();
        }

        /// <summary>
        /// An nRefreshItem of -1 refreshes every cost entry; any other value limits the loop to
        /// entries with that item id.
        /// </summary>
        void RefreshItem(int nRefreshItem = -1)
        {
            if (m_iUiLogic.aSelectPetModel == null)
            {
                return;
            }
            ItemNeed[] aNeedItem = m_iUiLogic.aSelectPetModel.GetReincarnNeedItem();
            // A null list is logged as an error and leaves the cost widgets unchanged.
            if (aNeedItem == null)
            {
                BLog.E(this, "转生消耗物品为空");
                return;
            }

            bool bItem = false;//物品消耗值，只对应一个统计，当成只消耗一个
            for (int i = 0; i < aNeedItem.Length; i++)
            {
                //为空继续
                if (aNeedItem[i] == null)
                {
                    continue;
                }

                if (nRefreshItem != -1 && nRefreshItem != aNeedItem[i].nItemDataID)
                {
                    continue;
                }

                //是钱
                if (aNeedItem[i].aItemData.type == 0)
                {
                    // Entries whose item data type is 0 are handled as currency, owned in the
                    // role's currency of the mapped type. The needed number gets a red tag when
                    // the player is short: owning 500 of 800 shows [ff0000]800, while owning 900
                    // shows 800.
                    int nMoney = m_iUiLogic.MoudlePlay.RoleInfo.GetCurrencyNum(CTools.GetCurrencyType(aNeedItem[i].nItemDataID));
                    if (m_uiCostMoneyNum != null)
                    {
                        m_uiCostMoneyNum.text = (nMoney < aNeedItem[i].nNumber ? "[ff0000]" : string.Empty) + aNeedItem[i].nNumber.ToString();
                    }
                    SetIcon(m_uiCostMoneyIcon, aNeedItem[i].aItemData.icon);
                }
                else if (!bItem)
                {
                    // With a filter id, the first entry matching it is the one drawn. The slot
                    // shows the needed count against the owned count from GetItemCountIgnoreBind
                    // and gets click handling at window level Level_300.
                    if (m_uiPetReincarnNeedItem != null)
                    {
                        m_uiPetReincarnNeedItem.UiLogic = UiLogic;
                        m_uiPetReincarnNeedItem.SetData(new UiMessageBoxWithItemLogic.ItemDisplayInfo(aNeedItem[i].nItemDataID, aNeedItem[i].nNumber, m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aNeedItem[i].nItemDataID), UiMessageBoxWithItemLogic.EItemShowType.NotShowAll, true));
                        m_uiPetReincarnNeedItem.AddClickEvent(m_iUiLogic.MoudlePlay, m_iUiLogic, null, true, BomberUiLogicBase.E_UIWindow_Level.Level_300);
                    }
                    bItem = true;
                }
            }
        }

        //初始化宠物模型
        void InitPetModel()
        {
            // The details panel is created on first use from a prefab under the mount point and
            // kept in m_uiPetDetails, so later calls only re-init it and set it up. A missing
            // mount, a failed load or a missing component returns without any details.
            if (m_uiPetDetails == null)
            {
                if (m_uiPetDetailsTraPoint == null)
                {
                    return;
                }

                GameObject aObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab", m_uiPetDetailsTraPoint);
                if (aObj == null)
                {
                    return;
                }
                m_uiPetDetails = aObj.GetComponent<UiPetDetailsInfoPanel>();
                if (m_uiPetDetails == null)
                {
                    return;
                }
            }

            m_uiPetDetails.UiLogic = UiLogic;
            m_uiPetDetails.Init();
            m_uiPetDetails.SetUp(m_iUiLogic.aSelectPetModel, E_HelpExplain.None);
        }

        void OnClickHelp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PetReincarn);
            }
        }

        void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        void OnClickRight(GameObject go)
        {
            // The screen is redrawn only when the logic returns true for the move.
            if (m_iUiLogic != null && m_iUiLogic.OnClickRight())
            {
                UpdatePetParam();
            }
        }

        void OnClickLeft(GameObject go)
        {
            if (m_iUiLogic != null && m_iUiLogic.OnClickLeft())
            {
                UpdatePetParam();
            }
        }

        void OnClickReincarn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Rebirth itself is left to the logic; this handler redraws nothing on the screen.
                m_iUiLogic.OnClickReincarn();
            }
        }

        #endregion Method
    }
}
