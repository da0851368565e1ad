/*
 * Runs the union invade fight window, which stays open only while the union invade logic reports
 * the player is in the invade. Opening checks that state, loads the window and supplies panel and
 * starts background audio; closing stops that audio and restarts the world's background music.
 * After a reconnect or on entering a scene the state is checked again, and the window closes if
 * the invade is over. The skill button picks the cost item by the player's side and sends the
 * skill request only when enough items are held.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui 
{
    public class UiUnionInvadeFightLogic : BomberUiLogicBase
    {
        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_MainFightWindow.prefab";

        public const string const_StrRankModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/MainFightWindow_SuppliesModel.prefab";

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        CAudioHelper m_aAimAudioHelper;

        public UiUnionInvadeFightLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // Outside the invade the window is not opened at all and no audio starts.
            if (!CheckIsShow())
                return;
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(const_StrRankModelPath, TUiResourceType.EPanel);
            PlayAudio();
            base.Open();
        }

        public override void Close()
        {
            StopAudio();
            m_iMoudlePlay.World.PlayBGM();
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void ReconnectRefresh()
        {
            if (!CheckIsShow())
                Close();
            base.ReconnectRefresh();
        }

        public override void OnSelfEnterScene()
        {
            base.OnSelfEnterScene();
            if (!CheckIsShow())
                Close();
        }

        private void PlayAudio()
        {
            // Stopping first destroys any earlier helper, so only one is referenced at a time.
            StopAudio();
            m_aAimAudioHelper = m_iMoudlePlay.Master.AudioPlay.Play(91901596, CLogicAudioPlay.AudioType.Background);
        }

        private void StopAudio()
        {
            // With no helper, as after an earlier stop, there is nothing to destroy.
            if (m_aAimAudioHelper == null)
                return;
            m_aAimAudioHelper.Destory();
            m_aAimAudioHelper = null;
        }

        // 是否战斗中

        private bool CheckIsShow()
        {
            return MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade;
        }

        public void OnClickInvadeSkill()
        {
            // 技能信息
            CUnionInvadeSkillInfo aInvadeSkillInfo = MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo.aInvadeSkillInfo;
            if (aInvadeSkillInfo == null)
                return;
            int cost_type = 0;
            // Any side other than Invader is treated as the defender, both for the cost item and
            // for which skill is sent.
            bool mIsAttacker = MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Invader;
            if (mIsAttacker)
            {
                cost_type = RENLABEX.Data.UnionInvadeConfigData.Get().attack_skill_cost_type;
            }
            else
            {
                cost_type = RENLABEX.Data.UnionInvadeConfigData.Get().defence_skill_cost_type;
            }

            // Example: with a price of 50 and 30 items held, the notice is shown and nothing is
            // sent; holding 50 is enough.
            if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(cost_type, true) < aInvadeSkillInfo.cCurrPrice)
            {
                MoudlePlay.ShowNotice(90161490, (int)E_PromptType.E_PromptType_Confirm);
                return;
            }
            if (mIsAttacker)
            {
                MoudlePlay.LogicUnion.UnionInvade.SendClickAttackSkill();
            }
            else
            {
                MoudlePlay.LogicUnion.UnionInvade.SendClickGuardSkill();
            }
        }

    }
}
