/*
 * A dialog button that holds either a DialogBtnConfig or a DialogAnswerOption, shows that item's
 * text, and raises the matching event when tapped. Init clears the toggle and registers the click
 * handler. One of the two Setup overloads then supplies the data. OnTap fires each event whose
 * handler and data are both set, and Release drops the data and the handlers.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNpcBtnDialogPanel : NGUIPanelBase
    {

        public delegate void DelegateTap(DialogBtnConfig aConfig);
        public DelegateTap EventTap;
        public delegate void DelegateTapAnswerOption(DialogAnswerOption aAnswer);
        public DelegateTapAnswerOption EventTapAnswerOption;

        public GameObject m_objRoot;

        public UILabel m_uiLabelTitle;
        public UIToggle m_uiToggleSelect;


        private DialogBtnConfig m_aConfig;
        private DialogAnswerOption m_aAnswerOption;

        #region
        public override void Init()
        {
            base.Init();
            if (null != m_uiToggleSelect)
            {
                // Allowing no option lets the toggle start unchecked and stay that way.
                m_uiToggleSelect.optionCanBeNone = true;
                m_uiToggleSelect.Set(false);
            }

            ToolsForUI.AddClickEvent(m_objRoot, OnTap);
        }

        public override void Release()
        {
            this.EventTap = null;
            // The answer option is cleared here too, so a pooled button does not keep its old answer.
            m_aConfig = null;
            m_aAnswerOption = null;
            EventTapAnswerOption = null;
            base.Release();
        }
        #endregion

        public void Setup(DialogBtnConfig aConfig)
        {
            // A null config is ignored, so the previous config and label remain.
            if (null == aConfig) { return; }
            m_aConfig = aConfig;
            if (null != m_uiLabelTitle)
            {
                m_uiLabelTitle.text = aConfig.strBtnName;
            }
        }

        public void Setup(DialogAnswerOption aAnswer)
        {
            if (aAnswer == null) { return; }
            m_aAnswerOption = aAnswer;
            if (m_uiLabelTitle != null)
            {
                m_uiLabelTitle.text = aAnswer.noteTxt;
            }
        }

        /// <summary>
        /// If both Setup overloads were called on this panel, one tap raises both events, config
        /// first.
        /// </summary>
        private void OnTap(GameObject go) 
        {
            if(null != this.EventTap && null != m_aConfig)
            {
                this.EventTap(m_aConfig);
            }

            if (null != this.EventTapAnswerOption && null != m_aAnswerOption)
            {
                this.EventTapAnswerOption(m_aAnswerOption);
            }
        }
    }

}
