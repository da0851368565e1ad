/*
 * Represents one tab in the purchase window. SetUpInfo stores the offer id, writes the name into
 * both labels, and wires the toggle click to report that id to the supplied callback. The owner
 * drives the toggle and red point through SetSelectState and SetRedPoint, and Release drops the
 * callback and resets both, so a reused panel starts clear.
 */
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    public class UiFashionBuyTabItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("按钮")]
        UIToggle tabBtn;

        [SerializeField, Header("描述")]
        UILabel ui_aDesLabel;

        [SerializeField, Header("选中后描述")]
        UILabel ui_SelectDesLabel;

        [SerializeField, Header("红点物体")]
        GameObject redPoint;

        public int Id { get; private set; }

        /// <summary>
        /// Set by SetUpInfo. Clicks made before that call or after Release report nothing.
        /// </summary>
        Action<int> OnSelectNofity;


        public override void Release()
        {
            OnSelectNofity = null;
            if (tabBtn)
            {
                tabBtn.value = false;
            }
            ToolsForUI.FastSetActive(redPoint, false);
            base.Release();
        }

        public void SetUpInfo(int id, string name, Action<int> onClick)
        {
            this.Id = id;
            if (ui_aDesLabel != null)
            {
                ui_aDesLabel.text = name;
            }

            if (ui_SelectDesLabel != null)
            {
                ui_SelectDesLabel.text = name;
            }

            ToolsForUI.AddClickEvent(tabBtn, OnClickBtn);
            OnSelectNofity = onClick;
        }

        void OnClickBtn(GameObject go)
        {
            if (OnSelectNofity != null)
            {
                OnSelectNofity(Id);
            }
        }
        public void SetSelectState(bool isSelected)
        {
            if (tabBtn)
            {
                tabBtn.value = isSelected;
            }
        }
        public void SetRedPoint(bool isHave)
        {
            ToolsForUI.FastSetActive(redPoint, isHave);
        }
    }
}
