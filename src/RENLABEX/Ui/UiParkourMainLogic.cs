/*
 * Delays showing the parkour main window until parkour info comes back from the server. Open
 * subscribes OnReceiveParkourInfo and sends the request. The handler unsubscribes itself and calls
 * _RealOpen, which queues the prefab and calls base.Open. ParkourInfo is read from the activity
 * logic on each access, so it reflects whatever that logic currently holds.
 */
using RENLABEX.Data;
using message;
using RENLABEX.Net;
using Game = RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiParkourMainLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/ui_ParkourMainWindow.prefab";//主界面ui

        public Game.CMoudlePlay MoudlePlay { get; private set; }

        public Game.CLogicOperateActivity.CParkourInfo ParkourInfo
        {
            get
            {
                return MoudlePlay.LogicOperateActivity.ParkourInfo;
            }
        }

        public UiParkourMainLogic(Game.CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Returns early when already showing, so a repeated reply does not reload the window.
        /// </summary>
        public void _RealOpen()
        {
            if (IsShowing) return;
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Open()
        {
            // Removing before adding keeps at most one subscription from this instance when Open
            // is called repeatedly.
            MoudlePlay.LogicOperateActivity.EventReceiveParkourInfo -= OnReceiveParkourInfo;
            MoudlePlay.LogicOperateActivity.EventReceiveParkourInfo += OnReceiveParkourInfo;
            // Open itself shows nothing; the window appears only after the reply raises
            // EventReceiveParkourInfo.
            MoudlePlay.LogicOperateActivity.SendParkourInfoMsg();
        }

        public override void Close()
        {
            // Unsubscribing here stops a reply that arrives after closing from reopening the
            // window.
            if (MoudlePlay != null)
                MoudlePlay.LogicOperateActivity.EventReceiveParkourInfo -= OnReceiveParkourInfo;
            base.Close();
        }

        void OnReceiveParkourInfo()
        {
            MoudlePlay.LogicOperateActivity.EventReceiveParkourInfo -= OnReceiveParkourInfo;
            _RealOpen();
        }

        public void OpenRewardUI()
        {
            // Opens the reward detail window only when it is not already showing.
            if (!MoudlePlay.LogicOperateActivity.ParkourRewardDetailUiLogic.IsShowing)
                MoudlePlay.LogicOperateActivity.ParkourRewardDetailUiLogic.Open();
        }
    }
}
