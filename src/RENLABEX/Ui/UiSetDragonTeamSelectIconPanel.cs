/*
 * One selectable entry in the team icon picker. SetUp shows the sprite for an id, puts the toggle
 * in group 501 for icons or 500 otherwise so that entries of one kind deselect each other, and
 * binds the tap. A tap selects the entry and passes its id to the callback given to SetUp.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 修改团队里面的Item
    /// </summary>
    public class UiSetDragonTeamSelectIconPanel : NGUIPanelBase
    {
        /// <summary>
        /// 显示背景Toggle
        /// </summary>
        [SerializeField]
        [Tooltip("选择的Toggle")]
        private UIToggle m_uiToggle;

        /// <summary>
        /// 显示图标Icon
        /// </summary>
        [SerializeField]
        [Tooltip("选择的图片")]
        private UISprite m_uiIcon;

        /// <summary>
        /// 显示图标Icon
        /// </summary>
        [SerializeField]
        [Tooltip("选择的图片背景")]
        private UISprite m_uiBg;

        /// <summary>
        /// Callback from the latest SetUp, which a later SetUp replaces. With no callback a tap
        /// only selects the entry.
        /// </summary>
        System.Action<int> EventClick;

        int m_nIconId = 0;
        public void SetUp(int id, bool bIcon, System.Action<int> _eventClick)
        {
            EventClick = _eventClick;

            m_nIconId = id;

            SetIcon(m_uiIcon, id);

            if (m_uiToggle != null)
            {   
                if (!bIcon)
                {
                    m_uiToggle.group = 500;
                }
                else
                {
                    m_uiToggle.group = 501;
                }

                UIEventListener.Get(m_uiToggle.gameObject).onClick = OnClick;
            }
        }

        private void OnClick(GameObject go)
        {
            Set(true);

            if(EventClick != null)
            {
                EventClick(m_nIconId);
            }
        }

        /// <summary>
        /// Lets the owner select or clear this entry directly without calling the callback.
        /// </summary>
        public void Set(bool isSelect)
        {
            if(m_uiToggle != null)
            {
                m_uiToggle.Set(isSelect);
            }
        }
    }
}
