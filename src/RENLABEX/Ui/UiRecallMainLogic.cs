/*
 * Logic for the recall window. Open queues the window prefab and three item prefabs, closing the
 * window first if it is showing. The name records and reward rows are read through to the
 * popularize logic on each access. Claiming a reward sends the given id through the popularize
 * logic's old-player request. The reward-code window is opened with type 2, which it then sends
 * along with any code the player exchanges.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

#region using
#endregion

/// <summary>
/// UiRecallLogic Logic
/// </summary>
namespace RENLABEX.Ui
{
    public class UiRecallMainLogic : BomberUiLogicBase
    {
        #region const define
        /// <summary>
        /// 骨架资源路径 Const
        /// </summary>
        private const string const_strMain = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/ui_RecallWindow.prefab";
        /// <summary>
        /// This name-row prefab is also the one the recruit window uses.
        /// </summary>
        public const string const_Record = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/RecruitWindow_NameModel.prefab";
        public const string const_Rewrad = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Promote/RecallWindow_RewardModel.prefab";
        public const string const_CommonItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        #endregion

        //逻辑相关
        #region Logic define
        private CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// Logic包装
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        #endregion

        //构造析构
        #region constructed function
        /// <summary>
        /// 构造函数
        /// </summary>
        public UiRecallMainLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Neither list is copied; each read returns the popularize logic's current list.
        /// </summary>
        public List<string> RecordName { get { return MoudlePlay.LogicPopularize.lt_RecallName; } }
        public List<PopularRewardInfo> RewardInfo { get { return MoudlePlay.LogicPopularize.RecallInfos; } }
        #endregion

        #region override function
        public override void Open()
        {
            // Closing first means a repeated Open starts again from a closed window.
            if (IsShowing)
            {
                Close();
            }

            //添加骨架资源
            AddNeedResources(const_strMain, TUiResourceType.EUi);
            AddNeedResources(const_Record, TUiResourceType.EPanel);
            AddNeedResources(const_Rewrad, TUiResourceType.EPanel);
            AddNeedResources(const_CommonItem, TUiResourceType.EPanel);
            //调用Open函数
            base.Open();
        }

        public override void Close()
        {
            //调用Close函数
            base.Close();
        }
        #endregion

        #region logical function
        public void GetReward(int id)
        {
            // The id goes through the old-player request; the recruit window uses the new-player
            // request instead.
            MoudlePlay.LogicPopularize.CGetOldPlayerRecruitReward2578(id);
        }

        public void OnClickOpenReward()
        {
            // The reward-code window stores type 2 and sends it with the code in its exchange
            // request; the recruit window passes 1.
            MoudlePlay.LogicPopularize.UipopularGetRewardLogic.OpenType(2);
        }
        #endregion
    }
}
