/*
 * Renders one row of a mail list. Init stores the owning logic object and the mail data, then
 * fills in the sender, a shortened title, the remaining-lifetime text, the selection marker, the
 * attachment icon and the read-state icon. Clicking the row hands its mail data back to the logic
 * object. Release drops the data and stops time callbacks registered for this panel.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMailContentPanel : NGUIPanelBase
    {
        [SerializeField] private UISprite m_sprMailState;
        [SerializeField] private UILabel m_lMailSender;
        [SerializeField] private UILabel m_lMailTitle;
        [SerializeField] private UILabel m_lMailCreateDays;
        [SerializeField] private GameObject m_lMailChooseObj;
        [SerializeField, Tooltip("附件状态")]
        private UISprite m_AttachmentStateSprite;
        [SerializeField, Tooltip("附件状态父节点")]
        private GameObject m_AttachmentObject;
        private RENLABEX.Game.CLogicMail.MailInfoData m_aMailInfoData;
        private UiFriendMainLogic m_iUiLogic;

        public RENLABEX.Game.CLogicMail.MailInfoData mailInfoData
        {
            get
            {
                return m_aMailInfoData;
            }
        }

        public void Init(UiFriendMainLogic _iLogic, RENLABEX.Game.CLogicMail.MailInfoData _mailInfoData)
        {
            base.Init();
            m_iUiLogic = _iLogic;
            m_aMailInfoData = _mailInfoData;
            SetupPanel();
        }

        /// <summary>
        /// Clears the mail reference before the base release, so a later SetupPanel call returns
        /// early instead of reading old data.
        /// </summary>
        public override void Release()
        {
            m_aMailInfoData = null;
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        private void SetupPanel()
        {
            if (m_aMailInfoData == null) return;
            Set(m_lMailSender, CTools.GetTextByStrID(m_aMailInfoData.sender));
            // Limits the title to 10 units, with an ellipsis marking the cut.
            Set(m_lMailTitle, ToolsForUI.GetTxtByWordMaxNum(m_aMailInfoData.mailTitle, 10, "…", true));
            DateTime time = new DateTime(1970, 1, 1);
            time = time.AddSeconds(m_aMailInfoData.mailCreateTime);
            time = time.ToLocalTime();
            SetMailDestroyTime(null);
            // The selection marker is shown only when this mail's id matches the id the logic
            // object currently holds as selected.
            if (m_lMailChooseObj) m_lMailChooseObj.SetActive(m_aMailInfoData.mailId == m_iUiLogic.mailId);
            // The attachment parent is hidden for mail without attachments, and its icon is set
            // only for mail that has them, picked or not.
            if (m_aMailInfoData.bIsHasAttachment)
            {
                CommonDesigner.SetObjectVisable(m_AttachmentObject, true);
                if (m_aMailInfoData.bIsMailPicked)
                {
                    SetIcon(m_AttachmentStateSprite, 91201084, null, false);
                }
                else
                {
                    SetIcon(m_AttachmentStateSprite, 91201083, null, false);
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_AttachmentObject, false);
            }
            if (m_aMailInfoData.bIsMailReaded)
            {
                SetIcon(m_sprMailState, 91201082, null, false);
            }
            else
            {
                SetIcon(m_sprMailState, 91201081, null, false);
            }
        }

        private void Set(UILabel lblTarget, string strTarget)
        {
            if(lblTarget != null)
            {
                lblTarget.text = strTarget;
            }
        }

        private void SetMailDestroyTime(object iTarget)
        {
            // Seconds elapsed since creation, measured against server time; mailDeadTime counts
            // days, hence the 86400 factor.
            int iTime = (int)RENLABEX.Game.CGameMaster.Instance.CurServerTime - m_aMailInfoData.mailCreateTime;
            if (iTime < m_aMailInfoData.mailDeadTime * 24 * 60 * 60)
            {
                iTime = m_aMailInfoData.mailDeadTime * 24 * 60 * 60 - iTime;
                // With a 7-day lifetime and 2 days 5 hours elapsed, 4 days 19 hours remain, so the
                // day text gets 4. With 3 hours left, the hour text gets 3. Under one hour, or
                // once expired, a fixed text with no number is shown.
                if (iTime / 60 / 60 / 24 >= 1) Set(m_lMailCreateDays, string.Format(CTools.GetTextByStrID(90161164), iTime / 60 / 60 / 24));
                else if (iTime / 60 / 60 % 24 >= 1) Set(m_lMailCreateDays, string.Format(CTools.GetTextByStrID(90161165), iTime / 60 / 60 % 24));
                else Set(m_lMailCreateDays, string.Format(CTools.GetTextByStrID(90161166)));
            }
            else Set(m_lMailCreateDays, string.Format(CTools.GetTextByStrID(90161166)));
        }

        /// <summary>
        /// Lets the logic object move the selection marker without rebuilding the row.
        /// </summary>
        public void setIsChoose(bool _isChoose)
        {
            if (null != m_lMailChooseObj) m_lMailChooseObj.SetActive(_isChoose);
        }

        [BomberUiMethodEditor]
        private void OnClickMe()
        {
            if (m_iUiLogic != null) m_iUiLogic.ShowMailContentInfo(m_aMailInfoData);
        }
    }
}
