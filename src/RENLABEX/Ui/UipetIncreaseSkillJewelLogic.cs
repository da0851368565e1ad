/*
 * Opens the pet diamond skill tips window by queuing its window prefab and its attribute row
 * prefab. It exposes the pet battle team, read from the pet logic on each access. Close adds
 * nothing beyond the base.
 */
using message;
using Game = RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UipetIncreaseSkillJewelLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_SkillBuffTipsWindow.prefab";
        public const string const_StrProp = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/Pet_SkillBuffTipsWindow_AttributeModel.prefab";

        Game.CMoudlePlay m_aMoudlePlay;

        public Game.CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public Game.CPetBattleInfo PetBattleTeam { get { return MoudlePlay.PetLogic.PetBattleTeam; } }

        public UipetIncreaseSkillJewelLogic(Game.CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        #region 打开/关闭 界面

        public override void Close()
        {
            base.Close();
        }

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrProp, TUiResourceType.EPanel, false);
            base.Open();
        }
        #endregion
    }
}
