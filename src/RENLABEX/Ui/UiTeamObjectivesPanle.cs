/*
 * One toggle row in the target picker. Init binds the click and copies m_aName into both the lit
 * and dim labels, and a click reports DataID through EventButtonDown. Callers set DataID,
 * EventButtonDown and m_aName before Init, because Init reads the name only once.
 */
using RENLABEX.Data;
using LitJson;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTeamObjectivesPanle : NGUIPanelBase
    {
        public delegate void DelegateButtonDown(int Index);
        public DelegateButtonDown EventButtonDown;

        [SerializeField]
        [Tooltip("按钮")]
        private UIToggle m_uiUIToggleButton;

        [SerializeField]
        [Tooltip("亮文字显示")]
        private UILabel m_uiLabel;

        [SerializeField]
        [Tooltip("暗文字显示")]
        private UILabel m_uiSelectLabel;

        private int m_nDataID;
        public string m_aName;

        public UiTeamObjectivesPanle()
            : base()
        {
            m_aName = string.Empty;
        }

        public int DataID
        {
            get { return m_nDataID; }
            set { m_nDataID = value; }
        }

        public override void Init()
        {
            base.Init();
           
            if (m_uiUIToggleButton != null)
            {
                // A click is read from the toggle's GameObject, not from the toggle's own change
                // events.
                UIEventListener.Get(m_uiUIToggleButton.gameObject).onClick = ButtonClick;
            }

            if (m_aName != null)
            {
                if (m_uiLabel != null)
                {
                    m_uiLabel.text = m_aName;
                }
                if (m_uiSelectLabel != null)
                {
                    m_uiSelectLabel.text = m_aName;
                }
            }
        }

        void ButtonClick(GameObject go)
        {
            if (EventButtonDown != null)
            {
                EventButtonDown.Invoke(m_nDataID);
            }
        }

        public void SetButtonDown()
        {
            // Turns the toggle on directly, without going through ButtonClick, so the default
            // selection does not raise EventButtonDown.
            m_uiUIToggleButton.Set(true);
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
