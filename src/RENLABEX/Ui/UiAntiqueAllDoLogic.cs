/*
 * Drives the batch antique window in one of two modes chosen by AllDoType, appraisal or sale,
 * which must be set before Open because Open queues a different set of prefabs for each mode.
 * CurrentAntiqueItemList and AppraisalLogic are supplied through their public setters.
 * GetShowItemsByQuality filters that list through CanShow into a reused result list and recomputes
 * SellMoney per currency through ChangeMoney. OnClickEnterBtn then sends the chosen items through
 * AppraisalLogic. Appraisal requests go straight out, while sales pass through AllDoSell, which
 * either sells at once or asks for confirmation through AllSellSecondSure, depending on
 * identification and fake state.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古董集中操作
    /// </summary>
    public class UiAntiqueAllDoLogic : UiFrameViewLogic
    {
        public UiAntiqueAllDoLogic(CMoudlePlay moudlePlay) { m_iMoudlePlay = moudlePlay; }

        /// <summary>
        /// Prefab paths queued by OpenAppraisal and OpenSell; the item panel prefab is used by both
        /// modes and the icon prefab only by sale.
        /// </summary>
        public const string const_strAppraisalDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_IdentifyTps_Window.prefab";
        public const string const_strSellDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_RecycleTips_Window.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/AntiqueTips_itemModel.prefab";
        public const string const_strIconModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/Icon_model.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        /// <summary>
        /// 要集中操作的类型
        /// </summary>
        public AntiqueAllDoType AllDoType { get; set; }

        /// <summary>
        /// 所有依赖的ai鉴定界面
        /// </summary>
        public UiAppraisalWindowLogic AppraisalLogic { get; set; }
        /// <summary>
        /// 当前全部的古董列表
        /// </summary>
        private List<CAntiqueItemInfo> m_ltCurrentAntiqueItemList = new List<CAntiqueItemInfo>();
        public List<CAntiqueItemInfo> CurrentAntiqueItemList { get { return m_ltCurrentAntiqueItemList; } set { m_ltCurrentAntiqueItemList = value; } }

        /// <summary>
        /// Result buffer of GetShowItemsByQuality, created once and cleared on every call, so a
        /// list a caller already holds changes on the next query.
        /// </summary>
        private List<CAntiqueItemInfo> cellList;


        #region 打开界面
        public override void Open()
        {
            // Closing first when already showing lets a reopen with a different AllDoType start
            // fresh; resources are queued before base.Open, and an AllDoType outside both cases
            // queues nothing.
            if (IsShowing)
            {
                Close();
            }
            
            switch (AllDoType)
            {
                case AntiqueAllDoType.Appraisal:    //总鉴定界面
                    OpenAppraisal();
                    break;
                case AntiqueAllDoType.Sell:         //出售界面
                    OpenSell();
                    break;
            }

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
        private void OpenAppraisal()
        {
            AddNeedResources(const_strAppraisalDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel, false);
        }

        private void OpenSell()
        {
            AddNeedResources(const_strSellDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strIconModelPath, TUiResourceType.EPanel, false);
        }
        #endregion

        #region 鉴定
        /// <summary>
        /// 点击确定按钮
        /// </summary>
        public void OnClickEnterBtn(List<CAntiqueItemInfo> selectList)
        {
            // Appraisal always closes here, even on an empty selection; a sale with items leaves
            // closing to AllDoSell or its confirmation callback, and an empty sale just closes.
            // selectList must not be null.
            switch (AllDoType)
            {
                case AntiqueAllDoType.Appraisal:
                    if (selectList.Count > 0)
                    {
                        AppraisalLogic.SendAllAppraisalAntiqueMsg(selectList);
                    }
                    Close();
                    break;
                case AntiqueAllDoType.Sell:
                    if (selectList.Count > 0)
                    {
                        AllDoSell(selectList);
                    }
                    else
                    {
                        Close();
                    }
                    break;
            }
        }
        #endregion

        #region 出售
        /// <summary>
        /// 一键出售所有选中的古董
        /// </summary>
        private void AllDoSell(List<CAntiqueItemInfo> selectList)
        {
            // isAllIdentify stays true only if every item has degree info with nComplateState 0;
            // ishaveFake is set by an item with nRealOrFake 0 only while every item scanned so far
            // is identified.
            bool isAllIdentify = true; //全是鉴定
            bool ishaveFake = false; //有赝品

            // Without AppraisalLogic nothing is sent and the window stays open.
            if (AppraisalLogic != null)
            {
                for (int i = 0; i < selectList.Count; i++)
                {
                    if (selectList[i].VislbleDegressInfo != null)
                    {
                        if (isAllIdentify)
                        {
                            isAllIdentify = selectList[i].VislbleDegressInfo.nComplateState == 0;
                            if (isAllIdentify && !ishaveFake)
                            {
                                ishaveFake = selectList[i].nRealOrFake == 0;
                            }
                        }
                    }
                    else
                    {
                        isAllIdentify = false;
                    }
                }
                int nTxtId = 0;

                //依次判断需要显示那条说明
                if (!ishaveFake && isAllIdentify)
                {
                    AppraisalLogic.SendAllSellAntiqueMsg(selectList);
                    Close();
                }
                else if (ishaveFake && !isAllIdentify)
                {
                    nTxtId = (int)TextForMatType.ItemTxt_Antique_Sell_AllFake;
                    AllSellSecondSure(selectList, nTxtId);
                }
                else if (ishaveFake)
                {
                    nTxtId = (int)TextForMatType.ItemTxt_Antique_Sell_HaveFake;
                    AllSellSecondSure(selectList, nTxtId);
                }
                else if (!isAllIdentify)
                {
                    nTxtId = (int)TextForMatType.ItemTxt_Antique_Sell_IsIdentification;
                    AllSellSecondSure(selectList, nTxtId);
                }
                
            }

        }

        /// <summary>
        /// This code closes the window only inside the callback, which captures aItemInfos and
        /// sells them when the YES button is pressed; nothing is opened if m_iMoudlePlay is null.
        /// </summary>
        public void AllSellSecondSure(List<CAntiqueItemInfo> aItemInfos, int nTxtId)
        {
            if (m_iMoudlePlay != null)
            {
                UiMessageBoxLogic.DelegateBtnCallBack btn = delegate()
                {
                    AppraisalLogic.SendAllSellAntiqueMsg(aItemInfos);
                    Close();
                };
                m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(nTxtId, btn, CTools.GetTextByStrID((int)TextForMatType.GenerlTxt_YES));
            }
        
        }

        /// <summary>
        /// Per-currency sell totals keyed by currency id and rebuilt by ChangeMoney; SellMoney
        /// returns this same dictionary.
        /// </summary>
        private Dictionary<int,float> _sellMoney = new Dictionary<int,float>();
        public Dictionary<int, float> SellMoney { get { return _sellMoney; } }
       
        #endregion

        #region 传过来物品列表以及显示的类型
        /// <summary>
        /// 传过来需要显示的类型、列表，返回需要显示的物品集合
        /// </summary>
        public List<CAntiqueItemInfo> GetShowItemsByQuality(List<E_Quality> quality, List<int> ltIdentify)
        {
            // A null quality list returns null and leaves the previous buffer and SellMoney
            // untouched.
            if (quality == null)
            {
                return null;
            }
            if (cellList == null)
            {
                cellList = new List<CAntiqueItemInfo>();
            }

            cellList.Clear();
            for (int i = 0; i < CurrentAntiqueItemList.Count; i++)
            {
                CAntiqueItemInfo info = CurrentAntiqueItemList[i];
                if (CanShow(quality, ltIdentify, info))
                {
                    cellList.Add(info);
                }
            }
            // SellMoney is recomputed from exactly the items that passed the filter, so the totals
            // follow the current filter.
            ChangeMoney(cellList);
            return cellList;
        }       
        #endregion

  
        #region 总鉴定
        
        /// <summary>
        /// 总鉴定界面是否已经鉴定过和之前的逻辑是相反的
        /// </summary>
        private bool CanShow(List<E_Quality> quality, List<int> ltIdentify, CAntiqueItemInfo info)
        {
            switch (AllDoType)
            {
                case AntiqueAllDoType.Appraisal://总鉴定
                    // Appraisal mode lists only items of a wanted quality that are not yet
                    // authenticated.
                    return info != null && quality.Contains((E_Quality)info.nQuality) && !info.bAuthenticate;
                case AntiqueAllDoType.Sell:     //出售
                    if (info != null && quality.Contains((E_Quality)info.nQuality))
                    {
                        // Sale mode needs the antique to be collected according to LogicAntique,
                        // or authenticated with nRealOrFake 1, plus a nonzero sail_permit; a null
                        // ltIdentify hides every item.
                        if (MoudlePlay.LogicAntique.IsCollectAntiqueByAntiqueModelId(info.AntiqueDataId) || (info.nRealOrFake == 1 && info.bAuthenticate))
                        {
                            if (info.AntiqueBaseData.sail_permit != 0 && ltIdentify != null)
                            {
                                // ltIdentify holds nRealOrFake values for authenticated items, and
                                // the value 2 selects unauthenticated ones. For example, {1} shows
                                // an authenticated item with nRealOrFake 1 but hides an
                                // unauthenticated collected item unless 2 is added.
                                return (ltIdentify.Contains(info.nRealOrFake) && info.bAuthenticate) || (ltIdentify.Contains(2) && !info.bAuthenticate);
                            }
                        }
                    }
                    return false;
            }
            return false;
        }
        #endregion

        #region 出售
        /// <summary>
        /// 总出售界面计算金额，需要的是实际货币类型和数量，且是按照不同货币类型分别计算
        /// </summary>
        public void ChangeMoney(List<CAntiqueItemInfo> infos)
        {
            _sellMoney.Clear();
            // A null or empty list yields a single Silver entry of 0 rather than an empty
            // dictionary.
            if (infos == null || infos.Count == 0)
            {
                _sellMoney.Add(CTools.GetCurrencyId(E_CoinType.Silver), 0);
                return;
            }
            for (int i = 0; i < infos.Count; i++)
            {
                CAntiqueVisibleInfo visible = infos[i].VisibleInfo;
                int currencyId = 0;
                float total = 0f;
                // An item without VisibleInfo adds 0 under currency id 0.
                if (visible != null)
                {
                    total = visible.nAntiquePriceValue;
                    // Only identified items with nRealOrFake 0 sell in the currency named by
                    // sail_type (1 silver, 2 gold, 3 jade); any other sail_type keeps currency id
                    // 0 and the unscaled price, and all remaining items are priced in silver.
                    if (infos[i].VislbleDegressInfo != null && infos[i].VislbleDegressInfo.nComplateState == 0)
                    {
                        if (infos[i].nRealOrFake == 0)
                        {
                            if (infos[i].AntiqueBaseData.sail_type == 1)
                            {
                                currencyId = CTools.GetCurrencyId(E_CoinType.Silver);
                                total *= AntiqueConfigCltData.Get().vlaue_to_silver;
                            }
                            else if (infos[i].AntiqueBaseData.sail_type == 2)
                            {
                                currencyId = CTools.GetCurrencyId(E_CoinType.Gold);
                                total *= AntiqueConfigCltData.Get().vlaue_to_gold;
                            }
                            else if (infos[i].AntiqueBaseData.sail_type == 3)
                            {
                                currencyId = CTools.GetCurrencyId(E_CoinType.Jade);
                                total *= AntiqueConfigCltData.Get().vlaue_to_jade;
                            }
                        }
                        else
                        {
                            currencyId = CTools.GetCurrencyId(E_CoinType.Silver);
                            total *= AntiqueConfigCltData.Get().vlaue_to_silver;
                        }
                    }
                    else
                    {
                        currencyId = CTools.GetCurrencyId(E_CoinType.Silver);
                        total *= AntiqueConfigCltData.Get().vlaue_to_silver;
                    }
                }
                // Totals accumulate per currency: for example, two silver-path items priced 100
                // and 50 with vlaue_to_silver 2 give a Silver total of 300.
                if (_sellMoney.ContainsKey(currencyId))
                {
                    _sellMoney[currencyId] += total;
                }
                else
                {
                    _sellMoney.Add(currencyId, total);
                }
            }
        }
       
        #endregion
    }
}
