/*
 * A sliding material-choice window driven by a UiItemBackpackTipsLogic, which Init takes from
 * UiLogic. When shown, InitUi branches on the logic's BackpackShowType. Add-item mode shows the
 * last-used row and the compose button, while custom-choose mode hides them and may show a notice.
 * Both modes run InitBaseUi, which places the tween, fills the left tabs and subscribes to four
 * logic events. The material cells are built from the current list info's item cache through
 * ToolsForUI.AddPanelList, and UpdateCells wires each cell's click and drag-end actions. m_bIsShow
 * records whether the window is slid open. Release resets the tween, clears the cells and
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiChooseMaterialDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// One slot of the last-used row. FreshLastUsed tints its icon and quality sprite white or
        /// black.
        /// </summary>
        [Serializable]
        public class LastUsedItem
        {
            public UISprite m_aIcon;
            public UISprite m_aQuality;
            public Transform m_trsNotEnough;
        }
        /// <summary>
        /// One left tab. InitLeftList hides its root when no list info exists at its index.
        /// </summary>
        [Serializable]
        public class LeftToggleItem
        {
            public UIToggle m_aToggle;
            public UILabel m_aName;
            //下层用来同步的
            public UILabel m_aName2;
            public Transform m_trsRoot;
        }

        /// <summary>
        /// Assigned in Init through an as-cast of UiLogic, so it is null when the logic is of
        /// another type.
        /// </summary>
        public UiItemBackpackTipsLogic m_iLogic;

        /// <summary>
        /// The tween's from position is used as the closed place and its to position as the open
        /// place.
        /// </summary>
        public TweenPosition m_aTweenPos;

        public UIButton m_aClose;
        public UIButton m_aAddLastUsed;
        public LastUsedItem[] m_arrLastUsedItem;

        public UITable m_aMaterialTabel;
        public UIScrollView m_aScrollView;
        public Transform m_trsLastUsedRoot;
        public UIButton m_aComposeBtn;

        public LeftToggleItem[] m_arrToggleList;

        [SerializeField]
        [Tooltip("提示用文本")]
        public UILabel m_aNoticeLabel;


        /// <summary>
        /// Cells created and reused by ToolsForUI.AddPanelList and emptied by ClearPanelList in
        /// Release.
        /// </summary>
        List<UiChooseMaterialItemPanel> m_ltUiChooseMaterialList;

        /// <summary>
        /// True while the window is slid open; both OnCloseWindow overloads return early when it is
        /// false.
        /// </summary>
        private bool m_bIsShow = false;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiItemBackpackTipsLogic;
        }

        public override void Release()
        {
            if (m_aTweenPos != null)
            {
                m_aTweenPos.ResetToBeginning();
                // Snaps to the closed position so the next show starts from there rather than from
                // a half-played tween.
                m_aTweenPos.transform.localPosition = m_aTweenPos.from;
                m_bIsShow = false;
            }

            // Cells are cleared and handlers removed before the base release, while m_iLogic is
            // still set.
            ToolsForUI.ClearPanelList(ref m_ltUiChooseMaterialList, m_iLogic);
            RemoveCallBack();

            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Runs after the base finishes, so every mode is rebuilt on each show.
            InitUi();
        }

        private void InitUi()
        {
            // Any other show type leaves the window as it was last set up.
            switch (m_iLogic.BackpackShowType)
            {
                case UiItemBackpackTipsLogic.E_ItemBackpackUseType.E_AddItem:
                {
                    InitAddItemUi();
                }
                    break;
                case UiItemBackpackTipsLogic.E_ItemBackpackUseType.E_CustomChooseItem:
                {
                    InitCustomChooseItem();
                }
                    break;

                default:
                    break;
            }
        }

        #region Logic

        /// <summary>
        /// 用于超链接等非使用物品
        /// </summary>
        private void InitCustomChooseItem()
        {
            if(m_trsLastUsedRoot)
            {
                m_trsLastUsedRoot.gameObject.SetActive(false);
            }

            if(m_aComposeBtn)
            {
                m_aComposeBtn.gameObject.SetActive(false);
            }

            if (m_aNoticeLabel)
            {
                // The notice is visible only when ShowNotice has text; the type check repeats the
                // case InitUi already chose.
                m_aNoticeLabel.gameObject.SetActive(m_iLogic.BackpackShowType == UiItemBackpackTipsLogic.E_ItemBackpackUseType.E_CustomChooseItem
                    && !string.IsNullOrEmpty(m_iLogic.ShowNotice));
                m_aNoticeLabel.text = m_iLogic.ShowNotice;
            }

            InitBaseUi();
            // Passing true also resets the scroll view to its start.
            FreshMaterialList(true);
        }

        /// <summary>
        /// 初始化添加装备界面
        /// </summary>
        private void InitAddItemUi()
        {
            if(m_trsLastUsedRoot)
            {
                m_trsLastUsedRoot.gameObject.SetActive(true);
            }

            if (m_aComposeBtn)
            {
                m_aComposeBtn.gameObject.SetActive(true);
                // The handler is replaced on each show, so repeated shows do not stack compose
                // clicks.
                UIEventListener.Get(m_aComposeBtn.gameObject).onClick = OnClickCombine;
            }

            // Base setup runs first so the tabs and event subscriptions exist before the last-used
            // row and the list are filled.
            InitBaseUi();

            if (m_aAddLastUsed)
			{
				AddEvent(m_aAddLastUsed.gameObject).onClick = OnAddLastUsed;
            }

            FreshLastUsed();
            FreshMaterialList(true);
        }
        private void OnClickCombine(GameObject go)
        {
            m_iLogic.OpenCombine();
        }

        private void InitBaseUi()
        {
            if (m_aClose != null)
            {
                // When CanClose is false the close button is hidden, leaving closing to the
                // logic's EventSetMaterialWindow.
                if (m_iLogic.CanClose)
                {
                    m_aClose.gameObject.SetActive(true);
                    AddEvent(m_aClose.gameObject).onClick = OnCloseWindow;
                }
                else
                {
                    m_aClose.gameObject.SetActive(false);
                }
                
            }


            // Takes the open state from the logic. The tween is disabled and snapped without
            // animation: open uses the to position, closed uses the from position.
            m_bIsShow = m_iLogic.IsOpen;
            if (m_aTweenPos != null)
            {
                m_aTweenPos.ResetToBeginning();
                m_aTweenPos.enabled = false;
                m_aTweenPos.transform.localPosition = m_bIsShow ? m_aTweenPos.to : m_aTweenPos.from;
            }

            InitLeftList();
            // Subscribes with +=, and this runs on every show, while RemoveCallBack in Release
            // removes one subscription of each.
            InitCallBack();
        }

        /// <summary>
        /// Tab i is named from BackpackListInfos[i]; tabs past the list count are hidden. For
        /// example, four tabs and two infos hide tabs 2 and 3. A null info at a valid index leaves
        /// that tab untouched.
        /// </summary>
        private void InitLeftList()
        {
            if (m_arrToggleList != null)
            {
                for (int i = 0; i < m_arrToggleList.Length; ++i)
                {
                    if (m_arrToggleList[i] != null)
                    {
                        if (m_iLogic.BackpackListInfos != null && (i < m_iLogic.BackpackListInfos.Count))
                        {
                            if (m_iLogic.BackpackListInfos[i] != null)
                            {
                                if (m_arrToggleList[i].m_trsRoot)
                                {
                                    m_arrToggleList[i].m_trsRoot.gameObject.SetActive(true);
                                }
                                if (m_arrToggleList[i].m_aName)
                                {
                                    m_arrToggleList[i].m_aName.text = m_iLogic.BackpackListInfos[i].m_strListName;
                                }
                                if (m_arrToggleList[i].m_aName2)
                                {
                                    m_arrToggleList[i].m_aName2.text = m_iLogic.BackpackListInfos[i].m_strListName;
                                }
                                if (m_arrToggleList[i].m_aToggle)
                                {
                                    UIEventListener.Get(m_arrToggleList[i].m_aToggle.gameObject).onClick = OnClickToggle;
                                }

                            }
                        }
                        else
                        {
                            if (m_arrToggleList[i].m_trsRoot)
                            {
                                m_arrToggleList[i].m_trsRoot.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the clicked tab by comparing game objects; a click that matches no tab does
        /// nothing.
        /// </summary>
        private void OnClickToggle(GameObject go)
        {
            if (m_arrToggleList != null)
            {
                for (int i = 0; i < m_arrToggleList.Length; ++i)
                {
                    if (m_arrToggleList[i] != null && m_arrToggleList[i].m_aToggle != null && m_arrToggleList[i].m_aToggle.gameObject == go)
                    {
                        SelectLeftList(i);
                        break;
                    }
                }
            }
        }

        private void SelectLeftList(int nIndex)
        {
            // The logic switches its current list first, so FreshMaterialList below reads the new
            // list's item cache.
            m_iLogic.SelectCurrListInfo(nIndex);

            if (m_arrToggleList != null)
            {
                for (int i = 0; i < m_arrToggleList.Length; ++i)
                {
                    if (m_arrToggleList[i] != null && m_arrToggleList[i].m_aToggle != null)
                    {
                        // optionCanBeNone is true only around Set, which lets a grouped toggle be
                        // switched off. It is then restored so the user cannot deselect every tab.
                        m_arrToggleList[i].m_aToggle.optionCanBeNone = true;
                        m_arrToggleList[i].m_aToggle.Set((i == nIndex));
                        m_arrToggleList[i].m_aToggle.optionCanBeNone = false;
                    }
                }
            }

            FreshMaterialList(true);
        }

        /// <summary>
        /// Slot i is filled from LtLastUsedItems[i]. Its icon and quality are white when
        /// LastUsedEnables[i] is non-null and black otherwise. For example, three slots and two
        /// items hide slot 2's icon.
        /// </summary>
        private void FreshLastUsed()
        {
            if (m_arrLastUsedItem != null && m_iLogic != null)
            {
                for (int i = 0; i < m_arrLastUsedItem.Length; ++i)
                {
                    // Only the icon's object is hidden here; the quality sprite of an empty slot
                    // is not touched.
                    if (m_iLogic.LtLastUsedItems == null || i >= m_iLogic.LtLastUsedItems.Count)
                    {
                        if (m_arrLastUsedItem[i].m_aIcon)
                        {
                            m_arrLastUsedItem[i].m_aIcon.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (m_arrLastUsedItem[i].m_aIcon)
                        {
                            m_arrLastUsedItem[i].m_aIcon.gameObject.SetActive(true);
                            SetIcon(m_arrLastUsedItem[i].m_aIcon, m_iLogic.LtLastUsedItems[i].icon);
                            if (m_arrLastUsedItem[i].m_aQuality)
                            {
                                if (m_iLogic != null && m_iLogic.LastUsedEnables != null && i < m_iLogic.LastUsedEnables.Count && m_iLogic.LastUsedEnables[i] != null)
                                {
                                    m_arrLastUsedItem[i].m_aIcon.color = Color.white;
                                    m_arrLastUsedItem[i].m_aQuality.color = Color.white;
                                }
                                else
                                {
                                    m_arrLastUsedItem[i].m_aIcon.color = Color.black;
                                    m_arrLastUsedItem[i].m_aQuality.color = Color.black;
                                }
                            }
                        }
                        // The quality frame is set even when the slot has no icon sprite.
                        SetQualityIcon(m_arrLastUsedItem[i].m_aQuality, m_iLogic.LtLastUsedItems[i].quality);
                    }
                }
            }
        }

        /// <summary>
        /// Handlers must match RemoveCallBack exactly so that Release detaches each one.
        /// </summary>
        private void InitCallBack()
        {
            m_iLogic.EventAddLastItem += OnAddLastItem;
            m_iLogic.EventItemChanged += FreshMaterialList;
            m_iLogic.EventSetMaterialWindow += SetWindow;
            m_iLogic.EventLastUsedMaterialFresh += FreshLastUsed;
        }

        private void RemoveCallBack()
        {
            m_iLogic.EventAddLastItem -= OnAddLastItem;
            m_iLogic.EventItemChanged -= FreshMaterialList;
            m_iLogic.EventSetMaterialWindow -= SetWindow;
            m_iLogic.EventLastUsedMaterialFresh -= FreshLastUsed;
        }

        /// <summary>
        /// Opening with an empty item cache opens the item tip instead of sliding the window. When
        /// the list info or its cache is null, opening does nothing.
        /// </summary>
        private void SetWindow(bool bIsOpen)
        {
            if (bIsOpen)
            {
                if (m_iLogic.CurrBackpackListInfo != null && m_iLogic.CurrBackpackListInfo.m_ltItemCacheInfo != null)
                {
                    if (m_iLogic.CurrBackpackListInfo.m_ltItemCacheInfo.Count == 0)
                    {
                        m_iLogic.OpenItemTip();
                    }
                    else
                    {
                        OpenWindow();
                    }
                }
            }
            else
            {
                OnCloseWindow();
            }
        }

        /// <summary>
        /// Parameterless overload for EventItemChanged; it rebuilds the cells but keeps the scroll
        /// position.
        /// </summary>
        private void FreshMaterialList()
        {
            FreshMaterialList(false);
        }

        private void FreshMaterialList(bool bReposition)
        {
            if (m_aMaterialTabel && m_iLogic != null && m_iLogic.CurrBackpackListInfo != null && m_iLogic.CurrBackpackListInfo.m_ltItemCacheInfo != null)
            {
                // The cell count equals the cache count, and cells come from the fixed prefab path
                // under the table. UpdateCells fills each cell by index.
                ToolsForUI.AddPanelList(ref m_ltUiChooseMaterialList, m_iLogic, m_iLogic.CurrBackpackListInfo.m_ltItemCacheInfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelected_EquipItemModel.prefab", m_aMaterialTabel.transform, UpdateCells);
                m_aMaterialTabel.Reposition();
            }

            if(m_aScrollView && bReposition)
            {
                // Only a full refresh (true) resets the scroll; event-driven refreshes leave it
                // where the user left it.
                m_aScrollView.ResetPosition();
            }
        }

        private void OnAddLastItem(List<CItemBaseInfo> lastItem)
        {
            FreshLastUsed();
        }

        private void UpdateCells(UiChooseMaterialItemPanel aPanel, int nIndex)
        {
            if (m_iLogic == null)
            {
                return;
            }

            // Clicking a cell shows the item's detail with an add button.
            Action<UiItemBackpackTipsLogic.ItemCacheInfo> aOnClick = (aItemCache) =>
            {
                m_iLogic.ShowItemDetailAndAddBtn(aItemCache.m_aItemBase);
            };

            // Drag-end behaviour depends on eCommonTipsType. Normal sets the use item and
            // MaterialAndRecommend adds one. MountPutOn and AntiqueCollect send a message and
            // close the window. Other types do nothing. The as-casts pass null when the item is of
            // another type.
            Action<UiItemBackpackTipsLogic.ItemCacheInfo> aOnDragEnd = (aItemCache) =>
            {
                switch (m_iLogic.eCommonTipsType)
                {
                    case E_CommonTipsType.Normal:
                        {
                            m_iLogic.SetUseItem(aItemCache.m_aItemBase);
                        }
                        break;
                    case E_CommonTipsType.MountPutOn:
                        {
                            m_iLogic.SendMountPutOnToServer(aItemCache.m_aItemBase as CMountPartItemInfo);
                            OnCloseWindow();
                        }
                        break;
                    case E_CommonTipsType.MaterialAndRecommend:
                        {
                            m_iLogic.AddUseItem(aItemCache.m_aItemBase, 1);
                        }
                        break;
                    case E_CommonTipsType.AntiqueCollect:
                        {
                            m_iLogic.SendAntiqueCollectMsg(aItemCache.m_aItemBase as CAntiqueItemInfo);
                            OnCloseWindow();
                        }
                        break;
                    default:
                        break;  
                }
            };

            // nIndex comes from AddPanelList and stays below the cache count used to size the
            // list.
            aPanel.SetData(m_iLogic.CurrBackpackListInfo.m_ltItemCacheInfo[nIndex], aOnDragEnd, aOnClick);
            // The cell is grayed when the current list info reports that the item cannot be used.
            aPanel.SetGray(!m_iLogic.CurrBackpackListInfo.ItemCanUse(m_iLogic.CurrBackpackListInfo.m_ltItemCacheInfo[nIndex]));
        }

        #endregion

        #region Buttons

        private void OnAddLastUsed(GameObject go)
        {
            m_iLogic.AddLastUsedItem();
        }

        /// <summary>
        /// Closing driven by the logic's event: clears the flag, plays the tween back and reports
        /// the closed state to the logic.
        /// </summary>
        private void OnCloseWindow()
        {
            if (!m_bIsShow)
            {
                return;
            }

            m_bIsShow = false;

            if (m_aTweenPos)
            {
                m_aTweenPos.PlayReverse();
            }

            m_iLogic.StateChange(false);
        }

        /// <summary>
        /// The close-button path does not change the flag or tween here; it hands closing to the
        /// logic through SetWindow(false, false).
        /// </summary>
        private void OnCloseWindow(GameObject go)
        {
            if (!m_bIsShow)
            {
                return;
            }

            m_iLogic.SetWindow(false, false);
        }

        /// <summary>
        /// Unlike the close paths, this has no guard, so it replays the forward tween even when
        /// already open.
        /// </summary>
        private void OpenWindow()
        {
            m_bIsShow = true;

            if (m_aTweenPos)
            {
                m_aTweenPos.PlayForward();
            }

            m_iLogic.StateChange(true);

        }

        #endregion
        
    }
}
