/*
 * Opens the union medal main window in two steps. Open subscribes to the medal module's OnOpenUI
 * event and sends a medal request to the server, and the window is only built in OpenByData when
 * that event fires. OpenByData loads the main prefab and three panel prefabs. The bag and change
 * sub-windows are created on first use, reused while this window lives, and closed and dropped
 * along with it. VerifyOpen refuses to open while the player is on a battle server.
 */
using RENLABEX.Game;
using RENLABEX.Net;


namespace RENLABEX.Ui
{
    /// <summary >
    /// 公会勋章--主界面
    /// </summary >
    public class UiUnionMedalMainLogic : UiFrameViewLogic
    {
        private const string const_StrPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_UnionHuiZhang_MainWindow.prefab";
        public const string const_StrMedalItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/HuiZhangWindow_LeftTrans.prefab";
        public const string const_StrPropertyItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_PropertyModel.prefab";
        public const string const_StrExtraPropertyItem = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_activeModel.prefab";


        public CMoudlePlay mPlayMoudle { get; private set; }



        public UiUnionMedalMainLogic(CMoudlePlay _moudle)
        {
            mPlayMoudle = _moudle;
        }

        private UiMedalBagLogic mBagLogic;
        private UiMedalChangeLogic mChangeLogic;


        public override void Open()
        {
            // Nothing is shown here. The reply raises OnOpenUI, which calls OpenByData to build
            // the window.
            mPlayMoudle.LogicUnionMedal.OnOpenUI += OpenByData;
            message.CReqUnionMedalMsg1525 msg = new message.CReqUnionMedalMsg1525();
            ATPackage.Instance.SendToServer(msg, mPlayMoudle.Master.NetGame);
        }

        public void OpenByData()
        {
            // If the window is already showing, it goes through the full Close first, which also
            // shuts both child windows, before its resources are added again.
            if (IsShowing)
                Close();


            AddNeedResources(const_StrPath, TUiResourceType.EUi);
            AddNeedResources(const_StrMedalItem, TUiResourceType.EPanel);
            AddNeedResources(const_StrPropertyItem, TUiResourceType.EPanel);
            AddNeedResources(const_StrExtraPropertyItem, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            // Unhooks from OnOpenUI so later medal data no longer opens the window. Both child
            // windows then close before the base close.
            mPlayMoudle.LogicUnionMedal.OnOpenUI -= OpenByData;


            if (mBagLogic != null)
            {
                mBagLogic.Close();
                mBagLogic = null;
            }
            if (mChangeLogic != null)
            {
                mChangeLogic.Close();
                mChangeLogic = null;
            }
            base.Close();
        }

        /// <summary >
        ///展开炼化窗口
        /// </summary >
        public void OpenBagWindow()
        {
            if (mBagLogic == null)
            {
                mBagLogic = new UiMedalBagLogic(mPlayMoudle);
            }
            mBagLogic.Open(MedalType.UnionMedal);
        }

        /// <summary >
        ///替换装备
        /// </summary >
        public void OpenChangeWindow(int _index)
        {
            // The change logic is kept after its first use, so later calls only pass a new slot
            // index and the medal type.
            if (mChangeLogic == null)
            {
                mChangeLogic = new UiMedalChangeLogic(mPlayMoudle);
            }
            mChangeLogic.Open(_index, MedalType.UnionMedal);
        }

        public void OpenHelpTip()
        {
            mPlayMoudle.UICommonExplainLogic.Open(E_HelpExplain.UnionMedal);
        }

        public override bool VerifyOpen()
        {
            // Shows the notice and returns false on a battle server, and returns true anywhere
            // else.
            if (mPlayMoudle.bInBattleServer)
            {
                mPlayMoudle.ShowNotice(90099269);
            }
            return !mPlayMoudle.bInBattleServer;
        }

    }
}
