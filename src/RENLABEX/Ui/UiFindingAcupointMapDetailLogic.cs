/*
 * Shows the details of the worlds held by the module's FindAcupointLogic, as a pop-up window, and
 * sends the player's character toward a chosen world. Open registers the window prefab, the map
 * item prefab and the reward item prefab before the base class loads them. GotoMap fills a reused
 * path-finding request with the world id and a birth point that depends on the player's camp. It
 * then hands the request to the self controller, closes this window and also closes the acupoint
 * map window if that one is showing.
 */
using System.Collections.Generic;

using UnityEngine;

using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    //查询地图详情
    public class UiFindingAcupointMapDetailLogic : BomberUiLogicBase
    {
        public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/ui_DianxueAntiqueWindow.prefab";//地图详情页面的预设
        public const string const_StrMapItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueAntiqueWindow_MapItem.prefab";//地图对象模型预设
        public const string const_StrRewardPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";//物品的item

        public CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Assigned once in the constructor, so it refers to the same list object FindAcupointLogic
        /// held at that moment. Edits to that list show here, but a later replacement of the list
        /// there would not.
        /// </summary>
        public List<WorldData> FindAcupointWorlds; //地点列表

        public UiFindingAcupointMapDetailLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
            FindAcupointWorlds = m_iMoudlePlay.FindAcupointLogic.FindAcupointWorlds;
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {
            //添加需要加载的资源
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi);
            AddNeedResources(const_StrMapItemPath, TUiResourceType.EPanel);
            AddNeedResources(const_StrRewardPath, TUiResourceType.EPanel);

            base.Open();
        }

        /// <summary>
        /// One request object is reused for every GotoMap call; DstWorldId, V3SP and Level are
        /// overwritten on each call before it is handed to the controller.
        /// </summary>
        CSPFindPath aCSPFindPath = new CSPFindPath();

        public void GotoMap(WorldData world)
        {
            aCSPFindPath.DstWorldId = world.iId;
            Vector3 douyinsp = world.birthPosNorth;
            // Camp 1 takes the south birth point and any other camp value takes the north one, so
            // the north value assigned just above is only a default.
            if (MoudlePlay.RoleInfo.Camp == 1)
                douyinsp = world.birthPosSouth;
            else
                douyinsp = world.birthPosNorth;

            aCSPFindPath.V3SP = douyinsp;
            aCSPFindPath.Level = E_FindPathLevel.User;
            // The path-finding control is applied before any window closes, so the request is
            // issued even though both windows go away right after.
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aCSPFindPath);
             Close();

            if (m_iMoudlePlay.FindAcupointLogic.UIFindAcupointMapLogic.IsShowing)
            {
                m_iMoudlePlay.FindAcupointLogic.UIFindAcupointMapLogic.Close();
            }
        }
    }
}
