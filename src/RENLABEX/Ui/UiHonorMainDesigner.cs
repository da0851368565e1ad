/*
 * Drives the title screen: it shows the current title's name and side icons, a 3D model of the
 * player with a shadow, and a details panel, and it plays the title level-up sequence.
 * ShowFinished fills the header, loads the model and builds the details view. A level-up event
 * from the logic object hides the details panel, reveals the small-icon strip, and scrolls it by
 * one icon width in Update. It then hides the nearby icons while showing the upgrade panel. All
 * delayed steps share the aHonorLevelAnim key, so Release can cancel every pending callback at
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;
using RENLABEX;

namespace RENLABEX.Ui {
	
	/// <summary>
	/// 头衔的主界面
	/// </summary>
	public class UiHonorMainDesigner : NGUIDesignerBase {
		
		[SerializeField][Tooltip("人物挂点")]
		Transform m_trsRoleModel;
		
		#region 基础信息
		[SerializeField][Tooltip("头衔的名字")]
		UILabel m_uiHonorText;				// 头衔的名字
		
		[SerializeField][Tooltip("头衔左侧图标")]
		UITexture m_uiHonorLeftIcon;		// 头衔左侧图标
		
		[SerializeField][Tooltip("头衔右侧图标")]
		UITexture m_uiHonorRightIcon;		// 头衔右侧图标
		#endregion 基础信息

		#region 详情界面
		[SerializeField][Tooltip("头衔的详情界面 （要有Tween动画的）")]
		UiHonorDetailsPanel m_uiHonorDetailsPanel;	
		
		[SerializeField][Tooltip("头像升级界面 （忘了有没有动画了）")]
		UiHonorUpLevelPanel m_uiHonorUpLevelPanel;	
		
		[SerializeField][Tooltip("关闭按钮")]
		GameObject m_uiBtnClose;		// 关闭按钮
		
		[SerializeField][Tooltip("需要刷新锚点")]
		List<UIRect> m_uiRefreshAnchor;	// 需要刷新锚点
		
		[SerializeField][Tooltip("头衔的按钮")]
		GameObject m_btnHonorConllider;		// 头衔的按钮
		#endregion 详情界面
		
		#region 小图标相关
		[Header("新增")]
		[SerializeField][Tooltip("头衔的小图标的ScrollView")]
		UIScrollView m_uiHonorSmallIconListScrollView;		// 头衔的小图标的ScrollView
		
		[SerializeField][Tooltip("头衔的小图标的间距")]
		float m_uiHonorSmallIconWidthe = 76;				// 头衔的小图标的间距
		
		[SerializeField][Tooltip("Table间距")]
		float m_uiHonorSamallIconTableSpace = 10;			// Table间距
		
		[SerializeField][Tooltip("头衔的小图标的开关")]
		GameObject m_uiHonorSmallIconSwitch;				// 头衔的小图标的开关
		
		[SerializeField][Tooltip("头衔的小图标显示的时候需要隐藏的UI")]
		GameObject m_uiHonorSmallShowHideUi;				// 头衔的小图标显示的时候需要隐藏的UI
		
		[SerializeField][Tooltip("头衔的小图标的挂点")]
		List<GameObject> m_uiHonorSmallIcon;				// 头衔的小图标的挂点
		
		[SerializeField][Tooltip("头衔图标显示个数")]
		int m_uiShowIconNum = 8;				// 头衔图标显示个数
		#endregion 小图标相关
		
		/// <summary>
		/// Both models are created here and destroyed in Release. Any older instance is destroyed
		/// before a new one replaces it.
		/// </summary>
		RENLABEX.Engine.CSpriteModel m_aSpriteModel = null;		// 3d显示角色模型
		RENLABEX.Engine.CSpriteModel m_aSpriteShade = null;		// 3d显示角色模型的影子
		
		/// <summary>
		/// Delay in seconds between revealing the icon strip and starting the level-up animation.
		/// </summary>
		float m_fHonorSmallIconMoveTimer = 0.5f;			// 头衔的小图标移动的时间计时
		
		UiHonorMainLogic m_iUiLogic = null;	// UI的逻辑类
		bool bUpdateSmallIconMove;			// 是否要更新小图标的移动
		/// <summary>
		/// Current clip offset of the icon strip while it animates. PlayerHonorLevelAnimator seeds
		/// it and Update moves it.
		/// </summary>
		Vector2 v2StartPos = Vector2.zero;
		
		/// <summary>
		/// Key object for every TimeCallBack scheduled by this designer, so that StopAllSelf in
		/// Release cancels them together.
		/// </summary>
		object aHonorLevelAnim = new object();
		
		public override void Init ()
		{
			// Subscribes to level-up events here; Release unsubscribes the same handler.
			m_iUiLogic = UiLogic as UiHonorMainLogic;
			if(m_iUiLogic != null)
			{
				m_iUiLogic.EventHonorUpLevel += UpdateHonorUpLevel;
			}
			
			CommonDesigner.SetObjectVisable(m_uiHonorSmallIconSwitch, false);	// 头衔的小图标的开关
			
			base.Init();
		}
		
		public override void Release ()
		{
			bUpdateSmallIconMove = false;
			// Stops pending level-up callbacks first, so none of them runs against released panels
			// or destroyed models.
			TimeCallBack.StopAllSelf(aHonorLevelAnim);
			if(m_aSpriteModel != null) 
			{
				m_aSpriteModel.Destroy();
				m_aSpriteModel = null;
			}
			if(m_aSpriteShade != null) 
			{
				m_aSpriteShade.Destroy();
				m_aSpriteShade = null;
			}
			
			if(m_uiHonorDetailsPanel != null)
			{
				m_uiHonorDetailsPanel.Release();
			}
			
			if(m_uiHonorUpLevelPanel != null)
			{
				m_uiHonorUpLevelPanel.Release();
			}
			
			if(m_iUiLogic != null)
			{
				m_iUiLogic.EventHonorUpLevel -= UpdateHonorUpLevel;
			}
			
			base.Release ();
		}

		public override void ShowFinished ()
		{
			if(m_iUiLogic != null)
			{
				// The header text and icons are set before the model loads and the details panel
				// is built.
				UpdateHonorParam();
				SetupRoleModel();
				InitUi();
				
			}
			
			base.ShowFinished ();
		}
		
		public override void ReconnectRefresh ()
		{
			// After a reconnect, this closes any open upgrade panel and rebuilds the details view
			// from fresh logic data.
			OnClickCloseHonorUpLevel();
			
			base.ReconnectRefresh ();
		}
		
		void RefreshAnchor()
		{
			if(m_uiRefreshAnchor != null)
			{
				for(int i = 0; i < m_uiRefreshAnchor.Count; i++)
				{
					if(m_uiRefreshAnchor[i] != null)
					{
						m_uiRefreshAnchor[i].ResetAnchors();
					}
				}
			}
		}
		
		void InitUi()
		{
			UpdateHonorDetails();
			
			if(m_uiBtnClose != null) 
			{
				// Handlers are assigned with '=' rather than '+=', so calling InitUi again from
				// OnClickCloseHonorUpLevel or ReconnectRefresh does not stack duplicate click
				// handlers.
				UIEventListener.Get(m_uiBtnClose).onClick	= OnClickClose;
			}
			if(m_btnHonorConllider != null) 
			{
				UIEventListener.Get(m_btnHonorConllider).onClick	= OnClickHonorConllider;
			}
			
			// Anchors are reset last, after the panels have been shown or hidden.
			RefreshAnchor();
		}
		
		/// <summary>
		/// 更新主UI参数
		/// </summary>
		void UpdateHonorParam()
		{
			// Returns the header to its normal state, undoing what PlayHonorUpLevel hid and
			// showed. It is also passed to the upgrade panel as a refresh callback.
			CommonDesigner.SetObjectVisable(m_uiHonorSmallShowHideUi, true);
			CommonDesigner.SetObjectVisable(m_uiHonorSmallIconSwitch, false);	// 头衔的小图标的开关
			if(m_uiHonorText != null)
			{																						// 名字
				m_uiHonorText.text = CTools.GetTextByStrID(m_iUiLogic.GetHonorParamID(HonorData.EHonorParamType.Name));
			}
			if(m_iUiLogic.HonorParamModel.HonorTempLate != null)
			{
				SetTexture(m_uiHonorLeftIcon, 														// 左侧图片
				           m_iUiLogic.HonorParamModel.HonorTempLate.GetParamByCareerType(
							m_iUiLogic.nRoleCareerType, HonorData.EHonorParamType.LeftIcon), true);
				SetTexture(m_uiHonorRightIcon, 														// 右侧图片
				           m_iUiLogic.HonorParamModel.HonorTempLate.GetParamByCareerType(
							m_iUiLogic.nRoleCareerType, HonorData.EHonorParamType.RightIcon), true);
			}

		}
		
		void UpdateHonorDetails()
		{
			if(m_uiHonorUpLevelPanel != null)
			{
				// The upgrade panel is released and hidden before the details panel is shown, so
				// only one of the two is visible.
				m_uiHonorUpLevelPanel.Release();
				CommonDesigner.SetObjectVisable(m_uiHonorUpLevelPanel.gameObject, false);
			}
			if(m_uiHonorDetailsPanel != null)
			{
				CommonDesigner.SetObjectVisable(m_uiHonorDetailsPanel.gameObject, true);
				m_uiHonorDetailsPanel.UiLogic = m_iUiLogic;
				m_uiHonorDetailsPanel.Init();
				m_uiHonorDetailsPanel.SetUp(m_iUiLogic.HonorParamModel, m_iUiLogic);
				m_uiHonorDetailsPanel.PlayAnimate(true, null);
			}
		}
		
		void OnClickHonorConllider(GameObject go)
		{
			if(m_iUiLogic != null)
			{
				m_iUiLogic.OnClickHonorDetails(true);
			}
		}
		
		void OnClickClose(GameObject go)
		{
			// 关闭按钮
			if(m_iUiLogic != null)
			{
				// The screen fades out before the logic closes. The camp UI then opens, and
				// EventClose is set first so that closing fades the screen back in.
				SceneFadeInOut.Instance.FadeOut(()=>{
					
					
					m_iUiLogic.EventClose = ()=>{
						SceneFadeInOut.Instance.FadeIn(null);
					};
					if(m_iUiLogic != null)
					{
						m_iUiLogic.Close();
					}
					CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_Camp, 0, 0, string.Empty);
				}, 0);
				
			}
		}
		
		#region 等级提升 进物件
		/// <summary>
		/// 头衔等级提升回调
		/// </summary>
		/// <param name="eType">提升物件类型 Honor就是头衔升级</param>
		void UpdateHonorUpLevel(EHonorArticleType eType)
		{
			// A title level-up first plays the details panel's hide animation and starts the
			// sequence in its callback. It starts at once when there is no details panel. Any
			// other item type only refreshes that item inside the details panel.
			if(eType == EHonorArticleType.Honor)
			{
				if(m_uiHonorDetailsPanel != null)
				{
					m_uiHonorDetailsPanel.PlayAnimate(false, ()=>{
						PlayHonorUpLevel();
					});
				}
				else
				{
					PlayHonorUpLevel();
				}
			}
			else
			{
				// 物件升级
				if(m_uiHonorDetailsPanel != null)
				{
					m_uiHonorDetailsPanel.UpArticleLevel();
				}
			}
			
		}
		
		/// <summary>
		/// 头衔等级提升
		/// </summary>
		void PlayHonorUpLevel()
		{
			if(m_uiHonorSmallIconListScrollView != null)
			{
				CommonDesigner.SetObjectVisable(m_uiHonorSmallIconListScrollView.gameObject, false);
			}
			CommonDesigner.SetObjectVisable(m_uiHonorSmallShowHideUi, false);
			CommonDesigner.SetObjectVisable(m_uiHonorSmallIconSwitch, true);	// 头衔的小图标的开关
			// After m_fHonorSmallIconMoveTimer seconds, the strip is positioned and the scroll
			// begins.
			TimeCallBack.BeginForNormalCallBack(aHonorLevelAnim, m_fHonorSmallIconMoveTimer,(obj)=>{
				// 移动小图标
				PlayerHonorLevelAnimator();
			});
			
			if(m_uiHonorDetailsPanel != null)																	// 头衔的详情界面
			{
				CommonDesigner.SetObjectVisable(m_uiHonorDetailsPanel.gameObject, false);
			}
		}
		
		/// <summary>
		/// 播放等级提升动画
		/// </summary>
		void PlayerHonorLevelAnimator()
		{
			// The strip starts one icon before the new level. For example, level 5 gives nIndex 3
			// and tableMove = -3*76 + 10*2 = -208 with the default spacing. Levels 1 and 2 both
			// clamp to index 0.
			int nIndex = m_iUiLogic.HonorParamModel.HonorLevel - 2;
			if(nIndex < 0)
			{
				nIndex = 0;
			}
			float tableMove = -nIndex * m_uiHonorSmallIconWidthe + m_uiHonorSamallIconTableSpace * 2;
			SetUpShow(nIndex, true);
			
			if(m_uiHonorSmallIconListScrollView != null)
			{
				CommonDesigner.SetObjectVisable(m_uiHonorSmallIconListScrollView.gameObject, true);
				Vector2 v = m_uiHonorSmallIconListScrollView.panel.clipOffset;
				v.x = tableMove;
				ToolsForUI.SetScrollViewPosition(m_uiHonorSmallIconListScrollView, v);
				v2StartPos = v;
			}
			
			// The strip holds still for one second, then Update starts scrolling it from
			// v2StartPos.
			TimeCallBack.BeginForNormalCallBack(aHonorLevelAnim, 1, (obj)=>{
				bUpdateSmallIconMove = true;
				timer = 0;
			});													
			
			if(m_uiHonorUpLevelPanel != null && m_iUiLogic != null)										// 头衔升级面板
			{
				CommonDesigner.SetObjectVisable(m_uiHonorUpLevelPanel.gameObject, true);
				m_uiHonorUpLevelPanel.UiLogic = m_iUiLogic;
				m_uiHonorUpLevelPanel.Init();
				// The upgrade panel gets the close handler and UpdateHonorParam as callbacks. It
				// is shown while the strip is still positioned at the previous level.
				m_uiHonorUpLevelPanel.SetUp(m_iUiLogic.HonorParamModel, m_aSpriteModel, m_iUiLogic.nPlayerFight, m_iUiLogic, OnClickCloseHonorUpLevel, UpdateHonorParam);
			}
			
		}
		
		/// <summary>
		/// The step is counted per Update call, not per second. At 0.05 the scroll takes about 20
		/// frames, each moving 76*0.05 = 3.8 units with the default width.
		/// </summary>
		float speedx = 0.05f;
		float timer = 0f;
		
		public void Update()
		{
			if(!bUpdateSmallIconMove)
			{
				return;
			}
			// While timer is below 1, the strip slides left by a fraction of one icon width. When
			// timer reaches 1, it snaps to the exact offset for the current level, which removes
			// drift from the accumulated float steps. At level 5 the snap is -(5-1)*76 + 20 =
			// -284, one icon past the start of -208.
			timer += speedx;
			if(timer < 1)
			{
				v2StartPos.x -= m_uiHonorSmallIconWidthe * speedx;
			}
			else
			{
				v2StartPos.x = -(m_iUiLogic.HonorParamModel.HonorLevel - 1) * m_uiHonorSmallIconWidthe + m_uiHonorSamallIconTableSpace * 2;
			}
			ToolsForUI.SetScrollViewPosition(m_uiHonorSmallIconListScrollView, v2StartPos);
			
			if(timer >= 1)
			{
				bUpdateSmallIconMove = false;
				// Scrolling stops. After 0.6 seconds the icons around the new level are hidden,
				// except the one for the new level itself.
				TimeCallBack.BeginForNormalCallBack(aHonorLevelAnim, 0.6f, (obj)=>{
					SetUpShow(m_iUiLogic.HonorParamModel.HonorLevel, false, true);
				});
			}
		}
		
		void SetUpShow(int nIndex, bool bShow, bool bShowUse = false)
		{
			// n is half the visible icon count, rounded up. The range spans n-1 icons before
			// nIndex and n-1 after it. With 8 icons and nIndex 3, n is 4, nMin is clamped from -2
			// to 0 and nMax is 7, so indices 0 to 6 are touched. The loop stops early at the end
			// of m_uiHonorSmallIcon.
			int n = (int)Math.Ceiling((double)(m_uiShowIconNum * 0.5f));
			int nMax = nIndex + n;
			int nMin = nIndex - n  - 1;
			nMin = nMin < 0 ? 0: nMin;
			for(int i = nMin; i < nMax; i++)
			{
				// When bShowUse is true, index nIndex-1 is left untouched. For level 5 that is
				// icon 4, which stays visible.
				if(bShowUse && nIndex - 1 == i)
				{
					continue;
				}
				if(i >= m_uiHonorSmallIcon.Count)
				{
					break;
				}
				CommonDesigner.SetObjectVisable(m_uiHonorSmallIcon[i], bShow);
			}
		}
		
		/// <summary>
		/// 关闭提升面板
		/// </summary>
		void OnClickCloseHonorUpLevel()
		{
			InitUi();
			if(m_uiHonorUpLevelPanel != null)
			{
				// InitUi has already released and hidden the upgrade panel; its effects are then
				// stopped as well.
				m_uiHonorUpLevelPanel.StopEffect();
			}
		}
		
		#endregion 等级提升 进物件
		#region 3d模型相关
		void SetupRoleModel()
		{
			if(m_iUiLogic != null && m_trsRoleModel != null)
			{
				// The model is built from the avatar of the player's own sprite in the world and
				// needs that sprite's role data to exist.
				CPlayerSelfSprite markTar = m_iUiLogic.MoudlePlay.World.Self;
				if(markTar != null && markTar.DataRoleBase != null)
				{
					if(m_aSpriteModel != null) 
					{
						m_aSpriteModel.Destroy();
						m_aSpriteModel = null;
					}
					m_aSpriteModel = CTools.LoadPlayerSpriteModel(
						CTools.E_SpriteModelType.UI, 
						markTar.ModelComponent.Avatar, 
						null, 						//OnModelFinish 
						-1,	//规避 bodycoloringidx
						default(E_Sex),
						false
						);
					// The finish callback is set after loading, not through the null argument
					// above. OnModelFinish then attaches the shadow once the model exists.
					m_aSpriteModel.EventOnModelFinish = OnModelFinish;
					BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsRoleModel, true);
				}
			}
		}
		
		/// <summary>
		/// 3d模型加载完成
		/// </summary>
		void OnModelFinish()
		{
			// Any previous shadow is destroyed first, so repeated model loads do not pile up
			// shadows.
			if(m_aSpriteShade != null) 
			{
				m_aSpriteShade.Destroy();
				m_aSpriteShade = null;
			}
			if(m_aSpriteModel != null && m_aSpriteModel.ModelTransform != null)
			{
				m_aSpriteShade = new CSpriteModel(null);
				Transform trsAttachment = m_aSpriteModel.GetAttachment(TAttachmentType.Top);
				SourceData data = null;
				// When this resource entry is missing, the shadow object still exists but nothing
				// is created in it. It is still moved to the layer of the top attachment and
				// fitted to it.
				AData<SourceData>.Dict.TryGetValue(91000898, out data);
				if(data != null)
				{
					m_aSpriteShade.Create("RoleShade", data.SourcePath, true, 0);
				}
				
				m_aSpriteShade.ChangeLayer(trsAttachment.gameObject.layer );
				m_aSpriteShade.RootFitTo(trsAttachment, true);
			}
		}
		#endregion 3d模型相关
	}
}
