/*
 * Keeps the client-side cache of achievements for display: a two-level menu tree of catalogs,
 * per-menu and total point counters, a capped list of in-progress achievements sorted by progress,
 * and a capped list of recently finished ones sorted by finish time. AddAchievementParam seeds the
 * menu counters from a server message. The first UpdateAchievement call then walks every
 * achievement known to CLogicAchievement, and later calls apply only the achievements passed in.
 * Each accepted achievement is filed into CAchievementFirstCatalog and then
 * CAchievementSecondCatalog by its two catalog types. m_hsCountedFinish makes sure a finished
 * achievement adds its points at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using message;
using LiteExtra;
namespace RENLABEX.Game
{
	/// <summary>
	/// Acts only as a container; all behaviour is in the nested classes.
	/// </summary>
	public class CAchievementInfo
	{
		
		
		/// <summary>
		/// Point counters for one first-level menu, or, in m_aTotalAchievementParam, the sums over
		/// all menus.
		/// </summary>
		public class AchievementFirstCatalogModel
		{
			public int nTypeId =0;
			public int nNewAchievementPoint = 0;
			public int nMaxAchievementPoint = 0;
		}

		public class CMainAchievement
		{
		
	
			/// <summary>
			/// Caps m_ltProgress at 10 entries; RecentlyFinishingStack also uses it as the cap and
			/// last-kept index of m_ltRecentlyFinish.
			/// </summary>
			private int m_nShowProgress = 10;
			/// <summary>
			/// Once m_ltRecentlyFinish holds this many entries, RecentlyFinishingStack rejects
			/// achievements finished before the last kept one.
			/// </summary>
			private int m_nShowRecentlyFinishing = 10;
			
			/// <summary>
			/// First-level catalogs keyed by first catalog type; created in the constructor and not
			/// reassigned, so it is not null afterwards.
			/// </summary>
			private Dictionary<int, CAchievementFirstCatalog> m_dicAchievementMenu;
			/// <summary>
			/// Stays null until AddAchievementParam or UpdateFirstCatalog creates it, which is
			/// exactly what HasAchievementParam reports.
			/// </summary>
			private Dictionary<int, AchievementFirstCatalogModel> m_dicMenuProgressParam;
			private AchievementFirstCatalogModel m_aTotalAchievementParam;
			private List<CAchievementBase> m_ltProgress;
			/// <summary>
			/// Ids whose points were already added, or that were marked during the first full pass,
			/// so repeated pushes of a finished achievement never add its points twice.
			/// </summary>
			private HashSet<int> m_hsCountedFinish = new HashSet<int>();
			private List<CAchievementBase> m_ltRecentlyFinish;
			private List<AchievementFirstCatalogData> m_ltFirstMenuData;
			public CLogicAchievement m_iAchLogic;
			
			//init
			public CMainAchievement(CLogicAchievement _logic)
			{
				m_iAchLogic = _logic;
				m_ltRecentlyFinish = new List<CAchievementBase>();
				m_ltProgress = new List<CAchievementBase>();
				m_aTotalAchievementParam = new AchievementFirstCatalogModel();
				m_dicAchievementMenu = new Dictionary<int, CAchievementFirstCatalog>();
			}
			//跟后端交互需要这些参数
			public bool HasAchievementParam()
			{
				if( m_dicMenuProgressParam == null )
				{
					return false;
				}
				return true;
			}

			#region 跟后端交互
			public void AddAchievementParam(SStartersResultMsg545 _GameData)
			{
				// An empty or null info list changes nothing, so a map not yet created stays null.
				if( _GameData.info != null && _GameData.info.Count > 0)
				{
					if( m_dicMenuProgressParam == null )
					{
						m_dicMenuProgressParam = new Dictionary<int, AchievementFirstCatalogModel>();
					}
					int nMenuType = 0;
					for( int i = 0; i < _GameData.info.Count; ++i )
					{
						nMenuType = _GameData.info[i].startersId;
						// Only the first entry seen for a startersId is stored and added to the
						// totals; a repeat in this or a later message is ignored. Example: two
						// messages both listing id 3 with topValue 50 raise the total maximum by
						// 50, not 100.
						if(!m_dicMenuProgressParam.ContainsKey( nMenuType ))
						{
							m_dicMenuProgressParam.Add( nMenuType, new AchievementFirstCatalogModel() );
							m_dicMenuProgressParam[nMenuType].nTypeId =_GameData.info[i].startersId;
							m_dicMenuProgressParam[nMenuType].nNewAchievementPoint = _GameData.info[i].tempValue;
							m_dicMenuProgressParam[nMenuType].nMaxAchievementPoint = _GameData.info[i].topValue;
							
							m_aTotalAchievementParam.nMaxAchievementPoint += _GameData.info[i].topValue;
							m_aTotalAchievementParam.nNewAchievementPoint += _GameData.info[i].tempValue;
						}
						// Runs even when the id was already in the counter map, so a menu exists
						// for every id the server listed.
						if( !m_dicAchievementMenu.ContainsKey(nMenuType) )
						{
							m_dicAchievementMenu.Add( nMenuType, new CAchievementFirstCatalog(nMenuType) );
						}
						
					}
				}
			}
			#endregion
			//获取某一个菜单类型的成就列表
			public CAchievementFirstCatalog this[int nMenuChildID]
			{
				// Returns null for an unknown first-level id instead of creating one, unlike the
				// second-level indexer.
				get {
					if( m_dicAchievementMenu.ContainsKey(nMenuChildID) == false ) return null;
					return m_dicAchievementMenu[nMenuChildID];
				}
			}
			//获取需要的成就展示列表
			public List<CAchievementBase> GetAchievements(int nMenuID, int nMenuChildID)
			{
				// Null only when the first-level id is unknown; an unknown second-level id is
				// created empty by the catalog indexer, so the result is then an empty list.
				if( m_dicAchievementMenu.ContainsKey( nMenuID ) )
				{
					CAchievementSecondCatalog pSecondCatalog = m_dicAchievementMenu[nMenuID][nMenuChildID];
					if( pSecondCatalog != null )
					{
						return pSecondCatalog.GetCatalogAchievement();
					}
				}
				return null;
			}
			//展示进行中的
			public List<CAchievementBase> Progress
			{
				// Tops up from all known achievements whenever fewer than m_nShowProgress are
				// listed, so reading this property can change m_ltProgress.
				get
				{
					if(m_ltProgress.Count < m_nShowProgress)
					{
						ProgressStackReplenish();
					}
					return m_ltProgress; 
				}
			}
			//展示最近成就
			public List<CAchievementBase> RecentlyFinish
			{
				get{
					
					return m_ltRecentlyFinish;
				}
			}
			//获取一级菜单表数据
			public List<AchievementFirstCatalogData> FirstMenuData
			{
				// Built on first read and cached; catalogs added to m_dicAchievementMenu
				// afterwards are not included.
				get{
					//特殊一级菜单表数据上需要特殊处理
					if( m_ltFirstMenuData == null )
					{
						List<AchievementFirstCatalogData> pFirstMenuList = new List<AchievementFirstCatalogData>();
						foreach( var firstMeun in m_dicAchievementMenu )
						{
							// Catalogs without a template row or without a second-level list are
							// left out as well.
							if( firstMeun.Value.TemplateData != null
							    && firstMeun.Value.TemplateData.ltSecondCatalog != null
							    && firstMeun.Value.TemplateData.ltSecondCatalog.Length > 0 )
							{
								//没有二级菜单的不出现
								if( firstMeun.Value.TemplateData.ltSecondCatalog.Length == 1
								    && firstMeun.Value.TemplateData.ltSecondCatalog[0] == 0 )
								{
									continue;
								}
								pFirstMenuList.Add( firstMeun.Value.TemplateData );
							}
						}
						m_ltFirstMenuData = pFirstMenuList;
					}
					return m_ltFirstMenuData;
				}
			}
			//获取菜单进度
			public AchievementFirstCatalogModel GetMenuProgressParam( int nMenuID )
			{
				// Expects m_dicMenuProgressParam to exist already; returns null only for a menu id
				// missing from it.
				if( m_dicMenuProgressParam.ContainsKey( nMenuID ) == false ) return null;
				return m_dicMenuProgressParam[nMenuID];
			}
			public AchievementFirstCatalogModel TotalAchievementParam
			{
				get{
					return m_aTotalAchievementParam;
				}
			}

			public void UpdateAchievement(List<AchievementModel> ltAchivement)
			{
				// On the first call, ltAchivement is ignored and everything is rebuilt from
				// CLogicAchievement; only later calls apply the passed list.
				if( m_dicAchievementMenu == null || m_bFirstInit == false )
				{
					//首次初始化
					m_bFirstInit = true;
					InitAchievementLayerInfo();
					return;
				}
				UpdateAchievementLayerInfo( ltAchivement );
			}

			/// <summary>
			/// Ensures a counter entry exists for the achievement's first catalog, and adds its
			/// points to that entry and to the total when it is finished and not yet counted.
			/// </summary>
			private void UpdateFirstCatalog( CAchievementBase model, bool bUpdate = false )
			{
				if( m_dicMenuProgressParam == null  )
				{
					m_dicMenuProgressParam = new Dictionary<int, AchievementFirstCatalogModel>();
				}
				if( m_dicMenuProgressParam.ContainsKey( model.eFirstCatalogType ) == false )
				{
					m_dicMenuProgressParam.Add( model.eFirstCatalogType, new AchievementFirstCatalogModel() );
					m_dicMenuProgressParam[ model.eFirstCatalogType ].nTypeId = model.eFirstCatalogType;
				}
				//更新总数
				if( model.bFinish == true && m_hsCountedFinish.Add( model.m_nAchievementId ) && bUpdate == true )
				{
					// Reached only when bUpdate is true, but the id is recorded by the Add in the
					// condition before bUpdate is tested. In the first pass (bUpdate false),
					// finished achievements are therefore marked without adding points, and a
					// later update of the same id adds nothing.
					m_dicMenuProgressParam[ model.eFirstCatalogType ].nNewAchievementPoint += model.GetAchievementPoint();
					m_aTotalAchievementParam.nNewAchievementPoint += model.GetAchievementPoint();

				}
			}

			/// <summary>
			/// Files the achievement under its first catalog, creating that catalog on demand;
			/// returns false when the id is already stored there or the menu map is missing.
			/// </summary>
			public bool AddAchievement( CAchievementBase _model, bool bRemoveBefore = false)
			{
				if(m_dicAchievementMenu == null )
				{
					return false;
				}
				
				if( m_dicAchievementMenu.ContainsKey( _model.eFirstCatalogType ) == false )
				{
					m_dicAchievementMenu.Add( _model.eFirstCatalogType, new CAchievementFirstCatalog( _model.eFirstCatalogType ) );
				}
				return m_dicAchievementMenu[_model.eFirstCatalogType].AddAchievement( _model, bRemoveBefore );
			}



			/// <summary>
			/// Applies a server batch. Each achievement known to the logic is either filed, updated
			/// and routed to the recent or progress list, or, when IsAddAchievement rejects it,
			/// only counted toward points.
			/// </summary>
			private void UpdateAchievementLayerInfo(  List<AchievementModel> ltAchievement )
			{
				// Sorts the caller's list in place, ascending by nId.
				ltAchievement.Sort( AchieveementListSort );
				//更新正在进行的成就，去除已经完成的
				for( int i = (m_ltProgress.Count - 1); i >= 0; i-- )
				{
					if( m_ltProgress[i].bFinish )
					{
						// Iterating from the end keeps the indices of unvisited items valid after
						// RemoveAt.
						m_ltProgress.RemoveAt(i);
					}
				}

				CAchievementBase pAchievementBase = null;
				bool bUnFinish = false;

				for( int i = 0; i < ltAchievement.Count; i++ )
				{
					// Ids the logic does not know return null and are skipped.
					pAchievementBase = m_iAchLogic.GetAchievementParam( ltAchievement[i].nId );

					if( pAchievementBase != null )
					{
						//更新详细成就缓存
						if( IsAddAchievement( pAchievementBase ) )
						{
							//先更新成就类型缓存
							AddAchievement( pAchievementBase, true );
							//然后更新成就
							pAchievementBase.UpdateParam( ltAchievement[i] );
						}
						else
						{
							// Rejected achievements still count toward points but stay out of the
							// catalogs and both display lists.
							UpdateFirstCatalog( pAchievementBase, true );
							continue;
						}

						//更新最近成就展示缓存 
						if( pAchievementBase.bFinish )
						{
							RecentlyFinishingStack( pAchievementBase );
						}
						else
						{
							bUnFinish = true;
							//更新进行中成就的缓存
							ProgressStack( pAchievementBase );
						}
						//更新一级菜单的缓存;
						UpdateFirstCatalog( pAchievementBase, true );
					}
				}
				//刷新进行中成就的缓存
				UpdateProgressStack();
			}

			/// <summary>
			/// Files achievements by id without applying new server values. UpdateFirstCatalog runs
			/// with bUpdate false, so no points are added, though finished ids are still marked as
			/// counted.
			/// </summary>
			public void AddShowAchievement( int[] ltAchievement )
			{
				CAchievementBase pAchievementBase = null;
				bool bUnFinish = false;
				
				for( int i = 0; i < ltAchievement.Length; i++ )
				{
					pAchievementBase = m_iAchLogic.GetAchievementParam( ltAchievement[i] );
					
					if( pAchievementBase != null )
					{
						//更新详细成就缓存
						if( IsAddAchievement( pAchievementBase ) )
						{
							//先更新成就类型缓存
							AddAchievement( pAchievementBase, true );
						}
						
						//更新最近成就展示缓存 
						if( pAchievementBase.bFinish )
						{
							RecentlyFinishingStack( pAchievementBase );
						}
						else
						{
							bUnFinish = true;
							//更新进行中成就的缓存
							ProgressStack( pAchievementBase );
						}
						//更新一级菜单的缓存;
						UpdateFirstCatalog( pAchievementBase );
					}
				}
				//刷新进行中成就的缓存
				if( bUnFinish )UpdateProgressStack();
			}

			//运营成就
			public void RecentlyFinishingStack( CAchievementBase _model )
			{
				// Only finished achievements flagged for display enter the list.
				if( _model.bFinish == false || _model.BShowAchievement == false ) return;
				//发布以前完成的成就，不再展示
				if( m_ltRecentlyFinish.Count >= m_nShowRecentlyFinishing && _model.nFinishTime < m_ltRecentlyFinish[m_nShowProgress-1].nFinishTime )
				{
					// The list is full and this achievement finished earlier than the last kept
					// entry, so it would be trimmed anyway.
					return;
				}
				//去重, 成就升级会导致相同的成就，在不同stack中存在（完成任务updateStack）（推送服务器update stack）
				if( m_ltRecentlyFinish.IndexOf(_model) != -1 )
				{
					return;
				}

				// Worked example: finish times [30, 20, 10] and a new 25. Scanning from the end,
				// 10 and 20 are earlier, moving nInsertIndex to 2 and then 1; 30 is not, so the
				// entry goes to index 1, giving [30, 25, 20, 10]. On an equal time, it goes before
				// the first entry met from the end whose order is larger, and the scan stops.
				int nInsertIndex = m_ltRecentlyFinish.Count;
				for( int i = m_ltRecentlyFinish.Count-1; i >= 0; i-- )
				{
					//防止同一个任务重复推送时，不知道
					if( m_ltRecentlyFinish[i].m_nAchievementId == _model.m_nAchievementId )
					{
						return;
					}
					if(m_ltRecentlyFinish[i].nFinishTime < _model.nFinishTime)
					{
						nInsertIndex = i;
					}
					else if(m_ltRecentlyFinish[i].nFinishTime == _model.nFinishTime
					        && m_ltRecentlyFinish[i].TemplateDate.order > _model.TemplateDate.order )
					{
						nInsertIndex = i;
						break;
					}
				}
				if(nInsertIndex != -1)
				{
					m_ltRecentlyFinish.Insert( nInsertIndex, _model );
					// Keeps at most 10 entries (m_nShowProgress), dropping the oldest.
					if( m_nShowProgress < m_ltRecentlyFinish.Count )
					{
						m_ltRecentlyFinish.RemoveRange(m_nShowProgress, m_ltRecentlyFinish.Count-m_nShowProgress );
					}
				}
			}

			//进度排行
			//更新、生存的时候数量不足，替补, 用于更新
			public void ProgressStackReplenish()
			{
				// Fills m_ltProgress up to m_nShowProgress with unfinished achievements flagged
				// for display, taken in the enumeration order of a copy of AchievementParam's
				// values, then sorts and trims.
				CAchievementBase pAchievementBase = null;

				List<CAchievementBase> achievementList = new List<CAchievementBase>(m_iAchLogic.AchievementParam.Values);

				for( int i = 0; i < achievementList.Count; ++i)
				{
					if(m_ltProgress.Count >= m_nShowProgress ) break;
					pAchievementBase = achievementList[i];

					//去重
					if(m_ltProgress.IndexOf(pAchievementBase) == -1 
					   && pAchievementBase.bFinish == false
					   && pAchievementBase.BShowAchievement == true )
					{
						m_ltProgress.Add( pAchievementBase );
					}
				}
				UpdateProgressStack();
			}
			//更新、生存的时候数量足够,插入
			private void ProgressStack( CAchievementBase _model )
			{
				// A finished achievement is only removed from the list, never added.
				if( _model.bFinish )
				{
					if(m_ltProgress.IndexOf(_model) != -1)
					{
						m_ltProgress.Remove( _model );
					}
					return;
				}
				//已经展示n条了，且剩余的数量大于最后一个人
				if( m_ltProgress.Count >= m_nShowProgress && _model.nProgress < m_ltProgress[m_nShowProgress-1].nProgress )
				{
					// The list is full and this progress is below the 10th entry's, so the entry
					// would not survive trimming. Entries at or above it are appended, and
					// UpdateProgressStack later sorts and trims.
					return;
				}
				#region 去重
				//成就升级会导致相同的成就，在不同stack中存在（完成任务updateStack）（推送服务器update stack）
				if(m_ltProgress.IndexOf(_model) == -1 && _model.BShowAchievement )
				{
					m_ltProgress.Add( _model );
				}
				#endregion
			}

			public void UpdateProgressStack()
			{
				// Sorts by fNewProgress descending, removes as many entries from the front as
				// there are finished ones in the list, then keeps the first m_nShowProgress.
				m_ltProgress.Sort( ProgressSort );
				int nRemoveCount = 0;
				for(int i = 0; i < m_ltProgress.Count; ++i)
				{
					if(m_ltProgress[i].bFinish )
					{
						nRemoveCount++;
					}
				}
				m_ltProgress.RemoveRange(0, nRemoveCount);
				if( m_ltProgress.Count > m_nShowProgress )
				{
					m_ltProgress.RemoveRange( m_nShowProgress, m_ltProgress.Count - m_nShowProgress );
				}
			}

			/// <summary>
			/// Comparer for descending fNewProgress: larger progress sorts first.
			/// </summary>
			private int ProgressSort( CAchievementBase x, CAchievementBase y )
			{
				// Equal progress values compare as 0, so their relative order is not fixed.
				if( x.fNewProgress > y.fNewProgress )
				{
					return -1;
				}
				else if( x.fNewProgress < y.fNewProgress )
				{
					return 1;
				}
				return 0;
			}
			/// <summary>
			/// Set to true on the first UpdateAchievement call, which switches later calls from a
			/// full rebuild to incremental updates.
			/// </summary>
			public bool m_bFirstInit = false;
			/// <summary>
			/// Ascending nId comparer for server batches.
			/// </summary>
			private int AchieveementListSort( AchievementModel x, AchievementModel y )
			{
				if( x.nId < y.nId )
				{
					return -1;
				}
				else if(x.nId > y.nId )
				{
					return 1;
				}
				return 0;
			}

			//首次初始化
			private void InitAchievementLayerInfo()
			{
				//初始化，全部重新缓存
				CAchievementBase pAchievementBase = null;
				// Visits every achievement known to the logic. UpdateFirstCatalog runs with
				// bUpdate false, so the counters from AddAchievementParam are kept and already
				// finished ids are only marked as counted.
				List<CAchievementBase> achievementList = new List<CAchievementBase>(m_iAchLogic.AchievementParam.Values);
				bool bIsFinish = true;
				for( int i = 0; i < achievementList.Count; ++i )
				{
					pAchievementBase = achievementList[i];
					
					if( IsAddAchievement( pAchievementBase ) )
					{
						AddAchievement( pAchievementBase, true );
					}
					
					//更新最近成就展示缓存 
					if( pAchievementBase.bFinish )
					{
						RecentlyFinishingStack( pAchievementBase );
					}
					else
					{
						bIsFinish = false;
						//更新进行中成就的缓存
						ProgressStack( pAchievementBase );
					}
					//更新一级菜单的缓存;
					UpdateFirstCatalog( pAchievementBase, false );
				}
				//成就排序
				UpdateProgressStack();
				achievementList = null;
			}

			/// <summary>
			/// Accepts an achievement only if its template has is_topic non-zero. When the
			/// template's job is non-zero, the current role's career, looked up by JobID in the
			/// RoleBase table, must also equal it. A missing logic, play module or role row rejects
			/// the achievement.
			/// </summary>
			private bool IsAddAchievement( CAchievementBase _model )
			{
				if( _model == null || _model.TemplateDate == null )
				{
					return false;
				}
				if( _model.TemplateDate.is_topic == 0 )
				{
					return false;
				}

				if( _model.TemplateDate.job != 0 )
				{
					//临时目录，测试动画的时候为nulll
					if( m_iAchLogic == null || m_iAchLogic.m_iMoudlePlay == null ) return false;
					//游戏中人物职业影响
					RoleBase tmpRoleC = null;
					if( AData<RoleBase>.Dict.TryGetValue( m_iAchLogic.m_iMoudlePlay.RoleInfo.JobID, out tmpRoleC ) )
					{
						if( _model.TemplateDate.job != tmpRoleC.career )
						{
							return false;
						}
					}
					else        
					{
						return false;
					}
				}
				return true;
			}
		}
		//一级菜单
		public class CAchievementFirstCatalog
		{
			/// <summary>
			/// Second-level catalogs of this menu, keyed by second catalog type and created on
			/// demand.
			/// </summary>
			private Dictionary<int, CAchievementSecondCatalog> m_dicFirstCatalog;
			public AchievementFirstCatalogData TemplateData;
			public CAchievementFirstCatalog(int id)
			{
				// TemplateData stays null when the id has no row, which keeps this catalog out of
				// FirstMenuData.
				AData<AchievementFirstCatalogData>.Dict.TryGetValue( id, out TemplateData );
				m_dicFirstCatalog = new Dictionary<int, CAchievementSecondCatalog>();
			}
			//第二级菜单
			public CAchievementSecondCatalog this[int eSecondCatalogType]
			{
				// Unlike CMainAchievement's indexer, a missing key is created empty here, so this
				// never returns null.
				get {
					if( m_dicFirstCatalog.ContainsKey(eSecondCatalogType) == false ) 
					{
						m_dicFirstCatalog.Add( eSecondCatalogType, new CAchievementSecondCatalog() );
					}
					return m_dicFirstCatalog[eSecondCatalogType];
				}
			}

			/// <summary>
			/// Returns false for a null model or for an id already present in the target
			/// second-level catalog.
			/// </summary>
			public bool AddAchievement( CAchievementBase modle, bool bRemoveBefore = false )
			{
				if( modle == null ) return false;
				
				//添加
				if( m_dicFirstCatalog.ContainsKey( modle.eSecondCatalogType ) == false )
				{
					m_dicFirstCatalog.Add( modle.eSecondCatalogType, new CAchievementSecondCatalog() );
				}
				return m_dicFirstCatalog[ modle.eSecondCatalogType ].AddAchievement( modle, bRemoveBefore );
			}
		}
		//二级菜单
		public class CAchievementSecondCatalog
		{
			//需要展示的成就的子成就
			private List<int> m_ltAchievementSonData;
			//全部的成就
			private Dictionary<int,CAchievementBase> m_dicSecondCatalog;
			public CAchievementSecondCatalog()
			{
				m_dicSecondCatalog = new Dictionary<int, CAchievementBase>();
			}
			public CAchievementBase this[int nAchievementId]
			{
				get{
					if( m_dicSecondCatalog.ContainsKey( nAchievementId ))
					{
						return m_dicSecondCatalog[nAchievementId];
					}
					return null;
				}
			}
			//本成就是否有子成就
			public bool AchievementChildrenIsUnNull()
			{
				// Returns false until SetAchievementChildren is called, and also after it is given
				// an empty array.
				if( m_ltAchievementSonData != null && m_ltAchievementSonData.Count > 0 )
				{
					return true;
				}
				return false;
			}
			//设置需要展示的成就的子成就
			public void SetAchievementChildren( int[] ltAchievement )
			{
				// Copies the ids, so later changes to the caller's array do not affect this list.
				m_ltAchievementSonData = new List<int>( ltAchievement );
			}
			//需要展示的成就列表
			public List<CAchievementBase> GetCatalogAchievement()
			{
				// Builds a new list on each call from the stored achievements in dictionary order,
				// then hides some by each template's show value. A value of 0 keeps the
				// achievement, -1 hides it until it is finished, and any other value names a
				// sibling id. Example: B has show equal to A's id. While A is unfinished or its
				// reward unclaimed, B is hidden; once A is finished and claimed, A is hidden and B
				// is shown. A show id not in this catalog hides nothing.
				List<CAchievementBase> pAchievementList = m_dicSecondCatalog.Values.ToList();
				List<CAchievementBase> pDelList = new List<CAchievementBase>();	

				AchievementData pData = null;
				//获取需要隐藏的子成就
				for( int i = 0; i < pAchievementList.Count; i++ )
				{
					pData = pAchievementList[i].TemplateDate;
					if( pData.show == 0 ) continue;
					//已经完成的且未领取的成就，要显示在列表上
					else if( pData.show == -1 && pAchievementList[i].bFinish == false )
					{
						pDelList.Add( pAchievementList[i] );
					}
					else if( m_dicSecondCatalog.ContainsKey( pData.show ) )
					{
						//已经完成的且未显示的成就，在列表上显示隐藏它的id的那个
						if(m_dicSecondCatalog[pData.show].bFinish == false 
						   || m_dicSecondCatalog[pData.show].bRewardState == false )
						{
							//已完成未领取的基础成就展示
							pDelList.Add( pAchievementList[i] );
						}
						else
						{
							//不展示
							pDelList.Add( m_dicSecondCatalog[pData.show] );
						}
					}
				}

				//去除隐藏的成就
				for( int i = 0; i < pAchievementList.Count; ++i )
				{
					// Walks forward with RemoveAt and --i so the element shifted into index i is
					// not skipped; entries with no template or not flagged for display are dropped
					// as well.
					if( pAchievementList[i].TemplateDate == null
					    || pAchievementList[i].TemplateDate.bShowAchievement == false
					    ||  pDelList.IndexOf( pAchievementList[i] ) != -1 )
					{
						pAchievementList.RemoveAt( i );
						--i;
					}
					else
					{
						//打开展示进度
						pAchievementList[i].OpenUpdateProgress();
					}
				}
				pDelList.Clear();
				pDelList = null;
				return pAchievementList;
			}

			/// <summary>
			/// Stores the model once per id and calls UpdateChild only on that first insert; a
			/// duplicate id returns false and keeps the stored instance.
			/// </summary>
			public bool AddAchievement( CAchievementBase modle, bool bRemoveBefore = false)
			{
				//添加
				if( m_dicSecondCatalog.ContainsKey( modle.m_nAchievementId ) == false )
				{
					m_dicSecondCatalog.Add( modle.m_nAchievementId, modle );
					modle.UpdateChild();
					return true;
				}
				return false;
			}
		}
	}

	
}
