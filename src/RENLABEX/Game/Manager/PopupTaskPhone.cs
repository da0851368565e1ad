/*
 * Popup that opens the task phone panel, closes it on Stop if it is still showing, and finishes
 * once the panel is no longer showing.
 */
namespace RENLABEX.Game.Manager
{

    /// <summary>
    /// 弹出电话
    /// </summary>
    public class PopupTaskPhone: PopupBase
    {

        protected override void Start()
        {
            base.Start();
            CGameMaster.Instance.MoudlePlay.LogicTask.UiTaskPhoneLogic.Open();
        }
        protected override void Stop()
        {
            if (CGameMaster.Instance.MoudlePlay.LogicTask.UiTaskPhoneLogic.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.LogicTask.UiTaskPhoneLogic.Close();
            }
        }
        public override void Update()
        {
            base.Update();
            // Closing the phone panel is what ends this popup.
            if (!CGameMaster.Instance.MoudlePlay.LogicTask.UiTaskPhoneLogic.IsShowing)
            {
                StopRun();
            }
        }
    }
}
