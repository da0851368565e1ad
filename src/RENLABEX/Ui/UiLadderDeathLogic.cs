/*
 * Holds the death window shown while waiting to revive in a ladder battle. Open only loads its
 * single prefab before the base open, and Close adds nothing to the base close.
 */
using RENLABEX.Game;
 

namespace RENLABEX.Ui
{
    /// <summary>
    /// 死亡界面，等待复活的
    /// </summary>
    public class UiLadderDeathLogic : BomberUiLogicBase
    {

        CMoudlePlay m_iMoudlePlay;

        private const string m_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_DeathWaitWindow/ui_Rank_DeathWaitWindow .prefab";

        public UiLadderDeathLogic(CMoudlePlay MoudlePlay)
        {
            m_iMoudlePlay = MoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(m_strUiPath, TUiResourceType.EUi,false);
        

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
