/*
 * Queues level and task animation entries for a window at the roll-message level. PreOpen
 * subscribes once to the task logic's result event. Each result is wrapped in a CTaskAniInfo and
 * appended to the queue, and it opens the window if the window is hidden. The view reads the queue
 * through AniInfos. RealClose unsubscribes and then closes, while Close alone keeps listening, so
 * new task results can reopen the window.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using message;
using RENLABEX.Net;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLevelAniLogic : BomberUiLogicBase
    {
        public const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UpGradeWindow/ui_UpGradeWindow.prefab";
        List<IAniInfo> m_ltAniInfo = new List<IAniInfo>();
        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// This flag is only cleared and never set back to true, so PreOpen subscribes at most once
        /// in an instance's life, even after RealClose.
        /// </summary>
        bool m_OpenKey = true;

        public UiLevelAniLogic(CMoudlePlay aMoudlePlay)
            : base()
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // An Open while already showing closes the window and then opens it again.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strUiPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public enum EAniType
        {
            None,
            Level,
            Task,
            /// <summary>
            /// Level and Task take the values 1 and 2 implicitly. eLevel and eTask are separate
            /// values, 3 and 4, and the AniType methods here return only Level and Task.
            /// </summary>
            eLevel = 3,
            eTask = 4,
        }

        public interface IAniInfo
        {
            EAniType AniType();
        }

        public class CLevelAniInfo : IAniInfo
        {
            public EAniType AniType()
            {
                return EAniType.Level;
            }
            public int nOldLevel{get ; set ; }
            public int nNewLevel { get; set; }
            public bool bPeak { get; set; }
            public bool bFull { get; set; }
        }

        public class CTaskAniInfo : IAniInfo
        {
            public EAniType AniType()
            {
                return EAniType.Task;
            }
            public FinishEffectModelInfo afinishEffectModelInfo { get; set; }
        }

        public List<IAniInfo> AniInfos
        {
            get { return m_ltAniInfo; }
        }

        public void PreOpen()
        {
            if (m_OpenKey)
            {
                if (m_aMoudlePlay != null && m_aMoudlePlay.LogicTask != null)
                {
                    m_aMoudlePlay.LogicTask.EventTaskResult += OnTaskResult;
                }
                m_OpenKey = false;
            }
        }

        void OnTaskResult(FinishEffectModelInfo aFinishEffectModelInfo)
        {
            CTaskAniInfo aInfo = new CTaskAniInfo();
            aInfo.afinishEffectModelInfo = aFinishEffectModelInfo;
            // Entries are only appended here; nothing in this class removes them.
            m_ltAniInfo.Add(aInfo);

            if (IsShowing == false)
            {
                Open();
            }
        }

        public void RealClose()
        {
            if (m_aMoudlePlay != null && m_aMoudlePlay.LogicTask != null)
            {
                m_aMoudlePlay.LogicTask.EventTaskResult -= OnTaskResult;
            }
            Close();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }



    }

}
