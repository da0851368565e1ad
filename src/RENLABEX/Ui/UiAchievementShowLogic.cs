/*
 * Backs the achievement window: it registers the window and item prefabs, takes the first-level
 * menu data from the achievement module at open, and answers the view's queries for second-level
 * menus and sorted achievement lists. Completion updates from the achievement module are relayed
 * through EventUpdateFinshAchievement while the window is open, subscribed in Open and removed in
 * Close. When a requested submenu has no loaded data, IsOpenMenu asks the server for it and raises
 * EventSecondMenuAchiievment once the reply arrives. MenuID and MenuSecond carry the menu to
 * select, taken from Open(int) or AnalyseParas.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.SDK;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAchievementShowLogic : UiFrameViewLogic
    {
        /// <summary>
        /// 成就界面的路径
        /// </summary>
        public const string const_AchievementWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/ui_Achievement_AchievementWindow.prefab";
        /// <summary>
        /// 成就一级菜单item的路径
        /// </summary>
        public const string const_AchievementMenu = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Classify1Model.prefab";
        /// <summary>
        /// 成就二级菜单item的路径
        /// </summary>
        public const string const_AchievementMenuChild = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Classify2Model.prefab";
        /// <summary>
        /// 成就item的路径
        /// </summary>
        public const string const_AchievementItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Achievement2Model.prefab";
        /// <summary>
        /// 成就详情里面的子item路径
        /// </summary>
        public const string const_AchievementChildItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Achievement_AchievementWindow/AchievementWindow_Achievement3Model.prefab";

        /// <summary>
        /// 该模块的逻辑对象
        /// </summary>
        public CMoudlePlay m_iMouldPlay;
        /// <summary>
        /// UI操作事件回调
        /// </summary>
        public DelegateSecondMenuAchiievment EventSecondMenuAchiievment;
        public DelegateUpdateFinshAchievement EventUpdateFinshAchievement;

        /// <summary>
        /// Null until Open runs InitAchievementParam with a loaded main achievement; the assignment
        /// stores a reference to the module's own FirstMenuData list.
        /// </summary>
        private List<AchievementFirstCatalogData> m_ltAchievementMenu;//从server获取到的数据
        /// <summary>
        /// 从server获取到的数据
        /// </summary>
        public List<AchievementFirstCatalogData> AchievementMenu
        {
            get { return m_ltAchievementMenu; }
        }

        /// <summary>
        /// 默认到的一级菜单
        /// </summary>
        public int MenuID { get { return m_nInitMenuID; } set { m_nInitMenuID = value; } }

        /// <summary>
        /// 默认到的二级菜单
        /// </summary>
        public int MenuSecond { get; private set; }

        /// <summary>
        /// -1 means no menu was requested; the value survives Close, since Close only resets
        /// MenuSecond.
        /// </summary>
        private int m_nInitMenuID = -1;


        public UiAchievementShowLogic(CMoudlePlay _moudlePlay)
        {
            m_iMouldPlay = _moudlePlay;
        }


        public override void Open()
        {
            // All five prefabs are registered before base.Open runs, the window as an EUi resource
            // and the four item templates as EPanel resources.
            AddNeedResources(const_AchievementWindow, TUiResourceType.EUi, false);
            AddNeedResources(const_AchievementMenu, TUiResourceType.EPanel, false);
            AddNeedResources(const_AchievementMenuChild, TUiResourceType.EPanel, false);
            AddNeedResources(const_AchievementItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_AchievementChildItem, TUiResourceType.EPanel, false);

            InitAchievementParam();

            // Each Open adds one subscription; Close removes it with a delegate built from the
            // same method, which matches by target and method, so Open and Close must stay paired
            // or updates are relayed more than once.
            m_iMouldPlay.LogicAchievement.EventUpdateFinshAchievement += new CLogicAchievement.DelegateUpdateFinshAchievement(UpdateFinshAchievement);
            
            base.Open();
        }

        public void Open(int id)
        {
            Open();
            // The id is stored only after Open has returned, replacing any MenuID set before.
            m_nInitMenuID = id;
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // A zero or negative first parameter leaves the previous MenuID in place, while
            // MenuSecond is always overwritten, even with 0.
            if (nPara1 > 0)
            {
                MenuID = nPara1;
            }
            MenuSecond = nPara2;
        }


        public override void Close()
        {
            MenuSecond = 0;

            m_iMouldPlay.LogicAchievement.EventUpdateFinshAchievement -= new CLogicAchievement.DelegateUpdateFinshAchievement(UpdateFinshAchievement);
            
            base.Close();
        }

        private void InitAchievementParam()
        {
            // Leaves the menu list untouched when the module or its main achievement is missing,
            // so GetSecondMenu then works on whatever was set before, or on null.
            if (m_iMouldPlay.LogicAchievement == null || m_iMouldPlay.LogicAchievement.MainAchievement == null)
            {
                return;
            }

            m_ltAchievementMenu = m_iMouldPlay.LogicAchievement.MainAchievement.FirstMenuData;
        }


        private void UpdateFinshAchievement(int[] arrAchievementIds)
        {
            if (EventUpdateFinshAchievement != null)
            {
                EventUpdateFinshAchievement(arrAchievementIds);
            }
        }


        public bool IsOpenMenu(int nMenuID, int nMenuChildId)
        {
            // Returns true when the submenu's data is already present; otherwise it returns false
            // at once and requests the data from the server.
            bool IsMenuOpen = m_iMouldPlay.LogicAchievement.HierarchyHasChild(nMenuID, nMenuChildId);
            if (!IsMenuOpen)
            {
                // The handler sets the module's EventSecondMenuAchiievmentList to null before
                // relaying, so it serves a single reply and also removes any other handlers
                // registered there.
                m_iMouldPlay.LogicAchievement.EventSecondMenuAchiievmentList += new CLogicAchievement.DelegateSecondMenuAchiievmentList(() =>
                {
                    m_iMouldPlay.LogicAchievement.EventSecondMenuAchiievmentList = null;

                    if (EventSecondMenuAchiievment != null)
                    {
                        EventSecondMenuAchiievment(nMenuID, nMenuChildId);
                    }
                }
                );
                m_iMouldPlay.LogicAchievement.SendCRequestAchievementMsg(nMenuID, nMenuChildId);
            }
            return IsMenuOpen;
        }

        /// <summary>
        /// 根据菜单获取要显示的数据
        /// </summary>
        /// <param name="nMenuID"></param>
        /// <returns></returns>
        public List<CAchievementBase> GetAchievements(int nMenuID, int nMenuChildId)
        {
            if (m_iMouldPlay.LogicAchievement == null || m_iMouldPlay.LogicAchievement.MainAchievement == null)
            {
                return null;
            }
            // Sort then works in place on the list object returned here.
            List<CAchievementBase> itemList = m_iMouldPlay.LogicAchievement.MainAchievement.GetAchievements(nMenuID, nMenuChildId);

            if (itemList == null)
            {
                return null;
            }
            itemList.Sort(AchievementSort);
            return itemList;
        }


        /// <summary>
        /// Order: finished before unfinished, then bRewardState false before true, then ascending
        /// template order, then ascending id. Equal ids return 0.
        /// </summary>
        private int AchievementSort(CAchievementBase x, CAchievementBase y)
        {
            // Only the sign matters to List.Sort. For example, two unfinished entries with equal
            // bRewardState and orders 3 and 5 return -1, placing order 3 first, while a finished
            // entry compared with an unfinished one returns -1 before order is looked at.
            int index = 1;
            if (x.bFinish == y.bFinish)
            {
                if (x.bRewardState == y.bRewardState)
                {
                    if (x.TemplateDate.order == y.TemplateDate.order)
                    {
                        if (x.m_nAchievementId == y.m_nAchievementId)
                        {
                            return 0;
                        }
                        if (x.m_nAchievementId < y.m_nAchievementId)
                        {
                            return -index;
                        }
                        return index;
                    }
                    if (x.TemplateDate.order < y.TemplateDate.order)
                    {
                        return -index;
                    }
                    return index;
                }
                if (!x.bRewardState)
                {
                    return -index;
                }
                return index;
            }
            if (x.bFinish)
            {
                return -index;
            }
            return index;
        }


        public int[] GetSecondMenu(int ID)
        {
            if (m_ltAchievementMenu != null)
            {
                // Linear search returning the first first-level entry whose iId matches; null when
                // the menu data was never set or no entry matches.
                for (int i = 0; i < m_ltAchievementMenu.Count; ++i)
                {
                    if (m_ltAchievementMenu[i].iId == ID)
                    {
                        return m_ltAchievementMenu[i].ltSecondCatalog;
                    }
                }
            }
            return null;
        }


        public void ShareAchievement(CAchievementBase model)
        {
            if (m_iMouldPlay != null && m_iMouldPlay.LogicAchievement != null)
            {
                m_iMouldPlay.LogicAchievement.ShareAchievement(model);
            }
        }

        public void OpenItemParam(CAchievementBase model)
        {
            // The second argument is always false here and the finish flag is taken from the model
            // itself.
            m_iMouldPlay.LogicAchievement.OpenAchievementDetails(model, false, model.bFinish);
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_AchievementParam;
        }

        public delegate void DelegateSecondMenuAchiievment(int nMenuID, int nMenuChildId);
        public delegate void DelegateUpdateFinshAchievement(params int[] arrAchievementIds);
    }
}
