/*
 * Opens the medal window in two steps. Open subscribes OpenByData to the medal logic's OnOpenUI
 * event and sends a medal request, and OpenByData loads the window only when that event fires. The
 * bag and change windows are created on first use, opened for role medals, and closed and dropped
 * when this window closes. VerifyOpen refuses to open inside the battle server and shows a notice.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMedalMainLogic : UiFrameViewLogic
    {
        //-----------------------------------------------
        // Constructor Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_XunZhangWindow.prefab";
        public const string const_StrMedalItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_LeftTrans.prefab";
        public const string const_StrPropertyItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_PropertyModel.prefab";
        public const string const_StrExtraPropertyItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_activeModel.prefab";
        
        


        public CMoudlePlay mPlayMoudle { get; private set; }
        
        public UiMedalMainLogic(CMoudlePlay _moudle)
        {
            mPlayMoudle = _moudle; 
        }

        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------
        UiMedalBagLogic mBagLogic=null;

        UiMedalChangeLogic mChangeLogic=null;

        public override void Open()
        {
            // The window is not loaded here; it appears only when OnOpenUI fires after the request
            // below.
            mPlayMoudle.LogicMedal.OnOpenUI+=this.OpenByData;
            ATPackage.Instance.SendToServer(new CReqMedalMsg1321(),mPlayMoudle.Master.NetGame);
        }

        public void OpenByData()
        {
            // Closing here also runs the Close override, which removes OpenByData from OnOpenUI
            // and closes the child windows before base.Open loads again.
            if (IsShowing)
            {
                Close();
            }

            //----------------------------------
            // 添加显示到不同层级的资源
            //----------------------------------
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrMedalItem,TUiResourceType.EPanel,false);
            AddNeedResources(const_StrPropertyItem,TUiResourceType.EPanel,false);
            AddNeedResources(const_StrExtraPropertyItem,TUiResourceType.EPanel,false);



            //调用UIManager开始加载资源，资源加载完成后调用Open函数，Open函数中会实例化相关prefab，Prefab中的脚本才会执行
            base.Open();

        }

        public override void Close()
        {
            mPlayMoudle.LogicMedal.OnOpenUI-=this.OpenByData;

            // Child windows are closed and set to null, so the next OpenBagWindow or
            // OpenChangeWindow builds a new one.
            if(mBagLogic!=null)
            {
                mBagLogic.Close();
                mBagLogic = null;
            }

            if(mChangeLogic!=null)
            {
                mChangeLogic.Close();
                mChangeLogic = null;
            }
            base.Close();
        }

        public void OpenBagWindow()
        {
            if(mBagLogic==null)
            {
                mBagLogic = new UiMedalBagLogic(mPlayMoudle);
            }

            // From this window the bag always opens for role medals.
            mBagLogic.Open(MedalType.RoleMedal);
        }

        public void OpenChangeWindow(int _index)
        {
             if(mChangeLogic==null)
            {
                mChangeLogic = new UiMedalChangeLogic(mPlayMoudle);
            }

            // _index becomes UiMedalChangeLogic.nSelectIndex, the slot that the change window
            // works on.
            mChangeLogic.Open(_index,MedalType.RoleMedal);
        }

        public void OpenHelpTip()
        {
            mPlayMoudle.UICommonExplainLogic.Open(E_HelpExplain.Medal);
        }

        public override bool VerifyOpen()
        {
            // 副本不能打开勋章
            if (mPlayMoudle.bInBattleServer)
            {
                // The notice is shown only when the open is refused, and the same flag decides the
                // result, so true means the window may open.
                mPlayMoudle.ShowNotice(90099269, 0);
            }
            return !mPlayMoudle.bInBattleServer;
        }
    }

}
