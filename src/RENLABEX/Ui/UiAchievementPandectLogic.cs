/*
 * Backs the achievement overview window by handing the view data read from the play module's main
 * achievement logic: the overall progress model, the near-complete and recent lists, and the
 * first-level catalog entries. It also turns list clicks into navigation. A badge click passes its
 * type id to a parent main frame and switches that frame to the achievement parameter view. A
 * recent-item click opens that achievement's details through the achievement logic. Open registers
 * the window prefab and two list-item prefabs before the base open runs.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAchievementPandectLogic : UiFrameViewLogic
    {
        /// <summary>
        /// Play module given at construction; every getter and click handler here reaches the
        /// achievement logic through it.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiAchievementPandectLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #region Param Interface

        // 总进度参数模型
        public CAchievementInfo.AchievementFirstCatalogModel TotalAchievementParam()
        {
            return m_aMoudlePlay.LogicAchievement.MainAchievement.TotalAchievementParam;
        }

        // 快达成参数Lt列表
        public List<CAchievementBase> GetReadyCompleteList()
        {
            return m_aMoudlePlay.LogicAchievement.MainAchievement.Progress;
        }

        // 最近成就参数Lt列表
        public List<CAchievementBase> GetRecentlyFinishedList()
        {
            return m_aMoudlePlay.LogicAchievement.MainAchievement.RecentlyFinish;
        }

        // 一级菜单参数Lt列表
        public List<AchievementFirstCatalogData> GetDisplayFirstCatalogParam()
        {
            return m_aMoudlePlay.LogicAchievement.MainAchievement.FirstMenuData;
        }

        // 根据徽章Type获取成就进度模型数据
        public CAchievementInfo.AchievementFirstCatalogModel GetFirstCatalogParamById(int nMenuId)
        {
            // Unlike the getters above, this one checks both the achievement logic and its main
            // achievement first. It returns null when either is missing, so callers must handle a
            // null model.
            if (m_aMoudlePlay.LogicAchievement != null && m_aMoudlePlay.LogicAchievement.MainAchievement != null)
            {
                return m_aMoudlePlay.LogicAchievement.MainAchievement.GetMenuProgressParam(nMenuId);
            }

            return null;
        }

        #endregion

        #region Loader
        public const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PandectWindow/ui_Achievement_PandectWindow.prefab";
        public const string const_strBadgeItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PandectWindow/PandectWindow_badgelistModel.prefab";
        public const string const_strRecentItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_PandectWindow/PandectWindow_RecentListModel.prefab";

        /// <summary>
        /// Resources are added before base.Open so the base open sees all three: the window itself
        /// as EUi, and the badge and recent list-item templates as EPanel.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strPathUi, TUiResourceType.EUi, false);
            AddNeedResources(const_strBadgeItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strRecentItem, TUiResourceType.EPanel, false);
            base.Open();
        }

        public void OnBadgeItemClick(int typeid) 
        {
            // Only acts when the parent is a UiMainFrameLogic; otherwise the click is ignored. The
            // type id is wrapped in a one-element array and set as the child parameters before
            // ChangeFrame switches to Ui_AchievementParam.
            if (this.ParentLogic != null && this.ParentLogic is UiMainFrameLogic)
            {
                //通知二级界面当前入参
                (this.ParentLogic as UiMainFrameLogic).SetupChildPara(new object[] { typeid });
                //通知MainContainer打开二级界面
                (this.ParentLogic as UiMainFrameLogic).ChangeFrame(E_UIForType.Ui_AchievementParam);
            }
        }

        public void OnRecentItemClick(CAchievementBase achBase) 
        {
            // Passes true as the second argument and the item's own finished flag as the third, so
            // the details reflect whether this achievement is done.
            m_aMoudlePlay.LogicAchievement.OpenAchievementDetails(achBase,true,achBase.bFinish);
        }
        #endregion

        #region Base
        public override void Close()
        {

            base.Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_MainAchievement;
        }

        #endregion
    }
}
