/*
 * Backs the vitality ranking pop-up. Open takes the current party build and queues the window and
 * list-item prefabs. LastVitalityInfo reads the build's party info without null checks, so it is
 * only usable after an Open that found a build holding party info.
 */
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionPartyVitalityRankLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_GuildParty_activeWindow.prefab";
        public const string const_strListPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildParty_activityModel.prefab";
        CUnionPartyBuild m_aParty;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public CUnionPartyBuildInfo.CVitalityInfo LastVitalityInfo
        {
            get
            {
                return m_aParty.PartyInfo.LastVitalityInfo;
            }
        }

        public override void Open()
        {
            m_aParty = CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild;
            this.AddNeedResources(UiUnionPartyVitalityRankLogic.const_strDesignerPath, TUiResourceType.EUi);
            this.AddNeedResources(UiUnionPartyVitalityRankLogic.const_strListPanel, TUiResourceType.EPanel);
            base.Open();
        }
        
        public override void Close()
        {
            base.Close();
        }
    }
}
