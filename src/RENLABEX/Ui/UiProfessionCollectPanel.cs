/*
 * Lists the collectable formulas of the current profession in a scrolling table and links to the
 * shop. Init builds a DynamicTable that creates row prefabs under the table, and wires each loaded
 * row so its click opens the transfer panel through the logic. Show fills the rows from
 * GetFormulas, then repositions the table and resets the scroll. Release hides the panel and
 * clears the rows.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiProfessionCollectPanel : NGUIDesignerBase
    {
        [SerializeField, Tooltip("滚动区")]
        UIScrollView scrollView;
        [SerializeField, Tooltip("采集物Table")]
        UITable collectTable;
        [SerializeField, Tooltip("出售跳转描述")]
        UILabel sellTipsLabel;
        [SerializeField, Tooltip("前往出售事件")]
        GameObject gotoSellBtn;

        UiProfessionDetailLogic m_logic;
        DynamicTable<UiProfessionCollectItemPanel> itemsTable;

        public override void Init()
        {
            m_logic = (UiProfessionDetailLogic)UiLogic;
            if (collectTable != null)
            {
                // Show uses this table directly, so Init must run before Show.
                itemsTable = new DynamicTable<UiProfessionCollectItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/CollectionWindow_Model.prefab",
                    collectTable.transform, OnItemLoaded, false);
            }
            ToolsForUI.AddClickEvent(gotoSellBtn, OnClickGotoSell);
            base.Init();
        }

        void OnItemLoaded(UiProfessionCollectItemPanel panel)
        {
            // Each row is wired as it is created, so rows that Resize adds later get the same
            // click handler and scroll view.
            panel.OnClickEvent += OnClickTrans;
            panel.Init();
            panel.SetScrollView(scrollView);
        }

        void OnClickTrans(ProfessionFormulaInfo info)
        {
            m_logic.ShowTransPanel(info);
        }

        public override void Release()
        {
            Hide();
            if(itemsTable != null)
            {
                itemsTable.Clear();
                itemsTable = null;
            }
            base.Release();
        }

        void OnClickGotoSell(GameObject go)
        {
            // Opens the main UI on the other-panel menu with the supermarket click type selected.
            m_logic.MoudlePlay.OpenUiForType(E_UIForType.UI_MainUI, (int)E_PackageUI_Menu.OtherPanel, (int)E_PlayerExtraClickType.ShopSuperMarket);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            if(sellTipsLabel != null)
            {
                sellTipsLabel.text = CTools.GetTextByStrID(m_logic.professionInfo.Template.shop_btn);
            }
            var datas = m_logic.GetFormulas();
            // Items are only written for the current formulas. Rows beyond datas.Length are removed
            // first so none are left over from a previous profession.
            itemsTable.Resize(datas.Length, true);
            for (int i = 0; i < datas.Length; i++)
            {
                itemsTable[i].SetItem(datas[i]);
            }
            if(collectTable != null)
            { 
                // Repositioning after filling lays out the rows for the new count; the scroll view
                // then snaps back to its start.
                collectTable.Reposition();
            }
            if(scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
