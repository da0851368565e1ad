/*
 * Shows a short notice panel with a fixed title icon, a fixed text and a UI effect, and closes it
 * either when the click object is tapped or when a timer set in SetUI fires after m_nLastTime.
 * Release stops the timer and removes the effect loaded in SetUI.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarDragonRefreshNoticeDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("标题")]
        public RenlabexUISprite m_Title;

        [SerializeField]
        [Header("内容")]
        public UILabel m_Content;

        [SerializeField]
        [Header("点击对象")]
        public GameObject m_ClickObj;

        [SerializeField]
        [Header("特效")]
        public GameObject m_uiEffect;

        UiNewUnionWarDragonRefreshNoticeLogic m_iLogic = null;

        /// <summary>
        /// Passed by ref to both the load and the remove call of the effect, so the two calls share
        /// its state.
        /// </summary>
        bool EffectKey = false;
        /// <summary>菜单存活时间 </summary>
        int m_nLastTime = 5;

        public override void Init()
        {
            m_iLogic = UiLogic as UiNewUnionWarDragonRefreshNoticeLogic;
            ToolsForUI.AddClickEvent(m_ClickObj, CloseUI);
            // Runs before base.Init, so the content is filled and the close timer is already
            // running during initialisation.
            SetUI();
            base.Init();
        }

        /// <summary>
        /// 设置UI
        /// </summary>
        public void SetUI()
        {
            if (m_Title != null)
            {
                SetIcon(m_Title, 91203392);
            }

            if (m_Content != null)
            {
                m_Content.text = CTools.GetTextByStrID(90174085);
            }

            if(m_uiEffect != null)
            {
                LoadUiEffect(91101133, m_uiEffect.transform, ref EffectKey);
            }

            // The single close timer is started here; tapping the click object closes the panel
            // sooner.
            TimeCallBack.BeginForNormalCallBack(this, m_nLastTime, TimerClose);
        }

        public override void Release()
        {
            // Stopping the timer first keeps TimerClose from firing on a released panel.
            TimeCallBack.StopAllSelf(this);
            if(m_uiEffect != null)
            {
                RemoveUiEffect(91101133, m_uiEffect.transform, ref EffectKey);
            }
            base.Release();
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        public void CloseUI(GameObject go)
        {
            // Unlike TimerClose this does not check m_iLogic, so it relies on UiLogic having the
            // notice logic type.
            m_iLogic.Close();
        }

        private void TimerClose(object _Target)
        {
            if (m_iLogic != null)
            {
                m_iLogic.Close();
            }
        }
    }

}
