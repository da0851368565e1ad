/*
 * Keeps the client-side state of the union storage and exchange: the current storage page and its
 * items, two rule levels, and two tip-hiding flags. The constructor registers handlers for server
 * replies 2206, 2210 and 2214, and Release unregisters the same three. The Send methods issue
 * requests to the game connection. The matching handlers store each reply and then raise
 * EventPageRefresh, EventExchangeRefresh or EventRuleRefresh so UI logic can redraw. Both UI logic
 * objects are created lazily on first access.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Ui;
using LiteNet;
using RENLABEX.Net;
using RENLABEX.Data;
using UnityEngine;
using message;
using LiteCommon;

namespace RENLABEX.Game
{
    /// <summary>
    /// 宗门仓库
    /// </summary>
    public class CUnionExchange
    {
        /// <summary>
        /// Set only through SetHidePawnTip and SetHideGetTip; neither Release nor ClearStorage
        /// resets these two flags.
        /// </summary>
        private bool m_bIsHidePawnTip = false;
        private bool m_bIsHideGetTip = false;
        /// <summary>
        /// Filled from 2214 replies and reset to 0 by Release.
        /// </summary>
        private int m_nRuleOneLv = 0;
        private int m_nRuleTwoLv = 0;
        /// <summary>
        /// Both page numbers come from the latest accepted 2206 reply; ClearStorage and Release set
        /// them back to 0.
        /// </summary>
        private int m_nCurStoragePage = 0;
        private int m_nTotalStoragePage = 0;

        /// <summary>
        /// Holds only the items of the page currently shown; each accepted 2206 reply clears the
        /// list and rebuilds it.
        /// </summary>
        private List<CItemBaseInfo> m_ltItems = new List<CItemBaseInfo>();

        private UiUnionExchangeLogic m_UiUnionExchangeLogic;
        private UiUnionStoreConfirmLogic m_UiUnionStoreConfirmLogic;

        /// <summary>
        /// Each event is checked for null before it is raised, so having no subscriber is allowed.
        /// </summary>
        public Action EventPageRefresh;
        public Action EventRuleRefresh;
        /// <summary>
        /// Receives the exchange type, item id and equip id from a successful 2210 reply.
        /// </summary>
        public Action<E_UnionExchangeType, int, string> EventExchangeRefresh;

        public bool IsHidePawnTip
        {
            get { return m_bIsHidePawnTip; }
        }

        public bool IsHideGetTip
        {
            get { return m_bIsHideGetTip; }
        }

        public int RuleOneLv
        {
            get { return m_nRuleOneLv; }
        }

        public int RuleTwoLv
        {
            get { return m_nRuleTwoLv; }
        }

        public int CurStoragePage
        {
            get { return m_nCurStoragePage; }
        }

        public int TotalStoragePage
        {
            get { return m_nTotalStoragePage; }
        }

        /// <summary>
        /// Returns the list instance itself, which the 2206 handler clears and refills, so a held
        /// reference sees every later page.
        /// </summary>
        public List<CItemBaseInfo> LtStorageItems
        {
            get { return m_ltItems; }
        }

        public UiUnionExchangeLogic UnionExchangeLogic
        {
            get
            {
                if (m_UiUnionExchangeLogic == null)
                {
                    // The logic gets this instance's play module and the instance itself, so it
                    // can read the storage state and send requests.
                    m_UiUnionExchangeLogic = new UiUnionExchangeLogic(MoudlePlay, this);
                }
                return m_UiUnionExchangeLogic;
            }
        }

        public UiUnionStoreConfirmLogic UnionStoreConfirmLogic
        {
            get
            {
                if (m_UiUnionStoreConfirmLogic == null)
                {
                    m_UiUnionStoreConfirmLogic = new UiUnionStoreConfirmLogic();
                }
                return m_UiUnionStoreConfirmLogic;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            // Reads through the union logic passed to the constructor; any Send method needs it to
            // reach the game connection.
            get { return m_aUnionLogic.MoudlePlay; }
        }

        private CLogicUnion m_aUnionLogic;

        public CUnionExchange(CLogicUnion alogic)
        {
            m_aUnionLogic = alogic;
            ATPackage.Instance.RegistResponseCallback<SPullUnionExchangeGoods2206>(2206, this.HandleSPullUnionExchangeGoods2206);
            ATPackage.Instance.RegistResponseCallback<SPawnGoods2210>(2210, this.HandleSPawnGoods2210);
            ATPackage.Instance.RegistResponseCallback<SModifyRules2214>(2214, this.HandleSModifyRules2214);
        }

        public void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SPullUnionExchangeGoods2206>(2206, this.HandleSPullUnionExchangeGoods2206);
            ATPackage.Instance.UnregistResponseCallBack<SPawnGoods2210>(2210, this.HandleSPawnGoods2210);
            ATPackage.Instance.UnregistResponseCallBack<SModifyRules2214>(2214, this.HandleSModifyRules2214);
            // A UI object is closed and dropped only while it is showing; a hidden one is kept,
            // and the lazy getters reuse it.
            if (m_UiUnionExchangeLogic != null && m_UiUnionExchangeLogic.IsShowing)
            {
                m_UiUnionExchangeLogic.Close();
                m_UiUnionExchangeLogic = null;
            }
            if (m_UiUnionStoreConfirmLogic != null && m_UiUnionStoreConfirmLogic.IsShowing)
            {
                m_UiUnionStoreConfirmLogic.Close();
                m_UiUnionStoreConfirmLogic = null;
            }
            // The tip flags are deliberately left out of this reset.
            m_nRuleOneLv = 0;
            m_nRuleTwoLv = 0;
            m_nCurStoragePage = 0;
            m_nTotalStoragePage = 0;
            m_ltItems.Clear();
        }

        /// <summary>
        /// 宗门仓库数据
        /// </summary>
        private void HandleSPullUnionExchangeGoods2206(SPullUnionExchangeGoods2206 msg)
        {
            m_nTotalStoragePage = msg.totalPage;
            m_nCurStoragePage = msg.currPage;
            // When the server reports a page past the end, the handler asks again for the last
            // page and keeps the old items without raising an event. For example, total 3 and
            // current 5 sends a request for page 3. The new total has already been stored at this
            // point.
            if (m_nCurStoragePage > m_nTotalStoragePage)
            {
                SendCPullUnionExchangeGoods2205(m_nTotalStoragePage);
                return;
            }

            // A reply whose goodsParameter is null leaves the page empty, but EventPageRefresh
            // still fires.
            m_ltItems.Clear();
            if (msg.goodsParameter != null)
            {
                for (int i = 0; i < msg.goodsParameter.Count; i++)
                {
                    var parameter = msg.goodsParameter[i];
                    CItemBaseInfo itemInfo = null;
                    // The first non-null payload wins, checked in this order: equipment, normal
                    // item, mount part, antique, amulet. An entry with none of them is skipped.
                    if (parameter.equipItemInfos != null)
                    {
                        CEquipItemInfo equipInfo = new CEquipItemInfo(parameter.equipItemInfos);
                        // Equipment is passed through the item logic's GetCaculatedEquip, and that
                        // result is stored in place of the raw equip object.
                        itemInfo = this.MoudlePlay.ItemLogic.GetCaculatedEquip(equipInfo);
                    }
                    else if (parameter.itemInfos != null)
                    {
                        itemInfo = new CNormalItemInfo(parameter.itemInfos);
                    }
                    else if(parameter.mountEquip != null)
                    {
                        itemInfo = new CMountPartItemInfo(parameter.mountEquip);
                    }
                    else if (parameter.antiqueItemInfo != null)
                    {
                        itemInfo = new CAntiqueItemInfo(parameter.antiqueItemInfo);
                    }
                    else if (parameter.amuletInfo != null)
                    {
                        itemInfo = new CAmuletItemInfo(parameter.amuletInfo);
                    }

                    if (itemInfo != null)
                    {
                        m_ltItems.Add(itemInfo);
                    }
                }
            }

            if (EventPageRefresh != null)
            {
                EventPageRefresh();
            }
        }
        /// <summary>
        /// 获取物资
        /// </summary>
        private void HandleSPawnGoods2210(SPawnGoods2210 msg)
        {
            // A failed reply raises nothing, and neither outcome changes any stored state.
            if (msg.result)
            {
                if (EventExchangeRefresh != null)
                {
                    EventExchangeRefresh((E_UnionExchangeType)msg.type, msg.itemId, msg.equipId);
                }
            }
        }
        /// <summary>
        /// 兑换和仓库规则
        /// </summary>
        private void HandleSModifyRules2214(SModifyRules2214 msg)
        {
            m_nRuleOneLv = msg.rule_1;
            m_nRuleTwoLv = msg.rule_2;

            if (EventRuleRefresh != null)
            {
                EventRuleRefresh();
            }
        }

        /// <summary>
        /// Every filter value is sent exactly as given; the defaults send zeros and false.
        /// </summary>
        public void SendCPullUnionExchangeGoods2205(int nPageIndex, int equipLevel = 0, int equipPosId = 0, bool isSelfCareer = false, bool isCanExchange = false)
        {
            CPullUnionExchangeGoods2205 info = new CPullUnionExchangeGoods2205();
            info.index = nPageIndex;
            info.equipLv = equipLevel;
            info.equipPos = equipPosId;
            info.isSelf = isSelfCareer;
            info.isCanExchange = isCanExchange;
            ATPackage.Instance.SendToServer(info, MoudlePlay.Master.NetGame);
        }

        public void SendCPullExchangeLog2207(int nIndex)
        {
            CPullExchangeLog2207 info = new CPullExchangeLog2207();
            info.index = nIndex;
            ATPackage.Instance.SendToServer(info, MoudlePlay.Master.NetGame);
        }

        public void SendCPawnGoods2209(E_UnionExchangeType eType, int nItemId, int nCount, string strEquipId = "")
        {
            CPawnGoods2209 info = new CPawnGoods2209();
            info.type = (int)eType;
            info.itemId = nItemId;
            info.equipId = strEquipId;
            info.count = nCount;
            ATPackage.Instance.SendToServer(info, MoudlePlay.Master.NetGame);
        }

        public void SendCModifyRules2213(bool bIsModify, int nRuleOne = 0, int nRuleTwo = 0)
        {
            CModifyRules2213 info = new CModifyRules2213();
            // The type is 1 when bIsModify is true and 2 otherwise; both rule values are sent in
            // either case.
            info.type = bIsModify? 1 : 2;
            info.rule_1 = nRuleOne;
            info.rule_2 = nRuleTwo;
            ATPackage.Instance.SendToServer(info, MoudlePlay.Master.NetGame);
        }

        public void SetHidePawnTip(bool bIsHide)
        {
            this.m_bIsHidePawnTip = bIsHide;
        }

        public void SetHideGetTip(bool bIsHide)
        {
            this.m_bIsHideGetTip = bIsHide;
        }

        /// <summary>
        /// Unlike Release, this resets only the page state. It leaves the rules and tip flags
        /// alone, keeps the handlers registered and raises no event.
        /// </summary>
        public void ClearStorage()
        {
            m_nTotalStoragePage = 0;
            m_nCurStoragePage = 0;
            m_ltItems.Clear();
        }
    }
}
