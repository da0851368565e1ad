/*
 * Opens a popup that lists the maps for the given ids and hands the player's choice back through
 * two callbacks set by the caller. Open(int[], object) stores the caller's object and rebuilds
 * FindAcupointWorlds. GotoMap passes the chosen world and that object to OnClickGotoMap, and
 * OneKeyGoToMap passes them to OnClickOneKeyGotoMap.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiTreasureMapSelectLogic : BomberUiLogicBase
    {
        public void OneKeyGoToMap(WorldData world)
        {
            // Nothing happens when this callback is unset.
            if (OnClickOneKeyGotoMap != null)
            {
                OnClickOneKeyGotoMap(world, param);
            }
        }

        public const string const_StrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/ui_DianXueWindow_New.prefab";
        public const string const_StrMapItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/DianXueWindow_Model_New.prefab";

        public CMoudlePlay m_iMoudlePlay;
        public Action<WorldData, object> OnClickGotoMap;
        public Action<WorldData, object> OnClickOneKeyGotoMap;

        public CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;//弹出式
        }

        /// <summary>
        /// 需要寻找的穴位地图ID
        /// </summary>
        public List<WorldData> FindAcupointWorlds = new List<WorldData>();

        CSPFindPath aCSPFindPath = new CSPFindPath();

 
        private object param;
        public object Param
        {
            get { return param; }
        }

        public UiTreasureMapSelectLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }


        public void Open(int[] mapIds, object param)
        {
            this.param = param;
            // Rebuilt on every call; ids not found in WorldData.Dict are skipped, so ids [1,2]
            // with only 1 known yield one world.
            FindAcupointWorlds.Clear();
            for (int i = 0; i < mapIds.Length; i++)
            {
                WorldData aWorld;
                if (WorldData.Dict.TryGetValue(mapIds[i], out aWorld))
                {
                    FindAcupointWorlds.Add(aWorld);
                }
            }

            Open();
        }

        public override void Open()
        {
            // Unlike most windows here, there is no IsShowing check before the resources are
            // queued.
            AddNeedResources(const_StrUiPath, TUiResourceType.EUi);
            AddNeedResources(const_StrMapItemPath, TUiResourceType.EPanel);
            base.Open();
        }
        
        public override void Close()
        {
            base.Close();
        }
        public void GotoMap(WorldData world)
        {
            if (OnClickGotoMap != null)
            {
                // Passes back the object stored by the last Open(int[], object) call unchanged.
                OnClickGotoMap(world, param);
            }
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_TreasureMapSelect;
        }
    }
}
