/*
 * Draws one shop category in the left-hand menu. Setup stores the menu id and looks up its
 * ShopTypeData. It fills the normal and selected labels and icons and routes the toggle's click to
 * OnClickMenu. A click switches the toggle on and raises EventOnClickMenu with the stored id.
 * Release switches the toggle off, so a reused entry starts unselected.
 */
#region

using System;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

#endregion

namespace RENLABEX.Ui
{
    /// <summary>
    /// 商店界面菜单左边菜单分类
    /// </summary>
    public class UiShopLeftMenuPanel : NGUIPanelBase
    {
        [Tooltip("菜单名字"), SerializeField]
        private UILabel m_uiMenuName;

        [Tooltip("菜单Icon"), SerializeField]
        private RenlabexUISprite m_uiMenuIcon;

        [Tooltip("选中菜单名字"), SerializeField]
        private UILabel m_uiSelectMenuName;

        [Tooltip("选中菜单Icon"), SerializeField]
        private RenlabexUISprite m_uiSelectMenuIcon;

        [Tooltip("点击的Toggle"), SerializeField]
        private UIToggle m_uiSelectMenu;

        public Action<int> EventOnClickMenu;

        /// <summary>
        /// Set by Setup even when no data is found for the id. This is the value EventOnClickMenu
        /// receives.
        /// </summary>
        public int nShopTypeMenuId { get; private set; }
        private ShopTypeData m_aMenuTypeData;      //菜单分类数据


        public void Setup(int nMenuId)
        {
            nShopTypeMenuId = nMenuId;
            // An unknown id leaves m_aMenuTypeData null. Setup then returns with the labels, icons
            // and click handler untouched.
            AData<ShopTypeData>.Dict.TryGetValue(nMenuId, out m_aMenuTypeData);
            if (m_aMenuTypeData == null)
            {
                return;
            }


            if (m_uiMenuName != null)
            {
                m_uiMenuName.text = CTools.GetTextByStrID(m_aMenuTypeData.nSmallName);
            }

            if (m_uiSelectMenuName != null)
            {
                m_uiSelectMenuName.text = CTools.GetTextByStrID(m_aMenuTypeData.nSmallName);
            }

            SetIcon(m_uiSelectMenuIcon, m_aMenuTypeData.nSelectSmallIcon);
            SetIcon(m_uiMenuIcon, m_aMenuTypeData.nSmallIcon);

            if(m_uiSelectMenu != null)
            {
                // The toggle does not start selected. Selection only happens through OnClickMenu.
                m_uiSelectMenu.startsActive = false;
                // Assigning onClick replaces any earlier handler, so calling Setup again does not
                // stack clicks.
                UIEventListener.Get(m_uiSelectMenu.gameObject).onClick = OnClickMenu;
            }
        }

        public override void Release()
        {
            if(m_uiSelectMenu != null)
            {
                m_uiSelectMenu.Set(false);
            }

            base.Release();
        }


        public void OnClickMenu(GameObject go)
        {
            if(m_uiSelectMenu != null)
            {
                // The toggle is switched on before listeners are told, so they see this entry as
                // selected.
                m_uiSelectMenu.Set(true);
            }

            if(EventOnClickMenu != null)
            {
                EventOnClickMenu(nShopTypeMenuId);
            }
        }
    }
}
