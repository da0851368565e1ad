/*
 * Drives the union war season window. Open loads its prefabs, listens for the union-war logic's
 * battle-info event, sends the request and starts the window's background track. Each reply is
 * cached by RefreshUnionBattleDisplayInfo and passed on through this window's own event, where
 * view code listens. Button methods read the cached reply to gate entering battle and showing the
 * ranking, or simply open related windows. Close restores the world music and stops listening.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Season overview window; it requests the battle info on open and fills in when the reply
    /// event arrives.
    /// </summary>
    public class UiUnionWarDisplayDetailsLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldBattleWindow.prefab";
        public const string const_strCommonItemPathUi = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_commonItem/commonItem_BigItemModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Read from the union war config on every access instead of being cached.
        /// </summary>
        public int[] ArrUnionWarAwards
        {
            get
            {
                return UnionWarConfigData.GetData().unionreward;
            }
        }

        public UiUnionWarDisplayDetailsLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Null until the first reply. Close does not clear it, so a reopened window holds the
        /// previous reply until the new one arrives.
        /// </summary>
        private CUnionBattleDisplayInfo m_aUnionBattleDisplayInfos;
        public CUnionBattleDisplayInfo UnionBattleDisplayInfos
        {
            get
            {
                return m_aUnionBattleDisplayInfos;
            }
        }

        private CAudioHelper m_aAimAudioHelper;

        public override void Open()
        {
            // Reopening while already shown closes first, which unsubscribes, so the handler below
            // is never attached twice and one reply is never handled twice.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel);
            // Subscribe before sending the request so the reply event reaches this window.
            m_iMoudlePlay.LogicUnionWar.EventRefreshUnionBattleDisplayInfo += RefreshUnionBattleDisplayInfo;
            m_iMoudlePlay.LogicUnionWar.SendRequestUnionBattleInfoMsg();
            // Background track 91901229 replaces the scene music; Close restores the world BGM.
            PlayAudio();
            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.World.PlayBGM();
            m_iMoudlePlay.LogicUnionWar.EventRefreshUnionBattleDisplayInfo -= RefreshUnionBattleDisplayInfo;

            base.Close();
        }

        private void PlayAudio()
        {
            // Stops the helper from an earlier Open so this window does not start a second copy of
            // the track.
            StopAudio();
            m_aAimAudioHelper = m_iMoudlePlay.Master.AudioPlay.Play(91901229, CLogicAudioPlay.AudioType.Background, null);
        }

        private void StopAudio()
        {
            if (m_aAimAudioHelper == null)
            {
                return;
            }
            m_aAimAudioHelper.Destory();
            m_aAimAudioHelper = null;
        }

        /// <summary>
        /// Separate from the union-war logic's event of the same name. Views subscribe here and
        /// receive the cached info.
        /// </summary>
        public delegate void DelegateRefreshUnionBattleDisplayInfo(CUnionBattleDisplayInfo infos);
        public DelegateRefreshUnionBattleDisplayInfo EventRefreshUnionBattleDisplayInfo;


        private void RefreshUnionBattleDisplayInfo(CUnionBattleDisplayInfo infos)
        {
            // The latest info is cached so later button actions can read it.
            m_aUnionBattleDisplayInfos = infos;
            if (EventRefreshUnionBattleDisplayInfo != null)
            {
                EventRefreshUnionBattleDisplayInfo(m_aUnionBattleDisplayInfos);
            }
        }

        public void GotoBattle()
        {
            // Does nothing until the first reply has arrived.
            if (m_aUnionBattleDisplayInfos == null)
            {
                return;
            }
            // In any state other than Fight, the button does nothing.
            if (m_aUnionBattleDisplayInfos.DisplayState == E_UnionWarDisplayState.Fight)
            {
                // The union-reward check may block entry; the enter message is sent only in the
                // Fight state.
                if (!m_iMoudlePlay.LogicUnion.CheckUnionReward(CLogicUnion.ERewardLimitFunction.EnterUnionWar))
                {
                    return;
                }

                m_iMoudlePlay.LogicUnionWar.SendPlayerEnterUnionBattleMsg();
            }
        }

        public void OpenCompetitionAward()
        {
            m_iMoudlePlay.LogicUnionWar.UnionWarSeasonRewardLogic.Open();
        }

        public void OpenJoinRewardWnd()
        {
            m_iMoudlePlay.LogicUnionWar.UnionWarJoinRewardLogic.Open();
        }

        public void OpenHistoricalRecord()
        {
            // The historical record opens the union medal function, not a union-war window.
            m_iMoudlePlay.OpenFunction(E_UIForType.UI_UnionMedal);
        }

        public void OpenCounterpartTable()
        {
            m_iMoudlePlay.LogicUnionWar.UnionWarDisplayVsRecordLogic.Open();
        }

        public void OpenHelp()
        {
            m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.UnionPVP);
        }

        public void OpenRankWindow()
        {
            // Shows the notice instead while no reply has arrived yet.
            if (m_aUnionBattleDisplayInfos != null && m_aUnionBattleDisplayInfos.RankInfoList != null && m_aUnionBattleDisplayInfos.RankInfoList.Count > 0)
            {
                m_iMoudlePlay.LogicUnionWar.UnionWarRankWindowLogic.Open();
            }
            else
            {
                m_iMoudlePlay.ShowNotice(90161360);
            }
        }
    }
}
