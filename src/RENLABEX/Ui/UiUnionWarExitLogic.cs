/*
 * Controls the leave button shown in union war and similar instanced modes, with an optional
 * countdown and an exit callback. Open(int, Action) records the countdown end time and callback
 * before opening, and Close resets both. Entering a scene closes the button unless the player is
 * in one of the six listed modes.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarExitLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionFightWindow/ui_UnionLeabeButton.prefab";

        public CMoudlePlay m_iMoudlePlay;

        public UiUnionWarExitLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        
        private bool m_bIsShowCountDown;
        public bool IsShowCountDown
        {
            get
            {
                return m_bIsShowCountDown;
            }
        }

        private int m_nEndTime;
        public int EndTime
        {
            get
            {
                return m_nEndTime;
            }
        }

        private Action m_callback;

        /// <summary>
        /// A countdown of zero or less leaves the flag as it was, which is false after Close. The
        /// end time is the countdown added to CTools.TickCount, in that tick's units; for example,
        /// 30 with a tick of 1000 gives 1030. These values are stored even when the window is
        /// already showing.
        /// </summary>
        public void Open(int countDownTime,Action callback=null)
        {
            if (countDownTime > 0)
            {
                m_bIsShowCountDown = true;
                m_nEndTime = countDownTime + CTools.TickCount();
            }
            m_callback = callback;
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            m_bIsShowCountDown = false;
            m_nEndTime = 0;
            m_callback = null;
            base.Close();
        }

        public override void OnSelfEnterScene()
        {
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar && !m_iMoudlePlay.LogicExpedition.IsInExpedition && !m_iMoudlePlay.LogicCrossBattle.IsInCrossBattle && !m_iMoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle && !m_iMoudlePlay.SocialLogic.IsInMarriageCopy && !m_iMoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk())
            {
                Close();
            }

            base.OnSelfEnterScene();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Runs the callback before Close, because Close sets it to null.
        /// </summary>
        public void ExitInstance()
        {
            if (m_callback != null)
            {
                m_callback();
            }
            Close();
        }
    }
}
