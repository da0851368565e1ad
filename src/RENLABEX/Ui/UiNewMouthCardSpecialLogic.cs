/*
 * Backs the month-card privilege window and its route to the purchase screen. Open reloads the
 * window prefab. OpenBuyPanel reopens the welfare window and then raises the unlock logic's
 * EventRefreshType with MonthCard, the same steps UiNewMouthCardUnLockLogic.OnClickUnLock takes.
 */
using System;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 新月卡特权界面
    /// </summary>
    public class UiNewMouthCardSpecialLogic : UiFrameViewLogic
    {
        private CMoudlePlay m_iMoudlePlay;
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/ui_MonthlyCard_VipWindow.prefab";//月卡特权界面

        /// <summary>
        /// 登陆时设置状态的回调
        /// </summary>
        public Action EventRefreshState;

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
        public UiNewMouthCardSpecialLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 加载界面
        /// </summary>
        public override void Open()
        {
            // A repeated Open closes the shown window first.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public void OpenBuyPanel()
        {
            // Closing before Open gives a fresh open even when the welfare window is already
            // showing.
            if (MoudlePlay.UiWelfareWndLogic.IsShowing)
            {
                MoudlePlay.UiWelfareWndLogic.Close();
            }

            MoudlePlay.UiWelfareWndLogic.Open();
            // The event belongs to UiNewMouthCardUnLockLogic but is raised from here, after the
            // welfare window opens; it is skipped when nothing is subscribed.
            if (MoudlePlay.LogicNewMouthCard.UiNewMouthCardUnLockLogic.EventRefreshType != null)
            {
                MoudlePlay.LogicNewMouthCard.UiNewMouthCardUnLockLogic.EventRefreshType(E_WelfareEnmu.MonthCard);
            }


        }



    }

}
