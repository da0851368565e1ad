/*
 * Shows a detail map of the world the player is currently in: one UiMapPanel in External mode, set
 * to show monsters, organ names, camp markers and tasks, with the world's name in a label. Init
 * connects the panel and the switch-to-little-map button to UiMainMapDetialLogic. SetupMapInfo
 * reads the current world template and runs on ShowFinished and again on OnSelfEnterScene, so a
 * scene change redraws it. Clicks on the map become path-finding requests to the clicked position.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapDetialDesigner : NGUIDesignerBase
    {
        [Header("地图名称")]
        [SerializeField]
        public UILabel m_uilabelName;

        [Header("地图挂点")]
        [SerializeField]
        public UiMapPanel m_aUiMap;

        [Header("打开小地图")]
        [SerializeField]
        private GameObject m_objChangeToLittleMap;

        private UiMainMapDetialLogic m_iUiLogic; 
        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiMainMapDetialLogic)UiLogic;
            AddClickEvent(m_objChangeToLittleMap, OnChangeToLittleMap);
            if (m_aUiMap != null)
            {
                m_aUiMap.UiLogic = UiLogic;
                m_aUiMap.MoudlePlay = CGameMaster.Instance.MoudlePlay;
                m_aUiMap.MapType = UiMapPanel.E_MapType.External;
                m_aUiMap.Init();
                m_aUiMap.EventPosClick += OnClickPos;
            }
        } 
        /// <summary>
        /// Removes the click handler before releasing the panel, so a released panel no longer
        /// calls into this designer.
        /// </summary>
        public override void Release()
        {
            if (m_aUiMap != null)
            {
                m_aUiMap.EventPosClick -= OnClickPos;
                m_aUiMap.Release();
            }
            base.Release();
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
            SetupMapInfo();
        }

        private void SetupMapInfo()
        {
            if (m_aUiMap != null)
            {
                WorldData vData = CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate;
                if (vData != null)
                {
                    // A non-positive small_scalin falls back to 1.0; for example, 0 gives 1.0 and
                    // 0.8 gives 0.8.
                    m_aUiMap.InitScale = (vData.small_scalin <= 0) ? 1.0f : vData.small_scalin;
                    // The display flags are assigned before Setup runs.
                    m_aUiMap.IsShowMonster = true;
                    m_aUiMap.IsShowOrganName = true;
                    m_aUiMap.SetSameCampAndEnemyInMapDisplay();
                    m_aUiMap.IsShowTask = true;
                    m_aUiMap.Setup(CGameMaster.Instance.MoudlePlay.CurWorldId);
                    // The little-map offset is applied after Setup has built the map for the
                    // current world.
                    m_aUiMap.SetDisOffsetAndPos(vData.LittleMapOffset);

                    if (m_uilabelName != null)
                    {
                        m_uilabelName.text = vData.name;
                    }
                }
            }
        }

        public override void OnSelfEnterScene()
        {
            base.OnSelfEnterScene();
            SetupMapInfo();
        }

        private void OnClickPos(int nWorldId, Vector2 v2ScenePos)
        {
            m_iUiLogic.AutoFindPathByTargetPosition(nWorldId, v2ScenePos);
        }

        private void OnChangeToLittleMap(GameObject go)
        {
            m_iUiLogic.ChangeToLittleMap();
        }

    }
}
