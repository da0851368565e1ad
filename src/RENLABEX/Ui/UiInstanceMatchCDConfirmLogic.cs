/*
 * Logic for a countdown popup that asks the player to confirm or cancel entering a matched
 * instance or trial. Open(callback, type) fills the description text, button visibility, cancel
 * prompt id and auto-close time from InstanceLogic or TrialLogic, opens the window and then adds
 * the callback. Confirm calls the callbacks with true. Cancel first opens an ask box with
 * CancelTipsId, and only that box's confirm calls them with false. Both paths end by closing the
 * window.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using message;



namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境开启进入匹配倒计时等待逻辑
    /// 配置表：秘境组表-多语言表-文案表
    /// </summary>
    public class UiInstanceMatchCDConfirmLogic : BomberUiLogicBase
    {
        private const string const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CoutDownTipsWindow/ui_CountDownTipsWindow.prefab";

        #region 关闭时，回调

        /// <summary>
        /// Multicast delegate of confirm handlers; it is null after Close.
        /// </summary>
        private DelegateOnClickConfirm EventOnClickConfirm;

        #endregion

        private CMoudlePlay m_iMoudlePlay;

        #region 显示数据

        public string DescContent
        {
            get;
            private set;
        }

        public int AutoCloseTime
        {
            get;
            private set;
        }

        public bool ShowConfirmBtn
        {
            get;
            private set;
        }

        public bool ShowCancelBtn
        {
            get;
            private set;
        }

        public int CancelTipsId
        {
            get;
            private set;
        }

        #endregion


        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiInstanceMatchCDConfirmLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void Open(DelegateOnClickConfirm confirmEvent,InstanceMatchType type)
        {
            
            
            // A type other than LargeMatch or Trial sets none of the display properties, so the
            // values from the previous opening are shown.
            if (type == InstanceMatchType.LargeMatch)
            {
                #region 匹配秘境
                // The branches are checked in order, so a target type of Enter_Instance wins over
                // either waiting state.
                if (E_MatchTargetType.Enter_Instance == MoudlePlay.InstanceLogic.CurMatchTargetType)
                {
                    DescContent = CTools.GetTextByStrID(90094747);
                    ShowConfirmBtn = true;
                    ShowCancelBtn = true;
                }
                else if (E_MatchStateType.Matched_Waiting_Confirm == MoudlePlay.InstanceLogic.CurMatchStateType)
                {
                    // When either the instance or its group is missing from the tables,
                    // DescContent keeps its previous value while both buttons are still shown.
                    if (AData<InstanceData>.Dict.ContainsKey(MoudlePlay.InstanceLogic.InstanceId))
                    {
                        InstanceData aInstanceData = AData<InstanceData>.Dict[MoudlePlay.InstanceLogic.InstanceId];

                        if (AData<InstanceGroupData>.Dict.ContainsKey(aInstanceData.belong_group_id))
                        {
                            InstanceGroupData aInstanceGroupData = AData<InstanceGroupData>.Dict[aInstanceData.belong_group_id];

                            // The format text gets the group name and the difficulty name, both
                            // looked up as text ids.
                            DescContent = string.Format(CTools.GetTextByStrID(90090721), CTools.GetTextByStrID(aInstanceGroupData.instance_group_name), CTools.GetTextByStrID(aInstanceData.difficulty_name));
                        }
                    }
                    
                    ShowConfirmBtn = true;
                    ShowCancelBtn = true;
                }
                else if (E_MatchStateType.Matched_Waiting_Team_Confirm == MoudlePlay.InstanceLogic.CurMatchStateType)
                {
                    // Read from TxtData with the indexer, so this id must exist in the table; only
                    // the confirm button is shown in this state.
                    DescContent = AData<TxtData>.Dict[90090728].Txt;
                    ShowConfirmBtn = true;
                    ShowCancelBtn = false;
                }


                // CancelTipsId and AutoCloseTime are set for LargeMatch even when none of the
                // three states matched.
                CancelTipsId = 90090729;
                AutoCloseTime = MoudlePlay.InstanceLogic.MatchWaitingLastCDTime;
                #endregion
            }
            else if (type == InstanceMatchType.Trial)
            {
                #region 匹配当前试炼
                // The trial name is passed as the format argument of the text lookup.
                DescContent = CTools.GetTextByStrID(90100416, new object[] { MoudlePlay.TrialLogic.EnterTrialName });
                CancelTipsId = 90100428;
                ShowConfirmBtn = true;
                ShowCancelBtn = true;
                AutoCloseTime = MoudlePlay.TrialLogic.MatchWaitingLastCDTime;
                #endregion
            }
            
            Open();
            // Added after Open, whose close of a shown window clears the callbacks. Added with +=,
            // so each call adds another callback until Close clears them all.
            EventOnClickConfirm += confirmEvent;
        }

        public override void Open()
        {
            // Reopening closes first, and Close clears the callbacks of the earlier opening.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_StrWndPath, TUiResourceType.EUi);

            base.Open();
        }

        public override void Close()
        {
            EventOnClickConfirm = null;
            base.Close();
        }

        /// <summary>
        /// Calls every added callback with true, then closes, which drops them.
        /// </summary>
        public void ClickConfirmBtn()
        {
            if (EventOnClickConfirm != null)
            {
                EventOnClickConfirm(true);
            }
            Close();
        }

        /// <summary>
        /// No callback runs here; the ask box opens, and the window stays open until the box calls
        /// CancelBtnDelegate.
        /// </summary>
        public void ClickCancelBtn()
        {
            m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(CancelTipsId, CancelBtnDelegate);
        }

        private void CancelBtnDelegate()
        {
            if (EventOnClickConfirm != null)
            {
                EventOnClickConfirm(false);
            }
            Close();
        }

        /// <summary>
        /// 句柄
        /// </summary>
        /// <param name="value"></param>
        public delegate void DelegateOnClickConfirm(bool value);
    }
}
