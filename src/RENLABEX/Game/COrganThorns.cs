namespace RENLABEX.Game
{
	/// <summary>send interface message to server logic with random process </summary>
	public class COrganThorns : COrganSpriteSendMsgFunctionBase
    {
        /// <summary>
        /// No behaviour of its own beyond the base class.
        /// </summary>
        public COrganThorns(CMoudlePlay iMoudlePlay) : base(iMoudlePlay)
        {
        }
        protected override void Init()
        {
            base.Init();
        }
        public override void OnUpdate(float fDeltaTime)
        {
        }
	}
}
