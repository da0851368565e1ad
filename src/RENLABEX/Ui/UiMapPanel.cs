/*
 * Shows one world's map in an NGUI scroll view and keeps pooled icon panels on it for self,
 * sprites, NPCs, organs, team mates, nav targets and effects. Setup(nWorldId) calls ReleaseMap,
 * then builds fixed icons from world data (id above 0) or from the world overview config (id 0),
 * loads the texture and starts the live feed: the radar follows sprite add and remove events, and
 * the other map types poll the server every 3 seconds and rebuild icons in HandleWorldSpriteInfo.
 * Each icon is spawned from a pool found by its prefab path and must go back there. Zoom scales
 * the host and icons take the inverse scale. MoudlePlay and MapType must be set before Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Map;

using message;
using RENLABEX.Engine;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 地图
    /// </summary>
    public class UiMapPanel : NGUIPanelBase
    {
        /// <summary>
        /// 地图
        /// </summary>
        public enum E_MapType
        {
            /// <summary>
            /// BigMap reads index 2 of a hide config in GetIsHideByHideConfig. On this type the
            /// self icon is kept apart as m_aComponetSelf rather than being made the focus icon.
            /// </summary>
            BigMap,
            /// <summary>
            /// Rader is the only type that skips the empty-space click handler, follows live sprite
            /// events instead of server polling, and recentres the view on the player on every
            /// position update.
            /// </summary>
            Rader,
            /// <summary>
            /// External makes self the focus icon but keeps it out of the sprite list. When self
            /// moves, the view is only pushed back near the panel edges rather than recentred.
            /// </summary>
            External,
        }

        /// <summary>
        /// Values arrive as playState on each dragonPlayers entry of the sprite info reply.
        /// HandleWorldSpriteInfo maps each value to a SourceData id, and None and
        /// Enemy_Leader_Other_1 to 4 all share one icon id.
        /// </summary>
        public enum E_PlayerState //和服务器定义一致
        {
            None = 0,    //不显示状态

            Leader = 1,         //组队领队
            Leader_Other_1 = 2, //组队领队队友1
            Leader_Other_2 = 3, //组队领队队友2
            Leader_Other_3 = 4, //组队领队队友3
            Leader_Other_4 = 5, //组队领队队友4

            Enemy_Leader = 6,   //组队情况下的敌方领队
            Enemy_Leader_Other_1 = 7, //组队领队队友1
            Enemy_Leader_Other_2 = 8, //组队领队队友2
            Enemy_Leader_Other_3 = 9, 
            Enemy_Leader_Other_4 = 10,
        }

        /// <summary>
        /// Raised with the target world id taken from Paras[0] when a link icon or a world overview
        /// entry is clicked, so the owner can call Setup with that id.
        /// </summary>
        public delegate void DelegateChangeMap(int nWorldId);

        public DelegateChangeMap EventChangeMap;

        /// <summary>
        /// Raised with the current map world id and a scene position, both from empty-space clicks
        /// on non-radar maps and from organ icon clicks.
        /// </summary>
        public delegate void DelegatePosClick(int nWorldId, Vector2 v2ScenePos);
        public DelegatePosClick EventPosClick;

        /// <summary>
        /// Raised for every icon click after the link, world-entry and organ handling in
        /// OnComponetClick, with the clicked icon's config.
        /// </summary>
        public delegate void DelegateComponetClick(MapComponetConfig aComponet);
        public DelegateComponetClick EventComponetClick;


        /// <summary>
        /// A new helper is built in each Setup. Until the first Setup it is null, and both
        /// coordinate conversions then return Vector2.zero, which places every icon at the map
        /// origin.
        /// </summary>
        private MapHelper m_aMapHelper;

        //大部分地图上显示的东西 地下城没有
        public class CMapNPCHelper
        {
            public int nNPCId = 0;
            public Vector2 v2Pos = UnityEngine.Vector2.zero;    //npc位置
        }

        // 地图类型
        E_MapType _fouceType;
        /// <summary>
        /// Only read, never changed, by this class. Init reads it to decide whether to register the
        /// empty-space click, so it has to be set before Init.
        /// </summary>
        public E_MapType MapType
        {
            get { return _fouceType; }
            set
            {
                _fouceType = value;
            }
        }

        //核心玩法可以允许地图不同显示
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Init dereferences LogicDungeon, World and FightLogic through this without null checks,
        /// so it must be assigned before Init runs.
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
            set { m_aMoudlePlay = value; }
        }

        /// <summary>
        /// These five flags have setters only. Three of them gate whole sections of
        /// HandleWorldSpriteInfo (task NPCs, monsters, allied and enemy camp players) and one is
        /// passed to organ icons, so changing them affects only the next poll reply.
        /// </summary>
        bool m_bIsShowTask;    //特殊逻辑 是否显示任务icon (只用了下面 推场景下的任务npc 未在世界元信息传送)
        bool m_bIsShowMonster; //特殊逻辑 是否显示怪物icon (只用了下面 推场景下的怪物 未在世界元信息传送)
        bool m_bIsShowSameCampPlayer; //特殊逻辑 异界之门 英雄之城(有组队 显示队友) 在地图上显示同一阵营的玩家
        bool m_bIsShowEnemyCampPlayer;//特殊逻辑 异界之门           在地图上显示不同一阵营的玩家
        bool m_bIsShowOrganName;      //特殊逻辑 副本传送点是否显示名字

        /// <summary>
        /// Release clears the two camp flags but leaves the task, monster and organ-name flags as
        /// they were. SetSameCampAndEnemyInMapDisplay recomputes the camp flags from the current
        /// world.
        /// </summary>
        public bool IsShowTask { set { m_bIsShowTask = value; } }
        public bool IsShowMonster { set { m_bIsShowMonster = value; } }
        public bool IsShowSameCampPlayer { set { m_bIsShowSameCampPlayer = value; } }
        public bool IsShowEnemyCampPlayer { set { m_bIsShowEnemyCampPlayer = value; } }
        public bool IsShowOrganName { set { m_bIsShowOrganName = value; } }

        /// <summary>
        /// The scroll view's local position is the pan offset. SetOffsetAndPos and
        /// SetDisOffsetAndPos keep its clip offset equal to the negated position.
        /// </summary>
        public UIScrollView m_uiScrollView;
        public UIScrollBar m_uiScrollBarHori;
        public UIScrollBar m_uiScrollBarVert;

        /// <summary>
        /// The host's x scale is the current zoom level, and Zoom, SetupAllComponetScale and
        /// SetScale all read it. Its z rotation is cached in Init for counter-rotating icons.
        /// </summary>
        public GameObject m_objHost;// Texture
        public GameObject m_objDrag; //触发Drag的collider

        /// <summary>
        /// The widget's width and height, multiplied by the host scale, bound scrolling in
        /// GetBouncedPos. If unset, Zoom fetches it from the host object.
        /// </summary>
        public UIWidget m_widgetHost;
        public UITexture m_uiTextureMap;
        /// <summary>
        /// This is the parent of every icon panel and map effect. Its local space is the "mapped"
        /// space that MapHelper converts to and from, and the focus routines transform out of it.
        /// </summary>
        public Transform m_trsComponets;

        /// <summary>
        /// This is the host's z rotation when Init ran. SetDefaultRotaion applies its negative to
        /// an icon, and SetRotation subtracts it from a given angle.
        /// </summary>
        float m_fRotation = 0;

        public bool m_IsDungeon;
        
        /// <summary>
        /// The scale that scene maps open at in Setup, and also the lower bound ZoomIn clamps to.
        /// </summary>
        private float m_nInitScale = 0.6f;
        // 缩放比例
        public float InitScale
        {
            get { return m_nInitScale; }
            set { m_nInitScale = value; }
        }

        /// <summary>
        /// Each subscription below is removed before it is added, so calling Init again does not
        /// attach a handler twice.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (null != m_objHost)
            {
                // Read once here, so rotating the host after Init is not reflected in icon
                // rotation.
                m_fRotation = m_objHost.transform.localEulerAngles.z;
            }
            // The radar takes no clicks on empty map space; the other types turn a click into a
            // scene position.
            if (MapType != E_MapType.Rader)
            {
                ToolsForUI.AddClickEvent(m_objDrag, OnClickEmpty);
            }

            //副本传送机关刷新地图图标
            MoudlePlay.LogicDungeon.EventAddMapOrganIcon -= DungeonMapAddOrganIcon;
            MoudlePlay.LogicDungeon.EventAddMapOrganIcon += DungeonMapAddOrganIcon;

            #region update_target
            // SelfController may not exist yet when the panel opens. OnSelfEnterScene repeats
            // these subscriptions once the player enters a scene.
            if (null != MoudlePlay.World.SelfController)
            {
                MoudlePlay.World.SelfController.EventUpdateNavTargetAim -= UpdateNavTarget;
                MoudlePlay.World.SelfController.EventRemoverNavTargetAim -= RemoveNavTarget;
                MoudlePlay.World.SelfController.EventUpdateNavTargetAim += UpdateNavTarget;
                MoudlePlay.World.SelfController.EventRemoverNavTargetAim += RemoveNavTarget;
            }
            MoudlePlay.World.EventSelfEnterScene -= this.OnSelfEnterScene;
            MoudlePlay.World.EventSelfEnterScene += this.OnSelfEnterScene;
            #endregion update_target
        
            #region 游侠刷新精灵头上的死亡和复活状态

            // Death and revival switch the state icon of a matching roam sprite panel in the
            // sprite list.
            MoudlePlay.FightLogic.EventSpriteDead -= SpriteDeadEvent;
            MoudlePlay.FightLogic.EventSpriteDead += SpriteDeadEvent;

            MoudlePlay.FightLogic.EventSpriteRelive -= SpriteReliveEvent;
            MoudlePlay.FightLogic.EventSpriteRelive += SpriteReliveEvent;

            #endregion
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        
        // 点击空白处
        private void OnClickEmpty(GameObject go)
        {
            // UICamera.currentCamera is the NGUI camera that delivered this click, so the mouse
            // position is unprojected through the same camera that renders the map.
            Vector3 v3Pos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
            // The click is converted into the map child's local space, the same space the icons
            // are placed in, before it is turned into scene coordinates.
            v3Pos = m_objHost.transform.GetChild(0).transform.worldToLocalMatrix.MultiplyPoint(v3Pos);
            // World id 0 (world overview) and -1 (no map) are skipped, so empty clicks produce a
            // scene position only on a scene map.
            if (m_nCurMapWorldId > 0)
            {
                if (EventPosClick != null)
                {
                    EventPosClick(m_nCurMapWorldId, ConvertMappedToScene(v3Pos));
                }
            }
        }

        /// <summary>
        /// Stops every TimeCallBack timer started with this panel as owner, which ends both the
        /// sprite info poll and the team member poll. Message handlers stay registered, so a reply
        /// already on its way is still handled.
        /// </summary>
        public void StopComponetRefresh()
        {
            TimeCallBack.StopAllSelf(this);
        }

        /// <summary>
        /// Timers are stopped before ReleaseMap so no poll request is sent while the map is being
        /// torn down, and base.Release runs last, after every subscription on game objects is gone.
        /// </summary>
        public override void Release()
        {
            IsShowSameCampPlayer = false;
            IsShowEnemyCampPlayer = false;

            // Clears the click handler on the drag object.
            ToolsForUI.AddClickEvent(m_objDrag, null);

            TimeCallBack.StopAllSelf(this);

            //副本传送机关刷新地图图标
            MoudlePlay.LogicDungeon.EventAddMapOrganIcon -= DungeonMapAddOrganIcon;

            MoudlePlay.World.EventSelfEnterScene -= this.OnSelfEnterScene;

            #region update_target
            if (null != MoudlePlay.World.SelfController)
            {
                MoudlePlay.World.SelfController.EventUpdateNavTargetAim -= UpdateNavTarget;
                MoudlePlay.World.SelfController.EventRemoverNavTargetAim -= RemoveNavTarget;
            }
            // This subscription is only made in OnSelfEnterScene, so it is removed here together
            // with the SelfController ones.
            if (null != MoudlePlay.UISmallMap) 
            {
                MoudlePlay.UISmallMap.EventUpdateNavTarget -= UpdateNavTarget;
            }
            #endregion update_target

            #region 游侠刷新精灵头上的死亡和复活状态  
            if (null != MoudlePlay.FightLogic)
            {
                MoudlePlay.FightLogic.EventSpriteRelive -= SpriteReliveEvent;
                MoudlePlay.FightLogic.EventSpriteDead -= SpriteDeadEvent;
            }
            #endregion

            ReleaseMap();
            base.Release();
        }
        #region 游侠刷新精灵头上的死亡和复活状态

        /// <summary>
        /// Scans the sprite list for the first roam sprite panel with the same sprite id and marks
        /// it dead. Other panel types in the list are passed over, and a sprite with no icon is
        /// ignored.
        /// </summary>
        private void SpriteDeadEvent(CRoamSprite asprite)
        {
            for (int i = 0; i < m_ltSpriteComponets.Count; i++)
            {
                if (m_ltSpriteComponets[i] is UiMapComponetRoamSpritePanel)
                {
                    UiMapComponetRoamSpritePanel panel = (m_ltSpriteComponets[i] as UiMapComponetRoamSpritePanel);
                    if (panel.m_aRoamSprite.SpriteId == asprite.SpriteId)
                    {
                        panel.SetupIconState(true);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of SpriteDeadEvent: the first matching roam sprite panel is switched back to its
        /// alive state.
        /// </summary>
        private void SpriteReliveEvent(CRoamSprite asprite)
        {
            for (int i = 0; i < m_ltSpriteComponets.Count; i++)
            {
                if (m_ltSpriteComponets[i] is UiMapComponetRoamSpritePanel)
                {
                    UiMapComponetRoamSpritePanel panel = (m_ltSpriteComponets[i] as UiMapComponetRoamSpritePanel);
                    if (panel.m_aRoamSprite.SpriteId == asprite.SpriteId)
                    {
                        panel.SetupIconState(false);
                        break;
                    }
                }
            }
        }
        #endregion
        #region 移除各种组件icon缓存
        //过路点
        private List<UiMapComponetPanel> m_ltNavTargetComponets = new List<UiMapComponetPanel>();
        /// <summary>
        /// Each nav target icon is released and then despawned into the pool named by its StrPath.
        /// The cached first target is reset afterwards so RemoveNavTarget recomputes it for the
        /// next set of icons.
        /// </summary>
        private void ClearNavTargetComponets()
        {
            if (m_ltNavTargetComponets.Count == 0)
            {
                return;
            }

            MemoryPool<UiMapComponetPanel> aPool = null;
            for (int i = 0; i < m_ltNavTargetComponets.Count; ++i)
            {
                if (m_ltNavTargetComponets[i] != null)
                {
                    m_ltNavTargetComponets[i].Release();
                    aPool = GetCurrentPools(m_ltNavTargetComponets[i].StrPath);
                    if (aPool != null)
                    {
                        aPool.Despawn(m_ltNavTargetComponets[i]);
                    }
                }
            }
            m_ltNavTargetComponets.Clear();
            m_v3FirstNavTarget = UnityEngine.Vector3.zero;
        }
        //基础组件
        private List<UiMapComponetPanel> m_ltBaseComponets = new List<UiMapComponetPanel>();
        /// <summary>
        /// Releases and despawns the fixed icons built from world data or the world overview
        /// config. An empty list does nothing.
        /// </summary>
        private void ClearBaseComponets()
        {
            if (m_ltBaseComponets == null)
            {
                return;
            }
            MemoryPool<UiMapComponetPanel> aPool = null;
            for (int i = 0; i < m_ltBaseComponets.Count; ++i)
            {
                if (m_ltBaseComponets[i] != null)
                {
                    m_ltBaseComponets[i].Release();
                    aPool = GetCurrentPools(m_ltBaseComponets[i].StrPath);
                    if (aPool != null)
                    {
                        aPool.Despawn(m_ltBaseComponets[i]);
                    }
                }
            }
            m_ltBaseComponets.Clear();
        }
        //精灵
        private List<UiMapComponetPanel> m_ltSpriteComponets = new List<UiMapComponetPanel>();
        /// <summary>
        /// Called at the top of every sprite info reply, so sprite icons only live until the next
        /// poll, about 3 seconds. Radar icons added through OnAddSprite also sit in this list.
        /// </summary>
        private void ClearSpriteComponets()
        {
            if (m_ltSpriteComponets == null)
            {
                return;
            }
            MemoryPool<UiMapComponetPanel> aPool = null;
            for (int i = 0; i < m_ltSpriteComponets.Count; ++i)
            {
                if (m_ltSpriteComponets[i] != null)
                {
                    m_ltSpriteComponets[i].Release();
                    aPool = GetCurrentPools(m_ltSpriteComponets[i].StrPath);
                    if (aPool != null)
                    {
                        aPool.Despawn(m_ltSpriteComponets[i]);
                    }
                }
            }
            m_ltSpriteComponets.Clear();
        }
        //传送门
        private List<UiMapComponetPanel> m_ltOrganComponets = new List<UiMapComponetPanel>();
        /// <summary>
        /// Holds dungeon organ icons made by SetUpMapOrgan and DungeonMapAddOrganIcon. They are
        /// built through SetupComponetIcon and cleared only when the map is released.
        /// </summary>
        private void ClearOrganComponets()
        {
            if (m_ltOrganComponets == null)
            {
                return;
            }
            MemoryPool<UiMapComponetPanel> aPool = null;
            for (int i = 0; i < m_ltOrganComponets.Count; ++i)
            {
                if (m_ltOrganComponets[i] != null)
                {
                    m_ltOrganComponets[i].Release();
                    aPool = GetCurrentPools(m_ltOrganComponets[i].StrPath);
                    if (aPool != null)
                    {
                        aPool.Despawn(m_ltOrganComponets[i]);
                    }
                }
            }
            m_ltOrganComponets.Clear();
        }
        #endregion
        /// <summary>
        /// Undoes everything a Setup built. Each step checks or clears its own state, so it also
        /// runs when no map was shown, and Setup calls it first.
        /// </summary>
        public void ReleaseMap()
        {
            // The texture was loaded with NeverRelease persistence, so it is released explicitly
            // by the stored path.
            if (!string.IsNullOrEmpty(m_strMapPath))
            {
                ResourceManager.Instance.ReleaseResource(m_strMapPath);
                m_strMapPath = null;
            }
            // The focus icon points into the sprite list or is the external self icon, so the
            // reference is dropped before those panels are recycled.
            m_aFoucusComponet = null;

            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
            {
                m_aMoudlePlay.World.EventOnAddSprite -= OnAddSprite;
                m_aMoudlePlay.World.EventOnRemoveSprite -= OnRemoveSprite;
            }

            // The big-map self icon is in none of the icon lists, so it is released and removed as
            // a panel here rather than despawned by a list clear.
            if (null != m_aComponetSelf)
            {
                m_aComponetSelf.Release();
                base.UiLogic.RemovePanel(m_aComponetSelf.gameObject);
                m_aComponetSelf = null;
            }

            // The lists are cleared before ReleasePools because each clear finds its pool through
            // GetCurrentPools. With the pools already released, that lookup would build new empty
            // pools and despawn into them.
            ClearNavTargetComponets();
            ClearBaseComponets();
            ClearSpriteComponets();
            ClearOrganComponets();

            ReleasePools();

            // The team count dictionary is normally emptied after each reply. Clearing it here
            // covers a reply interrupted by teardown.
            m_ltNPCs.Clear();
            m_dicTeamMember.Clear();
            if (null != m_objHost)
            {
                // The host scale goes back to 1, so the Zoom call in the next Setup always finds a
                // scale different from the initial one unless that one is exactly 1.
                m_objHost.transform.localScale = new Vector3(1, 1, 1);
            }

            // Both reply handlers are unregistered, whether or not this map type registered them.
            ATPackage.Instance.UnregistResponseCallBack<SWorldSpriteInfoMsg319>(
                (int)ProtocolId.Server.SWorldSpriteInfoMsg319,
                HandleWorldSpriteInfo);

            ATPackage.Instance.UnregistResponseCallBack<STeamMembersPosMsg315>(
                (int)ProtocolId.Server.STeamMembersPosMsg315,
                HandleTeamMemberInfo);

            // The handlers are removed only when the event already has subscribers. Each Setup
            // that polls adds them once through StartRefreshMapInfo.
            if (MoudlePlay.LogicUnionWar.EventRefreshMapEffect != null) 
            {
                MoudlePlay.LogicUnionWar.EventRefreshMapEffect -= this.RefreshShowSpriteEffect;
            }
            if (MoudlePlay.LogicUnionWar.EventRemoveRefreshMapEffect != null) 
            {
                MoudlePlay.LogicUnionWar.EventRemoveRefreshMapEffect -= this.RemoveMapEffect;
            }
            // Removes every phoenix and barrier effect object that was placed on the map.
            ClearAllMapEffect();


            // -1 marks "no map". OnClickEmpty then ignores clicks, and a late sprite info reply
            // fails the world check.
            m_nCurMapWorldId = -1;  
        }

        /// <summary>
        /// Above 0 is a scene map, 0 is the world overview, and -1 is no map (initial value and
        /// after ReleaseMap).
        /// </summary>
        private int m_nCurMapWorldId = -1;
        /// <summary>
        /// Rebuilds every polled icon from scratch. The sprite list is cleared before the world
        /// check, so a reply for another world still empties the icons.
        /// </summary>
        private void HandleWorldSpriteInfo(SWorldSpriteInfoMsg319 msg)
        {
            ClearSpriteComponets();

            // 这个消息本身是防重的
            if(msg.worldId != m_nCurMapWorldId){
                return ;
            }

            // Each team member gets the same common icon, taken from one fixed SourceData row. If
            // that row is missing the path stays empty.
            if (msg.members != null && msg.members.Count > 0)
            {
                for (int n = 0; n < msg.members.Count; n++)
                {
                    // Server positions are 2D: the reply's x and y become the scene position, and
                    // SetupComponet places them through ConvertSceneToMapped.
                    Vector2 v2Pos = new Vector2(msg.members[n].pos.x,msg.members[n].pos.y);

                    SourceData aData = null;
                    AData<SourceData>.Dict.TryGetValue(91201276, out aData);
                    string strPath = string.Empty;
                    if (null != aData)
                    {
                        strPath = aData.SourcePath;
                    }

                    // ET_TaskDoorIcon spawns the common prefab panel and only receives the icon
                    // path, with no sprite data.
                    MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_TaskDoorIcon, v2Pos, E_MapComponetPositionType.ET_World, strPath);

                    UiMapComponetPanel aPanel = SetupComponet(aConfig);
                    if (aPanel != null)
                    {
                        m_ltSpriteComponets.Add(aPanel);
                    }
                }
            }
            //战盟入侵显示同一阵营的成员图标
            if (m_bIsShowSameCampPlayer && msg.unionPlayers != null && msg.unionPlayers.Count > 0)
            {
                for (int n = 0; n < msg.unionPlayers.Count; n++)
                {
                    UnionPlayerPosInfoMsg info = msg.unionPlayers[n];
                    // The player's own position is skipped because self has its own icon, placed
                    // in Setup or OnAddSprite.
                    if (info.spriteId == m_aMoudlePlay.World.Self.SpriteId) 
                    {
                        continue;
                    }
                    bool isTeam = false;
                    // Team members already got a team icon in the loop above, so they are skipped
                    // here to avoid a second icon at the same spot.
                    for (int j = 0; j < msg.members.Count; j++) //游侠，同一阵营已经组队的显示组队的头像
			        {
			            if (msg.members[j].spriteId == info.spriteId) 
			            {
			                isTeam = true;
			            }
			        }

                    if (isTeam)
                    {
                        continue;
                    }
                    Vector2 v2Pos = new Vector2(info.pos.x, info.pos.y);
                    SourceData aData = null;
                    bool isWarBattle = false;
                    UiMapComponetPanel aPanel;
                    // A team leader (playState 1) gets the leader icon even on a world with marks,
                    // since the mark branch is reached only in the else.
                    if (info.playState == 1)//队长显示不同颜色
                    {
                        AData<SourceData>.Dict.TryGetValue(91203713, out aData);
                    }
                    else
                    {
                        // world_type 12 is the same world check that IsUnionWarWorld uses. A
                        // non-zero markIndex picks a per-squad icon, and a markIndex outside the
                        // listed cases leaves aData null and the icon path empty.
                        if (m_aMoudlePlay.World.DatWorldTemplate.world_type == 12 && info.markIndex != 0)//伏龙台 战盟战配置标记
                        {
                            switch ((E_UnionWarPlayerFlag)info.markIndex)
                            {
                                case E_UnionWarPlayerFlag.E_TeamType_1:
                                    AData<SourceData>.Dict.TryGetValue(91203731, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_2:
                                    AData<SourceData>.Dict.TryGetValue(91203730, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_3:
                                    AData<SourceData>.Dict.TryGetValue(91203729, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_4:
                                    AData<SourceData>.Dict.TryGetValue(91203728, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_5:
                                    AData<SourceData>.Dict.TryGetValue(91203732, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_6:
                                    AData<SourceData>.Dict.TryGetValue(91203733, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_7:
                                    AData<SourceData>.Dict.TryGetValue(91203734, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_8:
                                    AData<SourceData>.Dict.TryGetValue(91203735, out aData);
                                    break;
                                case E_UnionWarPlayerFlag.E_TeamType_101:
                                    AData<SourceData>.Dict.TryGetValue(91203778, out aData);
                                    break;
                                //战盟战
                                case E_UnionWarPlayerFlag.E_TeamType_100:
                                    AData<SourceData>.Dict.TryGetValue(91201108, out aData);
                                    break;
                            }
                            // Flagged players use the mark panel prefab instead of the common
                            // icon.
                            isWarBattle = true;

                        }
                        //战盟战
                        if (!isWarBattle)
                        {
                            AData<SourceData>.Dict.TryGetValue(91201908, out aData);
                        }
                    }
                    // A row that is not found leaves an empty path, and the icon is still created.
                    string strPath = string.Empty;
                    if (null != aData)
                    {
                        strPath = aData.SourcePath;
                    }
                    // Marked players on world type 12 use ET_BCUnionWarRoamSprite, which spawns
                    // the mark panel prefab. Everyone else uses ET_TaskDoorIcon on the common
                    // prefab.
                    if (isWarBattle)
                    {
                        MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_BCUnionWarRoamSprite, v2Pos, E_MapComponetPositionType.ET_World, strPath);
                        aPanel = SetupComponet(aConfig);
                    }
                    else
                    {
                        MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_TaskDoorIcon, v2Pos, E_MapComponetPositionType.ET_World, strPath);
                        aPanel = SetupComponet(aConfig);
                    }
                    if (aPanel != null)
                    {
                        m_ltSpriteComponets.Add(aPanel);
                    }
                }
            }
            //处于战盟战中的阵营的玩家只显示一种图标 ///////战盟战
            if (m_bIsShowEnemyCampPlayer && msg.enemyUnionPlayers != null && msg.enemyUnionPlayers.Count > 0) 
            {
                // Enemy players keep the same icon priority as allies: leader first, then a mark
                // in world type 12, then the default enemy icon.
                for (int n = msg.enemyUnionPlayers.Count, i = 0; i < n; i++)
                {
                    // Unlike the allied loop, self and team members are not filtered out here.
                    UnionPlayerPosInfoMsg info = msg.enemyUnionPlayers[i];
                    Vector2 v2Pos = new Vector2(info.pos.x, info.pos.y);
                    SourceData aData = null;
                    bool isWarBattle = false;
                    UiMapComponetPanel aPanel;
                    if (info.playState == 1)//队长显示不同颜色
                    {
                        AData<SourceData>.Dict.TryGetValue(91203714, out aData);
                    }
                    else
                    {
                        if (m_aMoudlePlay.World.DatWorldTemplate.world_type == 12 && info.markIndex != 0)
                        {
                            // Only marks 101 and 100 have enemy icons. Any other non-zero mark
                            // still sets isWarBattle, so it gets a mark panel with an empty icon
                            // path.
                            switch ((E_UnionWarPlayerFlag)info.markIndex)
                            {
                                case E_UnionWarPlayerFlag.E_TeamType_101:
                                    AData<SourceData>.Dict.TryGetValue(91203777, out aData);
                                    break;
                                    //战盟战
                                case E_UnionWarPlayerFlag.E_TeamType_100:
                                    AData<SourceData>.Dict.TryGetValue(91201107, out aData);
                                    break;

                            }
                            isWarBattle = true;
                        }
                        //战盟战
                        if (!isWarBattle)
                        {
                            AData<SourceData>.Dict.TryGetValue(91201240, out aData);
                        }
                    }
                    string strPath = string.Empty;
                    if (null != aData)
                    {
                        strPath = aData.SourcePath;
                    }
                    if (isWarBattle)
                    {
                        MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_BCUnionWarRoamSprite, v2Pos, E_MapComponetPositionType.ET_World, strPath);
                        aPanel = SetupComponet(aConfig);
                    }
                    else
                    {
                        MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_TaskDoorIcon, v2Pos, E_MapComponetPositionType.ET_World, strPath);
                        aPanel = SetupComponet(aConfig);
                    }
                    if (aPanel != null)
                    {
                        m_ltSpriteComponets.Add(aPanel);
                    }
                }
            }
            // Each organ entry is handed to the organ panel as paras[0]. Null entries are skipped
            // because SetupComponet would otherwise pass a null payload.
            if (msg.organs != null && msg.organs.Count > 0)
            {
                for (int n = 0; n < msg.organs.Count; n++)
                {
                    if (msg.organs[n] == null)
                    {
                        continue;
                    }

                    OrganData aDataOrgan = null;
                    // Organ icons are dropped when their data's hide config hides them on this map
                    // type. Organs with no data row are still shown.
                    if (AData<OrganData>.Dict.TryGetValue(msg.organs[n].organModelId, out aDataOrgan) && null != aDataOrgan && GetIsHideByHideConfig(aDataOrgan.arrMapHideConfig))
                    {
                        continue;
                    }

                    Vector2 v2Pos = new Vector2(msg.organs[n].pos.x, msg.organs[n].pos.y);

                    MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_Organ, v2Pos, E_MapComponetPositionType.ET_World);

                    // The organ message object is the panel's data. m_bIsShowOrganName decides
                    // inside SetupComponet whether the name is shown.
                    UiMapComponetPanel aPanel = SetupComponet(aConfig, msg.organs[n]);
                    if (aPanel != null)
                    {
                        m_ltSpriteComponets.Add(aPanel);
                    }
                }
            }

            // The NPC position cache is rebuilt on every reply and stays empty while task icons
            // are turned off.
            m_ltNPCs.Clear();
            // Every NPC in the reply is both cached in m_ltNPCs and drawn, and the npc model id
            // goes to the NPC panel as paras[0].
            if (msg.npcs != null && m_bIsShowTask)
            {
                for (int n = 0; n < msg.npcs.Count; n++)
                {
                    CMapNPCHelper aHelper = new CMapNPCHelper();
                    aHelper.nNPCId = msg.npcs[n].npcModelId;
                    aHelper.v2Pos = new Vector2(msg.npcs[n].pos.x, msg.npcs[n].pos.y);

                    m_ltNPCs.Add(aHelper);

                    Vector2 v2Pos = new Vector2(msg.npcs[n].pos.x, msg.npcs[n].pos.y);

                    MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_Npc, v2Pos, E_MapComponetPositionType.ET_World);

                    UiMapComponetPanel aPanel = SetupComponet(aConfig, msg.npcs[n].npcModelId);
                    if (aPanel != null)
                    {
                        m_ltSpriteComponets.Add(aPanel);
                    }
                }
            }
            // Each dragonPlayers entry gets a team-member icon picked by its playState. The
            // player's own entry is skipped.
            if (msg.dragonPlayers != null)
            {
                for (int i = 0; i < msg.dragonPlayers.Count; i++)
                {
                    if (msg.dragonPlayers[i] == null)
                    {
                        continue;
                    }
                    if (msg.dragonPlayers[i].spriteId == m_aMoudlePlay.World.Self.SpriteId)
                    {
                        continue;
                    }

                    Vector2 v2Pos = new Vector2(msg.dragonPlayers[i].pos.x, msg.dragonPlayers[i].pos.y);

                    // Example: playState 3 is Leader_Other_2, so the second-teammate icon id is
                    // used, while playState 8 falls into the shared enemy-teammate case.
                    int unionWarinfoID = 0;//GetMap2StateInfo query table Id
                    // Play states above 10 match no case and keep id 0, so the lookup fails and
                    // the icon path stays empty.
                    switch ((E_PlayerState)msg.dragonPlayers[i].playState)
                    {
                        case E_PlayerState.None://不显示状态
                            {
                                unionWarinfoID = 91201908;
                            }
                            break;
                        case E_PlayerState.Leader://组队领队
                            {
                                unionWarinfoID = 91201089;
                            }
                            break;
                        case E_PlayerState.Leader_Other_1://组队领队队友
                            {
                                unionWarinfoID = 91201091;
                            }
                            break;
                        case E_PlayerState.Leader_Other_2://组队领队队友
                            {
                                unionWarinfoID = 91201092;
                            }
                            break;
                        case E_PlayerState.Leader_Other_3://组队领队队友
                            {
                                unionWarinfoID = 91201093;
                            }
                            break;
                        case E_PlayerState.Leader_Other_4://组队领队队友
                            {
                                unionWarinfoID = 91201094;
                            }
                            break;


                        case E_PlayerState.Enemy_Leader: 		  //组队情况下的敌方领队	
                            {
                                unionWarinfoID = 91201090;
                            }
                            break;
                        case E_PlayerState.Enemy_Leader_Other_1:        //敌方领队队友1
                        case E_PlayerState.Enemy_Leader_Other_2:     //敌方领队队友2
                        case E_PlayerState.Enemy_Leader_Other_3:    //敌方领队队友3
                        case E_PlayerState.Enemy_Leader_Other_4:      //敌方领队队友4
                            {
                                unionWarinfoID = 91201908;
                            }
                            break;
                    }

                    SourceData aData = null;
                    // TryGetValue with id 0 is the failure path for unknown states, and the icon
                    // is then created with an empty path.
                    AData<SourceData>.Dict.TryGetValue(unionWarinfoID, out aData);
                    string strPath = string.Empty;
                    if (null != aData)
                    {
                        strPath = aData.SourcePath;
                    }

                    // ET_TeamMember builds a common prefab panel with Setup(aConfig, true). The
                    // message object passed after it is not used by that case.
                    MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_TeamMember, v2Pos, E_MapComponetPositionType.ET_World, strPath);

                    UiMapComponetPanel aPanel = SetupComponet(aConfig, msg.dragonPlayers[i]);
                    if (aPanel != null)
                    {
                        m_ltSpriteComponets.Add(aPanel);
                    }
                }
            }
            // Monsters are drawn only while the monster flag is set and only if their model id has
            // a MonsterData row. The row's legend string is used as the icon path.
            if (msg.monsters != null && m_bIsShowMonster)
            {
                for(int n=0;n<msg.monsters.Count;n++)
                {
                    if(msg.monsters[n]==null){
                        continue;
                    }
                    int monsterId = msg.monsters[n].modelId;
                    // ContainsKey followed by the indexer reads the row that the check just proved
                    // present.
                    if (AData<MonsterData>.Dict.ContainsKey(monsterId))
                    {
                        MonsterData aData = AData<MonsterData>.Dict[monsterId];
                        if (null == aData)
                        {
                            continue;
                        }
                        if (GetIsHideByHideConfig(aData.arrMapHideConfig))
            			{
            				continue;
            			}
                        Vector2 v2Pos = new Vector2(msg.monsters[n].pos.x, msg.monsters[n].pos.y);
                        UiMapComponetPanel aPanel = null;
                        // The default ET_TeamMember puts the monster on the common prefab with its
                        // legend icon. An active union invade turns that fallback into the mark
                        // panel.
                        E_MapComponetType eType = E_MapComponetType.ET_TeamMember;

                        // The cross battle check comes after the invade check, so cross battle
                        // wins when both are active. The countdown icon is used only in the new
                        // union war and only for monsters listed in its config.
                        if (MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade)
                        {
                            eType = E_MapComponetType.ET_BCUnionWarRoamSprite;
                        }
                        if (MoudlePlay.LogicCrossBattle.IsInCrossBattle) {
                            eType = E_MapComponetType.ET_CrossBattleBossPanel;
                            // For the boss panel the monster id is passed as the extra config
                            // parameter; for the countdown panel the refresh time is passed
                            // instead.
                            MapComponetConfig aConfig = new MapComponetConfig(eType, v2Pos, E_MapComponetPositionType.ET_World, aData.legend, new int[]{monsterId});
                            aPanel = SetupComponet(aConfig);
                        }
                        else if (MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle && GetIsRebornCountDown(monsterId)) {
                            eType = E_MapComponetType.ET_CrossBattleCountDownPanel;

                            // The countdown panel receives the server refresh time of this monster
                            // as its only int parameter.
                            MapComponetConfig aConfig = new MapComponetConfig(eType, v2Pos, E_MapComponetPositionType.ET_World, aData.legend, new int[] { msg.monsters[n].refTime });
                            aPanel = SetupComponet(aConfig);
                        }
                        else
                        {
                            MapComponetConfig aConfig = new MapComponetConfig(eType, v2Pos, E_MapComponetPositionType.ET_World, aData.legend);
                            aPanel = SetupComponet(aConfig);
                        }
                        if (aPanel != null)
                        {
                            m_ltSpriteComponets.Add(aPanel);
                        }
                    }
                }
            }
            // Every enemy entry uses one fixed SourceData icon on a team-member panel, and the
            // message object is passed but ignored by that case.
            if (msg.enemys != null)
            {
                for (int n = 0; n < msg.enemys.Count; n++)
                {
                    Vector2 v2Pos = new Vector2(msg.enemys[n].pos.x, msg.enemys[n].pos.y);

                    int enemyMonsterDataID = 91203322;
                    string strPath = string.Empty;
                    SourceData aData = null;
                    if (AData<SourceData>.Dict.TryGetValue(enemyMonsterDataID, out aData))
                    {
                        strPath = aData.SourcePath;
                    }

                    MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_TeamMember, v2Pos, E_MapComponetPositionType.ET_World, strPath);

                    UiMapComponetPanel aPanel = SetupComponet(aConfig, msg.enemys[n]);
                    if (aPanel != null)
                    {
                        m_ltSpriteComponets.Add(aPanel);
                    }
                }
            }
        }

        #region Refresh MapInfo 刷新世界地图内容Icon和屏障光波
        /// <summary>
        /// Union war effects are subscribed with += only. ReleaseMap removes them, and Setup runs
        /// ReleaseMap first, so each Setup leaves one subscription.
        /// </summary>
        private void StartRefreshMapInfo()
        {
            //战盟战屏障和外门满buff凤凰阵

            MoudlePlay.LogicUnionWar.EventRefreshMapEffect += this.RefreshShowSpriteEffect;
            MoudlePlay.LogicUnionWar.EventRemoveRefreshMapEffect += this.RemoveMapEffect;
            // The event is invoked directly. With the handlers just added, this reaches
            // RefreshShowSpriteEffect for each stored effect info.
            for (int i = 0, max = MoudlePlay.LogicUnionWar.MapEffectInfos.Count; i < max; i++)
            {
                // Replays the effects already active so that a freshly opened map shows them;
                // later effects arrive through the events subscribed above.
                MoudlePlay.LogicUnionWar.EventRefreshMapEffect(MoudlePlay.LogicUnionWar.MapEffectInfos[i]);
            }

            // The reply handler is registered before the first request is sent, so an early reply
            // is not missed.
            ATPackage.Instance.RegistResponseCallback<SWorldSpriteInfoMsg319>(
                (int)ProtocolId.Server.SWorldSpriteInfoMsg319,
                HandleWorldSpriteInfo);
            // The request is sent at once, so icons show without waiting for the first 3 second
            // tick.
            this.RefreshOnMapInfo(this);
            // Polls every 3 seconds until TimeCallBack.StopAllSelf runs in Release or
            // StopComponetRefresh.
            TimeCallBack.BeginForNormalCallBack(this, 3.0f , this.RefreshOnMapInfo);
        }
        /// <summary>
        /// Sends one sprite info request for the shown world. The argument is the timer's owner and
        /// is ignored, and nothing is sent while the world template is unknown.
        /// </summary>
        public void RefreshOnMapInfo(object iTarget)
        {
            if (m_aMoudlePlay == null 
                || m_aMoudlePlay.World == null
                || m_aMoudlePlay.World.DatWorldTemplate == null)
            {
                return;
            }

            CRequestWorldSpriteInfoMsg318 msg = new CRequestWorldSpriteInfoMsg318();
            // Sends worldId 0 when the map shown is the player's own world, and the shown world id
            // otherwise.
            if (MoudlePlay != null && MoudlePlay.World != null && MoudlePlay.World.DatWorldTemplate != null && MoudlePlay.World.DatWorldTemplate.iId == m_nCurMapWorldId) {
                msg.worldId = 0;
            }
            else {
                msg.worldId = m_nCurMapWorldId;
            }      
            // The reply is handled asynchronously by HandleWorldSpriteInfo, which also checks that
            // it still matches m_nCurMapWorldId.
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);  
        }
        //屏障 满buff外门凤凰阵
        private Dictionary<int,UiEffectLoadPanel> m_DictMapEffectPanel = new Dictionary<int, UiEffectLoadPanel>();
        /// <summary>
        /// Builds a GameObject under the icon layer at the effect's mapped position, scaled by 2,
        /// and loads a fixed effect id into it through UiEffectLoadPanel.
        /// </summary>
        private void RefreshShowSpriteEffect(SpriteEffectInfo info)
        {
            GameObject newEffect = new GameObject("MapEffect" + info.SpriteId);
            newEffect.transform.parent = m_trsComponets;
            // The layer is copied from the icon layer so the effect is drawn by the same UI camera
            // as the icons.
            CEngineTools.ChangeLayer(newEffect.transform, m_trsComponets.gameObject.layer);
            newEffect.transform.localPosition = ConvertSceneToMapped(info.Pos);
            newEffect.transform.localScale = new Vector3(2, 2, 2);
            UiEffectLoadPanel effect = newEffect.AddComponent<UiEffectLoadPanel>();
            effect.SetEffectIdAndParent(91101379, null, true);
            // Dictionary.Add throws if an effect for the same sprite id is already present.
            m_DictMapEffectPanel.Add(info.SpriteId,effect);
        }
        /// <summary>
        /// Unknown sprite ids are ignored. A known one is released, its GameObject destroyed and
        /// the entry dropped, so a later add for the same id can go in again.
        /// </summary>
        private void RemoveMapEffect(SpriteEffectInfo info) 
        {
            if (m_DictMapEffectPanel != null && m_DictMapEffectPanel.ContainsKey(info.SpriteId)) 
            {
                m_DictMapEffectPanel[info.SpriteId].Release();
                UnityEngine.GameObject.Destroy(m_DictMapEffectPanel[info.SpriteId].gameObject);
                m_DictMapEffectPanel.Remove(info.SpriteId);
            }
        }
        /// <summary>
        /// The dictionary is cleared only after the enumeration ends, since removing entries during
        /// it would invalidate the enumerator.
        /// </summary>
        private void ClearAllMapEffect() 
        {
            // Each effect is released and its GameObject destroyed, as in RemoveMapEffect.
            IEnumerator<KeyValuePair<int,UiEffectLoadPanel>> etor = m_DictMapEffectPanel.GetEnumerator();
            while(etor.MoveNext())
            {
                if (etor.Current.Value != null) 
                {
                    etor.Current.Value.Release();
                    UnityEngine.GameObject.Destroy(etor.Current.Value.gameObject);
                }
            }
            m_DictMapEffectPanel.Clear();
        }
        #endregion

        #region 显示队友信息
        //队友信息
        private Dictionary<int,int> m_dicTeamMember = new Dictionary<int, int>();

        /// <summary>
        /// Team member counts are shown only on the world overview (id 0). On any scene map the
        /// reply is dropped without touching the dictionary.
        /// </summary>
        private void HandleTeamMemberInfo(STeamMembersPosMsg315 msg)
        {
            //只在世界页面显示队伍信息
            if (m_nCurMapWorldId != 0)
            {
                return;
            }

            for (int i = 0; i < msg.infos.Count; ++i)
            {
                int worldId = msg.infos[i].worldId;
                int spriteId = msg.infos[i].spriteId;

                //跳过自己
                if (spriteId == m_aMoudlePlay.World.Self.SpriteId)
                {
                    continue;
                }

                // Counts the team mates in each world, excluding self. The counts are cleared
                // after every refresh, so each reply is counted fresh.
                if (!m_dicTeamMember.ContainsKey(worldId))
                {
                    m_dicTeamMember[worldId] = 1;
                }
                else
                {
                    m_dicTeamMember[worldId]++;
                }
            }

            // Only world overview entries (UiWorldMapComponetPanel) among the fixed icons are
            // refreshed, each with its own world's count.
            UiMapComponetPanel aPanel = null;
            for (int i = 0; i < m_ltBaseComponets.Count; ++i)
            {
                aPanel = m_ltBaseComponets[i];

                if (aPanel != null && aPanel is UiWorldMapComponetPanel)
                {
                    UiWorldMapComponetPanel worldPanel = aPanel as UiWorldMapComponetPanel;
                    int worldId = worldPanel.WorldId;

                    // Example: two team mates in world 5 and one in world 7 refresh entry 5 with
                    // 2, entry 7 with 1 and every other entry with 0.
                    int num = 0;
                    // Worlds with no team mates are refreshed with 0 so stale counts are cleared.
                    if (m_dicTeamMember.ContainsKey(worldId))
                    {
                        num = m_dicTeamMember[worldId];
                    }

                    worldPanel.Refresh(num);
                }
            }

            m_dicTeamMember.Clear();
        }

        /// <summary>
        /// Same shape as StartRefreshMapInfo: the handler is registered first, a request is sent
        /// immediately, then every 3 seconds until the panel's timers stop.
        /// </summary>
        private void StartRefreshMapTeamMemberInfo()
        {
            ATPackage.Instance.RegistResponseCallback<STeamMembersPosMsg315>(
                (int)ProtocolId.Server.STeamMembersPosMsg315, HandleTeamMemberInfo);

            OnMapTeamMemberInfoRefresh(this);
            TimeCallBack.BeginForNormalCallBack(this, 3.0f, OnMapTeamMemberInfoRefresh);
        }

        /// <summary>
        /// The request carries no fields, and the argument is the timer's owner and is ignored.
        /// </summary>
        private void OnMapTeamMemberInfoRefresh(object iTarget)
        {
            if (m_aMoudlePlay == null
                || m_aMoudlePlay.World == null
                || m_aMoudlePlay.World.DatWorldTemplate == null)
            {
                return;
            }

            CGetTeamMembersPosMsg314 msg = new CGetTeamMembersPosMsg314();
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }
        #endregion

        #region 地图组件
        /// <summary>
        /// 大地图
        /// </summary>
        private MemoryPool<UiMapComponetPanel> GetMapCompCommonPools()
        {
            // Each pool is created on first request with the same construction settings as the
            // others; only the NPC pool passes 20 instead of 100 as its last argument.
            // ReleasePools nulls the field so the next request builds a new one.
            if (m_mapCompCommonPools == null)
            {
                m_mapCompCommonPools = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                // Every pool uses the same three hooks: a create function that loads its own
                // prefab, OnMapCompCommonRelease and OnActiveCallback.
                m_mapCompCommonPools.OnInitializationItem += OnMapCompCommonCreate;
                m_mapCompCommonPools.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompCommonPools.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompCommonPools;
        }
        private MemoryPool<UiMapComponetPanel> m_mapCompCommonPools;
        /// <summary>
        /// Loads the common icon prefab as a child of the icon layer through UiLogic. A failed load
        /// returns null.
        /// </summary>
        private Transform OnMapCompCommonCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab";
            GameObject ment = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (null != ment)
            {
                return ment.transform;
            }
            return null;
        }
        /// <summary>
        /// Shared by all pools, whatever the prefab. The panel is unregistered from UiLogic and
        /// then hidden by zero scale.
        /// </summary>
        private void OnMapCompCommonRelease(UiMapComponetPanel tran)
        {
            base.UiLogic.RemovePanel(tran.gameObject);
            // Scaled to zero after the panel is removed so a pooled item stays invisible until it
            // is spawned again.
            tran.transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// 副本传送点
        /// </summary>
        public MemoryPool<UiMapComponetPanel> GetMapCompOrganPanles()
        {
            // Pool for dungeon and polled organ icons. Both SetupComponet and SetupComponetIcon
            // spawn from it.
            if (m_mapCompOrganPanels == null)
            {
                m_mapCompOrganPanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCompOrganPanels.OnInitializationItem += OnMapCompOrganCreate;
                m_mapCompOrganPanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompOrganPanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompOrganPanels;
        }
        private MemoryPool<UiMapComponetPanel> m_mapCompOrganPanels;
        private Transform OnMapCompOrganCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Organ.prefab";
            GameObject ment = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (null != ment)
            {
                return ment.transform;
            }
            return null;
        }
        /// <summary>
        /// 过路点
        /// </summary>
        public MemoryPool<UiMapComponetPanel> GetMapNavTargetPanles()
        {
            // Pool for nav target icons, filled by SetupNavTargetIcon and emptied by
            // ClearNavTargetComponets or RemoveNavTarget.
            if (m_mapCompNavTargetPanels == null)
            {
                m_mapCompNavTargetPanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCompNavTargetPanels.OnInitializationItem += OnMapCompNavTargetCreate;
                m_mapCompNavTargetPanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompNavTargetPanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompNavTargetPanels;
        }
        private MemoryPool<UiMapComponetPanel> m_mapCompNavTargetPanels;
        private Transform OnMapCompNavTargetCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/PanoramaMapWindow_ZTTX.prefab";
            GameObject go = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (null == go)
            {
                return null;
            }
            return go.transform;
        }


        /// <summary>
        /// Pool for NPC icons, used by the ET_Npc case. It is built with a smaller last
        /// construction argument than the other pools.
        /// </summary>
        public MemoryPool<UiMapComponetPanel> GetMapCompNpcPanels()
        {
            if (m_mapCompNpcPanels == null)
            {
                m_mapCompNpcPanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 20);
                m_mapCompNpcPanels.OnInitializationItem += OnMapCompNpcCreate;
                m_mapCompNpcPanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompNpcPanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompNpcPanels;
        }
        private MemoryPool<UiMapComponetPanel> m_mapCompNpcPanels;
        private Transform OnMapCompNpcCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Npc.prefab";
            GameObject ment = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (null != ment)
            {
                return ment.transform;
            }
            return null;
        }
        /// <summary>
        /// Pool for ET_RoamSprite icons, which covers self, radar NPC-free sprites and players
        /// added through OnAddSprite.
        /// </summary>
        private MemoryPool<UiMapComponetPanel> GetMapCompRoamSprite()
        {
            if (m_mapCompRoamSpritePanels == null)
            {
                m_mapCompRoamSpritePanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCompRoamSpritePanels.OnInitializationItem += OnMapCompRoamSpriteCreate;
                m_mapCompRoamSpritePanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompRoamSpritePanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompRoamSpritePanels;
        }

        /// <summary>
        /// Pool for ET_RoamSpriteHigher icons, used on the radar for monsters during a union
        /// invade.
        /// </summary>
        private MemoryPool<UiMapComponetPanel> GetMapCompRoamSpriteHigher()
        {
            if (m_mapCompRoamSpriteHigherPanels == null)
            {
                m_mapCompRoamSpriteHigherPanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCompRoamSpriteHigherPanels.OnInitializationItem += OnMapCompRoamSpriteCreateHigher;
                m_mapCompRoamSpriteHigherPanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompRoamSpriteHigherPanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompRoamSpriteHigherPanels;
        }

        private MemoryPool<UiMapComponetPanel> m_mapCompRoamSpritePanels;
        private MemoryPool<UiMapComponetPanel> m_mapCompRoamSpriteHigherPanels;
        private Transform OnMapCompRoamSpriteCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSprite.prefab";
            GameObject ment = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (null != ment){
                return ment.transform;
            }
            return null;
        }

        private Transform OnMapCompRoamSpriteCreateHigher()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSpriteHigher.prefab";
            GameObject ment = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (null != ment)
            {
                return ment.transform;
            }
            return null;
        }

        /// <summary>
        /// Pool for world overview entries, spawned for each config from
        /// WorldData.GetWorldMapConfig when the world id is 0.
        /// </summary>
        public MemoryPool<UiMapComponetPanel> GetMapCompWorldMap()
        {
            if (m_mapCompWorldMap == null)
            {
                m_mapCompWorldMap = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCompWorldMap.OnInitializationItem += OnMapCompWorldMapCreate;
                m_mapCompWorldMap.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompWorldMap.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompWorldMap;
        }
        private MemoryPool<UiMapComponetPanel> m_mapCompWorldMap;
        /// <summary>
        /// Overview entries and mark panels are parked at z -9999 when created, which keeps a new
        /// item away from view until Setup positions it.
        /// </summary>
        private Transform OnMapCompWorldMapCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/BigMapWindow_CityPlaceModel.prefab";
            GameObject ment = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (ment == null)
            {
                return null;
            }
            // Pushed far back on z until Setup places it.
            ment.transform.localPosition = Vector3.forward * -9999.0f;
            return ment.transform;
        }
        /// <summary>
        /// Pool for ET_BCUnionWarRoamSprite mark panels, used for marked union war players and for
        /// monsters during an invade.
        /// </summary>
        public MemoryPool<UiMapComponetPanel> GetMapCompMarkPanel()
        {
            if (m_mapCompMarkPanels == null)
            {
                m_mapCompMarkPanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCompMarkPanels.OnInitializationItem += OnMapCompMarkPanelCreate;
                m_mapCompMarkPanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCompMarkPanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCompMarkPanels;
        }

        private MemoryPool<UiMapComponetPanel> m_mapCompMarkPanels;
        private Transform OnMapCompMarkPanelCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common2.prefab";
            GameObject ment = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (ment == null)
            {
                return null;
            }
            ment.transform.localPosition = Vector3.forward * -9999.0f;
            return ment.transform;
        }

        /// <summary>
        /// Pool for cross battle boss icons, spawned both by the radar and by the polled monster
        /// list.
        /// </summary>
        public MemoryPool<UiMapComponetPanel> GetMapCrossBattleBossPanels() {
            if (m_mapCrossBattleBossPanels == null) {
                m_mapCrossBattleBossPanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCrossBattleBossPanels.OnInitializationItem += OnMapCrossBattleBossCreate;
                m_mapCrossBattleBossPanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCrossBattleBossPanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCrossBattleBossPanels;
        }

        private MemoryPool<UiMapComponetPanel> m_mapCrossBattleBossPanels;
        private Transform OnMapCrossBattleBossCreate()
        {
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Monster.prefab";
            GameObject go = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (go == null)
            {
                return null;
            }
            return go.transform;
        }

        //boss刷新倒计时icon
        public MemoryPool<UiMapComponetPanel> GetMapCountDownPanels() {
            // Pool for the boss refresh countdown icons of the new union war.
            if (m_mapCountDownPanels == null) {
                m_mapCountDownPanels = new MemoryPool<UiMapComponetPanel>(5, 2.0f, 100);
                m_mapCountDownPanels.OnInitializationItem+=OnMapCountDownCreate;
                m_mapCountDownPanels.OnReleaseItem += OnMapCompCommonRelease;
                m_mapCountDownPanels.OnActiveCallBack += OnActiveCallback;
            }
            return m_mapCountDownPanels;
        }

        private MemoryPool<UiMapComponetPanel> m_mapCountDownPanels;
        private Transform OnMapCountDownCreate(){
            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_UnionWar2.prefab";
            GameObject go = base.UiLogic.AddPanelWithPathAndLoacalData(panelpath, m_trsComponets);
            if (go == null)
            {
                return null;
            }
            return go.transform;
        }
        /// <summary>
        /// Each pool is released, its three hooks detached, and its field nulled. Pools that were
        /// never created are skipped.
        /// </summary>
        private void ReleasePools()
        {
            if (m_mapCompCommonPools != null)
            {
                m_mapCompCommonPools.Release();
                m_mapCompCommonPools.OnInitializationItem -= OnMapCompCommonCreate;
                m_mapCompCommonPools.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompCommonPools.OnActiveCallBack -= OnActiveCallback;
                m_mapCompCommonPools = null;
            }
            if (m_mapCompOrganPanels != null)
            {
                m_mapCompOrganPanels.Release();
                m_mapCompOrganPanels.OnInitializationItem -= OnMapCompOrganCreate;
                m_mapCompOrganPanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompOrganPanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCompOrganPanels = null;
            }
            if (m_mapCompNpcPanels != null)
            {
                m_mapCompNpcPanels.Release();
                m_mapCompNpcPanels.OnInitializationItem -= OnMapCompNpcCreate;
                m_mapCompNpcPanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompNpcPanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCompNpcPanels = null;
            }
            if (m_mapCompRoamSpritePanels != null)
            {
                m_mapCompRoamSpritePanels.Release();
                m_mapCompRoamSpritePanels.OnInitializationItem -= OnMapCompRoamSpriteCreate;
                m_mapCompRoamSpritePanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompRoamSpritePanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCompRoamSpritePanels = null;
            }
            if (m_mapCompRoamSpriteHigherPanels != null)
            {
                m_mapCompRoamSpriteHigherPanels.Release();
                m_mapCompRoamSpriteHigherPanels.OnInitializationItem -= OnMapCompRoamSpriteCreateHigher;
                m_mapCompRoamSpriteHigherPanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompRoamSpriteHigherPanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCompRoamSpriteHigherPanels = null;
            }
            if (m_mapCompWorldMap != null)
            {
                m_mapCompWorldMap.Release();
                m_mapCompWorldMap.OnInitializationItem -= OnMapCompWorldMapCreate;
                m_mapCompWorldMap.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompWorldMap.OnActiveCallBack -= OnActiveCallback;
                m_mapCompWorldMap = null;
            }
           
            if (m_mapCompNavTargetPanels != null)
            {
                m_mapCompNavTargetPanels.Release();
                m_mapCompNavTargetPanels.OnInitializationItem -= OnMapCompNavTargetCreate;
                m_mapCompNavTargetPanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompNavTargetPanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCompNavTargetPanels = null;
            }

            if (m_mapCompMarkPanels != null)
            {
                m_mapCompMarkPanels.Release();
                m_mapCompMarkPanels.OnInitializationItem -= OnMapCompMarkPanelCreate;
                m_mapCompMarkPanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCompMarkPanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCompMarkPanels = null;
            }
            if (m_mapCrossBattleBossPanels != null) {
                m_mapCrossBattleBossPanels.Release();
                m_mapCrossBattleBossPanels.OnInitializationItem -= OnMapCrossBattleBossCreate;
                m_mapCrossBattleBossPanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCrossBattleBossPanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCrossBattleBossPanels = null;
            }
            if (m_mapCountDownPanels != null) {
                m_mapCountDownPanels.Release();
                m_mapCountDownPanels.OnInitializationItem -= OnMapCountDownCreate;
                m_mapCountDownPanels.OnReleaseItem -= OnMapCompCommonRelease;
                m_mapCountDownPanels.OnActiveCallBack -= OnActiveCallback;
                m_mapCountDownPanels = null;
            }
        }
        /// <summary>
        /// Maps a prefab path back to its pool. Every path created in SetupComponet needs a branch
        /// here, or despawning logs an error and the item is never returned to a pool.
        /// </summary>
        private MemoryPool<UiMapComponetPanel> GetCurrentPools(string strPanelPath)
        {
            // Matching is by exact string equality against the ten prefab paths used in the create
            // functions. Because the getters create lazily, a lookup after ReleasePools returns a
            // fresh pool.
            MemoryPool<UiMapComponetPanel> aPool = null;

            if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab")
            {
                aPool = GetMapCompCommonPools();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Organ.prefab")
            {
                aPool = GetMapCompOrganPanles();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Npc.prefab")
            {
                aPool = GetMapCompNpcPanels();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSprite.prefab")
            {
                aPool = GetMapCompRoamSprite();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/BigMapWindow_CityPlaceModel.prefab")
            {
                aPool = GetMapCompWorldMap();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/PanoramaMapWindow_ZTTX.prefab")
            {
                aPool = GetMapNavTargetPanles();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common2.prefab")
            {
                aPool = GetMapCompMarkPanel();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSpriteHigher.prefab")
            {
                aPool = GetMapCompRoamSpriteHigher();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Monster.prefab") {
                aPool = GetMapCrossBattleBossPanels();
            }
            else if (strPanelPath == "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_UnionWar2.prefab") {
                aPool = GetMapCountDownPanels();
            }
            else
            {
                BLog.E("内存池没有被发现,是不是传入的名字有问题:" + strPanelPath);
            }
            return aPool;
        }
        /// <summary>
        /// The pool uses this hook to show or hide an item when it is spawned or despawned.
        /// </summary>
        private void OnActiveCallback(UiMapComponetPanel item, bool key)
        {
            if (item != null)
            {
                item.SetActive(key);
            }
        }
        #endregion

        /// <summary>
        /// On radar and external maps this is the self icon, and SetupComponetPos pans the view
        /// whenever it moves. It is set in OnAddSprite and cleared by ReleaseMap or OnRemoveSprite.
        /// </summary>
        private UiMapComponetPanel m_aFoucusComponet; //地图中央的
        /// <summary>
        /// The big-map self icon. It is kept out of the icon lists so the 3 second sprite clear
        /// does not remove it, and it is rescaled on its own in SetupAllComponetScale.
        /// </summary>
        private UiMapComponetPanel m_aComponetSelf;

        private List<CMapNPCHelper> m_ltNPCs = new List<CMapNPCHelper>();

        /// <summary>
        /// Path of the map texture in use. It is null when no texture was requested, and ReleaseMap
        /// releases it only when set.
        /// </summary>
        private string m_strMapPath = null;

        /// <summary>
        /// Spawns a panel from the pool of the given prefab, points it back at this map panel and
        /// UiLogic, and records the path that the clear routines use to despawn it.
        /// </summary>
        private T _SetupComponet<T>(string strPanelPath) where T : UiMapComponetPanel
        {
            MemoryPool<UiMapComponetPanel> aPool = GetCurrentPools(strPanelPath);
            if (aPool == null)
            {
                return null;
            }

            // The cast yields null when the pooled object is not of type T, and the item is then
            // neither used nor returned.
            T aPanel = aPool.Spawn() as T;
            if (aPanel == null)
            {
                return null;
            }
            aPanel.MapPanel = this;
            aPanel.UiLogic = base.UiLogic;
            // Scale is reset because OnMapCompCommonRelease set it to zero when the item went back
            // into the pool.
            aPanel.transform.localScale = Vector3.one;
            // StrPath must be set before the panel is stored in any list, since every clear
            // routine looks the pool up by it.
            aPanel.StrPath = strPanelPath;
            // Init runs after MapPanel and UiLogic are assigned, since the panel's own setup may
            // call back into them.
            aPanel.Init();

            return aPanel;
        }

        /// <summary>
        /// Chooses the prefab and panel class from the config's component type, spawns from that
        /// prefab's pool and calls the class's Setup. Unknown types and failed spawns return null,
        /// and the caller then adds nothing to its list.
        /// </summary>
        private UiMapComponetPanel SetupComponet(MapComponetConfig aConfig, params object[] paras)
        {
            UiMapComponetPanel aPanel = null;
            if (aConfig != null)
            {
                switch (aConfig.MapComponetType)
                {
                    #region 通用图标
                    // Task door, common and team-member icons all use the common prefab and base
                    // panel class, with the icon path taken from the config.
                    case E_MapComponetType.ET_TaskDoorIcon: //前两个一样
                    case E_MapComponetType.ET_Common:
                        {
                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab";
                            UiMapComponetPanel ment = _SetupComponet<UiMapComponetPanel>(panelpath);
                            if (null == ment)
                            {
                                return null;
                            }
                            ment.MapPanel = this;
                            ment.Setup(aConfig, true);
                            aPanel = ment;
                            break;
                        }
                    #endregion
                    #region 传送点
                    // Link icons share the common prefab pool with the generic icons. A click on
                    // one raises EventChangeMap through OnComponetClick.
                    case E_MapComponetType.ET_Link:
                        {
                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab";
                            UiMapComponetLinkPanel txlPanel = _SetupComponet<UiMapComponetLinkPanel>(panelpath);
                            if (null == txlPanel)
                            {
                                return null;
                            }
                            txlPanel.MapPanel = this;
                            txlPanel.Setup(aConfig, true);
                            aPanel = txlPanel;
                            break;
                        }
                    #endregion
                    #region 传送门
                    case E_MapComponetType.ET_Organ:
                        {
                            // Organ and sprite icons need their data passed in paras[0]. Without
                            // it no icon is made.
                            if (paras == null || paras.Length <= 0)
                            {
                                return null;
                            }

                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Organ.prefab";
                            UiMapComponetOrganPanel ment = _SetupComponet<UiMapComponetOrganPanel>(panelpath);
                            if (null == ment)
                            {
                                return null;
                            }
                            ment.MapPanel = this;
                            ment.Setup(aConfig, paras[0], m_bIsShowOrganName);
                            aPanel = ment;
                            break;
                        }
                    #endregion
                    #region Npc
                    // The NPC id is the extra Setup argument, supplied by HandleWorldSpriteInfo.
                    // OnAddSprite passes the NPC sprite itself.
                    case E_MapComponetType.ET_Npc:
                        {
                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Npc.prefab";
                            UiMapComponetNpcPanel ment = _SetupComponet<UiMapComponetNpcPanel>(panelpath);
                            if (null == ment)
                            {
                                return null;
                            }
                            ment.MapPanel = this;
                            // paras[0] is read without a length check, so NPC icons must always be
                            // given the NPC id.
                            ment.Setup(aConfig, paras[0]);
                            aPanel = ment;
                            break;
                        }
                    #endregion
                    #region 精灵--小地图/地图
                    // The sprite must be a CRoamSprite. Anything else is logged and no icon is
                    // made, so the pool is not touched.
                    case E_MapComponetType.ET_RoamSprite:
                        {
                            if (paras == null || paras.Length <= 0)
                            {
                                return null;
                            }
                            CRoamSprite aSprite = paras[0] as CRoamSprite;
                            if (aSprite == null)
                            {
                                BLog.E("地图加载精灵失败：" + paras[0]);
                                return null;
                            }

                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSprite.prefab";
                            UiMapComponetRoamSpritePanel aRs = _SetupComponet<UiMapComponetRoamSpritePanel>(panelpath);
                            if (null == aRs)
                            {
                                return null;
                            }
                            aRs.MapPanel = this;
                            aRs.Setup(aConfig, aSprite);
                            aPanel = aRs;
                            break;
                        }
                    #endregion
                    #region 过路点
                    // Nav target icons always get Setup(aConfig, true), whether or not they mark
                    // the end of a path.
                    case E_MapComponetType.ET_NavTargetPanel:
                        {
                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/PanoramaMapWindow_ZTTX.prefab";
                            UiMapComponetNavTarget ment = _SetupComponet<UiMapComponetNavTarget>(panelpath);
                            if (null == ment)
                            {
                                return null;
                            }
                            ment.MapPanel = this;
                            ment.Setup(aConfig, true);
                            aPanel = ment;
                            break;
                        }
                    #endregion
                    #region 世界大地图
                    // World overview entries start with a team count of 0. HandleTeamMemberInfo
                    // refreshes the counts on every team reply.
                    case E_MapComponetType.ET_WorldMapPanel:
                        {
                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PanoramaMapWindow/BigMapWindow_CityPlaceModel.prefab";
                            UiWorldMapComponetPanel aPanel2 = _SetupComponet<UiWorldMapComponetPanel>(panelpath);
                            if (null == aPanel2)
                            {
                                return null;
                            }
                            aPanel2.MapPanel = this;
                            aPanel2.Setup(aConfig, 0);
                            aPanel = aPanel2;
                            break;
                        }
                    #endregion
                    #region 队伍成员
                    case E_MapComponetType.ET_TeamMember:
                        {
                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common.prefab";
                            UiMapComponetPanel comp = _SetupComponet<UiMapComponetPanel>(panelpath);
                            if (comp == null)
                            {
                                return null;
                            }
                            comp.MapPanel = this;
                            comp.Setup(aConfig, true);
                            aPanel = comp;
                            break;
                        }
                    #endregion
                    #region 战盟战玩家
                    // Union war mark panels take their icon path from the config, which
                    // HandleWorldSpriteInfo fills per mark index.
                    case E_MapComponetType.ET_BCUnionWarRoamSprite:
                        {
                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Common2.prefab";
                            UiMapComponetMarkPanel aUnionWarPlayer = _SetupComponet<UiMapComponetMarkPanel>(panelpath);
                            if (null == aUnionWarPlayer)
                            {
                                return null;
                            }
                            aUnionWarPlayer.MapPanel = this;
                            aUnionWarPlayer.Setup(aConfig, true);
                            aPanel = aUnionWarPlayer;
                            break;
                        }
                    #endregion
                    #region 凤凰阵内外门防突破前置范围外buff精灵
                    case E_MapComponetType.ET_RoamSpriteHigher:
                        {
                            if (paras == null || paras.Length <= 0)
                            {
                                return null;
                            }
                            CRoamSprite aSprite = paras[0] as CRoamSprite;
                            if (aSprite == null)
                            {
                                BLog.E("地图加载精灵失败：" + paras[0]);
                                return null;
                            }

                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_RoamSpriteHigher.prefab";
                            UiMapComponetHigherRoamSpritePanel aRs = _SetupComponet<UiMapComponetHigherRoamSpritePanel>(panelpath);
                            if (null == aRs)
                            {
                                return null;
                            }
                            aRs.MapPanel = this;
                            aRs.Setup(aConfig, aSprite);
                            aPanel = aRs;
                            break;
                        }
                    #endregion
                    #region 精锐BOSS（跨服竞技场打开）
                // The sprite is optional here. From the polled monster list paras is empty, so the
                // boss panel is set up with a null sprite and only its config.
                case E_MapComponetType.ET_CrossBattleBossPanel: {
                        CRoamSprite aMonster = null;
                        if (paras != null && paras.Length > 0) {
                            aMonster = paras[0] as CRoamSprite;
                        }

                        const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Monster.prefab";
                        UiMapComponetCrossBattleBossPanel aPanel2 = _SetupComponet<UiMapComponetCrossBattleBossPanel>(panelpath);
                        if (null == aPanel2) {
                            return null;
                        }
                        aPanel2.MapPanel = this;
                        aPanel2.Setup(aConfig, aMonster);
                        aPanel = aPanel2;
                        break;
                    }
                #endregion
                #region BOSS刷新倒计时
                    // As with the boss panel, the sprite is optional and the polled path supplies
                    // none, so the refresh time in the config parameters is the panel's only data.
                    case E_MapComponetType.ET_CrossBattleCountDownPanel: {
                            CRoamSprite aMonster = null;
                            if (paras != null && paras.Length > 0) {
                                aMonster = paras[0] as CRoamSprite;
                            }

                            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_UnionWar2.prefab";
                            UiMapComponetMonsterCountDownPanel  aPanel2 = _SetupComponet<UiMapComponetMonsterCountDownPanel>(panelpath);   //注意：模板Level1~6   要变动
                            if (null == aPanel2) {
                                return null;
                            }
                            aPanel2.MapPanel = this;
                            aPanel2.Setup(aConfig,aMonster);
                            aPanel = aPanel2;
                            break;
                        }
                    #endregion
                }
            }

            // Icons from SetupComponetIcon are created outside this method and get no click
            // handler.
            if (aPanel != null)
            {
                // Every icon click goes through OnComponetClick, so map change and travel are
                // handled in one place.
                aPanel.EventComponetClick = OnComponetClick;
            }

            return aPanel;
        }

        #region 地图组建
        /// <summary>
        /// Each non-null map point of the world data becomes a fixed icon. These live until
        /// ReleaseMap, unlike polled sprite icons.
        /// </summary>
        private void SetupSceneMapBaseComponets(WorldData aWorldData)
        {
            if (aWorldData == null)
            {
                return;
            }

            MapComponetConfig aConfig = null;
            UiMapComponetPanel aPanel = null;

            if (aWorldData.mappoints != null)
            {
                for (int n = 0; n < aWorldData.mappoints.Length; n++)
                {
                    aConfig = aWorldData.mappoints[n];
                    if (aConfig != null)
                    {
                        aPanel = SetupComponet(aConfig);
                        if (aPanel != null)
                        {
                            m_ltBaseComponets.Add(aPanel);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// World overview entries come from a static config, and only non-null configs that spawn
        /// become fixed icons.
        /// </summary>
        private void SetupWorldMapBaseComponets()
        {
            MapComponetConfig[] mapConfigs = WorldData.GetWorldMapConfig();
            if (mapConfigs == null)
            {
                return;
            }

            MapComponetConfig aConfig = null;
            UiMapComponetPanel aPanel = null;

            for (int i = 0; i < mapConfigs.Length; ++i)
            {
                aConfig = mapConfigs[i];
                if (aConfig != null)
                {
                    aPanel = SetupComponet(aConfig);
                    if (aPanel != null)
                    {
                        m_ltBaseComponets.Add(aPanel);
                    }
                }
            }
        }

        /// <summary>
        /// Scans every DemonTowerData row and compares its world id with the global current world
        /// id, so the result depends on where the player is, not on the world shown.
        /// </summary>
        private bool IsDemonTowerWorld()
        {
            IEnumerator<KeyValuePair<int, DemonTowerData>> etor = AData<DemonTowerData>.Dict.GetEnumerator();
            while (etor.MoveNext())
            {
                if (etor.Current.Value.world_id == CGameMaster.Instance.MoudlePlay.CurWorldId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Allied players are shown in demon tower worlds, world type 12 and the new union war;
        /// enemies only in the last two. The flags take effect on the next poll or added sprite.
        /// </summary>
        public void SetSameCampAndEnemyInMapDisplay() {
            IsShowSameCampPlayer = IsDemonTowerWorld() || IsUnionWarWorld() || CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle;
            IsShowEnemyCampPlayer = IsUnionWarWorld() || CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle;
   

        }
        //伏龙台
        private bool IsUnionWarWorld() {
            return m_aMoudlePlay.World.DatWorldTemplate.world_type == 12;
        }

        /// <summary>
        /// Linear scan of the new union war config. No config or no id list means no monster gets a
        /// countdown icon.
        /// </summary>
        private bool GetIsRebornCountDown(int nMonsterDataId) {
            NewUnionWarConfigData data = NewUnionWarConfigData.GetData();
            if (data != null && data.arrShowCountDownMonsterIds != null) {
                for (int i = 0; i < data.arrShowCountDownMonsterIds.Length;i++ ) {
                    if (data.arrShowCountDownMonsterIds[i] == nMonsterDataId) {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region 队伍变化
        private void OnTeamChange()
        {
            //清除引用
            ClearSpriteComponets();
        }

        #endregion


        // 直接显示单个地图
        public void Setup(int nWorldId)
        {
            // Clears the old map, its pools, subscriptions and world id before building the new
            // one.
            ReleaseMap();

            // The world id is stored before anything is built, since polling, nav target loading
            // and the self check all compare against it.
            m_nCurMapWorldId = nWorldId;
            // The pan is reset to the origin. _Foucus shifts the view relative to its current
            // offset, so it needs a known starting point.
            SetOffsetAndPos(Vector2.zero);

            string strMidMap = string.Empty;

            // The helper is built for every id, but only the scene branch calls its Setup. For id
            // 0 or below, conversions use a helper that was never set up.
            m_aMapHelper = new MapHelper(m_aMoudlePlay);
            // A positive id builds a scene map; 0 builds the world overview with team counts.
            // Negative ids build nothing but the texture and organ steps.
            if (nWorldId > 0)
            {
                m_aMapHelper.Setup(nWorldId);

                SetupSceneMapBaseComponets(m_aMapHelper.DatWorld);

                // The world data's midmap path is the texture shown under the icons. An empty path
                // hides the texture object.
                strMidMap = m_aMapHelper.DatWorld.midmap;

                // The radar follows live sprite add and remove events. The other map types show
                // only self and get everything else from server polling.
                if (MapType == E_MapType.Rader)
                {
                    m_aMoudlePlay.World.EventOnAddSprite += OnAddSprite;
                    m_aMoudlePlay.World.EventOnRemoveSprite += OnRemoveSprite;

                    // Sprites already in the world are added once, and later ones arrive through
                    // the events.
                    for (int i = 0; i < m_aMoudlePlay.World.SpriteList.Count; ++i)
                    {
                        OnAddSprite(m_aMoudlePlay.World.SpriteList[i]);
                    }
                }
                else
                {
                    // Self is shown only when viewing the world the player is in.
                    if (m_nCurMapWorldId == m_aMoudlePlay.World.DatWorldTemplate.iId)
                    {
                        //自己的位置
                        OnAddSprite(m_aMoudlePlay.World.Self);
                    }

                    // On the big map the self icon is m_aComponetSelf, and the view is centred on
                    // it once. The external map sets a focus icon in OnAddSprite instead.
                    if (m_aComponetSelf != null)
                    {
                        _Foucus(m_aComponetSelf.transform.localPosition);
                    }
                    // Polling runs for every scene map type except the radar, whether or not self
                    // is shown.
                    StartRefreshMapInfo();
                }
                //刷新当前链接点信息 过路点
                LoadNavTargetIcon();
                // Applied after the icons exist, so SetupAllComponetScale sizes them for the
                // opening zoom.
                Zoom(m_nInitScale);
            }
            else if (nWorldId == 0)
            {
                // The world overview only polls team positions and shows no texture, since
                // strMidMap stays empty.
                SetupWorldMapBaseComponets();
                StartRefreshMapTeamMemberInfo();
            }

            //地图贴图
            if (m_uiTextureMap != null)
            {
                if (!string.IsNullOrEmpty(strMidMap))
                {
                    m_uiTextureMap.gameObject.SetActive(true);
                    // The old texture is cleared so it is not shown while the new one loads.
                    // OnMapLoaded applies the result.
                    m_uiTextureMap.mainTexture = null;
                    m_strMapPath = strMidMap;
                    // The texture path is kept so ReleaseMap can release it when leaving the map.
                    ResourceManager.Instance.LoadResource(strMidMap, ResourceManager.E_ResourcePersistType.NeverRelease, OnMapLoaded);
                }
                else
                {
                    m_uiTextureMap.gameObject.SetActive(false);
                }
            }
            // Runs for every world id, including 0 and negative ones. The world type check inside
            // limits it to type 2.
            SetUpMapOrgan(nWorldId);
        }

        /// <summary>
        /// 加载传送机关点
        /// </summary>
        private void SetUpMapOrgan(int nWorldId)
        {
            // Only world type 2 loads dungeon organs. MoudlePlay is read here before the null
            // check on the next line.
            if (MoudlePlay.World.DatWorldTemplate.world_type != 2)
                return;
            if (MoudlePlay == null || MoudlePlay.LogicDungeon == null)
                return;
            // The dungeon model is looked up by the shown world id. Worlds with no model or organ
            // list add nothing.
            CDungeonOrganModel aModel = MoudlePlay.LogicDungeon.DungeonOrganLog.GetDungeonModel(nWorldId);
            if (aModel == null || aModel.OrganList == null)
            {
                return;
            }
            for (int i = 0; i < aModel.OrganList.Count; i++)
            {
                if (aModel.OrganList[i] == null)
                {
                    continue;
                }
                // The organ's cpos is already in the scene coordinates that SetupComponet
                // converts.
                MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_Organ, aModel.OrganList[i].cpos, E_MapComponetPositionType.ET_World);
                // SetupComponetIcon bypasses SetupComponet, so these organ icons get no click
                // handler and are kept in m_ltOrganComponets.
                UiMapComponetPanel aPanel = SetupComponetIcon(aConfig, aModel.OrganList[i]);
                if (aPanel != null)
                {
                    m_ltOrganComponets.Add(aPanel);
                }
            }
        }

        /// <summary>
        /// 去除头像
        /// </summary>
        private void OnRemoveSprite(CSprite aSprite)
        {
            // Only the first icon whose token matches the sprite is removed.
            for (int i = m_ltSpriteComponets.Count - 1; i >= 0; --i)
            {
                // The list is walked backwards, so RemoveAt does not shift the entries still to be
                // checked.
                if (m_ltSpriteComponets[i] != null
                    && m_ltSpriteComponets[i].CheckToken(aSprite))
                {
                    if (m_aFoucusComponet == m_ltSpriteComponets[i])
                    {
                        m_aFoucusComponet = null;
                    }

                    // The pool is looked up before Release so the item goes back to the pool it
                    // came from.
                    MemoryPool<UiMapComponetPanel> aPool = GetCurrentPools(m_ltSpriteComponets[i].StrPath);
                    m_ltSpriteComponets[i].Release();
                    if (aPool != null)
                    {
                        aPool.Despawn(m_ltSpriteComponets[i]);
                    }
                    m_ltSpriteComponets.RemoveAt(i);
                    break;
                }
            }

        }
        /// <summary>
        /// Returns the icon path for a radar monster. The monster data's legend takes priority,
        /// then one of three fixed SourceData rows chosen by monster level, and otherwise an empty
        /// string.
        /// </summary>
        private string GetMonsterIconId(CMonsterSprite aMonster) 
        {
            if (aMonster == null)
            {
                return string.Empty;
            }
            if (aMonster.DataMonster != null) { 
                 //优先显示配置
                if (!string.IsNullOrEmpty(aMonster.DataMonster.legend)) {
                    return aMonster.DataMonster.legend;
                }

                if(aMonster.DataMonster.eLevel == MonsterData.EType.er_enum_const_monster_type_light && AData<SourceData>.Dict.ContainsKey(91201240)){
                    return AData<SourceData>.Dict[91201240].SourcePath;
                }else if(aMonster.DataMonster.eLevel == MonsterData.EType.er_enum_const_monster_type_prime && AData<SourceData>.Dict.ContainsKey(91201241)){
                    return AData<SourceData>.Dict[91201241].SourcePath;
                }else if(aMonster.DataMonster.eLevel == MonsterData.EType.er_enum_const_monster_type_dire && AData<SourceData>.Dict.ContainsKey(91201242)){
                    return AData<SourceData>.Dict[91201242].SourcePath;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds an icon config for one sprite by type and spawns it with the sprite as paras[0].
        /// Types with no branch, and organs without mid-map entries, produce no config and no icon.
        /// </summary>
        private void OnAddSprite(CSprite aSprite)
        {
            if (aSprite == null)
                return;
            
            MapComponetConfig aConfig = null;

            // Organs need a template that is not hidden on this map type and a non-empty mid-map
            // list. Their position is converted to server space and its x and z become the map
            // position.
            if (aSprite.SpriteType == CSprite.ESpriteType.eTypeOrgan)
            {
                //传送点不在限制范围内
                COrganSpriteBase aOrgan = aSprite as COrganSpriteBase;
                if (aOrgan != null)
                {
                    if (aOrgan.TemplateData == null
                        ||GetIsHideByHideConfig(aOrgan.TemplateData.arrMapHideConfig))
                    {
                        return;
                    }

                    if (aOrgan.TemplateData.arrMidMap != null && aOrgan.TemplateData.arrMidMap.Length > 0)
                    {
                        Vector3 v3Pos = m_aMoudlePlay.World.GetServerPosByUnity(aOrgan.Position);
                        aConfig = new MapComponetConfig(E_MapComponetType.ET_Organ, new Vector2(v3Pos.x, v3Pos.z), E_MapComponetPositionType.ET_World);
                    }
                }
            }
            else if (aSprite.SpriteType == CSprite.ESpriteType.eTypeNPC)
            {
                CNpcSprite aNpc = aSprite as CNpcSprite;
                if (aNpc != null)
                {
                    // NPC and other non-self sprites are created at the origin here, with only the
                    // sprite and token attached. Only the self icon is placed in this method,
                    // through SetupComponetPos.
                    aConfig = new MapComponetConfig(E_MapComponetType.ET_Npc, Vector2.zero, E_MapComponetPositionType.ET_World);
                }
            }
            else if (aSprite.SpriteType == CSprite.ESpriteType.eTypeMonster)
            {
                //战盟入侵模式不精灵不需要走下面的流程 活动下限制副本刷新怪物 
                if (MapType != E_MapType.Rader)
                {
                    return;
                }
                if (aSprite is CMonsterSprite)
                {
                    CMonsterSprite aMonster = aSprite as CMonsterSprite;
                    if (null != aMonster.DataMonster && GetIsHideByHideConfig(aMonster.DataMonster.arrMapHideConfig))
                    {
                        return;
                    }
                }
                // Priority is union invade, then cross battle, then new union war. A countdown
                // icon needs the monster's data id in the new union war config, and every other
                // monster is a plain roam sprite.
                E_MapComponetType eType = E_MapComponetType.ET_RoamSprite;

                if (MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade)
                {
                    eType = E_MapComponetType.ET_RoamSpriteHigher;
                }
                else if (MoudlePlay.LogicCrossBattle.IsInCrossBattle) {
                    eType = E_MapComponetType.ET_CrossBattleBossPanel;
                }
                else if (MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle) {
                    CMonsterSprite aMonster = aSprite as CMonsterSprite;
                    if (aMonster != null  &&aMonster.DataMonster != null && GetIsRebornCountDown(aMonster.DataMonster.iId)) {
                        eType = E_MapComponetType.ET_CrossBattleCountDownPanel;
                    }
                }
                // GetMonsterIconId receives null when the sprite is not a CMonsterSprite and then
                // returns an empty path.
                aConfig = new MapComponetConfig(eType, Vector2.zero, E_MapComponetPositionType.ET_World,GetMonsterIconId(aSprite as CMonsterSprite));
            }
            else if (aSprite.SpriteType == CSprite.ESpriteType.eTypeRoamSprite)
            {
                //自己
                string strPath = string.Empty;
                // The self icon path comes from one fixed SourceData row. A missing row gives an
                // empty path, but the icon is still made.
                if (AData<SourceData>.Dict.ContainsKey(91201275))
                {
                    strPath = AData<SourceData>.Dict[91201275].SourcePath;
                }
                aConfig = new MapComponetConfig(E_MapComponetType.ET_RoamSprite, Vector2.zero, E_MapComponetPositionType.ET_World, strPath);
            }
            else if (aSprite.SpriteType == CSprite.ESpriteType.eTypePlayer ||
                    aSprite.SpriteType == CSprite.ESpriteType.eTypeOtherPlayer)
            {
                //玩家
                CPlayerSpriteBase aPlayer = aSprite as CPlayerSpriteBase;
                // Players who are not CPlayerSpriteBase fall through with a null config and get no
                // icon.
                if (aPlayer != null)
                {
                    // Team mates use the same icon id (91201276) as team members in the server
                    // poll.
                    if (MoudlePlay.TeamLogic.MyTeamInfo != null && MoudlePlay.TeamLogic.MyTeamInfo.IsInTeam(aSprite.SpriteId))
                    {
                        //自己的队伍显示为自己
                        string strPath = string.Empty;
                        if (AData<SourceData>.Dict.ContainsKey(91201276))
                        {
                            strPath = AData<SourceData>.Dict[91201276].SourcePath;
                        }
                        aConfig = new MapComponetConfig(E_MapComponetType.ET_RoamSprite, Vector2.zero, E_MapComponetPositionType.ET_World, strPath);
                    }
                    else
                    {
                        string strPath = string.Empty;
                        // If both flags are set, an enemy is checked last, so the enemy icon
                        // overwrites the ally one. Players with neither relation get an empty
                        // path.
                        if (m_bIsShowSameCampPlayer && aPlayer.BattleRelation == E_BattleRelation.Player)
                        {
                            SourceData aData = null;
                            if (AData<SourceData>.Dict.TryGetValue(91201908, out aData))
                            {
                                strPath = aData.SourcePath;
                            }
                        }

                        if (m_bIsShowEnemyCampPlayer && aPlayer.BattleRelation == E_BattleRelation.Enemy)
                        {
                            SourceData aData = null;
                            if (AData<SourceData>.Dict.TryGetValue(91201240, out aData))
                            {
                                strPath = aData.SourcePath;
                            }
                        }
                        aConfig = new MapComponetConfig(E_MapComponetType.ET_RoamSprite, Vector2.zero, E_MapComponetPositionType.ET_World, strPath);
                    }
                }
            }

            if (aConfig != null)
            {
                // The sprite itself is passed, which the roam sprite and higher roam sprite cases
                // require to be a CRoamSprite.
                UiMapComponetPanel aPanel = SetupComponet(aConfig, aSprite);
                if (aPanel == null)
                {
                    return;
                }

                // The token ties the icon to this sprite so OnRemoveSprite can find it through
                // CheckToken.
                aPanel.SetupCheckToken(aSprite);

                if (aSprite.SpriteType == CSprite.ESpriteType.eTypeRoamSprite)
                {
                    // On the radar and the external map, self becomes the focus icon and is placed
                    // right away. On the external map it is not added to the sprite list, so the
                    // periodic clear leaves it in place. On the big map it is stored as
                    // m_aComponetSelf and also kept out of that list.
                    if (MapType != E_MapType.BigMap)
                    {
                        //自己的位置
                        m_aFoucusComponet = aPanel;

                        Vector3 v3Pos = Vector3.zero;
                        if (aSprite != null)
                        {
                            // ToServer writes the server-space position into v3Pos, and the
                            // Vector3 overload of SetupComponetPos then takes its x and z.
                            MapConfig.Instance.ToServer(aSprite.Position, ref v3Pos);
                        }

                        SetupComponetPos(aPanel, v3Pos);

                        if (MapType == E_MapType.External)
                        {
                            return;
                        }
                    }
                    else
                    {
                        m_aComponetSelf = aPanel;
                        return;
                    }
                }

                // Every non-self icon, and self on the radar, goes into the sprite list, where
                // OnRemoveSprite, scaling and the dead and relive events can reach it.
                m_ltSpriteComponets.Add(aPanel);
            }
        }

        // 地图加载完成
        private void OnMapLoaded(string strPath, UnityEngine.Object obj)
        {
            // A failed load passes null and leaves the texture cleared.
            if (obj == null)
            {
                return;
            }

            // A texture that finishes loading after the panel is hidden is not applied.
            if (gameObject.activeSelf)
            {
                m_uiTextureMap.mainTexture = obj as Texture;
            }
        }

        // 地图组件内容点击
        private void OnComponetClick(MapComponetConfig aConfig)
        {
            // Link and world overview clicks both lead to a map change. Organ clicks are handled
            // separately below, and all three still reach EventComponetClick.
            if (aConfig.MapComponetType == E_MapComponetType.ET_Link || aConfig.MapComponetType == E_MapComponetType.ET_WorldMapPanel)
            {
                if (EventChangeMap != null)
                {
                    // For links and world-map entries, Paras[0] must hold the target world id as
                    // an int.
                    EventChangeMap(aConfig.Paras[0]);
                }
            }

            if (aConfig.MapComponetType == E_MapComponetType.ET_Organ)
            {
                if (EventPosClick != null)
                {
                    // Clicking an organ reports its scene position as a travel target on the
                    // current map.
                    EventPosClick(m_nCurMapWorldId, aConfig.V2Pos);
                }
            }

            if (EventComponetClick != null)
            {
                EventComponetClick(aConfig);
            }
        }

        /// <summary>
        /// Server positions in 3D use x and z for the map plane; y (height) is dropped.
        /// </summary>
        public void SetupComponetPos(UiMapComponetPanel aComponetPanel, Vector3 v3Pos)
        {
            SetupComponetPos(aComponetPanel, new Vector2(v3Pos.x, v3Pos.z));
        }
        /// <summary>
        /// Returns true when the two points differ by more than 0.01 on x or y. z is not compared,
        /// which suits map positions since they lie on a plane.
        /// </summary>
        bool CompareVc3(Vector3 lhs, Vector3 rhs)
        {
            Vector3 disV3 = rhs - lhs;
            if (Mathf.Abs(disV3.x) > 0.01f || Mathf.Abs(disV3.y) > 0.01f)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Converts a scene position to mapped space, moves the icon if needed and, for the focus
        /// icon, pans the view. A null panel does nothing.
        /// </summary>
        public void SetupComponetPos(UiMapComponetPanel aComponetPanel, Vector2 v2Pos)
        {
            if (aComponetPanel == null)
            {
                return;
            }
            // From here on v2Pos is in mapped space, which is what both the transform and the
            // focus routines expect.
            v2Pos = ConvertSceneToMapped(v2Pos);
            // Only writes the position when it moves more than 0.01 on x or y, which avoids
            // resetting the transform on every poll.
            if (this.CompareVc3(aComponetPanel.transform.localPosition, v2Pos))
            {
                aComponetPanel.transform.localPosition = v2Pos;
            }
            // The focused icon (self) drags the view with it: the radar recentres on it, while
            // other map types only push back near the edges.
            if (aComponetPanel == m_aFoucusComponet)
            {
                if (MapType == E_MapType.Rader)
                {
                    _Foucus(v2Pos);
                }
                else
                {
                    _MakeExternal(v2Pos);
                }
            }
        }

        // 场景坐标 <-> 映射坐标
        Vector2 ConvertMappedToScene(Vector2 v2Mapped)
        {
            // Without a MapHelper both directions return the origin. This is the case before the
            // first Setup.
            if (m_aMapHelper == null)
            {
                return Vector2.zero;
            }
            return m_aMapHelper.ConvertMappedToScene(v2Mapped);
        }
        Vector2 ConvertSceneToMapped(Vector2 v2Scene)
        {
            if (m_aMapHelper == null)
            {
                return Vector2.zero;
            }
            return m_aMapHelper.ConvertSceneToMapped(v2Scene);
        }

        /// <summary>
        /// Sets an absolute pan offset. Zoom and Setup use this, while focus routines use the
        /// relative variant.
        /// </summary>
        public void SetOffsetAndPos(Vector2 v2Offset)
        {
            if (null != m_uiScrollView)
            {
                m_uiScrollView.transform.localPosition = v2Offset;
                // NGUI needs clipOffset to be the negative of the scroll view position; otherwise
                // the clip area and the content drift apart.
                m_uiScrollView.panel.clipOffset = new Vector2(-v2Offset.x, -v2Offset.y);
            }
        }
        /// <summary>
        /// Adds the offset to the current scroll view position and keeps the clip offset in step. z
        /// is forced to 0.
        /// </summary>
        public void SetDisOffsetAndPos(Vector2 v2Offset) {
            if (null != m_uiScrollView)
            {
                Vector3 vector3Offset = new Vector3(m_uiScrollView.transform.localPosition.x + v2Offset.x,
                    m_uiScrollView.transform.localPosition.y + v2Offset.y,0);
                m_uiScrollView.transform.localPosition = vector3Offset;
                m_uiScrollView.panel.clipOffset = new Vector2(-vector3Offset.x, -vector3Offset.y);
            }
        }
        // 修正归位
        private Vector2 GetBouncedPos(Vector2 v2Offset)
        {
            if (null == m_uiScrollView)
            {
                return Vector2.zero;
            }
            v2Offset = new Vector2(v2Offset.x, v2Offset.y);

            float scale = m_widgetHost.transform.localScale.x;
            // Half of the scaled map size minus half of the visible panel is the furthest the view
            // can scroll on each axis. If the map is smaller than the panel this goes negative,
            // and the clamp then flips the offset sign.
            float panelW = m_widgetHost.width/2 * scale - m_uiScrollView.panel.width / 2;
            float panelH = m_widgetHost.height/2 * scale - m_uiScrollView.panel.height / 2;

            // X
            if (Mathf.Abs(v2Offset.x) > panelW)
            {
                if (v2Offset.x > 0)
                {
                    v2Offset.x = panelW;
                }
                else
                {
                    v2Offset.x = -panelW;
                }
            }
            // Y
            if (Mathf.Abs(v2Offset.y) > panelH)
            {
                if (v2Offset.y > 0)
                {
                    v2Offset.y = panelH;
                }
                else
                {
                    v2Offset.y = -panelH;
                }
            }
            return v2Offset;
        }

        // 缩放地图
        private void Zoom(float fScale)
        {
            // Needs both the host and the scroll view. The widget is fetched lazily because the
            // bounds check reads its size.
            if (null == m_objHost || null == m_uiScrollView)
            {
                return;
            }

            if (m_widgetHost == null && m_objHost != null)
            {
                m_widgetHost = m_objHost.GetComponent<UIWidget>();
                if (m_widgetHost == null)
                {
                    return;
                }
            }

            float scale = 1f;
            if (m_objHost != null)
            {
                scale = m_objHost.transform.localScale.x;
                // Zooming to the current scale returns early, so the offset and icon scales are
                // not touched.
                if (scale == fScale)
                {
                    return;
                }
                m_objHost.transform.localScale = new Vector3(fScale, fScale, 1f);
            }
            
            // Rescales the current scroll offset so the same map point stays under the view.
            // Example: offset 100 at scale 0.6 zoomed to 1.2 becomes 100 / 0.6 * 1.2 = 200, which
            // is then clamped by GetBouncedPos.
            Vector2 v2Offset = m_uiScrollView.transform.localPosition;
            v2Offset /= scale;
            v2Offset *= fScale;

            v2Offset = GetBouncedPos(v2Offset);
            SetOffsetAndPos(v2Offset);

            // Icons are resized after the new offset is set, so each keeps its on-screen size at
            // the new zoom.
            SetupAllComponetScale();

        }
        /// <summary>
        /// 设置地图上所有图标的缩放比例
        /// </summary>
        private void SetupAllComponetScale()
        {
            // Example: at a host scale of 0.6 each icon gets 1 / 0.6 ≈ 1.67, so its displayed size
            // matches scale 1.
            if (null != m_objHost)
            {
                // Icons get the inverse of the map scale so they keep the same on-screen size at
                // every zoom level.
                float nScale = 1.0f / m_objHost.transform.localScale.x;
                for (int i = 0; i < m_ltBaseComponets.Count; ++i)
                {
                    if (m_ltBaseComponets[i] != null)
                    {
                        m_ltBaseComponets[i].SetScale(nScale);
                    }
                }
                for (int i = 0; i < m_ltSpriteComponets.Count; ++i)
                {
                    if (m_ltSpriteComponets[i] != null)
                    {
                        m_ltSpriteComponets[i].SetScale(nScale);
                    }
                }
                if (m_aComponetSelf != null)
                {
                    m_aComponetSelf.SetScale(nScale);
                }
            }
        }
        /// <summary>
        /// Example with an initial scale of 0.6: from 1.2 the next step gives 1.0, and from 0.7 it
        /// gives about 0.583, which is clamped to 0.6.
        /// </summary>
        public void ZoomIn()
        {
            float fScale = 1f;
            if (m_objHost != null)
            {
                fScale = m_objHost.transform.localScale.x;
            }
            // Dividing shrinks the map. The lower limit is m_nInitScale, so the map can never be
            // made smaller than its opening scale.
            float nScale = fScale / 1.2f;
            if (nScale < m_nInitScale)
            {
                nScale = m_nInitScale;
            }
            Zoom(nScale);
        }
        /// <summary>
        /// Example: from 1.8 the step gives 2.16, which is clamped to 2. From 2 itself the result
        /// is 2 again, and Zoom returns early.
        /// </summary>
        public void ZoomOut()
        {
            float fScale = 1f;
            if (m_objHost != null)
            {
                fScale = m_objHost.transform.localScale.x;
            }
            // Each step grows the map by 20% and is capped at 2x.
            float nScale = fScale * 1.2f;
            if (nScale > 2f)
            {
                nScale = 2f;
            }
            Zoom(nScale);

        }

        // 获取NPC位置
        public Vector2 GetNPCPos(int nNpcId)
        {
            return Vector2.zero;
        }

        // 定位到自身
        public void Foucus(Vector2 v2PosScene)
        {
            // Public entry point that takes a scene position, converts it to mapped space and
            // recentres the view on it.
            Vector2 v2PosMap = ConvertSceneToMapped(v2PosScene);
            _Foucus(v2PosMap);
        }
        /// <summary>
        /// Compares all three axes with a tolerance of 1e-7 each, which is close to an exact float
        /// comparison.
        /// </summary>
        public bool IsSameVector( Vector3 v1 , Vector3 v2   )
        {
             if (Mathf.Abs(v1.x - v2.x) < 0.0000001  && Mathf.Abs(v1.y - v2.y) < 0.0000001
                 && Mathf.Abs(v1.z - v2.z) < 0.0000001)
             {
                 return true;
             }
      
            return false;
        }

        /// <summary>
        /// Scrolls so the given mapped point lands at the view centre: the point goes from
        /// icon-layer space to world space, then into the scroll view's parent space, and the
        /// negated result is added to the current scroll offset. Each call moves the view by that
        /// amount rather than setting an absolute position.
        /// </summary>
        private void _Foucus(Vector2 v2PosMapped)
        {
            Vector3 vPosWold = m_trsComponets.localToWorldMatrix.MultiplyPoint(new Vector3(v2PosMapped.x, v2PosMapped.y, 0f));
            //坐标系是互相build的 所以变化乘法顺序即可
            if (null != m_uiScrollView)
            {
                Vector3 vPosLocal = m_uiScrollView.transform.parent.worldToLocalMatrix.MultiplyPoint(vPosWold);
                // Example: if the point lands at (50, -20) in the scroll view's parent space, the
                // view shifts by (-50, 20), which brings that point to the origin of the parent
                // space.
                Vector2 v2Pos = new Vector2(-vPosLocal.x, -vPosLocal.y);

                SetDisOffsetAndPos(v2Pos);
            }
        }

        /// <summary>
        /// 外门传送点需要主动拉近距离，确保点击地图找不到路径时，会自动拉近距离寻路
        /// </summary>
        private void _MakeExternal(Vector2 v2PosMapped)
        {
            // Does not centre the point. It only pushes the view back when the point comes within
            // leastRestDis (80) of a panel edge, then clamps the view to its bounds.
            Vector3 vPosWold = m_trsComponets.localToWorldMatrix.MultiplyPoint(new Vector3(v2PosMapped.x, v2PosMapped.y, 0f));
            //坐标系是互相build的 所以变化乘法顺序即可
            if (null != m_uiScrollView)
            {
                // The point is expressed in the scroll view's parent space, whose origin is taken
                // as the panel centre for the edge distances below.
                Vector3 vPosLocal = m_uiScrollView.transform.parent.worldToLocalMatrix.MultiplyPoint(vPosWold);
                float panelW = m_uiScrollView.panel.width;
                float panelH = m_uiScrollView.panel.height;
                Vector2 bounceBackRestPos = new Vector2();
                float leastRestDis = 80;//使最远边界距离屏幕边界的距离
                //计算X轴方向拟回退距离
                Vector2 v2Pos = new Vector2(vPosLocal.x, vPosLocal.y);
                Vector2 v2PosMove = v2Pos - Vector2.zero;
                // Example: with a panel 600 wide and the point at x = 250, the allowed reach is
                // 300 - 80 = 220, so restX = 30 and the view shifts 30 toward the centre.
                float restX = Mathf.Abs(v2PosMove.x) - (panelW / 2 - leastRestDis);
                if (restX > 0)
                {//触发回退
                    // The shift is always opposite in sign to the point's side, so the point moves
                    // back inward.
                    if (v2Pos.x < 0)
                    {
                        bounceBackRestPos.x = restX;
                    }
                    else
                    {
                        bounceBackRestPos.x = -restX;
                    }
                }
                //计算Y轴方向拟回退距离
                float restY = Mathf.Abs(v2PosMove.y) - (panelH / 2 - leastRestDis);
                if (restY > 0)
                {//触发回退
                    if (v2Pos.y < 0)
                    {
                        bounceBackRestPos.y = restY;
                    }
                    else
                    {
                        bounceBackRestPos.y = -restY;
                    }
                }

                //设置反弹
                SetDisOffsetAndPos(bounceBackRestPos);
                // Clamps the view to its content so the push-back cannot scroll past the map edge.
                m_uiScrollView.RestrictWithinBounds(true, true, true, true);
            }
        }



        /// <summary>
        /// Icons are counter-rotated by the host rotation cached in Init, so they stay upright when
        /// the map is rotated.
        /// </summary>
        public void SetDefaultRotaion(UiMapComponetPanel aPanel)
        {
            if (aPanel != null)
            {
                aPanel.transform.localEulerAngles = new Vector3(0, 0, -m_fRotation);
            }
        }
        /// <summary>
        /// Gives one icon the inverse of the current host scale, the same rule
        /// SetupAllComponetScale applies to all icons.
        /// </summary>
        public void SetScale(UiMapComponetPanel aPanel)
        {
            if (aPanel != null)
            {
                //小地图显示个人坐标 大小不变
                float nScale = 1.0f / m_objHost.transform.localScale.x;
                aPanel.SetScale(nScale);
            }
        }
        /// <summary>
        /// Returns the given angle relative to the host's cached rotation. Example: 90 with a host
        /// rotation of 30 gives 60.
        /// </summary>
        public float SetRotation(float fRotation)
        {
            return fRotation - m_fRotation;
        }
        /// <summary>
        /// Moves the scroll view to the origin without touching the clip offset, unlike
        /// SetOffsetAndPos.
        /// </summary>
        public void SetScrollViewPositionZero()
        {
            if (null != m_uiScrollView)
            {
                m_uiScrollView.transform.localPosition = Vector3.zero;
            }
        }

        #region update_target
        /// <summary>
        /// Repeats the controller subscriptions from Init for a controller that may be new after
        /// entering a scene, and adds the small map's nav target event. Each is removed first so it
        /// is attached only once.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            if (null != MoudlePlay.World.SelfController)
            {
                MoudlePlay.World.SelfController.EventUpdateNavTargetAim -= UpdateNavTarget;
                MoudlePlay.World.SelfController.EventRemoverNavTargetAim -= RemoveNavTarget;
                MoudlePlay.World.SelfController.EventUpdateNavTargetAim += UpdateNavTarget;
                MoudlePlay.World.SelfController.EventRemoverNavTargetAim += RemoveNavTarget;
            }
            if (null != MoudlePlay.UISmallMap)
            {
                MoudlePlay.UISmallMap.EventUpdateNavTarget -= UpdateNavTarget;
                MoudlePlay.UISmallMap.EventUpdateNavTarget += UpdateNavTarget;
            }

            base.OnSelfEnterScene();
        }



        /// <summary>
        /// Cached Unity-space position of the first nav target icon, with y zeroed. Zero means "not
        /// computed yet".
        /// </summary>
        private Vector3 m_v3FirstNavTarget = Vector3.zero;

        /// <summary>
        /// Removes the first nav target icon once the reported position is within 3 units of it.
        /// Later icons are checked only after the first one is gone.
        /// </summary>
        void RemoveNavTarget(Vector3 pos)
        {
            if (m_ltNavTargetComponets.Count <=0)
            {
                return ;
            }
            // The first nav target's position in Unity space is cached and is reset to zero
            // whenever the target is removed or the list is cleared. A real target exactly at the
            // origin would therefore be recomputed on every call.
            if (m_v3FirstNavTarget == Vector3.zero)
            {
                // The icon's local position is mapped back to scene coordinates, and the scene y
                // goes into the Unity z axis, the same axis swap used elsewhere in this file.
                Vector2 vlocal = ConvertMappedToScene( (Vector2)m_ltNavTargetComponets[0].transform.localPosition );
                Vector3 vUnityTarget = Vector3.zero;
                vUnityTarget.x = vlocal.x;
                vUnityTarget.y = 0;
                vUnityTarget.z = vlocal.y;

                // The server-to-Unity conversion gives the position that is compared with the
                // reported Unity position.
                m_v3FirstNavTarget = MoudlePlay.World.GetUnityPosByServer(vUnityTarget);
                m_v3FirstNavTarget.y = 0;
            }

            pos.y = 0;
            // The target is removed only once the reported position comes within 3 units of it on
            // the ground plane (y is zeroed on both sides).
            if (Vector3.Distance(m_v3FirstNavTarget, pos) > 3)
            {
                return;
            }

            UiMapComponetPanel panel = m_ltNavTargetComponets[0];
            m_ltNavTargetComponets.Remove(panel);
            panel.Release();
            MemoryPool<UiMapComponetPanel> aPool = GetCurrentPools(panel.StrPath);
            if (aPool != null)
            {
                aPool.Despawn(panel);
            }
            m_v3FirstNavTarget = Vector3.zero;
        }
        /// <summary>
        /// Rebuilds the end-of-path icon for this map from the player's current path. It needs the
        /// controller and the world template, and otherwise does nothing.
        /// </summary>
        void LoadNavTargetIcon()
        {
            if (MoudlePlay == null || MoudlePlay.World == null || MoudlePlay.World.SelfController == null
                || MoudlePlay.World.DatWorldTemplate == null) {
                return;
            }
            // Without path parameters the destination world counts as 0, which takes the first
            // branch.
            int dstID = m_aMoudlePlay.World.SelfController.FindPathPara != null ? m_aMoudlePlay.World.SelfController.FindPathPara.DstWorldId : 0;
            // Two cases: the map is the current world, or no destination world is set, so the icon
            // marks the end of the current path. Otherwise the icon is shown only when the path
            // ends in this map and does not end at an NPC.
            if (m_nCurMapWorldId == MoudlePlay.World.DatWorldTemplate.iId  ||  dstID == 0)
            {
                //从当前地图到传送点
                List<Vector3> lstTargeters = MoudlePlay.World.SelfController.GetNavDirectionsAim();
                // Returns when there is no path or the panel shows the world map (id 0 or below).
                if(lstTargeters.Count <= 0 || m_nCurMapWorldId <= 0)
                {
                    return;
                }
                Vector3 v3END = Vector3.zero;
                // The last point of the path is the end target. It is converted to server space,
                // and SetupNavTargetIcon takes its x and z.
                v3END = m_aMoudlePlay.World.GetServerPosByUnity(lstTargeters[lstTargeters.Count - 1]);
                // The icon is made only when the controller reports that this path ends in the
                // current map.
                SetupNavTargetIcon(v3END, m_aMoudlePlay.World.SelfController.InFindPathEndMap);
            }
            else if (m_aMoudlePlay.World.SelfController.FindPathPara != null && m_aMoudlePlay.World.SelfController.FindPathPara.DstWorldId == m_nCurMapWorldId  
                  && m_aMoudlePlay.World.SelfController.FindPathPara.Type != E_FindPathType.Npc) {
                    Vector3 waypoint = Vector3.zero;
                    CFindPathParaBase param = m_aMoudlePlay.World.SelfController.FindPathPara;
                    // Only Unity and server position destinations carry a waypoint. Other types
                    // leave it at zero and no icon is shown.
                    if (param.Type == E_FindPathType.UnityPosition) {
                        CCPFindPath path = param as CCPFindPath;
                        waypoint = path.V3CP;
                    }else if (param.Type == E_FindPathType.ServerPosition) {
                        CSPFindPath spath = param as CSPFindPath;
                        waypoint = spath.GetClientPosition();
                    }
                    if(waypoint != Vector3.zero) {
                        SetupNavTargetIcon(m_aMoudlePlay.World.GetServerPosByUnity(waypoint), true);
                    }
            }
        }
        /// <summary>
        /// End targets use one fixed SourceData icon on a nav target panel. The icon is added to
        /// the nav target list so the clear and remove routines can reach it.
        /// </summary>
        void SetupNavTargetIcon(Vector3 pos, bool bEndTarget = false)
        {
            // Only end-point targets get an icon; other waypoints return without creating one.
            int spriteDataId = bEndTarget ? 91202152 : 0;
            if (spriteDataId == 0)
            {
                return;
            }
            string strPath = string.Empty;
            if (AData<SourceData>.Dict.ContainsKey(spriteDataId))
            {
                strPath = AData<SourceData>.Dict[spriteDataId].SourcePath;
            }
            MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_NavTargetPanel, new Vector2(pos.x, pos.z), E_MapComponetPositionType.ET_World, strPath);

            UiMapComponetPanel aPanel = SetupComponet(aConfig);
            if (aPanel != null)
            {
                m_ltNavTargetComponets.Add(aPanel);
            }
        }
        /// <summary>
        /// The icons are always cleared first. A true argument means the path changed and rebuilds
        /// them, and false just removes them.
        /// </summary>
        void UpdateNavTarget(bool isUpdate)
        {
            ClearNavTargetComponets();
            if (isUpdate)
            {
                LoadNavTargetIcon();
            }
        }

        #endregion


        //副本传送机关刷新地图图标
        private void DungeonMapAddOrganIcon(COrganSpriteBase organs,CDungeonOrganInfo organinfo)
        {
            if (this == null || organinfo == null)
                return;
            // The dungeon event supplies the organ info with its position, and the organ sprite
            // argument is not used.
            MapComponetConfig aConfig = new MapComponetConfig(E_MapComponetType.ET_Organ, organinfo.cpos, E_MapComponetPositionType.ET_World);

            UiMapComponetPanel aPanel = SetupComponetIcon(aConfig, organinfo);
            if (aPanel != null)
            {
                m_ltOrganComponets.Add(aPanel);
            }
        }
        /// <summary>
        /// Builds an organ icon directly from dungeon organ info with the organ panel's SetUp
        /// overload. Unlike SetupComponet it sets no click handler and does not apply the organ
        /// name flag.
        /// </summary>
        private UiMapComponetPanel SetupComponetIcon(MapComponetConfig aConfig, CDungeonOrganInfo organs)
        {
            UiMapComponetPanel aPanel = null;

            const string panelpath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_littleMapWindow/mainwindow_Markmodel_Organ.prefab";
            UiMapComponetOrganPanel ment = _SetupComponet<UiMapComponetOrganPanel>(panelpath);
            if (null == ment)
            {
                return null;
            }
            ment.SetUp(aConfig,organs);
            aPanel = ment;

            return aPanel;
        }

        /// <summary>
        /// Index 0 hides the icon on the radar, index 1 on the external map and index 2 on the big
        /// map; a value of 1 hides it. Arrays shorter than 3 never hide anything.
        /// </summary>
        private bool GetIsHideByHideConfig(int[] arrMapHideConfig) {
            //0小地图显示 1大地图搜索显示 2世界地图显示
            if (arrMapHideConfig != null && arrMapHideConfig.Length >= 3)
            {
                // Example: a config of {0, 1, 0} shows the icon on the radar and the big map but
                // hides it on the external map.
                if (MapType == E_MapType.Rader)
                {
                    return arrMapHideConfig[0] == 1;
                }
                else if (MapType == E_MapType.External)
                {
                    return arrMapHideConfig[1] == 1;
                }
                else if(MapType == E_MapType.BigMap){
                    return arrMapHideConfig[2] == 1;
                }
            }
            return false;
        }
    }
}
