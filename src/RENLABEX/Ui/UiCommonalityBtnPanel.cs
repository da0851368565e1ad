/*
 * A reusable NGUI button that shows one caption on both its normal and selected labels, can swap
 * its background sprite by a completion flag, reports clicks through EventOnClick with a
 * caller-supplied value, and drives a red-point indicator. Either SetUp overload stores the value,
 * fills the labels, hooks the click handler onto the toggle if one is assigned (otherwise onto the
 * plain button object), and then applies the red-point state. OnEnable reapplies the last
 * red-point state, and Release unhooks both click targets before the base release.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiCommonalityBtnPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("按钮名字")]
        UILabel m_uiBtnName;

        [SerializeField]
        [Tooltip("按钮选中名字")]
        UILabel m_uiSelectBtnName;

        [SerializeField]
        [Tooltip("点击Toggle")]
        UIToggle m_uiClickToggle;

        [SerializeField]
        [Tooltip("点击按钮")]
        GameObject m_uiClickButton;

        [SerializeField]
        [Tooltip("按钮底图")]
        RenlabexUISprite m_uiSpriteBtnBg;

        /// <summary>
        /// Opaque value handed back unchanged to EventOnClick; stays null until a SetUp call sets
        /// it.
        /// </summary>
        object m_param;
        public DelegateOnClick EventOnClick;
        /// <summary>
        /// Looked up lazily on this same GameObject; if the component is absent it stays null and
        /// the lookup is retried on every SetRedPoint call.
        /// </summary>
        private UiCommonRedPointPanel m_aRedPoint;
        /// <summary>
        /// Last requested red-point state, kept so OnEnable can reapply it.
        /// </summary>
        private bool m_bRedPoint;

        /// <summary>
        /// 设置是否有红点
        /// </summary>
        /// <param name="redPoint"></param>
        public void SetRedPoint(bool redPoint)
        {
            // Stored before the component lookup, so the request is remembered even when no
            // indicator component exists yet.
            m_bRedPoint = redPoint;
            if (m_aRedPoint == null)
            {
                m_aRedPoint = gameObject.GetComponent<UiCommonRedPointPanel>();
            }
            if (m_aRedPoint != null)
            {
                m_aRedPoint.RedPointStateChange(redPoint);
            }
        }

        void OnEnable()
        {
            // Brings the indicator back in line with the last requested state each time the object
            // is enabled.
            SetRedPoint(m_bRedPoint);
        }

        /// <summary>
        /// 设置普通按钮，外部传名字id
        /// </summary>
        /// <param name="param"></param>
        /// <param name="labelNameId"></param>
        /// <param name="redPoint"></param>
        public void SetUp(object param, int labelNameId, bool redPoint = false)
        {
            m_param = param;
            if (m_uiBtnName != null)
            {
                // The same localized text goes to both labels, so the caption reads the same
                // whether the button is selected or not.
                m_uiBtnName.text = CTools.GetTextByStrID(labelNameId);
            }
            if (m_uiSelectBtnName != null)
            {
                m_uiSelectBtnName.text = CTools.GetTextByStrID(labelNameId);
            }

            // The toggle takes precedence: when both a toggle and a button are assigned, SetUp
            // hooks only the toggle, while Release clears both.
            if (m_uiClickToggle != null)
            {
                ToolsForUI.AddClickEvent(m_uiClickToggle.gameObject, OnClickToggle);
            }
            else if (m_uiClickButton != null)
            {
                // Plain assignment replaces any earlier onClick handler, so repeated SetUp calls
                // do not stack handlers.
                UIEventListener.Get(m_uiClickButton).onClick = OnClickToggle;
            }
            SetRedPoint(redPoint);
        }

        /// <summary>
        /// 设置带底图的按钮，外部传名字和完成的布尔
        /// </summary>
        /// <param name="param"></param>
        /// <param name="labelName"></param>
        /// <param name="IsComplete"></param>
        /// <param name="redPoint"></param>
        public void SetUp(object param, string labelName, bool IsComplete = false, bool redPoint = false)
        {
            m_param = param;
            if (m_uiBtnName != null)
            {
                m_uiBtnName.text = labelName;
            }
            if (m_uiSelectBtnName != null)
            {
                m_uiSelectBtnName.text = labelName;
            }
            if (m_uiSpriteBtnBg != null)
            {
                // The background sprite is picked by IsComplete and is skipped entirely when no
                // background sprite is assigned.
                if (IsComplete)
                {
                    SetIcon(this.m_uiSpriteBtnBg, 91203068);
                }
                else
                {
                    SetIcon(this.m_uiSpriteBtnBg, 91203067);
                }
            }
            if (m_uiClickToggle != null)
            {
                ToolsForUI.AddClickEvent(m_uiClickToggle.gameObject, OnClickToggle);
            }
            else if (m_uiClickButton != null)
            {
                UIEventListener.Get(m_uiClickButton).onClick = OnClickToggle;
            }
            SetRedPoint(redPoint);
        }

        public override void Release()
        {
            if (m_uiClickToggle != null)
            {
                ToolsForUI.AddClickEvent(m_uiClickToggle.gameObject, null);
            }
            if (m_uiClickButton != null)
            {
                UIEventListener.Get(m_uiClickButton).onClick = null;
            }
            base.Release();
        }

        /// <summary>
        /// Public entry that lets other code trigger the same path as a real click; the GameObject
        /// argument is unused, so null is passed.
        /// </summary>
        public void OnClickToggle()
        {
            OnClickToggle(null);
        }

        void OnClickToggle(GameObject go)
        {
            if (m_uiClickToggle != null)
            {
                // Forces the toggle on, so clicking an already selected toggle keeps it selected
                // before the callback runs.
                m_uiClickToggle.Set(true);
            }
            if (EventOnClick != null)
            {
                // Passes the value from the latest SetUp; nothing happens when no handler is
                // subscribed.
                EventOnClick(m_param);
            }
        }

        public delegate void DelegateOnClick(object param);
    }
}
