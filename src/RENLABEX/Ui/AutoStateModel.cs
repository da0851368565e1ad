/*
 * Holds the current auto-play mode and an on/off flag for it, and notifies listeners through
 * ChangeNotify whenever either changes. Switching the mode always resets the flag to false.
 */
namespace RENLABEX.Ui
{
    public class AutoStateModel : DataModel
    {
        private AutoStateType _curType;
        private bool _state;

        public AutoStateType CurType
        {
            get { return this._curType; }
        }

        public bool State
        {
            get { return this._state; }
        }

        public void ChangeType(AutoStateType type)
        {
            this._curType = type;
            this._state = false;
            ChangeNotify();
        }

        public void ChangeState(bool state)
        {
            this._state = state;
            ChangeNotify();
        }

        public enum AutoStateType
        {
            None,
            AutoFight,
            AutoInstance,
            Auto = 3,
            Paralyze = 4,
            Disable = 5,
            AutoBattle = 6,
            AutoUpExp = 7,
        }
    }
}
