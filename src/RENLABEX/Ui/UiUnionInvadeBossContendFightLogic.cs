/*
 * Drives the boss contend fight window. ShowOpen first switches the shared instance main window
 * into boss-contend mode and passes it the remaining time, then loads this window and its
 * rank-list panel. Battle data is read through MoudlePlay each time BossContendBattleInfo is used,
 * not stored here. The inspire action checks the player's items against the current skill price
 * before the union invade logic sends the request.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui 
{
    public class UiUnionInvadeBossContendFightLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_BossMainFightWindow.prefab";

        public const string const_StrRankModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/MainFightWindow_RankListmodel.prefab";

        CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public CUnionInvadeBattleInfo BossContendBattleInfo { get { return MoudlePlay.LogicUnion.UnionInvade.UnionInvadeBossContendBattleInfo; } }

        public UiUnionInvadeBossContendFightLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// If the window is already showing it is closed first, so each call goes through a fresh
        /// open; the default -1 is passed unchanged to UpdateResidueTime.
        /// </summary>
        public void ShowOpen(int lastTime = -1)
        {
            if (this.IsShowing)
            {
                this.Close();
            }
            MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.UnionInvadeBossContend);
            MoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime(lastTime);
            this.Open();
        }


        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrRankModelPath, TUiResourceType.EPanel);
            base.Open();
        }


        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public void SendUpBossContendInspire()
        {
            // Without skill info there is no price to check, so the click does nothing.
            CUnionInvadeSkillInfo aInvadeSkillInfo = BossContendBattleInfo.aInvadeSkillInfo;
            if (aInvadeSkillInfo == null)
                return;
            // The cost item type comes from the config's boss skill cost type; when the player
            // holds too little, a notice is shown and no request is sent.
            if (!MoudlePlay.ItemLogic.IsConsumeItemEnough(UnionInvadeConfigData.Get().boss_skill_cost_type, aInvadeSkillInfo.cCurrPrice))
            {
                MoudlePlay.ShowNotice(90161490, (int)E_PromptType.E_PromptType_Confirm);
                return;
            }
            MoudlePlay.LogicUnion.UnionInvade.SendBossContendFightSkillMsg();
        }
    }
}
