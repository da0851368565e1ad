/*
 * Drives the popup for finding acupoints on a map. Opening it builds an ordered list of candidate
 * maps from treasure and chapter config, picks a starting map, asks the server for explore info
 * and subscribes to the find-acupoint logic's events. The window then moves through choosing a
 * compass, confirming it and choosing an organ area; SetCurrStateAndData works out the stage from
 * the current session and the chosen compass and reports it through EventStateChange.
 * ChooseMeterial runs the checks needed to start a search and may first send the player to another
 * map. Close undoes every subscription and resets the per-session fields.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    //找穴图存储多个地图信息及是否开启
    public class AcupointMapInfo
    {
        public int nMapId;
        private WorldData aData;
        public bool bOpenAccupoint;

        /// <summary>
        /// Looks the WorldData row up once and caches it. If the id is missing it logs an error and
        /// returns null, and because the cache stays null, every later call repeats the lookup and
        /// logs again.
        /// </summary>
        public WorldData TempLate
        {
            get
            {
                if ( aData == null && !AData<WorldData>.Dict.TryGetValue( nMapId, out aData ) )
                {
                    BLog.E( "World No Has " + nMapId );
                }
                return aData;
            }
        }
        public AcupointMapInfo( int _nMapId, bool _bOpenAccupoint )
        {
            nMapId = _nMapId;
            bOpenAccupoint = _bOpenAccupoint;
        }
    }
    /// <summary>
    /// UI logic for the acupoint map window. Area points and the find-acupoint session come from
    /// MoudlPlay.FindAcupointLogic, and the selected map is an index into m_ltAcupointMapList.
    /// </summary>
    public class UiFindAcupointMapLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public const string strFindAcupointMapPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/ui_DianxueMapWindow.prefab";
        public const string strFindAcupointAreaPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_DianxueDestinationModel.prefab";
        public const string strFindAcupointSelfPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_MYModel.prefab";
        public const string strFindAcupointCompassPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_dianxueitemModel.prefab";
        public const string strFindAcupointFlyPointPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_EFF_tuowei.prefab";
        public const string strFindAcupointFlyPointMasterPassivePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_EFF_bei_guangdian.prefab";
        public const string strFindAcupointFlyPointMasterActivePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_EFF_zhu_guangdian.prefab";
        public const string strFindAcupointSharePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_DianXueEntranceModle.prefab";
        public const string strFindAcupointAntiqueCollectPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxuMapWindow_AntiqueModel.prefab";
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        public CMoudlePlay MoudlPlay { get { return m_iMoudlePlay; } }
        public delegate void DelegateStateChange( EFindAcupointShowType eType, FindAcupointAreaOperateState oState );
        /// <summary>
        /// Raised with the stage and area display state each time SetCurrStateAndData runs, unless
        /// the stage is None.
        /// </summary>
        public DelegateStateChange EventStateChange;
        public Action<string, float> EventFengshuiMasterSay;
        public Action EventShowAllResult;
        public Action<FindAcupointAreaOperateState> EventFindAcupointArea;

        private List<FindAcupointAreaInfo> m_ltAreaInfoList;  // 找穴地图当中位置信息

        // 找穴类型状态
        public enum EFindAcupointShowType
        {
            None,
            ChooseMaterial,
            EnsureMaterial,
            ChooseOrgan,
            /// <summary>
            /// These names are aliases that share the values above: eUnUse and
            /// FindAcupointBaseBegin equal None, eInit and FindAcupointChest equal ChooseMaterial,
            /// eUserUI equals EnsureMaterial, and eResultShow equals ChooseOrgan. A switch over
            /// this enum cannot list an alias and its base name as separate cases.
            /// </summary>
            eUnUse = None,
            eResultShow = ChooseOrgan,
            eInit = ChooseMaterial,
            eUserUI = EnsureMaterial,
            FindAcupointBaseBegin = None,
            FindAcupointChest = ChooseMaterial,
        }
        /// <summary>
        /// Close resets this field to ChooseMaterial, so each opening starts at the
        /// compass-choosing stage.
        /// </summary>
        private EFindAcupointShowType m_eCurrType = EFindAcupointShowType.ChooseMaterial;
        private UiItemBackpackTipsLogic m_iBackpackTips;

        /// <summary>
        /// The compass item the player has picked. Null means none is picked, and
        /// SetCurrStateAndData then stays at ChooseMaterial.
        /// </summary>
        RENLABEX.Game.CItemBaseInfo m_aCurrChooseCompass;

        private UiFindingAcupointMapDetailLogic mapDetailLogic;
        private UiFindingAcupointShareLogic shareLogic;

        public UiFindAcupointMapLogic( CMoudlePlay iMoudle )
        {
            m_iMoudlePlay = iMoudle;
        }

        public List<FindAcupointAreaInfo> AreaInfoList
        {
            get { return MoudlPlay.FindAcupointLogic.CurMapPoints; }
        }
        public CTeamTargetFindAcupoint FindAcupointTarget
        {
            get { return MoudlPlay.FindAcupointLogic.FindAcupointInfo; }
        }
        public EFindAcupointShowType     CurrType { get { return m_eCurrType; } }

        #region 技术地图切换


        /// <summary>
        /// Organ sprite ids of the areas the last area-list refresh reported. HandleStartFind fills
        /// it from every current map point when the refresh carries no list.
        /// </summary>
        public int[] ChangedAreaList  { get; private set; }

        /// <summary>
        /// Flat list of maps from every find-acupoint treasure entry, in sorted chapter order.
        /// InitChangMap rebuilds it on each Open, and the up, down and selected properties all
        /// index into it.
        /// </summary>
        private List<AcupointMapInfo> m_ltAcupointMapList;
        private int m_nSelectMapIndex ;
        /// <summary>
        /// Returns null when the index is outside the list, so callers such as IsCompassCanUse and
        /// ChooseMeterial treat a null here as "no map selected".
        /// </summary>
        public AcupointMapInfo aSelectMapInfo
        {
            get {
                if ( m_ltAcupointMapList.Count > m_nSelectMapIndex && m_nSelectMapIndex >= 0 )
                {
                    return m_ltAcupointMapList[m_nSelectMapIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// The map one position before the selection (index minus one). It is null at the start of
        /// the list.
        /// </summary>
        public AcupointMapInfo aUpMapInfo
        {
            get
            {
                int index = m_nSelectMapIndex - 1;
                if ( m_ltAcupointMapList.Count> index && index >= 0 )
                {
                    return m_ltAcupointMapList[index];
                }
                return null;
            }
        }
        /// <summary>
        /// The map one position after the selection (index plus one). It is null at the end of the
        /// list.
        /// </summary>
        public AcupointMapInfo aDownMapInfo
        {
            get
            {
                int index = m_nSelectMapIndex + 1;
                if ( m_ltAcupointMapList.Count > index  && index>=0)
                {
                    return m_ltAcupointMapList[index];
                }
                return null;
            }
        }

        #endregion

        /// <summary>
        /// A second Open while showing closes first, which releases the subscriptions, then opens
        /// again. If no map list can be built, the window does not open at all. The handlers added
        /// here are removed in Close, so each Open needs a matching Close.
        /// </summary>
        public override void Open()
        {
            if ( IsShowing )
            {
                Close();
            }
            if ( !InitChangMap() )
            {
                return;
            }
            // The regular world map window is closed so that only one of the two map views is
            // shown.
            if ( MoudlPlay.UIMap.IsShowing )
            {
                MoudlPlay.UIMap.Close();
            }
            AddNeedResources( strFindAcupointMapPath, BomberUiLogicBase.TUiResourceType.EUi, false );
            AddNeedResources( strFindAcupointAreaPath, BomberUiLogicBase.TUiResourceType.EPanel, false );
            AddNeedResources( strFindAcupointSelfPath, BomberUiLogicBase.TUiResourceType.EPanel, false );
            AddNeedResources( strFindAcupointCompassPath, BomberUiLogicBase.TUiResourceType.EPanel, false );
            AddNeedResources( strFindAcupointFlyPointPath, BomberUiLogicBase.TUiResourceType.EPanel, false );
            AddNeedResources(strFindAcupointSharePath, TUiResourceType.EPanel, false);
            AddNeedResources(strFindAcupointAntiqueCollectPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources( strFindAcupointFlyPointMasterPassivePath, BomberUiLogicBase.TUiResourceType.EPanel, false );
            AddNeedResources( strFindAcupointFlyPointMasterActivePath, BomberUiLogicBase.TUiResourceType.EPanel, false );
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointAreaResult += HandleAreaChoosed;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointAreaListFresh += HandleStartFind;
            // Requests explore info from the server. The replies are expected to come back through
            // the FindAcupointLogic events subscribed just above.
            ATPackage.Instance.SendToServer( new CRequestExploreInfoMsg885(), m_iMoudlePlay.Master.NetGame );
            base.Open();
        }

        /// <summary>
        /// Builds m_ltAcupointMapList and picks m_nSelectMapIndex. It returns false, and Open then
        /// aborts, when the chapter order config is empty, when there is no treasure data, when no
        /// open chapter adds a map, or when the list ends up empty.
        /// </summary>
        private bool InitChangMap()
        {
            List<int> arrAcupointChapter = GameConfigData.Get().ArrAcupointChapter;
            if ( arrAcupointChapter == null || arrAcupointChapter.Count == 0 )
            {
                BLog.E( this, "GameConfigData chapter_order is Null !!!!!" );
                return false;
            }
            if ( m_ltAcupointMapList == null )
            {
                m_ltAcupointMapList = new List<AcupointMapInfo>();
            }
            else
            {
                m_ltAcupointMapList.Clear();
            }
            List<TreasureData> arrTreasureInfo = TreasureData.GetTreasureDataByType( TreasureDataType.FindAcupoint );
            if ( arrTreasureInfo == null )
            {
                return false;
            }

            // Sorts treasures by where their chapter_id sits in the configured chapter order, with
            // ties broken by ascending iId. For example, with an order of [5,3], chapter 5 has
            // index 0 and chapter 3 has index 1, so all chapter 5 entries come first. IndexOf
            // returns -1 for chapters that are not listed.
            arrTreasureInfo.Sort( ( TreasureData x, TreasureData y ) =>
            {
                int indexX = arrAcupointChapter.IndexOf( x.chapter_id );
                int indexY = arrAcupointChapter.IndexOf( y.chapter_id );
                if ( indexX != indexY )
                {
                    if ( indexX < indexY ) return -1;
                    else if ( indexX > indexY ) return 1;
                }
                else
                {
                    if ( indexX == -1 && indexY != -1 )
                    {
                        return 1;
                    }
                    else if ( indexY == -1 && indexX != -1 )
                    {
                        return -1;
                    }
                    else if ( x.iId < y.iId )
                    {
                        return -1;
                    }
                    else if ( x.iId > y.iId )
                    {
                        return 1;
                    }
                }
                return 0;
            } );

            List<int> acupointMapIdList = null;
            bool bOpenChapter = false;
            // Count of maps in the list right after the latest open chapter processed before the
            // current world was found. It ends up one past that chapter's last map, which is where
            // the fallback search below starts.
            int nLastOpenedMapIndex = 0;
            bool bHasInitSelectMap = false;
            int curWorldId = MoudlPlay.CurWorldId;
            for ( int i = 0; i < arrTreasureInfo.Count; i++ )
            {
                acupointMapIdList = arrTreasureInfo[i].GetFindAcupointMapId();
                if ( acupointMapIdList != null )
                {
                    bOpenChapter = MoudlPlay.LogicTreasure.IsOpenChapterById( arrTreasureInfo[i].chapter_id );
                    for ( int j = 0; j < acupointMapIdList.Count; j++ )
                    {
                        // The current world only counts if its chapter is open. There is no break,
                        // so if the world appears more than once, the last match wins.
                        if ( acupointMapIdList[j] == curWorldId && bOpenChapter )
                        {
                            m_nSelectMapIndex = m_ltAcupointMapList.Count;
                            bHasInitSelectMap = true;
                        }
                        m_ltAcupointMapList.Add( new AcupointMapInfo( acupointMapIdList[j], bOpenChapter ) );
                    }
                    if ( bOpenChapter && !bHasInitSelectMap )
                    {
                        nLastOpenedMapIndex = m_ltAcupointMapList.Count;
                    }
                }
            }
            // Fallback when the player is not standing on an open acupoint map. It walks backward
            // from the end of the last open chapter and picks the first map whose fjdx_fengshui
            // requirement the role's level meets. For example, with open maps [101,102] followed
            // by a closed chapter, nLastOpenedMapIndex is 2, so index 1 is tried first and then
            // index 0.
            if ( !bHasInitSelectMap )
            {
                // Zero means no open chapter contributed any map, so a notice is shown and the
                // window stays closed.
                if ( nLastOpenedMapIndex == 0 )
                {
                    m_iMoudlePlay.ShowNotice( 90099707, (int)ENoticeShowType.TOP_TIPS );
                    return false;
                }
                WorldData aData = null;
                int nFengshui = MoudlPlay.RoleInfo.FengShuiLevel;
                for ( int i = nLastOpenedMapIndex-1; i>=0; i-- )
                {
                    if ( AData<WorldData>.Dict.TryGetValue( m_ltAcupointMapList[i].nMapId, out aData ) && aData != null
                            && aData.fjdx_fengshui <= nFengshui )
                    {
                        m_nSelectMapIndex = i;
                        break;
                    }
                }
            }
            return m_ltAcupointMapList.Count > 0;
        }

        /// <summary>
        /// Runs once the prefab resources have loaded. It sets the first stage, choosing
        /// ShowUncompleted when the window was opened through Open(true). It then refreshes the
        /// tips and applies any compass id passed in Paras.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            SetCurrStateAndData( m_bIsShowNotice ? FindAcupointAreaOperateState.ShowUncompleted : FindAcupointAreaOperateState.ShowDefault );
            m_iMoudlePlay.FindAcupointLogic.UIFindingAcupointTips.RefreshUi();
            LoadAnalyseParas();
        }
        private bool m_bIsShowNotice;

        /// <summary>
        /// Stores the notice flag before opening, because DesignerLoadFinish reads it later. Close
        /// clears it again.
        /// </summary>
        public void Open( bool isShowNotice )
        {
            m_bIsShowNotice = isShowNotice;
            Open();
        }
        #region 数据分析

        private int nSelectMapId;
        /// <summary>
        /// Prefers nPara1 as the map id and falls back to nPara2 when nPara1 is not positive. If
        /// that id is in the list, it overrides the selection InitChangMap chose. An id that is not
        /// in the list leaves the selection unchanged.
        /// </summary>
        public override void AnalyseParas( int nPara1, int nPara2 )
        {
            int nMapId = nPara1 > 0 ? nPara1 : nPara2;
            if ( nMapId > 0 )
            {
                nSelectMapId = nMapId;
                for ( int i = 0; i < m_ltAcupointMapList.Count; i++ )
                {
                    if ( nSelectMapId == m_ltAcupointMapList[i].nMapId )
                    {
                        m_nSelectMapIndex = i;
                        break;
                    }
                }
            }
            base.AnalyseParas( nPara1, nPara2 );
        }

        #endregion




        #region 切换地图

        /// <summary>
        /// Moves the selection by one, with up meaning the previous index. It returns true only
        /// when it actually moved. It returns false without a notice at either end of the list, and
        /// with a notice when the target map's chapter is not open.
        /// </summary>
        public bool bChangeMap( bool bUp )
        {
            int changeIndex = bUp ? -1 : 1;
            int index = m_nSelectMapIndex + changeIndex;
            if ( m_ltAcupointMapList.Count > index && index>=0 && m_ltAcupointMapList[index]!=null )
            {
                if ( !m_ltAcupointMapList[index].bOpenAccupoint )
                {
                    MoudlPlay.ShowNotice( 90099606, (int)ENoticeShowType.TOP_TIPS );
                    return false;
                }
                m_nSelectMapIndex = index;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Paras[1] holds a compass model id. When the player has that item, it is selected and the
        /// search is started right away with isFirst set to true, so the team check still runs.
        /// </summary>
        private void LoadAnalyseParas()
        {
            if ( Paras != null && Paras.Length >= 2 )
            {
                int nCompassId = (int)Paras[1];
                if ( nCompassId != 0 )
                {
                    CItemBaseInfo aInfo = m_iMoudlePlay.ItemLogic.GetNormalItemByModelId( nCompassId );
                    if ( aInfo != null )
                    {
                        HandleChooseItem( aInfo );
                        ChooseMeterial( isFirst:true );
                    }
                }
            }
        }

        #endregion
        #region unity操作
        public void ShowMapDetail()
        {
            MapDetailLogic.SetupParas();
            MapDetailLogic.Open();
        }


        #endregion
        #region 信息更新

        public void ShowShareInfo( FindAcupointShareInfo info)
        {
            ShareLogic.Open(info);
        }

        /// <summary>
        /// Closes the window when a find attempt fails. The result type is not examined.
        /// </summary>
        private void HandleFindFail( CLogicTeam.E_FindAcupointResultType eType )
        {
            Close();
        }

        public void FindAcupointFinsh()
        {
            if ( MoudlPlay.ChapterProgressMainLogic.IsShowing )
            {
                MoudlPlay.ChapterProgressMainLogic.Close();
            }
            Close();
        }

        /// <summary>
        /// Called with a success flag and a world id. Success redraws every area through
        /// SetCurrStateAndData, and failure does nothing.
        /// </summary>
        void HandleStartFind( bool bSuccess, int nWorldId )
        {
            if ( bSuccess )
            {
                SetCurrStateAndData( FindAcupointAreaOperateState.ShowAll );
            }
        }
        /// <summary>
        /// Only a successful area choice raises EventShowAllResult. The sprite id is not used here.
        /// </summary>
        void HandleAreaChoosed( bool bSuccess, int nSpriteId )
        {
            if ( bSuccess )
            {
                if ( EventShowAllResult != null )
                {
                    EventShowAllResult();
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates the activity tip lazily and reuses it afterwards. The callback it passes closes
        /// this map window.
        /// </summary>
        public void OpenActivityParamUi( int nActivity)
        {
            if ( m_aActivetyTips == null )
            {
                m_aActivetyTips = new UiActivtyTipLogic( m_iMoudlePlay );
            }
            m_aActivetyTips.Open( nActivity, () => {Close();}, false );
        }

        /// <summary>
        /// Handles an area-list refresh. A null list means a plain refresh: the ids are rebuilt
        /// from the current map points and the state is ShowDefault. A non-null list is stored as
        /// it is and shown as ShowActive. If both the list and CurMapPoints are null,
        /// ChangedAreaList becomes null.
        /// </summary>
        void HandleStartFind( int[] ltAreaList )
        {
            if ( ltAreaList == null && MoudlPlay.FindAcupointLogic.CurMapPoints != null )
            {
                ChangedAreaList = new int[MoudlPlay.FindAcupointLogic.CurMapPoints.Count];
                for ( int i = 0; i < MoudlPlay.FindAcupointLogic.CurMapPoints.Count; i++ )
                {
                    ChangedAreaList[i] = MoudlPlay.FindAcupointLogic.CurMapPoints[i].organSprId;
                }
            }
            else
            {
                ChangedAreaList = ltAreaList;
            }

            FindAcupointAreaOperateState state = FindAcupointAreaOperateState.ShowDefault;
            if ( ltAreaList != null )
            {
                state = FindAcupointAreaOperateState.ShowActive;
            }

            SetCurrStateAndData( state );
        }
        #region 操作

        /// <summary>
        /// Replaces any existing backpack tips window with a new one. The -= before += keeps
        /// HandleChooseItem from being subscribed twice.
        /// </summary>
        void InitBackpackTipsLogic()
        {
            if ( m_iBackpackTips != null )
            {
                m_iBackpackTips.Close();
                m_iBackpackTips = null;
            }

            m_iBackpackTips = new UiItemBackpackTipsLogic( m_iMoudlePlay );
            m_iBackpackTips.EventChooseItem -= HandleChooseItem;
            m_iBackpackTips.EventChooseItem += HandleChooseItem;
        }

        /// <summary>
        /// Stores the chosen compass and redraws every area. When it replaces a compass that was
        /// already chosen, it also raises an EnsureMaterial event. A null item is ignored and
        /// leaves the current choice in place. It returns true in every case.
        /// </summary>
        public bool HandleChooseItem( CItemBaseInfo aItemInfo )
        {
            if ( aItemInfo != null )
            {
                bool isStateChange = m_aCurrChooseCompass != null;
                m_aCurrChooseCompass = aItemInfo;
                SetCurrStateAndData( FindAcupointAreaOperateState.ShowAll );
                if ( isStateChange && EventStateChange != null )
                {
                    EventStateChange( EFindAcupointShowType.EnsureMaterial, FindAcupointAreaOperateState.ShowAll );
                }
            }

            return true;
        }

        /// <summary>
        /// Works out the current stage. With no session, or a session not in the Continue state,
        /// the stage is EnsureMaterial if a compass is chosen and ChooseMaterial otherwise. A
        /// session in the Continue state gives ChooseOrgan. When m_iMoudlePlay is null, the
        /// previous stage is kept. The backpack tips window and EventStateChange are then updated
        /// with the result.
        /// </summary>
        void SetCurrStateAndData( FindAcupointAreaOperateState oState = FindAcupointAreaOperateState.ShowAll )
        {
            if ( m_iMoudlePlay!= null)
            {
                CTeamTargetFindAcupoint findAcuppoint = null;
                if ( m_iMoudlePlay.FindAcupointLogic != null )
                {
                    if ( m_iMoudlePlay.FindAcupointLogic.FindAcupointInfo != null )
                    {
                        findAcuppoint = m_iMoudlePlay.FindAcupointLogic.FindAcupointInfo;
                    }
                }

                if ( findAcuppoint == null || findAcuppoint.State != E_FindAcupointState.E_FindAcupointContinue )
                {
                    if ( CurrChooseCompass != null )
                    {
                        m_eCurrType = UiFindAcupointMapLogic.EFindAcupointShowType.EnsureMaterial;
                    }
                    else
                    {
                        m_eCurrType = EFindAcupointShowType.ChooseMaterial;
                        // Shows a notice when no compass is chosen and no usable compass exists
                        // for the selected map. This also covers the case where no map is
                        // selected, because the list is then null.
                        var list = GetFindAcupointCompassList( true );
                        if ( m_aCurrChooseCompass == null && (list == null|| list.Count <= 0))
                        {
                            m_iMoudlePlay.ShowNotice( 90090916, (int)ENoticeShowType.TOP_TIPS );
                        }
                    }
                }
                else
                {
                    m_eCurrType = UiFindAcupointMapLogic.EFindAcupointShowType.ChooseOrgan;
                }
            }

            if ( m_iBackpackTips != null )
            {
                m_iBackpackTips.SetWindow( m_eCurrType == EFindAcupointShowType.ChooseMaterial, false );
            }

            if ( m_eCurrType != EFindAcupointShowType.None && EventStateChange != null )
            {
                EventStateChange( m_eCurrType, oState );
            }
        }
        /// <summary>
        /// The message is dropped when the window is not showing or nobody listens to the event.
        /// </summary>
        public void SendMasterSay(string say, float time )
        {
            if( IsShowing && EventFengshuiMasterSay!= null)
            {
                EventFengshuiMasterSay( say, time );
            }
        }
        /// <summary>
        /// Returns a notice code, where 0 means the compass can be used. With no selected map it
        /// also returns 0, and ChooseMeterial treats that as usable.
        /// </summary>
        public int IsCompassCanUse( CItemBaseInfo aInfo )
        {
            if ( aSelectMapInfo == null )
            {
                return 0;
            }
            return m_iMoudlePlay.FindAcupointLogic.IsCompassCanUse( aInfo, aSelectMapInfo.nMapId );
        }
        public List<CItemBaseInfo> GetFindAcupointCompassList(bool bOnlyCanUse)
        {
            if ( aSelectMapInfo == null )
            {
                return null;
            }
            return m_iMoudlePlay.FindAcupointLogic.GetFindAcupointCompassList( aSelectMapInfo.nMapId,bOnlyCanUse );
        }
        /// <summary>
        /// Sorts the shared list in place: null entries first, then the rest by quality from high
        /// to low.
        /// </summary>
        public List<FindAcupointShareInfo> GetShareList()
        {
            List<FindAcupointShareInfo> ls = m_iMoudlePlay.FindAcupointLogic.ShareInfos;
            ls.Sort( ( FindAcupointShareInfo x, FindAcupointShareInfo y ) =>
            {
                return x != null ? ( y !=  null ? x.quality.CompareTo( y.quality ) * -1 : 1 ) : ( y != null ? -1:0 );
            } );
            return ls;
        }
        /// <summary>
        /// Asks the server for help only while at least one area is still hidden. Otherwise the
        /// master shows a line of text for 2 seconds.
        /// </summary>
        public void FengshuiHelp()
        {
            bool candraw = false;
            for ( int i = 0; i < AreaInfoList.Count; i++ )
            {
                if ( AreaInfoList[i].state == FindAcupointAreaState.Hide )
                {
                    candraw = true;
                }
            }
            if ( candraw )
            {
                CRequestFengShuiHelpMsg887 clientMsg = new CRequestFengShuiHelpMsg887();
                ATPackage.Instance.SendToServer( clientMsg, m_iMoudlePlay.Master.NetGame );
            }
            else
            {
                SendMasterSay(CTools.GetTextByStrID( 90095922 ), 2);
            }
        }

        /// <summary>
        /// Starts a search with the given compass, or with the current one when info is null. The
        /// checks run in order: the compass can be used, there is enough physical strength, the
        /// feng shui level is high enough, team handling is done, and the player is on the right
        /// map. Any failure shows a prompt and stops. isFirst is true only on the first pass, and
        /// the team flow calls back with false so it does not loop.
        /// </summary>
        public void ChooseMeterial( CItemBaseInfo info = null, bool isFirst = true )
        {
            if (aSelectMapInfo == null)
            {
                return;
            }
            CItemBaseInfo aItemInfo = info != null ? info : m_aCurrChooseCompass;
            if (m_iMoudlePlay != null && m_iMoudlePlay.FindAcupointLogic != null)
            {
                int nCode = IsCompassCanUse( aItemInfo );
                if ( nCode != 0 )
                {
                    MoudlPlay.ShowNotice( nCode);
                    return;
                }
                // 如果体力不足，弹出窗口提示去购买体力
                if (  aSelectMapInfo.TempLate.nFindAcupointNeedPhysical > MoudlPlay.RoleInfo.Physical )
                {
                    int m_nItemid = 0;
                    // If a fast-use stamina item is available, the prompt offers to use it.
                    // Otherwise it offers to buy stamina.
                    if ( CTools.GetHasFastUseItem( GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid ) && m_nItemid != 0 )
                    {
                        CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox( 90200024, () => EnShowUseBagItemTili( m_nItemid ), "" );
                        return;
                    }
                    MoudlPlay.UiMessageBoxLogic.OpenAskBox( 90161216,
                                    EnSureToBuyPhysical,
                                    "");
                    return;
                }
                if ( aSelectMapInfo.TempLate != null && MoudlPlay.RoleInfo.FengShuiLevel < aSelectMapInfo.TempLate.fjdx_fengshui )
                {
                    MoudlPlay.ShowNotice( CTools.GetTextByStrID( 90099300 ), (int)ENoticeShowType.TOP_TIPS, true, false );
                    return;
                }
                if ( MoudlPlay.TeamLogic.HaveTeam && isFirst )
                {
                    // Captures the item that was resolved above, so the retry after the team check
                    // uses the same compass even when info was null.
                    Action action = () =>
                    {
                        ChooseMeterial( aItemInfo, false );
                    };
                    //verify and open team
                    m_iMoudlePlay.TeamLogic.EnterSingleCopy(action, 90175730);
                    return;
                }
                // When the player is on another map, the compass is recorded and the player is
                // sent to the selected map once they confirm. ChangingMapFinish sends the item
                // selection after they enter the scene. The -= before += keeps the handler from
                // being added twice.
                if ( m_iMoudlePlay.CurWorldId != aSelectMapInfo.nMapId )
                {
                    MoudlPlay.UiMessageBoxLogic.OpenAskBox( CTools.GetTextByStrID( 90099301, aSelectMapInfo.TempLate.name ),
                        () =>
                        {
                            // This runs later, when the player confirms the box, so it checks
                            // again that a map is still selected and the window is still showing.
                            if ( aSelectMapInfo != null && IsShowing )
                            {
                                HandleChooseItem( info );
                                MoudlPlay.SendTransmitToWorldMsg( aSelectMapInfo.nMapId );
                                MoudlPlay.World.EventSelfEnterScene -= ChangingMapFinish;
                                MoudlPlay.World.EventSelfEnterScene += ChangingMapFinish;
                            }
                        },
                        "" );
                    return;
                }
                HandleChooseItem( info);
                if ( CurrChooseCompass != null)
                {
                    MoudlPlay.FindAcupointLogic.FindAcupointSelectItem( aItemInfo.nModelId );
                }
            }
        }

        /// <summary>
        /// Opens the item detail view for the fast-use stamina item so the player can use it from
        /// there.
        /// </summary>
        private void EnShowUseBagItemTili( int itemid )
        {
            var logic = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
            var item = CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId( itemid );
            logic.OpenWithItemInfo( item, true, false, false, item.aModelData.CanSell, true, true );
        }

        /// <summary>
        /// Does nothing when no target is configured for buying stamina.
        /// </summary>
        private void EnSureToBuyPhysical()
        {
            GotoUI gotoUi = GameConfigData.Get().aUiGoToTili;
            if ( gotoUi != null )
            {
                MoudlPlay.OpenUiForType( gotoUi.eType, gotoUi.nPara1, gotoUi.nPara2 );
            }
        }

        /// <summary>
        /// A one-shot handler: it unsubscribes itself first, then sends the chosen compass's iId to
        /// start the search on the new map.
        /// </summary>
        void ChangingMapFinish()
        {
            if ( MoudlPlay.World != null )
            {
                MoudlPlay.World.EventSelfEnterScene -= ChangingMapFinish;
            }
            if ( CurrChooseCompass!=null && MoudlPlay.FindAcupointLogic != null  )
            {
                MoudlPlay.FindAcupointLogic.FindAcupointSelectItem( CurrChooseCompass.iId );
            }
        }

        // 选定找穴区域
        public void ChooseArea( FindAcupointAreaInfo aInfo )
        {
            if ( m_iMoudlePlay != null && m_iMoudlePlay.FindAcupointLogic != null )
            {
                m_iMoudlePlay.FindAcupointLogic.FindAcupointSelectArea( aInfo.organSprId );
            }
        }

        /// <summary>
        /// Takes one of the chosen compass back out of the backpack tips' use slot and clears the
        /// choice. Unless a session is continuing, this returns the stage to ChooseMaterial.
        /// </summary>
        public void ReChoose()
        {
            if ( m_iBackpackTips != null )
            {
                m_iBackpackTips.RemoveUseItem( m_aCurrChooseCompass, 1 );
            }
            m_aCurrChooseCompass = null;
            SetCurrStateAndData( FindAcupointAreaOperateState.ShowAll );

        }
        /// <summary>
        /// Exposes the item's model data rather than the item itself. It is null when no compass is
        /// chosen.
        /// </summary>
        public ItemBaseData CurrChooseCompass
        {
            get
            {
                if ( m_aCurrChooseCompass != null )
                {
                    return m_aCurrChooseCompass.aModelData;
                }
                return null;
            }
        }



        #endregion


        #region 方位轮盘
        UiActivtyTipLogic m_aActivetyTips;
        #endregion

        #region 生命周期(重载)
        /// <summary>
        /// Resets every per-session field and removes the handlers added in Open and
        /// ChooseMeterial. It closes the child windows and drops them, so the next use builds fresh
        /// ones. The tips refresh runs after base.Close.
        /// </summary>
        public override void Close()
        {
            m_aCurrChooseCompass = null;
            m_bIsShowNotice = false;
            nSelectMapId = 0;
            m_eCurrType = EFindAcupointShowType.ChooseMaterial;
            if ( m_iBackpackTips != null )
            {
                m_iBackpackTips.EventChooseItem -= HandleChooseItem;
                m_iBackpackTips.Close();
                m_iBackpackTips = null;
            }
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointAreaResult -= HandleAreaChoosed;
            m_iMoudlePlay.FindAcupointLogic.EventFindAcupointAreaListFresh -= HandleStartFind;
            if ( MoudlPlay.World != null )
            {
                MoudlPlay.World.EventSelfEnterScene -= ChangingMapFinish;
            }
            if ( MoudlPlay.UiMessageBoxLogic.IsShowing )
            {
                MoudlPlay.UiMessageBoxLogic.Close();
            }
            if ( mapDetailLogic != null )
            {
                mapDetailLogic.Close();
                mapDetailLogic = null;
            }
            if(shareLogic!=null)
            {
                shareLogic.Close();
                shareLogic = null;
            }
            base.Close();
            m_iMoudlePlay.FindAcupointLogic.UIFindingAcupointTips.RefreshUi();
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_FindAcupoint;
        }

        /// <summary>
        /// Created on first use. Close sets the field back to null.
        /// </summary>
        public UiFindingAcupointMapDetailLogic MapDetailLogic
        {
            get
            {
                if (mapDetailLogic == null)
                {
                    mapDetailLogic = new UiFindingAcupointMapDetailLogic( m_iMoudlePlay );
                }
                return mapDetailLogic;
            }
        }

        /// <summary>
        /// Created on first use. Close sets the field back to null.
        /// </summary>
        public UiFindingAcupointShareLogic ShareLogic
        {
            get
            {
                if (shareLogic == null)
                {
                    shareLogic = new UiFindingAcupointShareLogic( m_iMoudlePlay );
                }
                return shareLogic;
            }
        }

        #endregion
    }
}
