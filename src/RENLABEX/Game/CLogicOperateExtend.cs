/*
 * Runs two reward features, a lucky prop wheel and a selection wheel, by sending requests to the
 * server and handling its replies. Reply handlers registered in Create, and removed in Release,
 * fill the two info objects. They also fire the public refresh delegates and update red dots.
 * Message 2580 creates the selection-wheel data; the 2582, 2584 and 2586 handlers log an error and
 * do nothing until it exists. Roll requests check the cost item first and can open a quick-buy
 * window before sending. Item updates from the item logic recheck the selection-wheel red dot.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// The three UI logic objects are built on first use and shared. The info objects stay null
    /// until the first matching server reply arrives.
    /// </summary>
    public class CLogicOperateExtend : CLogicBase
    {
        /// <summary>
        /// Created lazily by the UiPropWheelLogic property. Release clears it only if its window is
        /// showing at that moment.
        /// </summary>
        private UiPropWheelLogic m_UiPropWheelLogic;
        private UiPropWheelRewardLogic m_UiPropWheelRewardLogic;
        private UiSelectWheelLogic m_UiSelectWheelLogic;
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Stays null until message 2578 arrives. Release sets it back to null.
        /// </summary>
        private CPropWheelInfo m_PropWheelInfo;
        private CSelectWheelInfo m_SelectWheelInfo;

        /// <summary>
        /// Rebuilt by each 2584 reply, one entry per reward info. It is null until the first such
        /// reply and again after Release.
        /// </summary>
        public List<CSelectWheelSelectType> ltSelectTypes;
        /// <summary>
        /// Roll items matched by the last 2582 reply. It runs in step with m_LtItem: entry i in one
        /// list and entry i in the other come from the same matched slot.
        /// </summary>
        public List<CSelectWheelRollItemInfo> LtGotItems = new List<CSelectWheelRollItemInfo>();
        /// <summary>
        /// Reward entries shown by OpenSelectWheelRewardWnd, refilled on every 2582 reply.
        /// </summary>
        private List<UiGetMulit_ItemLogic.TheItemInfo> m_LtItem = new List<UiGetMulit_ItemLogic.TheItemInfo>();

        #region 选轮隐藏红点Local相关

        /// <summary>
        /// 是否关闭选轮商店页签红点
        /// </summary>
        public bool bIsHideShopRedPoint;

        #endregion

        #region Delegate

        /// <summary>
        /// 刷新幸运转盘界面
        /// </summary>
        public Action<bool, int> EventRefreshPropWheelInfo;

        /// <summary>
        /// Roll type of the last 2582 result. The roll-again button in OpenSelectWheelRewardWnd
        /// uses it to repeat that same roll type.
        /// </summary>
        private E_RollType m_eLastRollType;
        /// <summary>
        /// 刷新选轮界面
        /// </summary>
        public Action EventRefreshSelectWheel;
        /// <summary>
        /// 选轮次数选择开启
        /// </summary>
        public Action EventSelectWheelTypeItems;
        /// <summary>
        /// 选轮转动后开启奖励
        /// </summary>
        public Action<E_RollType> EventSelectRollResult;

        #endregion

        #region Property

        #region UiClass

        /// <summary>
        /// Built on first access with the shared play module, then reused until Release drops it.
        /// </summary>
        public UiPropWheelLogic UiPropWheelLogic
        {
            get
            {
                if (m_UiPropWheelLogic == null)
                {
                    m_UiPropWheelLogic = new UiPropWheelLogic(MoudlePlay);
                }
                return m_UiPropWheelLogic;
            }
        }

        public UiPropWheelRewardLogic UiPropWheelRewardLogic
        {
            get
            {
                if (m_UiPropWheelRewardLogic == null)
                {
                    m_UiPropWheelRewardLogic = new UiPropWheelRewardLogic();
                }
                return m_UiPropWheelRewardLogic;
            }
        }

        public UiSelectWheelLogic UiSelectWheelLogic
        {
            get 
            {
                if (m_UiSelectWheelLogic == null)
                {
                    m_UiSelectWheelLogic = new UiSelectWheelLogic(MoudlePlay);
                }
                return m_UiSelectWheelLogic;
            }
        }

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        #endregion

        // 幸运转盘
        public CPropWheelInfo PropWheelInfo { get { return m_PropWheelInfo; } }

        // 选轮
        public CSelectWheelInfo SelectWheelInfo { get { return m_SelectWheelInfo; } }

        /// <summary>
        /// 是否隐藏转盘动画
        /// </summary>
        public bool IsHideRollAni
        {
            // Read from and written straight to local settings under STR_LOCAL_HIDEDROLLANI, so
            // the value lasts beyond this object. It defaults to false when the key has not been
            // stored.
            get { return LocalSettingHelper.GetBool(STR_LOCAL_HIDEDROLLANI, false); }
            set { LocalSettingHelper.SetBool(STR_LOCAL_HIDEDROLLANI, value); }
        }

        /// <summary>
        /// 隐藏转盘动画的本地存储key
        /// </summary>
        public const string STR_LOCAL_HIDEDROLLANI = "hideRollAni";

        #endregion

        #region Method

        /// <summary>
        /// Only stores the module; handlers and item events are hooked up in Create.
        /// </summary>
        public CLogicOperateExtend(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Registers one callback per server message id. Each callback is matched by a removal with
        /// the same id and handler in Release.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SResponseDial2578>(2578, HandleSResponseDial2578);
            ATPackage.Instance.RegistResponseCallback<SResponseTreasureHuntInfoMsg2580>(2580, HandleSResponseTreasureHuntInfoMsg2580);
            ATPackage.Instance.RegistResponseCallback<SBeginTreasureHuntPlayResultMsg2582>(2582, HandleSBeginTreasureHuntPlayResultMsg2582);
            ATPackage.Instance.RegistResponseCallback<SOpenTreasureHuntRewardResultMsg2584>(2584, HandleSOpenTreasureHuntRewardResultMsg2584);
            ATPackage.Instance.RegistResponseCallback<SUpdateTreasureHuntPosItemResultMsg2586>(2586, HandleSUpdateTreasureHuntPosItemResultMsg2586);

            // The subscription is skipped when ItemLogic is null, and Release performs the same
            // null check before removing it.
            if(MoudlePlay.ItemLogic != null)
            {
                // Item count changes can enable or disable the selection-wheel red dot, so
                // material updates are followed for the roll cost items.
                MoudlePlay.ItemLogic.EventUpdateMaterial += OnItemUpdated;
            }

            base.Create();
        }

        /// <summary>
        /// Removes every subscription added in Create first, so no handler runs against the state
        /// cleared below.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponseDial2578>(2578, HandleSResponseDial2578);
            ATPackage.Instance.UnregistResponseCallBack<SResponseTreasureHuntInfoMsg2580>(2580, HandleSResponseTreasureHuntInfoMsg2580);
            ATPackage.Instance.UnregistResponseCallBack<SBeginTreasureHuntPlayResultMsg2582>(2582, HandleSBeginTreasureHuntPlayResultMsg2582);
            ATPackage.Instance.UnregistResponseCallBack<SOpenTreasureHuntRewardResultMsg2584>(2584, HandleSOpenTreasureHuntRewardResultMsg2584);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateTreasureHuntPosItemResultMsg2586>(2586, HandleSUpdateTreasureHuntPosItemResultMsg2586);
            if (MoudlePlay.ItemLogic != null)
            {
                MoudlePlay.ItemLogic.EventUpdateMaterial -= OnItemUpdated;
            }

            // A window is closed and its logic dropped only while it is showing. A hidden logic
            // object is kept for reuse.
            if (m_UiPropWheelLogic != null && m_UiPropWheelLogic.IsShowing)
            {
                m_UiPropWheelLogic.Close();
                m_UiPropWheelLogic = null;
            }
            if (m_UiPropWheelRewardLogic != null && m_UiPropWheelRewardLogic.IsShowing)
            {
                m_UiPropWheelRewardLogic.Close();
                m_UiPropWheelRewardLogic = null;
            }
            if (m_UiSelectWheelLogic != null && m_UiSelectWheelLogic.IsShowing)
            {
                m_UiSelectWheelLogic.Close();
                m_UiSelectWheelLogic = null;
            }

            // Clears all wheel data, so any later 2582, 2584 or 2586 reply is refused until a new
            // 2580 reply arrives.
            m_PropWheelInfo = null;
            m_SelectWheelInfo = null;
            ltSelectTypes = null;
            LtGotItems.Clear();
            m_LtItem.Clear();

            base.Release();
        }

        #region 幸运转盘

        /// <summary>
        /// 是否显示幸运转盘红点
        /// </summary>
        public bool GetPropWheelRedPoint()
        {
            // True only when prop-wheel data exists and at least one roll remains. For example,
            // nRollNum 0 or no 2578 reply yet both give false.
            if (m_PropWheelInfo != null && m_PropWheelInfo.nRollNum > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens only after a 2578 spin has stored a hit prop through SetRewardPropInfo. Reading
        /// the property builds the reward UI logic if needed.
        /// </summary>
        public void OpenPropWheelRewardWnd()
        {
            if (UiPropWheelRewardLogic.RewardProp != null)
            {
                UiPropWheelRewardLogic.Open();
            }
        }

        /// <summary>
        /// Updates prop-wheel state from the server, then tells the UI which slot was hit,
        /// refreshes the welfare daily-buy check and updates the red dot.
        /// </summary>
        private void HandleSResponseDial2578(SResponseDial2578 msg)
        {
            if (m_PropWheelInfo == null)
            {
                m_PropWheelInfo = new CPropWheelInfo();
            }

            // Stays -1 when the reply is not a spin, when either list is missing, or when no slot
            // matches. Listeners get -1 in those cases.
            int nGotIndex = -1;
            // 滚动
            if (msg.isRun)
            {
                // 转的道具位置
                if (m_PropWheelInfo.ltWheelProps != null && msg.propertyKeyValue != null)
                {
                    // The lookup runs against ltWheelProps from the previous reply, before SetUp
                    // replaces it below. A slot matches when its id equals propId and
                    // CTools.GetEquals accepts its value against propValue.
                    nGotIndex = m_PropWheelInfo.ltWheelProps.FindIndex(
                        p => p.nID == msg.propertyKeyValue.propId && CTools.GetEquals(p.fValue, msg.propertyKeyValue.propValue));

                    if (nGotIndex >= 0)
                    {
                        IdAndFloatValue hitProp = m_PropWheelInfo.ltWheelProps[nGotIndex];
                        // A new IdAndFloatValue is passed because SetUp rewrites the list entries
                        // in place. Handing over the list element itself would let the next reply
                        // change the stored reward.
                        UiPropWheelRewardLogic.SetRewardPropInfo(new IdAndFloatValue { nID = hitProp.nID, fValue = hitProp.fValue });
                    }
                }
            }
            // Must come after the hit lookup, because it overwrites the wheel prop list the lookup
            // just read.
            m_PropWheelInfo.SetUp(msg);

            if (EventRefreshPropWheelInfo != null)
            {
                EventRefreshPropWheelInfo(msg.isRun, nGotIndex);
            }

            MoudlePlay.LogicWelfare.CheckDailyBuyPoint();

            // Recomputed after SetUp so it reflects the remaining roll count from this reply.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.PropWheel, GetPropWheelRedPoint(), false);
        }

        /// <summary>
        /// 幸运转盘转动
        /// </summary>
        public void SendCRunDial2577()
        {
            // The request carries no fields. The result arrives as message 2578, which
            // HandleSResponseDial2578 handles.
            CRunDial2577 msg = new CRunDial2577();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        #endregion

        #region 宝石许愿屋

        /// <summary>
        /// 物品更新
        /// </summary>
        private void OnItemUpdated(int itemId)
        {
            // Changes to the single-roll or multi-roll cost item trigger a recheck.
            if (m_SelectWheelInfo != null && ((m_SelectWheelInfo.aOneRollCost != null && m_SelectWheelInfo.aOneRollCost.nItemDataID == itemId)
                || (m_SelectWheelInfo.aMultiRollCost != null && m_SelectWheelInfo.aMultiRollCost.nItemDataID == itemId)))
            {
                // Reached only when the changed item is the single-roll or multi-roll cost item.
                // Other items leave the red dot as it is.
                ResetSelectWheelRedPoint();
            }
        }

        /// <summary>
        /// 开启选轮铆钉奖励
        /// </summary>
        public void OpenSelectWheelRewardWnd()
        {
            // The roll-again button repeats the last roll type through the same cost check used
            // for a normal roll.
            UiMessageBoxWithItemLogic.DelegateBtnCallback callbackOne = () =>
                {
                    CheckAndSendRollMsg2581(m_eLastRollType);
                };

            // The button label is filled with the roll count: nMultiRollNum for a multi roll,
            // otherwise 1.
            UiMessageBoxWithItemLogic.BtnDesc aOneRoll =
                new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90161177, m_eLastRollType == E_RollType.Multi ? m_SelectWheelInfo.nMultiRollNum : 1), callbackOne);
            UiMessageBoxWithItemLogic.BtnDesc aReturn =
                new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90098972));

            // Shows the items gathered by the last 2582 reply together with the roll-again and
            // return buttons.
            MoudlePlay.GetMulit_ItemLogic.Open(m_LtItem, 91203465,
                aOneRoll, aReturn);
        }

        /// <summary>
        /// Sets or clears the selection-wheel red dot from activity state, the hide flag, the free
        /// roll and the cost items held.
        /// </summary>
        public void ResetSelectWheelRedPoint()
        {
            if (m_SelectWheelInfo != null && m_SelectWheelInfo.IsActivityOpen)
            {
                // Unless bIsHideShopRedPoint is set, the dot always shows while the activity is
                // open. With the flag set, it shows only when a free roll exists or either cost
                // can be paid.
                if (!bIsHideShopRedPoint || m_SelectWheelInfo.IsFreeOneRoll || MoudlePlay.ItemLogic.CheckConsumeItemEnough(m_SelectWheelInfo.aOneRollCost) || MoudlePlay.ItemLogic.CheckConsumeItemEnough(m_SelectWheelInfo.aMultiRollCost))
                {
                    MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SelectWheel, true, false);
                }
                else
                {
                    MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SelectWheel, false, false);
                }
            }
            else
            {
                // With no data or a closed activity, the dot is cleared, but only if it is
                // currently on.
                if (MoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.SelectWheel))
                {
                    MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SelectWheel, false, false);
                }
            }
        }

        #region Get Msg

        /// <summary>
        /// The only place m_SelectWheelInfo is created, so this reply has to come first for the
        /// other selection-wheel handlers to work.
        /// </summary>
        private void HandleSResponseTreasureHuntInfoMsg2580(SResponseTreasureHuntInfoMsg2580 msg)
        {
            if (m_SelectWheelInfo == null)
            {
                m_SelectWheelInfo = new CSelectWheelInfo();
            }

            m_SelectWheelInfo.SetUp(msg);

            if (EventRefreshSelectWheel != null)
            {
                EventRefreshSelectWheel();
            }

            ResetSelectWheelRedPoint();
        }

        /// <summary>
        /// Collects what the roll hit into LtGotItems and m_LtItem, records the roll type, notifies
        /// listeners, then rechecks the red dot.
        /// </summary>
        private void HandleSBeginTreasureHuntPlayResultMsg2582(SBeginTreasureHuntPlayResultMsg2582 msg)
        {
            if (m_SelectWheelInfo == null)
            {
                BLog.E("Error: Got Msg2582 Before Msg2580!");
                return;
            }

            // 获得 记录奖励格子与物品
            LtGotItems.Clear();
            // Both lists are emptied before SetUpByRollResult, so a reply with no hit positions
            // leaves them empty.
            m_LtItem.Clear();

            // Runs before the matching below, so hit positions are looked up in the roll items as
            // updated by this result.
            m_SelectWheelInfo.SetUpByRollResult(msg);
            if (msg.hitPosId != null)
            {
                // Each hit id is compared with every roll item. Repeated ids add repeated entries:
                // hitPosId [3, 3] adds slot 3 twice to both lists.
                for (int i = 0; i < msg.hitPosId.Count; i++)
                {
                    for (int j = 0; j < m_SelectWheelInfo.ltRollItems.Count; j++)
                    {
                        CSelectWheelRollItemInfo rollInfo = m_SelectWheelInfo.ltRollItems[j];
                        if (rollInfo.nPostionId == msg.hitPosId[i])
                        {
                            LtGotItems.Add(rollInfo);
                            UiGetMulit_ItemLogic.TheItemInfo itemInfo = new UiGetMulit_ItemLogic.TheItemInfo(
                                rollInfo.aItemInfo);
                            m_LtItem.Add(itemInfo);
                        }
                    }
                }
            }

            // Cast straight from the message's playType, which is stored before the listeners run.
            m_eLastRollType = (E_RollType)msg.playType;
            if (EventSelectRollResult != null)
            {
                EventSelectRollResult((E_RollType)msg.playType);
            }

            ResetSelectWheelRedPoint();
        }

        /// <summary>
        /// Rebuilds ltSelectTypes from the reward infos, linking each one to the current roll
        /// items.
        /// </summary>
        private void HandleSOpenTreasureHuntRewardResultMsg2584(SOpenTreasureHuntRewardResultMsg2584 msg)
        {
            if (m_SelectWheelInfo == null)
            {
                BLog.E("Error: Msg2584 Before Msg2580!");
                return;
            }

            // The existing list is cleared and reused, so callers holding a reference to it see
            // the new contents.
            if (ltSelectTypes == null)
            {
                ltSelectTypes = new List<CSelectWheelSelectType>();
            }
            else
            {
                ltSelectTypes.Clear();
            }

            // When huntRewardInfo is null, the list is left empty and EventSelectWheelTypeItems is
            // not raised.
            if (msg.huntRewardInfo != null)
            {
                for (int i = 0; i < msg.huntRewardInfo.Count; i++)
                {
                    CSelectWheelSelectType selectType = new CSelectWheelSelectType();
                    selectType.SetUp(msg.huntRewardInfo[i]);
                    selectType.SetTypeRollItem(m_SelectWheelInfo.ltRollItems);
                    ltSelectTypes.Add(selectType);
                }

                if (EventSelectWheelTypeItems != null)
                {
                    EventSelectWheelTypeItems();
                }
            }
        }

        /// <summary>
        /// Applies a server update to the slot items after SendCUpdateTreasureHuntPosItemMsg2585.
        /// </summary>
        private void HandleSUpdateTreasureHuntPosItemResultMsg2586(SUpdateTreasureHuntPosItemResultMsg2586 msg)
        {
            if (m_SelectWheelInfo == null)
            {
                BLog.E("Error: Got Msg2586 Before Msg2580!");
                return;
            }

            // Only a result of exactly 1 applies the update and refreshes the UI. Any other value
            // is ignored without feedback.
            if (msg.result == 1)
            {
                m_SelectWheelInfo.SetUpByRollItemInfoUpdate(msg);

                if (EventRefreshSelectWheel != null)
                {
                    EventRefreshSelectWheel();
                }
            }
        }
        #endregion

        #region Send Msg

        /// <summary>
        /// 请求选轮数据
        /// </summary>
        public void SendCRequestTreasureHuntInfoMsg2579()
        {
            CRequestTreasureHuntInfoMsg2579 msg = new CRequestTreasureHuntInfoMsg2579();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求转动选轮之前的检测
        /// </summary>
        public void CheckAndSendRollMsg2581(E_RollType eRollype)
        {
            if (m_SelectWheelInfo == null)
            {
                BLog.E("SelectWheelInfo Null!");
                return;
            }

            // The cost stays null for a single roll while a free roll is available, so that roll
            // is sent with no item check.
            ItemNeed aItemCost = null;
            if (eRollype != E_RollType.One || !m_SelectWheelInfo.IsFreeOneRoll)
            {
                aItemCost = eRollype == E_RollType.Multi ? m_SelectWheelInfo.aMultiRollCost : m_SelectWheelInfo.aOneRollCost;
            }

            // A null cost also covers a roll type whose cost data is missing, which sends the roll
            // directly.
            if (aItemCost == null)
            {
                SendCBeginTreasureHuntPlayMsg2581(eRollype);
                return;
            }

            // For example, a cost of 10 with 3 held opens quick-buy for the missing 7. The roll is
            // sent from the buy-finished callback, not here.
            int nHasItemCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemCost.nItemDataID, true);
            if (nHasItemCount < aItemCost.nNumber)
            {
                UiQuickBuyItemLogic.DelegateBuyFinsh callBack = (_id, _bautobuy) =>
                    {
                        SendCBeginTreasureHuntPlayMsg2581(eRollype);
                    };

                MoudlePlay.M_uiQuickBuyItemLogic.Open(aItemCost.nItemDataID, aItemCost.nNumber - nHasItemCount, UiQuickBuyItemLogic.EQuickBuyItemType.LuckWheelPlay,
                    callBack);
            }
            else
            {
                SendCBeginTreasureHuntPlayMsg2581(eRollype);
            }
        }

        /// <summary>
        /// 开始选轮
        /// </summary>
        public void SendCBeginTreasureHuntPlayMsg2581(E_RollType eRollype)
        {
            CBeginTreasureHuntPlayMsg2581 msg = new CBeginTreasureHuntPlayMsg2581();
            // Multi rolls are sent as 2, and every other roll type as 1.
            msg.playType = eRollype == E_RollType.Multi ? 2 : 1;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 开启选择类型
        /// </summary>
        public void SendCOpenTreasureHuntRewardMsg2583()
        {
            COpenTreasureHuntRewardMsg2583 msg = new COpenTreasureHuntRewardMsg2583();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 设置铆钉奖励
        /// </summary>
        public void SendCUpdateTreasureHuntPosItemMsg2585()
        {
            // Builds one position entry per roll item and sends them all together.
            if (m_SelectWheelInfo == null || m_SelectWheelInfo.ltRollItems == null)
            {
                BLog.E("SelectWheelInfo Null!");
                return;
            }

            CUpdateTreasureHuntPosItemMsg2585 msg = new CUpdateTreasureHuntPosItemMsg2585();

            // If any slot has no item to show, a notice appears and nothing is sent. A partial
            // list never reaches the server because the message is only sent after the loop.
            for (int i = 0; i < m_SelectWheelInfo.ltRollItems.Count; i++)
            {
                CSelectWheelRollItemInfo itemInfo = m_SelectWheelInfo.ltRollItems[i];
                if (itemInfo.aItemInfoShow == null)
                {
                    MoudlePlay.ShowNotice(90176442, 0);
                    return;
                }
                TreasureHuntItemPosInfo posInfo = new TreasureHuntItemPosInfo();
                posInfo.postionId = itemInfo.nPostionId;
                posInfo.posType = itemInfo.nSelectType;
                posInfo.posTxtId = itemInfo.nPosTxtId;
                posInfo.posIconId = itemInfo.nPosIconId;
                posInfo.posselectSpecial = itemInfo.nPosSelectSpecial;
                posInfo.posItem = new ItemInfo();
                // The item sent is aItemInfoShow, the one shown for the slot, not aItemInfo.
                posInfo.posItem.itemModelId = itemInfo.aItemInfoShow.nItemDataID;
                posInfo.posItem.itemNum = itemInfo.aItemInfoShow.nNumber;
                msg.rewardItemInfo.Add(posInfo);
            }

            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        #endregion

        #endregion

        #endregion
    }

    #region 以下为数据结构

    /// <summary>
    /// 幸运转盘数据
    /// </summary>
    public class CPropWheelInfo
    {
        /// <summary>
        /// Scalar state copied from each 2578 reply by SetUp.
        /// </summary>
        public int nWheelId = 0;
        public int nLevel = 0;
        public int nExp = 0;
        public int nRollNum = 0;
        // 已经拿到的道具
        public List<IdAndFloatValue> ltGotProps;
        // 所有道具属性
        public List<IdAndFloatValue> ltWheelProps;

        /// <summary>
        /// Cached lookup of the wheel's data by nWheelId. A failed lookup leaves it null, so the
        /// next get tries again.
        /// </summary>
        private PropWheelData m_PropWheelData;
        public PropWheelData PropWheelData
        {
            get
            {
                if (m_PropWheelData == null)
                {
                    AData<PropWheelData>.Dict.TryGetValue(nWheelId, out m_PropWheelData);
                }
                return m_PropWheelData;
            }
        }

        /// <summary>
        /// Clears the cached data when the wheel id changes, so the next PropWheelData read looks
        /// up the new wheel.
        /// </summary>
        public void SetUp(SResponseDial2578 msg)
        {
            if (nWheelId != msg.nWheelId)
            {
                m_PropWheelData = null;
            }
            nWheelId = msg.nWheelId;
            nLevel = msg.nLevel;
            nExp = msg.nExp;
            nRollNum = msg.nRollNum;
            MsgInfoListTrans(msg.ltGotProps, ref ltGotProps);
            MsgInfoListTrans(msg.ltWheelProps, ref ltWheelProps);
        }

        /// <summary>
        /// Copies message props into the local list, reusing its existing objects. A null message
        /// list empties the local list but keeps the same instance; a null local list stays null in
        /// that case.
        /// </summary>
        private void MsgInfoListTrans(List<PropertyKeyValue> msgInfos, ref List<IdAndFloatValue> localnfos)
        {
            if (msgInfos == null)
            {
                if (localnfos != null)
                {
                    localnfos.Clear();
                }
                return;
            }
            if (localnfos == null)
            {
                localnfos = new List<IdAndFloatValue>();
            }

            int msgNum = msgInfos.Count;
            for (int i = 0; i < msgNum; i++)
            {
                // Entries are added only when the local list is shorter than the message list.
                // Existing objects are overwritten in place.
                if (localnfos.Count <= i)
                {
                    var iv = new IdAndFloatValue();
                    localnfos.Add(iv);
                }

                localnfos[i].nID = msgInfos[i].propId;
                localnfos[i].fValue = msgInfos[i].propValue;
            }

            // Trims leftovers so the counts match. For example, 5 local entries and 3 from the
            // message: entries 0 to 2 are overwritten, then RemoveRange(3, 2) drops the rest.
            int localListCount = localnfos.Count;
            if (localListCount > msgNum)
            {
                localnfos.RemoveRange(msgNum, localListCount - msgNum);
            }
        }
    }

    /// <summary>
    /// 选轮格子数据
    /// </summary>
    public class CSelectWheelRollItemInfo
    {
        public int nPostionId;
        public int nSelectType;
        public int nPosTxtId;
        public int nPosIconId;
        public int nPosSelectSpecial;
        public ItemNeed aItemInfo;
        public ItemNeed aItemInfoShow;

        /// <summary>
        /// Copies the slot fields from the server info. When posItem is null, both item fields keep
        /// their earlier values.
        /// </summary>
        public void SetUp(TreasureHuntItemPosInfo info)
        {
            nPostionId = info.postionId;
            nSelectType = info.posType;
            nPosTxtId = info.posTxtId;
            nPosIconId = info.posIconId;
            nPosSelectSpecial = info.posselectSpecial;
            if (info.posItem != null)
            {
                aItemInfo = new ItemNeed(info.posItem.itemModelId, info.posItem.itemNum);
                // Both fields point to the same ItemNeed after setup, until aItemInfoShow is
                // assigned something else.
                aItemInfoShow = aItemInfo;
            }
        }
    }

    /// <summary>
    /// 选轮记录数据
    /// </summary>
    public class CSelectWheelRecordInfo
    {
        public string nRoleName = "";
        public int nItemId;
        public int nItemNum;
        public int nRewardType;

        /// <summary>
        /// Copies one log entry's fields from the server message.
        /// </summary>
        public void SetUp(TreasureHuntLogInfo info)
        {
            nRoleName = info.roleName;
            nItemId = info.itemId;
            nItemNum = info.itemNum;
            nRewardType = info.rewardType;
        }
    }

    #endregion
}
