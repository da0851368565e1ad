/*
 * Builds and maintains the list of mount part entries shown for one mount hole. Init fills a hole
 * popup from the logic's hole list and a two-entry sort popup. Choosing a hole clears the existing
 * item panels, raises EventSelectMountPart, fetches that hole's parts, sorts them and creates one
 * UiMountCombineItemPanel per part under the table. Clicks on the item panels are forwarded
 * through EventSelectMountPartItem. The sort popup only raises EventSelectMountSort, and
 * RefreshSelectSort rebuilds the current hole's list with chosen parts checked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMountCombineInfoPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("装备部位popupList")]
        public RENLABEXPopupList m_uiMountPartPopupList;
        [SerializeField]
        [Tooltip("装备部位排序popupList")]
        public RENLABEXPopupList m_uiMountPartSortPopupList;

        [SerializeField]
        [Tooltip("坐骑装备table")]
        public UITable m_uiTableMountCombine;

        [SerializeField]
        [Tooltip("坐骑装备UIScrollView")]
        public UIScrollView m_uiUIScrollViewMountCombine;

        [SerializeField]
        [Tooltip("无装备提示信息")]
        private Transform m_traNoMountEquipPart;

        /// <summary>
        /// Set in Init from UiLogic; the popup setup and list building do nothing while it is null.
        /// </summary>
        private UiMountCombineLogic m_iUiLogic;

        /// <summary>
        /// IsSelect carries the toggle state reported by the item panel.
        /// </summary>
        public delegate void DelegateSelectMountPartItem(UiMountCombineItemPanel panel, CMountPartItemInfo aMountPartInfo, bool IsSelect = false);
        public DelegateSelectMountPartItem EventSelectMountPartItem;
        /// <summary>
        /// The argument is true when the hole picked in the popup is the same as the previously
        /// stored hole id.
        /// </summary>
        public delegate void DelegateSelectMountPart(bool bIsTrue = false);
        public DelegateSelectMountPart EventSelectMountPart;
        public delegate void DelegateSelectMountSort();
        public DelegateSelectMountSort EventSelectMountSort;
        
        /// <summary>
        /// Holds every panel created since the last RemoveMountList, so building lists for several
        /// holes without clearing appends them together.
        /// </summary>
        private List<UiMountCombineItemPanel> m_ltMountCombinePanel = new List<UiMountCombineItemPanel>();
        /// <summary>
        /// The part to flag as new and sort ahead of its equals; it is replaced on every list build
        /// and is null after RefreshSelectSort.
        /// </summary>
        private CMountPartItemInfo m_aSuccessMountPartInfo;
        /// <summary>
        /// Starts at 0 and goes back to 0 in Release, so the first popup selection after either
        /// reports true only for a hole whose id is 0.
        /// </summary>
        private int m_nHoleId = 0;
        public int nHoleId
        {
            get{return m_nHoleId;}
        }
        /// <summary>
        /// The default 1 matches the data of the first sort option added in SetMountPartSort.
        /// </summary>
        private int m_nSortIndex = 1;
        /// <summary>
        /// The last sorted part list fetched for a hole; OnSetupOne indexes into it and OnClickSort
        /// acts only once it has been loaded.
        /// </summary>
        private List<CItemBaseInfo> m_ltMountPartList;
		public override void Init()
		{
            // Must run before SetPopupList, because the hole popup is built from this logic's hole
            // list.
            m_iUiLogic = UiLogic as UiMountCombineLogic;
            if (m_traNoMountEquipPart != null)
            {
                m_traNoMountEquipPart.gameObject.SetActive(false);
            }
            SetPopupList();
            base.Init();
		}
		
		public void SetPopupList()
		{
            SetMountPart();
            SetMountPartSort();
		}
        private void SetMountPart()
        {
            if (m_iUiLogic != null && m_uiMountPartPopupList != null)
            {
                // Each hole is added with its name as the label and the hole object itself as the
                // data that OnClickSelectPart later casts back to MountHoleData.
                m_uiMountPartPopupList.Clear();
                if (m_iUiLogic != null)
                {
                    for (int i = 0; i < m_iUiLogic.ltMountHole.Count; i++)
                    {
                        m_uiMountPartPopupList.AddItem(m_iUiLogic.ltMountHole[i].name, m_iUiLogic.ltMountHole[i]);
                    }
                }
                // The callback is attached before the first entry is selected, and the selection
                // is skipped when there are no holes.
                m_uiMountPartPopupList.EventCallBack = OnClickSelectPart;
                if (m_uiMountPartPopupList != null && m_uiMountPartPopupList.values != null && m_uiMountPartPopupList.values.Count > 0)
                {
                    m_uiMountPartPopupList.DirectSelect(0);
                }
            }
        }
        /// <summary>
        /// 选择部位回调
        /// </summary>
        private void OnClickSelectPart()
        {
            if (m_uiMountPartPopupList != null)
            {
                // Existing panels are cleared first, because the list build below only appends.
                RemoveMountList();
                if (m_ltMountCombinePanel == null)
                {
                    m_ltMountCombinePanel = new List<UiMountCombineItemPanel>();
                }

                if (m_uiMountPartPopupList.data != null)
                {
                    MountHoleData mountHoleData = m_uiMountPartPopupList.data as MountHoleData;
                    if (mountHoleData != null)
                    {
                        if (EventSelectMountPart != null)
                        {
                            // Compared before the new id is stored at the next step, so the event
                            // can tell a repeat selection from a change of hole.
                            if (m_nHoleId == mountHoleData.iId)
                            {
                                EventSelectMountPart.Invoke(true);
                            }
                            else
                            {
                                EventSelectMountPart.Invoke(false);
                            }
                        }
                        m_nHoleId = mountHoleData.iId;
                        OnClickSelectPart(mountHoleData.iId);
                    }

                }
            }
        }
        /// <summary>
        /// 全部选择
        /// </summary>
        private void SetSelectOne()
        {
			// Builds the parts of every hole one after another into the same table; each pass
			// resets the new-part info to null.
			RemoveMountList();
            if (m_iUiLogic.ltMountHole != null)
            {
                if (m_ltMountCombinePanel == null)
                {
                    m_ltMountCombinePanel = new List<UiMountCombineItemPanel>();
                }
                for (int i = 0; i < m_iUiLogic.ltMountHole.Count; i++)
                {
                    OnClickSelectPart(m_iUiLogic.ltMountHole[i].iId);
                }
            }
        }
		public List<UiMountCombineItemPanel> ltMountCombinePanel
        {
			get
            {
                return m_ltMountCombinePanel;
            }
        }

        /// <summary>
        /// Creates one panel per part of the hole, marking as new the part whose uid equals info's
        /// uid and checking each part whose uid appears in ltMountPartSelectList. It appends to the
        /// panel list without clearing, so callers run RemoveMountList first. The prefab is created
        /// under the table; if it lacks a UiMountCombineItemPanel the object is destroyed. A panel
        /// is kept in the list even when its entry isn't a CMountPartItemInfo, in which case it
        /// stays without Setup.
        /// </summary>
        public void OnClickSelectPart(int nHoleId, CMountPartItemInfo info = null, List<CMountPartItemInfo> ltMountPartSelectList = null)
        {
            if (m_iUiLogic != null && m_uiTableMountCombine != null)
            {
                UiMountCombineItemPanel uIMountPanel = null;
                if (m_ltMountCombinePanel == null)
                {
                    m_ltMountCombinePanel = new List<UiMountCombineItemPanel>();
                }
                // Stored before sorting because SortNewPart reads it inside the comparer.
                m_aSuccessMountPartInfo = info;
                m_ltMountPartList = m_iUiLogic.GetMountPartList(nHoleId);
                if (m_ltMountPartList != null)
                {
                    // List.Sort is not stable, so parts that the comparer reports as equal keep no
                    // guaranteed order.
                    m_ltMountPartList.Sort(new Comparison<CItemBaseInfo>(SortByGsValue));
                    for (int i = 0; i < m_ltMountPartList.Count; i++)
                    {
                        var text = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_PartModel.prefab", m_uiTableMountCombine.transform);
                        if (text != null)
                        {
                            uIMountPanel = text.GetComponent<UiMountCombineItemPanel>();
                            if (uIMountPanel != null)
                            {
                                uIMountPanel.UiLogic = UiLogic;
                                uIMountPanel.Init();
                                uIMountPanel.EventSelectMountPart = OnSelectMountPart;

                                var temp = m_ltMountPartList[i] as CMountPartItemInfo;
                                if (temp != null)
                                {
                                    string strSuccessUid = string.Empty;
                                    if (info != null)
                                    {
                                        strSuccessUid = info.strUid;
                                    }

                                    uIMountPanel.Setup(temp, (temp.strUid == strSuccessUid), IsExist(temp, ltMountPartSelectList));
                                }

                                m_ltMountCombinePanel.Add(uIMountPanel);
                            }
                            else
                            {
                                UnityEngine.Object.Destroy(text);
                            }
                        }
                    }
                    // Repositioning after all panels are added lays the rows out once, and
                    // resetting the scroll view brings the new list back to its start.
                    m_uiTableMountCombine.Reposition();
                    if (m_uiUIScrollViewMountCombine != null)
                    {
                        m_uiUIScrollViewMountCombine.ResetPosition();
                    }
                }
            }
        }

        /// <summary>
        /// A negative result puts x first. The order is higher nQuality first, then the part
        /// currently in hole m_nHoleId, then the new part, then higher GS. For example, x with
        /// quality 3 against y with quality 2 returns -1, so x comes first. A null entry, or one
        /// that isn't RIDING_PART, compares equal to everything.
        /// </summary>
        private int SortByGsValue(CItemBaseInfo x, CItemBaseInfo y)
        {
            int nBig = -1;
            if (x != null && y != null && (x.GetItemType() == ItemType.RIDING_PART) && (y.GetItemType() == ItemType.RIDING_PART))
            {
                var xMountPartInfo = x as CMountPartItemInfo;
                var yMountPartInfo = y as CMountPartItemInfo;
                if (xMountPartInfo != null && yMountPartInfo != null)
                {
                    if (xMountPartInfo.nQuality > yMountPartInfo.nQuality)
                    {
                        return nBig;
                    }
                    else if (xMountPartInfo.nQuality < yMountPartInfo.nQuality)
                    {
                        return -nBig;
                    }

                    // The equipped-part check uses the stored hole id, which is the hole last
                    // chosen in the popup, not the hole whose list is being built.
                    if (m_iUiLogic.MoudlePlay.LogicMount.aMountInfo != null && m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.Part != null)
                    {
                        CMountHoleInfo aCMountHoleInfo = m_iUiLogic.MoudlePlay.LogicMount.aMountInfo.Part.GetHole(m_nHoleId);
                        if (aCMountHoleInfo != null)
                        {
                            // Two entries with the same uid skip the equipped check and go
                            // straight to the new-part and GS rules.
                            if (xMountPartInfo.strUid == yMountPartInfo.strUid)
                            {
                                return SortNewPart(xMountPartInfo, yMountPartInfo);
                            }

                            if (aCMountHoleInfo.PartItem != null)
                            {
                                if (xMountPartInfo.strUid == aCMountHoleInfo.PartItem.strUid && yMountPartInfo.strUid != aCMountHoleInfo.PartItem.strUid)
                                {
                                    return nBig;
                                }
                                else if (yMountPartInfo.strUid == aCMountHoleInfo.PartItem.strUid && xMountPartInfo.strUid != aCMountHoleInfo.PartItem.strUid)
                                {
                                    return -nBig;
                                }
                                else
                                {
                                    return SortNewPart(xMountPartInfo, yMountPartInfo);
                                }
                            }
                            else
                            {
                                return SortNewPart(xMountPartInfo, yMountPartInfo);
                            }
                        }
                        else
                        {
                            return SortNewPart(xMountPartInfo, yMountPartInfo);
                        }
                    }
                    else
                    {
                        return SortNewPart(xMountPartInfo, yMountPartInfo);
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// With no new part stored, or when neither entry is the new part, the order falls through
        /// to GS alone.
        /// </summary>
        private int SortNewPart(CMountPartItemInfo xMountPartInfo, CMountPartItemInfo yMountPartInfo)
        {
            int nBig = -1;
            if (m_aSuccessMountPartInfo != null)
            {
                if (xMountPartInfo.strUid == yMountPartInfo.strUid)
                {
                    return SortGsValue(xMountPartInfo, yMountPartInfo);
                }
                else if (xMountPartInfo.strUid == m_aSuccessMountPartInfo.strUid)
                {
                    return nBig;
                }
                else if (yMountPartInfo.strUid == m_aSuccessMountPartInfo.strUid)
                {
                    return -nBig;
                }


                return SortGsValue(xMountPartInfo, yMountPartInfo);
            }
            else
            {
                return SortGsValue(xMountPartInfo, yMountPartInfo);
            }
        }

        /// <summary>
        /// Higher GS first: GS 800 for x against 500 for y returns -1, the reverse returns 1, and
        /// equal GS returns 0.
        /// </summary>
        private int SortGsValue(CMountPartItemInfo xMountPartInfo, CMountPartItemInfo yMountPartInfo)
        {
            int nBig = -1;
            if (xMountPartInfo.GS > yMountPartInfo.GS)
            {
                return nBig;
            }
            else if (xMountPartInfo.GS < yMountPartInfo.GS)
            {
                return -nBig;
            }

            return 0;
        }

        /// <summary>
        /// Matches by strUid with a linear scan; a null list means nothing is checked.
        /// </summary>
        private bool IsExist(CMountPartItemInfo aMountInfo, List<CMountPartItemInfo> ltMountPartSelectList = null)
        {
            if (ltMountPartSelectList != null)
            {
                for (int i = 0; i < ltMountPartSelectList.Count; i++)
                {
                    if (ltMountPartSelectList[i].strUid == aMountInfo.strUid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets up a panel from m_ltMountPartList at nIndex without new or checked flags, so the
        /// list must be loaded and the index in range.
        /// </summary>
        private void OnSetupOne(UiMountCombineItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = UiLogic;
                aPanel.Init();
                aPanel.EventSelectMountPart = OnSelectMountPart;
                var temp = m_ltMountPartList[nIndex] as CMountPartItemInfo;
                if (temp != null)
                {
					aPanel.Setup(temp);
                }
            }
        }
        /// <summary>
        /// 清除列表
        /// </summary>
        public void RemoveMountList()
        {
            // Without a UiLogic nothing is cleared and the panels remain in the list.
            if (m_ltMountCombinePanel != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiMountCombineItemPanel>(ref m_ltMountCombinePanel, UiLogic);
            }
        }

        /// <summary>
        /// With nItemId 0 every panel gets SetItemGray(true) with IsMax false, which hides its gray
        /// cover. Otherwise only panels whose model id matches count as matching. For example, with
        /// nItemId 1001 and IsMax false, a panel of model 1001 is shown normally and one of model
        /// 1002 is grayed. Every panel must have been set up, since this reads its aMountPartInfo.
        /// </summary>
        public void SetCombineItemGray(int nItemId, bool IsMax = false)
        {
            if (m_ltMountCombinePanel != null)
            {
                for (int i = 0; i < m_ltMountCombinePanel.Count; i++)
                {
                    if (nItemId != 0)
                    {
                        var IsTrue = (nItemId == m_ltMountCombinePanel[i].aMountPartInfo.nModelId);
                        m_ltMountCombinePanel[i].SetItemGray(IsTrue, IsMax);
                    }
                    else
                    {
                        m_ltMountCombinePanel[i].SetItemGray(true);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards an item panel's selection to the owner; nothing happens while no handler is
        /// attached.
        /// </summary>
        public void OnSelectMountPart(UiMountCombineItemPanel panel, CMountPartItemInfo aMountPartInfo, bool IsSelect = false)
        {
            if (EventSelectMountPartItem != null)
            {
                EventSelectMountPartItem(panel, aMountPartInfo, IsSelect);
            }
        }
        /// <summary>
        /// 装备部位排序条件
        /// </summary>
        public void SetMountPartSort()
        {
            if (m_uiMountPartSortPopupList != null)
            {
                // The callback is detached while the list is rebuilt and is attached again only
                // before the initial selection.
                m_uiMountPartSortPopupList.EventCallBack = null;
                m_uiMountPartSortPopupList.Clear();
                // The option data values 1 and 2 are what OnSelectMountPartSort unboxes and stores
                // as the sort index.
                m_uiMountPartSortPopupList.AddItem(CTools.GetTextByStrID(90191336), 1);
                m_uiMountPartSortPopupList.AddItem(CTools.GetTextByStrID(90191337), 2);
                m_uiMountPartSortPopupList.EventCallBack = OnSelectMountPartSort;
                if (m_uiMountPartSortPopupList.values != null)
                {
                    if (m_uiMountPartSortPopupList.values.Count > 1)
                    {
                        m_uiMountPartSortPopupList.DirectSelect(0);
                    }
                }
            }
        }
        /// <summary>
        /// 选择条件排序
        /// </summary>
        private void OnSelectMountPartSort()
        {
            if (m_uiMountPartSortPopupList != null)
            {
                // An unboxing cast: the data must be a boxed int, or the cast throws.
                var data = (int)m_uiMountPartSortPopupList.data;
                OnClickSort(data);
            }
        }

        /// <summary>
        /// 点击排序方式
        /// </summary>
        /// <param name="nIndex"></param>
        private void OnClickSort(int nIndex)
        {
             // Ignored until a hole's list has been loaded. Here it only records the index and
             // raises the event, without rebuilding anything itself.
             if (m_ltMountPartList != null)
             {
                m_nSortIndex = nIndex;


                if (EventSelectMountSort != null)
                {
                    EventSelectMountSort();
                }
            }
        }

        /// <summary>
        /// Rebuilds the current hole's list with no new part flagged and with the parts in
        /// ltMountPartSelectList checked.
        /// </summary>
        public void RefreshSelectSort(List<CMountPartItemInfo> ltMountPartSelectList)
        {
            RemoveMountList();
            OnClickSelectPart(m_nHoleId, null, ltMountPartSelectList);
        }


        public override void Release()
        {
            // Detaching the owner's handlers keeps a released panel from calling back into them.
            EventSelectMountPartItem = null;
            EventSelectMountPart = null;
            EventSelectMountSort = null;
            m_nHoleId = 0;
            base.Release();
        }
	}
}
