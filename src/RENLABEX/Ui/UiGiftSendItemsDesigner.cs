/*
 * Drives a gift-sending window. Init binds the buttons and the bag and member events to the logic
 * object, builds pooled tables for member rows and gift cells, and picks the starting member and
 * item from the logic's start ids. ShowFinished then draws the toggles, members and items. Later
 * clicks on a member, an item or one of three page toggles update the shared selection state
 * (curSelectedMember, curSelectedItem, toggleType) and redraw through RefreshItems. Each page's
 * list is filtered by the selected member's sex and career, so the member must be settled before
 * an item is picked.
 */
using LiteCommon;
using RENLABEX;
using RENLABEX.Ui;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using System;
using LiteExtra;
using System.Linq;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiftSendItemsDesigner : NGUIDesignerBase
    {
        [Header("参数配置")]
        [SerializeField, Tooltip("每行的物品数量")]
        int defaultColumnNum = 7;

        [SerializeField, Tooltip("初始显示行数")]
        int defaultRowNum = 3;

        [Header("Ui挂点")]
        [SerializeField, Tooltip("人员Table挂点")]
        UITable memberTable;

        [SerializeField, Tooltip("人员ScrollView挂点")]
        UIScrollView memberScrollView;

        [SerializeField, Tooltip("专用道具Toggle")]
        UIToggle specialItemToggle;

        [SerializeField, Tooltip("通用道具Toggle")]
        UIToggle normalItemToggle;

        [SerializeField, Tooltip("材料道具Toggle")]
        UIToggle stuffItemToggle;

        [Header("专用道具面板")]
        [SerializeField, Tooltip("专用道具Table挂点")]
        UITable specialItemTable;

        [SerializeField, Tooltip("专用道具滚动区")]
        UIScrollView specialItemScrollView;

        [SerializeField, Tooltip("专用道具底部操作面板")]
        UiGiftSendItemSetPanel specialItemSetPanel;

        [Header("通用道具面板")]
        [SerializeField, Tooltip("通用物品Table挂点")]
        UITable normalItemTable;

        [SerializeField, Tooltip("通用物品滚动区")]
        UIScrollView normalItemScrollView;

        [SerializeField, Tooltip("通用物品底部操作面板")]
        UiGiftSendItemSetPanel normalItemSetPanel;

        [SerializeField, Header("留言板")]
        UIInput messageInput;

        [Header("事件挂点")]
        [SerializeField, Tooltip("赠送特殊物品按钮")]
        GameObject buySpecialBtn;

        [SerializeField, Tooltip("赠送普通物品按钮")]
        GameObject buyNormalBtn;

        [SerializeField, Tooltip("最大数量按钮")]
        GameObject targetItemMaxBtn;

        [SerializeField, Tooltip("商城按钮")]
        GameObject shopBtn;

        [SerializeField, Tooltip("商城按钮2")]
        GameObject shopBtn2;

        [SerializeField, Tooltip("关闭按钮")]
        GameObject closeBtn;

        E_GiftMemberType eOpenTeamType;
        /// <summary>
        /// Pooled member rows; this stays null when memberTable is not assigned, and every refresh
        /// checks for that.
        /// </summary>
        DynamicTable<UiGiftSendMemberPanel> memberItems = null;
        /// <summary>
        /// Pooled gift cells shared by all three pages; this stays null when normalItemTable is not
        /// assigned.
        /// </summary>
        DynamicTable<UiGiftSendItemPanel> giftItems = null;

        private UiGiftSendItemsLogic m_logic;
        /// <summary>
        /// Current recipient; FilterItems passes nothing while it is null, so an empty member list
        /// also leaves every page empty.
        /// </summary>
        private GiftSendMember curSelectedMember;
        /// <summary>
        /// Current gift, compared by reference with the page entries to mark the highlighted cell;
        /// it is cleared whenever the page or the member changes so that RefreshItems picks a new
        /// default.
        /// </summary>
        private GiftSendItemInfo curSelectedItem;
        /// <summary>
        /// Active page; it decides which of GiftPage1, GiftPage2 and GiftPage3 is shown and which
        /// toggle is on.
        /// </summary>
        private E_Toggle toggleType;
        private bool IsTheFirstTime = true;//判断是不是第一次打开

        public override void Init()
        {
            m_logic = UiLogic as UiGiftSendItemsLogic;
            // Both subscriptions are removed in Release; keep the two lists in step or the
            // handlers outlive the window.
            m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_logic.OnUpdateGlamourOrFriendly += RefreshMembers;

            closeBtn.AddClickEvent(OnClickClose);
            shopBtn.AddClickEvent(OnClickShop);
            shopBtn2.AddClickEvent(OnClickShop);
            // Each toggle has its own handler, which changes toggleType only when a different page
            // is chosen.
            specialItemToggle.AddClickEvent(OnClickPage1);
            normalItemToggle.AddClickEvent(OnClickPage2);
            stuffItemToggle.AddClickEvent(OnClickPage3);
            buyNormalBtn.AddClickEvent(OnClickGift);
            // Both send buttons share OnClickGift, which reads the page from toggleType rather
            // than from the button pressed.
            buySpecialBtn.AddClickEvent(OnClickGift);

            //生成结盟成员列表
            if (memberTable != null)
            {
                // Each pooled member row gets the logic, a selection callback and its own Init
                // call when it is created.
                memberItems = new DynamicTable<UiGiftSendMemberPanel>
                    (UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_GiftSendWindow/GiftSendWindow_PlayerModel.prefab",
                    memberTable.transform, (o) =>
                    {
                        o.UiLogic = UiLogic;
                        o.EventSelect += OnSelectMember;
                        o.Init();
                    });
            }

            //生成赠送列表
            if (normalItemTable != null)
            {
                // The cells hang under normalItemTable and serve every page; RefreshItems swaps
                // their content when the page changes.
                giftItems = new DynamicTable<UiGiftSendItemPanel>
                    (UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_GiftSendWindow/GiftSendWindow_ItemModel.prefab",
                    normalItemTable.transform, (o) =>
                    {
                        o.UiLogic = UiLogic;
                        o.EventSelect += OnSelectItem;
                        o.Init();
                    });
            }

            curSelectedMember = null;
            // A non-zero StartRoleId preselects the member with that RoleId; an id not found in
            // Members falls through to the fallback below.
            if (m_logic.StartRoleId != 0)
            {
                //检查起始id
                for (int i = 0; i < m_logic.Members.Count; i++)
                {
                    if (m_logic.Members[i].RoleId == m_logic.StartRoleId)
                    {
                        curSelectedMember = m_logic.Members[i];
                        break;
                    }
                }
            }

            // With no match or no start id the first member is used; with an empty Members list
            // curSelectedMember stays null.
            if (curSelectedMember == null && m_logic.Members.Count > 0)
            {
                curSelectedMember = m_logic.Members[0];
            }

            // Surface is the default page, and CheckStartItemId may switch it. Example: a start
            // item found only in the filtered GiftPage2 sets toggleType to Gift and selects that
            // entry.
            toggleType = E_Toggle.Surface;
            curSelectedItem = null;
            // This must run after the member is chosen, because the search uses the
            // member-filtered lists.
            CheckStartItemId(m_logic.StartItemId, ref curSelectedItem, ref toggleType);
            if (curSelectedItem == null)
            {
                // Otherwise the first filtered entry of the current page, if there is one, becomes
                // the selection.
                SetDefaultSelectItem();
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            // The order is toggles, then members, then items, and each scroll view is reset only
            // after its table has been repositioned.
            RefreshToggle();
            RefreshMembers();
            if (memberScrollView != null)
            {
                memberScrollView.ResetPosition();
            }
            RefreshItems();
            if (normalItemScrollView != null)
            {
                normalItemScrollView.ResetPosition();
            }
            if (messageInput != null)
            {
                // The message box is cleared each time the window finishes showing.
                messageInput.value = string.Empty;
            }
            
            base.ShowFinished();
        }

        void OnClickGift(GameObject go)
        {
            // Sending needs both a member and an item; otherwise it logs an error and sends
            // nothing.
            if (curSelectedMember == null || curSelectedItem == null)
            {
                BLog.E("OnClickGift curSelectedMember == null || curSelectedItem == null!!");
                return;
            }
            string contents = messageInput != null ? messageInput.value : string.Empty;
            // An empty message is replaced by a localized default text.
            if (string.IsNullOrEmpty(contents))
            {
                contents = CTools.GetTextByStrID(90161600);
            }
            // The quantity always comes from normalItemSetPanel, and the last argument is false
            // only on the Stuff page.
            m_logic.SendGift(curSelectedMember.RoleId, curSelectedMember.RoleName,
                curSelectedItem.ItemId, normalItemSetPanel.CurNum, contents, toggleType!= E_Toggle.Stuff);
        }

        void OnClickShop(GameObject go)
        {
            // Both shop buttons open the store on the material group.
            m_logic.MoudlePlay.OpenFunction(E_UIForType.eUIForType_Store, (int)EShopGroup.Material);
        }


        private void OnClickPage1(GameObject go)
        {
            // Clicking the page that is already active does nothing, so the selection and the
            // scroll position are kept.
            if (toggleType != E_Toggle.Surface)
            {
                toggleType = E_Toggle.Surface;
                RefreshToggle();
                // Clearing the selection before RefreshItems makes it select the first filtered
                // entry of the new page.
                curSelectedItem = null;
                RefreshItems();
                if (normalItemScrollView != null)
                {
                    normalItemScrollView.ResetPosition();
                }
            }
        }

        private void OnClickPage2(GameObject go)
        {
            if (toggleType != E_Toggle.Gift)
            {
                toggleType = E_Toggle.Gift;
                RefreshToggle();
                curSelectedItem = null;
                RefreshItems();
                if (normalItemScrollView != null)
                {
                    normalItemScrollView.ResetPosition();
                }
            }
        }

        private void OnClickPage3(GameObject go)
        {
            if (toggleType != E_Toggle.Stuff)
            {
                toggleType = E_Toggle.Stuff;
                RefreshToggle();
                curSelectedItem = null;
                RefreshItems();
                if (normalItemScrollView != null)
                {
                    normalItemScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Selects the first entry of the active page after member filtering; when that filtered
        /// page is empty, curSelectedItem is left as it was.
        /// </summary>
        void SetDefaultSelectItem()
        {
            switch (toggleType)
            {
                case E_Toggle.Surface:
                    List<GiftSendItemInfo> listToFilterPage1 = null;
                    listToFilterPage1 = FilterItems(m_logic.GiftPage1);
                    if (listToFilterPage1.Count > 0)
                    {
                        curSelectedItem = listToFilterPage1[0];
                    }
                    break;
                case E_Toggle.Gift:
                    List<GiftSendItemInfo> listToFilterPage2 = null;
                    listToFilterPage2 = FilterItems(m_logic.GiftPage2);
                    if (listToFilterPage2.Count > 0)
                    {
                        curSelectedItem = listToFilterPage2[0];
                    }
                    break;
                case E_Toggle.Stuff:
                    List<GiftSendItemInfo> listToFilterPage3 = null;
                    listToFilterPage3 = FilterItems(m_logic.GiftPage3);
                    if (listToFilterPage3.Count > 0)
                    {
                        curSelectedItem = listToFilterPage3[0];
                    }
                    break;
            }
        }

        private void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        public override void Release()
        {
            curSelectedItem = null;
            // Removes the handlers added in Init and empties both pooled tables before the base
            // release.
            m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_logic.OnUpdateGlamourOrFriendly -= RefreshMembers;

            if (giftItems != null)
            {
                giftItems.Clear();
                giftItems = null;
            }
            if (memberItems != null)
            {
                memberItems.Clear();
                memberItems = null;
            }
            base.Release();
        }

        /// <summary>
        /// Exactly one toggle is turned on, the one matching toggleType; unassigned toggles are
        /// skipped.
        /// </summary>
        void RefreshToggle()
        {
            if (specialItemToggle != null)
            {
                specialItemToggle.Set(toggleType == E_Toggle.Surface);
            }
            if (normalItemToggle != null)
            {
                normalItemToggle.Set(toggleType == E_Toggle.Gift);
            }
            if (stuffItemToggle != null)
            {
                stuffItemToggle.Set(toggleType == E_Toggle.Stuff);
            }
        }

        /// <summary>
        /// Rebuilds the visible cells for the active page, choosing a default selection first if
        /// none is set, then repositions the table and updates the bottom panel.
        /// </summary>
        void RefreshItems()
        {
            List<GiftSendItemInfo> list = null;
            switch (toggleType)
            {
                case E_Toggle.Surface:
                    list = m_logic.GiftPage1;
                    break;
                case E_Toggle.Gift:
                    list = m_logic.GiftPage2;
                    break;
                case E_Toggle.Stuff:
                    list = m_logic.GiftPage3;
                    break;
            }
            // list now refers to cacheList, which SetDefaultSelectItem refills with the same page
            // below, so the loop still sees the same entries.
            list = FilterItems(list);

            if (curSelectedItem == null)
            {
                SetDefaultSelectItem();
            }

            if (giftItems != null)
            {
                // Resize sets the pooled cells to the filtered count, and each cell is highlighted
                // when its entry is the same object as curSelectedItem.
                giftItems.Resize(list != null ? list.Count : 0);
                for (int i = 0; i < list.Count; i++)
                {
                    giftItems[i].SetData(list[i], toggleType);
                    giftItems[i].SetSelected(list[i] == curSelectedItem);
                }
            }

            if (normalItemTable != null)
            {
                normalItemTable.Reposition();
            }

            //刷新按钮状态
            RefreshButtom();
        }

        /// <summary>
        /// 过滤性别及职业物品
        /// </summary>
        List<GiftSendItemInfo> cacheList = new List<GiftSendItemInfo>();
        /// <summary>
        /// Returns the shared cacheList, which is cleared and refilled on every call, so a caller
        /// must finish with the result before calling again.
        /// </summary>
        List<GiftSendItemInfo> FilterItems(List<GiftSendItemInfo> list)
        {
            cacheList.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                // Without a member nothing passes, and the result is an empty list.
                if (curSelectedMember == null)
                {
                    break;
                }
                GiftSendItemInfo info = list[i];
                // Entries without a gift template are dropped.
                if (info.GiftTemplate == null)
                {
                    continue;
                }
                // A gift_sex of -1 accepts any sex; otherwise it must equal the member's RoleSex.
                // Example: gift_sex 1 with RoleSex 0 is skipped.
                if (info.GiftTemplate.gift_sex != -1 && info.GiftTemplate.gift_sex != curSelectedMember.RoleSex)
                {
                    continue;
                }
                // A non-zero profession_limited must match the career in the member's RoleBase
                // entry; if the CareerId has no entry, the item is kept.
                if (info.ItemTemplate.profession_limited != 0)
                {
                    RoleBase roleBase;
                    if (AData<RoleBase>.Dict.TryGetValue(curSelectedMember.CareerId, out roleBase))
                    {
                        if (roleBase.career != info.ItemTemplate.profession_limited)
                        {
                            continue;
                        }
                    }
                }
                cacheList.Add(info);
            }
            return cacheList;
        }


        /// <summary>
        /// Redraws one row per member and highlights the row whose member is the same object as
        /// curSelectedMember.
        /// </summary>
        void RefreshMembers()
        {
            if (memberItems != null)
            {
                memberItems.Resize(m_logic.Members.Count);
                for (int i = 0; i < m_logic.Members.Count; i++)
                {
                    memberItems[i].Show(m_logic.Members[i]);
                    memberItems[i].SetSelected(m_logic.Members[i] == curSelectedMember);
                }
            }
            if (memberTable != null)
            {
                memberTable.Reposition();
            }
        }

        /// <summary>
        /// Searches the member-filtered GiftPage1 and then GiftPage2 for itemId, and on the first
        /// hit writes that entry and its page through the ref parameters; GiftPage3 is not
        /// searched, and when StartItemId is 0 both refs are left unchanged.
        /// </summary>
        void CheckStartItemId(int itemId, ref GiftSendItemInfo curItem, ref E_Toggle isSpecialPage)
        {
            if (m_logic.StartItemId != 0)
            {
                List<GiftSendItemInfo> list = null; ;
                list = FilterItems(m_logic.GiftPage1);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].ItemId == itemId)
                    {
                        curItem = list[i];
                        isSpecialPage = E_Toggle.Surface;
                        return;
                    }
                }
                list = FilterItems(m_logic.GiftPage2);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].ItemId == itemId)
                    {
                        curItem = list[i];
                        isSpecialPage = E_Toggle.Gift;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the bottom panel the selected item's base data and price; if the item id has no
        /// ItemBaseData entry, the panel keeps its previous setup.
        /// </summary>
        void RefreshButtom()
        {
            //刷新底部
            if (normalItemSetPanel != null)
            {
                if (curSelectedItem != null)
                {
                    ItemBaseData itemBaseData;
                    if (AData<ItemBaseData>.Dict.TryGetValue(curSelectedItem.ItemId, out itemBaseData))
                    {
                        normalItemSetPanel.Setup(m_logic.MoudlePlay, itemBaseData, curSelectedItem.Price);
                    }
                }
                else
                {
                    normalItemSetPanel.Setup(m_logic.MoudlePlay, null);
                }

            }
        }

        /// <summary>
        /// Any bag change redraws the items; the arguments are not used.
        /// </summary>
        void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            RefreshItems();
        }

        void OnSelectMember(GiftSendMember member)
        {
            // The item is cleared because the new member's sex and career may filter it out;
            // RefreshItems then selects the first allowed entry of the page.
            curSelectedMember = member;
            curSelectedItem = null;
            RefreshMembers();
            RefreshItems();
        }

        void OnSelectItem(GiftSendItemInfo info)
        {
            // A full refresh moves the highlight and updates the bottom panel for the new item.
            curSelectedItem = info;
            RefreshItems();
        }

        /// <summary>
        /// Surface goes with specialItemToggle and GiftPage1, Gift with normalItemToggle and
        /// GiftPage2, and Stuff with stuffItemToggle and GiftPage3.
        /// </summary>
        public enum E_Toggle
        {
            Surface,
            Gift,
            Stuff,
        }
    }
}
