/*
 * Backs the gem combine window. It lists every gem recipe from the FiveElementsGemData table,
 * marks the recipes whose materials the player already owns, filters them by small type for
 * display and sends combine requests. InitLogic subscribes to the combine-result event before
 * building m_ltAllJewel and m_ltCanCombineJewel and deriving m_ltShowJewel; Close unsubscribes and
 * resets the lists and filter state. When a result arrives, the lists are rebuilt, the last filter
 * is reapplied, the view is told through delegateCombineResultUpdate, and any gained gems appear
 * in a reward window after one second. m_nItemLuckCount decides whether combines cost luck items
 * and need confirmation.
 */
using System;
using System.Collections.Generic;
using LiteNet;
using message;
using RENLABEX.Net;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon.Coroutine;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureJewelCombineLogic : BomberUiLogicBase
    {
        #region AssetPath
        private const string strCombineWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_CombineWindow.prefab";
        public const string strItemModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureCombineWindow_ItemModel.prefab";
        public const string strTypeModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
        public const string strJewelCombinePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureCombineWindow_CurrencyModel.prefab";
        #endregion

        /// <summary>
        /// GetShowJewel compares these values with FiveElementsGemData.nLittleType. All (0) skips
        /// that filter.
        /// </summary>
        public enum ETreasureJewelType : int
        {
            None = -1,
            All = 0,
            RuiJinJewel = 1,
            YaomuJewel = 2,
            ChangShengJewel = 3,
            QingTengJewel = 4,
            HaiLanJewel = 5,
            BingJingJewel = 6,
            ReYanJewel = 7,
            YuHuoJewel = 8,
            QingYanJewel = 9,
            ShaWenJewel = 10,
            Metal = 11,
        }

        /// <summary>
        /// This is the list the view reads. GetShowJewel either points it at one of the two base
        /// lists or replaces it with a filtered copy.
        /// </summary>
        public List<FiveElementsGemData> m_ltShowJewel = new List<FiveElementsGemData>();
        public List<FiveElementsGemData> m_ltCanCombineJewel = new List<FiveElementsGemData>();
        private List<FiveElementsGemData> m_ltAllJewel = new List<FiveElementsGemData>();
        public delegate void DelegateCombineResultUpdateHandle();
        /// <summary>
        /// Raised after each combine result, once the lists have been rebuilt, so a view can redraw
        /// from the refreshed m_ltShowJewel.
        /// </summary>
        public DelegateCombineResultUpdateHandle delegateCombineResultUpdate;

        /// <summary>
        /// Together with m_ShowJewelType, this remembers the last filter passed to GetShowJewel, so
        /// OnCombinedJewelResult can reapply it after rebuilding.
        /// </summary>
        private bool m_ShowCanCombine;
        private ETreasureJewelType m_ShowJewelType = ETreasureJewelType.All;
        /// <summary>
        /// The gem table is copied into this list on the first GetCanCombineJewel call and reused
        /// until Close drops it.
        /// </summary>
        private List<FiveElementsGemData> m_ltGemData;
        /// <summary>
        /// Luck items spent per combine group. When it is 0, combines skip the confirmation box and
        /// cost no luck items. Close resets it to 0.
        /// </summary>
        public int m_nItemLuckCount;
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }


        public UiNationalTreasureJewelCombineLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        #region 方法
        #region main
        /// <summary>
        /// Queues the window prefab as a UI resource and its three templates as panels before
        /// base.Open.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strCombineWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strTypeModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strJewelCombinePath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            // The handler is attached before any list is built and detached in Close. Both sides
            // must stay paired, or results would reach a closed window or be counted twice.
            MoudlePlay.NationalTreasureLogic.EventCombineElementStoneResult += OnCombinedJewelResult;
            base.InitLogic();
            GetCanCombineJewel();
            // Runs after GetCanCombineJewel, because the shown list is taken from the lists that
            // call fills.
            GetShowJewel(ETreasureJewelType.All);
        }

        /// <summary>
        /// Unsubscribes first, then clears the lists and resets the filter to All and all gems, so
        /// the next open starts from a clean state.
        /// </summary>
        public override void Close()
        {
            MoudlePlay.NationalTreasureLogic.EventCombineElementStoneResult -= OnCombinedJewelResult;
            m_ltGemData = null;
            if (m_ltShowJewel != null)
            {
                m_ltShowJewel.Clear();
            }
            if (m_ltCanCombineJewel != null)
            {
                m_ltCanCombineJewel.Clear();
            }
            if (m_ltAllJewel != null)
            {
                m_ltAllJewel.Clear();
            }
            m_ShowJewelType = ETreasureJewelType.All;
            m_ShowCanCombine = false;
            m_nItemLuckCount = 0;
            base.Close();
        }
        #endregion

        #region event
        /// <summary>
        /// 点击材料图标打开conmonItemTips
        /// </summary>
        /// <param name="aItemData"></param>
        public void OnOpenItemTips(ItemBaseData aItemData, BomberUiLogicBase parentLogic, Transform trsParent, bool bIsCompare, bool bHiddenButton = true, bool bShowObtain = false, bool bIsSell = false, int _QuickBuyNum = 1)
        {
            // A null item skips the tip entirely. Every other argument is passed through
            // unchanged.
            if (aItemData != null)
            {
                m_iMoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(aItemData, parentLogic, trsParent, bIsCompare, bHiddenButton, bShowObtain, bIsSell, _QuickBuyNum);
            }
        }

        /// <summary>
        /// When eType is All, m_ltShowJewel is the same list object as the chosen base list. Any
        /// other type gives a new filtered list, so later edits to the base lists do not reach it.
        /// </summary>
        public void GetShowJewel(ETreasureJewelType eType, bool bAll = false)
        {
            m_ShowCanCombine = bAll;
            m_ShowJewelType = eType;
            if (bAll)//可合成
            {
                // True selects only the craftable recipes. False selects every recipe.
                m_ltShowJewel = m_ltCanCombineJewel;
            }
            else//全部
            {
                m_ltShowJewel = m_ltAllJewel;
            }

            if (eType != ETreasureJewelType.All)
            {
                // Keeps only gems whose nLittleType equals the enum value. For example,
                // QingTengJewel keeps gems with small type 4.
                m_ltShowJewel = m_ltShowJewel.FindAll(P => P.nLittleType == (int)eType);
            }
        }

        
        /// <summary>
        /// Sends the target gem id, the luck items used per request and the number of groups in one
        /// message over the game connection.
        /// </summary>
        public void CombinedJewelUpMsg(int nItemId, int luckItemNum, int nNum)
        {
            CCombineElementStoneMsg1711 aCCombineElementStoneMsg = new CCombineElementStoneMsg1711();
            aCCombineElementStoneMsg.targetItemId = nItemId;
            aCCombineElementStoneMsg.luckItemNum = luckItemNum;
            aCCombineElementStoneMsg.costGroupCount = nNum;
            // 发送网络包
            ATPackage.Instance.SendToServer(aCCombineElementStoneMsg,MoudlePlay.Master.NetGame);
        }
        #endregion

        #region helper

        /// <summary>
        /// Returns how many groups the owned materials allow. This is the minimum of owned count
        /// divided by needed count over all distinct material ids. Needing 6 of item A and 2 of
        /// item B while owning 20 A and 5 B gives min(3, 2) = 2. With no recipe list, the result
        /// stays int.MaxValue.
        /// </summary>
        public int CombinedJewelCount(FiveElementsGemData JewelStructure, bool bNotCombine = false)
        {
            if (JewelStructure == null)
            {
                return 0;
            }
            // Repeated ids in the recipe are merged first, so two entries of 3 for the same id
            // count as one need of 6.
            Dictionary<int, int> sameJewel = new Dictionary<int, int>();
            int nCombineCount = int.MaxValue;
            if (JewelStructure.ltSynthesisItem != null)
            {
                foreach (IdAndIntValue item in JewelStructure.ltSynthesisItem)
                {
                    if (sameJewel.ContainsKey(item.nID))
                    {
                        sameJewel[item.nID] += item.nValue;
                    }
                    else
                    {
                        sameJewel.Add(item.nID, item.nValue);
                    }
                }
                foreach (KeyValuePair<int, int> sameJewelItem in sameJewel)
                {
                    int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(sameJewelItem.Key);
                    if (nCount < sameJewelItem.Value)
                    {
                        bNotCombine = true;
                        break;
                    }
                    // Integer division drops remainders. Owning 20 with a need of 6 allows 3
                    // groups.
                    int nTempCombineCount = nCount / sameJewelItem.Value;
                    if (nCombineCount > nTempCombineCount)
                    {
                        nCombineCount = nTempCombineCount;
                    }
                }
            }
            return nCombineCount;
        }

        /// <summary>
        /// Returns the luck items needed for nCombineCount groups, capped at nLuckcount. Four
        /// groups at 2 each need 8. If only 5 are held, it returns 5.
        /// </summary>
        public int UseLuckCount(int nCombineCount, int nLuckcount)
        {
            if (nCombineCount * m_nItemLuckCount > nLuckcount)
            {
                return nLuckcount;
            }
            return nCombineCount * m_nItemLuckCount;
        }

        /// <summary>
        /// Always requests exactly one group. When luck items are used, the request is sent only
        /// after the player confirms in the ask box. Missing materials show notice 90162136
        /// instead.
        /// </summary>
        public void DoCombineOne(FiveElementsGemData SelectCombineJewelData, bool BEnoughMaterial)
        {
            int nCanCombineCount = 1;
            string noticeContent = CTools.GetTextByStrID(90162193, m_nItemLuckCount);
            if (m_nItemLuckCount != 0)
            {
                if (BEnoughMaterial)
                {
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(noticeContent, () =>
                    {
                        CombinedJewelUpMsg(SelectCombineJewelData.nItemID, m_nItemLuckCount, nCanCombineCount);
                    });
                }
                else
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162136), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                }
            }
            else
            {
                if (BEnoughMaterial)
                {
                    CombinedJewelUpMsg(SelectCombineJewelData.nItemID, m_nItemLuckCount, nCanCombineCount);
                }
                else
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162136), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                }
            }
        }

        /// <summary>
        /// Starts from the material-limited group count. When luck items are used, it lowers that
        /// count to what the held luck items cover. With 7 groups possible, 10 luck items held and
        /// 3 per group, 10 / 3 = 3 groups are asked for, and the prompt shows 9 items for 3 groups.
        /// </summary>
        public void DoCombineAll(FiveElementsGemData SelectCombineJewelData, bool BEnoughMaterial, int nUseLuckCount)
        {
            int nCanCombineCount = CombinedJewelCount(SelectCombineJewelData);
            // The luck item id depends on the target gem's level, so each level draws on its own
            // luck-item stock.
            int nItemId = NationalTreasureConfigData.Get().GetLuckyIDByLevel(SelectCombineJewelData.nJewelLevel);
            int nItemCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
            if (m_nItemLuckCount != 0)
            {
                if (nCanCombineCount > nItemCount / m_nItemLuckCount)
                {
                    nCanCombineCount = nItemCount / m_nItemLuckCount;
                }
                // Zero affordable groups is treated like missing materials and gets the same
                // notice.
                if (BEnoughMaterial && nCanCombineCount > 0)
                {
                    string noticeStr = CTools.GetTextByStrID(90162142, nCanCombineCount* m_nItemLuckCount, nCanCombineCount);
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(noticeStr, () =>
                    {
                        CombinedJewelUpMsg(SelectCombineJewelData.nItemID, m_nItemLuckCount, nCanCombineCount);
                    });
                }
                else
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162136), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                }
            }
            else
            {
                // Without luck items, no confirmation is asked and the full material-limited count
                // is sent directly.
                if (BEnoughMaterial)
                {
                    CombinedJewelUpMsg(SelectCombineJewelData.nItemID, m_nItemLuckCount, nCanCombineCount);
                }
                else
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162136), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
                }
            }
        }

        /// <summary>
        /// Rebuilds both lists from scratch. m_ltAllJewel gets every gem that has a recipe list.
        /// m_ltCanCombineJewel gets only those whose merged material needs are all covered by owned
        /// counts, with binding ignored.
        /// </summary>
        public void GetCanCombineJewel()
        {
            m_ltAllJewel.Clear();
            m_ltCanCombineJewel.Clear();
            if (m_ltGemData == null)
            {
                m_ltGemData = new List<FiveElementsGemData>(AData<FiveElementsGemData>.Dict.GetRawDict().Values);
            }
            if (m_ltGemData == null)
            {
                return;
            }
            foreach (var item in m_ltGemData)
            {
                List<IdAndIntValue> ltChild = item.ltSynthesisItem;
                if (ltChild != null)
                {
                    m_ltAllJewel.Add(item);
                    // Per recipe, maps each material id to how many entries it has and its summed
                    // need. Entries of id 500 with 3 and 3 become a need of 6, and owning 5 marks
                    // the gem as not craftable.
                    Dictionary<int, CSameJewelTypeCountAndTotalNeedCount> ltMap = new Dictionary<int, CSameJewelTypeCountAndTotalNeedCount>();

                    for (int i = 0; i < ltChild.Count; i++)
                    {
                        if (ltMap.ContainsKey(ltChild[i].nID))
                        {
                            ltMap[ltChild[i].nID].nSameTypeCount++;
                            ltMap[ltChild[i].nID].nTotalNeedCount += ltChild[i].nValue;
                        }
                        else
                        {
                            CSameJewelTypeCountAndTotalNeedCount a = new CSameJewelTypeCountAndTotalNeedCount();
                            a.nSameTypeCount = 1;
                            a.nTotalNeedCount = ltChild[i].nValue;
                            ltMap.Add(ltChild[i].nID, a);
                        }
                    }
                    //判断是否可合成
                    bool CanCombine = true;
                    foreach (int key in ltMap.Keys)
                    {
                        if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(key) < ltMap[key].nTotalNeedCount)
                        {
                            CanCombine = false;
                        }
                    }
                    if (CanCombine)
                    {
                        m_ltCanCombineJewel.Add(item);
                    }
                }
            }
            //排序
            m_ltAllJewel.Sort(Compare);
            // Both lists use the same order, so switching between all gems and craftable gems
            // keeps the same arrangement.
            m_ltCanCombineJewel.Sort(Compare);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private new int Compare(FiveElementsGemData x, FiveElementsGemData y)
        {
            // Orders by small type ascending, then by gem level descending inside a type. Type 1
            // comes before type 2, and within a type level 5 comes before level 3.
            if(x.nLittleType < y.nLittleType)
            {
                return -1;
            }
            else if(x.nLittleType > y.nLittleType)
            {
                return 1;
            }
            else//相等判断品级
            {
                if(x.nJewelLevel < y.nJewelLevel)
                {
                    return 1; 
                }
                else if(x.nJewelLevel > y.nJewelLevel)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }            
        }
        private class CSameJewelTypeCountAndTotalNeedCount
        {
            public int nSameTypeCount;
            public int nTotalNeedCount;
        }
        #endregion

        #region callback
        /// <summary>
        /// Rebuilds before the view is notified, so the delegate always sees lists that reflect the
        /// new inventory.
        /// </summary>
        private void OnCombinedJewelResult(bool bResult, int nTargetItemId, int nSuccGroupCount, int nCostGroupCount)
        {
            GetCanCombineJewel();
            GetShowJewel(m_ShowJewelType, m_ShowCanCombine);
            if (delegateCombineResultUpdate != null)
            {
                delegateCombineResultUpdate();
            }
            //成功掉落
            if (bResult && nSuccGroupCount!=0)
            {
                // The reward window opens only when at least one group succeeded, and it appears
                // after the coroutine's delay.
                CoroutineManager.Instance.StartCoroutine(NormalCallBack(nTargetItemId, nSuccGroupCount));
            }
            //失败数量
            if(nCostGroupCount>nSuccGroupCount)
            {
                // When fewer groups succeed than were paid for, the notice receives twice the
                // number of failed groups. Five groups paid with three succeeding passes 4.
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162135, (nCostGroupCount - nSuccGroupCount)*2), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false);
            }
        }

        System.Collections.IEnumerator NormalCallBack(int nTargetItemID, int nSuccGroupCount)
        {
            // Waits one second, then shows a single reward entry: the target gem times the
            // successful group count.
            yield return new WaitForSeconds(1);
            List<UiGetMulit_ItemLogic.TheItemInfo> ltReward = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            ltReward.Add(new UiGetMulit_ItemLogic.TheItemInfo(new ItemNeed(nTargetItemID, nSuccGroupCount)));
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90097596), ltReward);
        }
        #endregion

        #endregion
    }
}
