/*
 * Inspector references only, for an invite-helper window: the helper friends list control, a tips
 * label, the invitable-count label, the send-invite and close buttons, and a grey-out sprite.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiExpeditionInviteHelpDesigner : NGUIDesignerBase
    {

        [Header("助战好友列表挂点")]
        [SerializeField] RENLABEXListControl m_ListControl;

        [Header("显示提示")]
        [SerializeField] UILabel m_ShowTips;

        [Header("可邀请个数提示")]
        [SerializeField] UILabel m_HelpNember;

        [Header("发送邀请")]
        [SerializeField] GameObject m_HelpButton;

        [Header("关闭")]
        [SerializeField] GameObject m_HelpClose;

        [Header("置灰")]
        [SerializeField] UISprite m_PutGray;

    }
}
