/*
 * Drives the smash-eggs window. Open does not show anything by itself: it subscribes to the
 * activity's refresh event and requests egg info, and the window's resources load only when a
 * refresh arrives while the window is hidden. Smash and refresh requests compare the owned item
 * count with the cost. When the player is short, quick-buy opens; when auto-buy is off, a confirm
 * box with a toggle opens; otherwise the request is sent at once. Close unsubscribes and closes
 * the exchange box and message box, which are created only when first needed.
 */
namespace RENLABEX.Ui {
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using RENLABEX.Game;

    //砸彩蛋窗口

    /// <summary>
    /// 砸彩蛋
    /// </summary>
    public class UiSmashEggsLogic : BomberUiLogicBase {
        /// <summary>
        /// Ordinary and Advance share their values with Normal and Advanced, so casts and
        /// comparisons treat each pair as a single mode.
        /// </summary>
        public enum E_SmashPattern {
            None = 0,
            Normal = 1,
            Advanced = 2,
            // The window's names of the two modes (its eggs' page, its switch, and the eggs asked for once all are broken).
            Ordinary = Normal,
            Advance = Advanced,
        }

        /// <summary>
        /// Filled only by BIsBigReward, which never adds an id twice; this class never clears it,
        /// so its entries outlast Close and Open.
        /// </summary>
        public System.Collections.Generic.List<int> alreadyShowBigRewardList = new System.Collections.Generic.List<int>();

        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/ui_LuckGoldenEggs_MainWindow.prefab";
        //道具信息UI的prefab的全名
        public const string const_strCommonItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_LuckGoldenEggsWindow/LuckGoldenEggs_Info_ItemModel.prefab";
        //货币模型
        public const string const_strCurrencyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";

        /// <summary>
        /// Both are created only when first needed, then closed and set back to null by Close, so
        /// the next use creates new ones.
        /// </summary>
        UiOperateCommonExchangeBoxLogic m_ExchangeBoxLogic = null;
        UiOverseasMessageBoxLogic m_uiOverseasMessageBoxLogic = null;

        List<QuickBuyItemInfoModel> m_ltBuyItemShop = null;

        public CMoudlePlay MoudlePlay { get; private set; }

        /// <summary>
        /// This reads through to the activity logic on every access, so it always returns that
        /// logic's current info rather than a copy taken at open time.
        /// </summary>
        public CLogicOperateActivity.CSmashEggsInfo SmashEggsInfo {
            get { return MoudlePlay.LogicOperateActivity.SmashEggsInfo; }
        }

        public UiSmashEggsLogic(CMoudlePlay aMoudlePlay) {
            MoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Only a refresh that arrives while the window is hidden loads it. Refreshes that arrive
        /// while it is showing do nothing here.
        /// </summary>
        void OnSmashEggsInfoRefresh() {
            if (!IsShowing)
                _RealOpen();
        }
        /// <summary>
        /// This calls base.Open rather than Open, so loading the window does not subscribe to the
        /// event again or send another info request.
        /// </summary>
        public void _RealOpen() {
            AddNeedResources(strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strCurrencyPanel, TUiResourceType.EPanel);
            AddNeedResources(const_strCommonItemPanel, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// Any showing window is closed first, which also unsubscribes it. The window actually
        /// appears later, in OnSmashEggsInfoRefresh, after the server's reply.
        /// </summary>
        public override void Open() {
            if (IsShowing)
                Close();
            // The handler is removed before it is added, so calling Open several times still
            // leaves exactly one subscription.
            MoudlePlay.LogicOperateActivity.EventSmashEggInfoRefresh -= OnSmashEggsInfoRefresh;
            MoudlePlay.LogicOperateActivity.EventSmashEggInfoRefresh += OnSmashEggsInfoRefresh;
            RequestSmashEggsInfo();
        }

        public override void Close() {
            // Unsubscribing first keeps a late refresh from reopening the window after it is
            // closed.
            MoudlePlay.LogicOperateActivity.EventSmashEggInfoRefresh -= OnSmashEggsInfoRefresh;
            if (null != m_ExchangeBoxLogic) {
                m_ExchangeBoxLogic.Close();
                m_ExchangeBoxLogic = null;
            }
            if (null != m_uiOverseasMessageBoxLogic) {
                m_uiOverseasMessageBoxLogic.Close();
                m_uiOverseasMessageBoxLogic = null;
            }

            base.Close();
        }

        public void RequestSmashEggsInfo() {
            MoudlePlay.LogicOperateActivity.RequestSmashEggInfo();
        }

        public void OpenSmashEggsTips() {
            if (null != MoudlePlay) {
                MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.SmashEggs);
            }
        }

        public void OpenSmashEggsPropGetTips() {
            if (null != MoudlePlay) {
                MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.SmashEggPropGet);
            }
        }

        /// <summary>
        /// The cost depends on smashType, and a type that matches none of the three cases leaves
        /// the cost at 0. For example, with 3 hammers owned and a cost of 5, the difference is 2
        /// and quick-buy opens for 2 items. With 5 owned and a cost of 5, the difference is 0, so
        /// the request goes through the confirm box or is sent at once.
        /// </summary>
        public void RequestSmashEggMsg(int smashType, int index, int eggType) {
            int ownCount = MoudlePlay.ItemLogic.GetItemCount(SmashEggsInfo.HammerPropId, false);
            int stillNeedCount = 0;
            if (smashType == (int)UiSmashEggsDesigner.E_SmashType.Single) {
                stillNeedCount = SmashEggsInfo.GetEggStaticInfo(eggType).ConsumeNum;
            } else if (smashType == (int)UiSmashEggsDesigner.E_SmashType.All) {
                stillNeedCount = SmashEggsInfo.SmashAllEggConsume.nItemNum;
            } else if (smashType == (int)UiSmashEggsDesigner.E_SmashType.AdvancedAll) {
                stillNeedCount = SmashEggsInfo.SmashAdvanceEggConsume.nItemNum;
            }
            int differenceCount = stillNeedCount - ownCount;
            // The message box is created here at first use; Close drops it, so the first call
            // after reopening creates it again.
            if (null == m_uiOverseasMessageBoxLogic)
                m_uiOverseasMessageBoxLogic = new UiOverseasMessageBoxLogic();
            if (differenceCount > 0) {
                MoudlePlay.M_uiQuickBuyItemLogic.Open(SmashEggsInfo.SmashAllEggConsume.nItemId,
                    differenceCount, UiQuickBuyItemLogic.EQuickBuyItemType.PetSpecial, delegate(int nId, bool bAutoChange) {
                        // After a quick purchase, the smash request is sent with the auto-buy flag
                        // set to false.
                        MoudlePlay.LogicOperateActivity.RequestSmashEggMsg(smashType, index, false);
                });
            } else if (!SmashEggsInfo.BAutoBuyHammer) {
                string desMessage = CTools.GetTextByStrID(90175005, new object[] { stillNeedCount });
                m_uiOverseasMessageBoxLogic.OpenTwoBtnAndToggle(CTools.GetTextByStrID(90175004), desMessage,
                    CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), delegate() {
                        m_uiOverseasMessageBoxLogic.Close();
                    }, delegate(bool bValue) {
                        if (null != MoudlePlay) {
                            SmashEggsInfo.BAutoBuyHammer = bValue;
                            MoudlePlay.LogicOperateActivity.RequestSmashEggMsg(smashType, index, SmashEggsInfo.BAutoBuyHammer);
                        }
                    });
            }
            else {
                // Auto-buy is already on, so the request is sent without asking and carries the
                // true flag.
                MoudlePlay.LogicOperateActivity.RequestSmashEggMsg(smashType, index, SmashEggsInfo.BAutoBuyHammer);
            }
        }
        public List<QuickBuyItemInfoModel> LtBuyItemShop {
            get { return m_ltBuyItemShop; }
        }

        /// <summary>
        /// Follows the same three steps as RequestSmashEggMsg, but the cost and item come from
        /// UpdateConsumeInfo, and every branch sends false. For example, with a cost of 1 and none
        /// owned, quick-buy opens for 1 item.
        /// </summary>
        public void RequestRefreshEggMsg() {
            int ownCount = MoudlePlay.ItemLogic.GetItemCount(SmashEggsInfo.UpdateConsumeInfo.nItemId, false);
            int stillNeedCount = SmashEggsInfo.UpdateConsumeInfo.nItemNum;
            int differenceCount = stillNeedCount - ownCount;
            if (null == m_uiOverseasMessageBoxLogic)
                m_uiOverseasMessageBoxLogic = new UiOverseasMessageBoxLogic();
            if (differenceCount > 0) {
                MoudlePlay.M_uiQuickBuyItemLogic.Open(SmashEggsInfo.UpdateConsumeInfo.nItemId,
                    differenceCount, UiQuickBuyItemLogic.EQuickBuyItemType.PetSpecial, delegate(int nId, bool bAutoChange) {
                        MoudlePlay.LogicOperateActivity.RequestRefreshEggMsg(false);
                });
            } else if (!SmashEggsInfo.BAutoBuyRefreshProp) {
                string desMessage = CTools.GetTextByStrID(90175009, new object[] { stillNeedCount });
                m_uiOverseasMessageBoxLogic.OpenTwoBtnAndToggle(CTools.GetTextByStrID(90175008), desMessage,
                    CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), delegate() {
                        m_uiOverseasMessageBoxLogic.Close();
                    }, delegate(bool bValue) {
                        if (null != MoudlePlay) {
                            // The toggle choice is saved so that a later refresh with auto-buy on
                            // skips this box and sends the request at once.
                            SmashEggsInfo.BAutoBuyRefreshProp = bValue;
                            MoudlePlay.LogicOperateActivity.RequestRefreshEggMsg(false);
                        }
                    });
            }
            else {
                MoudlePlay.LogicOperateActivity.RequestRefreshEggMsg(false);
            }
        }

        public void GetAllEggInfo(int type) {
            if (null != MoudlePlay) {
                MoudlePlay.LogicOperateActivity.GetAllEggInfo(type);
            }
        }

        /// <summary>
        /// The exchange box is created once and kept until Close. Its exchange list, received
        /// rewards and point count are set again from the current SmashEggsInfo before each open.
        /// </summary>
        public void OpenExchangeBoxWindow() {
            if (null == m_ExchangeBoxLogic) {
                m_ExchangeBoxLogic = new UiOperateCommonExchangeBoxLogic(MoudlePlay.LogicOperateActivity);
            }
            m_ExchangeBoxLogic.SetBoxInfo(SmashEggsInfo.LtExchangeBox, SmashEggsInfo.LtRewardReceived, SmashEggsInfo.CurrPointCount);
            m_ExchangeBoxLogic.Open();
        }

        /// <summary>
        /// This works only after OpenExchangeBoxWindow has created the box and before Close drops
        /// it; at any other time m_ExchangeBoxLogic is null.
        /// </summary>
        public void SetBoxInfo() {
            m_ExchangeBoxLogic.SetBoxInfo(SmashEggsInfo.LtExchangeBox, SmashEggsInfo.LtRewardReceived, SmashEggsInfo.CurrPointCount);
        }

        public override bool FullScene() {
            return true;
        }

        /// <summary>
        /// Searches LtBigReward in order for the first entry with this item id. A match also
        /// records the id in alreadyShowBigRewardList, so id 7 is added once however many times it
        /// is checked.
        /// </summary>
        public bool BIsBigReward(int iId) {
            for (int i = 0; i < SmashEggsInfo.LtBigReward.Count; i++) {
                if (SmashEggsInfo.LtBigReward[i].ItemId == iId) {
                    if (!alreadyShowBigRewardList.Contains(iId))
                        alreadyShowBigRewardList.Add(iId);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the same linear search but records nothing. It returns the first matching entry, or
        /// null when no entry has that id.
        /// </summary>
        public CLogicOperateActivity.CBigRewardInfo GetBigRewardInfo(int iId) {
            for (int i = 0; i < SmashEggsInfo.LtBigReward.Count; i++) {
                if (SmashEggsInfo.LtBigReward[i].ItemId == iId) {
                    return SmashEggsInfo.LtBigReward[i];
                }
            }
            return null;
        }

        public void RequestUpdateLogInfo() {
            MoudlePlay.LogicOperateActivity.RequestSmashEggUpdateLogInfo();
        }
    }

}
