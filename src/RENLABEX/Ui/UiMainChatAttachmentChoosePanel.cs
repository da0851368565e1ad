/*
 * Drives a slide-in chooser in the chat window that offers faces, equipment, ordinary items and
 * message history as attachments. Init resets the tween, sets panel depths, wires the tab toggles
 * and close button, hides the equipment and item tabs when the logic is a UiHornChatLogic, and
 * opens on the Face tab. Each tab change goes through ChooseType, which syncs the toggles and
 * roots and rebuilds only the chosen tab's list through ToolsForUI.AddPanelList. The list fills
 * each row by calling one of the Update* callbacks with that row's index. SetAttachmentState then
 * shows the empty-state text, and Release resets the tween and clears all four lists.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiMainChatAttachmentChoosePanel : BomberUiPanel
    {
        /// <summary>
        /// One entry per tab; the serialized m_eType of each entry links the toggle, its content
        /// root, table and scroll view to an attachment category.
        /// </summary>
        [SerializeField, Tooltip("Toggle列表")]
        private AttachToggleItem[] m_arrToggleList;
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;
        [SerializeField, Tooltip("打开关闭动画")]
        private TweenPosition m_tweenPosition;
        [SerializeField, Tooltip("Toggle标签Table")]
        private UITable m_aToggleFlagTable;
        [SerializeField, Tooltip("标签没有物品时显示文字Root")]
        public GameObject m_aEmptyObj;
        [SerializeField, Tooltip("没有物品时显示文字")]
        public UILabel m_aEmptyLabel;
        public string strChatFacePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelectedWindow_faceSelectedModel.prefab";

        /// <summary>
        /// Passed to every ToolsForUI list call and cleared in Release; UpdateHistoryList only
        /// fills it when it is still null.
        /// </summary>
        private BomberUiLogicBase m_iLogic;
        /// <summary>
        /// Last tab passed to ChooseType, so UpdateList can rebuild the same tab.
        /// </summary>
        private E_AttachementType m_eCurrType;
        private List<UiMainChatFaceOrHistoryPanel> m_ltFaceList;
        private List<UiMainChatFaceOrHistoryPanel> m_ltHistoryList;
        private List<UiChooseMaterialItemPanel> m_ltEquipList;
        private List<UiChooseMaterialItemPanel> m_ltItemList;

        /// <summary>
        /// Equipment array captured when the Equip tab is built; UpdateEquipPanel reads row data
        /// and checks bounds against this copy.
        /// </summary>
        private CItemBaseCell[] m_ltEquipCellList;
        /// <summary>
        /// Tracks the tween's open or closed state. It only becomes true when a tween exists, so
        /// without a tween CloseMe never acts.
        /// </summary>
        private bool m_bIsOpen;

        /// <summary>
        /// The content panel is placed one above nDepth and each tab's scroll-view panel two above
        /// it, so the scrolling lists draw over the panel's own widgets. The toggle events are
        /// wired before the horn/main visibility pass, and the table is repositioned after that
        /// pass because hiding toggles changes its layout. Face is always the first tab shown.
        /// </summary>
        public void Init(BomberUiLogicBase iLogic, int nDepth)
        {
            base.Init();
            this.m_bIsOpen = false;
            // Puts the panel at the tween's start position with the tween stopped, so the first
            // OpenMe plays forward from the closed pose.
            if (this.m_tweenPosition)
            {
                this.m_tweenPosition.ResetToBeginning();
                this.m_tweenPosition.transform.localPosition = this.m_tweenPosition.from;
                this.m_tweenPosition.enabled = false;
            }
            this.m_iLogic = iLogic;
            UIPanel component = base.gameObject.GetComponent<UIPanel>();
            if (component)
            {
                component.depth = nDepth + 1;
            }
            if (this.m_arrToggleList != null)
            {
                for (int i = 0; i < this.m_arrToggleList.Length; i++)
                {
                    if (((this.m_arrToggleList[i] != null) && (this.m_arrToggleList[i].m_aScrollView != null)) && (this.m_arrToggleList[i].m_aScrollView.panel != null))
                    {
                        this.m_arrToggleList[i].m_aScrollView.panel.depth = nDepth + 2;
                    }
                }
            }
            this.InitEvent();
            if (iLogic is UiHornChatLogic)
            {
                this.InitHornChatLogic();
            }
            else
            {
                this.InitChatMainLogic();
            }
            if (this.m_aToggleFlagTable != null)
            {
                this.m_aToggleFlagTable.Reposition();
            }
            this.ChooseType(E_AttachementType.Face);
        }

        /// <summary>
        /// Rebuilds the current tab's list from the live data sources, for example after items or
        /// history change.
        /// </summary>
        public void UpdateList()
        {
            ChooseType(m_eCurrType);
        }

        /// <summary>
        /// Replaces any earlier onClick on each toggle and on the close button rather than adding
        /// to it, so calling Init again does not stack handlers.
        /// </summary>
        private void InitEvent()
        {
            if (this.m_arrToggleList != null)
            {
                for (int i = 0; i < this.m_arrToggleList.Length; i++)
                {
                    if ((this.m_arrToggleList[i] != null) && this.m_arrToggleList[i].m_aChoose)
                    {
                        UIEventListener.Get(this.m_arrToggleList[i].m_aChoose.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnChoose);
                    }
                }
            }
            if (this.m_objCloseBtn != null)
            {
                UIEventListener.Get(this.m_objCloseBtn).onClick = new UIEventListener.VoidDelegate(this.CloseMe);
            }
        }

        /// <summary>
        /// The GameObject parameter only exists to match UIEventListener.VoidDelegate for the close
        /// button. Closing plays the open tween in reverse, and it does nothing unless the panel is
        /// marked open.
        /// </summary>
        public void CloseMe(GameObject go = null)
        {
            if (m_bIsOpen)
            {
                if (this.m_tweenPosition != null)
                {
                    this.m_tweenPosition.enabled = true;
                    this.m_tweenPosition.PlayReverse();
                    m_bIsOpen = false;
                }
            }
        }

        /// <summary>
        /// Repeated calls while open return early. The toggle table is repositioned on every real
        /// open so tab labels lay out correctly after being shown.
        /// </summary>
        public void OpenMe()
        {
            if (m_bIsOpen)
            {
                return;
            }
            if (this.m_tweenPosition)
            {
                this.m_tweenPosition.enabled = true;
                this.m_tweenPosition.PlayForward();
                m_bIsOpen = true;
            }
            if (this.m_aToggleFlagTable != null)
            {
                this.m_aToggleFlagTable.Reposition();
            }
        }

        /// <summary>
        /// Flips between open and closed. Passing bClose as true forces a close even when the panel
        /// is already closed, which CloseMe then ignores.
        /// </summary>
        public void AutoOpenClose(bool bClose = false)
        {
            if (m_bIsOpen || bClose)
            {
                CloseMe();
            }
            else
            {
                OpenMe();
            }
        }

        /// <summary>
        /// Finds the toggle whose own GameObject was clicked and switches to its type. The first
        /// match wins.
        /// </summary>
        private void OnChoose(GameObject go)
        {
            if (this.m_arrToggleList != null)
            {
                for (int i = 0; i < this.m_arrToggleList.Length; i++)
                {
                    if ((this.m_arrToggleList[i] != null) && (this.m_arrToggleList[i].m_aChoose.gameObject == go))
                    {
                        this.ChooseType(this.m_arrToggleList[i].m_eType);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the panel to its closed start position before releasing the pooled row panels of
        /// all four lists through the logic that created them. The logic reference is dropped
        /// before base.Release.
        /// </summary>
        public override void Release()
        {
            if (this.m_tweenPosition)
            {
                this.m_tweenPosition.ResetToBeginning();
                this.m_tweenPosition.transform.localPosition = this.m_tweenPosition.from;
                this.m_tweenPosition.enabled = false;
            }
            ToolsForUI.ClearPanelList<UiMainChatFaceOrHistoryPanel>(ref this.m_ltFaceList, this.m_iLogic);
            ToolsForUI.ClearPanelList<UiChooseMaterialItemPanel>(ref this.m_ltEquipList, this.m_iLogic);
            ToolsForUI.ClearPanelList<UiChooseMaterialItemPanel>(ref this.m_ltItemList, this.m_iLogic);
            ToolsForUI.ClearPanelList<UiMainChatFaceOrHistoryPanel>(ref this.m_ltHistoryList, this.m_iLogic);
            this.m_iLogic = null;
            base.Release();
        }

        /// <summary>
        /// Stores the type first, then walks every toggle. The loop ends with currItem set to the
        /// last entry whose type matches, and only that entry's root stays active. If no entry
        /// matches or it has no table, the toggles and roots are still updated but no list is built
        /// and the empty state is left as it was.
        /// </summary>
        private void ChooseType(E_AttachementType eAttachementType)
        {
            this.m_eCurrType = eAttachementType;
            AttachToggleItem currItem = null;
            if (this.m_arrToggleList != null)
            {
                for (int j = 0; j < this.m_arrToggleList.Length; j++)
                {
                    if (this.m_arrToggleList[j] != null)
                    {
                        if (this.m_arrToggleList[j].m_eType == eAttachementType)
                        {
                            currItem = this.m_arrToggleList[j];
                        }
                        if (this.m_arrToggleList[j].m_aChoose)
                        {
                            // optionCanBeNone is lifted for a moment so a toggle in a group can be
                            // switched off without being blocked. It is then put back so the user
                            // cannot clear the group by clicking.
                            this.m_arrToggleList[j].m_aChoose.optionCanBeNone = true;
                            this.m_arrToggleList[j].m_aChoose.value = this.m_arrToggleList[j].m_eType == eAttachementType;
                            this.m_arrToggleList[j].m_aChoose.optionCanBeNone = false;
                        }
                        if (this.m_arrToggleList[j].m_trsRoot)
                        {
                            this.m_arrToggleList[j].m_trsRoot.gameObject.SetActive(this.m_arrToggleList[j].m_eType == eAttachementType);
                        }
                    }
                }
            }
            if ((currItem != null) && currItem.m_aTable)
            {
                // Each case sizes its list to the source count and passes the prefab, the tab's
                // table as parent and the callback that fills a row by index. When the source is
                // empty or missing, AddPanelList is not called for that tab.
                switch (eAttachementType)
                {
                    case E_AttachementType.Face:
                        {
                            if (GameConfigData.Get().arrFaces.Length > 0)
                            {
                                ToolsForUI.AddPanelList<UiMainChatFaceOrHistoryPanel>(ref this.m_ltFaceList, this.m_iLogic, GameConfigData.Get().arrFaces.Length, strChatFacePath, currItem.m_aTable.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiMainChatFaceOrHistoryPanel>(this.UpdateChooseFace));
                            }
                            break;
                        }
                    case E_AttachementType.Equip:
                        {
                            if ((CGameMaster.Instance.MoudlePlay.ItemLogic != null) && (CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip() != null) && (CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip().Length > 0))
                            {
                                // The same array is then counted for the list size, so the row
                                // count and m_ltEquipCellList match when the list is built.
                                m_ltEquipCellList = CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip();

                                ToolsForUI.AddPanelList<UiChooseMaterialItemPanel>(ref this.m_ltEquipList, this.m_iLogic, CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip().Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelected_EquipItemModel.prefab", currItem.m_aTable.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiChooseMaterialItemPanel>(this.UpdateEquipPanel));
                            }
                            break;
                        }
                    case E_AttachementType.Item:
                        {
                            if ((CGameMaster.Instance.MoudlePlay.ItemLogic != null) && (CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem() != null) && (CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem().Count > 0))
                            {
                                ToolsForUI.AddPanelList<UiChooseMaterialItemPanel>(ref this.m_ltItemList, this.m_iLogic, CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem().Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelected_EquipItemModel.prefab", currItem.m_aTable.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiChooseMaterialItemPanel>(this.UpdateItemPanel));
                            }
                            break;
                        }
                    case E_AttachementType.History:
                        {
                            if ((CGameMaster.Instance.MoudlePlay.SocialLogic != null) && (CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList != null))
                            {
                                if (CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList.Count > 0)
                                {
                                    ToolsForUI.AddPanelList<UiMainChatFaceOrHistoryPanel>(ref this.m_ltHistoryList, this.m_iLogic, CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatSelectedWindow/BigChatSelectedWindow_passedModel.prefab", currItem.m_aTable.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiMainChatFaceOrHistoryPanel>(this.UpdateHistoryPanel));
                                }
                            }
                            break;
                        }
                }
                // Updates the empty-state text before the table is repositioned and the scroll
                // view is reset to its start, so the new list shows from its first row.
                SetAttachmentState(eAttachementType);
                currItem.m_aTable.Reposition();
                currItem.m_aScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Hides the empty-state root first, so a missing data source leaves it hidden. It is then
        /// shown only when the source exists and has zero entries.
        /// </summary>
        private void SetAttachmentState(E_AttachementType _type)
        {
            CommonDesigner.SetObjectVisable(m_aEmptyObj, false);
            switch (_type)
            {
                // The Face case only toggles visibility and leaves m_aEmptyLabel with whatever
                // text an earlier tab set.
                case E_AttachementType.Face:
                    {
                        if (GameConfigData.Get().arrFaces != null)
                        {
                            CommonDesigner.SetObjectVisable(m_aEmptyObj, GameConfigData.Get().arrFaces.Length == 0);
                        }
                        break;
                    }
                case E_AttachementType.Equip:
                    {
                        if (CGameMaster.Instance.MoudlePlay.ItemLogic != null && CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip() != null)
                        {
                            CommonDesigner.SetObjectVisable(this.m_aEmptyObj, CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip().Length == 0);
                            if(m_aEmptyLabel!=null)
                            m_aEmptyLabel.text = CTools.GetTextByStrID(90097202);
                        }
                            


                        break;
                    }
                case E_AttachementType.Item:
                    {
                        if (CGameMaster.Instance.MoudlePlay.ItemLogic != null && CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem() != null)
                        {
                            CommonDesigner.SetObjectVisable(this.m_aEmptyObj, CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem().Count == 0);
                            if(m_aEmptyLabel!=null)
                            m_aEmptyLabel.text = CTools.GetTextByStrID(90097201);
                        }
                            
                        break;
                    }
                case E_AttachementType.History:
                    {
                        if (CGameMaster.Instance.MoudlePlay.SocialLogic != null && CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList !=null)
                        {
                            CommonDesigner.SetObjectVisable(this.m_aEmptyObj, CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList.Count == 0);
                            if (m_aEmptyLabel != null)
                                m_aEmptyLabel.text = CTools.GetTextByStrID(90097200);
                        }
                            
                        break;
                    }
                default:
                    {
                        CommonDesigner.SetObjectVisable(m_aEmptyObj, false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Inspector-editable description of one tab: its category, the root shown while it is
        /// active, the clicked toggle, and the table and scroll view holding its rows.
        /// </summary>
        [Serializable]
        public class AttachToggleItem
        {
            public E_AttachementType m_eType;
            public Transform m_trsRoot;
            public UIToggle m_aChoose;
            public UITable m_aTable;
            public UIScrollView m_aScrollView;
        }

        /// <summary>
        /// None has no matching case in ChooseType or SetAttachmentState; SetAttachmentState's
        /// default branch just hides the empty-state root.
        /// </summary>
        public enum E_AttachementType
        {
            None = 0,
            Face = 1,
            Equip = 2,
            Item = 3,
            History = 4,
        }

        /// <summary>
        /// Rows run in reverse over HistoryList: with 5 entries, row 0 shows entry 4 and row 4
        /// shows entry 0. The click handler reads Count again when it runs, so the index given to
        /// ChooseHistory follows the list size at click time.
        /// </summary>
        private void UpdateHistoryPanel(UiMainChatFaceOrHistoryPanel aPanel, int nIndex)
        {
            if ((CGameMaster.Instance.MoudlePlay.SocialLogic != null) && (CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList != null))
            {
                Action<global::RENLABEX.Game.CLogicSocial.CChatMsgInfo> dealFunc = (a) =>
                {
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic != null)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.ChatMain.ChooseHistory(CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList.Count - 1 - nIndex);
                    }
                };
                aPanel.SetContent(CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList[CGameMaster.Instance.MoudlePlay.SocialLogic.HistoryList.Count - 1 - nIndex], dealFunc);
            }
        }

        /// <summary>
        /// The index is checked against the live normal-item list before building the row. If the
        /// check fails, the row panel is left without new data.
        /// </summary>
        private void UpdateItemPanel(UiChooseMaterialItemPanel aPanel, int nIndex)
        {
            if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem() != null && nIndex < CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem().Count && CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem()[nIndex] != null)
            {
                Action<global::RENLABEX.Game.CItemBaseInfo> dealFunc = delegate(global::RENLABEX.Game.CItemBaseInfo aItem)
                {
                    // Selecting the row attaches the item to the chat through SocialLogic as a
                    // CNormalItemInfo.
                    CGameMaster.Instance.MoudlePlay.SocialLogic.AddItem(aItem as CNormalItemInfo);
                };
                Action<global::RENLABEX.Game.CItemBaseInfo> lookFunc = delegate(global::RENLABEX.Game.CItemBaseInfo aItem)
                {
                    // A new compare view is created for each look request and opened on the
                    // clicked item.
                    UiItemCompareDiffBackgroundLogic compareLogic = new UiItemCompareDiffBackgroundLogic(CGameMaster.Instance.MoudlePlay);
                    compareLogic.OpenWithItemInfo(aItem, true, true, false, false, true, true, false);
                };
                // The row gets the item's Meta, so both callbacks receive that info object, not
                // the list entry itself.
                aPanel.SetData(CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllNormalItem()[nIndex].Meta, dealFunc, lookFunc);
            }
        }

        /// <summary>
        /// Bounds are checked against the cached m_ltEquipCellList, while the null check and the
        /// row data use that snapshot and the live GetAllEquip array by the same index.
        /// </summary>
        private void UpdateEquipPanel(UiChooseMaterialItemPanel aPanel, int nIndex)
        {
           
            if (nIndex < this.m_ltEquipCellList.Length && CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip()[nIndex] != null)
            {
                Action<global::RENLABEX.Game.CItemBaseInfo> dealFunc = delegate(global::RENLABEX.Game.CItemBaseInfo aItem)
                {
                    // Selecting the row attaches the equipment to the chat through SocialLogic as
                    // a CEquipItemInfo.
                    CGameMaster.Instance.MoudlePlay.SocialLogic.AddEquip(aItem as CEquipItemInfo);
                };
                Action<global::RENLABEX.Game.CItemBaseInfo> lookFunc = delegate(global::RENLABEX.Game.CItemBaseInfo aItem)
                {
                    UiItemCompareDiffBackgroundLogic compareLogic = new UiItemCompareDiffBackgroundLogic(CGameMaster.Instance.MoudlePlay);
                    compareLogic.OpenWithItemInfo(aItem, true, true, false, false, true, true, false);
                };
                aPanel.SetData(this.m_ltEquipCellList[nIndex].Meta, dealFunc, lookFunc);
            }
        }

        /// <summary>
        /// The row shows the config face entry at nIndex. Its click handler ignores the string it
        /// receives and sends the row index to AddFace, so row order must match arrFaces order.
        /// </summary>
        private void UpdateChooseFace(UiMainChatFaceOrHistoryPanel aPanel, int nIndex)
        {
            if ((CGameMaster.Instance.MoudlePlay.SocialLogic.ChatMain != null) && aPanel)
            {
                Action<string> dealFunc = delegate(string a)
                {
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic != null)
                    {
                        CGameMaster.Instance.MoudlePlay.SocialLogic.AddFace(nIndex);
                    }
                };
                aPanel.SetContent(GameConfigData.Get().arrFaces[nIndex], dealFunc);
            }
        }

        /// <summary>
        /// Lets a caller push a history change. The panel takes the given logic only if it has
        /// none, and rebuilds only while the History tab is showing; otherwise the new history
        /// appears the next time that tab is chosen.
        /// </summary>
        public void UpdateHistoryList(BomberUiLogicBase iLogic)
        {
            if (m_iLogic == null)
            {
                m_iLogic = iLogic;
            }
            if (m_eCurrType == E_AttachementType.History)
            {
                UpdateList();
            }
        }

        /// <summary>
        /// Horn chat offers only faces and history, so the Equip and Item toggles are hidden. Their
        /// roots are not touched here because ChooseType manages them.
        /// </summary>
        public void InitHornChatLogic()
        {
            for (var i = 0; i < m_arrToggleList.Length; i++)
            {
                if (m_arrToggleList[i] != null)
                {
                    if (m_arrToggleList[i].m_eType == E_AttachementType.Equip
                        || m_arrToggleList[i].m_eType == E_AttachementType.Item)
                    {
                        ToolsForUI.FastSetActive(m_arrToggleList[i].m_aChoose, false);
                    }
                }
            }
        }

        /// <summary>
        /// Shows every tab toggle, undoing any earlier horn-chat hiding when the panel is reused
        /// for main chat.
        /// </summary>
        public void InitChatMainLogic()
        {
            for (var i = 0; i < m_arrToggleList.Length; i++)
            {
                if (m_arrToggleList[i] != null)
                {
                    ToolsForUI.FastSetActive(m_arrToggleList[i].m_aChoose, true);
                }
            }
        }
    }
}
