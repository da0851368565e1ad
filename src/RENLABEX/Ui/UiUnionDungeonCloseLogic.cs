/*
 * Logic for the union dungeon end window, which reports itself as full-scene. Opening queues the
 * window prefab and three panel prefabs (rank, award and small item) as needed resources, then
 * defers to the base open. Calling Open while the window is already showing is ignored.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{ 
    public class UiUnionDungeonCloseLogic : BomberUiLogicBase
    {
        const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Over/ui_Digong_OverWindow.prefab";
        public const string strDungeonOverRank = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Over/DigongOverWindow_RankModel.prefab";
        public const string strDungeonAwardRank = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Digong_Over/DigongOverWindow_AwardModel.prefab";
        public const string strItem_Small = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public UiUnionDungeonCloseLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // A repeat open returns before the resources are queued, so they are never added twice
            // for one showing.
            if (IsShowing)
            {
                return;
            }

            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strDungeonOverRank, TUiResourceType.EPanel);
            AddNeedResources(strDungeonAwardRank, TUiResourceType.EPanel);
            AddNeedResources(strItem_Small, TUiResourceType.EPanel);

            base.Open();
        }
        public override void Close()
        {
            base.Close();
           
        }

        /// <summary>
        /// Always true, so the base UI logic treats this window as covering the whole scene.
        /// </summary>
        public override bool FullScene()
        {
            return true;
        }

    }
}
