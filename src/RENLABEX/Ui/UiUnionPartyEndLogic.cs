/*
 * Backs the pop-up window shown when a guild party ends. Open takes the current party build object
 * from the union logic and queues the window prefab and a list-item prefab. It then lets the base
 * class load and show them. The window reads its vitality data through CurVitalityInfo.
 */
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionPartyEndLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/ui_GuildParty_EndWindow.prefab";
        public const string const_strListPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/testandfire_listModel.prefab";

        private CUnionPartyBuild m_aParty;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Returns null until Open has stored a party build and that build has party info. After
        /// that it returns the build's temporary vitality info, not the last vitality info used by
        /// the other party windows.
        /// </summary>
        public CUnionPartyBuildInfo.CVitalityInfo CurVitalityInfo
        {
            get
            {
                if ((m_aParty != null) && (m_aParty.PartyInfo != null))
                {
                    return m_aParty.VitalityInfoTmp;
                }

                return null;
            }
        }

        public override void Open()
        {
            // The build is read again on every Open, so the property follows whichever build the
            // union logic holds at that moment.
            m_aParty = CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild;
            this.AddNeedResources(UiUnionPartyEndLogic.const_strDesignerPath, TUiResourceType.EUi);
            this.AddNeedResources(UiUnionPartyEndLogic.const_strListPanel, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
