/*
 * Backs the antique trading market window. It supplies the NPC dealer list and the sorted sell
 * records from the NPC logic, pathfinds to a chosen dealer, maps a trader's money to a text band
 * and asks the antique logic for recommended counts. While open it listens for antique responses
 * from the NPC logic and passes each one on as EventUpdateDesigner so the view can redraw.
 */
using UnityEngine;
using LiteCommon;
using System;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDealAntiqueLogic : UiFrameViewLogic
    {
        public const string const_strDealAntique = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/ui_Antique_TradingMarketWindow.prefab";
        public const string const_strDealAntiqueInfo = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/TradingHistory_column.prefab";
        public const string const_strDealAntiqueNpcModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/AntiqueSell_DealerCard.prefab";
        public const string const_strDealAntiqueNpcTraitModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/AntiqueSell_DealerCard_DelerModel.prefab";

        public CMoudlePlay m_aMoudlePlay;

        public delegate void DelegateUpdateDesigner();
        /// <summary>
        /// Raised for each antique response received while the window is open; null-checked because
        /// no view may be listening.
        /// </summary>
        public DelegateUpdateDesigner EventUpdateDesigner;

        public UiDealAntiqueLogic(CMoudlePlay _moudlePlay)
        {
            m_aMoudlePlay = _moudlePlay;
        }

        public List<CNpcServiceWindowControl.NpcServiceWindow> GetNpcDealList()
        {
            return m_aMoudlePlay.LogicNpc.GetNpcDealList();
        }

        public List<CNpcServiceWindowControl.SellRecord> GetNpcSellRecordList()
        {
            // Sorts the list returned by the NPC logic, then fetches it again for the return
            // value.
            m_aMoudlePlay.LogicNpc.GetNpcSellRecordList().Sort(SortNpcSellRecordList);
            return m_aMoudlePlay.LogicNpc.GetNpcSellRecordList();
        }

        /// <summary>
        /// Records with gold come first, ordered by gold from high to low; records without gold
        /// follow, ordered by sellSukary from high to low. Example: gold 50, gold 0 with sellSukary
        /// 9, gold 80, and gold 0 with sellSukary 3 sort as 80, 50, 9, 3. List.Sort is not stable,
        /// so records with equal keys may swap.
        /// </summary>
        int SortNpcSellRecordList(CNpcServiceWindowControl.SellRecord x, CNpcServiceWindowControl.SellRecord y)
        {
            if (x.sellGold > 0 && y.sellGold > 0)
            {
                if (x.sellGold > y.sellGold)
                {
                    return -1;
                }
                else if (x.sellGold < y.sellGold)
                {
                    return 1;
                }
                return 0;
            }

            if (x.sellGold > 0)
            {
                return -1;
            }
            if (y.sellGold > 0)
            {
                return 1;
            }

            if (x.sellSukary < y.sellSukary)
            {
                return 1;
            }
            if (x.sellSukary > y.sellSukary)
            {
                return -1;
            }
            return 0;
        }

        public override void Open()
        {
            AddNeedResources(const_strDealAntique, TUiResourceType.EUi, false);
            AddNeedResources(const_strDealAntiqueInfo, TUiResourceType.EPanel, false);
            AddNeedResources(const_strDealAntiqueNpcModel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strDealAntiqueNpcTraitModel, TUiResourceType.EPanel, false);

            base.Open();
            // Attached after base.Open and removed first in Close, so responses are relayed only
            // between the two.
            m_aMoudlePlay.LogicNpc.EventResponseAntique += HandleRespinseAntique;
        }

        public override void Close()
        {
            m_aMoudlePlay.LogicNpc.EventResponseAntique -= HandleRespinseAntique;
            base.Close();
        }

        void HandleRespinseAntique() 
        {
            if (EventUpdateDesigner != null)
                EventUpdateDesigner();
        }

        public void SearchNpc(CNpcServiceWindowControl.NpcServiceWindow model)
        {
            // A null module or model does nothing.
            if (m_aMoudlePlay != null && model != null)
            {
                m_aMoudlePlay.LogicAntique.FindWay(model.nMapID, model.nNpcId);
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_DealAntique;
        }

        /// <summary>
        /// Bands come from the client antique config, and the search assumes their limits ascend.
        /// Above the last limit gives the last band's text; otherwise the chosen band is the one
        /// whose limit is below nMoney and whose next limit is at or above it. Example with limits
        /// 100, 500 and 1000: 50 and 300 give band 0, 700 gives band 1 and 2000 gives band 2.
        /// </summary>
        public string GetNpcTraderMoneyInfo(int nMoney)
        {
            Data.AntiqueMoneyType[] arrMoney = Data.AntiqueConfigCltData.Get().ArrMoneyTypes;
            if (arrMoney != null &&
                arrMoney.Length > 0)
            {
                // At or below the lowest limit uses the first band's text.
                if (nMoney <= arrMoney[0].nMoney)
                {
                    return CTools.GetTextByStrID(arrMoney[0].nTxtId);
                }
                else if (nMoney > arrMoney[arrMoney.Length - 1].nMoney)
                {
                    return CTools.GetTextByStrID(arrMoney[arrMoney.Length - 1].nTxtId);
                }
                else
                {
                    // With ascending limits, the pair check returns a band before the loop ends.
                    for (int nIndex = 0; nIndex < arrMoney.Length; nIndex++)
                    {
                        if ((nIndex + 1) < arrMoney.Length)
                        {
                            if (nMoney > arrMoney[nIndex].nMoney && nMoney <= arrMoney[nIndex + 1].nMoney)
                            {
                                return CTools.GetTextByStrID(arrMoney[nIndex].nTxtId);
                            }
                        }
                        else if (nMoney > arrMoney[nIndex].nMoney)
                        {
                            return CTools.GetTextByStrID(arrMoney[nIndex].nTxtId);
                        }
                    }
                }
            }
            // Null when the config is empty.
            return null;
        }

        public int GetRecommonedCount(int[] arrIdentity, int nAssignId)
        {
            return m_aMoudlePlay.LogicAntique.GetRecommonedCount(arrIdentity, nAssignId);
        }
    }
}
