/*
 * Drives the instance-info panel, where the player picks a difficulty of an instance group, starts
 * or cancels matching and checks first-clear rewards. Init subscribes to InstanceLogic events and
 * wires the clicks. It also pairs the current group id with a counterpart that is 1000000 higher
 * or lower, to decide whether the normal/special toggle is shown. ShowFinished fills the button
 * list that fits the group id and auto-selects one button. OnClickSelectDifficulty then either
 * shows a lock notice or rebuilds the name, drop icons, token cost, physical cost and first-reward
 * widgets. RefreshMatchState switches the match controls and runs a one-second timer, and Release
 * undoes the subscriptions, children and timers, so it relies on Init having set m_iUiLogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Ui instance info designer.
	/// </summary>
	[BomberUiPanelEditor]
	public class UiInstanceInfoDesigner : NGUIDesignerBase
	{
		/// <summary>
		/// Drop icon panels spawned by OnClickSelectDifficulty; RemoveAllChild removes and releases
		/// them and clears this list before each refill and on Release.
		/// </summary>
		private List< BomberUiPanel > ltListChildItems = new List< BomberUiPanel >();
		private UiInstanceInfoLogic   m_iUiLogic;

		/// <summary>
		/// Number required of item id 50000023 in the selected instance's worldcopy_cost, or 0 when
		/// that item is absent or nothing is selected yet; it is passed to StartMatch and
		/// ClickToTeamMatch and shown after the player's Physical.
		/// </summary>
		private int m_nCostNum;

		#region instace normal special
		/// <summary>
		/// Counterpart group data: m_specialInstanceData is found only for groups below 37000000
		/// (id + 1000000), m_instanceData only for groups above (id - 1000000); ChangePattern
		/// requests whichever one was found.
		/// </summary>
		InstanceGroupData m_specialInstanceData;
		InstanceGroupData m_instanceData;
		/// <summary>
		/// Open-state entries from OpenInstanceIdList for the normal and special ids of the pair,
		/// or null when an id is not in that list; their bSwitch flags gate both the toggle's
		/// visibility and ChangePattern.
		/// </summary>
		CInvadeSwitchModel normalInstanceModel;
		CInvadeSwitchModel specialInstanceModel;
		#endregion

		public override void Init ()
		{
			base.Init ();

			// The cast assumes the panel's UiLogic is a UiInstanceInfoLogic; every later handler
			// reads m_iUiLogic without re-checking the type.
			m_iUiLogic = ( UiInstanceInfoLogic )UiLogic;

			// These four subscriptions are mirrored one for one in Release; without the removal
			// InstanceLogic would keep calling handlers of a released panel.
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState += RefreshMatchState;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceGetBoxRewardRefresh += GetBoxRewardRefresh;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo += OpenInstanceDifficultSelect;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceGetFirstRewardRefresh += RefreshFirstReward;

			ToolsForUI.AddClickEvent ( uiOneSelfMatchBtn, OnClickOneSelfMatch );
			if ( null != uiCancelMatchBtn )
			{
				ToolsForUI.AddClickEvent ( uiCancelMatchBtn.gameObject , OnClickCancelMatch );
			}
			ToolsForUI.AddClickEvent ( uiObjQuickTeam, OnClickQuickTeam );
			ToolsForUI.AddClickEvent ( uiObjClose, OnClickCloseBtn );
			ToolsForUI.AddClickEvent ( uiRecordBtn , OnClickRecordBtn );

			ToolsForUI.AddClickEvent ( helpBtnObj, OnClickHelpBtn );
			ToolsForUI.AddClickEvent( m_uiFirstBoxClick, OnClickFirstRewardBtn);

			// The token widgets start hidden and are shown only by OnClickSelectDifficulty when
			// the selected difficulty has a first worldcopy_cost entry.
			CommonDesigner.SetObjectVisable ( thePassword_Obj, false );

			// Either early return leaves the special toggle root hidden and never registers
			// ChangePattern, so the normal/special switch stays inert; ShowFinished repeats the
			// same two checks.
			CMainFuncinfo funcInfo = m_iUiLogic.MoudlePlay.LogicUi.GetMainFuncinfo( E_UIForType.DebrisorCopywordTaiNavi_205 );
			if( null == funcInfo )
			{   //策划没有配置检索的数据，就隐藏这个功能
				CommonDesigner.SetObjectVisable( m_specialToggleRoot , false );
				return;
			}
			if ( !m_iUiLogic.MoudlePlay.IsOpenFunction( E_UIForType.DebrisorCopywordTaiNavi_205 ) )
			{   //隐藏
				CommonDesigner.SetObjectVisable( m_specialToggleRoot , false );
				return;
			}

			if ( null != m_normalState )
			{
				EventDelegate.Add ( m_normalState.onChange , ChangePattern );
			}

			// The toggle starts hidden and is shown only when both ids of the pair are open and
			// the counterpart's bSwitch is true; e.g. group 36000001 pairs with 37000001, and the
			// toggle appears if both are in OpenInstanceIdList and 37000001's bSwitch is set.
			CommonDesigner.SetObjectVisable ( m_normalState , false );
			// The group id chooses the root: below 37000000 shows the normal root, above shows the
			// special root, and exactly 37000000 shows neither and skips both pairing blocks
			// below.
			CommonDesigner.SetObjectVisable ( m_normalRoot , m_iUiLogic.MyInstanceGroupData.iId < 37000000 );
			CommonDesigner.SetObjectVisable ( m_specialRoot , m_iUiLogic.MyInstanceGroupData.iId > 37000000 );

			if ( m_iUiLogic.MyInstanceGroupData.iId < 37000000 && null != InstanceGroupData.Dict )
			{
				if ( InstanceGroupData.Dict.TryGetValue ( m_iUiLogic.MyInstanceGroupData.iId + 1000000, out m_specialInstanceData ) )
				{
					specialInstanceModel = m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceIdList.Find ( p => p.nID == m_iUiLogic.MyInstanceGroupData.iId + 1000000 );
					normalInstanceModel =  m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceIdList.Find ( p => p.nID == m_iUiLogic.MyInstanceGroupData.iId );
					if ( null != normalInstanceModel && null != specialInstanceModel && specialInstanceModel.bSwitch )
					{   //底图为Normal开启  修罗已关闭 隐藏
						CommonDesigner.SetObjectVisable ( m_normalState , true );
					}
					// A normal group starts with the toggle value false and a special group
					// (below) with true; OnClickSelectDifficulty reads this value to pick the
					// second argument of SetObjIsSelect, and ChangePattern reads it to pick the
					// counterpart.
					m_normalState.value = false;

					CommonDesigner.SetObjectVisable( m_normalToggleEft , true );
				}
			}

			if ( m_iUiLogic.MyInstanceGroupData.iId > 37000000 && null != InstanceGroupData.Dict )
			{   //修罗组
				if ( InstanceGroupData.Dict.TryGetValue ( m_iUiLogic.MyInstanceGroupData.iId - 1000000, out m_instanceData ) )
				{
					specialInstanceModel = m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceIdList.Find ( p => p.nID == m_iUiLogic.MyInstanceGroupData.iId );
					normalInstanceModel =  m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceIdList.Find ( p => p.nID == m_iUiLogic.MyInstanceGroupData.iId - 1000000 );
					if ( null != normalInstanceModel && null != specialInstanceModel && normalInstanceModel.bSwitch )
					{   //底图为Special开启  Normal已关闭 隐藏
						CommonDesigner.SetObjectVisable ( m_normalState , true );
					}
					m_normalState.value = true;

					CommonDesigner.SetObjectVisable( m_specialToggleEft , true );
				}
			}
		}
		/// <summary>
		/// Button index i stands for arrInstanceID[i] of the group; the normal list serves groups
		/// below 37000000 and the special list serves groups above.
		/// </summary>
		[UnityEngine.Tooltip  ( "难度按钮" )]						   public List<UiCommonSelectSpritePanel>  m_ltDifficultyButtonList;
		[UnityEngine.Tooltip  ( "修罗模式难度按钮" )]				  public List< UiCommonSelectSpritePanel > m_ltSpecialDifficultyButtonList;

		[UnityEngine.Tooltip  ( "产出物品Table" )]					 public UITable				uiTableMainDrops;
		[UnityEngine.Tooltip  ( "体力  当前体力/消耗体力" )]			public UILabel			   uiPlayerPhysical;
		[UnityEngine.Tooltip  ( "取消匹配按钮" )]					  public UIButton			  uiCancelMatchBtn;
		[UnityEngine.Tooltip  ( "匹配中 + 时间 " )]					public UILabel			   uiMatchingCDLabel;						// “正在匹配”文本
		[UnityEngine.Tooltip  ( "副本名字" )]						  public UILabel			   m_uiInstanceName;
		[UnityEngine.Tooltip  ( "进入秘境" )]						  public GameObject			uiOneSelfMatchBtn;
		[UnityEngine.Tooltip  ( "快捷组队" )]						  public GameObject			uiObjQuickTeam;
		[UnityEngine.Tooltip  ( "快捷组队上的标签" )]				  public GameObject			uiObjQuickTeamTip;
		[UnityEngine.Tooltip  ( "关闭按钮" )]						  public GameObject			uiObjClose;
		[UnityEngine.Tooltip  ( "目前正在匹配中的秘境名字" )]		  public UILabel			   m_uiMatchingInstanceName;
		[UnityEngine.Tooltip  ( "通关记录" )]						  public GameObject			uiRecordBtn;
		[UnityEngine.SerializeField] [UnityEngine.Tooltip( "帮助按钮" )]                 private GameObject helpBtnObj                ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("地域令牌相关父节点"      )]       private GameObject thePassword_Obj           ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("地域令牌图标"        )]          private UISprite   thePassword               ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("地域令牌图标 消耗个数信息 （1 / 2）" )] private UILabel    theCostInfo     ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("正常模式根节点" )]                      private GameObject m_normalRoot             ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("修罗模式根节点" )]                      private GameObject m_specialRoot            ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("正常模式" )]                            private UIToggle   m_normalState            ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("正常模式toggle特效" )]                   private Transform  m_normalToggleEft        ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("修罗模式toggle特效" )]                   private Transform  m_specialToggleEft       ;
		[UnityEngine.SerializeField] [UnityEngine.Header ("修罗模式根节点" )]                       private GameObject m_specialToggleRoot      ;
		//首通奖励相关
		[SerializeField] [UnityEngine.Tooltip( "首通奖励icon(有点击collider)" )]        private GameObject m_uiFirstBoxClick;    
		[SerializeField] [UnityEngine.Tooltip( "已领取对勾" )]                   private GameObject m_objFirstSprGet;      
		[SerializeField] [UnityEngine.Tooltip( "首通红点" )]                     private GameObject m_objFirstRedPoint;    
		[SerializeField] [UnityEngine.Tooltip( "首通下方文本" )]                    private UILabel    m_labFirstPoint;    

		/// <summary>
		/// Each enable hides both toggle effects and the special toggle root, so Init starts from a
		/// hidden state and shows at most the effect that fits the current group.
		/// </summary>
		void OnEnable()
		{
			CommonDesigner.SetObjectVisable ( m_normalToggleEft , false );
			CommonDesigner.SetObjectVisable ( m_specialToggleEft , false );
			CommonDesigner.SetObjectVisable ( m_specialToggleRoot , false );
		}

		/// <summary>
		/// Order matters: selection and pair caches are cleared, drop icons are destroyed and every
		/// difficulty button is released before the timers stop and the events are unsubscribed;
		/// m_iUiLogic must be set, as it is after Init.
		/// </summary>
		public override void Release ()
		{
			_preSelectObj = null;
			m_instanceData = null;
			m_specialInstanceData = null;
			specialInstanceModel = null;
			normalInstanceModel = null;

			RemoveAllChild();

			if ( null != m_ltDifficultyButtonList )
			{
				for ( int i = 0 ; i < m_ltDifficultyButtonList.Count ; i++ )
				{
					if ( null != m_ltDifficultyButtonList[i] )
					{
						m_ltDifficultyButtonList[i].Release ();
					}
				}
			}
			if ( null != m_ltSpecialDifficultyButtonList )
			{
				for ( int i = 0 ; i < m_ltSpecialDifficultyButtonList.Count ; i++ )
				{
					if ( null != m_ltSpecialDifficultyButtonList[i] )
					{
						m_ltSpecialDifficultyButtonList[i].Release ();
					}
				}
			}

			// Stops the repeating match-time callback started by RefreshMatchState so it cannot
			// tick after the panel is released.
			TimeCallBack.StopAllSelf( this );
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState -= RefreshMatchState;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceGetBoxRewardRefresh -= GetBoxRewardRefresh;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= OpenInstanceDifficultSelect;
			m_iUiLogic.MoudlePlay.InstanceLogic.EventInstanceGetFirstRewardRefresh -= RefreshFirstReward;
			if ( null != m_normalState )
			{
				EventDelegate.Remove ( m_normalState.onChange , ChangePattern );
			}

			base.Release ();
		}

		/// <summary>
		/// Highlighted difficulty object; OnClickSelectDifficulty compares the clicked button's
		/// UiDifficultyGameObject against it to ignore a repeat selection.
		/// </summary>
		UiCommonSelectSpritePanel _preSelectObj ;

		/// <summary>
		/// Ui窗口完全可见之后调用
		/// </summary>
		public override void ShowFinished()
		{
			base.ShowFinished ();

			if ( null == m_iUiLogic || null == m_iUiLogic.MyInstanceGroupData )
			{
				return;
			}
			// The normal list is set up before the function checks, so a normal group still gets
			// its buttons when the special feature is off; a special group gets buttons only after
			// both checks pass.
			if( m_iUiLogic.MyInstanceGroupData.iId < 37000000 )
			{
				SetupMatchDifficultyBySelectType( m_iUiLogic.MyInstanceGroupData,
				                                  m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceDifficultyList ,
				                                  m_ltDifficultyButtonList );
			}
			CMainFuncinfo funcInfo = m_iUiLogic.MoudlePlay.LogicUi.GetMainFuncinfo( E_UIForType.DebrisorCopywordTaiNavi_205 );
			if( null == funcInfo )
			{   //策划没有配置检索的数据，就隐藏这个功能
				CommonDesigner.SetObjectVisable( m_specialToggleRoot , false );
				return;
			}
			if ( !m_iUiLogic.MoudlePlay.IsOpenFunction( E_UIForType.DebrisorCopywordTaiNavi_205 ) )
			{   //隐藏
				CommonDesigner.SetObjectVisable( m_specialToggleRoot , false );
				return;
			}

			if( m_iUiLogic.MyInstanceGroupData.iId > 37000000 )
			{   //修罗组
				SetupMatchDifficultyBySelectType( m_iUiLogic.MyInstanceGroupData,
				                                  m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceDifficultyList,
				                                  m_ltSpecialDifficultyButtonList );
			}
		}

		private int GetRecommendGS()
		{
			// Walks every instance of the group and keeps the force_recommend of open ones: index
			// 0 always sets it, later ones only if the player's GsValue reaches it. With forces
			// 100, 200 and 300 all open and GsValue 250, the walk gives 100, then 200, skips 300
			// and returns 200; with none open it returns 0.
			int recommendGS = 0;
			InstanceData instanceData = null;
            for (int i = 0; i < m_iUiLogic.MyInstanceGroupData.arrInstanceID.Length; i++)
            {
                //是未通关就能挑战的副本
                bool isOpen = m_iUiLogic.MoudlePlay.InstanceLogic.OpenInstanceDifficultyList.Find(p => p.nInstanceId == m_iUiLogic.MyInstanceGroupData.arrInstanceID[i]) != null;
                //推荐玩法=第一个未通关/进度最前的未通关
                if (isOpen && InstanceData.Dict.TryGetValue(m_iUiLogic.MyInstanceGroupData.arrInstanceID[i], out instanceData))
                {
                    if (i == 0)
                    {
                        recommendGS = instanceData.force_recommend;
                    }
                    else if (m_iUiLogic.MoudlePlay.RoleInfo.GsValue >= instanceData.force_recommend)
                    {
                        recommendGS = instanceData.force_recommend;
                    }
                }
            }

            return recommendGS;
        }

		/// <summary>
		/// 刷新难度按钮
		/// </summary>
		/// <param name="aInstanceGroupData">A instance group data.</param>
		/// <param name="ltOpenInsIds">Lt open ins identifiers.</param>
		/// <param name="ltDifficultyButtonList">Lt difficulty button list.</param>
		private void SetupMatchDifficultyBySelectType( InstanceGroupData aInstanceGroupData,
		                                               List< CInstanceOpenInfo > ltOpenInsIds ,
		                                               List< UiCommonSelectSpritePanel > ltDifficultyButtonList )
		{

			// A null open list means no button is set up and nothing is auto-selected.
			if ( null == ltOpenInsIds )
			{
				return;
			}
			
			UiCommonSelectSpritePanel spritePanel = null;
			// Buttons beyond the group's instance count are skipped here and keep whatever state
			// they had.
			for ( int i = 0 ; i < ltDifficultyButtonList.Count ; ++i )
			{
				UiCommonSelectSpritePanel btnObj = ltDifficultyButtonList[ i ];
				if ( null != btnObj && aInstanceGroupData.arrInstanceID.Length > i )
				{
					btnObj.UiLogic = base.UiLogic;
					btnObj.Init();
					var openInfo = ltOpenInsIds.Find ( p => p.nInstanceId == aInstanceGroupData.arrInstanceID [ i ] );
					bool isOpen = openInfo != null;
					// isLock is true for index 0 or when the previous instance's id is in the open
					// list; isOpen and isLock go unchanged into Setup.
					bool isLock = ( i == 0 || ltOpenInsIds.Find ( p => p.nInstanceId == aInstanceGroupData.arrInstanceID [ i-1 ] ) != null );

					btnObj.Setup( aInstanceGroupData.arrInstanceID[i],
					              isOpen, isLock, i, openInfo);

					InstanceData instanceData = null;
					if ( InstanceData.Dict.TryGetValue( aInstanceGroupData.arrInstanceID[i], out instanceData ) )
					{
						if ( null != instanceData )
						{
							//玩法真实推荐战力
							int recommendGS = GetRecommendGS();
							btnObj.SetupNeedFightPoint( isOpen , instanceData.force_recommend , recommendGS);
                            //推荐玩法=已通关最高难度的下一级/1级次(已通关最高难度的下一级未通关难度)
                            if ( isOpen && recommendGS == instanceData.force_recommend )
                            {	//真实推荐战力 等于 玩法推荐展示难度
                                spritePanel = btnObj;
                            }
                        }
                    }
                    else
                    {
                        // With no InstanceData the button shows zero fight points and
                        // CurrentInstanceData below becomes null.
                        btnObj.SetupNeedFightPoint(false, 0, 0);
                    }

                    btnObj.CurrentInstanceData = instanceData;
					// Clicking a button routes into OnClickSelectDifficulty, the same path the
					// auto-selection below takes.
					btnObj.EventCommonTeamTarget += OnClickSelectDifficulty;
				}
			}
			//自动选中 副本组中需要显示的难度项 
			//1 优先选择处于匹配中的难度
			//2 再选择 未通关的 难度 ，
			//3 再选择已通关的难度
			if ( m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.Matching )
			{
				for ( int i = 0 ; i < ltDifficultyButtonList.Count ; i++ )
				{
					if ( ltDifficultyButtonList[i].SelectId ==
					     m_iUiLogic.MoudlePlay.InstanceLogic.MatchingInstanceId )
					{
						spritePanel = ltDifficultyButtonList[i];
					}
				}
			}//处理已内部选中

			// When no button qualified, spritePanel is null and OnClickSelectDifficulty returns
			// without selecting anything.
			OnClickSelectDifficulty( spritePanel );
		}

		private void OnClickSelectDifficulty( UiCommonSelectSpritePanel uicommonselectspritpanel )
		{
			if( null == uicommonselectspritpanel )
			{
				return;
			}
			
			// A locked button never becomes selected; the notices are checked in order, honor
			// level first, then entry level, then a generic notice, and each one ends the method.
			if( uicommonselectspritpanel.isLock && m_iUiLogic != null && m_iUiLogic.MoudlePlay != null )
			{
				if( uicommonselectspritpanel.CurrentInstanceData.nNeedHonorLevel > 0 )
				{
					m_iUiLogic.MoudlePlay.ShowNotice( CTools.GetTextByStrID(90060897, RENLABEX.Data.HonorData.GetHonorParamByType( uicommonselectspritpanel.CurrentInstanceData.nNeedHonorLevel, RENLABEX.Data.HonorData.EHonorParamType.eHPT_Des)), 0, true );
					return;
				}

				if( uicommonselectspritpanel.CurrentInstanceData.level_enter_need > 0 )
				{
					int nLevel = 0;
					// GetPlayerLevel fills nLevel by ref and returns whether it is a peak level,
					// and GetIfSelfLevelEnough compares against RolePeakLevel or RoleLevel to
					// match.
					bool isPeakLevel = CTools.GetPlayerLevel( uicommonselectspritpanel.CurrentInstanceData.level_enter_need , ref nLevel);
					if( !GetIfSelfLevelEnough( nLevel, isPeakLevel ) )
					{
						if( isPeakLevel )
						{
							m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID( 90161937 ,new object[]{ nLevel }), 0, true );
						}
						else
						{
							m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID( 90161936 ,new object[]{ nLevel }), 0, true );
						}
					    return;
					}
				}

				// Reached when the button is locked but no honor or level requirement blocked it;
				// the notice names PreInstanceData's difficulty.
				m_iUiLogic.MoudlePlay.ShowNotice( CTools.GetTextByStrID(90094595 ,new object[]{CTools.GetTextByStrID( uicommonselectspritpanel.PreInstanceData.difficulty_name)}), 0, true );
			}
			else
			{
				// Clicking the button already highlighted does nothing, so the drops and costs are
				// not rebuilt.
				if( _preSelectObj != uicommonselectspritpanel.UiDifficultyGameObject )
				{
					if ( null != _preSelectObj )
					{
						// The second SetObjIsSelect argument is false only when the toggle exists
						// and its value is false; it is true otherwise, including when
						// m_normalState is null.
						if ( null != m_normalState && !m_normalState.value )
						{
							_preSelectObj.SetObjIsSelect( false , false );
						}
						else
						{
							_preSelectObj.SetObjIsSelect( false , true );
						}
					}
					
					_preSelectObj = uicommonselectspritpanel.UiDifficultyGameObject;
					
					if ( null != _preSelectObj )
					{
						if ( null != m_normalState && !m_normalState.value )
						{
							_preSelectObj.SetObjIsSelect( true , false );
						}
						else
						{
							_preSelectObj.SetObjIsSelect( true , true );
						}
					}

                    // MyInstanceData is assigned before the null checks, so the logic sees the new
                    // selection even when it carries no data.
                    m_iUiLogic.MyInstanceData = uicommonselectspritpanel.CurrentInstanceData;
                    InstanceData instanceData = uicommonselectspritpanel.CurrentInstanceData;
					InstanceGroupData instanceGroup = m_iUiLogic.MyInstanceGroupData;

					// Match controls are re-evaluated and the old drop icons are removed before
					// the new instance's icons are added.
					RefreshMatchState ();
					RemoveAllChild();
					
					if ( null == instanceData || null == instanceGroup )
					{
						return ;
					}
					
					if( null != m_uiInstanceName )
					{
						m_uiInstanceName.text = string.Format("{0}[{1}]", CTools.GetTextByStrID( instanceGroup.instance_group_name ), CTools.GetTextByStrID( instanceData.difficulty_name ) );
					}

					if ( null != uiTableMainDrops )
					{ 	//地域令牌隐藏
						// Each show-drop id that has item data gets one small icon, and ids
						// without data are skipped; a load or component failure logs and returns,
						// which also skips the cost, physical, team tip and first-reward updates
						// below.
						int[] arrShowDrops = instanceData.arrShowDrops;
						if ( null != arrShowDrops )
						{
							for ( var i = 0 ; i < arrShowDrops.Length ; ++i )
							{
								ItemBaseData itemData = null;
								ItemBaseData.Dict.TryGetValue ( arrShowDrops[i], out itemData );
								if ( null != itemData )
								{
									GameObject go =  base.UiLogic.AddPanelWithPathAndLoacalData( "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", uiTableMainDrops.gameObject.transform );
									if ( null == go )
									{
										BLog.EI ( "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab Can't Load GameObject!" );
										return;
									}

									UiCommonSmallItemPanel smallItem = go.GetComponent< UiCommonSmallItemPanel >();
									if ( null == smallItem )
									{
										base.UiLogic.RemovePanel( go );
										BLog.EI ( "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab Can't Load <UiCommonSmallItemPanel> Script!" );
										return;
									}

									smallItem.UiLogic = m_iUiLogic;
									smallItem.SetData( itemData );
									if ( null != m_iUiLogic && m_iUiLogic.MoudlePlay != null )
									{
										smallItem.AddClickEvent ( m_iUiLogic.MoudlePlay , m_iUiLogic , null , false , BomberUiLogicBase.E_UIWindow_Level.LevelIsTip );
									}

									ltListChildItems.Add ( smallItem );
								}
							}
						}
						// Reposition runs after every icon is added so the table lays them out
						// once.
						uiTableMainDrops.Reposition ();

						// The token row is shown only when the first cost entry exists; its label
						// fills a text id with the owned count, ignoring binding, and the required
						// number.
						bool visable = null != instanceData.worldcopy_cost && instanceData.worldcopy_cost.Length > 0 && null != instanceData.worldcopy_cost[0];
						CommonDesigner.SetObjectVisable ( thePassword_Obj, visable );
						if( visable && null != theCostInfo
						   	&& null != instanceData.worldcopy_cost && null != instanceData.worldcopy_cost[0])
						{
							SetIcon( thePassword , ItemBaseData.Dict[instanceData.worldcopy_cost[0].nItemDataID].icon, null, false );
							theCostInfo.text = CTools.GetTextByStrID(90098579, new object[]{CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind( instanceData.worldcopy_cost[0].nItemDataID, true ), instanceData.worldcopy_cost[0].nNumber});
						}
					}

					// Scans the cost entries for item id 50000023 and takes the first match; e.g.
					// entries (X, 1) and (50000023, 6) give 6, shown as "Physical/6", and no match
					// leaves 0.
					m_nCostNum = 0;
					for( int i = 0 ; null != instanceData.worldcopy_cost && i < instanceData.worldcopy_cost.Length ; i ++  )
					{
						ItemNeed itemNeed = instanceData.worldcopy_cost[i];
						if(itemNeed == null)
						{
							continue;
						}
						if( itemNeed.aItemData.iId == 50000023 )
						{
							m_nCostNum = itemNeed.nNumber;
							break;
						}
					}
					if ( null != uiPlayerPhysical )
					{
						uiPlayerPhysical.text = m_iUiLogic.MoudlePlay.RoleInfo.Physical + "/" + m_nCostNum;
					}

					if ( null != uiObjQuickTeamTip )
					{
						uiObjQuickTeamTip.SetActive ( instanceData.ShowTeamRecommend );
					}

					SetFristRewardBtn();
				}
			}
		}
		#region 副本秘境难度选择
		/// <summary>
		/// 选择难度
		/// </summary>
		[System.Obsolete]
		public void ShowDifficultyDetail()
		{

		}
		#endregion
		#region 匹配
		/// <summary>
		/// Needs both the cancel button and the timer label, or it changes nothing. It first resets
		/// to the idle layout, with the match buttons shown, cancel and label hidden and timers
		/// stopped, and switches to the matching layout only for a OneSelf match in progress.
		/// </summary>
		private void RefreshMatchState()
		{
			if ( null == uiCancelMatchBtn )
			{
				return;
			}
			if ( null == uiMatchingCDLabel )
			{
				return;
			}
			
			if ( null != uiOneSelfMatchBtn )
			{
				uiOneSelfMatchBtn.SetActive( true );
			}
			if ( null != uiObjQuickTeam )
			{
				uiObjQuickTeam.SetActive( true );
			}
			uiCancelMatchBtn.gameObject.SetActive ( false );
			TimeCallBack.StopAllSelf( this );
			uiMatchingCDLabel.gameObject.SetActive ( false );

			if ( m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchStateType == E_MatchStateType.Matching
			     && m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.OneSelf )
			{
				if ( null != uiOneSelfMatchBtn )
				{
					uiOneSelfMatchBtn.SetActive( false );
				}
				if ( null != uiObjQuickTeam )
				{
					uiObjQuickTeam.SetActive( false );
				}
				uiCancelMatchBtn.gameObject.SetActive ( true );
				uiMatchingCDLabel.gameObject.SetActive ( true );
				
				// The counter starts from MatchingPassCDTime, so a reopened panel continues the
				// elapsed time instead of starting at zero; RefreshMatchingCDTime treats it as
				// milliseconds.
				m_nMatchPassTime = m_iUiLogic.MoudlePlay.InstanceLogic.MatchingPassCDTime;
				if ( null != uiMatchingCDLabel)
				{
					uiMatchingCDLabel.text = CTools.Get00_00TimeFormat( m_nMatchPassTime );
				}
				
				InstanceData instanceData = m_iUiLogic.MoudlePlay.InstanceLogic.GetInstanceDataById( m_iUiLogic.MoudlePlay.InstanceLogic.MatchingInstanceId );
				if ( null != instanceData )
				{
					InstanceGroupData instanceGroup = m_iUiLogic.MoudlePlay.InstanceLogic.GetInstanceGroupDataById( instanceData.belong_group_id );
					if ( null != instanceGroup
					    && null != m_uiMatchingInstanceName )
					{
						m_uiMatchingInstanceName.text = string.Format("{0}[{1}]", CTools.GetTextByStrID( instanceGroup.instance_group_name ), CTools.GetTextByStrID( instanceData.difficulty_name ) );
					}
				}
				TimeCallBack.StopAllSelf( this );
				// StopAllSelf just before keeps a single repeating one-second callback even when
				// this method runs several times.
				TimeCallBack.BeginForNormalCallBack( this , 1f , RefreshMatchingCDTime , TimeCallBack.E_Style.E_Style_Repeat );
			}
		}

		private int m_nMatchPassTime;

		private void RefreshMatchingCDTime( object iTarget )
		{
			// Each tick adds 1000. With worldcopy_match_time 30 the limit is 30000, so from 28500
			// the ticks give 29500 (label updated) and then 30500, which stops the timer and sends
			// the cancel without updating the label.
			m_nMatchPassTime += 1000;
			if ( m_nMatchPassTime >= GameConfigData.Get().worldcopy_match_time * 1000 )
			{	//匹配超时
				TimeCallBack.StopAllSelf( this );
				m_iUiLogic.MoudlePlay.InstanceLogic.SendCancelMatchMsg (); //取消匹配
			}
			else if ( null != uiMatchingCDLabel )
			{
				uiMatchingCDLabel.text = CTools.Get00_00TimeFormat( m_nMatchPassTime );
			}
		}

		private void OnClickMatch( GameObject aSender )
		{
			// Starts a match with only the cost; OnClickOneSelfMatch passes true as an extra
			// argument.
			if ( null != m_iUiLogic )
			{	//发送匹配
				m_iUiLogic.StartMatch(m_nCostNum);
			}
		}

		private void OnClickOneSelfMatch( GameObject go )
		{
			if ( null != m_iUiLogic )
			{	//发送匹配
				m_iUiLogic.StartMatch(m_nCostNum,true);
			}
		}

		private void OnClickCancelMatch( GameObject aSender )
		{
			if ( null != m_iUiLogic )
			{	//取消匹配
				m_iUiLogic.CancelMatch ();
			}
		}

		private void OnClickQuickTeam( GameObject go )
		{
			// Passes the cost of the current selection, which is 0 until a difficulty has been
			// selected.
			m_iUiLogic.ClickToTeamMatch (m_nCostNum);
		}
		#endregion

		private void OnClickCloseBtn( GameObject go )
		{
			if ( null != m_iUiLogic )
			{
				m_iUiLogic.Close();
			}
		}

		private void RemoveAllChild()
		{
			// Without base.UiLogic nothing is removed and the list keeps its entries.
			if ( null != base.UiLogic )
			{
				for ( int i = 0 ; i < ltListChildItems.Count ; i++ )
				{
					BomberUiPanel childItem = ltListChildItems[i];
					if ( null != childItem )
					{
						base.UiLogic.RemovePanel( childItem.gameObject );
						childItem.Release();
					}
				}
				
				ltListChildItems.Clear ();
			}
		}

		private void OnClickRecordBtn( GameObject go )
		{
			m_iUiLogic.OpenRecordWindow ();
		}
		private void OnClickHelpBtn(GameObject go)
		{
			m_iUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Instance);
		}


		private bool GetIfSelfLevelEnough( int nLevel , bool bIsPeakLevel )
		{
			// Returns false when the logic or RoleInfo is missing, so a level-gated locked button
			// then shows the level notice.
			if ( null == m_iUiLogic || null == m_iUiLogic.MoudlePlay.RoleInfo )
			{
				return false;
			}
			if( bIsPeakLevel )
			{
				return m_iUiLogic.MoudlePlay.RoleInfo.RolePeakLevel >= nLevel;
			}
			else
			{
				return m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel >= nLevel;
			}
		}

		private void GetBoxRewardRefresh( int nInstanceId )
		{
			// The instance id is looked up in both lists because it can belong to either; in each
			// list only the first button with that SelectId is refreshed.
			if( null != m_ltDifficultyButtonList )
			{
				UiCommonSelectSpritePanel spritePanel = m_ltDifficultyButtonList.Find( p=>p.SelectId == nInstanceId );
				if( null != spritePanel )
				{
					spritePanel.SetInstanceRewardShow();
				}
			}
			if( null != m_ltSpecialDifficultyButtonList )
			{
				UiCommonSelectSpritePanel spritePanel = m_ltSpecialDifficultyButtonList.Find( p=>p.SelectId == nInstanceId );
				if( null != spritePanel )
				{
					spritePanel.SetInstanceRewardShow();
				}
			}
		}

		private void ChangePattern()
		{
			// Value false requests the normal counterpart (m_instanceData, found only for special
			// groups) if the normal entry's bSwitch is set; value true requests the special
			// counterpart (found only for normal groups) if the special entry's bSwitch is set.
			if ( null != m_normalState )
			{
				if ( !m_normalState.value )
				{
					if ( null != normalInstanceModel && normalInstanceModel.bSwitch )
					{
						if ( null != m_instanceData && null != normalInstanceModel )
						{
							m_iUiLogic.MoudlePlay.InstanceLogic.SendInstanceGroupMatchDifficultyMsg(m_instanceData.iId);
						}
					}
				}
				else
				{
					if ( null != specialInstanceModel && specialInstanceModel.bSwitch )
					{
						if( null != m_specialInstanceData )
						{
							m_iUiLogic.MoudlePlay.InstanceLogic.SendInstanceGroupMatchDifficultyMsg( m_specialInstanceData.iId );
						}
					}
				}
			}
		}

		public void OpenInstanceDifficultSelect( int nInstanceGroupID )
		{
			// The panel is closed first, and then OpenWithInstanceId is called with the group id
			// that EventRefreshMatchDifficultyInfo delivered.
			m_iUiLogic.Close();
			m_iUiLogic.MoudlePlay.UIInstanceInfo.OpenWithInstanceId( nInstanceGroupID );
		}

		/// <summary>
		/// The cached field is overwritten on every read because the getter always calls
		/// GetFirstRewardState; SetFristRewardBtn therefore queries the logic on each comparison.
		/// </summary>
		E_InstanceFirstRewardState m_isCanGetFirstReward = E_InstanceFirstRewardState.NoPass;
		public E_InstanceFirstRewardState CanGetFisrtReward
		{
			get
			{
				m_isCanGetFirstReward = m_iUiLogic.GetFirstRewardState( );
				return m_isCanGetFirstReward;
			}
		}

		private void SetFristRewardBtn()
		{
			// If any of the four widgets is missing, nothing updates; otherwise the check mark
			// shows for AlreadyGet and the red point for CanGet.
			if(null == m_objFirstRedPoint
			   || null == m_uiFirstBoxClick
			   || null == m_labFirstPoint
			   || null == m_objFirstSprGet)
			{
				return;
			}
			ToolsForUI.FastSetActive( m_objFirstSprGet, CanGetFisrtReward == E_InstanceFirstRewardState.AlreadyGet );
			ToolsForUI.FastSetActive( m_objFirstRedPoint, CanGetFisrtReward == E_InstanceFirstRewardState.CanGet );
			// NoPass and CanGet each pick their own text id, and any other state picks the third.
			m_labFirstPoint.text = CTools.GetTextByStrID( CanGetFisrtReward == E_InstanceFirstRewardState.NoPass ? 90175448 : 
			                                       ( CanGetFisrtReward == E_InstanceFirstRewardState.CanGet ? 90175452 : 90175453 ));
		}

		private void RefreshFirstReward()
		{
			SetFristRewardBtn();
		}

		private void OnClickFirstRewardBtn( GameObject go)
		{
			// Passes a freshly queried state so the logic decides what the click does.
			m_iUiLogic.ClickRewardBtnCallBack( CanGetFisrtReward );
		}
	}
}
