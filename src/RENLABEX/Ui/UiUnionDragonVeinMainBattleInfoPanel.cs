/*
 * Child panel for the battle state, holding inspector references for the battle name, both union
 * names, the help entry, the settling text and the enter button; its Init and Release only forward
 * to the base module.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///     战斗信息 Panel
    /// 战斗信息[90019159]
    /// 战斗信息 帮助[90019129]
    /// VS [90100004] 
    /// 跨服战场[90019157]
    /// 进入战场 [90017765]
    /// 战斗结算中..[90300337]
    /// </summary>
    public class UiUnionDragonVeinMainBattleInfoPanel : UiDragonVeinModuleBase
    {
        [Header("战场名字")]
        public UILabel m_uiBattleName;
        
        [Header("自己的公会名")]
        public UILabel m_uiSelfUnionName;

        [Header("敌人的公会名")]
        public UILabel m_uiEnemyUnionName;

        [Header("查看战场玩法")]
        public GameObject m_uiBattleHelp;

        [Header("结算中文字")]
        public UILabel m_uiBattleOverLabel;

        [Header("进入战场")]
        public GameObject m_uiEnterBattleBtn;


        public override void Init(UiUnionDragonVeinMainWndLogic logic, E_DragonVeinStateEnum type)
        {
            // While this panel is the current module, the main window calls Init again on every
            // refresh, even when the state has not changed.
            base.Init(logic, type);

        }


        public override void Release()
        {
            base.Release();
        }
    }
}
