/*
 * Opens the super VIP main window with its reward and link panels at pop-up level, and closes it
 * when the server sends the message that hides the super VIP icon. The hide handler is registered
 * in InitLogic and removed in Close.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
namespace RENLABEX.Ui
{
    public class UiSuperVipLogic : BomberUiLogicBase
    {
        const string const_Window = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SuperVip/ui_SuperVip_MainWindow.prefab";
        public const string const_rewardPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        public const string const_linkPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SuperVip/SuperVip_MainModel.prefab";

        private CMoudlePlay m_iMouldPlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMouldPlay; }
        }

        public UiSuperVipLogic(CMoudlePlay _moudlePlay)
        {
            m_iMouldPlay = _moudlePlay;
        }

        /// <summary>
        /// The window prefab loads as the UI, and the two panel prefabs load as panels used inside
        /// it.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_Window, TUiResourceType.EUi);
            AddNeedResources(const_rewardPanel, TUiResourceType.EPanel);
            AddNeedResources(const_linkPanel, TUiResourceType.EPanel);

            base.Open();
        }

        public override void InitLogic()
        {
            ATPackage.Instance.RegistResponseCallback<SHideSuperVipIcon1551>((int)ProtocolId.Server.SHideSuperVipIcon1551, HandleSHideSuperVipIcon);

            base.InitLogic();
        }

        /// <summary>
        /// Because the handler is removed here, a later hide message reaches this logic only after
        /// InitLogic registers it again.
        /// </summary>
        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SHideSuperVipIcon1551>((int)ProtocolId.Server.SHideSuperVipIcon1551, HandleSHideSuperVipIcon);
            base.Close();
        }

        /// <summary>
        /// The message body is not read; its arrival alone closes the window.
        /// </summary>
        void HandleSHideSuperVipIcon(SHideSuperVipIcon1551 msg)
        {
            Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
