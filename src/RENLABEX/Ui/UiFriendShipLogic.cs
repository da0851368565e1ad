/*
 * Logic for a friendship relation window that loads its window and row prefabs on open and, in
 * InitLogic, rebuilds its display rows from the FriendShipData table. Each row pairs a title text,
 * a friendship value and an optional description looked up in TxtData, and a separate total-label
 * text is fetched from TxtData as well.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiFriendShipLogic : BomberUiLogicBase
    {
        private  const  string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/ui_Friend_RelationWindow.prefab"; 
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/Friend_RelationModel.prefab";
        /// <summary>
        /// Rebuilt from scratch on every InitLogic, one row per FriendShipData entry in the table's
        /// enumeration order.
        /// </summary>
        public List<SingleFriendInfo> allFriendShipInfo = new List<SingleFriendInfo>();
        public string theTotal_txt;
        
        public class SingleFriendInfo
        {
            public string friendShip_txt;
            public int friendShip_num;
            public string des_txt;
        }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void InitLogic()
        {
            // Rows are filled before base.InitLogic runs.
            InitTheData();
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
        }

        private void InitTheData()
        {
            allFriendShipInfo.Clear();
            var dicData = AData<FriendShipData>.Dict.GetEnumerator();
            while (dicData.MoveNext())
            {
                var newFriendShipInfo = new SingleFriendInfo();
                TxtData theTxtData;
                // If the title id has no text, friendShip_txt stays null.
                if (AData<TxtData>.Dict.TryGetValue(dicData.Current.Value.friend_title, out theTxtData))      //获得名称
                {
                    newFriendShipInfo.friendShip_txt = theTxtData.Txt;
                }
                newFriendShipInfo.friendShip_num = dicData.Current.Value.value_friend;              //获得数值
                // A function_name of 0 means no description; a missing text also gives an empty
                // string rather than null.
                if (dicData.Current.Value.function_name != 0                  //如有描述文字
                    && AData<TxtData>.Dict.TryGetValue(dicData.Current.Value.function_name, out theTxtData))      //获得名称
                {                    
                    newFriendShipInfo.des_txt = theTxtData.Txt;
                }
                else
                {
                    newFriendShipInfo.des_txt = "";
                }
                allFriendShipInfo.Add(newFriendShipInfo);
            }
            // If the entry is null, theTotal_txt keeps its previous value.
            if (AData<TxtData>.Dict[90094841] != null)
            {
                theTotal_txt = AData<TxtData>.Dict[90094841].Txt;   //获得总收益的string
            }            
        }

    }

}
