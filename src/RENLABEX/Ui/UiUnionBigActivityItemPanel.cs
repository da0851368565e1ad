/*
 * Shows one union activity as a selectable list item. Init wires the click handler and subscribes
 * to the union logic's activity-update event. SetUp fills the texture, labels, lock mask and
 * finish marker from a CUnionActivityInfo according to its state, and RefreshUnionActive re-runs
 * SetUp when an update arrives for the shown activity. A click records the selection in the shared
 * UiUnionBigActiviteLogic, marks the activity viewed and raises EventOnActiveItemClick. Init must
 * run before SetUp, which does nothing while m_iUiLogic is unset, and Release undoes the
 * subscription and timers.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionBigActivityItemPanel : NGUIPanelBase
    {
        #region 公会大活动T : 133007
        [Tooltip("点击区域")]
        public UIToggle m_uiBoxCollider;

        [Tooltip("活动状态描述 开启或者倒计时")]
        public UILabel m_uiOpenDesc;

        [Tooltip("已完成")]
        public GameObject m_uiFinishObj;

        [Tooltip("小标题")]
        public UILabel m_uiLabelSmallTitle;

        [Tooltip("小标题背景")]
        public GameObject m_uiSmallTitleBg;

        [Tooltip("背景图")]
        public UITexture m_uiTextureBG;

        [Tooltip("描述-什么时间开启的label")]
        public UILabel m_uiDesc;

        [Tooltip("描述的背景图")]
        public GameObject m_uiDescBg;

        [Tooltip("未开启的时候遮罩")]
        public GameObject m_uiLockBg;

        [Tooltip("红点")]
        public GameObject RedPoint;

        /// <summary>
        /// Set only by SetUp; OnClickItem, RefreshUnionActive and CheckRedPoint rely on it.
        /// </summary>
        public CUnionActivityInfo m_nUnionActiveInfo = null;

        private UnionActivityData m_nUnionActivityData;

        private UiUnionBigActiviteLogic m_iUiLogic;

        /// <summary>
        /// Countdown target in the same units as CurServerTime; RefreshCountDown subtracts the
        /// server time from it.
        /// </summary>
        private int m_nEndTime;

        public delegate void DelegateOnUnionBigActiveItemClick(CUnionActivityInfo activityInfo);
        public DelegateOnUnionBigActiveItemClick EventOnActiveItemClick = null;

        #endregion

        #region API
        public override void Init()
        {
            // The toggle's GameObject receives the click, so an unassigned toggle leaves the item
            // unclickable.
            if (m_uiBoxCollider != null)
            {
                ToolsForUI.AddClickEvent(m_uiBoxCollider.gameObject, OnClickItem);
            }
            this.m_iUiLogic = (UiUnionBigActiviteLogic)this.UiLogic;

            // Clears timers still registered on this object so a reused panel starts with no
            // countdown running.
            TimeCallBack.StopAllSelf(this);

            var logicUnion = m_iUiLogic.MoudlePlay.LogicUnion;
            logicUnion.EventUpdateUnionActiveMsg += new CLogicUnion.DelegateUpdateUnionActiveMsg(RefreshUnionActive);

            base.Init();
        }

        private void OnClickItem(GameObject go)
        {
            // Clicks are ignored until SetUp has stored an activity and a listener has subscribed.
            if (EventOnActiveItemClick != null && m_nUnionActiveInfo != null)
            {
                SetToggleState(true);
                // The shared id is written before the event is raised, so the handler and later
                // SetUp calls on other items see the new selection.
                m_iUiLogic.CurrentOpenActivityId = m_nUnionActiveInfo.ActiveId;
                // Set before CheckRedPoint so the unviewed-while-opened rule there now yields
                // false.
                m_nUnionActiveInfo.IsViewed = true;
                EventOnActiveItemClick(m_nUnionActiveInfo);
                CheckRedPoint();
            }
        }

        public void SetToggleState(bool state)
        {
            if (m_uiBoxCollider != null)
            {
                m_uiBoxCollider.Set(state);
            }
        }

        public override void Release()
        {
            m_nUnionActiveInfo = null;
            m_nUnionActivityData = null;
            EventOnActiveItemClick = null;
            m_nEndTime = 0;
            TimeCallBack.StopAllSelf(this);

            var logicUnion = m_iUiLogic.MoudlePlay.LogicUnion;
            // Removing a newly built delegate works because delegate equality compares target and
            // method. m_iUiLogic comes from Init.
            logicUnion.EventUpdateUnionActiveMsg -= new CLogicUnion.DelegateUpdateUnionActiveMsg(RefreshUnionActive);

            base.Release();
        }

        public void RefreshUnionActive(CUnionActivityInfo activeInfo)
        {
            // Updates before SetUp, or for other activity ids, are dropped; a matching id re-runs
            // SetUp with the incoming object.
            if (activeInfo == null || m_nUnionActiveInfo == null) return;
            if (activeInfo.ActiveId == m_nUnionActiveInfo.ActiveId)
            {
                SetUp(activeInfo);
            }
        }
        #endregion
        
        #region Public Methods
        public void SetUp(CUnionActivityInfo activeInfo)
        {
            // A null ActivityData below also returns early and leaves the previous content on
            // screen.
            if (activeInfo == null || m_iUiLogic == null) return;
            if (activeInfo.ActivityData == null) return;
            m_nUnionActiveInfo = activeInfo;
            m_nUnionActivityData = activeInfo.ActivityData;
            // Stops the countdown from an earlier SetUp so a re-setup item does not keep writing
            // an old end time.
            TimeCallBack.StopAllSelf(this);

            SetTexture(m_uiTextureBG, m_nUnionActivityData.n_image_id);
            // Hidden by default; the completed, unopened and not-refresh branches show it again,
            // while opened and the fallback branch leave it hidden.
            CommonDesigner.SetObjectVisable(m_uiLockBg, false);
            if (m_uiOpenDesc != null)
            {
                // The activity data id is cast straight to the enum and drives the today check and
                // the special fallback case.
                E_UnionActivityType type = (E_UnionActivityType)m_nUnionActivityData.iId;
                if (m_nUnionActiveInfo.ActiveState == E_UnionActivityState.eCompleted)
                {
                    m_uiOpenDesc.text = string.Empty;
                    CommonDesigner.SetObjectVisable(m_uiFinishObj, true);
                    // These SetRedPoint calls are provisional: when RedPoint is assigned,
                    // CheckRedPoint at the end of SetUp recomputes and replaces them.
                    SetRedPoint(false);
                    CommonDesigner.SetObjectVisable(m_uiLockBg, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiFinishObj, false);
                    if (m_nUnionActiveInfo.ActiveState == E_UnionActivityState.eUnOpened)
                    {
                        m_uiOpenDesc.text = m_nUnionActiveInfo.ActivityData.NotOpenLabel;
                        SetRedPoint(false);
                        CommonDesigner.SetObjectVisable(m_uiLockBg, true);
                    }
                    else if (m_nUnionActiveInfo.ActiveState == E_UnionActivityState.eOpened)
                    {
                        if (m_iUiLogic.CheckActivityIsInToday(type))
                        {
                            // Only an activity open today gets a live countdown; the end time is
                            // the next open time converted to an int.
                            this.m_nEndTime = CTools.ConvertDateTimeInt(m_iUiLogic.GetNextOpenTimeByUnionActiveId(m_nUnionActivityData.iId));
                            // Called once right away so the label is filled before the first timer
                            // tick one second later.
                            RefreshCountDown(null);
                            // Repeats every second until RefreshCountDown sees the end time
                            // reached, or SetUp, Init or Release stop it.
                            TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshCountDown, TimeCallBack.E_Style.E_Style_Repeat);
                        }
                        else
                        {
                            m_uiOpenDesc.text = CTools.GetTextByStrID(90160767);
                        }
                        SetRedPoint(false);
                    }
                    else if (m_nUnionActiveInfo.ActiveState == E_UnionActivityState.eNotRefresh)
                    {
                        m_uiOpenDesc.text = CTools.GetTextByStrID(90160768);
                        CommonDesigner.SetObjectVisable(m_uiLockBg, true);
                    }
                    else
                    {
                        //特殊的活动 打开的时候
                        if (type == E_UnionActivityType.CONSUMPTIONACT)
                        {
                            //判断今日公会战下单 剩余时间 小于3小时 且为改变
                            if (m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo != null && m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo.CountDownEndTime > m_iUiLogic.MoudlePlay.Master.CurServerTime
                                && m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.aUnionOrderInfo.eUnionOrderRedPointType != E_UnionOrderRedPointType.Applied)
                            {
                                // Chosen when order info exists, its countdown end is still after
                                // the master's server time and its red-point type is not Applied;
                                // otherwise the generic text below is used.
                                m_uiOpenDesc.text = CTools.GetTextByStrID(90094268); 
                            }
                            else
                            {
                                m_uiOpenDesc.text = CTools.GetTextByStrID(90160769);
                            }

                        }
                        else
                        {
                            m_uiOpenDesc.text = CTools.GetTextByStrID(90160769);

                        }
                    }
                }
            }

            if (m_uiLabelSmallTitle != null)
            {
                m_uiLabelSmallTitle.text = CTools.GetTextByStrID(m_nUnionActivityData.side_title);
            }
            // The small-title background is always shown, even when the title label is unassigned.
            CommonDesigner.SetObjectVisable(m_uiSmallTitleBg, true);

            if (m_uiDesc != null)
            {
                m_uiDesc.text = CTools.GetTextByStrID(m_nUnionActivityData.para_3);
            }

            // Only the item whose id matches the logic's current selection is toggled on, so
            // re-setting every item keeps a single selection.
            if (m_iUiLogic.CurrentOpenActivityId == activeInfo.ActiveId)
            {
                //执行默认选择Item的命令
                SetToggleState(true);
            }
            else
            {
                SetToggleState(false);
            }

            CheckRedPoint();
        }

        public void CheckRedPoint()
        {
            if (RedPoint != null)
            {
                bool needRedPoint = false;
                // Base rule: an opened activity not yet clicked shows the dot; once OnClickItem
                // sets IsViewed, this becomes false.
                if (m_nUnionActiveInfo.ActiveState == E_UnionActivityState.eOpened)
                {
                    needRedPoint = !m_nUnionActiveInfo.IsViewed;
                }

                E_UnionActivityType type = (E_UnionActivityType)m_nUnionActiveInfo.ActivityData.iId;
                // Most cases keep the base rule; CONSUMPTIONACT and MERGERACE replace it with
                // their module's own flag regardless of state.
                switch (type)
                {
                    case E_UnionActivityType.UnionBoss:
                        break;
                    case E_UnionActivityType.UNION_BATTLE:
                        break;
                    case E_UnionActivityType.LEGEND:
                        break;
                    case E_UnionActivityType.GUARD_WOLRD_BOSS:
                        break;
                    case E_UnionActivityType.PRINCESS_BANQUET:
                        break;
                    case E_UnionActivityType.CONSUMPTIONACT:
                        needRedPoint = m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.CheckUnionOrderRedPoint();
                        break;
                    case E_UnionActivityType.FLAGBATTLE:
                        break;
                    case E_UnionActivityType.OPEN_CORNUCOPIA:
                        break;
                    case E_UnionActivityType.MERGERACE:
                        needRedPoint = m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DailyRewardRedPointState; //公会龙脉特殊处理
                        break;
                }

                // Runs after the switch, so for id 14 the dungeon flag overrides every rule above
                // except in the eNotRefresh state.
                if (m_nUnionActiveInfo.ActiveState != E_UnionActivityState.eNotRefresh)
                {
                    //勇闯秘藏
                    if (m_nUnionActiveInfo.ActivityData.iId == 14)
                    {
                        needRedPoint = m_iUiLogic.MoudlePlay.LogicDungeon.m_DungeonRedPoint;

                    }
                }

                SetRedPoint(needRedPoint);
            }
        }

        public void SetRedPoint(bool key)
        {
            CommonDesigner.SetObjectVisable(RedPoint, key);
        }
        #endregion


        private void RefreshCountDown(object iTarget)
        {
            // Example: end 1000, server time 970, gives 30 seconds remaining.
            long deltaTime = m_nEndTime - CGameMaster.Instance.CurServerTime;
            // At or past the end time the repeating timer stops, but the label is still written
            // once below.
            if (deltaTime <= 0)
            {
                TimeCallBack.StopAllSelf(this);
            }
            // Remaining time is clamped to at least 60 seconds; the 30 from the example shows as
            // one minute, and zero or negative values also show one minute.
            if (deltaTime < 60)
            {
                deltaTime = 60;
            }
            // The seconds are formatted as hours and minutes and inserted into the countdown text.
            m_uiOpenDesc.text = CTools.GetTextByStrID(90160772, CTools.Get00_00HourAndMinFormatBySecond((int)deltaTime));
        }
    }
}
