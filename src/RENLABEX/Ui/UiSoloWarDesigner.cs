/*
 * Runs a one-on-one match screen. Init casts the window's logic to UiSoloWarLogic, initialises
 * both role panels, subscribes to four logic events and binds the click handlers. ShowFinished and
 * the EventWndRefresh event both run InitUI, which fills in the own role, the two achievement
 * reward rows, the opponent and the fight-button state in that order. Two repeating TimeCallBack
 * timers, keyed by the objects obj and LostTimeobj, keep the activity-time label and the match
 * countdown current. Most handlers refuse to act with a notice while CurMatchState is InTheMatch
 * or InTheBattle. Release undoes the Init subscriptions and stops both timers.
 */
#region using

using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
#endregion using

namespace RENLABEX.Ui
{
    public class UiSoloWarDesigner : NGUIDesignerBase
    {
        #region 主界面信息

        [Header("主界面信息")]
        [Header("自身角色信息")]
        [SerializeField]
        private UiSoloWarRolePanel m_uiMyRolePanel;
        [Header("对手角色信息")]
        [SerializeField]
        private UiSoloWarRolePanel m_uiOtherRolePanel;
        [Tooltip("活动时间提示")]
        [SerializeField]
        private UILabel m_uiPartyTimeTip;

        [Tooltip("开始匹配按钮")]
        [SerializeField]
        private UIButton m_btn_Fight;
        [Tooltip("按钮的文本")]
        [SerializeField]
        private UILabel m_btn_Fightlab;
        [Tooltip("按钮的背景颜色")]
        [SerializeField]
        private RenlabexUISprite m_spr_Fightbg;
        [Tooltip("匹配按钮上面的Lab，显示时间")]
        [SerializeField]
        private UILabel m_lab_TipTime;
        [Tooltip("等待进入战场的提示")]
        [SerializeField]
        private GameObject m_obj_WaitTip;
        [Tooltip("规则提示")]
        [SerializeField]
        private GameObject m_obj_Tip;
        /// <summary>
        /// Sprite ids passed to SetIcon by RefreshState: the yellow one is used while CurMatchState
        /// is InTheMatch, the blue one in every other state.
        /// </summary>
        const int Btn_blueID = 91203067;
        const int Btn_yellowID = 91203068;

        [Header("左侧按钮")]
        [Tooltip("返回按钮")]
        [SerializeField]
        GameObject m_objReturn;
        [Tooltip("奖励")]
        [SerializeField]
        GameObject m_objReward;
        [Tooltip("排行")]
        [SerializeField]
        GameObject m_objRank;
        [Tooltip("战绩")]
        [SerializeField]
        GameObject m_objRecord;
        #endregion 主界面信息

        #region 累胜相关
        [Header("中下边奖励相关")]
        [Tooltip("累战成就奖励")]
        [SerializeField]
        private UILabel m_lab_AttackAchievement;
        [Tooltip("累战成就奖励次数")]
        [SerializeField]
        private UILabel m_lab_AttackAchievementCount;
        [Tooltip("累战成就奖励物品的挂点")]
        [SerializeField]
        private UITable m_Tab_AttackAchievement;
        [Tooltip("累战成就奖励领取按钮")]
        [SerializeField]
        private GameObject m_Obj_AttackAchievementBtn;

        [Header("右下边奖励相关")]
        [Tooltip("累胜成就奖励")]
        [SerializeField]
        private UILabel m_lab_WinAchievement;
        [Tooltip("累胜成就奖励物品次数")]
        [SerializeField]
        private UILabel m_Tab_WinAchievementCount;
        [Tooltip("累胜成就奖励物品的挂点")]
        [SerializeField]
        private UITable m_Tab_WinAchievement;
        [Tooltip("累胜成就奖励领取按钮")]
        [SerializeField]
        private GameObject m_Obj_WinAchievementBtn;

        #endregion 累胜相关

        /// <summary>
        /// Result of casting UiLogic in Init. When the cast gives null, Init returns before wiring
        /// panels, events or clicks, and every other method reads the logic through this field.
        /// </summary>
        private UiSoloWarLogic m_iUiLogic = null;

        /// <summary>
        /// Set from LadderOpenAndEndTime in each SetAllData call. When it is non-null, SetAllData
        /// also forces the out-of-match state, and UpdateTime uses the countdown format instead of
        /// the next-open-time format.
        /// </summary>
        private ActivityTimeRange m_aEndTime;

        /// <summary>
        /// Achievement ids sent with the claim requests. SetAchievent updates each one only when
        /// the matching reward table is assigned, so a missing table leaves the previous id in
        /// place.
        /// </summary>
        int AttackAchievementID;
        int WinAchievementID;
        /// <summary>
        /// Reward item objects created under the two tables. They are passed to ClearObjList before
        /// each rebuild, so repeated refreshes replace the items instead of stacking them.
        /// </summary>
        List<GameObject> m_ltAddAchieventPanel;
        List<GameObject> m_ltWinAchieventPanel;
        /// <summary>
        /// Target server time in milliseconds for the match countdown, read by UpdateStateTipTime.
        /// RefreshState resets it to zero, and a zero value means no countdown timer is started.
        /// </summary>
        long LastTimePoint = 0;
        /// <summary>
        /// These objects serve only as owner keys for TimeCallBack, so the activity timer (obj) and
        /// the match countdown (LostTimeobj) can be stopped independently.
        /// </summary>
        private object obj = new object();
        private object LostTimeobj = new object();
        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiSoloWarLogic;

            if (m_iUiLogic == null)
            {
                return;
            }

            // Each role panel gets this window's logic before Init. Its data arrives later through
            // SetData in SetAllData and SetRightRoleData.
            if (m_uiMyRolePanel != null)
            {
                m_uiMyRolePanel.UiLogic = UiLogic;
                m_uiMyRolePanel.Init();
            }
            if (m_uiOtherRolePanel != null)
            {
                m_uiOtherRolePanel.UiLogic = UiLogic;
                m_uiOtherRolePanel.Init();
            }

            // EventRefreshState updates only the button area. EventWndRefresh repeats the full
            // InitUI pass. EventRefreshAchievent passes the two achievement infos straight to
            // SetAchievent. EventRefreshOtherRole redraws only the opponent.
            m_iUiLogic.EventRefreshState += RefreshState;
            m_iUiLogic.EventWndRefresh += InitUI;
            m_iUiLogic.EventRefreshAchievent += SetAchievent;
            m_iUiLogic.EventRefreshOtherRole += SetRightRoleData;
            ToolsForUI.AddClickEvent(m_btn_Fight, OnClickFight);
            ToolsForUI.AddClickEvent(m_objRank, OnClickRank);
            ToolsForUI.AddClickEvent(m_objReward, OnClickReward);
            ToolsForUI.AddClickEvent(m_obj_Tip, OnClickHelp);
            ToolsForUI.AddClickEvent(m_objRecord, OnClickRecord);
            ToolsForUI.AddClickEvent(m_objReturn, OnClickReturn);
            ToolsForUI.AddClickEvent(m_Obj_AttackAchievementBtn, OnClickAttackReward);
            ToolsForUI.AddClickEvent(m_Obj_WinAchievementBtn, OnClickWinReward);

        }

        /// <summary>
        /// The first data fill happens here, after the window has finished showing, not in Init.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            InitUI();
        }

        public override void Release()
        {
            if (m_uiMyRolePanel != null)
            {
                m_uiMyRolePanel.Release();
            }

            if (m_uiOtherRolePanel != null)
            {
                m_uiOtherRolePanel.Release();
            }
            // These removals mirror the four subscriptions made in Init; without them the logic
            // would keep calling into a released window.
            m_iUiLogic.EventRefreshState -= RefreshState;
            m_iUiLogic.EventWndRefresh -= InitUI;
            m_iUiLogic.EventRefreshAchievent -= SetAchievent;
            m_iUiLogic.EventRefreshOtherRole -= SetRightRoleData;
            // Both repeating timers are stopped so their callbacks no longer write to labels after
            // the window is gone.
            TimeCallBack.StopAllSelf(obj);
            TimeCallBack.StopAllSelf(LostTimeobj);
            base.Release();
        }

        /// <summary>
        /// RefreshState runs last because SetAllData may first reset the match state to
        /// OutTheMatch, and the button must reflect the final state.
        /// </summary>
        private void InitUI()
        {
            SetAllData();
            SetAchievent(m_iUiLogic.MoudlePlay.LogicSoloWar.SoloWarMianInfo.JoinAchievent,
                         m_iUiLogic.MoudlePlay.LogicSoloWar.SoloWarMianInfo.AddWinAchievent);
            SetRightRoleData();
            RefreshState();

        }

        private void SetRightRoleData()
        {
            if (m_uiOtherRolePanel != null)
            {
                m_uiOtherRolePanel.SetData(m_iUiLogic.MoudlePlay.LogicSoloWar.SoloWarMianInfo.OtherRole);

            }
        }

        private void SetAllData()
        {
            if (m_uiPartyTimeTip != null)
            {
                m_uiPartyTimeTip.gameObject.SetActive(true);
                // When an open and end time range exists, the match state is set to OutTheMatch
                // before RefreshState reads it.
                m_aEndTime = m_iUiLogic.LadderOpenAndEndTime;
                if (m_aEndTime != null)
                {
                    m_iUiLogic.SetCurMatchState(ESoloWar1V1State.eSoloWarState_OutTheMatch);
                }
                // The direct call fills the label at once; the repeating timer registered under
                // obj then keeps refreshing it.
                UpdateTime(null);
                TimeCallBack.BeginForNormalCallBack(obj, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }

            if (m_uiMyRolePanel != null)
            {
                m_uiMyRolePanel.SetData(m_iUiLogic.MoudlePlay.LogicSoloWar.SoloWarMianInfo.SelfRole);

            }
        }
        #region 下方按钮逻辑
        /// <summary>
        /// Returns early if the wait tip, the time label or the button label is missing. Otherwise
        /// it sets the button colour, shows the fight button in every state except InTheBattle, and
        /// shows the wait tip only in InTheBattle.
        /// </summary>
        void RefreshState()
        {
            if (m_obj_WaitTip == null || m_lab_TipTime == null || m_btn_Fightlab == null)
            {
                return;
            }
            ESoloWar1V1State state = m_iUiLogic.CurMatchState;
            int icon = state == ESoloWar1V1State.eSoloWarState_InTheMatch ? Btn_yellowID : Btn_blueID;
            SetIcon(m_spr_Fightbg, icon);

            //等于战场中的时候，隐藏  按钮
            ToolsForUI.FastSetActive(m_btn_Fight, state != ESoloWar1V1State.eSoloWarState_InTheBattle);
            ToolsForUI.FastSetActive(m_obj_WaitTip, state == ESoloWar1V1State.eSoloWarState_InTheBattle);
            // Cleared before the switch, so only the InTheMatch branch can arm the countdown
            // below.
            LastTimePoint = 0;

            switch (state)
            {
                case ESoloWar1V1State.eSoloWarState_OutTheMatch:
                    {
                        m_btn_Fightlab.text = CTools.GetTextByStrID(90175967);
                        m_lab_TipTime.text = string.Empty;
                    }
                    break;
                case ESoloWar1V1State.eSoloWarState_InTheMatch:
                    {
                        m_btn_Fightlab.text = CTools.GetTextByStrID(90175988);
                        // StateUseTime is used as an absolute server time in milliseconds;
                        // UpdateStateTipTime subtracts CurServerTimeMS from it.
                        LastTimePoint = m_iUiLogic.MoudlePlay.LogicSoloWar.StateUseTime;
                    }
                    break;
                case ESoloWar1V1State.eSoloWarState_InTheBattle:
                    {
                        m_btn_Fightlab.text = string.Empty;
                        m_lab_TipTime.text = string.Empty;
                    }
                    break;
                default:
                    break;
            }

            // For example, in InTheMatch with a non-zero StateUseTime, the label is filled
            // immediately and then refreshed by the repeating timer under LostTimeobj. In any
            // other state LastTimePoint stays 0 and no timer starts.
            if (LastTimePoint != 0)
            {
                UpdateStateTipTime(LostTimeobj);
                TimeCallBack.BeginForNormalCallBack(LostTimeobj, 1, UpdateStateTipTime, TimeCallBack.E_Style.E_Style_Repeat);

            }
        }
        /// <summary>
        /// Both infos must be non-null or nothing is updated. _AddInfo drives the win row and
        /// _JoinInfo drives the attack row. Each row shows its claim button once the current count
        /// reaches the maximum: 5/5 shows it and 4/5 hides it.
        /// </summary>
        void SetAchievent(CSoloWarAchieventInfo _JoinInfo, CSoloWarAchieventInfo _AddInfo)
        {
            if (_JoinInfo == null || _AddInfo == null)
            {
                return;
            }

            //设置右侧的胜利相关的数据
            ToolsForUI.FastSetActive(m_Obj_WinAchievementBtn, _AddInfo.m_CurBattleCount >= _AddInfo.m_MaxBattleCount);
            if (m_lab_WinAchievement != null)
            {
                m_lab_WinAchievement.text = CTools.GetTextByStrID(90175970, _AddInfo.m_MaxBattleCount);
            }

            if (m_Tab_WinAchievementCount != null)
            {
                // Progress text as current/maximum, for example "3/10".
                m_Tab_WinAchievementCount.text = string.Format("{0}/{1}", _AddInfo.m_CurBattleCount, _AddInfo.m_MaxBattleCount);

            }

            //右侧 ------END 

            String strPath;
            if (m_Tab_WinAchievement != null)
            {
                WinAchievementID = _AddInfo.AchieventID;
                List<IdAndIntValue> tempItems = _AddInfo.lt_Items;

                if (tempItems != null)
                {
                    GameObject tempGb = null;
                    UiItemCommonPanel temp = null;
                    // Earlier item objects are released and a fresh list is started. This happens
                    // only when the new info carries an item list; with a null list the old items
                    // stay.
                    ToolsForUI.ClearObjList(ref m_ltWinAchieventPanel, m_iUiLogic);
                    m_ltWinAchieventPanel = new List<GameObject>();

                    // At most three rewards are shown: a list of 5 items gives count 3, and a list
                    // of 2 gives count 2.
                    int count = tempItems.Count > 3 ? 3 : tempItems.Count;
                    //00/00.当前加载物品奖励
                    for (int i = 0; i < count; i++)
                    {
                        strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";

                        tempGb = m_iUiLogic.AddPanelWithPathAndLoacalData(strPath,
                            m_Tab_WinAchievement.transform);
                        if (tempGb != null)
                        {
                            temp = tempGb.GetComponent<UiItemCommonPanel>();
                            if (temp != null)
                            {
                                temp.gameObject.SetActive(true);
                                temp.UiLogic = m_iUiLogic;
                                temp.Setup(tempItems[i].nID, tempItems[i].nValue, false);
                                temp.EventOnSelected = OnClickSelectedItem;
                            }
                            // The object is recorded even when it lacks UiItemCommonPanel, so the
                            // next ClearObjList still removes it.
                            m_ltWinAchieventPanel.Add(tempGb);
                        }

                    }
                }

                // The table lays out its children again after they change; this also runs when no
                // item list was given.
                m_Tab_WinAchievement.Reposition();
            }




            // Attack row, the same steps as the win row, driven by _JoinInfo.
            ToolsForUI.FastSetActive(m_Obj_AttackAchievementBtn, _JoinInfo.m_CurBattleCount >= _JoinInfo.m_MaxBattleCount);
            if (m_lab_AttackAchievement != null)
            {
                m_lab_AttackAchievement.text = CTools.GetTextByStrID(90175969, _JoinInfo.m_MaxBattleCount);
            }

            if (m_lab_AttackAchievementCount != null)
            {
                m_lab_AttackAchievementCount.text = string.Format("{0}/{1}", _JoinInfo.m_CurBattleCount, _JoinInfo.m_MaxBattleCount);
            }

            //左侧 ----BEGIN
            if (m_Tab_AttackAchievement != null)
            {
                AttackAchievementID = _JoinInfo.AchieventID;
                List<IdAndIntValue> tempItems = _JoinInfo.lt_Items;

                if (tempItems != null)
                {
                    GameObject tempGb = null;
                    UiItemCommonPanel temp = null;
                    ToolsForUI.ClearObjList(ref m_ltAddAchieventPanel, m_iUiLogic);
                    m_ltAddAchieventPanel = new List<GameObject>();

                    int count = tempItems.Count > 3 ? 3 : tempItems.Count;
                    //00/00.当前加载物品奖励
                    for (int i = 0; i < count; i++)
                    {
                        strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";

                        tempGb = m_iUiLogic.AddPanelWithPathAndLoacalData(strPath,
                            m_Tab_AttackAchievement.transform);
                        if (tempGb != null)
                        {
                            temp = tempGb.GetComponent<UiItemCommonPanel>();
                            if (temp != null)
                            {
                                temp.gameObject.SetActive(true);
                                temp.UiLogic = m_iUiLogic;
                                temp.Setup(tempItems[i].nID, tempItems[i].nValue, false);
                                temp.EventOnSelected = OnClickSelectedItem;
                            }
                            m_ltAddAchieventPanel.Add(tempGb);
                        }

                    }
                }
                m_Tab_AttackAchievement.Reposition();
            }
            //左侧 ----END
        }

        /// <summary>
        /// The item's toggle is turned back off so the item does not stay selected after its
        /// details are shown. The item's Meta is then passed on to OnClickItem.
        /// </summary>
        void OnClickSelectedItem(UiItemCommonPanel panel)
        {
            //显示完数值  把 toggle 在改成 false
            if (panel.uiToggle != null)
            {
                panel.uiToggle.Set(false);
            }

            m_iUiLogic.OnClickItem(panel.CellData.Meta);
        }



        //为时间刷新
        void UpdateStateTipTime(object iTarget)
        {

            // Remaining whole seconds, truncated toward zero. For example, a target of 1,000,000
            // ms at a server time of 995,500 ms gives 4500 / 1000 = 4. A difference of -300 ms
            // still gives 0, so the timer stops only once the target is a full second or more in
            // the past.
            long LostValue = (LastTimePoint - m_iUiLogic.MoudlePlay.Master.CurServerTimeMS) / 1000;
            if (LostValue < 0)
            {
                LostValue = 0;
                TimeCallBack.StopAllSelf(LostTimeobj);
                m_lab_TipTime.text = string.Empty;
            }
            else
            {
                m_lab_TipTime.text = CTools.GetTextByStrID(90175964, LostValue);
            }

        }

        /// <summary>
        /// 时间计时
        /// </summary>
        /// <param name="iTarget"></param>
        private void UpdateTime(object iTarget)
        {
            // Remaining seconds until EndTime. A negative value is clamped to 0 and the timer
            // stops, but this call still writes the final text.
            long nTimeLost = m_iUiLogic.EndTime - m_iUiLogic.MoudlePlay.Master.CurServerTime;
            if (nTimeLost < 0)
            {
                nTimeLost = 0;
                TimeCallBack.StopAllSelf(obj);
            }
            // With a time range, the text shows the remaining time and the next open time; without
            // one, it shows only the next open time.
            if (m_aEndTime != null)
            {
                m_uiPartyTimeTip.text = string.Format(CTools.GetTextByStrID(90092216),
                    CTools.Get00_00TimeFormatBySeconds((int)nTimeLost),
                    CTools.GetTime00_00byStr(m_iUiLogic.NextOpenTime));
            }
            else
            {
                m_uiPartyTimeTip.text = CTools.GetTextByStrID(90097512, CTools.GetTime00_00byStr(m_iUiLogic.NextOpenTime));
            }
        }


        #endregion 下方按钮逻辑
        #region 按钮点击

        /// <summary>
        /// 胜利累战点击领取
        /// </summary>
        /// <param name="go"></param>
        private void OnClickWinReward(GameObject go)
        {
            // Refused with a notice during matching or battle. Otherwise it requests the win-row
            // reward with type 4 and the id stored by SetAchievent.
            if (m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheMatch || m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheBattle)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90175989);
                return;
            }
            m_iUiLogic.MoudlePlay.LogicSoloWar.SendCGetPVPRewardsMsg2549(4, WinAchievementID);
        }

        /// <summary>
        /// 参与就累战点击领取
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAttackReward(GameObject go)
        {
            // Same gate as the win claim; it requests the attack-row reward with type 3 and
            // AttackAchievementID.
            if (m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheMatch || m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheBattle)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90175989);
                return;
            }
            m_iUiLogic.MoudlePlay.LogicSoloWar.SendCGetPVPRewardsMsg2549(3, AttackAchievementID);
        }

        /// <summary>
        /// The only handler that acts in every match state without a check.
        /// </summary>
        private void OnClickReturn(GameObject go)
        {
            m_iUiLogic.OnClickRetrun();
        }
        private void OnClickRecord(GameObject go)
        {
            if (m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheMatch || m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheBattle)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90175989);
                return;
            }
            m_iUiLogic.OpenBattleRecordUI();
        }
        private void OnClickReward(GameObject go)
        {
            if (m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheMatch || m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheBattle)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90175989);
                return;
            }
            m_iUiLogic.OpenRewardWndUI();
        }

        private void OnClickRank(GameObject go)
        {
            if (m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheMatch || m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheBattle)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90175989);
                return;
            }
            m_iUiLogic.OpenRankUI();
        }

        /// <summary>
        /// Out of the match it sends the match request. While matching it shows the notice. In any
        /// other state nothing happens, and in InTheBattle the button is hidden anyway.
        /// </summary>
        private void OnClickFight(GameObject go)
        {
            switch (m_iUiLogic.CurMatchState)
            {
                case ESoloWar1V1State.eSoloWarState_OutTheMatch:
                    m_iUiLogic.SendCStartPVPMatchMsg2537();
                    break;
                case ESoloWar1V1State.eSoloWarState_InTheMatch:
                    m_iUiLogic.MoudlePlay.ShowNotice(90175989);
                    break;
                default:
                    break;
            }
        }

        private void OnClickHelp(GameObject go)
        {
            if (m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheMatch || m_iUiLogic.CurMatchState == ESoloWar1V1State.eSoloWarState_InTheBattle)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(90175989);
                return;
            }
            m_iUiLogic.OpenHelpTip();
        }
        #endregion 按钮点击

    }
}
