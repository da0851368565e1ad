/*
 * Logic for a pop-up listing the robbers of an escort and its reward items. OpenWnd stores both
 * lists, which the view reads through CurEscortRobber and GetAwardList, and then opens. If the
 * window is already showing, Open closes it first, so new data is displayed from a fresh window.
 * OpenMenuList builds a menu through the menu-list logic and opens it with that logic's
 * ExecuteAction as the handler.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionEscortRobTipsLogic : BomberUiLogicBase
    {
        public const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/UI_Union_EscortRobTipsWindow.prefab";
        public const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public const string const_strRobberItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/EscortRobTipsWindow_PersonageModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionEscortRobTipsLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public List<EscortRobber> CurEscortRobber;
        private List<ItemNeed> DartRewardInfos;

        /// <summary>
        /// Both lists are kept by reference as given. GetAwardList returns exactly what was passed,
        /// including null.
        /// </summary>
        public void OpenWnd(List<EscortRobber> rob,List<ItemNeed> dartRewardInfos)
        {
			CurEscortRobber = rob;
            DartRewardInfos = dartRewardInfos;
            Open();
		}

		public override void Open()
		{
            if (IsShowing)
            {
                // Closing first lets a second OpenWnd replace what a visible window shows.
                Close();
            }
            AddNeedResources(const_strDesigner,TUiResourceType.EUi);
            AddNeedResources(const_strCommonItemPathUi,TUiResourceType.EPanel);
            AddNeedResources(const_strRobberItemPath,TUiResourceType.EPanel);

            base.Open();
		}

		public override void Close()
		{
			base.Close();
		}

        public List<ItemNeed> GetAwardList()
        {
            return DartRewardInfos;
        }

        /// <summary>
        /// This always returns null. The info that OpenMenuList opens is whatever
        /// GetGeneralButtonMenuList leaves in its ref argument.
        /// </summary>
        public MenuListInfo GetMenuListInfo()
        {
            MenuListInfo info = null;
            return info;
        }

		public void OpenMenuList()
		{
            MenuListInfo info = GetMenuListInfo();
            // The true argument and the ref info are passed straight to the menu-list logic, which
            // fills in the general buttons.
            MoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref info, true);
			MoudlePlay.UiMenuListLogic.OpenMenuList(info,
				m_iMoudlePlay.UiMenuListLogic.ExecuteAction);
		}

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
