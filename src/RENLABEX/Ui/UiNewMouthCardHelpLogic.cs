/*
 * Drives the window that lists help-pool entries and lets the user help one of them. Open
 * subscribes two handlers to events on the month-card logic and Close removes them, so those
 * handlers run only while the window is open. A list response rebuilds MouthCardHelp and raises
 * EventRefreshList. A help-success notice sends a fresh list request, so the cycle runs send help,
 * success, request list, rebuild. The count properties read NewMouthCardMianInfo on every access
 * and cache nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 邀请弹出助力框
    /// </summary>
    public class UiNewMouthCardHelpLogic : UiFrameViewLogic
    {
        private CMoudlePlay m_iMoudlePlay;
        
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/ui_MonthlyCard_HelpWindow.prefab";//助力弹出框
        public const string const_strCommonItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_Help_List.prefab";//助力弹出框的CommonItem

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiNewMouthCardHelpLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Raised with no arguments after MouthCardHelp has been rebuilt; it is null-checked, so
        /// having no subscriber is fine.
        /// </summary>
        public Action EventRefreshList;

        /// <summary>
        /// Set to null by Close; the MouthCardHelp getter then recreates it empty on next access.
        /// </summary>
        private List<NewMouthCardHelpInfo> m_MouthCardHelps;
        /// <summary>
        /// 邀请助力池 （邀请别人 1~99）
        /// </summary>
        public List<NewMouthCardHelpInfo> MouthCardHelp
        {
            get
            {
                if (m_MouthCardHelps == null)
                {
                    m_MouthCardHelps = new List<NewMouthCardHelpInfo>();
                }
                return m_MouthCardHelps;
            }
        }

        /// <summary>
        /// 当前助力其他次数
        /// </summary>
        public int CurHelpOtherCount
        {
            get
            {
                // HelpOtherAllCount minus HelpOtherCount, for example 5 and 2 give 3; read live on
                // every access.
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

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // Closing first unsubscribes the handlers, so the += lines below never leave a handler
            // attached twice after a repeated Open.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strCommonItemPath, TUiResourceType.EPanel);
            MoudlePlay.LogicNewMouthCard.EventRefreshHelpList += HandleHelpList;
            MoudlePlay.LogicNewMouthCard.EventRefrehHlepOtherSucess += HandleHelpOtherSucess;
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // Pairs with the subscriptions in Open; once this runs, a list response no longer
            // reaches this object, and the old list is dropped.
            m_MouthCardHelps = null;
            MoudlePlay.LogicNewMouthCard.EventRefreshHelpList -= HandleHelpList;
            MoudlePlay.LogicNewMouthCard.EventRefrehHlepOtherSucess -= HandleHelpOtherSucess;
            base.Close();
        }

        /// <summary>
        /// 发送助力请求
        /// </summary>
        public void SendGetHelpLisMsg()
        {
            // Only sends the request; the list is filled later, when the 2703 response reaches
            // HandleHelpList through the subscribed event.
            MoudlePlay.LogicNewMouthCard.SendCRequestMonthCardHelpListMsg2702();
        }

        /// <summary>
        /// 收到助力池消息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleHelpList(SResponseMonthCardHelpListMsg2703 msg)
        {
            // The list is cleared and rebuilt in server order, one NewMouthCardHelpInfo per entry.
            // An empty helpInfos leaves it empty and still raises the refresh.
            MouthCardHelp.Clear();            
            for (int i = 0; i < msg.helpInfos.Count; ++i)
            {
                NewMouthCardHelpInfo newMouthCard = new NewMouthCardHelpInfo(msg.helpInfos[i]);
                MouthCardHelp.Add(newMouthCard);
            }
            if (EventRefreshList != null)
            {
                EventRefreshList();
            }
        }

        /// <summary>
        /// 助力成功
        /// </summary>
        private void HandleHelpOtherSucess()
        {
            RENLABEXDebug.LogError("助力成功");
            // Requests the pool again so it reflects the help just given; the reply comes back
            // through HandleHelpList.
            SendGetHelpLisMsg();
        }

        /// <summary>
        /// 助力
        /// </summary>
        /// <param name="_Helpid">助力id</param>
        public void SendHelpOther(int _Helpid)
        {
            //发送助力消息
            MoudlePlay.LogicNewMouthCard.SendCMonthCardHelpMsg2698(_Helpid);
        }


    }
}
