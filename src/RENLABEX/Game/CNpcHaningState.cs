/*
 * This state adds nothing to StateBase: Enter, Exit and Update only call the base versions.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// CNpcHaningState
    /// </summary>
    public class CNpcHaningState : StateBase
    {
        public override void Enter(params object[] pars)
        {
            base.Enter(pars);
        }

        public override void Exit()
        {
            base.Exit();
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
