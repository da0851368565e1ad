/*
 * Shows the union flag window listing towers and sends the player to a chosen one. Open closes an
 * instance that is already showing, then registers the panel and item prefabs again. GotoBattle
 * starts user-level path finding to a tower. GetTowerOpenLevelByTowerIndex takes from
 * UnionLevelData the lowest union level whose tower_num equals the given index.
 */
namespace RENLABEX.Ui
{
    using Data;
    using Game;
    using UnityEngine;

    public class UiUnionOccupyFlagLogic : BomberUiLogicBase
    {
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_FlagWindow.prefab";

        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionRelationDetail_FlagModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiUnionOccupyFlagLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            if (this.IsShowing)
            {
                Close();
            }
           
            AddNeedResources(const_strPanelPath,TUiResourceType.EUi,false);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public void GotoBattle(CUnionDemonTowerInfo info)
        {
            // The tower's 2D position maps to x and z, with y fixed at 0.
            var pathFinder = new CSPFindPath(info.m_nTowerWorldId, E_FindPathLevel.User, new Vector3(info.m_nTowerPos.x, 0, info.m_nTowerPos.y));
            pathFinder.AimDistance = 0.5f;
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, pathFinder);
        }

        public int GetTowerOpenLevelByTowerIndex(int index)
        {
            // 9999 marks that nothing has matched yet; each matching entry with a lower
            // union_level replaces it.
            int nMinLevel = 9999;
            var enumerator = Data.UnionLevelData.Dict.GetEnumerator();
            while(enumerator.MoveNext())
            {
                if(enumerator.Current.Value != null)
                {
                    if(enumerator.Current.Value.tower_num == index)
                    {
                        if(enumerator.Current.Value.union_level < nMinLevel)
                        {
                            nMinLevel = enumerator.Current.Value.union_level;
                        }
                    }
                }
            }

            // Example: entries (union_level 3, tower_num 2) and (union_level 5, tower_num 2) give
            // 3 for index 2; an index with no entry gives 1.
            if(nMinLevel != 9999)
            {
                return nMinLevel;
            }
            return 1;
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
