/*
 * Draws one treasure-map entry in a list: its icon, name, red dot, lock overlay and toggle.
 * SetInfo stores the entry's info and fills these widgets from it. A toggle click sends that
 * stored info to EventOnSelectItem.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System;
    using RENLABEX.Game;

    public class UiBuriedTreasureItemPanel : NGUIPanelBase
    {
        #region 藏宝图 Item
        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("藏宝Icon")]
        UISprite m_aBuriedTreasureIcon;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("名字")]
        UILabel m_aBuriedTreasureName;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("红点")]
        GameObject m_aRedPoint;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("未解锁")]
        GameObject m_aLocking;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("Toggle")]
        UIToggle m_aUiToggle;
        #endregion

        /// <summary>
        /// Called with the clicked item's info and three flags. OnClickItem always sends false,
        /// false, true.
        /// </summary>
        public System.Action<RENLABEX.Game.BuriedTreasureInfo,bool, bool,bool> EventOnSelectItem;

        public BuriedTreasureInfo m_aBuriedTreasureInfo;

        public void SetInfo(BuriedTreasureInfo info)
        {
            // A null info returns before anything is stored or drawn, so the previous contents
            // stay.
            if (info == null)
            {
                return;
            }
            m_aBuriedTreasureInfo = info;
            // The click handler is attached here rather than in Init, so an item that never gets
            // SetInfo does not react to clicks.
            ToolsForUI.AddClickEvent(m_aUiToggle, OnClickItem);

            // The lock overlay shows only in the BuriedTreasureLock state.
            if (m_aLocking != null)
                CTools.SetActive(m_aLocking, info.BuriedTreasureState == E_BuriedTreasureState.BuriedTreasureLock);
            SetRedPoint(m_aBuriedTreasureInfo.RedPointShow);

            // The icon and name are set only when CollectionType is present; otherwise the
            // previous text and sprite stay.
            if (m_aBuriedTreasureIcon != null && info.CollectionType != null)
            {
                this.SetIcon(m_aBuriedTreasureIcon, info.CollectionType.icon);
            }
            if(m_aBuriedTreasureName != null && info.CollectionType != null)
                m_aBuriedTreasureName.text = CTools.GetTextByStrID(info.CollectionType.name);
        }
        public void SetRedPoint(bool isShow)
        {
            if(m_aRedPoint != null)
                CTools.SetActive(m_aRedPoint, isShow);

        }

        public void DefaultSelect(bool isSelect)
        {
            if (m_aUiToggle != null)
            {
                // Sets the toggle state from code, as for the item chosen by default.
                m_aUiToggle.Set(isSelect);
            }
        }

        public void OnClickItem(GameObject go)
        {
            if (EventOnSelectItem != null)
            {
                EventOnSelectItem(m_aBuriedTreasureInfo, false, false,true);
            }
        }
    }
}
