/*
 * One main tab on the shop's left side. SetUpInfo stores the page id, sets the localized name and
 * applies icon ids to the icon sprites in pairs. Init hooks a click on the toggle to
 * OnClickToggle, which turns the toggle on and reports the page id through EventMainPageID.
 * Release removes the hook and all subscribers.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 战场商店左侧主页签
    /// </summary>
    public class UiNewUnionWarMobaShopMainPageItem : NGUIPanelBase
    {
        [SerializeField, Tooltip("页签")]
        private UIToggle m_uiToggle = null;
        [SerializeField, Tooltip("页签名字")]
        private UILabel m_uiLabelName = null;
        [SerializeField, Tooltip("页签图标（未选中、选中）")]
        private UISprite[] m_arrSpriteIcon = null;

        /// <summary>
        /// 点击页签，参数是页签ID
        /// </summary>
        public Action<int> EventMainPageID;

        private int m_nPageID;

        public override void Init()
        {
            base.Init();
            if (m_uiToggle != null)
            {
                UIEventListener.Get(m_uiToggle.gameObject).onClick = OnClickPage;
            }
        }

        public override void Release()
        {
            if (m_uiToggle != null)
            {
                UIEventListener.Get(m_uiToggle.gameObject).onClick = null;
            }
            EventMainPageID = null;
            base.Release();
        }

        /// <summary>
        /// 设置页签ID、名字（文本ID）和图标
        /// </summary>
        public void SetUpInfo(int nPageID, int nNameTxtID, int[] arrIcon)
        {
            m_nPageID = nPageID;
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = CTools.GetTextByStrID(nNameTxtID);
            }
            if (m_arrSpriteIcon != null && arrIcon != null)
            {
                // Only as many pairs as the shorter array holds are set. With 2 sprites and 3 ids,
                // the third id is ignored. With 2 sprites and 1 id, the second sprite is left
                // unchanged.
                for (int i = 0; i < m_arrSpriteIcon.Length && i < arrIcon.Length; i++)
                {
                    SetIcon(m_arrSpriteIcon[i], arrIcon[i]);
                }
            }
        }

        /// <summary>
        /// 选中这个页签
        /// </summary>
        public void OnClickToggle()
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.value = true;
            }
            // Subscribers run after the toggle has been set on, so they find this tab already
            // selected.
            if (EventMainPageID != null)
            {
                EventMainPageID(m_nPageID);
            }
        }

        private void OnClickPage(GameObject go)
        {
            OnClickToggle();
        }
    }
}
