/*
 * Rule for open-world scenes: at scene init start it sets the auto type to AutoFight and copies
 * the fight logic's current FightAutoing flag into that auto state. It overrides only
 * SceneInitStart.
 */
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    /// <summary>
    /// 野外游戏世界规则
    /// </summary>
    public class OpenWorldRule : WorldRuleBase
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="world">World.</param>
        public OpenWorldRule(CWorldPlay world)
            : base(world)
        {
        }
        public override void SceneInitStart()
        {
            base.SceneInitStart();
            //设置自动状态为挂机
            CGameMaster.Instance.MoudlePlay.ChangeAutoType(AutoStateModel.AutoStateType.AutoFight);
            CGameMaster.Instance.MoudlePlay.ChangeAutoState(AutoStateModel.AutoStateType.AutoFight, CGameMaster.Instance.MoudlePlay.LogicAutoFight.FightAutoing);
        }
    }
}
