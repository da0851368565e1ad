/*
 * Shows the contents of a group-buy package, taken from the mBuyInfo held by its
 * UiOperateActivityGroupBuyShopTipLogic. It shows the package name in the title and one small item
 * panel, with its count, for each ltItems entry. Everything is built in ShowFinished, and Release
 * clears the panel list.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteNet;
using LiteExtra;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    public class UiOperateActivityGroupBuyBoxTipDesigner : NGUIDesignerBase
    {
        #region Editor
        [SerializeField, Header("礼包名字lable")]
        private UILabel TitleName;

        [SerializeField, Header("物品挂点")]
        private UITable ListTable;

        [SerializeField, Header("物品UIScrollView")]
        private UIScrollView ListTableScrollView;

        [SerializeField, Header("关闭按钮")]
		private GameObject btn_close;

        #endregion Editor

        private UiOperateActivityGroupBuyShopTipLogic mlogic;

        private List<UiCommonSmallItemPanel> ltItem;

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref ltItem, mlogic);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            mlogic = (UiOperateActivityGroupBuyShopTipLogic)UiLogic;
			UIEventListener.Get (btn_close).onClick = ClickClose;
            InitUi();
        }

        private void InitUi()
        {
            ToolsForUI.AddClickEvent(btn_close,ClickClose);
            if (mlogic != null && mlogic.mBuyInfo != null)
            {
                int tTextId = 0;
                // nShopItemName is used as a text id when it parses as an int; otherwise the
                // string itself is shown.
                if(int.TryParse(mlogic.mBuyInfo.nShopItemName, out tTextId))
                {
                    SetLabelText(TitleName, tTextId);
                }
                else
                {
                    SetLabelText(TitleName, mlogic.mBuyInfo.nShopItemName);
                }

                // Old panels are cleared before new ones are added, so showing the window again
                // does not leave extra entries.
                ToolsForUI.ClearPanelList(ref ltItem, mlogic);

                if (ListTable != null)
                {
                    ToolsForUI.AddPanelList(ref ltItem, mlogic, mlogic.mBuyInfo.ltItems.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", ListTable.transform, SetItemData);

                    ListTable.Reposition();
                }

                if (ListTableScrollView != null)
                {
                    ListTableScrollView.ResetPosition();
                }

            }
        }

        /// <summary>
        /// Called once for each created panel, with that panel's index into ltItems.
        /// </summary>
        private void SetItemData(UiCommonSmallItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                _panel.UiLogic = UiLogic;
                // An entry whose nID is not in ItemBaseData leaves its panel without data instead
                // of throwing.
                if(AData<ItemBaseData>.Dict.ContainsKey(mlogic.mBuyInfo.ltItems[_index].nID))
                {
                    _panel.SetData(AData<ItemBaseData>.Dict[mlogic.mBuyInfo.ltItems[_index].nID], mlogic.mBuyInfo.ltItems[_index].nValue, false, false);
                }
                
            }
        }

        private void ClickClose(GameObject go)
        {
            UiLogic.Close();
        }
    }
}
