/*
 * One row of the two-level list: a click on m_objRoot reports the row's nLevel and nIdx through
 * EventOnTap, and Select sets its toggle. OpenStatus does nothing here.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    public class UiMultListPanel : NGUIPanelBase
    {
        public GameObject m_objRoot;
        public UIToggle m_uiToggle;
        public DelegateOnTap EventOnTap;

        [HideInInspector]public int nIdx;
        [HideInInspector]public int nLevel;
        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objRoot, OnTap);
        }
        public override void Release()
        {
            // Dropping the handler stops a discarded row from calling back into the container.
            EventOnTap = null;
            base.Release();
        }

        void OnTap(GameObject go)
        {
            if(null != EventOnTap)
            {
                EventOnTap(nLevel, nIdx);
            }
        }
        public virtual void Select(bool bSelect)
        {
            if(null != m_uiToggle)
            {
                m_uiToggle.Set(bSelect);
            }
        }
        public virtual void OpenStatus(bool bOpen)
        {

        }
        public delegate void DelegateOnTap(int nLevel, int nIdx);
    }
}
