/*
 * Drives a details window for a list of entries held by MoudlePlay.LogicBingYong. It keeps the
 * selected entry index and an equipment sort index, and raises events only when either of them
 * changes. Level-up, grade-up, expedition and property requests are passed on as server messages,
 * and a combined score is built from level, equipment and base attributes of every unlocked entry.
 * Open registers the prefabs only while the window is not yet showing, and Close resets both
 * indexes to 0. Most methods index LtBingYongInfos with the selected index, so the list must be
 * non-empty and the index must be in range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;
using UnityEngine.EventSystems;

namespace RENLABEX.Ui
{
    public class UiBingYongDetailsLogic:BomberUiLogicBase
    {
        #region 界面 资源
        /// <summary>
        /// 装备关联
        /// </summary>
        public const string strBingYongEquipModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_EquipModel.prefab";
        /// <summary>
        /// 属性关联
        /// </summary>
        public const string strBingYongPropertyModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab";
        /// <summary>
        /// 头部区域
        /// </summary>
        public const string strBingYongLeftModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongMainWindow_LeftModel.prefab";
        private const string strBingYongDetailsWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_DetailsWindow.prefab";
        private const string strBingYongInlayWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_InlayWindow.prefab";

        public const string strNationalTreasureItemCurrencySmallModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
        public const string strBingYongEquipDownModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_EquipDownModel.prefab";


        #endregion
        #region Value
        /// <summary>
        /// Filled by InitLogic from menu button data; it stays null if that button id is not found
        /// in the table.
        /// </summary>
        List<E_CoinType> m_ltShowCurrency;
        public List<E_CoinType> ShowCurrency
        {
            get { return m_ltShowCurrency; }
        }
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
	
        /// <summary>
        /// Index into MoudlePlay.LogicBingYong.LtBingYongInfos; every method that reads it indexes
        /// that list without a range check.
        /// </summary>
        int m_nCurrSelectItemIdx;
        int m_nCurEquipSortIdx;    //转装备Sort索引
        #endregion

        #region EventSystem
        public delegate void DelegateSelectedBingYongItem(int nIdx, bool bDrag);
        public event DelegateSelectedBingYongItem EventSelectedBingYongItem;
        public delegate void DelegateSelectedEquipItem(int nIdx);
        public event DelegateSelectedEquipItem EventSelectedEquipItem;


        public delegate void DelegateChangeUiStage(E_BingYongUIStage eUiStage);
        /// <summary>
        /// A public delegate field, not an event, so outside code may assign it directly as well as
        /// add handlers.
        /// </summary>
        public DelegateChangeUiStage EventChangeUiStage;
        #endregion

        public UiBingYongDetailsLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        #region 供界面调用的属性
        public int CurrSelectItemIdx
        {
            get { return m_nCurrSelectItemIdx; }
        }
        public int CurEquipSortIdx
        {
            get { return m_nCurEquipSortIdx; }
        }
        public E_BingYongUIStage BingYongUIStage{ get; set; }
 	
        #endregion


        #region public

        #endregion
        #region Open Close
        public override void Open()
        {
            // The stage is reset even when the window is already showing, though resources are
            // registered and the base Open runs only on the first opening.
            BingYongUIStage = E_BingYongUIStage.E_BingYongNone;
            if (!IsShowing)
            {
                AddNeedResources(strBingYongEquipModel, TUiResourceType.EPanel, false);
                AddNeedResources(strBingYongPropertyModel, TUiResourceType.EPanel, false);
                AddNeedResources(strBingYongLeftModel, TUiResourceType.EPanel, false);
                AddNeedResources(strNationalTreasureItemCurrencySmallModel, TUiResourceType.EPanel, false);
                AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", TUiResourceType.EPanel, false);
                AddNeedResources(strBingYongDetailsWindow, TUiResourceType.EUi, false);
                AddNeedResources(strBingYongInlayWindow, TUiResourceType.EPanel, false);
                AddNeedResources(strBingYongEquipDownModel, TUiResourceType.EPanel, false);

                base.Open();
            }
        }
        public override void Close()
        {
            // After a reset to 0, a later SelectedBingYong(0) matches the stored index and raises
            // no event.
            m_nCurrSelectItemIdx = 0;
            m_nCurEquipSortIdx = 0; //默认装备Sort
            base.Close();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // The currency list comes from the menu button data with this id.
            InitShowCurrencyList(79000241);
        }

        private List<E_CoinType> InitShowCurrencyList(int nBtnID)
        {
            MeunButtonData aData = null;
            // If the id is missing, m_ltShowCurrency keeps its earlier value; the method's return
            // value is null on every path, so callers read ShowCurrency.
            if (AData<MeunButtonData>.Dict.TryGetValue(nBtnID, out aData))
            {
                m_ltShowCurrency = GetCurrencyType(aData.ltCurrency);
            }
            return null;
        }

        /// <summary>
        /// Ids that CTools maps to E_CoinType.None are dropped and the order is kept; for ids [a,
        /// b, c] where b maps to None, the result is [type of a, type of c].
        /// </summary>
        private List<E_CoinType> GetCurrencyType(params int[] currencyId)
        {
            List<E_CoinType> ltShowCurType = new List<E_CoinType>();
            E_CoinType eType = E_CoinType.None;
            for (int i = 0; i < currencyId.Length; i++)
            {
                eType = CTools.GetCurrencyType(currencyId[i]);
                if (eType != E_CoinType.None)
                {
                    ltShowCurType.Add(eType);
                }
            }
            return ltShowCurType;
        }
        #endregion

        /// <summary>
        /// Sends message 2505 only when CanLevelUpOrGrade allows it for the selected entry,
        /// otherwise it shows a text notice by string id.
        /// </summary>
        public  void BingYongLevelUp()
        {
            BingYongMainInfo aInfo = MoudlePlay.LogicBingYong.LtBingYongInfos[CurrSelectItemIdx];
            if (aInfo != null)
            {
                if (MoudlePlay.LogicBingYong.CanLevelUpOrGrade(aInfo.BingYongId))
                {
                    MoudlePlay.LogicBingYong.SendCBingYongUpLevelMsg2505(aInfo.BingYongId);
                }
                else
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162104));
                }
            }
        }
        /// <summary>
        /// Uses the same check and sends the same 2505 message as BingYongLevelUp.
        /// </summary>
        public  void  BingYongGradeUp()
        {
            BingYongMainInfo aInfo = MoudlePlay.LogicBingYong.LtBingYongInfos[CurrSelectItemIdx];
            if (aInfo != null)
            {
                if (MoudlePlay.LogicBingYong.CanLevelUpOrGrade(aInfo.BingYongId))
                {
                    MoudlePlay.LogicBingYong.SendCBingYongUpLevelMsg2505(aInfo.BingYongId);
                }
                else
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162104));
                }
            }
        }
        /// <summary>
        /// Sends the expedition message 2511 for the selected entry with no local check.
        /// </summary>
        public void UseBingYong()
        {
            BingYongMainInfo aInfo = MoudlePlay.LogicBingYong.LtBingYongInfos[CurrSelectItemIdx];
            if (aInfo != null)
            {
                MoudlePlay.LogicBingYong.SendCBingYongExpeditionMsg2511(aInfo.BingYongId);
            }
        }

        public void ChangeUiStage(E_BingYongUIStage eUiStage)
        {
            if (EventChangeUiStage != null)
            {
                EventChangeUiStage(eUiStage);
            }
        }
        /// <summary>
        /// Nothing happens when the index is unchanged. ResetSortIdx runs before the event, so
        /// handlers already see the new entry's sort index; bDrag is only passed through to them.
        /// </summary>
        public void SelectedBingYong(int nIdx, bool bDrag = false)
        {
            if (m_nCurrSelectItemIdx != nIdx)
            {
                m_nCurrSelectItemIdx = nIdx;

                ResetSortIdx();

                if (EventSelectedBingYongItem != null)
                {
                    EventSelectedBingYongItem(nIdx,bDrag);
                }
            }
        }
        /// <summary>
        /// Raises EventSelectedEquipItem only when the sort index actually changes.
        /// </summary>
        public void SelectedEquipQuatliy(int nIdx)
        {
            if (m_nCurEquipSortIdx != nIdx)
            {
                m_nCurEquipSortIdx = nIdx;
                if (EventSelectedEquipItem != null)
                {
                    EventSelectedEquipItem(nIdx);
                }
            }
        }

        /// <summary>
        /// Sums attributes per property id over every non-null, unlocked entry. Level attributes
        /// count only when BingYongLevelId &gt; 0; each equipment id is looked up in the
        /// BingYongEquipData table; base attributes always count. For two unlocked entries, each
        /// with base {1:10}, where the first also has level {1:5}, the dictionary ends as {1:25}.
        /// The score is computed for the player's career and cast to int before being returned as
        /// float.
        /// </summary>
        public float GetGsValue()
        {
            List<IdAndIntValue> vlist = new List<IdAndIntValue>();
            Dictionary<int, float> proDicValue = new Dictionary<int, float>();
            for(int i =0;i<m_iMoudlePlay.LogicBingYong.LtBingYongInfos.Count;i++)
            {
                BingYongMainInfo Info = m_iMoudlePlay.LogicBingYong.LtBingYongInfos[i];
                if (Info != null&&Info.CurBingYongStaus!=BingYongStaus.Lock)
                {
                    if (Info.BingYongLevelId > 0)
                    {
                        vlist = Info.CurBingYongLevelData.by_attribute;
                        if (vlist != null)
                        {
                            for (int k = 0; k < vlist.Count; k++)
                            {
                                if (proDicValue.ContainsKey(vlist[k].nID))
                                {
                                    proDicValue[vlist[k].nID] += vlist[k].nValue;
                                }
                                else
                                {
                                    proDicValue.Add(vlist[k].nID, vlist[k].nValue);
                                }
                            }
                        }
                    }
                    //添加装备属性
                    if (Info.BingYongEquips.Count > 0)
                    {
                        for (int i1 = 0; i1 < Info.BingYongEquips.Count; i1++)
                        {
                            BingYongEquipData tempData = null;
                            int nequipID = Info.BingYongEquips[i1];
                            // Equipment ids that are not in the table add nothing.
                            if (AData<BingYongEquipData>.Dict.TryGetValue(nequipID, out tempData))
                            {
                                for (int j = 0; j < tempData.ltProps.Count; j++)
                                {
                                    if (proDicValue.ContainsKey(tempData.ltProps[j].nID))
                                    {
                                        proDicValue[tempData.ltProps[j].nID] += tempData.ltProps[j].nValue;
                                    }
                                    else
                                    {
                                        proDicValue.Add(tempData.ltProps[j].nID, tempData.ltProps[j].nValue);
                                    }
                                }
                            }
                        }
                    }
                    // Base attributes are added for every unlocked entry, whatever its level.
                    vlist = Info.CurBingYongBaseData.basic_attributes;
                    for (int j = 0; j < vlist.Count; j++)
                    {
                        if (proDicValue.ContainsKey(vlist[j].nID))
                        {
                            proDicValue[vlist[j].nID] += vlist[j].nValue;
                        }
                        else
                        {
                            proDicValue.Add(vlist[j].nID, vlist[j].nValue);
                        }
                    }
                }
            }
            return (int)CTools.GetGsValueByProperty(proDicValue, MoudlePlay.RoleInfo.CareerType);
        }
        /// <summary>
        /// Only sends request 2513; nothing is opened here directly.
        /// </summary>
        public  void  OpenBingYongPropertyPanel()
        {
             MoudlePlay.LogicBingYong.SendCBingYongPropMsg2513();
        }
        public void OpenEquipInlayPanel(BingYongMainInfo bingYongMainInfo, int equipSort,int equipType)
        {
            MoudlePlay.LogicBingYong.UiBingYongEquipListlLogic.OpenUI(bingYongMainInfo, equipSort, equipType);
        }
         public void OpenEquipCombinePanel()
        {
            MoudlePlay.LogicBingYong.UiBingYongEquipCombineLogic.Open();
        }

        public void OnBtnHelpClick()
        {
            MoudlePlay.UICommonExplainLogic.Open(95000155);
        }

        /// <summary>
        /// Returns true at the first bag item of type 111 whose model id is in the list
        /// GetCurNoEqiupList gives for this sort index and the selected entry's inlaid model ids,
        /// and which BLockEquipPosition accepts for that entry. It returns false if the entry is
        /// null or either list is missing.
        /// </summary>
        public bool BPutOnEquipInCurSortIdx(int sortIdx)
        {
            BingYongMainInfo curBingYongInfo = MoudlePlay.LogicBingYong.LtBingYongInfos[m_nCurrSelectItemIdx];

            CNormalItemInfo[] arrEquipInBag = MoudlePlay.ItemLogic.GetNormalItemsByType(111);

            List<int> haveInlayEquipHaveModelId = new List<int>();
            BingYongEquipData aEquipData = null;
            if (curBingYongInfo != null)
            {
                // Inlaid equipment ids are turned into item model ids so that they can be compared
                // with bag items.
                for (int j = 0; j < curBingYongInfo.BingYongEquips.Count; j++)
                {
                    if (AData<BingYongEquipData>.Dict.TryGetValue(curBingYongInfo.BingYongEquips[j], out aEquipData))
                    {
                        haveInlayEquipHaveModelId.Add(aEquipData.item_id);
                    }
                }
                List<int> tempCurNoEqiupList = MoudlePlay.LogicBingYong.GetCurNoEqiupList(haveInlayEquipHaveModelId, sortIdx);
                if (tempCurNoEqiupList != null && arrEquipInBag != null)
                {
                    for (int j = 0; j < arrEquipInBag.Length; j++)
                    {
                        if (tempCurNoEqiupList.Contains(arrEquipInBag[j].nModelId))
                        {
                            if (MoudlePlay.LogicBingYong.BLockEquipPosition(curBingYongInfo, arrEquipInBag[j].nModelId))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true only when three checks pass: the bag holds the item of the equip data
        /// picked by sortIdx and equipType, the selected entry does not already have that model
        /// inlaid, and BLockEquipPosition accepts that type and sort index for the entry. Unlike
        /// BPutOnEquipInCurSortIdx, the selected entry is used here without a null check.
        /// </summary>
        public bool BHaveEquipInCurSortIdxAndCurPosition(int sortIdx, int equipType)
        {
            BingYongMainInfo curBingYongInfo = MoudlePlay.LogicBingYong.LtBingYongInfos[m_nCurrSelectItemIdx];

            CNormalItemInfo[] arrEquipInBag = MoudlePlay.ItemLogic.GetNormalItemsByType(111);

            BingYongEquipData equipDatala = m_iMoudlePlay.LogicBingYong.GetBingYongEquipDataByTypeAnaQuality(sortIdx, equipType);
            if (equipDatala != null && arrEquipInBag != null)
            {
                bool bHaveModelId = false;
                // The loop stops at the first bag item whose model id matches.
                for (int j = 0; j < arrEquipInBag.Length; j++)
                {
                    if (arrEquipInBag[j].nModelId == equipDatala.item_id)
                    {
                        bHaveModelId = true;
                        break;
                    }
                }

               List<int> haveInlayEquipHaveModelId = new List<int>();
               BingYongEquipData aEquipData = null;
                for (int j = 0; j < curBingYongInfo.BingYongEquips.Count ; j++)
                {
                    if (AData<BingYongEquipData>.Dict.TryGetValue(curBingYongInfo.BingYongEquips[j], out aEquipData))
                    {
                        haveInlayEquipHaveModelId.Add (aEquipData.item_id );
                    }
                }
                    if (haveInlayEquipHaveModelId != null)
                    {
                        if (bHaveModelId)
                        {

                            if (!haveInlayEquipHaveModelId.Contains(equipDatala.item_id))
                            {
                                if (m_iMoudlePlay.LogicBingYong.BLockEquipPosition(curBingYongInfo, equipType, sortIdx))
                                {
                                    return true;
                                }
                            }
                        }
                    }
            }
            return false;
        }

        /// <summary>
        /// Sets the sort index to the selected entry's minimum suit tab index without raising
        /// EventSelectedEquipItem.
        /// </summary>
        public void ResetSortIdx()
        {
            m_nCurEquipSortIdx = MoudlePlay.LogicBingYong.LtBingYongInfos[m_nCurrSelectItemIdx].GetSuitTabMinIndex();
        }
    }
}
