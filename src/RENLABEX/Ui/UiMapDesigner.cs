/*
 * Drives the map screen: it switches between a world-map panel and a scene-map panel, fills in the
 * map name, description and divination texts, and shows one side list chosen by the logic's
 * mapType. Init connects the two UiMapPanel children to the shared UiMapLogic and subscribes to
 * their map-change and position-click events. ShowFinished then lays out the side list and
 * divination dials, and opens the map id passed in Paras. ChangeMap swaps the panels and records
 * CurMapId, which ZoomIn and ZoomOut later read to pick a panel. Release removes the
 * subscriptions, and ReconnectRefresh runs Release before Init.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UiMapPanel m_uiMapPanelWorldMap;

        [SerializeField]
        private UiMapPanel m_uiMapPanelSceneMap;

        [SerializeField]
        private GameObject m_uiRootPointerSelectObj;

        [SerializeField]
        private GameObject m_uiWorldPointerObj;

        [SerializeField]
        private UISprite m_uiSceneMapPointerNameSprite;

        [SerializeField]
        private UISprite m_uiMapNameSprite;

        [SerializeField]
        private UIScrollView m_uiMapDesScrollView;

        [SerializeField]
        private UILabel m_uiMapDes;

        [SerializeField]
        private GameObject m_aMainDivinationObj;

        [SerializeField]
        private GameObject m_aSubDivinationObj;

        [SerializeField]
        private UITable m_aDivinationDesTable;

        [SerializeField]
        private UILabel m_uiDivinationDesTitle;

        [SerializeField]
        private UILabel m_uiDivinationDes;

        [SerializeField]
        private UiMapNpcListDesigner m_aMapNpcListDesigner;

        [SerializeField]
        private UiMapReBirthDesigner m_aMapRebirthionDesigner;

        [SerializeField]
        private UiMapDragonVeinOrganDesigner m_aMapDragonVeinOrganDesigner;

        [SerializeField]
        private UiDungeonMapPanel m_aDungeonMap;

        /// <summary>
        /// Typed view of the base UiLogic, assigned in Init; most methods below dereference it
        /// without a check, so Init must run before them.
        /// </summary>
        private UiMapLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            m_iUiLogic = (UiMapLogic) UiLogic;
            // Divination refreshes can come from the map logic or from the play module's LogicUi,
            // and both are routed to StartDivinationRotation so either one spins the dials.
            m_iUiLogic.EventRefreshDivinationtInfo += StartDivinationRotation;

            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null && m_iUiLogic.MoudlePlay.LogicUi != null)
            {
                m_iUiLogic.MoudlePlay.LogicUi.EventRefreshDivinationtInfo += StartDivinationRotation;
            }

            // Both map panels are required: if either is unassigned, Init stops here, and the
            // dungeon map and the panel events are left unset.
            if (m_uiMapPanelWorldMap == null || m_uiMapPanelSceneMap == null)
            {
                return;
            }

            if (m_aDungeonMap != null)
            {
                m_aDungeonMap.UiLogic = UiLogic;
                m_aDungeonMap.Init();
                // The dungeon map is initialised so that it shares the logic, but it starts
                // hidden.
                m_aDungeonMap.SetActive(false);
            }

            m_uiMapPanelWorldMap.UiLogic = UiLogic;
            m_uiMapPanelWorldMap.MoudlePlay = m_iUiLogic.MoudlePlay;
            m_uiMapPanelWorldMap.MapType = UiMapPanel.E_MapType.BigMap;
            m_uiMapPanelWorldMap.Init();
            m_uiMapPanelWorldMap.EventChangeMap += OnChangeMap;

            m_uiMapPanelSceneMap.UiLogic = UiLogic;
            m_uiMapPanelSceneMap.MoudlePlay = m_iUiLogic.MoudlePlay;
            m_uiMapPanelSceneMap.MapType = UiMapPanel.E_MapType.BigMap;
            // This is only the starting scale; ChangeMap overwrites InitScale with
            // GetSmallMapScale before every scene-map Setup.
            m_uiMapPanelSceneMap.InitScale = 0.6f;
            m_uiMapPanelSceneMap.Init();
            // Clicks on the scene map become path-finding requests through OnClickPos.
            m_uiMapPanelSceneMap.EventPosClick += OnClickPos;
        }

        public override void ShowFinished()
        {
            // The side list, divination texts and dials are set before ChangeMap opens the initial
            // map.
            SetMapRightInfo();
            RefreshDivinationInfo();
            if (null != m_aMainDivinationObj && null != m_aSubDivinationObj)
            {
                // On opening, the dials jump straight to their target counts with no tween;
                // StartDivinationRotation animates later changes.
                int mainDivinationRotationCount = m_iUiLogic.GetDivinationRotationCount(true, (int) m_aMainDivinationObj.transform.localRotation.z);
                int subDivinationRotationCount = m_iUiLogic.GetDivinationRotationCount(false, (int) m_aSubDivinationObj.transform.localRotation.z);
                // The turn count is applied as a z Euler angle, the same as the tweened path in
                // StartDivinationRotation.
                m_aMainDivinationObj.transform.localRotation = Quaternion.Euler(0f, 0f, mainDivinationRotationCount);
                m_aSubDivinationObj.transform.localRotation = Quaternion.Euler(0f, 0f, subDivinationRotationCount);
            }

            // Paras[0] selects the starting map. With no parameters the id stays 0, which
            // ChangeMap treats as the world map; for example, Paras = {12} opens the scene map for
            // world 12.
            int mapId = 0;
            if (UiLogic.Paras != null && UiLogic.Paras.Length>0)
            {
               mapId = (int)UiLogic.Paras[0];
            }
            ChangeMap(mapId);
        }

        protected override void ClickMyBack(GameObject go)
        {
            // In rebirth mode the back click is swallowed; for every other mapType the base
            // handling runs.
            if (m_iUiLogic.mapType == E_MapUIType.E_REBIRTH)
            {
                return;
            }
            base.ClickMyBack(go);
        }
        
        /// <summary>
        /// The title uses one text entry when there is no divination or it has ended, and another
        /// while one is active. If the chosen text id is missing, the title keeps its previous
        /// text.
        /// </summary>
        void RefreshDivinationInfo()
		{
            if (null != m_uiDivinationDesTitle)
            {
                if (m_iUiLogic.MoudlePlay.LogicUi.divinationInfo == null || m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.IsEnd)
                {
                    if (AData<TxtData>.Dict.ContainsKey(90090571))
                    {
                        m_uiDivinationDesTitle.text = AData<TxtData>.Dict[90090571].Txt;
                    }
                }
                else
                {
                    if (AData<TxtData>.Dict.ContainsKey(90091043))
                    {
                        m_uiDivinationDesTitle.text = AData<TxtData>.Dict[90091043].Txt;
                    }

                }
            }


            if (null != m_uiDivinationDes)
            {
                // The description shows the result only for an active divination whose id exists
                // in DivinationData. Otherwise it is cleared, so an ended divination leaves no old
                // result behind.
                if (m_iUiLogic.MoudlePlay.LogicUi.divinationInfo != null && !m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.IsEnd && AData<DivinationData>.Dict.ContainsKey(m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.divinationId))
                {
                    DivinationData divinationData = AData<DivinationData>.Dict[
                        m_iUiLogic.MoudlePlay.LogicUi.divinationInfo.divinationId];
                    if (divinationData != null)
                    {
                        m_uiDivinationDes.text = divinationData.result;
                    }
                }
                else
                {
                    m_uiDivinationDes.text = string.Empty;
                }
            }

            if (null != m_aDivinationDesTable)
            {
                // The table is repositioned after the label texts change, so its rows are laid out
                // around the new text sizes.
                m_aDivinationDesTable.Reposition();
            }
        }
        /// <summary>
        /// All three side lists are hidden first, then at most one is shown and initialised
        /// according to mapType. A mapType other than E_NPC, E_DRAGON or E_REBIRTH leaves all of
        /// them hidden.
        /// </summary>
        public void SetMapRightInfo()
		{
            if (null != m_aMapRebirthionDesigner)
            {
                m_aMapRebirthionDesigner.gameObject.SetActive(false);
            }
            if (null != m_aMapNpcListDesigner)
            {
                m_aMapNpcListDesigner.gameObject.SetActive(false);
            }

            if (null != m_aMapDragonVeinOrganDesigner)
            {
                m_aMapDragonVeinOrganDesigner.gameObject.SetActive(false);
            }

            if (m_iUiLogic.mapType == E_MapUIType.E_NPC)
            {
                if (null != m_aMapNpcListDesigner)
                {
                    m_aMapNpcListDesigner.gameObject.SetActive(true);
                    m_aMapNpcListDesigner.Init(m_iUiLogic, m_iUiLogic.CurMapId);
                }
            }
            else if (m_iUiLogic.mapType == E_MapUIType.E_DRAGON)
            {
                if (null != m_aMapDragonVeinOrganDesigner)
                {
                    m_aMapDragonVeinOrganDesigner.gameObject.SetActive(true);
                    m_aMapDragonVeinOrganDesigner.Init(m_iUiLogic);
                }
            }
            else if (m_iUiLogic.mapType == E_MapUIType.E_REBIRTH)
            {
                if (null != m_aMapRebirthionDesigner)
                {
                    m_aMapRebirthionDesigner.gameObject.SetActive(true);
                    m_aMapRebirthionDesigner.Init(m_iUiLogic);
                }
            }
        }
        /// <summary>
        /// Forwards a scene-map click to the logic's path-finding, passing the range argument 10
        /// unchanged.
        /// </summary>
        void OnClickPos(int nWorldId, Vector2 v2ScenePos)
        {
            m_iUiLogic.AutoFindPathByTargetRange(nWorldId, v2ScenePos, 10);
        }

        public override void Release()
        {
            // The handlers on the logic and on LogicUi are removed before the child panels are
            // released.
            m_iUiLogic.EventRefreshDivinationtInfo -= StartDivinationRotation;
            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay != null && m_iUiLogic.MoudlePlay.LogicUi != null)
            {
                m_iUiLogic.MoudlePlay.LogicUi.EventRefreshDivinationtInfo -= StartDivinationRotation;
            }
            if (m_uiMapPanelWorldMap != null)
            {
                m_uiMapPanelWorldMap.EventChangeMap -= OnChangeMap;
                m_uiMapPanelWorldMap.Release();
            }
            if (m_uiMapPanelSceneMap != null)
            {
                m_uiMapPanelSceneMap.EventPosClick -= OnClickPos;
                m_uiMapPanelSceneMap.Release();
            }
            if (null != m_aMapNpcListDesigner)
            {
                m_aMapNpcListDesigner.Release();
            }
            if(null!=m_aMapRebirthionDesigner)
            {
                m_aMapRebirthionDesigner.Release();
            }

            if(null != m_aMapDragonVeinOrganDesigner)
            {
                m_aMapDragonVeinOrganDesigner.Release();
            }
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void ReconnectRefresh()
        {
            // C# events keep duplicate subscriptions, so calling Init again without this Release
            // would make each divination refresh run StartDivinationRotation twice.
            Release();
            Init();
        }

        /// <summary>
        /// Both dials are tweened over 2 seconds, from their current Euler angles to the z angles
        /// given by GetDivinationRotationCount. A TweenRotation component is reused if present and
        /// added on first use. Only the main dial's finish calls RefreshDivinationInfo, so the
        /// texts update when the spin ends.
        /// </summary>
        private void StartDivinationRotation(CDivinationInfo info)
                {
                    if (null == m_aMainDivinationObj || null == m_aSubDivinationObj)
                    {
                        return;
                    }         

                   int mainDivinationRotationCount = m_iUiLogic.GetDivinationRotationCount(true, (int)m_aMainDivinationObj.transform.localRotation.z);
                   int subDivinationRotationCount = m_iUiLogic.GetDivinationRotationCount(false, (int)m_aSubDivinationObj.transform.localRotation.z);
                        
                         var mainTweenRotation = m_aMainDivinationObj.GetComponent<TweenRotation>();
                         if (null == mainTweenRotation)
                         {
                             mainTweenRotation = m_aMainDivinationObj.AddComponent<TweenRotation>();
                         }
                mainTweenRotation.from = m_aMainDivinationObj.transform.localRotation.eulerAngles;
                  mainTweenRotation.to = new Vector3(0, 0, mainDivinationRotationCount);
                       // Resetting before PlayForward makes the tween restart from the new from
                       // value, even if an earlier spin has already finished.
                       mainTweenRotation.ResetToBeginning();
                     mainTweenRotation.duration = 2.0f;
                mainTweenRotation.PlayForward();
                mainTweenRotation.AddOnFinished(RefreshDivinationInfo);

                var subTweenRotation = m_aSubDivinationObj.GetComponent<TweenRotation>();
                   if (null == subTweenRotation)
                     {
                        subTweenRotation = m_aSubDivinationObj.AddComponent<TweenRotation>();
                     }
                 subTweenRotation.from = m_aSubDivinationObj.transform.localRotation.eulerAngles;
                  subTweenRotation.to = new Vector3(0, 0, subDivinationRotationCount);
                      subTweenRotation.ResetToBeginning();
                       subTweenRotation.duration = 2.0f;
                subTweenRotation.PlayForward();

        }

        /// <summary>
        /// An id of 0 shows the world map, a positive id shows the scene map, and a negative id
        /// hides both. For example, ChangeMap(0) shows the world panel and root pointer and hides
        /// the world pointer. ChangeMap(7) shows the scene panel at scale GetSmallMapScale(7), with
        /// the two pointers the other way round.
        /// </summary>
        void ChangeMap(int nWorldId)
        {
            m_uiMapPanelWorldMap.StopComponetRefresh();
            m_uiMapPanelSceneMap.StopComponetRefresh();

            if (nWorldId == 0)
            {
                m_uiMapPanelWorldMap.gameObject.SetActive(true);
                m_uiMapPanelSceneMap.gameObject.SetActive(false);

                // The hidden panel's map is released before the visible panel is set up.
                m_uiMapPanelSceneMap.ReleaseMap();
                m_uiMapPanelWorldMap.Setup(nWorldId);
                if (null != m_uiRootPointerSelectObj)
                {
                    m_uiRootPointerSelectObj.SetActive(true);
                }

                if (null != m_uiWorldPointerObj)
                {
                    m_uiWorldPointerObj.SetActive(false);
                }
            }
            else if (nWorldId > 0)
            {
                m_uiMapPanelWorldMap.gameObject.SetActive(false);
                m_uiMapPanelSceneMap.gameObject.SetActive(true);

                m_uiMapPanelWorldMap.ReleaseMap();
                m_uiMapPanelSceneMap.InitScale = GetSmallMapScale(nWorldId);
                m_uiMapPanelSceneMap.Setup(nWorldId);
                if (null != m_uiRootPointerSelectObj)
                {
                    m_uiRootPointerSelectObj.SetActive(false);
                }
                if (null != m_uiWorldPointerObj)
                {
                    m_uiWorldPointerObj.SetActive(true);
                }
            }
			else
			{
                m_uiMapPanelWorldMap.gameObject.SetActive(false);
                m_uiMapPanelSceneMap.gameObject.SetActive(false);

                m_uiMapPanelWorldMap.ReleaseMap();
                m_uiMapPanelSceneMap.ReleaseMap();
                if (null != m_uiRootPointerSelectObj)
                {
                    m_uiRootPointerSelectObj.SetActive(false);
                }
                if (null != m_uiWorldPointerObj)
                {
                    m_uiWorldPointerObj.SetActive(false);
                }
            }
            // CurMapId is stored before the WorldData lookup, so zoom routing and the NPC list
            // follow the new id. An id with no WorldData entry leaves the name sprites and
            // description as they were.
            m_iUiLogic.CurMapId = nWorldId;

            if (m_iUiLogic.mapType == E_MapUIType.E_NPC)
            {
                if (null != m_aMapNpcListDesigner)
                {
                    // In NPC mode the NPC list is re-initialised for the newly shown map id.
                    m_aMapNpcListDesigner.Init(m_iUiLogic, m_iUiLogic.CurMapId);
                }
            }

            if (!AData<WorldData>.Dict.ContainsKey(m_iUiLogic.CurMapId)) { return; }
            WorldData world = AData<WorldData>.Dict[m_iUiLogic.CurMapId];
            if (world == null) { return; }

            SetIcon(m_uiSceneMapPointerNameSprite, world.name_pic_id);
            SetIcon(m_uiMapNameSprite, world.name_pic_id);
            Set(m_uiMapDes, world.des);

            if (null != m_uiMapDesScrollView)
            {
                // Puts the description scroll view back at its start for the new text.
                m_uiMapDesScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Entering a scene switches the view to the current world's template id, which is the
        /// scene map when that id is positive.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            if (m_iUiLogic != null && m_iUiLogic.MoudlePlay.World != null)
            {
                ChangeMap(m_iUiLogic.MoudlePlay.World.DatWorldTemplate.iId);
            }
            base.OnSelfEnterScene();
        }

        /// <summary>
        /// Sets a label's text, doing nothing when the label is unassigned.
        /// </summary>
        void Set(UILabel lblTarget, string strTarget)
        {
            if (lblTarget != null)
            {
                lblTarget.text = strTarget;
            }
        }

        /// <summary>
        /// Handler for the world panel's EventChangeMap: choosing a map there opens that id through
        /// the same ChangeMap path.
        /// </summary>
        void OnChangeMap(int nWorldId)
        {
            ChangeMap(nWorldId);
        }

        [BomberUiMethodEditor]
        public void ClickDivination()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.InitDivinationMessage();
            }
        }

        [BomberUiMethodEditor]
        public void ClickWorld()
        {
            // Goes back to the world map, since id 0 selects the world panel.
            ChangeMap(0);
        }

        [BomberUiMethodEditor]
        public void ClickScene()
        {
        }
        [BomberUiMethodEditor]
        public void ClickDivinationLabel()
        {
            if (m_iUiLogic !=null)
            {
                m_iUiLogic.OpenDivinationInfo();
            }
        }
        [BomberUiMethodEditor]
        public void ZoomIn()
        {
            if (m_iUiLogic.CurMapId == 0)
            {
                if (m_uiMapPanelWorldMap != null)
                {
                    m_uiMapPanelWorldMap.ZoomIn();
                }
            }
            else if (m_iUiLogic.CurMapId > 0)
            {
                if (m_uiMapPanelSceneMap != null)
                {
                    m_uiMapPanelSceneMap.ZoomIn();
                }
            }
        }

        [BomberUiMethodEditor]
        public void ZoomOut()
        {
            if (m_iUiLogic.CurMapId == 0)
            {
                if (m_uiMapPanelWorldMap != null)
                {
                    m_uiMapPanelWorldMap.ZoomOut();
                }
            }
            else if (m_iUiLogic.CurMapId > 0)
            {
                if (m_uiMapPanelSceneMap != null)
                {
                    m_uiMapPanelSceneMap.ZoomOut();
                }
            }
        }

        /// <summary>
        /// Falls back to 0.6 when the id has no WorldData or small_scaling_small is not positive.
        /// For example, 0 gives 0.6 and 1.2 gives 1.2.
        /// </summary>
        private float GetSmallMapScale(int nWorldId)
        {
            WorldData worldData = null;
            if (AData<WorldData>.Dict.TryGetValue(nWorldId, out worldData))
            {
                if (worldData != null && worldData.small_scaling_small > 0)
                {
                    return worldData.small_scaling_small;
                }
            }

            return 0.6f;
        }

    }
}
