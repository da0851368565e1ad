/*
 * Logic for the main-UI minimap. Open subscribes to the world's self-enter-scene event and the
 * play module's map-change event, then requests the marker panels and the map UI. Close removes
 * both handlers and resets its flags. Entering a scene turns on a flag that makes Update raise
 * EventUpdateNavTarget every frame until the window closes. The map-change event is relayed to
 * EventChangingMapCall, and OpenMap and OpenDetial hand off to the panorama and detail map
 * windows. Open and Close dereference the play module and its World, so both must be set.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMainSmallMapLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/ui_littleMapWindow.prefab";

        public delegate void DelegateHide(bool key);
        public DelegateHide EventHide;
        public delegate void DelegateUpdateNavTarget(bool isUpdate);
        public DelegateUpdateNavTarget EventUpdateNavTarget;

        public delegate void DelegateChangeMapSuccess();
        public DelegateChangeMapSuccess EventChangingMapCall;

        // 玩法逻辑
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Set by OnSelfEnterScene and cleared only by Close.
        /// </summary>
        bool m_bUpdateNavTarget = false;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiMainSmallMapLogic(CMoudlePlay moudlyPlay)
            : base()
        {
            m_iMoudlePlay = moudlyPlay;
        }

        
        // 世界ID
        public int WorldId
        {
            get { return m_iMoudlePlay.CurWorldId; }
        }

        //是否不执行动画
        public bool UnPlayAnimator{get;private set;}

        public override void Open()
        {
            // Closing first removes both handlers before Open adds them again, so reopening while
            // showing does not subscribe them twice.
            if (IsShowing)
            {
                Close();
            }

            m_iMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
            m_iMoudlePlay.EventChangingMap += EventChangingMap;

            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSprite.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Npc.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Organ.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/PanoramaMapWindow_ZTTX.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common2.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSpriteHigher.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Monster.prefab", TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_UnionWar2.prefab", TUiResourceType.EPanel, false);


            AddNeedResources(strPath, TUiResourceType.EUi, false);

            base.Open();
        }

        /// <summary>
        /// 如果你关闭时（开启的时候也有可能，不过一般不会有这种情况）不希望播放动画，调用这个，默认是执行动画。
        /// </summary>
        /// <param name="bUnPlayAnimator"></param>
        public void Open(bool bUnPlayAnimator)
        {
            if (IsShowing)
            {
                Close();
            }
            // Set after the Close above because Close resets UnPlayAnimator to false; setting it
            // earlier would lose the value.
            UnPlayAnimator = bUnPlayAnimator;
            Open();
        }

        void EventChangingMap()
        {
            if (EventChangingMapCall != null)
                EventChangingMapCall();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        public override void Close()
        {
            // Reset so that a later plain Open plays animations again unless Open(bool) sets the
            // flag.
            UnPlayAnimator = false;
            m_iMoudlePlay.EventChangingMap -= EventChangingMap;
            m_iMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            m_bUpdateNavTarget = false;
            base.Close();
        }

        public override void OnSelfEnterScene()
        {
            base.OnSelfEnterScene();
            m_bUpdateNavTarget = true;            
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            // Raised every frame, not once, for as long as the flag stays set after entering a
            // scene.
            if (m_bUpdateNavTarget && EventUpdateNavTarget != null)
            {
                EventUpdateNavTarget(true);
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
          
        public void OpenMap()
        {
            if (m_iMoudlePlay != null)
            {              
                // The panorama map opens on the current world, with the second parameter passed as
                // 0.
                m_iMoudlePlay.UiPanoramaMapLogic.SetupParas(m_iMoudlePlay.CurWorldId, 0);
                m_iMoudlePlay.UiPanoramaMapLogic.Open();
                return;
            }
        }

        public void OpenDetial()
        {
            // Closes this minimap before opening the detail map. The detail map is reached through
            // CGameMaster's play module, not the one held here.
            Close();
            CGameMaster.Instance.MoudlePlay.UIDetialMap.Open();
        }
    }
}
