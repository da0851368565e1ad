/*
 * Full-scene chapter plot window that loads one prefab and holds the ChapterInfo given through
 * TaskChapter. On close it runs the stored aAction callback and then, when
 * MoudlePlay.m_bDelayShowLebian is set, calls MoudlePlay.CheckOpenDownloadWindow.
 */
using System;
using LiteExtra;
using UnityEngine;
using message;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine.Events;

namespace RENLABEX.Ui
{
    public class UiChapterStartLogic : BomberUiLogicBase
    {
        public const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterPlotWindow/ui_ChapterPlotWindow.prefab";

        private ChapterInfo m_TaskChapterInfo;

        /// <summary>
        /// Kept after it runs, so every later Close invokes it again until it is replaced or set to
        /// null.
        /// </summary>
        private Action m_aAction;

        public Action aAction
        {
            set
            {
                this.m_aAction = value;
            }

            get
            {
                return this.m_aAction;
            }
        }

        public UiChapterStartLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public ChapterInfo TaskChapter
        {
            set
            {
                m_TaskChapterInfo = value;
            }
            get
            {
                return m_TaskChapterInfo;
            }
        }

        public override void Open()
        {
            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// The callback and the download check run only after base.Close has finished.
        /// </summary>
        public override void Close()
        {
            base.Close();

            if (this.m_aAction != null)
                this.m_aAction();

            if (MoudlePlay.m_bDelayShowLebian)
            {
                MoudlePlay.CheckOpenDownloadWindow();
            }
        }

        public override bool FullScene()
        {
            return true;
        }
    }
}
