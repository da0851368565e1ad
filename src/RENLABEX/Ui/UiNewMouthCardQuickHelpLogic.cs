/*
 * Drives the quick-help window, which shows a pool of help entries the user can help directly. It
 * subscribes to the same month-card logic events as UiNewMouthCardHelpLogic, so while both windows
 * are open a single 2703 response rebuilds both lists. This class raises EventQuickRefreshList
 * instead of EventRefreshList. Open and Close pair the subscriptions, a success notice requests
 * the list again, and the help counts are read live from NewMouthCardMianInfo.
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
    /// 新月卡快捷助力
    /// </summary>
    public class UiNewMouthCardQuickHelpLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/ui_MonthlyCard_HelpTipsWindow.prefab";//助力商品池
        public const string const_strHelpItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_HelpTips_List.prefab";//助力商品池的Item
        /// <summary>
        /// 月卡模块逻辑
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiNewMouthCardQuickHelpLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Raised after each rebuild of MouthCardHelp; it is null-checked first, so it can have no
        /// subscribers.
        /// </summary>
        public Action EventQuickRefreshList;

        /// <summary>
        /// Set to null in Close and recreated empty by the MouthCardHelp getter when next read.
        /// </summary>
        private List<NewMouthCardHelpInfo> m_MouthCardHelps;
        /// <summary>
        /// 快捷助力池 （快捷助力 5）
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
                // HelpOtherAllCount minus HelpOtherCount, for example 4 and 4 give 0; the help
                // windows in these files use the same formula.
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
        /// 加载界面
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                // Closing before resubscribing keeps each handler attached once, however many
                // times Open is called.
                Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strHelpItemPath, TUiResourceType.EPanel);
            // These handlers stay attached to the month-card logic's events until Close removes
            // them.
            MoudlePlay.LogicNewMouthCard.EventRefreshHelpList += HandleHelpList;
            MoudlePlay.LogicNewMouthCard.EventRefrehHlepOtherSucess += HandleHelpOtherSucess;
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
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
            // The result arrives later through HandleHelpList, not as a return value.
            MoudlePlay.LogicNewMouthCard.SendCRequestMonthCardHelpListMsg2702();
        }

        /// <summary>
        /// 收到助力池消息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleHelpList(SResponseMonthCardHelpListMsg2703 msg)
        {
            // The list is rebuilt from scratch rather than merged, so entries the server no longer
            // returns disappear.
            MouthCardHelp.Clear();            
            for (int i = 0; i < msg.helpInfos.Count; ++i)
            {
                NewMouthCardHelpInfo newMouthCard = new NewMouthCardHelpInfo(msg.helpInfos[i]);
                MouthCardHelp.Add(newMouthCard);
            }
            if (EventQuickRefreshList != null)
            {
                EventQuickRefreshList();
            }
        }

        /// <summary>
        /// 助力成功
        /// </summary>
        private void HandleHelpOtherSucess()
        {
            RENLABEXDebug.LogError("助力成功");
            // Requests the pool again after a successful help so the list shows the updated state.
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
