/*
 * A selectable black market type tab. Init writes the same text to both name labels and routes
 * clicks to a callback that receives this panel. SelectMe turns the toggle on and fires that
 * callback as a click would, and Release switches the toggle off.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiBlackMarketTypePanel : BomberUiPanel
    {
        /// <summary>
        /// 物品类型名称提示
        /// </summary>
        [SerializeField]
        [Tooltip("类型名称1")]
        private UILabel m_aTypeName1 = null;

        [SerializeField]
        [Tooltip("类型名称2")]
        private UILabel m_aTypeName2 = null;

        /// <summary>
        /// 点击提示
        /// </summary>
        [SerializeField]
        [Tooltip("Toogle")]
         private UIToggle m_aSelectToggle = null;
        /// <summary>
        /// 点击用的按钮
        /// </summary>
        [SerializeField]
        [Tooltip("点击用按钮")]
        private GameObject m_objClick = null;

        private Action<UiBlackMarketTypePanel> EventClickMe = null;

        public void Init(string str,Action<UiBlackMarketTypePanel> eventClick)
        {
            if(m_aTypeName1)
            {
                m_aTypeName1.text = str;
            }
            if (m_aTypeName2)
            {
                m_aTypeName2.text = str;
            }
            EventClickMe = eventClick;
            // Assigning onClick replaces any earlier handler, so a repeated Init does not stack
            // clicks.
            UIEventListener.Get(m_objClick).onClick = OnClickIt;
        }
        public override void Release()
        {
            if(m_aSelectToggle)
            {
                m_aSelectToggle.Set(false);
            }
            base.Release();
        }
        public void SelectMe()
        {
            if(m_aSelectToggle)
            {
                m_aSelectToggle.value = true;
            }
            // A null GameObject is passed because OnClickIt does not use it.
            OnClickIt(null);
        }

        private void OnClickIt(GameObject go)
        {
            if(EventClickMe != null)
            {
                EventClickMe(this);
            }
        }
    }
}
