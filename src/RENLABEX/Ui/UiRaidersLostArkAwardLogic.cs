/*
 * Builds the rank reward window for the lost ark activity. Open registers the window prefab plus
 * the list row and small item prefabs, then converts every configured rank reward entry into a
 * NewExpeditionRewardInfo in ltRankRewards before the base open runs. Close drops the list, so
 * every open rebuilds it from the current config.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using fastJSON;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiRaidersLostArkAwardLogic : BomberUiLogicBase
    { 
        public const string const_strRankDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/ui_Treasure_AerwadWindow.prefab";
        public const string const_strItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/Treasure_Aerwad_ListModel.prefab";
        public const string strItemPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// One entry per configured rank reward band, in config order. It is null while the window
        /// is closed and empty when the config has no rank reward list.
        /// </summary>
        public List<NewExpeditionRewardInfo> ltRankRewards = null;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiRaidersLostArkAwardLogic(CMoudlePlay _iMoudle):base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing) {
                Close();
            }
 
			AddNeedResources (const_strRankDesigner, TUiResourceType.EUi);

            AddNeedResources(const_strItem, TUiResourceType.EPanel);
            AddNeedResources(strItemPanleItem, TUiResourceType.EPanel);

            // The list is filled here, so it already exists when base.Open runs.
            InitRewardInfo();


            base.Open();
        }

        public override void Close() 
        {
            ltRankRewards = null;
            base.Close ();
		}

        private void InitRewardInfo()
        {

              // An existing list is reused and cleared, so repeated calls never stack duplicate
              // entries. After Close the list is null and a new one is made.
              if (ltRankRewards == null)
              {
                  ltRankRewards = new List<NewExpeditionRewardInfo>();     
              }
              else 
              {
                  ltRankRewards.Clear();
              }
          
              if (RaiderLostArkConfigData.Get().ltRankReward != null)
              {
                  NewExpeditionRewardInfo nOne = null;
                  for (int i = 0; i < RaiderLostArkConfigData.Get().ltRankReward.Count; i++)
                  {
                      UnionWardSeasonRewardModle SumModle = RaiderLostArkConfigData.Get().ltRankReward[i];
                      nOne = new NewExpeditionRewardInfo();
                      nOne.SetUpRankReward(SumModle.ltItem, SumModle.nStartRank, SumModle.nEndRank);
                      ltRankRewards.Add(nOne);
                  }
              }
        }
    }

}
