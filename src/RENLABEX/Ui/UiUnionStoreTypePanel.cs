// 文件名（File Name）：        UiUnionStoreTypePanel.cs

using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Tab in the union store type row. Setup gives it a type id and a caption, and selecting it
    /// reports that id.
    /// </summary>
    public class UiUnionStoreTypePanel : BomberUiPanel
    {
        public delegate void DelegateOnItemClick(int _type);
        public DelegateOnItemClick EventOnItemClick;

        public UIToggle m_uiToggle;
        [SerializeField]
        [Header("标签")]
        private UILabel uiName;
        [SerializeField]
        [Header("选中标签")]
        private UILabel uiSelectName;

        /// <summary>
        /// Stays -1 until Setup assigns the tab's type.
        /// </summary>
        private int mType = -1;

        public override void Release()
        {
            EventOnItemClick = null;
            // The callback is cleared first. Set(false) only unchecks the toggle, because the
            // callback fires only for true.
            Set(false);
            base.Release();
        }

        private void OnToggleSelect(GameObject go)
        {
            Set(true);
        }

        public void Set(bool bSet)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(bSet);
            }
            // Reports only selection. For example, Set(true) after Setup(3, name) calls
            // EventOnItemClick(3).
            if (bSet && EventOnItemClick != null)
            {
                EventOnItemClick(mType);
            }
        }

        public void Setup(int _type, string _name)
        {
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(false);
                ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnToggleSelect);
            }
            mType = _type;
            if (uiName != null)
            {
                // The same caption goes to the normal label and the selected label.
                uiName.text = _name;
            }
            if (uiSelectName != null)
            {
                uiSelectName.text = _name;
            }
        }
    }
}
