/*
 * Drives the dungeon selection window. Open queues the window prefab and the per-dungeon content
 * panel, registers a callback for message id 157, and sends request message 156 through the play
 * module's network game before the base open runs. Close removes that registration after the base
 * close. DungeonData holds one entry's state, and OpenDugeonInfo passes an entry to a new
 * UiDungeonInfoLogic popup.
 */
using message;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDungeonSelectLogic : UiFrameViewLogic
    {
        public string StrDugeonSelectContentPath
        {
            get
            {
                return strDugeonSelectContentPath;
            }
        }
        
        public class DungeonData
        {
            public RENLABEX.Data.WorldDungeonData aDungeonData;
            public bool bIsOpen;
            public int nOpenCamp;
            public int nCloseTimer;
            public int nEnterNum;
            public bool IsOpen
            {
                // Both the flag and time remaining are required. Example: nCloseTimer 120 with a
                // tick count of 100000 leaves 120 - 100 = 20, so the entry is open, while a tick
                // count of 125000 gives -5, so it is closed.
                get { return bIsOpen && nCloseTimer - (CTools.TickCount() / 1000f) > 0f; }
            }
            public string strOpenName = "";
        }

        public delegate void DelegateReceiveDungeonInfo(DungeonData[] arrInfo);
        public event DelegateReceiveDungeonInfo EventReceiveDungeonInfo;

        private DungeonData[] m_arrDungeonList;
        private CMoudlePlay m_iMoudlePlay;

        public DungeonData[] ArrDungeonList
        {
            get { return m_arrDungeonList; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiDungeonSelectLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        private const string strDugeonSelectPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongWindow/ui_DigongWindow.prefab";
        private const string strDugeonSelectContentPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongWindow/DigongWindow_DigongModel.prefab";
        public override void Open()
        {
            AddNeedResources(strDugeonSelectPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(strDugeonSelectContentPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            // The callback is registered before GetDugeonInfos sends the request, so a handler is
            // already in place for the reply.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<SDungeonInfoMsg157>(157, OnReceiveDungeonInfo);
            GetDugeonInfos();
            base.Open();
        }

        public override void Close()
        {
            base.Close();
            // The same id and method as in Open are used, so the registration made there is the
            // one removed.
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<SDungeonInfoMsg157>(157, OnReceiveDungeonInfo);
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        private void OnReceiveDungeonInfo(SDungeonInfoMsg157 _stMsg)
        {
        }

        public void GetDugeonInfos()
        {
            CRequestDungeonInfoMsg156 stMsg = new CRequestDungeonInfoMsg156();
            // This dereferences m_iMoudlePlay.Master, so a play module must be supplied before
            // Open is called.
            RENLABEX.Net.ATPackage.Instance.SendToServer(stMsg, m_iMoudlePlay.Master.NetGame, null);
        }

        public void OpenDugeonInfo(DungeonData aDungeon)
        {
            // Each call builds a new info logic object and opens it at the popup window level.
            UiDungeonInfoLogic info = new UiDungeonInfoLogic();
            info.OpenWithDungeonInfo(MoudlePlay, aDungeon, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI);

        }
    }
}
