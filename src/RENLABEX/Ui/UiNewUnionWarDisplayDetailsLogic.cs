/*
 * Drives the union battle tower detail window. Open starts background music and requests tower
 * info with message 2248, and HandleSResponseUnionBattleTowerInfoResultMsg2249 stores the reply in
 * a CNewUnionWarDisplayInfo and fires EnventRefreshAllUi. Most button actions read that stored
 * info and do nothing while it is still null, so they only act once the reply has been handled.
 * Content edits are sent only by a union president, and the resulting content message updates the
 * stored text and fires EnventRefreshContent. Close stops the window's music, restarts the world
 * BGM and drops the info and subscribers.
 */
using System;
using RENLABEX.Game;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarDisplayDetailsLogic : BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldBattleWindow2.prefab";
        private CMoudlePlay m_iMoudlePlay;

        private CNewUnionWarDisplayInfo m_aNewUnionWarDisplayInfos;
        public Action EnventRefreshAllUi;
        public Action EnventRefreshContent;
        private CAudioHelper m_aAimAudioHelper;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiNewUnionWarDisplayDetailsLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public CNewUnionWarDisplayInfo NewUnionWarDisplayInfos
        {
            get { return m_aNewUnionWarDisplayInfos; }
        }

        public override void Open()
        {
            if (IsShowing)
                Close();
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);

            PlayAudio();

            MoudlePlay.LogicNewUnionWar.SendCRequestUnionBattleTowerInfoMsg2248();
            base.Open();
        }

        public override void Close()
        {
            StopAudio();
            MoudlePlay.World.PlayBGM();
            m_aNewUnionWarDisplayInfos = null;
            EnventRefreshAllUi = null;
            EnventRefreshContent = null;
            base.Close();
        }

        public override bool FullScene()
        {
            return true;
        }

        public override bool FullScreenHideCamera()
        {
            return true;
        }

        private void PlayAudio()
        {
            // Stopping first keeps a second call from leaving an earlier helper playing with no
            // reference left to destroy it.
            StopAudio();
            m_aAimAudioHelper = MoudlePlay.Master.AudioPlay.Play(91901229, CLogicAudioPlay.AudioType.Background, null);
        }

        private void StopAudio()
        {
            if (m_aAimAudioHelper == null)
            {
                return;
            }
            // Clearing the reference makes a repeated StopAudio call do nothing.
            m_aAimAudioHelper.Destory();
            m_aAimAudioHelper = null;
        }

        public void HandleSResponseUnionBattleTowerInfoResultMsg2249(SResponseUnionBattleTowerInfoResultMsg2249 msg)
        {
            if (m_aNewUnionWarDisplayInfos == null)
            {
                m_aNewUnionWarDisplayInfos = new CNewUnionWarDisplayInfo();
            }
            // A later 2249 reply reuses the same object and overwrites every field.
            m_aNewUnionWarDisplayInfos.SetUp(msg);

            if (EnventRefreshAllUi != null)
            {
                EnventRefreshAllUi();
            }
        }

        public void HandleContentChange(SReqChangeUnionBattleTowerContentResultMsg2256 msg)
        {
            // A content message arriving before any 2249 reply, or after Close, is ignored because
            // there is no info object to update.
            if (m_aNewUnionWarDisplayInfos != null)
            {
                m_aNewUnionWarDisplayInfos.RefreshContent(msg);

                if (EnventRefreshContent != null)
                {
                    EnventRefreshContent();
                }
            }
        }

        public void GotoBattle()
        {
            if (m_aNewUnionWarDisplayInfos == null)
            {
                return;
            }
            // The guard only checks that tower info has arrived; the enter request itself carries
            // no data from it.
            MoudlePlay.LogicNewUnionWar.SendCPlayerEnterUnionBattleTowerMsg2250();
        }

        public void OpenCompetitionAward()
        {
            if (m_aNewUnionWarDisplayInfos == null)
            {
                return;
            }
            MoudlePlay.LogicNewUnionWar.UiNewUnionWarRewardWndLogic.Open(m_aNewUnionWarDisplayInfos.SeasonDataId);
        }

        public void OpenCounterpartTable()
        {
            if (m_aNewUnionWarDisplayInfos == null)
            {
                return;
            }
            // Circulation here and RecordRank in OpenHistoricalRecord open the same list window
            // with the stored battle time and season id, differing only in the mode passed.
            MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OpenByType(m_aNewUnionWarDisplayInfos.BattleTime, E_OpenType.Circulation, m_aNewUnionWarDisplayInfos.SeasonDataId);
        }

        public void OpenShopWindow()
        {
            MoudlePlay.OpenUiForType(E_UIForType.Ui_BattleShopWnd, 3, 0, "");
        }

        public void OpenHistoricalRecord()
        {
            if (m_aNewUnionWarDisplayInfos == null)
            {
                return;
            }
            MoudlePlay.LogicNewUnionWar.UiNewUnionWarAgainstListLogic.OpenByType(m_aNewUnionWarDisplayInfos.BattleTime, E_OpenType.RecordRank, m_aNewUnionWarDisplayInfos.SeasonDataId);
        }

        public void OpenHelp()
        {
            MoudlePlay.UICommonExplainLogic.Open(95000136);
        }

        public void OnClickConfirmChangeContent(string strContent)
        {
            // Non-presidents send no request and get no feedback; the stored text changes only
            // when HandleContentChange receives the resulting reply.
            if (MoudlePlay.LogicUnion.IsPresident())
            {
                MoudlePlay.LogicNewUnionWar.SendCReqChangeUnionBattleTowerContentMsg2255(strContent);
            }
        }

    }
}
