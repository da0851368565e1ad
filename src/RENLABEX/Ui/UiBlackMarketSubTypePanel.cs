/*
 * Fills one sub-type entry of the black market category list. Its name and icon come from
 * ItemSortData for the type and sub-type pair, and a click hands that pair to the caller's
 * callback. The display count area is hidden and cleared on every InitUi call.
 */
using System;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiBlackMarketSubTypePanel : NGUIPanelBase
    {
        /// <summary>
        /// 物品图标
        /// </summary>
        [SerializeField]
        [Tooltip("物品图标")]
        private UISprite m_aItemIcon = null;

        /// <summary>
        /// 类型名称
        /// </summary>
        [SerializeField]
        [Tooltip("类型名称")]
        private UILabel m_aItemTypeName = null;

        /// <summary>
        /// 点击的按钮
        /// </summary>
        [SerializeField]
        [Tooltip("点击按钮")]
        private UIButton m_aClickBtn = null;

        /// <summary>
        /// 显示中根节点
        /// </summary>
        [SerializeField]
        [Tooltip("展示中根节点")]
        private GameObject m_aDisplayRoot = null;

        /// <summary>
        /// 显示物品的数量
        /// </summary>
        [SerializeField]
        [Tooltip("展示物品数量")]
        private UILabel m_aDisplayNum = null;

        public void InitUi(int nType,int nSubType,Action<int,int> evtCallBack,E_BlackMarketType eMarketType = E_BlackMarketType.None)
        {
            if(m_aItemTypeName)
            {
                m_aItemTypeName.text = ItemSortData.GetSubTypeName(nType, nSubType);
            }
            if(m_aClickBtn)
            {
                // The lambda captures nType and nSubType, so each entry reports its own pair; a
                // null callback makes the click do nothing.
                UIEventListener.VoidDelegate evtDelegate = (aGo) =>
                {
                    if(evtCallBack != null)
                    {
                        evtCallBack(nType, nSubType);
                    }
                };
                UIEventListener.Get(m_aClickBtn.gameObject).onClick = evtDelegate;
            }
            if(m_aItemIcon)
            {
                SetIcon(m_aItemIcon, ItemSortData.GetSubTypeIcon(nType, nSubType),null,false);
            }
            // Hiding the display root and emptying the count resets the state left from any
            // earlier use of this panel.
            CommonDesigner.SetObjectVisable(m_aDisplayRoot, false);
            if (m_aDisplayNum != null) m_aDisplayNum.text = string.Empty;
        }

    }
}
