/*
 * Backs the antique appraisal window: it mirrors the item module's antique list, groups it by
 * type, filters it by the chosen type and tracks which antique is selected. Open subscribes to
 * five item-module events and Close removes the same five, so the handlers below refresh the lists
 * and pass changes on to this class's own delegate fields. The lists must be rebuilt in order:
 * UpdateAllItemList copies the module's antiques, GetAllAntiqueType derives the type list from
 * that copy and resets the current type, and UpdateItemList filters and sorts by that type.
 * Network requests for appraisal and selling go out through the item module or ATPackage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using RENLABEX.Net;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;
using message;

namespace RENLABEX.Ui
{
    public class UiAppraisalWindowLogic : UiFrameViewLogic
    {
        /// <summary>
        /// Open loads strPath as the window resource and strCellPath as a panel resource.
        /// </summary>
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefab";
        public const string strCellPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab";
        private const string strAutoAppraisal = "AutoAppraisal";
        /// <summary>
        /// Raised at the end of UpdateItemList once the filtered list has been rebuilt and sorted.
        /// </summary>
        public Action EventUpdateItemList = null;
        /// <summary>
        /// Raised by UpdateCurrentAntiqueItem each time the selection changes, with null when
        /// nothing is selected.
        /// </summary>
        public DelegateUpdateCurrentItem EventUpdateCurrentItem = null;
        /// <summary>
        /// Raised for each single-appraisal completion forwarded from the item module.
        /// </summary>
        public DelegateUpdateAppraisalComplete EventUpdateAppraisalComplete = null;        

        private UiAppraisalButtonLogic m_uiAppraisalButtonLogic;
        /// <summary>
        /// Created on first access; Close closes it and drops the reference, so the next access
        /// after Close creates a new instance.
        /// </summary>
        public UiAppraisalButtonLogic AppraisalButtonLogic
        {
            get
            {
                if (m_uiAppraisalButtonLogic == null)
                {
                    m_uiAppraisalButtonLogic = new UiAppraisalButtonLogic();
                }
                return m_uiAppraisalButtonLogic;
            }
        }

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        private AntiqueTypeData m_aCurrType = null;
        public AntiqueTypeData CurrType { get { return m_aCurrType; } }

        private CAntiqueItemInfo m_aCurrAntiqueItem;
        public CAntiqueItemInfo CurrAntiqueItemInfo { get { return m_aCurrAntiqueItem; } }

        /// <summary>
        /// Filled by GetAllAntiqueType; index 0 is always the synthetic "all" entry, followed by
        /// each distinct type of the held antiques.
        /// </summary>
        private List<AntiqueTypeData> m_ltAntiqueTypeList;
        public List<AntiqueTypeData> AntiqueDynastyList { get { return m_ltAntiqueTypeList; } }

        /// <summary>
        /// Copy of the item module's antique list, refreshed by UpdateAllItemList; entries that are
        /// not CAntiqueItemInfo become null.
        /// </summary>
        private List<CAntiqueItemInfo> m_ltAllAntiqueItemList = new List<CAntiqueItemInfo>();
        /// <summary>
        /// Filtered view of m_ltAllAntiqueItemList for m_aCurrType, sorted by SortAntiqueListById;
        /// selection indexes refer to this list.
        /// </summary>
        private List<CAntiqueItemInfo> m_ltCurrentAntiqueItemList = new List<CAntiqueItemInfo>();

        public List<CAntiqueItemInfo> CurrentAntiqueItemList { get { return m_ltCurrentAntiqueItemList; } }

        private List<E_AntiquePropertyChangeType> m_ltAntiquePropertyChangeTypeList = new List<E_AntiquePropertyChangeType>();
        public List<E_AntiquePropertyChangeType> AntiquePropertyChangeTypeList { get { return m_ltAntiquePropertyChangeTypeList; } }

        public int m_nCurrentSelectItemIndex = 0;

        private int m_nCollectorInterestId = 7;

        public UiAppraisalWindowLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }
        public bool BAutoAppraisal
        {
            get
            {
                return true;
            }
            private set { }
        }

        public override void Open()
        {         
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strCellPath, TUiResourceType.EPanel);
            // Each handler subscribed here must be removed in Close; otherwise repeated opens
            // would stack handlers on the item module.
            m_iMoudlePlay.ItemLogic.EventAntiqueComplate += OnAuthenticateAntiqueComplete;
            m_iMoudlePlay.ItemLogic.EventDelAntiqueList += UpdateRemoveAntique;
            m_iMoudlePlay.ItemLogic.EventUpdateAntiquePrice += UpdateAntiquePrice;
            m_iMoudlePlay.ItemLogic.EventAddAntiqueList += UpdateAntiueList;            
            m_iMoudlePlay.ItemLogic.EventAntiqueAllAppraisalComplate += HandleAntiqueAllAppraisalComplate;
            // Order matters: the type list is built from the full list, and UpdateItemList needs
            // the m_aCurrType that GetAllAntiqueType sets.
            UpdateAllItemList();
            GetAllAntiqueType();
            UpdateItemList();
            // A preselected antique from Open(CAntiqueItemInfo), AnalyseParas or OpenWithParas is
            // kept; otherwise the first filtered entry is chosen, or null when the list is empty.
            if (m_aCurrAntiqueItem == null)
            {
                ChooseAntiqueItem(0);
            }
            // The key is "AutoAppraisal" followed by the role id, the same key
            // SetAutoAppraisalAntique writes.
            BAutoAppraisal = LocalSettingHelper.GetBool(strAutoAppraisal + MoudlePlay.RoleInfo.RoleId);
            base.Open();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // The third parameter, when it is a CAntiqueItemInfo, becomes the preselected antique;
            // any other type leaves the selection unchanged.
            if (Paras.Length >= 3 && Paras[2] != null)
            {
                CAntiqueItemInfo aAntiqueInfo = Paras[2] as CAntiqueItemInfo;
                if (aAntiqueInfo != null)
                {
                    m_aCurrAntiqueItem = aAntiqueInfo;
                }
            }
        }

        public override void Close()
        {
            // Child logics are closed and dropped before the events are removed and the selection
            // is cleared.
            if (m_uiAppraisalButtonLogic != null)
            {
                m_uiAppraisalButtonLogic.Close();
                m_uiAppraisalButtonLogic = null;
            }
            if (m_aUiCheckAllAntique != null)
            {
                m_aUiCheckAllAntique.Close();
                m_aUiCheckAllAntique = null;
            }
            m_iMoudlePlay.ItemLogic.EventAntiqueComplate -= OnAuthenticateAntiqueComplete;
            m_iMoudlePlay.ItemLogic.EventDelAntiqueList -= UpdateRemoveAntique;
            m_iMoudlePlay.ItemLogic.EventUpdateAntiquePrice -= UpdateAntiquePrice;
            m_iMoudlePlay.ItemLogic.EventAddAntiqueList -= UpdateAntiueList;            
            m_iMoudlePlay.ItemLogic.EventAntiqueAllAppraisalComplate -= HandleAntiqueAllAppraisalComplate;

            m_aCurrType = null;
            m_aCurrAntiqueItem = null;
            m_ltAntiquePropertyChangeTypeList.Clear();
            base.Close();
        }

        private void UpdateAntiueList(CItemBaseInfo info)
        {
            // The type list and m_aCurrType are left as they are, so the new antique shows up only
            // if it matches the current filter.
            UpdateAllItemList();
            UpdateItemList();
            if (EventUpdateCurrentItem != null)
            {
                EventUpdateCurrentItem((m_aCurrAntiqueItem != null ? m_aCurrAntiqueItem : null));
            }
        }

        private void OnAuthenticateAntiqueComplete(CAntiqueItemInfo aAntiqueItemInfo, int nType = -1)
        {
            if (EventUpdateAppraisalComplete != null)
            {
                EventUpdateAppraisalComplete(aAntiqueItemInfo, nType);
            }
        }

        /// <summary>
        /// Returns false with no selection or role, and also when any appraisal cost is short; for
        /// example a cost with nCost 3 and only 2 items held shows notice 90091232 and returns
        /// false. An empty cost array returns true.
        /// </summary>
        public bool IsCanAuthenticate()
        {
            if (CurrAntiqueItemInfo == null)
            {
                return false;
            }
            if (m_iMoudlePlay == null || m_iMoudlePlay.RoleInfo == null)
            {
                return false;
            }            
            AntiqueBaseData.AppraisalCost[] costs = CurrAntiqueItemInfo.AntiqueBaseData.appraisal_cost;
            CLogicItem kLogicItem = MoudlePlay.ItemLogic;
            for (int i = 0; i < costs.Length; i++)
            {
                AntiqueBaseData.AppraisalCost cost = costs[i];

                // The true argument is passed through to the item count lookup; bound and unbound
                // items are counted together, as the method name says.
                int nNum = kLogicItem.GetItemCountIgnoreBind(cost.nItemID, true);
                if (nNum < cost.nCost)
                {
                    m_iMoudlePlay.ShowNotice(90091232, 0);
                    return false;
                }
            }            
            return true;
        }

		public override void ReconnectRefresh ()
		{
			base.ReconnectRefresh ();
            // An open message box is closed before the lists are rebuilt from the reconnected
            // state.
            if (m_iMoudlePlay.UiMessageBoxLogic.IsShowing)
            {
                m_iMoudlePlay.UiMessageBoxLogic.Close();
            }
            UpdateAllItemList();
            UpdateItemList();
            // The previous selection is matched by strUid rather than by reference, so the same
            // antique is found in the rebuilt list; with no match the first entry is chosen.
            if (m_ltCurrentAntiqueItemList != null && m_aCurrAntiqueItem != null)
			{
                int findIndex = -1;
                for (int j = 0; j < m_ltCurrentAntiqueItemList.Count; j++)
                {
                    if (m_ltCurrentAntiqueItemList[j].strUid == m_aCurrAntiqueItem.strUid)
                    {
                        findIndex = j;
                        // The loop does not stop at a match, so with duplicate uids the last
                        // matching entry ends up selected.
                        ChooseAntiqueItem(m_ltCurrentAntiqueItemList[j]);
                    }
                }
                if (findIndex == -1)
                {
                    ChooseAntiqueItem(0);
                }
			}
            else
            {
                ChooseAntiqueItem(0);
            }
		}

        private void UpdateCurrentAntiqueItem(CItemBaseInfo aItemBase)
        {            
            // A base item that is not a CAntiqueItemInfo clears the selection to null.
            m_aCurrAntiqueItem = aItemBase as CAntiqueItemInfo;            
            if (EventUpdateCurrentItem != null)
            {
                EventUpdateCurrentItem((m_aCurrAntiqueItem != null ? m_aCurrAntiqueItem : null));
            }            
        }        

        /// <summary>
        /// Clears the copy first, so an absent module list leaves it empty rather than stale.
        /// </summary>
        public void UpdateAllItemList()
        {
            m_ltAllAntiqueItemList.Clear();
            if (m_iMoudlePlay.ItemLogic.AntiqueList != null)
            {
                List<CItemBaseInfo> lt = m_iMoudlePlay.ItemLogic.AntiqueList;
                if (lt != null)
                {
                    for (int i = 0; i < lt.Count; i++)
                    {
                        m_ltAllAntiqueItemList.Add(lt[i] as CAntiqueItemInfo);
                    }
                }
            }
        }                

        private void GetAllAntiqueType()
        {
            if (m_ltAntiqueTypeList == null)
            {
                m_ltAntiqueTypeList = new List<AntiqueTypeData>();
            }
            else
            {
                m_ltAntiqueTypeList.Clear();
            }
            // The synthetic "all" entry uses const_nAllTypeId, which UpdateItemList treats as "no
            // filter"; making it current resets any earlier type choice.
            AntiqueTypeData allType = new AntiqueTypeData();
            allType.iId = const_nAllTypeId;
            allType.n_name_id = const_nAllTxtId;
            m_ltAntiqueTypeList.Insert(0, allType);            
            m_aCurrType = allType;

            if (m_ltAllAntiqueItemList != null && m_ltAllAntiqueItemList.Count > 0)
            {
                for (int i = 0; i < m_ltAllAntiqueItemList.Count; i++)
                {
                    CAntiqueItemInfo InfoTemp = m_ltAllAntiqueItemList[i];
                    // IsExist returns true when the id is not yet listed, so each type is added
                    // once in order of first appearance; for example items of types 3, 5, 3 give
                    // [all, 3, 5]. A type whose id equals const_nAllTypeId is never added because
                    // the "all" entry already has it.
                    if (InfoTemp != null && IsExist(InfoTemp.VisibleInfo.m_nType.iId))
                    {
                        m_ltAntiqueTypeList.Add(InfoTemp.VisibleInfo.m_nType);                         
                    }
                }
            }
        }

        private const int const_nAllTxtId = 90090405;
        private const int const_nNoneTxtId = 90150310;
        private const int const_nAllTypeId = 19;
        private const int const_nNoneTypeId = 20;

        /// <summary>
        /// Despite its name, returns true only when no entry in m_ltAntiqueTypeList has nTypeId,
        /// and also when the list is null or empty.
        /// </summary>
        private bool IsExist(int nTypeId)
        {
            bool bFind = false;
            if (m_ltAntiqueTypeList != null && m_ltAntiqueTypeList.Count > 0)
            {
                for (int i = 0; i < m_ltAntiqueTypeList.Count; i++)
                {
                    if (m_ltAntiqueTypeList[i].iId == nTypeId)
                    {
                        bFind = true;
                    }
                }
            }
            return !bFind;
        }

        public void UpdateItemList()
        {
            // With no current type the filtered list is left untouched and EventUpdateItemList is
            // not raised.
            if (m_aCurrType == null)
                return;
            m_ltCurrentAntiqueItemList.Clear();
            for (int i = 0; i < m_ltAllAntiqueItemList.Count; i++)
            {
                if (m_ltAllAntiqueItemList[i] != null)
                {
                    if (m_ltAllAntiqueItemList[i] != null)
                    {
                        if (m_ltAllAntiqueItemList[i] != null)
                        {
                            CAntiqueItemInfo temp = m_ltAllAntiqueItemList[i];
                            // With the "all" type every non-null antique is kept; otherwise only
                            // those whose type id matches the current type.
                            if (m_aCurrType.iId == const_nAllTypeId)
                            {
                                m_ltCurrentAntiqueItemList.Add(m_ltAllAntiqueItemList[i]);
                            }
                            else
                            {
                                // With the "none" type id, antiques with no dynasty are added
                                // here. One whose type id also equals the "none" id is still
                                // added only once.
                                if (m_aCurrType.iId == const_nNoneTypeId && temp.VisibleInfo.m_nDynasty == null)
                                {
                                    m_ltCurrentAntiqueItemList.Add(m_ltAllAntiqueItemList[i]);
                                }
                                else if (temp.VisibleInfo.m_nType.iId == m_aCurrType.iId)
                                {
                                    m_ltCurrentAntiqueItemList.Add(m_ltAllAntiqueItemList[i]);
                                }
                            }
                        }
                    }                    
                }
            }            
            if (m_ltCurrentAntiqueItemList != null)
            {
                // Sorting happens before listeners are told, so they always see the final order.
                m_ltCurrentAntiqueItemList.Sort(MoudlePlay.LogicAntique.SortAntiqueListById);
            }
            if (EventUpdateItemList != null)
            {
                EventUpdateItemList();
            }
        }

        public delegate void DelegateAntique(CItemBaseInfo info);
        public DelegateAntique EventDelAntiqueList = null;
        public delegate void DelegateUpdateAntiquePrice(int nNewPrice, int nOldPrice, int nAntiqueCurState = -1, bool IsPlayAnim = true);
        public DelegateUpdateAntiquePrice EventUpdateAntiquePrice = null;
        public delegate void DelegateRefreshSelectAntiquePos(int nPos);
        public DelegateRefreshSelectAntiquePos EventRefreshSelectAntiquePos = null;
        public delegate void DelegateAntiqueAllDoDesigner(AntiqueAllDoType type, List<CAntiqueItemInfo> itemInfos);
        public DelegateAntiqueAllDoDesigner EventAntiqueAllDoDesigner = null;
        public delegate void DelegateAntiqueAllDoAppraisalResult(List<CAntiqueItemInfo> itemInfos);
        public DelegateAntiqueAllDoAppraisalResult EventAntiqueAllDoAppraisalResult = null;
        public delegate void DelegateUpdateAppraisalComplete(CAntiqueItemInfo aAntiqueItemInfo, int nResult);
        public delegate void DelegateUpdateCurrentItem(CAntiqueItemInfo info = null);
        /// <summary>
        /// Closes first so that Close's clearing of m_aCurrAntiqueItem does not wipe the antique
        /// set on the next line; Open then finds the window hidden and keeps that selection.
        /// </summary>
        public void Open(CAntiqueItemInfo aAntiqueItemInfo)
        {
            if (IsShowing)
            {
                Close();
            }
            m_aCurrAntiqueItem = aAntiqueItemInfo;
            Open();
        }

        /// <summary>
        /// Rebuilds the filtered list with the current m_aCurrType and selects its first entry,
        /// which raises EventUpdateCurrentItem.
        /// </summary>
        public void ChooseDynasty(int nIndex)
        {
            UpdateItemList();
            ChooseAntiqueItem(0);
            if (EventUpdateItemList != null)
            {
                EventUpdateItemList();
            }
        }

        /// <summary>
        /// An index that is negative or past the end, including any index on an empty list, clears
        /// the selection to null.
        /// </summary>
        public void ChooseAntiqueItem(int nIndex)
        {
            if (m_ltCurrentAntiqueItemList != null && nIndex < m_ltCurrentAntiqueItemList.Count && nIndex >= 0)
            {
                UpdateCurrentAntiqueItem(m_ltCurrentAntiqueItemList[nIndex]);
            }
            else
            {
                UpdateCurrentAntiqueItem(null);
            }
        }

        /// <summary>
        /// Only an antique found in the current filtered list by IndexOf is selected; any other,
        /// including null, clears the selection.
        /// </summary>
        public void ChooseAntiqueItem(CAntiqueItemInfo aAntiqueInfo)
        {
            if (m_ltCurrentAntiqueItemList.IndexOf(aAntiqueInfo) != -1)
            {
                UpdateCurrentAntiqueItem(aAntiqueInfo);
            }
            else
            {
                UpdateCurrentAntiqueItem(null);
            }
        }

        public void OnSendAppraisal()
        {            
            if (CurrAntiqueItemInfo != null)
            {
                // The bag type comes from the selected antique's model data; the last argument 0
                // marks a single appraisal, while SendAllAppraisalAntiqueMsg passes 1.
                E_BagType bagType = (E_BagType)CurrAntiqueItemInfo.aModelData.bag_type;
                CLogicItem kLogicItem = m_iMoudlePlay.ItemLogic;
                List<string> vec = new List<string>();
                vec.Add(CurrAntiqueItemInfo.KeyAntiqueId);
                kLogicItem.SendCAuthenticateAntiqueMsg(vec, bagType, 0);
            }
        }

        public void SendSellAntiqueMsg(CAntiqueItemInfo aItemInfo)
        {
            if (m_iMoudlePlay != null)
            {
                // Returns without sending when the item, its model data or the master connection
                // is missing.
                if (aItemInfo == null || aItemInfo.aModelData == null || m_iMoudlePlay == null || m_iMoudlePlay.Master == null) { return; }
                message.CAntiqueSellMsg864 temp = new message.CAntiqueSellMsg864();
                temp.antiqueId = aItemInfo.KeyAntiqueId;
                temp.bagType = aItemInfo.aModelData.bag_type;                
                ATPackage.Instance.SendToServer(temp, m_iMoudlePlay.Master.NetGame);
            }
        }

        public void SendAllSellAntiqueMsg(List<CAntiqueItemInfo> aitemInfos)
        {
            if (m_iMoudlePlay != null)
            {
                // A batch sale sets type 1 and leaves antiqueId empty; the ids go into antiqueIds
                // instead.
                message.CAntiqueSellMsg864 temp = new message.CAntiqueSellMsg864();
                temp.antiqueId = "";
                temp.type = 1;
                int bagType = 0;
                for (int i = 0; i < aitemInfos.Count; i++)
                {
                    // Entries that are null or lack model data are skipped; the bag type sent is
                    // that of the last valid entry, or 0 if none is valid.
                    if (aitemInfos[i] != null && aitemInfos[i].aModelData != null && m_iMoudlePlay != null && m_iMoudlePlay.Master != null)
                    {
                        temp.antiqueIds.Add(aitemInfos[i].KeyAntiqueId);
                        bagType = aitemInfos[i].aModelData.bag_type;
                    }
                }
                temp.bagType = bagType;
                ATPackage.Instance.SendToServer(temp, m_iMoudlePlay.Master.NetGame);
            }
        }

        public void SendAllAppraisalAntiqueMsg(List<CAntiqueItemInfo> aitemInfos)
        {
            // The caller must pass a non-empty list; the first item's bag type is used for every
            // antique in the request.
            if (aitemInfos[0] != null)
            {
                E_BagType bagtype = (E_BagType)aitemInfos[0].aModelData.bag_type;
                List<string> vec = new List<string>();
                for (int i = 0; i < aitemInfos.Count; i++)
                {
                    vec.Add(aitemInfos[i].KeyAntiqueId);
                }
                m_iMoudlePlay.ItemLogic.SendCAuthenticateAntiqueMsg(vec, bagtype, 1);  
            }                     
        }

        public void HandleAntiqueAllAppraisalComplate(List<CAntiqueItemInfo> aAntiqueItemInfos)
        {
            // The lists are rebuilt only when a result listener is attached, in the same order as
            // in Open; GetAllAntiqueType also resets the current type to "all" before the listener
            // is called.
            if (EventAntiqueAllDoAppraisalResult != null)
            {
                UpdateAllItemList();
                GetAllAntiqueType();
                UpdateItemList();
                if (m_aCurrAntiqueItem == null)
                {
                    ChooseAntiqueItem(0);
                }
                EventAntiqueAllDoAppraisalResult(aAntiqueItemInfos);
            }
        }

        public void OnBlackMarketSellBtn()
        {
            // Requires a selected antique; its bag type and uid are passed to the black shop
            // window.
            MoudlePlay.OpenUiForType(E_UIForType.UI_BlackShop, 3, CurrAntiqueItemInfo.aModelData.bag_type, CurrAntiqueItemInfo.strUid);
        }

        public void SellSecondSure(CAntiqueItemInfo aItemInfo,int nTxtId)
        {
            if(m_iMoudlePlay != null)
            {
                // The sell message is sent only when the player confirms the ask box; the lambda
                // captures aItemInfo for that later call.
                UiMessageBoxLogic.DelegateBtnCallBack sure = () =>
                {
                    SendSellAntiqueMsg(aItemInfo);
                };
                m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(nTxtId, sure, CTools.GetTextByStrID(90190409));
            }      
        }

        public void UpdateRemoveAntique(CItemBaseInfo aItemInfo)
        {
            // Nothing is updated unless a removal listener is attached.
            if (EventDelAntiqueList != null)
            {
                if (m_ltAllAntiqueItemList != null)
                {
                    CAntiqueItemInfo delInfo = aItemInfo as CAntiqueItemInfo;                    
                    if (delInfo != null)
                    {
                        for (int j = 0; j < m_ltAllAntiqueItemList.Count; j++)
                        {
                            // The held entry is matched by KeyAntiqueId against the removed item's
                            // strUid; its red point is cleared by strUid afterwards.
                            if (m_ltAllAntiqueItemList[j].KeyAntiqueId == aItemInfo.strUid)
                            {
                                m_ltAllAntiqueItemList.Remove(m_ltAllAntiqueItemList[j]);
                            }
                        }
                        m_iMoudlePlay.LogicAntique.RemoveRedPointById(delInfo.strUid);

                        if (delInfo.VisibleInfo != null && delInfo.VisibleInfo.m_nType != null)
                        {
                            int delType = delInfo.VisibleInfo.m_nType.iId;
                            // When no remaining antique has the removed type, that type is dropped
                            // from the type list and the current type falls back to index 0, the
                            // "all" entry in the list built by GetAllAntiqueType. The filtered
                            // list itself is not rebuilt here.
                            if (!IsExistAnitiqueByType(delType) && m_ltAntiqueTypeList != null)
                            {
                                for (int k = 0; k < m_ltAntiqueTypeList.Count; k++)
                                {
                                    if (m_ltAntiqueTypeList[k].iId == delType)
                                    {
                                        m_ltAntiqueTypeList.Remove(m_ltAntiqueTypeList[k]);
                                    }
                                }
                                if (m_ltAntiqueTypeList.Count > 0)
                                {
                                    m_aCurrType = m_ltAntiqueTypeList[0];
                                }
                            }
                        }
                    }
                }
                EventDelAntiqueList(aItemInfo);
            }            
        }

        /// <summary>
        /// Returns true at the first held antique with the given type id; false when none matches
        /// or the list is null.
        /// </summary>
        private bool IsExistAnitiqueByType(int nType)
        {
            if (m_ltAllAntiqueItemList != null)
            {
                bool bExist = false;
                for (int i = 0; i < m_ltAllAntiqueItemList.Count; i++)
                {
                    if (m_ltAllAntiqueItemList[i].VisibleInfo != null && m_ltAllAntiqueItemList[i].VisibleInfo.m_nType != null &&  m_ltAllAntiqueItemList[i].VisibleInfo.m_nType.iId == nType)
                    {
                        bExist = true;
                        break;
                    }
                }
                return bExist;
            }
            return false;
        }
        
        public void OpenAntiqueCollect(int nThemeId, int nCollectId)
        {
            // Only works when the parent is the main frame; the parameters are set before
            // ChangeFrame is called.
            if (ParentLogic != null && ParentLogic is UiMainFrameLogic)
            {
                UiMainFrameLogic aParentLogic = ParentLogic as UiMainFrameLogic;
                if (aParentLogic != null)
                {
                    aParentLogic.SetupChildPara(new object[]{ nThemeId,nCollectId});
                    aParentLogic.ChangeFrame(E_UIForType.UI_Authenticate);
                }
            }
        }
        private void UpdateAntiquePrice(int nNewPrice, int nOldPrice, int nAntiqueCurState = -1)
        {
            if (EventUpdateAntiquePrice != null)
            {
                // The module event carries no animation flag, so listeners always receive
                // IsPlayAnim as true.
                EventUpdateAntiquePrice(nNewPrice, nOldPrice, nAntiqueCurState, true);
            }
        }
        
        public string GetAntiqueCompletion(float nCompletionId)
        {
            if (m_iMoudlePlay != null)
            {                
                // Delegates to the antique logic; returns null when there is no module.
                return m_iMoudlePlay.LogicAntique.GetAntiqueCompletion(nCompletionId);
            }
            return null;
        }        

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_Appraisal;
        }

        public CAntiqueRedPoint GetAntiqueRedPoint(CAntiqueItemInfo antiqueItemInfo)
        {
            if (antiqueItemInfo != null)
            {
                // Linear search by uid; returns the first red point whose strAntiqueId matches, or
                // null.
                List<CAntiqueRedPoint> ltAntiuqueRedPoint = m_iMoudlePlay.LogicAntique.ltAntiuqueRedPoint;
                if (ltAntiuqueRedPoint != null)
                {
                    for (int i = 0; i < ltAntiuqueRedPoint.Count; i++)
                    {
                        if (ltAntiuqueRedPoint[i] != null)
                        {
                            if (ltAntiuqueRedPoint[i].strAntiqueId == antiqueItemInfo.strUid)
                            {
                                return ltAntiuqueRedPoint[i];
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Expects exactly three parameters, the third being an object array whose first element is
        /// the antique to preselect.
        /// </summary>
        protected override void OpenWithParas(params object[] aryParas)
        {
            if (aryParas != null && aryParas.Length == 3)
            {
                object[] aryAntiqueItem = aryParas[2] as object[];
                if (aryAntiqueItem != null && aryAntiqueItem.Length > 0)
                {
                    m_aCurrAntiqueItem = aryAntiqueItem[0] as CAntiqueItemInfo;
                }
            }
            base.OpenWithParas(aryParas);
        }

        private UiAppraisalCheckAllAntiqueLogic m_aUiCheckAllAntique = null;
        public void CheckAllAntique()
        {
            // The child logic is created once and reused until Close drops it.
            if (m_aUiCheckAllAntique == null)
            {
                m_aUiCheckAllAntique = new UiAppraisalCheckAllAntiqueLogic(MoudlePlay);
            }
            m_aUiCheckAllAntique.Open(CurrAntiqueItemInfo);
            // Removing before adding keeps one subscription per handler however often this is
            // called.
            m_aUiCheckAllAntique.EventClose -= CloseCheckAllAntiqueLogic;
            m_aUiCheckAllAntique.EventClose += CloseCheckAllAntiqueLogic;
            m_aUiCheckAllAntique.EventSelectAntique -= SelectAntique;
            m_aUiCheckAllAntique.EventSelectAntique += SelectAntique;
        }

        /// <summary>
        /// Unlike ChooseAntiqueItem, this does not check that the antique is in the filtered list;
        /// null is ignored rather than clearing the selection.
        /// </summary>
        private void SelectAntique(CItemBaseInfo aAntiqueInfo)
        {
            if (aAntiqueInfo != null)
            {
                UpdateCurrentAntiqueItem(aAntiqueInfo);
            }
        }

        private void CloseCheckAllAntiqueLogic()
        {
            if (m_aUiCheckAllAntique != null)
            {
                m_aUiCheckAllAntique.EventClose -= CloseCheckAllAntiqueLogic;
                m_aUiCheckAllAntique.EventSelectAntique -= SelectAntique;
            }
            if (EventRefreshSelectAntiquePos != null)
            {
                // Reports the selected antique's position in the filtered list, which is -1 when
                // it is absent or nothing is selected.
                EventRefreshSelectAntiquePos(CurrentAntiqueItemList.IndexOf(m_aCurrAntiqueItem));
            }
        }

        public void SetAutoAppraisalAntique(bool bAutoAppraisal)
        {
            // The setting is written only when the value differs from BAutoAppraisal.
            if (bAutoAppraisal != BAutoAppraisal)
            {
                BAutoAppraisal = bAutoAppraisal;                
                LocalSettingHelper.SetBool(strAutoAppraisal + MoudlePlay.RoleInfo.RoleId, bAutoAppraisal);
            }
        }

        /// <summary>
        /// Values run from 0 in declaration order; instances are kept in
        /// m_ltAntiquePropertyChangeTypeList, which Close clears.
        /// </summary>
        public enum E_AntiquePropertyChangeType
        {
            MinMaxYear = 0,
            Dynasty,
            ExistNum,
            Group,
            Category,
            Type,
            Producer,
            Texture,
            Integrity,
            CollectionLevel,
            Authenticateycount,
            RepairCount,
        }
    }



}
