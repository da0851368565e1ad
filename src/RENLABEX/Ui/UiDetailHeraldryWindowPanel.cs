/*
 * A detail panel embedded in the common list window that shares the window's logic. Init registers
 * SetData as the logic's EventSetSelected handler and calls it once. It routes the close button to
 * the list window's CloseClickMyBack, and both the mosaic and the replace buttons call the logic's
 * OnSelectItem. Release clears the data and selection callbacks on the shared logic.
 */
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDetailHeraldryWindowPanel : NGUIPanelBase
    {
        //纹章界面

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("原有纹章名字")]
        public UILabel m_uiOriginalName;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("原有纹章说明")]
        public UILabel m_uiOriginalDescription;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("没有纹章")]
        public UILabel m_uiNoOriginal;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("替换纹章名字")]
        public UILabel m_uiReplaceName;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("替换纹章说明")]
        public UILabel m_uiReplaceDescription;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("没有纹章")]
        public UILabel m_uiNoReplace;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("关闭")]
        public GameObject m_uiClose;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("镶嵌")]
        public GameObject m_uiMosaic;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("替换")]
        public GameObject m_uiReplace;

        private UiCommonListWindowLogic m_Logic;

        /// <summary>
        /// Assigned by the list window before Init. If it is null, the close button is left
        /// unwired.
        /// </summary>
        public UiCommonListWindowDesigner m_aCommonListWindow;

        //! 界面实例化的时候会执行这个方法
        //! Method Description: Init Ui
        public override void Init()
        {
            m_Logic = (UiCommonListWindowLogic)UiLogic;
            base.Init();

            // Handlers are assigned with =, so any earlier EventSetSelected handler on the shared
            // logic is replaced.
            m_Logic.EventSetSelected = SetData;
            SetData();
            if(m_uiClose != null && m_aCommonListWindow != null)
            {
                // Assigning onClick with = replaces any handler already on that object instead of
                // adding one.
                UIEventListener.Get(m_uiClose).onClick = m_aCommonListWindow.CloseClickMyBack;                
            }
            if(m_uiReplace != null)
            {
                UIEventListener.Get(m_uiReplace).onClick = Replace;
            }
            if (m_uiMosaic != null)
            {
                // The mosaic and replace buttons share the same handler.
                UIEventListener.Get(m_uiMosaic).onClick = Replace;
            }
            
        }       

        public void SetData()
        {

        }

        private void Replace(GameObject go)
        {
            m_Logic.OnSelectItem();
        }

        //! 界面删除的时候会调用这个方法
        //! Method Description: Release Ui
        public override void Release()
        {
            // This also clears EventSetData, which the list window registered. After this release,
            // the logic no longer reaches that window's SetData either.
            m_Logic.EventSetData = null;
            m_Logic.EventSetSelected = null;
            base.Release();
        }
    }
}
