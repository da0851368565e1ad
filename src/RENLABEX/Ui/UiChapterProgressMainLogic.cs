/*
 * Runs the chapter main window. Open closes an already showing window and calls RealOpen, which
 * queues the main prefab and the tips panel and opens without that check. The window owns a
 * UiTreasureLogic, created on first access, which OnEnterChapterDetail opens for a chapter id and
 * Close shuts along with this window.
 */
using LiteExtra;
using message;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiChapterProgressMainLogic : BomberUiLogicBase
    {
        const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/ui_Chapter_MainWindow.prefab";

        public const string strUiFengshuiPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/ui_FengShuiTipsWindow_New.prefab";
        CMoudlePlay m_aMoudlePlay;

        UiTreasureLogic m_chapterProgressLogic;

        public bool ShowGuideEffect { get; private set; }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_ChapterProgressMain;
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Created on first read with this window's module, so the same instance is reused for
        /// later opens and is the one checked in Close.
        /// </summary>
        public UiTreasureLogic ChapterProgressLogic
        {
            get
            {
                if (m_chapterProgressLogic == null)
                {
                    m_chapterProgressLogic = new UiTreasureLogic(MoudlePlay);
                }

                return m_chapterProgressLogic;
            }
        }

        public UiChapterProgressMainLogic(CMoudlePlay aMoudleplay)
        {
            m_aMoudlePlay = aMoudleplay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            RealOpen();
        }

        public void RealOpen()
        {
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strUiFengshuiPanel, TUiResourceType.EPanel, false);
            
            base.Open();
        }

        public override void Close()
        {
            base.Close();
            // Only a child that was created and is still showing is closed. Reading the field
            // directly avoids creating one here.
            if (m_chapterProgressLogic != null && m_chapterProgressLogic.IsShowing)
            {
                m_chapterProgressLogic.Close();
            }
        }

        /// <summary>
        /// Does nothing when the detail window is already showing, so a second call does not reopen
        /// it.
        /// </summary>
        public void OnEnterChapterDetail(int tid)
        {
            if (!ChapterProgressLogic.IsShowing)
            {
                ChapterProgressLogic.Open(tid);
            }
        }
    }
}
