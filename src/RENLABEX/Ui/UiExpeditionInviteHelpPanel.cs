/*
 * Inspector references only, for one player entry: level label, peak-level background sprite,
 * avatar, name, guild position, friend relationship and a tick toggle.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiExpeditionInviteHelpPanel : NGUIPanelBase
    {
        [Header("等级")]
        [SerializeField] UILabel m_Level;

        [Header("巅峰等级底图")]
        [SerializeField] UISprite m_PeakLevel;

        [Header("玩家头像")]
        [SerializeField] UISprite m_Icon;

        [Header("玩家名字")]
        [SerializeField] UILabel m_PlayerName;

        [Header("公会职位")]
        [SerializeField] UILabel m_Office;

        [Header("好友关系")]
        [SerializeField] UILabel m_Relationship;

        [Header("打勾")]
        [SerializeField] UIToggle m_Tick;

    }
}
