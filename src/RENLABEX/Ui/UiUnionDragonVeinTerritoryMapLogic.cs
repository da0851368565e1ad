/*
 * Backs the full-scene territory map window. It persists two display toggles through
 * LocalSettingHelper and tells the view through callbacks whenever either toggle changes. Map
 * buttons are forwarded to dragon vein requests or to the UI_UnionTecnolgy UI. Open reloads both
 * toggles from local settings, defaulting to true, before registering three resources. Open(bool)
 * records whether an effect should show, and Close resets that flag.
 */
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinTerritoryMapLogic : BomberUiLogicBase
    {
        public const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryMapWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryMapView_DomainModel.prefab";
        public const string strArrowheadPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryMapView_ArrowModel.prefab";

        public const string STR_LOCAL_SHOWBUILDSTATE = "showBuildingState";
        public const string STR_LOCAL_SHOWCOLORSTATE = "showColorState";
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Open sets these fields directly from local settings, bypassing the property setters, so
        /// opening neither writes the settings back nor fires the refresh callbacks.
        /// </summary>
        private bool m_bShowBuild, m_bShowColor;
        private bool m_bIsShowEffect;
        public delegate void RefreshAllBulid();
        public RefreshAllBulid RefreshAllBulidInfo;
        public delegate void RefreshColor();
        public RefreshColor RefreshAllTerritoryColor;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiUnionDragonVeinTerritoryMapLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public bool ShowBuildingState
        {
            get { return m_bShowBuild; }
            set
            {
                // The field and the saved setting are updated before the callback runs, so a
                // refresh handler that reads ShowBuildingState sees the new value.
                m_bShowBuild = value;
                LocalSettingHelper.SetBool(STR_LOCAL_SHOWBUILDSTATE, m_bShowBuild);
                // With no subscriber the value is still saved; only the refresh is skipped.
                if (RefreshAllBulidInfo != null)
                {
                    RefreshAllBulidInfo();
                }
            }
        }
        public bool ShowColorArea
        {
            get { return m_bShowColor; }
            set
            {
                m_bShowColor = value;
                LocalSettingHelper.SetBool(STR_LOCAL_SHOWCOLORSTATE, m_bShowColor);
                if (RefreshAllTerritoryColor != null)
                {
                    RefreshAllTerritoryColor();
                }
            }
        }

        public bool IsShowEffect
        {
            get { return m_bIsShowEffect; }
        }


        /************************************* 方法 *****************************************/
        public void Open(bool bIsShowEffect)
        {
            if (IsShowing)
            {
                // Closing first also clears m_bIsShowEffect, which is why the new value is
                // assigned only after Close.
                Close();
            }
            m_bIsShowEffect = bIsShowEffect;
            Open();
        }

        public override void Open()
        {
            // Missing keys default to true, so on a first open both toggles start on.
            m_bShowBuild = LocalSettingHelper.GetBool(STR_LOCAL_SHOWBUILDSTATE, true);
            m_bShowColor = LocalSettingHelper.GetBool(STR_LOCAL_SHOWCOLORSTATE, true);
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            AddNeedResources(strArrowheadPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            m_bIsShowEffect = false;
            base.Close();
        }
       
        public CDragonMapInfo GetDragonMapInfos()//显示地图
        {
            return m_aMoudlePlay.LogicUnionDragonVein.DragonMapInfos;
        }

        public int CountDown
        {
            // Gives the seconds left in the current stage: end time minus server time cast to int,
            // for example 5000 - 4800 = 200. After the stage ends the value is zero or negative,
            // because it is not clamped.
            get { return m_aMoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nCurrentStageEndTime - (int)m_aMoudlePlay.Master.CurServerTime; }
        }

        //***** UI button 回调逻辑 *****//
        /// <summary>
        /// 点击我的领土
        /// </summary>
        public void OnClickMyTerritory()
        {
            // Only the request is sent here; what the window shows next depends on how the dragon
            // vein logic handles the reply.
            m_aMoudlePlay.LogicUnionDragonVein.SendRequestUnionTerritoryInfoMsg();
        }
        /// <summary>
        /// 点击战报
        /// </summary>
        public void OnClickBattlefieldReport()
        {
            ///领奖接口
            m_aMoudlePlay.LogicUnionDragonVein.SendGetDragonWarRewardMsg();
        }
        /// <summary>
        /// 点击历史事件
        /// </summary>
        public void OnClickHistoricalEvents()
        {
            // Sends the history request with no arguments; any display waits on the dragon vein
            // logic's reply.
            m_aMoudlePlay.LogicUnionDragonVein.SendRequestUnionDragonHistoryMsg();
        }

        public void OnClickDonate()//跳转科
        {
            // This leaves the map logic entirely and opens a separate UI by its type.
            m_aMoudlePlay.OpenUiForType(E_UIForType.UI_UnionTecnolgy);
        }

        /// <summary>
        /// Returning true marks this window as full scene for the base UI logic.
        /// </summary>
        public override bool FullScene() { return true; }
    }
}
