/*
 * Backs the medal decompose and sell window for either role or union medals. Open(MedalType)
 * records the type. SellMedal uses that type to pick the request: CSellMedalMsg1327 for role
 * medals or CSellUnionMedalMsg1531 for union medals. Each request carries the chosen medal ids to
 * the server over the play module's network connection.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMedalBagLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Constructor Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_XunZhang_DecomposeWindow.prefab";
        public const string const_StrMedalItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_ItemModel.prefab";
        


        public CMoudlePlay mPlayMoudle { get; private set; }
        
        public UiMedalBagLogic(CMoudlePlay _moudle)
        {
            mPlayMoudle = _moudle; 
        }

        /// <summary>
        /// Set by Open(MedalType) and reset to None by Close; it decides which sell message
        /// SellMedal builds.
        /// </summary>
        public MedalType CurrentMedalBagType {get;private set;}

        public void Open(MedalType type)
        {
            // Close runs before the type is set, because Close resets CurrentMedalBagType to None.
            if (IsShowing)
            {
                Close();
            }
            CurrentMedalBagType=type;
            Open();
        }

        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------
        
        public override void Open()
        {
            //----------------------------------
            // 添加显示到不同层级的资源
            //----------------------------------
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrMedalItem,TUiResourceType.EPanel,false);

            //调用UIManager开始加载资源，资源加载完成后调用Open函数，Open函数中会实例化相关prefab，Prefab中的脚本才会执行
            base.Open();
        }

        public override void Close()
        {
            CurrentMedalBagType = MedalType.None;
            base.Close();
        }

        public void SellMedal(System.Collections.Generic.List<int> PreSellListId)
        {
            // Any other type, including None after Close, matches no case, so no message is sent.
            switch(CurrentMedalBagType)
            {
                case MedalType.RoleMedal: 
                SellRoleMedal(PreSellListId);
                break;
                case MedalType.UnionMedal:
                SellUnionMedal(PreSellListId);
                break;
            }
        }

        private void SellRoleMedal(System.Collections.Generic.List<int> PreSellListId)
        {
            //发送出售请求
            CSellMedalMsg1327 _msg = new CSellMedalMsg1327();

            // Ids are copied one by one into a fresh list and then appended to the message's medal
            // list, so the message does not hold the caller's list. An empty list still sends a
            // request with no ids.
            System.Collections.Generic.List<int> AddList = new  System.Collections.Generic.List<int>();

            for (int i = 0; i < PreSellListId.Count; i++)
            {
                AddList.Add(PreSellListId[i]);
            }
            _msg.medal.AddRange(AddList);

            ATPackage.Instance.SendToServer(_msg, mPlayMoudle.Master.NetGame);
        }

        private void SellUnionMedal(System.Collections.Generic.List<int> PreSellListId)
        {
            //发送出售请求
            CSellUnionMedalMsg1531 _msg = new CSellUnionMedalMsg1531();

            // Same copy-and-send steps as SellRoleMedal; only the message type differs.
            System.Collections.Generic.List<int> AddList = new  System.Collections.Generic.List<int>();

            for (int i = 0; i < PreSellListId.Count; i++)
            {
                AddList.Add(PreSellListId[i]);
            }
            _msg.medal.AddRange(AddList);

            ATPackage.Instance.SendToServer(_msg, mPlayMoudle.Master.NetGame);
        }
    }
}
