/*
 * Child panel for the settlement state with a battle name label; Init and Release only forward to
 * the base module, which records the logic and the state.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinMainSettleAccountsPanel : UiDragonVeinModuleBase
    {
        [Header("战场名字")]
        public UILabel m_uiBattleName;

        public override void Init(UiUnionDragonVeinMainWndLogic logic, E_DragonVeinStateEnum type)
        {
            base.Init(logic, type);
        }


        public override void Release()
        {
            base.Release();
        }
    }

}
