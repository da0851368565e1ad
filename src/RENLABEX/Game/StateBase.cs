/*
 * Base for states run by a region. StatesRegion attaches the machine and region with SetMechState
 * before Enter and clears both after Exit, so Mech and Region are null outside a state's active
 * period. Enter, Exit and Update do nothing here.
 */
using UnityEngine;

namespace RENLABEX.Game
{
    public class StateBase
    {
        private StateMechComponent _mech;
        public StateMechComponent Mech
        {
            get
            {
                return _mech;
            }
        }

        private StatesRegion _region;
        public StatesRegion Region
        {
            get
            {
                return _region;
            }
        }


        public void SetMechState(StateMechComponent mech, StatesRegion region)
        {
            this._mech = mech;
            this._region = region;
        }

        public virtual void Enter(params object[] pars)
        {

        }

        public virtual void Exit()
        {

        }

        public virtual void Update()
        {

        }
    }
}
