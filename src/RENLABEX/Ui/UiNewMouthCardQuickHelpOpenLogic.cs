/*
 * Shows one help entry taken from a 2705 response and lets the user help it. OpenUI closes any
 * open instance, wraps the message's helpInfo in a NewMouthCardHelpInfo and then opens the window.
 * Close discards that entry, so HelpInfo holds a value only between OpenUI and Close. SendHelpMsg
 * sends the help message for the held entry's helpID.
 */
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 新月卡快捷助力
    /// </summary>
    public class UiNewMouthCardQuickHelpOpenLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
  
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/ui_MonthlyCard_HelpItemWindow.prefab";//月卡发起助力窗口

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiNewMouthCardQuickHelpOpenLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Set only by OpenUI and reset to null by Close.
        /// </summary>
        private NewMouthCardHelpInfo m_HelpInfo;

        /// <summary>
        /// 助力数据
        /// </summary>
        public NewMouthCardHelpInfo HelpInfo
        {
            get
            {
                return m_HelpInfo;
            }
         
        }

        /// <summary>
        /// 当前助力其他次数
        /// </summary>
        public int CurHelpOtherCount
        {
            get
            {
                return MoudlePlay.LogicNewMouthCard.NewMouthCardMianInfo.HelpOtherAllCount - MoudlePlay.LogicNewMouthCard.NewMouthCardMianInfo.HelpOtherCount;
            }
        }

        /// <summary>
        /// 所有助力其他次数
        /// </summary>
        public int AllHelpOtherCount
        {
            get
            {
                return MoudlePlay.LogicNewMouthCard.NewMouthCardMianInfo.HelpOtherAllCount;
            }
        }

        public void OpenUI(SResponseMonthCardHelpInfoMsg2705 msg)
        {
            if (IsShowing)
            {
                // Close has to run before the assignment because it sets m_HelpInfo to null. When
                // Open runs next, the window is no longer showing, so its own Close check does not
                // wipe the new entry.
                Close();
            }
            m_HelpInfo = new NewMouthCardHelpInfo(msg.helpInfo);
            Open();
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // Calling Open directly while the window is showing goes through Close and leaves
            // HelpInfo null; OpenUI is the entry point that sets it.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            m_HelpInfo = null;
            base.Close();
        }

        /// <summary>
        /// 发送助力消息
        /// </summary>
        public void SendHelpMsg()
        {
            // Needs HelpInfo to be set, so it must be called after OpenUI and before Close.
            MoudlePlay.LogicNewMouthCard.SendCMonthCardHelpMsg2698(m_HelpInfo.helpID);
        }


    }
}
