/*
 * Shows a street-name banner while the window is open. Each street change from the world is passed
 * as a StreetInfo through EventShowStreetEffect to whoever subscribed. Open closes first if
 * already showing, subscribes to the world, schedules a single area-info refresh one second later
 * and loads the window prefab. Close unsubscribes and stops that timer. When the module or its
 * world is null, Open does nothing at all, including base.Open.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using static RENLABEX.Map.MapData.Info;
    using UnityEngine;

    /// <summary>
    /// Shows the street name banner when the street changes.
    /// </summary>
    public class UiStreetEffectLogic : BomberUiLogicBase
    {
        private const string const_StrWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MapNameWindow/ui_MapNameWindow.prefab";
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Holds the delayed refresh begun in Open; Close stops it so a refresh still pending is
        /// not run after the window closes.
        /// </summary>
        private TimeCallBack.Timer m_uiTimer;

        public UiStreetEffectLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_uiTimer = new TimeCallBack.Timer();
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            // Uses the same null check as Open, so the handler is removed exactly when it could
            // have been added.
            if ((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.World != null))
            {
                this.m_aMoudlePlay.World.EventStreetChange -= new CWorldPlay.DelegateStreetChange(this.OnStreetChange);
            }
            TimeCallBack.StopAllSelf(this.m_uiTimer);
            base.Close();
        }

        /// <summary>
        /// With no subscriber on EventShowStreetEffect, a street change is simply dropped.
        /// </summary>
        private void OnStreetChange(StreetInfo aStreetInfo)
        {
            if (this.EventShowStreetEffect != null)
            {
                this.EventShowStreetEffect(aStreetInfo);
            }
        }

        public override void Open()
        {
            // Closing first removes the existing street handler and timer, so reopening does not
            // subscribe twice.
            if (base.IsShowing)
            {
                this.Close();
            }
            if ((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.World != null))
            {
                // One second after Open, the area info is refreshed once, which then raises the
                // street change for the banner.
                TimeCallBack.DelegateNormalCallBack callback = delegate (object aObj) {
                    TimeCallBack.StopAllSelf(this.m_uiTimer);
                    if ((this.m_aMoudlePlay != null) && (this.m_aMoudlePlay.World != null))
                    {
                        this.m_aMoudlePlay.World.RefreshWorldAreaInfo();
                    }
                };
                // Any timer still pending from an earlier Open is stopped first so only one
                // refresh fires.
                TimeCallBack.StopAllSelf(this.m_uiTimer);
                TimeCallBack.BeginForNormalCallBack(this.m_uiTimer, 1f, callback, TimeCallBack.E_Style.E_Style_Once);
                this.m_aMoudlePlay.World.EventStreetChange += new CWorldPlay.DelegateStreetChange(this.OnStreetChange);
                // The literal path is the same string as const_StrWindowPath.
                base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_MapNameWindow/ui_MapNameWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
                base.Open();
            }
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public StreetInfo CurStreet
        {
            get
            {
                // Without a world this returns a new empty StreetInfo instead of null.
                if ((this.m_aMoudlePlay == null) || (this.m_aMoudlePlay.World == null))
                {
                    return new StreetInfo();
                }
                return this.m_aMoudlePlay.World.CurStreetInfo;
            }
        }

        public DelegateShowStreetEffect EventShowStreetEffect;

        public delegate void DelegateShowStreetEffect(StreetInfo aStreetInfo);
    }
}
