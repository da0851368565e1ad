/*
 * Fills one sworn-application row from a SwornApplyModel (head and job icons, name, shown level,
 * state text, sex icon) and wires both the apply and the invite button to one callback that
 * receives the player's role id. SetUp must run first, because UpdateInviteState and the click
 * handlers read the model it stores without checking it for null. SetBtnActive and
 * UpdateInviteState then switch which button and invite marker are visible, based on the model's
 * flags.
 */
using System;

namespace RENLABEX.Ui {
    using UnityEngine;
    using RENLABEX;

    public class UiSwornApplyPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("玩家头像")]
        RenlabexUISprite m_uiPlayerIcon;
        [SerializeField, Tooltip("玩家等级")]
        UILabel m_uiPlayerLevel;
        [SerializeField, Tooltip("玩家职业图标")]
        UISprite m_uiJobIcon;
        [SerializeField, Tooltip("玩家职业名字")]
        UILabel m_uiPlayerName;
        [SerializeField, Tooltip("玩家结义当前状态")]
        UILabel m_uiSwornStateText;
        [SerializeField, Tooltip("玩家性别")]
        UISprite m_uiPlayerSex;
        [SerializeField, Tooltip("申请按钮")]
        GameObject m_uiApplyBtn;
        [SerializeField, Tooltip("邀请按钮")]
        GameObject m_uiInvite;
        [SerializeField, Tooltip("已经邀请的显示")]
        GameObject m_uiInviteEndSwitch;
        [SerializeField, Tooltip("巅峰等级的开关")]
        GameObject m_uiPlayerPeakSwitch;

        Action<int> EventOnClick;
        SwornApplyModel m_aSwornApplyModel;

        public UiSwornApplyPanel(){
        }

        /// <summary>
        /// The head icon, job icon and name are only set when the player has a job template, and
        /// each widget is skipped when it is not assigned.
        /// </summary>
        public void SetUp( SwornApplyModel aModel, Action<int> _eventBtn)
        {
            m_aSwornApplyModel = aModel;
            // A null model returns before any widget, listener or callback is touched, so the row
            // keeps whatever it showed before.
            if( m_aSwornApplyModel == null) {
                return;
            }
            EventOnClick = _eventBtn;
            if (aModel.aPlayerModel.JobTempLate != null)
            {
                if (m_uiPlayerIcon != null)
                {
                    SetIcon(m_uiPlayerIcon, aModel.aPlayerModel.JobTempLate.GetHeadIconBySex(aModel.aPlayerModel.eRoleSex));
                    // The head icon is grayed whenever nLeaveTime is above zero.
                    m_uiPlayerIcon.gray = aModel.aPlayerModel.nLeaveTime > 0;
                }
                if (m_uiJobIcon != null)
                {
                    SetIcon(m_uiJobIcon, aModel.aPlayerModel.JobTempLate.oJobIcon);
                }
                if (m_uiPlayerName != null)
                {
                    m_uiPlayerName.text = aModel.aPlayerModel.strRoleName;
                }
            }

            int nShowLevel = 0;
            // The level to display comes back through nShowLevel, and the return value says
            // whether it is a peak level, which toggles the peak marker.
            bool bIsPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(aModel.aPlayerModel.nLevel, aModel.aPlayerModel.nPeakLevel, ref nShowLevel);
            CommonDesigner.SetObjectVisable(m_uiPlayerPeakSwitch, bIsPeakLevel);
            if (m_uiPlayerLevel != null)
            {
                m_uiPlayerLevel.text = nShowLevel.ToString();
            }
            if (m_uiSwornStateText != null)
            {
                m_uiSwornStateText.text = aModel.GetUnCanInviteText();
            }
            SetSexIcon(m_uiPlayerSex, aModel.aPlayerModel.eRoleSex);
            if (m_uiApplyBtn != null)
            {
                // Assigning onClick replaces any earlier handler, so calling SetUp again does not
                // stack listeners.
                UIEventListener.Get(m_uiApplyBtn).onClick = OnClickApply;
            }
            if (m_uiInvite != null)
            {
                UIEventListener.Get(m_uiInvite).onClick = OnClickInvite;
            }
            UpdateInviteState();
        }

        //如果返回 True 的话 申请按钮 else 返回 Invite按钮
        public bool UpdateInviteState()
        {
            // The invite button shows only when the player has not been invited yet and can be
            // invited; for example, bInvite true hides it, shows the invited marker and returns
            // true.
            bool isShow = !m_aSwornApplyModel.bInvite && m_aSwornApplyModel.BCanInvite;
            CommonDesigner.SetObjectVisable(m_uiInvite, isShow);
            CommonDesigner.SetObjectVisable(m_uiInviteEndSwitch, m_aSwornApplyModel.bInvite);
            return !isShow;
        }

        public void SetBtnActive(bool bApply)
        {
            if(m_aSwornApplyModel != null){
                // With bApply true only the apply button can show, if BCanApply; with false only
                // the invite button can show, if BCanInvite.
                CommonDesigner.SetObjectVisable(m_uiApplyBtn, bApply && m_aSwornApplyModel.BCanApply);
                CommonDesigner.SetObjectVisable(m_uiInvite, !bApply && m_aSwornApplyModel.BCanInvite);
            }
            else{
                CommonDesigner.SetObjectVisable(m_uiApplyBtn, false);
                CommonDesigner.SetObjectVisable(m_uiInvite, false);
            }
        }

        void OnClickApply(GameObject go)
        {
            if( EventOnClick != null){
                // Apply and invite pass the same role id to the same callback, so the receiver
                // cannot tell from the argument which button was pressed.
                EventOnClick(m_aSwornApplyModel.aPlayerModel.nRoleId);
            }
        }

        void OnClickInvite(GameObject go)
        {
            if (EventOnClick != null)
            {
                EventOnClick(m_aSwornApplyModel.aPlayerModel.nRoleId);
            }
        }
    }
}
