/*
 * Shows a pop-up invitation to an exploration event and, when accepted, asks the server to select
 * that event. Open(info) stores the share info and then runs the resource-registering Open. The go
 * button asks InstanceLogic to enter a solo instance and passes SendGoToAcupoint as the callback,
 * which sends a message carrying the stored event id. Open(info) must therefore be called before
 * the button is used, because the callback reads Info.id.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    // 邀请去探险
    public class UiFindingAcupointShareLogic : BomberUiLogicBase
    {
        public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/ui_DianxueShareWindow.prefab";//邀请界面的预设
        public const string const_StrRewardPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";//物品的item

        public CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiFindingAcupointShareLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Set only by Open(info) and kept after Close, so a plain Open() call reuses whatever
        /// invitation was last given.
        /// </summary>
        private FindAcupointShareInfo info;

        public FindAcupointShareInfo Info
        {
            get { return info; }
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
        }

        public void Open(FindAcupointShareInfo info)
        {
            this.info = info;
            Open();
        }

        public override void Open()
        {
            //添加需要加载的资源
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi);
            AddNeedResources(const_StrRewardPath, TUiResourceType.EPanel);

            base.Open();
        }

        public void OnClickGotoBtn()
        {
            // The server message is not sent here; it goes out only when InstanceLogic invokes the
            // callback.
            MoudlePlay.InstanceLogic.GoToAloneInstance(SendGoToAcupoint);
        }

        private void SendGoToAcupoint()
        {
            message.CSelectExploreBossMsg889 pro = new message.CSelectExploreBossMsg889();
            // The event id comes from the stored share info, so this needs Open(info) to have run
            // earlier.
            pro.eventUUId = Info.id;
            RENLABEX.Net.ATPackage.Instance.SendToServer(pro, CGameMaster.Instance.NetGame);
        }
    }
}
