/*
 * Pop-up logic for the dragon vein target selection window. Opening queues its single window
 * prefab, and the properties expose the play module, the dragon vein logic with its battle info,
 * and the current target type.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonVeinSelectAimLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_SelectOneAim/ui_DragonVein_SelectOneAim.prefab";
        private CMoudlePlay m_aMoudlePlay;
        private E_DragonVeinChangeTarget m_eDragonVeionTargetType;

        public UiDragonVeinSelectAimLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Only the window prefab is queued; no panel resource is added for this window.
        /// </summary>
        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_SelectOneAim/ui_DragonVein_SelectOneAim.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        public string GetAimOrganName(E_DragonVeinChangeTarget eTargetType)
        {
            return "";
        }

        public CMoudlePlay MoudlePlay =>
            this.m_aMoudlePlay;

        public CLogicDragonVein LogicDragonVein =>
            this.m_aMoudlePlay.LogicDragonVein;

        /// <summary>
        /// Reads through the play module on every access, so it returns the battle info current at
        /// that moment.
        /// </summary>
        public CDragonVeinInfoBattle DragonVeinInfoBattle =>
            this.m_aMoudlePlay.LogicDragonVein.DragonVeinBattleInfo;

        public E_DragonVeinChangeTarget DragonVeionTargetType =>
            this.m_eDragonVeionTargetType;
    }
}
