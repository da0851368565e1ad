/*
 * Chase-dragon task page, with a task list on the left and an award list on the right. Init calls
 * the base Init, subscribes RefreshUI and SetRightUI to the logic's data and award events, and
 * requests static data. It also sets the point label, starts the end-time countdown and picks the
 * reset labels. RefreshUI rebuilds both lists from ChaseDragonInfo, which is fetched again on
 * every access by the current operational type. Update recounts the time left about once a second
 * until the activity ends, and RestThePanel clears both lists and unsubscribes.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;
using message;
using ProtoBuf;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI-追龙任务界面
    /// </summary>
    public class UiOperateActivityChaseDragonTaskPanel : UiOperaActivityPanelBase
    {
        /// <summary>
        /// 左边-模板挂点
        /// </summary>
        [SerializeField]
        [Header("左边-模板挂点")]
        private UITable theLeftPanel_ts;

        /// <summary>
        /// 右边-模板挂点
        /// </summary>
        [SerializeField]
        [Header("右边-模板挂点")]
        private UITable theRightPanel_ts;

        /// <summary>
        /// 左边-UIScrollView
        /// </summary>
        [SerializeField]
        [Header("左边-UIScrollView")]
        private UIScrollView the_LeftUIScrollView;

        /// <summary>
        /// 右边-UIScrollView
        /// </summary>
        [SerializeField]
        [Header("右边-UIScrollView")]
        private UIScrollView the_RightUIScrollView;

        /// <summary>
        /// 左边活动重置lable
        /// </summary>
        [SerializeField]
        [Header("左边活动重置lable")]
        private UILabel ResetTimeLabel;
        /// <summary>
        /// 右边活动重置lable
        /// </summary>
        [SerializeField]
        [Header("右边活动重置lable")]
        private UILabel ResetRightTimeLabel;
        /// <summary>
        /// 倒计时lable
        /// </summary>
        [SerializeField]
        [Header("倒计时lable")]
        private UILabel CountDownTimeLabel;

        /// <summary>
        /// 当前寻龙点数lable
        /// </summary>
        [SerializeField]
        [Header("当前寻龙点数lable")]
        private UILabel CurChaseDragonPointLabel;

        /// <summary>
        /// UI logic passed to the list helpers and read for window depth.
        /// </summary>
        private UiOperateActivityLogic mLogic;

        /// <summary>
        /// Item lists rebuilt from scratch on each refresh through ClearPanelList and AddPanelList.
        /// </summary>
        private List<UiOperateActivityChaseDragonTaskLeftItemPanel> ltLeft;
        private List<UiOperateActivityChaseDragonTaskRightItemPanel> ltRight;
        private CLogicOperateActivity LogicOpreateActivity
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity; }
        }

        /// <summary>
        /// Not cached: every read asks the logic again, so values reflect its latest data.
        /// </summary>
        private CLogicOperateActivity.CChaseDragonActivityInfo ChaseDragonInfo
        {
            get 
            {
                return LogicOpreateActivity.GetChaseDragonInfoByType(LogicOpreateActivity.CurOperationalType);
            }
        }

        public override void Release()
        {
            // Resetting first clears items and unsubscribes the events before the base clears its
            // info.
            RestThePanel();
            base.Release();
        }

        public override void RestThePanel()
        {
            ToolsForUI.ClearPanelList(ref ltLeft, mLogic);
            ToolsForUI.ClearPanelList(ref ltRight, mLogic);

            // These pair with the subscriptions in Init. The base SetRootActive(false) calls this
            // method, so switching away from the page stops refreshes.
            LogicOpreateActivity.EventRefreshDragonDataNotify -= RefreshUI;
            LogicOpreateActivity.EventRefreshDragonAwardNotify -= SetRightUI;
            if (the_LeftUIScrollView != null)
            {
                the_LeftUIScrollView.ResetPosition();
            }
            if (the_RightUIScrollView != null)
            {
                the_RightUIScrollView.ResetPosition();
            }
        }

        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);

            if (the_LeftUIScrollView != null)
            {
                // Scroll panels sit one depth above the window so their content draws over it.
                the_LeftUIScrollView.panel.depth = (nDepth + 1);
            }
            if (the_RightUIScrollView != null)
            {
                the_RightUIScrollView.panel.depth = (nDepth + 1);
            }
        }

        public override void Init(UiOperateActivityLogic iLogic, int _TheIndex)
        {
            base.Init(iLogic, _TheIndex);
            mLogic = iLogic;

            if (CurChaseDragonPointLabel != null)
            {
                CurChaseDragonPointLabel.text = ChaseDragonInfo.curDragonPoint.ToString();
            }

            // Subscriptions come before the request so a reply raised during or after it reaches
            // RefreshUI.
            LogicOpreateActivity.EventRefreshDragonDataNotify += RefreshUI;
            LogicOpreateActivity.EventRefreshDragonAwardNotify += SetRightUI;
            LogicOpreateActivity.AskForChaseDragonStaticData(ActivityID);

            if (CountDownTimeLabel != null)
            {
                CountDownTimeLabel.text = string.Empty;
            }
            // Converts end and server-now milliseconds to DateTime; the call sets bActivityEnd by
            // ref. If the activity is already over, the end text shows and Update does no further
            // work.
            aEnd = CTools.ConvertIntMsDateTime(ChaseDragonInfo.EndTimeMS);
            aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref bActivityEnd);
            if (bActivityEnd && CountDownTimeLabel != null)
            {
                CountDownTimeLabel.text = CTools.GetTextByStrID(90161349);
            }
            // The countdown label stays empty until Update has gathered one second.
            fCountingDown = 0f;

            // The left reset text comes from the first task's refresh_type, 0 or 1. Any other
            // value, or no tasks, leaves the id at 0, and the label is cleared when id 0 is not in
            // the text table.
            int Txtid = 0;
            if (ChaseDragonInfo.ltChaseDrgonTask != null && ChaseDragonInfo.ltChaseDrgonTask.Count > 0 && ChaseDragonInfo.ltChaseDrgonTask[0].taskdata != null)
            {
                if (ChaseDragonInfo.ltChaseDrgonTask[0].taskdata.refresh_type == 0)
                {
                    Txtid = 90161765;
                }
                else if (ChaseDragonInfo.ltChaseDrgonTask[0].taskdata.refresh_type == 1)
                {
                    Txtid = 90161764;
                }
            }
            if (ResetTimeLabel != null)
            {
                if (AData<TxtData>.Dict.ContainsKey(Txtid))
                {
                    ResetTimeLabel.text = AData<TxtData>.Dict[Txtid].Txt;
                }
                else
                {
                    ResetTimeLabel.text = string.Empty;
                }
            }

            // The right reset text follows the same rule, based on the first award's refresh_type.
            Txtid = 0;
            if (ChaseDragonInfo.ltChaseDrgonAward != null && ChaseDragonInfo.ltChaseDrgonAward.Count > 0 && ChaseDragonInfo.ltChaseDrgonAward[0].data != null)
            {
                if (ChaseDragonInfo.ltChaseDrgonAward[0].data.refresh_type == 0)
                {
                    Txtid = 90161763;
                }
                else if (ChaseDragonInfo.ltChaseDrgonAward[0].data.refresh_type == 1)
                {
                    Txtid = 90161762;
                }
            }
            if (ResetRightTimeLabel != null)
            {
                if (AData<TxtData>.Dict.ContainsKey(Txtid))
                {
                    ResetRightTimeLabel.text = AData<TxtData>.Dict[Txtid].Txt;
                }
                else
                {
                    ResetRightTimeLabel.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// After a data notify both lists are rebuilt and scrolled back to their start.
        /// </summary>
        private void RefreshUI()
        {
            SetLeftUI();
            if (the_LeftUIScrollView != null)
            {
                the_LeftUIScrollView.ResetPosition();
            }

            SetRightUI();
            if (the_RightUIScrollView != null)
            {
                the_RightUIScrollView.ResetPosition();
            }

            if (CurChaseDragonPointLabel != null)
            {
                CurChaseDragonPointLabel.text = ChaseDragonInfo.curDragonPoint.ToString();
            }
        }

        private void SetLeftUI()
        {
            ToolsForUI.ClearPanelList(ref ltLeft, mLogic);
            if (theLeftPanel_ts != null)
            {
                // One item is made per task, and SetupLeftItem fills each one by index.
                ToolsForUI.AddPanelList(ref ltLeft, mLogic, ChaseDragonInfo.ltChaseDrgonTask.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/XunlongTaskWindowList_TaskModel.prefab", theLeftPanel_ts.transform, SetupLeftItem);
            }

            if (the_LeftUIScrollView != null)
            {
                // Uses the same one-above-window depth as SetWindowDepth, taken from the logic's
                // current depth.
                the_LeftUIScrollView.panel.depth = mLogic.WindowDepth + 1;
            }

            if (theLeftPanel_ts != null)
            {
                theLeftPanel_ts.Reposition();
            }
        }

        private void SetupLeftItem(UiOperateActivityChaseDragonTaskLeftItemPanel _panel,int _index)
        {
            if (_panel != null)
            {
                _panel.UiLogic = mLogic;
                _panel.SetData(ChaseDragonInfo.ltChaseDrgonTask[_index]);
            }
        }

        /// <summary>
        /// Also called directly by the award notify, which rebuilds only the right list and leaves
        /// its scroll position as it is.
        /// </summary>
        private void SetRightUI()
        {
            ToolsForUI.ClearPanelList(ref ltRight, mLogic);
            if (theRightPanel_ts != null)
            {
                ToolsForUI.AddPanelList(ref ltRight, mLogic, ChaseDragonInfo.ltChaseDrgonAward.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/XunlongTaskWindowList_TargetModel.prefab", theRightPanel_ts.transform, SetupRightItem);
            }
            if (the_RightUIScrollView != null)
            {
                the_RightUIScrollView.panel.depth = mLogic.WindowDepth + 1;
            }
            if (theRightPanel_ts != null)
            {
                theRightPanel_ts.Reposition();
            }
        }

        private void SetupRightItem(UiOperateActivityChaseDragonTaskRightItemPanel _panel, int _index)
        {
            if (_panel != null)
            {
                _panel.UiLogic = mLogic;
                // ActivityID is passed through as the big activity id that the row sends when
                // claiming.
                _panel.SetData(ChaseDragonInfo.ltChaseDrgonAward[_index], ActivityID);
            }
        }


        /// <summary>
        /// Countdown state; fCountingDown gathers frame time until a full second has passed.
        /// </summary>
        private float fCountingDown = 0;
        private DateTime aEnd;
        private DateTime aNow;
        private bool bActivityEnd = false;

        private void Update()
        {
            if (!bActivityEnd)
            {
                // Each second, one is subtracted and the time left is recomputed. For example,
                // frames of 0.4, 0.4 and 0.3 reach 1.1, update once and keep 0.1. After a long
                // stall it catches up one second per frame.
                if (fCountingDown >= 1f)
                {
                    fCountingDown--;
                    aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                    // Sets bActivityEnd by ref; once it is true, the end text shows and Update
                    // stops counting.
                    string str = CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref bActivityEnd);
                    if (!bActivityEnd)
                    {
                        if (CountDownTimeLabel != null)
                        {
                            CountDownTimeLabel.text = CTools.GetTextByStrID(90190136, str);
                        }
                    }
                    else
                    {
                        if (CountDownTimeLabel != null)
                        {
                            CountDownTimeLabel.text = CTools.GetTextByStrID(90161349);
                        }
                    }
                }
                else
                {
                    fCountingDown = fCountingDown + Time.deltaTime;
                }
            }
        }
    }
}
