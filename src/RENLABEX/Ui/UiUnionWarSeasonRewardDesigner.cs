/*
 * Drives a reward window that has a row of tabs and one content panel per tab, matched by list
 * position. Init subscribes to the logic's reward-refresh event. ShowFinished then sets up every
 * panel, wires the tab clicks and selects the first non-null tab, and OnClickTag swaps which panel
 * is visible. Reward updates from the logic are pushed to every panel whether it is shown or not,
 * and Release unsubscribes and releases the panels.
 */
namespace RENLABEX.Ui
{
    using System;
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiUnionWarSeasonRewardDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Tabs and panels pair by index: tab i shows panel i, so both lists must be kept in the
        /// same order.
        /// </summary>
        [SerializeField][Tooltip("奖励的页签")]
        private List<UIToggle> m_uiUnionWarSeasonTab;
        [SerializeField][Tooltip("奖励的内容面板(赛季/每周)")]
        private List<UiUnionWarSeasonAwardParPanel> m_uiUnionWarSeasonAwardPanel;
        /// <summary>
        /// Cast from base.UiLogic in Init; ShowFinished skips all setup while it is null.
        /// </summary>
        private UiUnionWarSeasonRewardLogic m_Logic;
        /// <summary>
        /// Index of the tab whose panel is shown, or -1 when none is; Release resets it so the next
        /// show selects afresh.
        /// </summary>
        private int nSelectIndex = -1;

        public UiUnionWarSeasonRewardDesigner()
        {
        }

        public override void Init()
        {
            this.m_Logic = (UiUnionWarSeasonRewardLogic) base.UiLogic;
            UiUnionWarSeasonRewardLogic mLogic = this.m_Logic;
            // Subscribing before base.Init lets refresh events reach OnRewardInfoRefresh from here
            // until Release removes the handler.
            mLogic.EventRefreshRewardInfo = (UiUnionWarSeasonRewardLogic.DelegateRefreshRewardInfo) Delegate.Combine(mLogic.EventRefreshRewardInfo, new UiUnionWarSeasonRewardLogic.DelegateRefreshRewardInfo(this.OnRewardInfoRefresh));
            base.Init();
        }

        public override void ShowFinished()
        {
            if (this.m_Logic != null)
            {
                this.InitUi();
            }
            base.ShowFinished();
        }

        private void InitUi()
        {
            // Remembers the first non-null tab so it can be selected as the default at the end.
            GameObject go = null;
            for (int i = 0; i < this.m_uiUnionWarSeasonTab.Count; i++)
            {
                if (this.m_uiUnionWarSeasonTab[i] != null)
                {
                    if (go == null)
                    {
                        go = this.m_uiUnionWarSeasonTab[i].gameObject;
                    }
                    ToolsForUI.AddClickEvent(this.m_uiUnionWarSeasonTab[i].gameObject, new UIEventListener.VoidDelegate(this.OnClickTag));
                }
            }
            for (int j = 0; j < this.m_uiUnionWarSeasonAwardPanel.Count; j++)
            {
                if (this.m_uiUnionWarSeasonAwardPanel[j] != null)
                {
                    // Each panel is switched on only for SetUp and a first refresh with the
                    // logic's WeekRewardInfo, then hidden, so all panels start hidden and only the
                    // one chosen by OnClickTag becomes visible.
                    CommonDesigner.SetObjectVisable(this.m_uiUnionWarSeasonAwardPanel[j].gameObject, true);
                    this.m_uiUnionWarSeasonAwardPanel[j].SetUp(this.m_Logic);
                    this.m_uiUnionWarSeasonAwardPanel[j].RefreshAwardState(this.m_Logic.WeekRewardInfo);
                    CommonDesigner.SetObjectVisable(this.m_uiUnionWarSeasonAwardPanel[j].gameObject, false);
                }
            }
            // If every tab is null, go stays null, no tab matches and no panel is shown.
            this.OnClickTag(go);
        }

        private void OnClickTag(GameObject go)
        {
            // Stays -1 when go matches no tab.
            int index = -1;
            for (int i = 0; i < this.m_uiUnionWarSeasonTab.Count; i++)
            {
                if ((this.m_uiUnionWarSeasonTab[i] != null) && (this.m_uiUnionWarSeasonTab[i].gameObject == go))
                {
                    this.m_uiUnionWarSeasonTab[i].Set(true, false);
                    index = i;
                    break;
                }
            }
            // Clicking the current tab again changes nothing here; switching, e.g. from 0 to 1,
            // hides panel 0 and then shows panel 1. Out-of-range indexes and null panels are
            // skipped on both sides.
            if ((this.nSelectIndex == -1) || (this.nSelectIndex != index))
            {
                if (((this.nSelectIndex >= 0) && (this.nSelectIndex < this.m_uiUnionWarSeasonAwardPanel.Count)) && (this.m_uiUnionWarSeasonAwardPanel[this.nSelectIndex] != null))
                {
                    this.m_uiUnionWarSeasonAwardPanel[this.nSelectIndex].Hide();
                }
                this.nSelectIndex = index;
                if (((this.nSelectIndex >= 0) && (this.nSelectIndex < this.m_uiUnionWarSeasonAwardPanel.Count)) && (this.m_uiUnionWarSeasonAwardPanel[this.nSelectIndex] != null))
                {
                    this.m_uiUnionWarSeasonAwardPanel[this.nSelectIndex].UpdateShow();
                }
            }
        }

        public override void Release()
        {
            this.nSelectIndex = -1;
            UiUnionWarSeasonRewardLogic mLogic = this.m_Logic;
            // Delegate.Remove matches by target and method, so a new delegate for the same handler
            // removes the one added in Init.
            mLogic.EventRefreshRewardInfo = (UiUnionWarSeasonRewardLogic.DelegateRefreshRewardInfo) Delegate.Remove(mLogic.EventRefreshRewardInfo, new UiUnionWarSeasonRewardLogic.DelegateRefreshRewardInfo(this.OnRewardInfoRefresh));
            for (int i = 0; i < this.m_uiUnionWarSeasonAwardPanel.Count; i++)
            {
                if (this.m_uiUnionWarSeasonAwardPanel[i] != null)
                {
                    this.m_uiUnionWarSeasonAwardPanel[i].Release();
                }
            }
            base.Release();
        }

        private void OnRewardInfoRefresh(CUnionWarRewardInfo info)
        {
            for (int i = 0; i < this.m_uiUnionWarSeasonAwardPanel.Count; i++)
            {
                if (this.m_uiUnionWarSeasonAwardPanel[i] != null)
                {
                    // Inactive panels are switched on just for the refresh and then back off, so
                    // the new reward state reaches every panel without changing which one is
                    // visible.
                    if (this.m_uiUnionWarSeasonAwardPanel[i].gameObject.activeSelf)
                    {
                        this.m_uiUnionWarSeasonAwardPanel[i].RefreshAwardState(info);
                    }
                    else
                    {
                        CTools.SetActive(this.m_uiUnionWarSeasonAwardPanel[i].gameObject, true);
                        this.m_uiUnionWarSeasonAwardPanel[i].RefreshAwardState(info);
                        CTools.SetActive(this.m_uiUnionWarSeasonAwardPanel[i].gameObject, false);
                    }
                }
            }
        }
    }
}
