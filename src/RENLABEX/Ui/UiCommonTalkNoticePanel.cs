/*
 * Fills the talk-notice panel's head icon, badge, name and content labels from a
 * UiCommonTalkNoticeInfo and attaches the panel to the given logic. Any unassigned widget is
 * skipped.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiCommonTalkNoticePanel : NGUIPanelBase
    {
        [SerializeField]
        public UISprite m_aHeadIcon = null;

        [SerializeField]
        public UILabel m_aBadgeLabel = null;

        [SerializeField]
        public UILabel m_aNoticeName = null;

        [SerializeField]
        public UILabel m_aNoticeContent = null;

        public void Init(UiCommonTalkNoticeLogic logic, UiCommonTalkNoticeInfo noticeInfo)
        {
            base.Init();
            base.UiLogic = logic;
            // The icon is set only when HeadIconId is a key in the SourceData table; otherwise the
            // sprite keeps whatever it showed before.
            if(null != m_aHeadIcon && AData<SourceData>.Dict.ContainsKey(noticeInfo.HeadIconId))
            {
                SetIcon(m_aHeadIcon, AData<SourceData>.Dict[noticeInfo.HeadIconId]);
            }
            if(null != m_aBadgeLabel)
            {
                m_aBadgeLabel.text = noticeInfo.BadgeStr;
            }
            if(null != m_aNoticeName)
            {
                m_aNoticeName.text = noticeInfo.NoticeNameStr;
            }
            if(null != m_aNoticeContent)
            {
                m_aNoticeContent.text = noticeInfo.NoticeContentStr;
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
