/*
 * Keeps one active state per region id: ChangeState exits and detaches the old state, then
 * attaches and enters the new one with the given arguments, and Update forwards to the active
 * state.
 */
namespace RENLABEX.Game
{
    public class StatesRegion
    {
        private int _id;
        public int Id
        {
            get
            {
                return _id;
            }
        }

        private StateBase _state;

        private StateMechComponent _mech;
        public StateMechComponent Mech
        {
            get
            {
                return _mech;
            }
        }

        public StatesRegion(int id)
        {
            this._id = id;
        }

        /// <summary>
        /// Must be set before ChangeState, because states receive their Mech from here.
        /// </summary>
        public void SetMech(StateMechComponent mech)
        {
            this._mech = mech;
        }

        /// <summary>
        /// Passing null leaves the region empty; passing the current state again exits it and
        /// enters it anew.
        /// </summary>
        public void ChangeState(StateBase state, params object[] pars)
        {
            if (_state != null)
            {
                _state.Exit();
                _state.SetMechState(null, null);
            }

            _state = state;

            if (_state != null)
            {
                _state.SetMechState(this.Mech, this);
                _state.Enter(pars);
            }
        }

        public void Update()
        {
            if (_state != null)
            {
                _state.Update();
            }
        }
    }
}
