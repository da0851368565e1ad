/*
 * Backs the medal inset window that equips a medal into a slot, for role or union medals.
 * Open(int, MedalType) records the selected slot index and medal type, then loads the window along
 * with its medal-row and property-row prefabs. SendSuitMedalMsg picks CSuitMedalMsg1325 or
 * CSuitUnionMedalMsg1529 by that type and sends the slot, the new id and the replaced medal. Close
 * resets the slot index to -1.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMedalChangeLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Constructor Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_XunZhang_insetWindow.prefab";
        public const string const_StrMedalItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_ItemModel.prefab";
        public const string const_StrPropertyItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_PropertyModel.prefab";
        


        public CMoudlePlay mPlayMoudle { get; private set; }
        
        public UiMedalChangeLogic(CMoudlePlay _moudle)
        {
            mPlayMoudle = _moudle; 
        }

        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------
        
        public override void Open()
        {
            // If already shown, close first; Close resets nSelectIndex, so Open(int, MedalType)
            // closes before setting it.
            if (IsShowing)
            {
                Close();
            }

            //----------------------------------
            // 添加显示到不同层级的资源
            //----------------------------------
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            // Both row prefabs are queued as panel resources after the window's UI resource and
            // before base.Open starts the load.
            AddNeedResources(const_StrMedalItem,TUiResourceType.EPanel,false);
            AddNeedResources(const_StrPropertyItem,TUiResourceType.EPanel,false);
            //调用UIManager开始加载资源，资源加载完成后调用Open函数，Open函数中会实例化相关prefab，Prefab中的脚本才会执行
            base.Open();
        }

        //当前打开
        public int nSelectIndex{get;private set;}

        /// <summary>
        /// Unlike UiMedalBagLogic, Close does not reset this, so it keeps the last type until the
        /// next Open(int, MedalType).
        /// </summary>
        public MedalType CurrentMedalBagType {get;private set;}

        public override void Close()
        {
            nSelectIndex = -1;
            base.Close();
        }

        public void Open(int _index,MedalType type)
        {
           if (IsShowing)
           {
               Close();
           }
           nSelectIndex = _index;
            CurrentMedalBagType = type;
           Open();
        }

        public void SendSuitMedalMsg(int _type, int pos,int _newId,int replaceMedal)
        {
            // A type with no case, such as None, sends no message.
            switch(CurrentMedalBagType)
            {
                case MedalType.RoleMedal:
                    SendRoleSuitMedalMsg(_type,pos,_newId,replaceMedal);
                break;
                case MedalType.UnionMedal:
                SendUnionSuitMedalMsg(_type,pos,_newId,replaceMedal);
                break;
            }
        }

        private void SendRoleSuitMedalMsg(int _type, int pos,int _newId,int replaceMedal)
        {
            CSuitMedalMsg1325 _msg = new CSuitMedalMsg1325();
            _msg.id = _newId;
            _msg.pos = pos;//服务器要求从1开始
            _msg.type = _type;
            // replaceMedal is passed through unchanged; this method does not look up what the slot
            // currently holds.
            _msg.replaceMedal=replaceMedal;
            ATPackage.Instance.SendToServer(_msg, mPlayMoudle.Master.NetGame);
        }

         private void SendUnionSuitMedalMsg(int _type, int pos,int _newId,int replaceMedal)
        {
            // Fills the same fields as SendRoleSuitMedalMsg; only the message type differs.
            CSuitUnionMedalMsg1529 _msg = new CSuitUnionMedalMsg1529();
            _msg.id = _newId;
            _msg.pos = pos;//服务器要求从1开始
            _msg.type = _type;
            _msg.replaceMedal=replaceMedal;
            ATPackage.Instance.SendToServer(_msg, mPlayMoudle.Master.NetGame);
        }
        
    }

}
