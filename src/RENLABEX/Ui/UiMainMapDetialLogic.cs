/*
 * Logic for the enlarged map window. Open queues the window prefab and ten shared map marker
 * panels from UiMapCommon before the base open, and path-finding requests are passed straight to
 * UiMapCommon. When the designer load finishes, it resets the main window, switches it into
 * detailed-map mode and sends the tips-button event. Close reverses those steps before the base
 * close. ChangeToLittleMap closes this window and opens the small map in its place.
 */
using UnityEngine;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiMainMapDetialLogic : BomberUiLogicBase
    {
        const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/ui_littleMap_EnlargeWindow.prefab";

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public void AutoFindPathByTargetPosition(int nWorldId, Vector2 v2ServerTarget)
        {
            UiMapCommon.AutoFindPathByTargetPosition(nWorldId, v2ServerTarget);
        }

        /// <summary>
        /// nRange is forwarded unchanged; the default of 10 applies only when the caller leaves it
        /// out.
        /// </summary>
        public void AutoFindPathByTargetRange(int nWorldId, Vector2 v2ServerTarget, int nRange = 10)
        {
            UiMapCommon.AutoFindPathByTargetRange(nWorldId, v2ServerTarget, nRange);
        }

        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(UiMapCommon.const_strMapCompCommon, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompWorldMap, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompRoamSprite, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompNpc, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompOrgan, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompNavTarget, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompMarkPanel, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompRoamSpriteHigher, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompCrossBattlePanel, TUiResourceType.EPanel, false);
            AddNeedResources(UiMapCommon.const_strMapCompCountDownPanel, TUiResourceType.EPanel, false);
            base.Open();
        }


        public void ChangeToLittleMap()
        {
            // This runs the Close override below, which restores the tips button and leaves
            // detailed-map mode before the small map is opened.
            Close();
            CGameMaster.Instance.MoudlePlay.UISmallMap.Open(true);
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            CGameMaster.Instance.MoudlePlay.UIMainWnd.Reset(false);
            CGameMaster.Instance.MoudlePlay.UIMainWnd.ChangeLittleMapDetial(true);
            
            // The event is null until a view subscribes, so it is checked before the call; the
            // (false, true) sent here is the counterpart of the (true, true) sent on Close.
            if (CGameMaster.Instance.MoudlePlay.UIMainWnd.EventHideTipsbutton!=null)
            {
                CGameMaster.Instance.MoudlePlay.UIMainWnd.EventHideTipsbutton(false, true);
            }
        }

        public override void Close()
        {
            
            if (CGameMaster.Instance.MoudlePlay.UIMainWnd.EventHideTipsbutton != null)
            {
                CGameMaster.Instance.MoudlePlay.UIMainWnd.EventHideTipsbutton(true, true);
            }
            CGameMaster.Instance.MoudlePlay.UIMainWnd.ChangeLittleMapDetial(false);
            
            base.Close();
        }

        public override void OnSelfEnterScene()
        {
            base.OnSelfEnterScene();

            // Entering a scene sends the same (false, true) request that DesignerLoadFinish sends.
            if (CGameMaster.Instance.MoudlePlay.UIMainWnd.EventHideTipsbutton != null)
            {
                CGameMaster.Instance.MoudlePlay.UIMainWnd.EventHideTipsbutton(false, true);
            }
        }
    }
}
