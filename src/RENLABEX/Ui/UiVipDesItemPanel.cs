/*
 * Displays one VIP privilege caption. InitItem turns the caption ID into localized text and writes
 * it to the label, while RevertItem and the click handler have empty bodies.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiVipDesItemPanel : NGUIDesignerBase
    {
        [SerializeField]
        [Header("VIP描述")]
        private UILabel theVipLabel;

        [SerializeField]
        [Header("VIP描述前面的图标")]
        private UISprite theVipSprite;

        public System.Action<int> ClickNotice;

        public void InitItem(int _desID)
        {
            if(theVipLabel != null)
            {
                theVipLabel.text = CTools.GetTextByStrID(_desID);
            }
        }

        public void RevertItem()
        {
        }

        [BomberUiMethodEditor]
        private void OnClcikTheItem(GameObject _Sender)
        {

        }
    }
}  
