/*
 * Shared map helpers: the marker prefab paths that map windows queue as panels, and two calls that
 * send the world's SelfController a user-level path-finding request. Both helpers turn the 2D
 * server target into a 3D point with the height set to 0, then apply it, together with the world
 * id, as a FindPath control.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public static class UiMapCommon
    {
        /// <summary>
        /// The ten marker prefabs that UiMainMapDetialLogic.Open queues as EPanel, in the same
        /// order as listed here.
        /// </summary>
        public const string const_strMapCompCommon = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab";
        public const string const_strMapCompWorldMap = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/BigMapWindow_CityPlaceModel.prefab";
        public const string const_strMapCompRoamSprite = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSprite.prefab";
        public const string const_strMapCompNpc = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Npc.prefab";
        public const string const_strMapCompOrgan = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Organ.prefab";
        public const string const_strMapCompNavTarget = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/PanoramaMapWindow_ZTTX.prefab";
        public const string const_strMapCompMarkPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common2.prefab";
        public const string const_strMapCompRoamSpriteHigher = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSpriteHigher.prefab";
        public const string const_strMapCompCrossBattlePanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Monster.prefab";
        public const string const_strMapCompCountDownPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_UnionWar2.prefab";



        public static void AutoFindPathByTargetPosition(int nWorldId, Vector2 v2ServerTarget)
        {
            // Server x and y become Unity x and z with the height at 0; for example, (120, 45)
            // becomes (120, 0, 45).
            Vector3 v3Target = new Vector3(v2ServerTarget.x, 0, v2ServerTarget.y);

            // The request carries the world id, so the caller must pass the id of the world that
            // the target position belongs to.
            CSPFindPath findPath = new CSPFindPath(nWorldId, E_FindPathLevel.User, v3Target);

            // The request is applied to the SelfController of the play module's world, reached
            // through the CGameMaster singleton.
            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, findPath);

        }

        public static void AutoFindPathByTargetRange(int nWorldId, Vector2 v2ServerTarget, int nRange = 10)
        {
            // Same x-to-x, y-to-z mapping as above, with the height at 0.
            Vector3 v3Target = new Vector3(v2ServerTarget.x, 0, v2ServerTarget.y);

            CSPFindPath findPath = new CSPFindPath(nWorldId, E_FindPathLevel.User, v3Target);

            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, findPath);
        }


    }
}
