/*
 * Controls the ranking-push main window and owns the rank list window, which is created on first
 * use. Close also closes and drops that child and clears the auto-pop flag, so the next access
 * builds a fresh rank window.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 冲榜主面板类
    /// </summary>
    public class UiTopGradeLogic : BomberUiLogicBase
    {
        ///资源路径
        const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopGradeWindow/ui_TopGradeWindow.prefab";

        RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        UiTopGradeRankLogic ranklogic;
        public UiTopGradeRankLogic RankLogic
        {
            get
            {
                // Built lazily with this window's game module the first time RankLogic is read.
                if (ranklogic == null)
                {
                    ranklogic = new UiTopGradeRankLogic(MoudlePlay);
                }
                return ranklogic;
            }
        }

        public UiTopGradeLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public override void Open()
        {
            if (m_iMoudlePlay != null)
            {
                // The first-open log report is checked on every Open, before the window is closed
                // and reopened.
                m_iMoudlePlay.Master.LogReport.CheckSendLogReport(ELogReportType.FIRSTOPEN_TOPGRADE, null, true);
            }
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            base.Open();
        }

        bool m_bAuto;
        //打开排行榜界面
        public void OpenWithAutoFlag(bool bAuto)
        {
            if (IsShowing)
            {
                Close();
            }
            // Set after the Close above because Close clears m_bAuto; AutoPop returns this flag.
            m_bAuto = bAuto;
            Open();
        }
        /// <summary>
        /// 打开排行榜界面
        /// </summary>

        public void ShowRank()
        {
            RankLogic.Open();
        }


        public override void Close()
        {
            if (ranklogic != null)
            {
                ranklogic.Close();
                // Dropped so that RankLogic builds a new instance on its next access.
                ranklogic = null;
            }
            m_bAuto = false;
            base.Close();
        }
        public override bool AutoPop()
        {
            return m_bAuto;
        }

    }
}
