/*
 * Popup that opens the phone sell screen with SellInfo and stops itself once that screen is
 * closed. On stop, it closes the screen if it is open and drops SellInfo.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Game.Manager
{
    public class PopupPhoneSell : PopupBase
    {
        public CMoudlePlay.CPhoneSellInfo SellInfo;

        protected override void Start()
        {
            base.Start();

            CGameMaster.Instance.MoudlePlay.PhoneSellLogic.Open(SellInfo);
        }
        
        protected override void Stop()
        {
            if (CGameMaster.Instance.MoudlePlay.PhoneSellLogic.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.PhoneSellLogic.Close();
            }

            // Cleared after the screen is closed, so a restarted popup passes null unless SellInfo
            // is set again.
            SellInfo = null;
        }
        
        public override void Update()
        {
            base.Update();
            if (CGameMaster.Instance.MoudlePlay.PhoneSellLogic.IsShowing == false)
            {
                this.StopRun();
            }
        }
    }
}
