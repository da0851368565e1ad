/*
 * Shows one search hit as a name label coloured by quality. When Onclickshow is invoked, it raises
 * EventSearch with the id that SetData stored. Release drops any subscriber before the base
 * cleanup runs.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace GARDETOR.UI
{
    [BomberUiPanelEditor]
    public class UiSearchItemPanel : NGUIPanelBase
    {

        public delegate void DelegateSearch(int _Id);
        public DelegateSearch EventSearch = null;

        public UILabel Itemname;

        [BomberUiMethodEditor()]
        public void Onclickshow()
        {
            if (EventSearch != null)
            {
                EventSearch(mItemId);
            }
        }

        private int mItemId;
        public void SetData(SimpleSearchData _Data)
        {
            // The stored id is what Onclickshow passes on, so SetData must run before any click
            // for the right item to be reported.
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
    }
}
