/*
 * Drives the union territory map screen. After Init attaches the logic, ShowFinished builds one
 * panel per configured map root, spread over frames by a coroutine, plus one panel for the
 * player's own territory, and keys them all by territory id. It also draws arrows between
 * territories whose unions attack each other. Arrows go under two parents: one is always visible,
 * the other only when the map is scaled past 1.5, and the BeDirected flag on each root, shared by
 * both arrow passes, keeps a pair from getting two arrows. Events from the logic and the dragon
 * vein module refresh one panel or all of them, and Update turns a two-finger pinch into scaling
 * of a pivot object the map is reparented under; Release undoes the handlers, panels, flags and
 * zoom state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinTerritoryMapDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Root for the player's own territory; its panel is built by SetSelfTerritoryItemObj, gets
        /// no arrow and no press handler, but still goes into the panel dictionary.
        /// </summary>
        [Header("自己领地的点")]
        public TerritoryRoot m_uiSelfTerritoryItemObj;

        /// <summary>
        /// Each root carries a territory id, a parent object for its panel and the BeDirected flag
        /// used to avoid duplicate arrows; a root whose id is not in the territory info dictionary
        /// gets no panel.
        /// </summary>
        [SerializeField]
        [Header("地图上的点")]
        public TerritoryRoot[] m_uiTerritoryItemObj;

        [Header("倒计时")]
        public UILabel m_uiLeftTime;

        [Header("据点toggle ")]
        public UIToggle m_uiShowBuilding;

        [Header("势力toggle")]
        public UIToggle m_uiShowColorArea;

        [Header("我的领地")]
        public GameObject m_uiMyTerritory;

        [Header("最新战报")]
        public GameObject m_uiBattlefieldReport;

        [Header("历史事件")]
        public GameObject m_uiHistoricalEvents;

        [Header("资金捐助")]
        public GameObject m_uiDonate;

        [Header("广告按钮")]
        public GameObject m_uiAdBtn;

        [Header("返回按钮")]
        public GameObject m_uiCloseBtn;

        /// <summary>
        /// Parent for arrows tied to the player's union (own territory attacked, or player's union
        /// attacking); nothing in this class hides it.
        /// </summary>
        [Header("自己箭头挂点（0,0）点")]
        public GameObject m_uiSelfArrowheadObj;

        /// <summary>
        /// Parent for all other arrows; SetArrowHeadState hides it at the ShowSelf level and shows
        /// it at ShowAllInfo.
        /// </summary>
        [Header("自己不相关箭头挂点（0,0）点")]
        public GameObject m_uiOtherArrowheadObj;

        [Header("地图特效")]
        public UiEffectLoadPanel m_uiEffect;

        private UiUnionDragonVeinTerritoryMapLogic m_uiLogic;

        /// <summary>
        /// Panels keyed by the id each panel reports, including the own-territory panel; created in
        /// Init when null and set to null in Release.
        /// </summary>
        private Dictionary<int, UiUnionDragonVeinTerritoryMapItemPanel> m_dictTerritoryPanel;

        /// <summary>
        /// Territory info taken from the logic's map data in ShowFinished; GetShowArrowheadType
        /// reads neighbours from it with the indexer, so every neighbour id must be a key here.
        /// </summary>
        private Dictionary<int, CUnionTerritoyInfo> m_DictTerritoyInfos;

        /// <summary>
        /// Every arrow panel made by ShowArrowhead, kept so Release can hand them all to
        /// ClearPanelList.
        /// </summary>
        private List<UiUnionDragonVeinMapArrowheadPanel> m_ltArrowheadObj;

        /// <summary>
        /// Scratch list reused by FindTerritoryRoundPanelById; each call clears it, so a returned
        /// list is only valid until the next call.
        /// </summary>
        private List<UiUnionDragonVeinTerritoryMapItemPanel> m_ltTerritoryRoundPanel;

        /// <summary>
        /// Current and last applied zoom level; RefreshMapScale refreshes the map only when the two
        /// differ.
        /// </summary>
        private MapInfoState m_EMapScaleType;

        private MapInfoState m_ePreviousScaleType;

        /// <summary>
        /// Set once the other-union arrows exist, so later switches to ShowAllInfo only reactivate
        /// their parent; Release sets it back to false.
        /// </summary>
        private bool HaveOtherArrowhead { get; set; }

        /// <summary>
        /// Sign-up territory id last seen; RefreshSignState compares incoming ids against it.
        /// </summary>
        private int m_nSignTerritoryId { get; set; }

        /// <summary>
        /// Chosen enter territory id last seen, tracked the same way by RefreshEnterCaptureState.
        /// </summary>
        private int m_nEnterCaptureId { get; set; }

        public GameObject MapObj;

        /// <summary>
        /// Pinch pivot: MapObj is reparented under it during a pinch, and its scale is what Zoom
        /// changes.
        /// </summary>
        public GameObject ScaleRoot;

        /// <summary>
        /// Normal parent of MapObj, restored while the pivot moves and when the pinch ends.
        /// </summary>
        public GameObject MapRoot;

        public UIScrollView ScrollView;

        public UIDragScrollView DragScrollView;

        /// <summary>
        /// Corner markers of the map; CalcScaleRootPos converts their positions to screen space to
        /// see which map edges lie inside the screen.
        /// </summary>
        [Header("地图上4个角")]
        public GameObject m_objTopLeft;

        public GameObject m_objTopRight;

        public GameObject m_objBottomLeft;

        public GameObject m_objBottomRight;

        /// <summary>
        /// Pinch state: positions of the two touches, the finger distance on the previous and
        /// current frame, and whether a pinch is in progress.
        /// </summary>
        private Vector2 firstTouch = Vector3.zero;

        private Vector2 secondTouch = Vector3.zero;

        private float lastDistance, twoTouchDistance;

        private bool isTwoTouch;

        private Vector3 target;

        /// <summary>
        /// Pinch centre in viewport units (0 to 1 per axis), set once per pinch; m_bHaveContrePoint
        /// records that the pivot has been placed.
        /// </summary>
        private Vector2 fingerCentrePoint = Vector2.zero;

        private Camera uiCamera;

        private bool m_bHaveContrePoint;

        /// <summary>
        /// Scratch results of CalcScaleRootPos, one per screen edge.
        /// </summary>
        private bool isLeft;
        private bool isTop;
        private bool isRight;
        private bool isBottom;

        /// <summary>
        /// Touch count remembered while pinching, so Update can see fingers being lifted and reset
        /// the zoom when none remain.
        /// </summary>
        private int LastFingerCount;

        /// <summary>
        /// Cleared during a pinch when this logic is not reported as shown on top, after which
        /// pinches are ignored; only RessetMapZoom sets it back.
        /// </summary>
        private bool m_bIsShowTop = true;

        /// <summary>
        /// Must run before ShowFinished: it attaches the logic, creates the panel dictionary and
        /// adds the handlers Release later removes.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // The rest of the class uses m_uiLogic without null checks, so UiLogic must be a
            // UiUnionDragonVeinTerritoryMapLogic.
            m_uiLogic = UiLogic as UiUnionDragonVeinTerritoryMapLogic;

            if (m_dictTerritoryPanel == null)
            {
                m_dictTerritoryPanel = new Dictionary<int, UiUnionDragonVeinTerritoryMapItemPanel>();
            }

            // Each of these four subscriptions has a matching removal in Release.
            m_uiLogic.MoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange += RefreshTerritorySignAndEnterState;
            m_uiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshUnionWarDeclare += RefreshTerritoryDeclareState;
            m_uiLogic.RefreshAllBulidInfo += RefreshBuilding;
            m_uiLogic.RefreshAllTerritoryColor += RefreshColorArea;

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(m_uiShowBuilding, OnClickSelectShowBuilding);
            ToolsForUI.AddClickEvent(m_uiShowColorArea, OnClickSelectShowColorArea);
            ToolsForUI.AddClickEvent(m_uiMyTerritory, OnClickMyTerritory);
            ToolsForUI.AddClickEvent(m_uiBattlefieldReport, OnClickBattlefieldReport);
            ToolsForUI.AddClickEvent(m_uiHistoricalEvents, OnClickHistoricalEvents);
            ToolsForUI.AddClickEvent(m_uiDonate, OnClickDonate);
            ToolsForUI.AddClickEvent(m_uiAdBtn, OnClickADBtn);

            InitMapZoom();
        }

        public override void ShowFinished()
        {
            // The toggles mirror the logic's stored flags; their click handlers write changes back
            // to the logic.
            m_uiShowBuilding.value = m_uiLogic.ShowBuildingState;
            m_uiShowColorArea.value = m_uiLogic.ShowColorArea;
            // The label is filled right away, then the same method runs every frame through
            // TimeCallBack until Release stops this object's callbacks.
            RefreshLeftTime(this);
            TimeCallBack.BeginForNormalCallBack(this, 0.0f, RefreshLeftTime, TimeCallBack.E_Style.E_Style_EveryFrame);

            m_DictTerritoyInfos = m_uiLogic.GetDragonMapInfos().m_DictAllTerritoryInfos;
            if (m_DictTerritoyInfos != null)
            {
                // Without a territory info dictionary no panels are built, and later refreshes
                // find the panel dictionary empty.
                LoadPanelItems();
            }

            // The current sign-up and enter ids become the baseline the change handlers compare
            // against.
            m_nSignTerritoryId = m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nSignCaptureId;
            m_nEnterCaptureId = m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nSelectEnterCaptureId;

            // Scale 1 selects ShowSelf, which hides the other-union arrows if the level changes.
            // LoadItems yields before its first root, so at this call the dictionary holds at most
            // the own-territory panel.
            RefreshMapScale(1);

            // The map starts slightly enlarged; this is separate from the ScaleRoot scale that the
            // pinch clamps between 1 and 3.
            MapObj.transform.localScale = new Vector3(1.1f, 1.1f);

            // The scroll view is reset after the scale change so it starts from its origin with
            // the enlarged map.
            ScrollView.ResetPosition();

            base.ShowFinished();
        }

        public override void Release()
        {
            if (m_uiEffect != null)
            {
               m_uiEffect.Release();
            }
            // The every-frame timer and the handlers from Init are stopped before any panel is
            // destroyed, so no callback reaches a released panel.
            TimeCallBack.StopAllSelf(this);
            m_uiLogic.RefreshAllBulidInfo -= RefreshBuilding;
            m_uiLogic.RefreshAllTerritoryColor -= RefreshColorArea;
            m_uiLogic.MoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange -= RefreshTerritorySignAndEnterState;
            m_uiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshUnionWarDeclare -= RefreshTerritoryDeclareState;
            // Destroys the arrow panels under both parents through the list kept by ShowArrowhead.
            ToolsForUI.ClearPanelList(ref m_ltArrowheadObj, UiLogic);

            // Each territory panel, the own-territory one included, is released and removed
            // through the UI logic before the dictionary is dropped.
            if (m_dictTerritoryPanel.Count > 0)
            {
                using (var item = m_dictTerritoryPanel.GetEnumerator())
                {
                    while (item.MoveNext())
                    {
                        if (item.Current.Value != null)
                        {
                            item.Current.Value.Release();
                            UiLogic.RemovePanel(item.Current.Value.gameObject);
                        }
                    }
                }

                m_dictTerritoryPanel.Clear();
            }

            m_dictTerritoryPanel = null;

            // These flags live on scene roots and on this object, so they are cleared to let the
            // next show rebuild all arrows from scratch.
            HaveOtherArrowhead = false;

            if (m_uiTerritoryItemObj != null)
            {
                for (int i = 0; i < m_uiTerritoryItemObj.Length; i++)
                {
                    m_uiTerritoryItemObj[i].BeDirected = false;
                }
            }

            m_ltTerritoryRoundPanel = null;
            // Puts MapObj back under MapRoot and re-enables scrolling in case the view closes
            // mid-pinch.
            RessetMapZoom();
            base.Release();
        }

        /// <summary>
        /// Callback form for TimeCallBack, which passes the owner in; the argument is not used.
        /// </summary>
        public void RefreshLeftTime(object iTarget)
        {
            if (m_uiLeftTime == null)
            {
                return;
            }

            string strText = string.Empty;

            // A countdown below zero is shown as zero, e.g. -5 seconds formats the same as 0.
            int nLeftTime = m_uiLogic.CountDown;
            if (nLeftTime <= 0)
            {
                nLeftTime = 0;
            }
            // Each timed stage picks a text id that takes the formatted time as its argument; Open
            // leaves the text empty, which clears the label.
            switch (m_uiLogic.MoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.eActivityStage)
            {
                case E_DragonVeinActivityStage.Open:
                    break;
                case E_DragonVeinActivityStage.AllianceVote:
                   // 距离公会投票结束还有00:00:00
                    strText = CTools.GetTextByStrID(90162346,CTools.Get00_00TimeFormatBySeconds(nLeftTime));
                    break;
                case E_DragonVeinActivityStage.Declaration:
                    //距离宣战结束还有00:00:00
                    strText =  CTools.GetTextByStrID(90162347,CTools.Get00_00TimeFormatBySeconds(nLeftTime));
                    break;
                case E_DragonVeinActivityStage.Fight:
                    //距离统治据点战争结束还有00:00:00
                    strText =  CTools.GetTextByStrID(90162348,CTools.Get00_00TimeFormatBySeconds(nLeftTime)) ;
                    break;
                case E_DragonVeinActivityStage.Result:
                    //距离龙脉战结算结束还有00:00:00
                    strText =  CTools.GetTextByStrID(90162349,CTools.Get00_00TimeFormatBySeconds(nLeftTime));
                    break;
                case E_DragonVeinActivityStage.Max:
                    //战争暂停，还有00:00:00后恢复
                    strText =  CTools.GetTextByStrID(90162350,CTools.Get00_00TimeFormatBySeconds(nLeftTime)); 
                    break;
                // The auction and sign-up stages have no countdown text on the map: they show none.
                default:
                    break;
            }

            // The text is still built and shown for zero, and the per-second timer keeps running.
            m_uiLeftTime.text = strText;
        }

        /// <summary>
        /// The own-territory panel is built at once, before the coroutine starts, so it is the
        /// first entry in the dictionary.
        /// </summary>
        public void LoadPanelItems()
        {
            SetSelfTerritoryItemObj();
            StartCoroutine(LoadItems());
        }

        /// <summary>
        /// Builds one panel per map root, yielding one frame before roots 0, 10, 20 and so on, so a
        /// 25-root map is spread over three frames.
        /// </summary>
        public IEnumerator LoadItems()
        {
            if (m_uiTerritoryItemObj == null)
            {
                yield break;
            }
            for (int i = 0; i < m_uiTerritoryItemObj.Length; i++)
            {
                if (i % 10 == 0)
                {
                    yield return null;
                }
                // Roots without territory info are skipped, so they never appear in the panel
                // dictionary and never get arrows.
                if (!m_DictTerritoyInfos.ContainsKey(m_uiTerritoryItemObj[i].m_nTerritoryId))
                {
                    continue;
                }
                if (m_uiTerritoryItemObj[i] != null)
                {
                    GameObject cityItemObj = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryMapView_DomainModel.prefab",m_uiTerritoryItemObj[i].m_ObjRoot.transform);
                    if (cityItemObj == null)
                    {
                        UiLogic.RemovePanel(cityItemObj);
                    }
                    else
                    {
                        // Same placement as the own-territory panel: centred on the root at scale
                        // 1.12.
                        cityItemObj.transform.localScale = new Vector3(1.12f,1.12f);
                        cityItemObj.transform.localPosition = Vector3.zero;
                        UiUnionDragonVeinTerritoryMapItemPanel cityItemPanel = cityItemObj.GetComponent<UiUnionDragonVeinTerritoryMapItemPanel>();
                        if (cityItemPanel == null)
                        {
                            UiLogic.RemovePanel(cityItemObj);
                        }
                        else
                        {
                            CUnionTerritoyInfo territtoryInfo = m_DictTerritoyInfos[m_uiTerritoryItemObj[i].m_nTerritoryId];

                            // As in SetSelfTerritoryItemObj, the logic is assigned before Init and
                            // SetUp are called.
                            cityItemPanel.UiLogic = m_uiLogic;
                            cityItemPanel.Init();
                            cityItemPanel.SetUp(territtoryInfo);

                            // Self-related pass: a root already marked is skipped; otherwise an
                            // arrow goes under the always-visible parent when the territory is the
                            // player's own and attacked, or when the player is in a union this
                            // territory lists as attacker.
                            if (!m_uiTerritoryItemObj[i].BeDirected)
                            {
                                bool showArrowhead = (territtoryInfo.IsOwnTerritory() && territtoryInfo.BeAttacked()) ||
                                 (m_uiLogic.MoudlePlay.LogicUnion.InUnion() && territtoryInfo.CheckAttackUnionId(CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId));

                                if (showArrowhead)
                                {
                                    GenerateArrowhead(cityItemPanel, ref m_uiTerritoryItemObj[i],m_uiSelfArrowheadObj); 
                                }
                            }

                            // Only map-root panels get the press handler; the own-territory panel
                            // does not.
                            cityItemPanel.OnPressTerritoryItem += OnPressTerritoryItem;
                            // Dictionary.Add throws on a repeated key, so each panel id must be
                            // unique across the roots and the own territory.
                            m_dictTerritoryPanel.Add(cityItemPanel.TerritoryId, cityItemPanel);

                        }
                    }
                }
            }
        }
      

        /// <summary>
        /// Builds the own-territory panel under its dedicated root; with no own territory info it
        /// logs an error and builds nothing.
        /// </summary>
        private void SetSelfTerritoryItemObj()
        {
            CUnionTerritoyInfo territoryInfo = m_uiLogic.GetDragonMapInfos().SelfUnionTerritoyInfo;
            if (territoryInfo == null || territoryInfo.TerritoryData == null)
            {
                BLog.E("没有自己信息 ");
                return;
            }
            GameObject cityItemObj = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryMapView_DomainModel.prefab", m_uiSelfTerritoryItemObj.m_ObjRoot.transform);
            if (cityItemObj == null)
            {
                UiLogic.RemovePanel(cityItemObj);
                return;
            }
            cityItemObj.transform.localScale = new Vector3(1.12f, 1.12f);
            cityItemObj.transform.localPosition = Vector3.zero;
            UiUnionDragonVeinTerritoryMapItemPanel cityItemPanel = cityItemObj.GetComponent<UiUnionDragonVeinTerritoryMapItemPanel>();
            if (cityItemPanel == null)
            {
                UiLogic.RemovePanel(cityItemObj);
                return;
            }
            cityItemPanel.UiLogic = m_uiLogic;
            cityItemPanel.Init();
            cityItemPanel.SetUp(territoryInfo);
            m_dictTerritoryPanel.Add(cityItemPanel.TerritoryId, cityItemPanel);
        }

        /// <summary>
        /// 状态改变刷新所有箭头
        /// </summary>
        /// <param name="state"></param>
        public void SetArrowHeadState(MapInfoState state)
        {
            // ShowSelf only hides the other-union parent, ShowAllInfo builds those arrows on first
            // use and then shows the parent, None does nothing, and any other value throws.
            switch (state)
            {
                case MapInfoState.None:
                    break;
                case MapInfoState.ShowSelf:
                    CTools.SetActive(m_uiOtherArrowheadObj,false);
                    break;
                case MapInfoState.ShowAllInfo:
                    // Arrows are generated only on the first switch to ShowAllInfo after a show;
                    // later switches reuse them.
                    if (!HaveOtherArrowhead)
                    {
                        for (int i = 0; i < m_uiTerritoryItemObj.Length; i++)
                        {
                            UiUnionDragonVeinTerritoryMapItemPanel item;
                            if (!m_dictTerritoryPanel.TryGetValue(m_uiTerritoryItemObj[i].m_nTerritoryId, out item))
                            {
                                continue;
                            }
                            CUnionTerritoyInfo territtoryInfo = item.m_aTerritoyInfo;
                            // These are the roots already handled by the first, self-related pass.
                            // They are skipped so their arrows are not drawn twice. Roots with no
                            // panel in the dictionary are skipped by the lookup above.
                            if (m_uiTerritoryItemObj[i].BeDirected) //指向过得跳过
                            {
                                // Same test as in LoadItems: a marked root whose territory
                                // qualifies for a self arrow is left alone, while a marked root
                                // that does not qualify still reaches GenerateArrowhead, where the
                                // marks decide.
                                bool showArrowhead = (territtoryInfo.IsOwnTerritory() && territtoryInfo.BeAttacked()) ||
                                                     (m_uiLogic.MoudlePlay.LogicUnion.InUnion() && territtoryInfo.CheckAttackUnionId(CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId));

                                if (showArrowhead)
                                {
                                    continue;
                                }
                            }

                            GenerateArrowhead(item, ref m_uiTerritoryItemObj[i], m_uiOtherArrowheadObj);
                        }

                        HaveOtherArrowhead = true; //切换回来  显示即可，不需要计算

                    }

                    CTools.SetActive(m_uiOtherArrowheadObj,true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }

        /// <summary>
        /// Draws at most one arrow from the panel's territory toward its first qualifying
        /// neighbour. Example: A and B unmarked, A gives BothWay toward B, so one two-way arrow is
        /// drawn and both are marked; when B later picks A, A's mark turns the type into OneWay,
        /// and with B marked too nothing is drawn.
        /// </summary>
        private void GenerateArrowhead(UiUnionDragonVeinTerritoryMapItemPanel panel, ref TerritoryRoot root,GameObject parent)
        {
            int outId = -1;
            ArrowheadType type = GetShowArrowheadType(panel.m_aTerritoyInfo,out outId);
            if (type == ArrowheadType.None)
            {
                return;
            }

            //通过邻居ID 获取到Root 
            TerritoryRoot targetRoot = GetTerritoryPosById(outId);
            // A neighbour id with no map root gives no arrow.
            if (targetRoot == null)
            {
                return;
            }

            // A target that already has an arrow cannot take another two-way one, so the arrow
            // becomes one-way.
            if (targetRoot.BeDirected)
            {
                type = ArrowheadType.OneWay;
            }

            if (targetRoot.BeDirected && root.BeDirected) //已经被指过的城池 
            {//中间城池  两边指向  这个中间城池是targetRoot  已经有两个箭头相互指向 确保
                return;
            }

            // The start is the local position of the panel's parent plus the territory's
            // configured map offset; the end is the target root's local position with no offset.
            ShowArrowhead(panel.gameObject.transform.parent.localPosition + panel.m_aTerritoyInfo.TerritoryData.MapDeviation, targetRoot.m_ObjRoot.transform.localPosition, type, parent.transform);

            // BothWay marks both ends, OneWay only the source, which leaves the target free to
            // draw its own arrow later.
            if (type == ArrowheadType.BothWay)
            {
                root.BeDirected = true;
                targetRoot.BeDirected = true;
            }
            else if (type == ArrowheadType.OneWay)
            {
                root.BeDirected = true;
            }
        }

        /// <summary>
        /// 筛选出一个箭头指向和类型
        /// </summary>
        /// <param name="_currentTerrtory"></param>
        /// <param name="m_nTargetTerritoyId"></param>
        /// <returns></returns>
        public ArrowheadType GetShowArrowheadType(CUnionTerritoyInfo _currentTerrtory, out int m_nTargetTerritoyId)
        {
            // The out id stays -1 only for territory 9999 or an empty neighbour list; otherwise,
            // when nothing qualifies, it holds the last neighbour tried, so callers check the
            // returned type first.
            m_nTargetTerritoyId = -1;
            if (_currentTerrtory.captureId == 9999)
            {
                return ArrowheadType.None;
            }
            // Neighbours are checked in array order, and the first one that qualifies decides the
            // result.
            int[] arr = _currentTerrtory.TerritoryData.adjacent_manor;
            for (int i = 0; i < arr.Length; i++)
            {
                m_nTargetTerritoyId = arr[i];
                CUnionTerritoyInfo curNeighbourInfo = m_DictTerritoyInfos[m_nTargetTerritoyId];
                bool attack = false;
                // attack is the neighbour's CheckCaptureUnionId for this territory's attacking
                // union, beAttack its CheckAttackUnionId for this territory's capturing union;
                // each stays false when that union info is null.
                if (_currentTerrtory.attackUnionInfo != null)
                {
                    attack = curNeighbourInfo.CheckCaptureUnionId(_currentTerrtory.attackUnionInfo.unionId);
                }
                bool beAttack = false;
                if (_currentTerrtory.captureUnionInfo != null)
                {
                    beAttack = curNeighbourInfo.CheckAttackUnionId(_currentTerrtory.captureUnionInfo.unionId);
                }

                // Both true gives BothWay and attack alone gives OneWay; beAttack alone lets the
                // loop go on, so for neighbours [3, 7] where 3 has only beAttack and 7 has attack,
                // the result is OneWay with id 7.
                if (attack && beAttack)
                {
                    return ArrowheadType.BothWay;
                }

                if (attack && !beAttack)
                {
                    return ArrowheadType.OneWay;
                }

            }
            return ArrowheadType.None;
        }

        /// <summary>
        ///  通过ID 获取势力范围的root  
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TerritoryRoot GetTerritoryPosById(int id)
        {
            // Linear search over the map roots that returns the first root with the id, or null;
            // the own-territory root is not searched.
            if (m_uiTerritoryItemObj == null)
            {
                return null;
            }
            for (int i = 0; i < m_uiTerritoryItemObj.Length; i++)
            {
                if (m_uiTerritoryItemObj[i].m_nTerritoryId == id)
                {
                    return m_uiTerritoryItemObj[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 生成箭头
        /// </summary>
        /// <param name="startPos"></param>
        /// <param name="targetPos"></param>
        /// <param name="type"></param>
        /// <param name="parent"></param>
        public void ShowArrowhead(Vector3 startPos, Vector3 targetPos, ArrowheadType type, Transform parent)
        {
            // Created on first use, since the first arrow can come from either LoadItems or
            // SetArrowHeadState.
            if (m_ltArrowheadObj == null)
            {
                m_ltArrowheadObj = new List<UiUnionDragonVeinMapArrowheadPanel>();
            }

            GameObject arrowheadObj = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryMapView_ArrowModel.prefab", parent);
            if (arrowheadObj == null)
            {
                UiLogic.RemovePanel(arrowheadObj);
                return;
            }

            // The arrow gets the UI logic, is initialised, then receives its type and end points,
            // and is recorded for Release.
            UiUnionDragonVeinMapArrowheadPanel arrowPanel = arrowheadObj.GetComponent<UiUnionDragonVeinMapArrowheadPanel>();
            arrowPanel.UiLogic = UiLogic;
            arrowPanel.Init();
            arrowPanel.Setup(type, startPos, targetPos);
            m_ltArrowheadObj.Add(arrowPanel);
        }

        /// <summary>
        /// 领地点击回调
        /// </summary>
        /// <param name="territoyinfo"></param>
        /// <param name="bpress"></param>
        private void OnPressTerritoryItem(CUnionTerritoyInfo territoyinfo, bool bpress)
        {
            if (territoyinfo == null)
            {
                BLog.E("城信息错误");
                return;
            }
            // The pressed territory and those of its neighbours that have panels are gathered into
            // the shared scratch list.
            List<UiUnionDragonVeinTerritoryMapItemPanel> ltPanelRound = FindTerritoryRoundPanelById(territoyinfo.captureId, true);
            // While held, all of them show colour with 0.94 and their union names; on release
            // colour follows the RefreshColorArea rule (toggle on or own territory) with 0.64 and
            // names are hidden.
            if (bpress)
            {
                for (int i = 0; i < ltPanelRound.Count; i++)
                {
                    ltPanelRound[i].ShowTerritoryColor(true, 0.94f);
                    ltPanelRound[i].ShowUnionName(true);
                }
            }
            else
            {
                for (int i = 0; i < ltPanelRound.Count; i++)
                {
                    ltPanelRound[i].ShowTerritoryColor(m_uiLogic.ShowColorArea || ltPanelRound[i].m_aTerritoyInfo.IsOwnTerritory(), 0.64f);
                    ltPanelRound[i].ShowUnionName(false);
                }
            }
        }

        private UiUnionDragonVeinTerritoryMapItemPanel FindTerritoryPanelById(int id)
        {
            if (m_dictTerritoryPanel == null)
            {
                return null;
            }
            if (m_dictTerritoryPanel.ContainsKey(id))
            {
                return m_dictTerritoryPanel[id];
            }
            return null;
        }

        /// <summary>
        /// containSelf puts the territory's own panel first. The method returns null when the id
        /// has no panel or that panel lacks info or table data, and skips neighbour ids without
        /// panels.
        /// </summary>
        private List<UiUnionDragonVeinTerritoryMapItemPanel> FindTerritoryRoundPanelById(int Id, bool containSelf)
        {
            if (m_ltTerritoryRoundPanel == null)
            {
                m_ltTerritoryRoundPanel = new List<UiUnionDragonVeinTerritoryMapItemPanel>();
            }
            m_ltTerritoryRoundPanel.Clear();
            UiUnionDragonVeinTerritoryMapItemPanel curItem = null;
            if (m_dictTerritoryPanel.TryGetValue(Id, out curItem) && containSelf)
            {
                m_ltTerritoryRoundPanel.Add(curItem);
            }

            if (curItem == null || curItem.m_aTerritoyInfo == null || curItem.m_aTerritoyInfo.TerritoryData==null)
            {
                return null;
            }

            //邻邦
            int[] targetIds = curItem.m_aTerritoyInfo.TerritoryData.adjacent_manor;
            UiUnionDragonVeinTerritoryMapItemPanel targetItem = null;
            for (int i = 0; i < targetIds.Length; i++)
            {
                if (m_dictTerritoryPanel.TryGetValue(targetIds[i], out targetItem) && targetItem != null)
                {
                    m_ltTerritoryRoundPanel.Add(targetItem);
                }
            }

            return m_ltTerritoryRoundPanel;
        }

        /// <summary>
        /// 据点和进入战场势力范围更换
        /// </summary>
        /// <param name="info"></param>
        private void RefreshTerritorySignAndEnterState(COwnDragonVeinInfo info)
        {
            RefreshSignState(info);
            RefreshEnterCaptureState(info);
        }

        /// <summary>
        /// Refreshes the panel of the stored id, then, only if the id changed, the new one too, and
        /// stores it. Example: stored 12, event brings 15, so panels 12 and 15 refresh and 15 is
        /// stored; with 12 again only panel 12 refreshes.
        /// </summary>
        private void RefreshSignState(COwnDragonVeinInfo info)
        {
            if (m_dictTerritoryPanel.ContainsKey(m_nSignTerritoryId))
            {
                m_dictTerritoryPanel[m_nSignTerritoryId].RefreshSignUpState();
            }
            if (m_nSignTerritoryId != info.nSignCaptureId)
            {
                if (m_dictTerritoryPanel.ContainsKey(info.nSignCaptureId))
                {
                    m_dictTerritoryPanel[info.nSignCaptureId].RefreshSignUpState();
                }
                m_nSignTerritoryId = info.nSignCaptureId;
            }
        }

        /// <summary>
        /// The old panel gets fresh info from the module's map data before its stage update; a
        /// newly selected panel, when different, only has its stage updated before the id is
        /// stored.
        /// </summary>
        private void RefreshEnterCaptureState(COwnDragonVeinInfo info)
        {
            if (m_dictTerritoryPanel.ContainsKey(m_nEnterCaptureId))
            {
                m_dictTerritoryPanel[m_nEnterCaptureId].RefreshTerritoryInfo(m_uiLogic.MoudlePlay.LogicUnionDragonVein.DragonMapInfos.GetTerritoyInfo(m_nEnterCaptureId));
                m_dictTerritoryPanel[m_nEnterCaptureId].SetTerritoryStage();
            }
            if (m_nEnterCaptureId != info.nSelectEnterCaptureId)
            {
                if (m_dictTerritoryPanel.ContainsKey(info.nSelectEnterCaptureId))
                {
                    m_dictTerritoryPanel[info.nSelectEnterCaptureId].SetTerritoryStage();
                }
                m_nEnterCaptureId = info.nSelectEnterCaptureId;
            }
        }

        /// <summary>
        /// Applies a declaration change to the single panel with that capture id; ids without a
        /// panel are ignored.
        /// </summary>
        private void RefreshTerritoryDeclareState(CUnionTerritoyInfo info)
        {
            UiUnionDragonVeinTerritoryMapItemPanel item = FindTerritoryPanelById(info.captureId);
            if (item == null)
            {
                return;
            }
            item.RefreshTerritoryInfo(info);
            item.SetTerritoryStage();
            item.RefreshSignUpState();
        }

        /// <summary>
        /// Above 1.5 is ShowAllInfo, 1.5 and below ShowSelf. Example: a pinch from 1.4 to 1.6
        /// switches level and refreshes everything; 1.6 to 1.9 changes nothing here.
        /// </summary>
        private void RefreshMapScale(float scale)
        {
            if (scale > 1.5)
            {
                m_EMapScaleType = MapInfoState.ShowAllInfo;
            }
            else
            {
                m_EMapScaleType = MapInfoState.ShowSelf;
            }

            if (m_ePreviousScaleType != m_EMapScaleType)
            {
                RefreshAllTerritoryInfo(m_EMapScaleType);
                m_ePreviousScaleType = m_EMapScaleType;
            }
        }

        /// <summary>
        /// Arrows are updated before the panels, and every non-null panel gets the same level.
        /// </summary>
        public void RefreshAllTerritoryInfo(MapInfoState scaleType)
        {
            SetArrowHeadState(scaleType);

            if (m_dictTerritoryPanel.Count > 0)
            {
                using (var item = m_dictTerritoryPanel.GetEnumerator())
                {
                    while (item.MoveNext())
                    {
                        if (item.Current.Value!=null)
                        {
                            item.Current.Value.RefreshTerrtoryState(scaleType);
                        }       
                    }
                }
            }
        }

        /// <summary>
        /// Called by the logic's building event; it reapplies the current level rather than
        /// changing it.
        /// </summary>
        public void RefreshBuilding()
        {
            RefreshAllTerritoryInfo(m_EMapScaleType);
        }

        /// <summary>
        /// Colour shows on every panel when the toggle is on, and on own-territory panels either
        /// way.
        /// </summary>
        public void RefreshColorArea()
        {
            if (m_dictTerritoryPanel.Count > 0)
            {
                using (var item = m_dictTerritoryPanel.GetEnumerator())
                {
                    while (item.MoveNext())
                    {
                        if (item.Current.Value!=null)
                            item.Current.Value.ShowTerritoryColor(m_uiLogic.ShowColorArea ||item.Current.Value.m_aTerritoyInfo.IsOwnTerritory(),0.64f);
                    }
                }
            }
        }

        /// <summary>
        /// Only the logic's flag is set here; this class redraws in RefreshBuilding or
        /// RefreshColorArea when the logic raises those events.
        /// </summary>
        private void OnClickSelectShowBuilding(GameObject go)
        {
             m_uiLogic.ShowBuildingState = m_uiShowBuilding.value;
        }

        private void OnClickSelectShowColorArea(GameObject go)
        {
            m_uiLogic.ShowColorArea = m_uiShowColorArea.value;
        }

        /// <summary>
        /// Below the required union level a notice shows the configured level and the logic is not
        /// asked to open anything.
        /// </summary>
        public void OnClickMyTerritory(GameObject go)
        {
            if (!m_uiLogic.MoudlePlay.LogicUnionDragonVein.AttendUnionLevelCondition())
            {
                m_uiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162523, DragonVeinWarConfigData.GetData().attend_guild_level), 0, true, false);
                return;
            }

            m_uiLogic.OnClickMyTerritory();

        }

        public void OnClickBattlefieldReport(GameObject go)
        {
            m_uiLogic.OnClickBattlefieldReport();
        }

        public void OnClickHistoricalEvents(GameObject go)
        {
            m_uiLogic.OnClickHistoricalEvents();
        }

        public void OnClickDonate(GameObject go)
        {
            m_uiLogic.OnClickDonate();
        }

        void OnClickADBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.LogicUnionDragonVein.UiDragonVeinFightingLogic.Open();
        }

        void OnClickCloseBtn(GameObject go)
        {
            m_uiLogic.Close();
        }

        /// <summary>
        /// Finds the camera for this object's layer once, and resets the pivot to unit scale and
        /// active.
        /// </summary>
        private void InitMapZoom()
        {
            if (uiCamera == null)
            {
                uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
            }

            if (ScaleRoot != null)
            {
                ScaleRoot.transform.localScale = Vector3.one;
                CTools.SetActive(ScaleRoot, true);
            }
        }

        /// <summary>
        /// Handles the two-finger pinch each frame; during a pinch the scroll view is switched off
        /// so the drag does not also scroll.
        /// </summary>
        void Update()
        {
            if (Input.touchCount > 1)
            {
                // Set to 2 even with three or more fingers, so lifting fingers resets the zoom
                // only once all are gone.
                LastFingerCount = 2;
                // The check runs only while the flag is set; once this logic is not reported as on
                // top, the flag stays false and pinches are ignored until RessetMapZoom runs.
                if (m_bIsShowTop && !UILogicManager.Instance.UiLogicIsShowTop(m_uiLogic))
                {
                    m_bIsShowTop = false;
                }
                if (!m_bIsShowTop)
                {
                    return;
                }
                // A pinch starts when the second finger goes down: the start distance is recorded
                // and the drag collider and scroll view are disabled.
                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    isTwoTouch = true;
                    firstTouch = Input.touches[0].position;
                    secondTouch = Input.touches[1].position;
                    lastDistance = Vector2.Distance(firstTouch, secondTouch);
                    DragScrollView.GetComponent<BoxCollider>().enabled = false;
                    ScrollView.enabled = false;
                }
                if (isTwoTouch)
                {
                    firstTouch = Input.touches[0].position;
                    secondTouch = Input.touches[1].position;
                    // Once per pinch the pivot moves to the finger midpoint: screen coordinates
                    // are divided by the screen size, clamped to 0..1 and turned into a world
                    // point by the UI camera; setting Transform.parent keeps the map's world
                    // position, so the map does not jump.
                    if (!m_bHaveContrePoint)
                    {
                        fingerCentrePoint = (firstTouch + secondTouch) / 2;//双击的中心点
                        fingerCentrePoint.x = Mathf.Clamp01(fingerCentrePoint.x / Screen.width);
                        fingerCentrePoint.y = Mathf.Clamp01(fingerCentrePoint.y / Screen.height);
                        ScaleRoot.transform.position = uiCamera.ViewportToWorldPoint(fingerCentrePoint);
                        MapObj.transform.parent = ScaleRoot.transform;
                        m_bHaveContrePoint = true;
                    }

                    twoTouchDistance = Vector2.Distance(firstTouch, secondTouch);
                    // The change is this frame's distance change divided by 300, clamped to ±0.13.
                    // Example: fingers 60 px further apart give 0.2, clamped to 0.13; 30 px closer
                    // give -0.1.
                    float changeScale = (twoTouchDistance - lastDistance) / 300;
                    changeScale = Mathf.Clamp(changeScale, -0.13f , 0.13f);
                    // On each shrinking frame above scale 1, the pivot moves to the point from
                    // CalcScaleRootPos, with MapObj detached while ScaleRoot moves so the map
                    // stays in place.
                    if (twoTouchDistance - lastDistance < 0 && ScaleRoot.transform.localScale != Vector3.one)
                    {
                        MapObj.transform.parent = MapRoot.transform;
                        ScaleRoot.transform.position = CalcScaleRootPos();
                        MapObj.transform.parent = ScaleRoot.transform;
                        m_bHaveContrePoint = true;
                    }
                    Zoom(changeScale);

                    // Storing this distance makes each change relative to the previous frame, not
                    // to the pinch start.
                    lastDistance = twoTouchDistance;
                }
            }

            // Fingers were lifted: remember the new count, and when none remain end the pinch and
            // restore scrolling.
            if (LastFingerCount > Input.touchCount)
            {
                LastFingerCount = Input.touchCount;
                if (LastFingerCount == 0)
                {
                    RessetMapZoom();
                }
            }
        }

        /*求出画布与屏幕边缘四个点的位置*/
        private Vector3 CalcScaleRootPos()
        {
            // Corners are converted to screen space, where y grows upward: isLeft means the map's
            // left edge is at or right of the screen's left edge, isTop that its top edge is at or
            // below the screen top, and isRight and isBottom likewise for the bottom-right corner.
            isLeft = false;
            isTop = false;
            isRight = false;
            isBottom = false;
            Vector3 screenLeftTop = uiCamera.WorldToScreenPoint(m_objTopLeft.transform.position);
            if (screenLeftTop.x >= 0)
            {
                isLeft = true;
            }
            if (screenLeftTop.y <= Screen.height)
            {
                isTop = true;
            }
            Vector3 screenRightBottom = uiCamera.WorldToScreenPoint(m_objBottomRight.transform.position);
            if (screenRightBottom.x <= Screen.width)
            {
                isRight = true;
            }
            if (screenRightBottom.y >= 0)
            {
                isBottom = true;
            }
            // The pivot becomes the corner shared by two flagged edges, tried in the order
            // top-left, top-right, bottom-right, bottom-left; with one edge it sits on that edge's
            // line at the current pivot's other coordinate; with none it stays put. Example: only
            // isLeft gives the top-left corner's x with the pivot's current y.
            Vector3 temp = ScaleRoot.transform.position;
            if (isLeft && isTop)
            {
                temp = m_objTopLeft.transform.position;
            }
            else if (isTop && isRight)
            {
                temp = m_objTopRight.transform.position;
            }
            else if (isRight && isBottom)
            {
                temp = m_objBottomRight.transform.position;
            }
            else if (isLeft && isBottom)
            {
                temp = m_objBottomLeft.transform.position;
            }
            else if (isLeft)
            {
                //左轴
                temp = new Vector3(m_objTopLeft.transform.position.x, ScaleRoot.transform.position.y);
            }
            else if (isTop)
            {
                //上边
                temp = new Vector3(ScaleRoot.transform.position.x, m_objTopLeft.transform.position.y);
            }
            else if (isRight)
            {
                //右边
                temp = new Vector3(m_objBottomRight.transform.position.x, ScaleRoot.transform.position.y);
            }
            else if (isBottom)
            {
                //下边
                temp = new Vector3(ScaleRoot.transform.position.x, m_objBottomRight.transform.position.y);
            }
            return temp;
        }

        /// <summary>
        /// 拉近/缩小
        /// </summary>
        void Zoom( float changeScaleDistance)
        {
            // The pivot's x and y grow by the change and are clamped to 1..3 with z fixed at 1,
            // and x then sets the level. Example: 2.95 + 0.13 = 3.08 is clamped to 3.
            Vector3 vec = new Vector3(ScaleRoot.transform.localScale.x, ScaleRoot.transform.localScale.y, 1);
            Vector3 changeScale = new Vector3(changeScaleDistance, changeScaleDistance, 0);
            ScaleRoot.transform.localScale = vec + changeScale;
            ScaleRoot.transform.localScale = new Vector3(Mathf.Clamp(ScaleRoot.transform.localScale.x, 1, 3), Mathf.Clamp(ScaleRoot.transform.localScale.y, 1, 3), 1);
            RefreshMapScale(ScaleRoot.transform.localScale.x);
        }

        /// <summary>
        /// 重置地图大小
        /// </summary>
        private void RessetMapZoom()
        {
            // Resets only the pinch state and parenting, leaving ScaleRoot's scale as it is;
            // nothing happens when MapObj is missing.
            if (MapObj != null)
            {
                if (MapRoot != null)
                {
                    MapObj.transform.parent = MapRoot.transform;
                }
                if (DragScrollView != null)
                {
                    // The scroll view binding and the collider disabled at pinch start are
                    // restored, and the on-top latch is set again for the next pinch.
                    DragScrollView.scrollView = ScrollView;
                    DragScrollView.GetComponent<BoxCollider>().enabled = true;
                }
                isTwoTouch = false;
                firstTouch = Vector3.zero;
                secondTouch = Vector3.zero;
                m_bHaveContrePoint = false;
                ScrollView.enabled = true;
                m_bIsShowTop = true;
            }
        }
    }
}
