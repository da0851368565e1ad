/*
 * Shows one search result whose name is formatted by quality through TxtData. SetData stores the
 * item id and binds the clickable object, and a click then raises EventSearch with that id.
 * EventSearch uses the nested DelegateSearch type declared at the bottom of the class, not the one
 * in UiSearchItemPanel.
 */
using RENLABEX.Ui;
using RENLABEX.Data;
namespace GARDETOR.UI
{
    using UnityEngine;

    public class UiSearchResultItemPanel : NGUIPanelBase
    {
        public UiSearchResultItemPanel.DelegateSearch EventSearch = null;

        [SerializeField, Header("物品名字")]
        private UILabel Itemname;

        [SerializeField, Header("可点击对象")]
        private GameObject ClickObj;
        public void Onclickshow(GameObject go)
        {
            if (EventSearch != null)
            {
                EventSearch(mItemId);
            }
        }

        private int mItemId;
        public void SetData(SimpleSearchData _Data)
        {
            if (ClickObj != null)
            {
                // The listener is assigned, not added to, so calling SetData again for a reused
                // panel leaves one click handler.
                UIEventListener.Get(ClickObj).onClick = Onclickshow;
            }
            mItemId = _Data.iId;

            if (Itemname != null)
            {
                Itemname.text = TxtData.GetItemNameFormatedByQuality(_Data.iQuality, _Data.strName);
            }
        }

        public override void Release()
        {
            if (EventSearch != null)
            {
                EventSearch = null;
            }

            base.Release();
        }

        public delegate void DelegateSearch(int _Id);
    }
}
