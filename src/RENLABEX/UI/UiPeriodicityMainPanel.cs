/*
 * Drives a periodic-activity window with a row of activity buttons, three tabs (daily, growth,
 * gift) and one child panel under CenterRoot. That child panel shows either target lists or a
 * gift. Init subscribes to four CLogicOperateActivity events and requests data, and the
 * ShowPeriodicityUINotify event then calls SetUI, which fills the buttons from lt_Btnlists and
 * selects the first entry. Button clicks go through SetSelectTitle and tab clicks set
 * CurSelectType; both paths end in SetSelectShowUI, which swaps the child panel and feeds it from
 * dic_Periodicity. The other events refresh single rewards, whole target lists or red points, and
 * RestThePanel undoes the subscriptions and child panels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.UI
{
    public class UiPeriodicityMainPanel : RENLABEX.Ui.UiOperaActivityPanelBase
    {
        [SerializeField, Header("活动的时间文字")]
        private UILabel TimeCounting;
        
        [SerializeField, Header("活动下方的按钮组")]    
        private UiPeriodicityBtn[] m_AllBtns;
        
        [SerializeField, Header("左目标toggle")]    
        private UIToggle LeftToggle;
        [SerializeField, Header("左目标文字")]    
        private UILabel LeftTitle;
        [SerializeField, Header("左目标文字2")]
        private UILabel LeftTitle2;
        [SerializeField, Header("左目标上有个红点标志来显隐")]    
        private GameObject LeftRedPoint;
        
        [SerializeField, Header("中间目标toggle")]    
        private UIToggle MidToggle;
        [SerializeField, Header("中间目标文字")]    
        private UILabel MidTitle;
        [SerializeField, Header("中间目标文字2")]
        private UILabel MidTitle2;
        [SerializeField, Header("中间目标上有个红点标志来显隐")]    
        private GameObject MidRedPoint;
        
        [SerializeField, Header("右目标toggle")]    
        private UIToggle RightToggle;
        [SerializeField, Header("右目标文字")]    
        private UILabel RightTitle;
        [SerializeField, Header("右目标文字2")]
        private UILabel RightTitle2;
        [SerializeField, Header("右目标上有个红点标志来显隐")]    
        private GameObject RightRedPoint;
        
        [SerializeField, Header("界面挂点")]
        private Transform CenterRoot;
        
        [SerializeField, Header("开服文本")]
        private GameObject m_objTitlecboj;
        
        /// <summary>
        /// Values map to the left, middle and right toggles in that order; None (-1) is never
        /// assigned within this class.
        /// </summary>
        enum ESelectType
        {
            None = -1,
            Daily,//日常
            Grow,//成长
            Gift,//礼包
        }

        /// <summary>
        /// Which tab is shown; reset to Daily by RestThePanel and by every SetSelectTitle, so
        /// choosing another activity always returns to the daily tab.
        /// </summary>
        private ESelectType CurSelectType = ESelectType.Daily;

        /// <summary>
        /// Key into dic_Periodicity of the selected activity, taken from lt_Btnlists; -1 until
        /// SetUI runs. The event handlers compare incoming indexes with it to skip updates for
        /// other activities.
        /// </summary>
        private int curSelectIndex = -1;

        /// <summary>
        /// At most one of TargetPanel and GiftPanel exists at a time, because SetSelectShowUI
        /// releases one before loading the other.
        /// </summary>
        private RENLABEX.Ui.UiSevenDayTargetPanel TargetPanel;
        private UiPeriodicityGiftPanel GiftPanel;
        private RENLABEX.Ui.UiOperateActivityLogic mLoigc;
        /// <summary>
        /// Scratch slot reused as the out target of dictionary lookups in SetUI and SetSelectTitle.
        /// </summary>
        private CLogicOperateActivity.CPeriodicityTargetInfo TargetData;
        /// <summary>
        /// Resolved through the CGameMaster singleton on every access.
        /// </summary>
        private CLogicOperateActivity LogicOperate { get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity; } }


        /// <summary>
        /// End time of the selected activity in milliseconds, converted with
        /// CTools.ConvertIntMsDateTime in UpdateTime.
        /// </summary>
        private long EndTimePoint = 0;
        private bool bActivityCDFinished = false;

        /// <summary>
        /// Owner key for TimeCallBack registrations, so StopAllSelf in UpdateTime stops only timers
        /// registered with this object.
        /// </summary>
        object objtime = new object();

        public override void Release()
        {
            RestThePanel();

            base.Release();
        }



        public override void RestThePanel()
        {
            CurSelectType = ESelectType.Daily;
            curSelectIndex = -1;
            EndTimePoint = 0;
            bActivityCDFinished = false;
            TargetData = null;

            // Child panels are released and removed through UiLogic, then nulled so that a later
            // SetSelectShowUI loads fresh instances.
            if (GiftPanel != null)
            {
                GiftPanel.Release();
                UiLogic.RemovePanel(GiftPanel.gameObject);
                GiftPanel = null;
            }
            if (TargetPanel != null)
            {
                TargetPanel.Release();
                UiLogic.RemovePanel(TargetPanel.gameObject);
                TargetPanel = null;
            }


            // Unhooks the same four handlers that Init adds, so the logic module's events no
            // longer call into this panel.
            LogicOperate.ShowPeriodicityUINotify -= SetUI;
            LogicOperate.RefreshPeriodicityGetAwardNotify -= RefreshSingleState;
            LogicOperate.RefreshPeriodicityRedPoint -= RefreshRedPoint;
            LogicOperate.RefreshPeriodicityTargetStateNotify -= RefreshTargetState;

        }

        public override void SetWindowDepth(int nDepth)
        {
            base.SetWindowDepth(nDepth);
            // Only the target child panel has its depth refreshed, after the base has applied
            // nDepth.
            if (TargetPanel != null)
            {
                TargetPanel.RefreshDepth();
            }
        }

        public override void Init(RENLABEX.Ui.UiOperateActivityLogic iLogic, int _TheIndex)
        {
            base.Init(iLogic, _TheIndex);
            mLoigc = iLogic;

            // Removing before adding keeps each handler registered once even if Init runs again
            // without a reset in between.
            LogicOperate.ShowPeriodicityUINotify -= SetUI;
            LogicOperate.RefreshPeriodicityGetAwardNotify -= RefreshSingleState;
            LogicOperate.RefreshPeriodicityRedPoint -= RefreshRedPoint;
            LogicOperate.RefreshPeriodicityTargetStateNotify -= RefreshTargetState;

            LogicOperate.ShowPeriodicityUINotify += SetUI;
            LogicOperate.RefreshPeriodicityGetAwardNotify += RefreshSingleState;
            LogicOperate.RefreshPeriodicityRedPoint += RefreshRedPoint;
            LogicOperate.RefreshPeriodicityTargetStateNotify += RefreshTargetState;

            // Subscriptions are made before these requests, so a notification raised in response
            // reaches SetUI.
            LogicOperate.CheckBtnCount(_TheIndex);
            LogicOperate.RequestSevenDayTargetData(1);


        }

        /// <summary>
        /// Linear search for the button bound to an activity key. Returns that button's order, or 0
        /// when no button matches or the array is null.
        /// </summary>
        public int GetOrderByIndex(int index)
        {
            if(m_AllBtns != null)
            {
                for (int i = 0; i < m_AllBtns.Length; i++)
                {
                    if (m_AllBtns[i].Index == index)
                        return m_AllBtns[i].order;
                }
            }
            return 0;
        }

        /// <summary>
        /// Binds the first lt_Btnlists.Count buttons, in list order, to activity keys and hides the
        /// rest. It then starts the countdown for the first key and selects it. For example, with
        /// three keys and five buttons, buttons 0 to 2 get orders 0 to 2, and buttons 3 and 4 are
        /// hidden.
        /// </summary>
        void SetUI()
        {
            if (m_AllBtns != null)
            {
                if (LogicOperate.lt_Btnlists.Count > 0)
                {
                    // The first listed activity becomes the selection, and the countdown below is
                    // taken from it.
                    curSelectIndex = LogicOperate.lt_Btnlists[0];
                }
                for (int i = 0; i < m_AllBtns.Length; i++)
                {
                    if (i < LogicOperate.lt_Btnlists.Count)
                    {
                        // Order is the button's slot and Index is the activity key; click
                        // callbacks and GetOrderByIndex rely on both.
                        m_AllBtns[i].SetIndex(i, LogicOperate.lt_Btnlists[i]);

                        // Every bound toggle starts off; SetSelectTitle later turns on the chosen
                        // one.
                        m_AllBtns[i].SetToggleState(false);

                        m_AllBtns[i].OnClcikSelf = OnClickOtherDate;
                        if (LogicOperate.dic_Periodicity.ContainsKey(LogicOperate.lt_Btnlists[i]))
                        {
                            m_AllBtns[i].SetRedPointState(LogicOperate.dic_Periodicity[LogicOperate.lt_Btnlists[i]].bShowRedPoint);
                        }

                        TargetData = null;
                        // The caption comes from dic_Periodicitys looked up by the button's key;
                        // buttons without an entry keep their current text.
                        if(LogicOperate.dic_Periodicitys.TryGetValue(LogicOperate.lt_Btnlists[i],out TargetData))
                        {
                            m_AllBtns[i].SetLabName(TargetData.m_button_name);
                        }

                        ToolsForUI.AddClickEvent(m_AllBtns[i].m_arrToggle, m_AllBtns[i].OnClickThis);

                        // Runs after SetIndex so GetOrderByIndex can find this button. It
                        // overwrites the red point set above with bPeriodicityShowRedPoint.
                        RefreshRedPoint(LogicOperate.lt_Btnlists[i]);
                    }
                    else
                    {
                        RENLABEX.Ui.CommonDesigner.SetObjectVisable(m_AllBtns[i].m_arrToggle.gameObject, false);
                    }
                }
                // The countdown starts only when the label exists and the selected key has data.
                // UpdateTime writes to TimeCounting, so this check also covers the timer.
                if (TimeCounting != null && LogicOperate.dic_Periodicity.ContainsKey(curSelectIndex))
                {
                    EndTimePoint = LogicOperate.dic_Periodicity[curSelectIndex].endTime;
                    RENLABEX.Ui.CommonDesigner.SetObjectVisable(TimeCounting, true);
                    // Called once at once so the label is filled before the first one-second tick.
                    UpdateTime(null);
                    TimeCallBack.BeginForNormalCallBack(objtime, 1f, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
                }
            }
            if (LeftToggle != null)
            {
                ToolsForUI.AddClickEvent(LeftToggle.gameObject, OnClickPerLeft);
                // Switching the left toggle on matches the Daily default of CurSelectType.
                LeftToggle.value = true;
            }
            if (MidToggle != null)
            {
                ToolsForUI.AddClickEvent(MidToggle.gameObject, OnClickPerMid);
            }
            if (RightToggle != null)
            {
                ToolsForUI.AddClickEvent(RightToggle.gameObject, OnClickPerRight);
            }

            SetSelectTitle(0, LogicOperate.lt_Btnlists[0]);
        }

        /// <summary>
        /// Button callback that receives the button's slot and activity key from
        /// UiPeriodicityBtn.OnClickThis.
        /// </summary>
        void OnClickOtherDate(int order, int index)
        {
            SetSelectTitle(order,index);
            
        }

        /// <summary>
        /// Each tab handler acts only when the tab changes, so repeated clicks on the shown tab
        /// neither reload nor re-feed the child panel.
        /// </summary>
        void OnClickPerLeft(GameObject go)
        {
            if (CurSelectType != ESelectType.Daily)
            {
                CurSelectType = ESelectType.Daily;
                SetSelectShowUI();
            }
        }

        void OnClickPerMid(GameObject go)
        {
            if (CurSelectType != ESelectType.Grow)
            {
                CurSelectType = ESelectType.Grow;
                SetSelectShowUI();
            }
        }

        void OnClickPerRight(GameObject go)
        {
            if (CurSelectType != ESelectType.Gift)
            {
                CurSelectType = ESelectType.Gift;
                SetSelectShowUI();
            }
        }

        /// <summary>
        /// Highlights the button at order, makes select the current activity and resets to the
        /// daily tab. It then fills the six tab captions from the CPeriodicityTargetInfo found
        /// through that activity's activityId. SetSelectShowUI runs only when that lookup succeeds;
        /// otherwise the captions and child panel stay as they were.
        /// </summary>
        void SetSelectTitle(int order, int select)
        {
            if (m_AllBtns != null && m_AllBtns.Length > order)
            {
                m_AllBtns[order].m_arrToggle.value = true;
            }
            curSelectIndex = select;

            CurSelectType = ESelectType.Daily;

            // dic_Periodicity is indexed directly, so select must be a key present in it.
            int iActivityID = LogicOperate.dic_Periodicity[curSelectIndex].activityId;
            TargetData = null;
            LogicOperate.dic_Periodicitys.TryGetValue(iActivityID, out TargetData);
            if (TargetData != null)
            {
                if (LeftTitle != null)
                {
                    LeftTitle.text = TargetData.daily_goals_txt;
                }
                if (LeftTitle2 != null)
                {
                    LeftTitle2.text = TargetData.daily_goals_txt;
                }
                if (MidTitle != null)
                {
                    MidTitle.text = TargetData.growth_target_txt;
                }
                if (MidTitle2 != null)
                {
                    MidTitle2.text = TargetData.growth_target_txt;
                }
                if (RightTitle != null)
                {
                    RightTitle.text = TargetData.gift_bag_txt;
                }
                if (RightTitle2!=null)
                {
                    RightTitle2.text = TargetData.gift_bag_txt;
                }

                SetSelectShowUI();

            }
        }

        /// <summary>
        /// Brings the tab toggles in line with CurSelectType and refreshes the three tab red points
        /// from the selection's data. It then shows the child panel for the tab: daily and growth
        /// share one target panel fed different lists, and gift uses the gift panel.
        /// </summary>
        void SetSelectShowUI()
        {
            if(CurSelectType == ESelectType.Daily && LeftToggle.value == false)
            {
                LeftToggle.value = true;
            }
            else if(CurSelectType == ESelectType.Grow && MidToggle.value == false)
            {
                MidToggle.value = true;
            }
            else if(CurSelectType == ESelectType.Gift && RightToggle.value == false)
            {
                RightToggle.value = true;
            }

            // Without data for the selection the toggles are still updated, but the red points and
            // child panel are left as they were.
            if (!LogicOperate.dic_Periodicity.ContainsKey(curSelectIndex))
                return;

            CLogicOperateActivity.CDailyTargetInfo mData = LogicOperate.dic_Periodicity[curSelectIndex];
            ToolsForUI.FastSetActive(RightRedPoint, mData.bPeriodicityGiftRedPoint);
            ToolsForUI.FastSetActive(LeftRedPoint, mData.nTodayRedPointCount > 0);
            ToolsForUI.FastSetActive(MidRedPoint, mData.nGrowRedPointCount > 0);

            if (CurSelectType != ESelectType.Gift)
            {
                if (GiftPanel != null)
                {
                    GiftPanel.Release();
                    UiLogic.RemovePanel(GiftPanel.gameObject);
                    GiftPanel = null;
                }
                // The target panel is kept when switching between daily and growth. It is loaded
                // from its prefab under CenterRoot only when it is missing.
                if (TargetPanel == null)
                {
                    TargetPanel = ToolsForUI.LoadPanel<RENLABEX.Ui.UiSevenDayTargetPanel>(UiLogic,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_Target.prefab", CenterRoot);
                    
                }
                if (TargetPanel != null)
                {
                    if (LogicOperate.dic_Periodicity.ContainsKey(curSelectIndex))
                    {
                        if (CurSelectType == ESelectType.Daily)
                        {
                            TargetPanel.SetData(curSelectIndex, mData.lt_TodayTarget, RENLABEX.Ui.SevenDayTargetType.PeriodicityTarget);
                        }
                        else if (CurSelectType == ESelectType.Grow)
                        {
                            TargetPanel.SetData(curSelectIndex, mData.lt_GrowTarget, RENLABEX.Ui.SevenDayTargetType.PeriodicityTarget);
                        }

                    }
                }
            }
            else
            {
                if (TargetPanel != null)
                {
                    TargetPanel.Release();
                    UiLogic.RemovePanel(TargetPanel.gameObject);
                    TargetPanel = null;
                }

                if (GiftPanel == null)
                {
                    GiftPanel = ToolsForUI.LoadPanel<UiPeriodicityGiftPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_CycleActivityWindow_Gift.prefab", CenterRoot);
                }
                if (GiftPanel != null)
                {
                    GiftPanel.SetData(mData.DailyGift, curSelectIndex);
                }
                // Opening the gift tab for a gift whose nState is not -1 clears that activity's
                // gift red point in the logic module.
                if(mData.DailyGift.nState != -1)
                {
                    LogicOperate.RemovePeriodicityGiftRedPoint(curSelectIndex);
                }
                
            }
        }


        /// <summary>
        /// Handles one reward state change for activity index. A _type of 0 updates the gift panel
        /// from DailyGift; any other value looks up target _id first in the daily list, then in the
        /// growth list. Updates for other activities, or for a child panel that is not loaded, are
        /// ignored.
        /// </summary>
        void RefreshSingleState(int index,int _type,int _id)
        {
            if(index == curSelectIndex)
            {
                
                if (_type == 0)
                {
                    if (GiftPanel != null)
                    {
                        CLogicOperateActivity.CTargetGiftInfo _gift = LogicOperate.dic_Periodicity[index].DailyGift;
                        if (LogicOperate.dic_Periodicitys.ContainsKey(_gift.nID))
                        {
                            CLogicOperateActivity.CPeriodicityTargetInfo target = LogicOperate.dic_Periodicitys[_gift.nID];
                            GiftPanel.SetPrevityGiftState(_gift.nState, _gift.nGetLeftDays);
                        }

                    }
                }
                else
                {
                    if (TargetPanel != null)
                    {
                        CLogicOperateActivity.CDailyTargetInfo mData = LogicOperate.dic_Periodicity[index];
                        var _t = mData.lt_TodayTarget.Find(p => p.nID == _id);
                        // state stays -1 when _id is in neither list, or when the found target's
                        // own state is -1; then only an error is logged.
                        int state = -1;
                        if(_t != null)
                        {
                            state = _t.nState;
                        }
                        else
                        {
                            _t = mData.lt_GrowTarget.Find(p => p.nID == _id);
                            if(_t != null)
                            {
                                state = _t.nState;
                            }
                        }
                        if(state == -1)
                        {
                            BLog.E(this,"KLT:不正常的状态");
                            return;
                        }
                        TargetPanel.RefreshSingleState(state, _id);
                    }
                }
                
            }
        }


        /// <summary>
        /// Updates the activity button found through GetOrderByIndex and, when _Index is the
        /// selection, the three tab red points. _Index must be a key of dic_Periodicity, since it
        /// is indexed directly.
        /// </summary>
        void RefreshRedPoint(int _Index)
        {
            if (m_AllBtns != null)
            {
                int _order = GetOrderByIndex(_Index);
                if (m_AllBtns.Length > _order && m_AllBtns[_order] != null)
                {
                    m_AllBtns[_order].SetRedPointState(LogicOperate.dic_Periodicity[_Index].bPeriodicityShowRedPoint);
                }
            }
            if (_Index == curSelectIndex)
            {
                ToolsForUI.FastSetActive(RightRedPoint, LogicOperate.dic_Periodicity[_Index].bPeriodicityGiftRedPoint);
                ToolsForUI.FastSetActive(LeftRedPoint, LogicOperate.dic_Periodicity[_Index].nTodayRedPointCount > 0);
                ToolsForUI.FastSetActive(MidRedPoint, LogicOperate.dic_Periodicity[_Index].nGrowRedPointCount > 0);
            }
        }

        /// <summary>
        /// Receives the activity keys whose targets changed. If the selection is among them and the
        /// target panel is open, the list for the current tab is re-fed, with growth used for any
        /// type other than Daily. Red points are then refreshed for every listed key.
        /// </summary>
        void RefreshTargetState(List<int>_ltIndexs)
        {
            if(_ltIndexs.Contains(curSelectIndex) && TargetPanel != null)
            {
                CLogicOperateActivity.CDailyTargetInfo mData = LogicOperate.dic_Periodicity[curSelectIndex];
                if (CurSelectType == ESelectType.Daily)
                {
                    TargetPanel.RefreshAllState(curSelectIndex, mData.lt_TodayTarget, RENLABEX.Ui.SevenDayTargetType.PeriodicityTarget);
                }
                else
                {
                    TargetPanel.RefreshAllState(curSelectIndex,mData.lt_GrowTarget, RENLABEX.Ui.SevenDayTargetType.PeriodicityTarget);
                }
            }
            for(int i = 0;i < _ltIndexs.Count;i++)
            {
                RefreshRedPoint(_ltIndexs[i]);
            }
        }

        /// <summary>
        /// Inspector-configured data for one activity button. SetUI binds its order and Index and
        /// routes its toggle click through OnClickThis to OnClcikSelf.
        /// </summary>
        [Serializable]
        public class UiPeriodicityBtn
        {
            [SerializeField, Header("toggle")]
            public UIToggle m_arrToggle;
            [SerializeField, Header("红点")]
            private GameObject m_arrRedPoint;
            [SerializeField, Header("按钮文本")]
            public UILabel m_arrLab;

            public System.Action<int, int> OnClcikSelf;

            /// <summary>
            /// Both stay -1 until SetIndex; OnClickThis ignores clicks while order is still -1.
            /// </summary>
            public int Index = -1;
            public int order = -1;

            public void SetToggleState(bool state)
            {
                if (m_arrToggle != null)
                {
                    m_arrToggle.value = state;
                }
            }
            public void SetRedPointState(bool state)
            {
                if (m_arrRedPoint != null)
                {
                    CTools.SetActive(m_arrRedPoint, state);
                }
            }

            public void SetLabName(string str)
            {
                if (m_arrLab != null)
                {
                    m_arrLab.text = str;
                }
            }

            public void SetIndex(int _order,int _index)
            {
                Index = _index;
                order = _order;
            }

            public void OnClickThis(GameObject go)
            {
                if (order == -1)
                    return;
                if (OnClcikSelf != null)
                {
                    OnClcikSelf(order,Index);
                }
            }
        }

        /// <summary>
        /// Repeating timer callback that writes the time left between server time and EndTimePoint
        /// into TimeCounting. The helper sets bActivityCDFinished through ref, hence the reset at
        /// the top. Once it reports finished, every timer owned by objtime stops and text 90178033
        /// replaces the countdown.
        /// </summary>
        void UpdateTime(object iTarget)
        {
            bActivityCDFinished = false;
            System.DateTime _dt = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            System.DateTime _et = CTools.ConvertIntMsDateTime(EndTimePoint);
             
            string _time = CTools.GetTextByStrID(90178032, CTools.GetTheTimeLeftBetweenTwoPoint(_dt, _et, ref bActivityCDFinished));
            if(bActivityCDFinished)
            {
                TimeCallBack.StopAllSelf(objtime);
                _time = CTools.GetTextByStrID(90178033);
            }
            TimeCounting.text = _time;
        }
    }
}
