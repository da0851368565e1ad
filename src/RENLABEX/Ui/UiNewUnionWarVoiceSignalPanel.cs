/*
 * Shows one voice-command entry and reports it when clicked. SetData stores the id and fills the
 * label with the text of the id's MobaCommandData entry, and the click handler wired up in Init
 * passes the stored id to EventOnClick.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarVoiceSignalPanel:NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("语音内容Label")]
        private UILabel m_uiVoiceContent;
        [SerializeField]
        [Tooltip("点击按钮")]
        private GameObject m_uiClickBtn;

        /// <summary>
        /// Is -1 before SetData and again after Release, so a click in those states reports -1.
        /// </summary>
        private int m_voiceDataId = -1;
        public System.Action<int> EventOnClick;
        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_uiClickBtn, OnClick);
            base.Init();
        }

        public void SetData(int voiceDataId)
        {
            // The id is stored even when the table has no entry; the label then keeps its old
            // text.
            m_voiceDataId = voiceDataId;
            RENLABEX.Data.MobaCommandData tempData = null;
            if (Data.MobaCommandData.Dict.TryGetValue(voiceDataId, out tempData))
            {
                if (m_uiVoiceContent != null)
                {
                    m_uiVoiceContent.text = CTools.GetTextByStrID(tempData.txtid);
                }
            }
        }

        public override void Release()
        {
            m_voiceDataId = -1;
            base.Release();
        }

        public void OnClick(GameObject go)
        {
            if(EventOnClick!=null)
            {
                EventOnClick(m_voiceDataId);
            }
        }
    }

}
