/*
 * Shows the team and friend auto-accept options. Init loads AutoAgreeInvite, AutoAgreeApply and
 * AgreeFirendApply from the logic object's SocializingConfigSetter into three toggles and attaches
 * one shared click handler to each. Any click writes all present toggles back to the config.
 * Release does nothing, since the board keeps no delegate to remove.
 */
using System;

namespace RENLABEX.Ui
{
    [Serializable]
    public class UiSocializingSettingBoard : UiSettingBoardBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自动同意被邀请入队")]
        private UIToggle m_uiAutoAgreeInvite = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自动同意申请入队")]
        private UIToggle m_uiAutoAgreeApply = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自动同意成为好友")]
        private UIToggle m_uiAgreeFirendApply = null;


        public override void Init(UiSettingLogic iLogic)
        {
            base.Init(iLogic);

            if (m_iLogic != null)
            {
                m_iLogic.CurrentConfigType = m_iLogic.SocializingConfigSetter;
                //数据初始化

                #region 自动同意被邀请入队
                if (m_uiAutoAgreeInvite != null)
                {
                    // A null toggle is skipped here and again in OnChangeSetting, so its setting
                    // is never read or written by this board.
                    m_uiAutoAgreeInvite.value = m_iLogic.SocializingConfigSetter.AutoAgreeInvite;
                    ToolsForUI.AddClickEvent(m_uiAutoAgreeInvite.gameObject, OnChangeSetting);
                }
                #endregion

                #region 自动同意申请入队
                if (m_uiAutoAgreeApply != null)
                {
                    m_uiAutoAgreeApply.value = m_iLogic.SocializingConfigSetter.AutoAgreeApply;
                    ToolsForUI.AddClickEvent(m_uiAutoAgreeApply.gameObject, OnChangeSetting);
                }
                #endregion

                #region 自动同意成为好友
                if (m_uiAgreeFirendApply != null)
                {
                    m_uiAgreeFirendApply.value = m_iLogic.SocializingConfigSetter.AgreeFirendApply;
                    ToolsForUI.AddClickEvent(m_uiAgreeFirendApply.gameObject, OnChangeSetting);
                }
                #endregion
            }
        }

        /// <summary>
        /// 改变系统设置 状态改变时
        /// </summary>
        private void OnChangeSetting(UnityEngine.GameObject go)
        {
            #region 自动同意被邀请入队
            // go is ignored: every present toggle is copied to the config on any click, so
            // clicking the invite toggle also rewrites the apply and friend values, unchanged.
            if (m_uiAutoAgreeInvite != null)
            {
                m_iLogic.SocializingConfigSetter.AutoAgreeInvite = m_uiAutoAgreeInvite.value;
            }
            #endregion

            #region 自动同意申请入队
            if (m_uiAutoAgreeApply != null)
            {
                m_iLogic.SocializingConfigSetter.AutoAgreeApply = m_uiAutoAgreeApply.value;
            }
            #endregion

            #region 自动同意成为好友
            if (m_uiAgreeFirendApply != null)
            {
                m_iLogic.SocializingConfigSetter.AgreeFirendApply = m_uiAgreeFirendApply.value;
            }
            #endregion
        }

        public override void Release()
        {

        }
    }
}
