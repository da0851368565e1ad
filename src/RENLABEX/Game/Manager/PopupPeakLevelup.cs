/*
 * Popup that opens the top-grade tips screen with tipsType and with firstRoleName as its single
 * argument. It stops itself as soon as that screen is not showing, and on stop closes the screen
 * if it is still open.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Game.Manager
{
    public class PopupPeakLevelup : PopupBase
    {
        public TopGradeTipsType tipsType;
        public string firstRoleName;

        protected override void Start()
        {
            base.Start();

            CGameMaster.Instance.MoudlePlay.TopGradeTipsLogic.Open(tipsType, new object[] { firstRoleName });
        }

        protected override void Stop()
        {
            base.Stop();

            if (CGameMaster.Instance.MoudlePlay.TopGradeTipsLogic.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.TopGradeTipsLogic.Close();
            }
        }

        public override void Update()
        {
            base.Update();
            // This check is not gated on Status, so it runs on every Update.
            if (CGameMaster.Instance.MoudlePlay.TopGradeTipsLogic.IsShowing == false)
            {
                this.StopRun();
            }
        }
    }
}
