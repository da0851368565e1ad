/*
 * Runs the festival vote window. It binds a fixed array of serialized vote panels to the festival
 * logic's vote list, matching them by index. ShowUI runs on show and again on every vote event,
 * and it calls Init and SetData on each panel every time. Release unsubscribes from the vote event
 * and releases every panel.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiActivityFestivalVoteDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("返回按钮")]
        private GameObject uiCloseBtn;

        [SerializeField]
        [Header("提示按钮")]
        private GameObject uiTipsBtn;

        [SerializeField]
        [Header("投票Item")]
        private UiActivityFestivalItemPanel[] uiActivityFestivalItemPanels;
        

        private UiActivityFestivalVoteLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            m_iLogic = this.UiLogic as UiActivityFestivalVoteLogic;

            if (m_iLogic != null)
            {
                CLogicActivityFestival iActivityFestivalLogic = m_iLogic.MoudlePlay.LogicActivityFestival;
                // Each vote event rebuilds all panels through ShowUI. The activity id passed with
                // the event is not used.
                iActivityFestivalLogic.EventActiveDayVote +=
                    RefreshUi;
            }

            ToolsForUI.AddClickEvent(uiCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(uiTipsBtn, OnClickTips);
        }

        public override void Release()
        {
            if (m_iLogic != null)
            {
                CLogicActivityFestival iActivityFestivalLogic = m_iLogic.MoudlePlay.LogicActivityFestival;
                
                iActivityFestivalLogic.EventActiveDayVote -=
                    RefreshUi;
            }

            if (uiActivityFestivalItemPanels != null)
            {
                for (int i = 0; i < uiActivityFestivalItemPanels.Length; i++)
                {
                    if (uiActivityFestivalItemPanels[i] != null)
                    {
                        // The panels are serialized children rather than created ones, so they are
                        // released here but not destroyed.
                        uiActivityFestivalItemPanels[i].Release();
                    }
                }
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            ShowUI();
        }

        private void ShowUI()
        {
            if (uiActivityFestivalItemPanels != null)
            {
                List<ActivityFestivalVoteInfo> vote = m_iLogic.MoudlePlay.LogicActivityFestival.LtActivityFestivalVoteInfos;

                // Panels are bound only when there are at least as many vote entries as panels.
                // With fewer entries, or none, nothing is updated and the panels keep their
                // previous data.
                if (vote != null && vote.Count >= uiActivityFestivalItemPanels.Length)
                {
                    for (int i = 0; i < uiActivityFestivalItemPanels.Length; i++)
                    {
                        if (uiActivityFestivalItemPanels[i] != null)
                        {
                            // Panels share this window's logic object so they can reach the
                            // festival logic.
                            uiActivityFestivalItemPanels[i].UiLogic = UiLogic;
                            uiActivityFestivalItemPanels[i].Init();

                            uiActivityFestivalItemPanels[i].SetData(vote[i]);
                        }
                    }
                }
            }
        }

        private void RefreshUi(int multiplyActiveId)
        {
            ShowUI();
        }

        private void OnClickClose(GameObject go)
        {
            m_iLogic.Close();
        }

        private void OnClickTips(GameObject go)
        {
            m_iLogic.OnBtnHelpClick();
        }
    }
}
