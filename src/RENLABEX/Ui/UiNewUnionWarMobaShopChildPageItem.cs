/*
 * One sub-tab across the top of the battlefield shop. SetUpInfo stores the page id, sets the
 * localized name and shows exactly one of the left, middle or right backgrounds for the given
 * position. A click on the toggle's object, wired in Init, goes through OnClickToggle, which turns
 * the toggle on and raises EventMainPageID with the stored id. Release unhooks the click and drops
 * all event subscribers.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 战场商店顶部子页签，按位置显示左、中、右的底图
    /// </summary>
    public class UiNewUnionWarMobaShopChildPageItem : NGUIPanelBase
    {
        [SerializeField, Tooltip("页签")]
        private UIToggle m_uiToggle = null;
        [SerializeField, Tooltip("页签名字")]
        private UILabel m_uiLabelName = null;
        [SerializeField, Tooltip("左边的底图")]
        private GameObject m_objLeft = null;
        [SerializeField, Tooltip("中间的底图")]
        private GameObject m_objMid = null;
        [SerializeField, Tooltip("右边的底图")]
        private GameObject m_objRight = null;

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
                // Assigning onClick replaces any earlier handler on that object instead of adding
                // another one.
                UIEventListener.Get(m_uiToggle.gameObject).onClick = OnClickPage;
            }
        }

        public override void Release()
        {
            if (m_uiToggle != null)
            {
                // Cleared so the released item's object stops forwarding clicks to this instance.
                UIEventListener.Get(m_uiToggle.gameObject).onClick = null;
            }
            EventMainPageID = null;
            base.Release();
        }

        /// <summary>
        /// 设置页签ID、名字（文本ID）和位置
        /// </summary>
        public void SetUpInfo(int nPageID, int nNameTxtID, EPosType ePos)
        {
            m_nPageID = nPageID;
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = CTools.GetTextByStrID(nNameTxtID);
            }
            CommonDesigner.SetObjectVisable(m_objLeft, ePos == EPosType.Left);
            CommonDesigner.SetObjectVisable(m_objRight, ePos == EPosType.Right);
            // Any position other than Left or Right shows the middle background, so exactly one of
            // the three is visible.
            CommonDesigner.SetObjectVisable(m_objMid, ePos != EPosType.Left && ePos != EPosType.Right);
        }

        /// <summary>
        /// 选中这个页签
        /// </summary>
        public void OnClickToggle()
        {
            // Being public, this also selects the tab from code and raises the same event a click
            // would.
            if (m_uiToggle != null)
            {
                m_uiToggle.value = true;
            }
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
