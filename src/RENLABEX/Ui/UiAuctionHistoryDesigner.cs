/*
 * Builds the auction history window by casting the generic logic to UiAuctionHistoryLogic and
 * then, in order, hooking the close buttons, setting the title from the history type and creating
 * one row prefab for each history record under the table. Rows that have a
 * UiAuctionHistoryItemPanel are kept in m_AuctionItemList. Release undoes this: it unhooks the
 * buttons, releases each tracked row, asks the logic to remove the row's GameObject and clears the
 * list before the base release. m_UILogic must be set first, because every later step dereferences
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAuctionHistoryDesigner : NGUIDesignerBase
    {
        private UiAuctionHistoryLogic m_UILogic;
        public override void Init()
        {
            // The explicit cast throws if UiLogic holds a different logic type; it runs before
            // base.Init so the field is ready for the setup calls below.
            m_UILogic = (UiAuctionHistoryLogic)UiLogic;

            base.Init();

            // Handlers, title and rows all read m_UILogic, so these calls must stay after the
            // assignment above.
            RegisterEvent();
            SetTitle();
            SetupItems();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        public override void Release()
        {
            // Handlers and rows are torn down before base.Release, reversing the order Init built
            // them.
            UnregisterEvent();
            ReleaseItems();

            base.Release();
        }

        #region Register and Unregister Events

        private void RegisterEvent()
        {
            // Null slots are skipped, but the array itself must be assigned because its Length is
            // read without a check.
            for (int i = 0; i < closeButton.Length; ++i)
            {
                if (closeButton[i] != null)
                {
                    UIEventListener.Get(closeButton[i].gameObject).onClick += OnClickClose;
                }
            }
        }

        private void UnregisterEvent()
        {
            for (int i = 0; i < closeButton.Length; ++i)
            {
                if (closeButton[i] != null)
                {
                    // Removes exactly the delegate added in RegisterEvent, so an Init/Release
                    // cycle leaves the listeners unchanged.
                    UIEventListener.Get(closeButton[i].gameObject).onClick -= OnClickClose;
                }
            }
        }
        #endregion

        #region OnClickEvents
        [BomberUiMethodEditor]
        void OnClickClose(GameObject _Sender)
        {
            m_UILogic.Close();
        }
        #endregion

        private void SetTitle()
        {
            string strTitle = string.Empty;
            // Only ACTIVITY and PROP get a localized title; any other type leaves strTitle empty,
            // which blanks the label.
            if (m_UILogic.AuctionHistoryType == UiAuctionTradeLogic.eAuctionTradeType.ACTIVITY)
            {
                strTitle = CTools.GetTextByStrID(90095682);
            }
            else if (m_UILogic.AuctionHistoryType == UiAuctionTradeLogic.eAuctionTradeType.PROP)
            {
                strTitle = CTools.GetTextByStrID(90095683);
            }

            if (titleName != null)
            {
                titleName.text = strTitle;
            }
        }

        /// <summary>
        /// The capacity of 6 only preallocates; the list grows for longer histories.
        /// </summary>
        List<UiAuctionHistoryItemPanel> m_AuctionItemList = new List<UiAuctionHistoryItemPanel>(6);

        private void SetupItems()
        {
            if (auctionItemsTable == null)
                return;

            // One prefab instance per record, in list order; a load failure simply skips that
            // record.
            for (int i = 0; i < m_UILogic.AuctionHistoryList.Count; ++i)
            {
                GameObject obj = m_UILogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Shop_AuctionWindow/acutionrecord_listModel.prefab", auctionItemsTable.transform);
                if (obj != null)
                {
                    // Parenting can leave an inherited scale, so it is reset to one before layout.
                    obj.transform.localScale = Vector3.one;

                    // Only instances carrying the row component get data and are tracked in
                    // m_AuctionItemList.
                    UiAuctionHistoryItemPanel itemScript = obj.GetComponent<UiAuctionHistoryItemPanel>();
                    if (itemScript != null)
                    {
                        itemScript.SetData(m_UILogic.AuctionHistoryList[i]);
                        m_AuctionItemList.Add(itemScript);
                    }
                }
            }

            // Repositioning after all rows exist lays them out once, and the scroll view reset
            // moves the view back to its start position.
            if (auctionItemsTable != null)
                auctionItemsTable.repositionNow = true;
            if (auctionItemsSV != null)
                auctionItemsSV.ResetPosition();
        }

        private void ReleaseItems()
        {
            for (int i = 0; i < m_AuctionItemList.Count; ++i)
            {
                if (m_AuctionItemList[i] != null)
                {
                    // The row script releases its own state first, then the logic removes its
                    // GameObject.
                    m_AuctionItemList[i].Release();
                    m_UILogic.RemovePanel(m_AuctionItemList[i].gameObject);
                }
            }
            // Cleared so a later SetupItems starts from an empty list.
            m_AuctionItemList.Clear();
        }


        [Header("窗口标题")]
        [Space(20)]
        public UILabel titleName;

        [Header("历史条目Table挂点")]
        [Space(5)]
        public UITable auctionItemsTable;

        [Header("历史条目ScrollView")]
        [Space(5)]
        public UIScrollView auctionItemsSV;

        [Header("关闭按钮")]
        [Space(5)]
        public UIButton[] closeButton;
    }
}
