/*
 * Drives the peak-level panel: it shows server and role progress labels, lets the player trigger a
 * staged "open" animation that ends by sending an open request to the server, and manages the
 * unlock and ambient effects. Init subscribes RefreshInfo and CheckIsFirstRankListOpen to the
 * top-grade logic's events, and Release must undo those subscriptions. ShowFinished chooses
 * between the tip view and the open-button view from the server level type, then requests the
 * top-10 rank list, whose arrival reaches CheckIsFirstRankListOpen. Most fields are inspector
 * references, and each one is null-checked before use.
 */
using System;
using System.Collections;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiTopGradeDesigner : NGUIDesignerBase
	{
		[SerializeField]
		[Tooltip("已开服天数显示")]
		UILabel openedDaysLabel;
		
		[SerializeField]
		[Tooltip("当日服务器等级")]
		UILabel todayServerLevel;

		[SerializeField]
		[Tooltip("我的等级")]
		UILabel myLevelLabel;

		[SerializeField]
		[Tooltip("成长速度")]
		UILabel expSpeedLabel;
		
		[SerializeField]
		[Header("开启提示根节点")]
		GameObject openTipsObj;

		[SerializeField]
		[Header("开启提示")]
		UILabel openTipsLabel;
		
		[SerializeField]
		[Header("开启根节点")]
		GameObject openObjRoot;
		
		[SerializeField]
		[Header("开启按钮")]
		GameObject openBtn;
		
		[SerializeField]
		[Tooltip("巅峰排行按钮")]
		GameObject topRankBtn;

		[SerializeField]
		[Tooltip("解锁动画")]
		Animator unlockAnimator;
		
		[SerializeField]
		[Tooltip("巅峰排行按钮红点提示")]
		UiCommonRedPointPanel topRankRedPanel;

		[SerializeField]
		[Tooltip("常驻特效挂点")]
		Transform normalEffectHook;
		
		[Header("五个小功能")]
		[SerializeField]
		[Tooltip("功能1根节点")]
		GameObject func1LockRoot;
		[SerializeField]
		[Tooltip("功能1锁标")]
		GameObject func1LockObj;
		[SerializeField]
		[Tooltip("功能2根节点")]
		GameObject func2LockRoot;
		[SerializeField]
		[Tooltip("功能2锁标")]
		GameObject func2LockObj;
		[SerializeField]
		[Tooltip("功能3根节点")]
		GameObject func3LockRoot;
		[SerializeField]
		[Tooltip("功能3锁标")]
		GameObject func3LockObj;
		[SerializeField]
		[Tooltip("功能4根节点")]
		GameObject func4LockRoot;
		[SerializeField]
		[Tooltip("功能4锁标")]
		GameObject func4LockObj;
		[SerializeField]
		[Tooltip("功能5根节点")]
		GameObject func5LockRoot;
		[SerializeField]
		[Tooltip("功能5锁标")]
		GameObject func5LockObj;

		[Header("关闭按钮")]
		[SerializeField]
		[Tooltip("关闭按钮")]
		GameObject objClose;

		[Header("功能按钮上的特效")]
		[SerializeField]
		Animator[] funcsAnimator;

		/// <summary>
		/// Set in Init by casting UiLogic; every later method dereferences it without a null check.
		/// </summary>
		UiTopGradeLogic m_logic;
		/// <summary>
		/// Built lazily by PlayUnlockEffect with one slot per function root, where slot i belongs
		/// to function i+1; a slot stays null when its root is missing or its effect id is not
		/// found.
		/// </summary>
		EffectLoader[] effectLoaders;
		private EffectLoader normalEffectLoader;
		
		/// <summary>
		/// Owner token for the repeating timer, so Release can stop it with StopAllSelf.
		/// </summary>
		object updateTimeCallObj = new object();
		object delayUnlockAnimObj = new object();
		/// <summary>
		/// Set true by OnClickOpen and cleared when StartOpen finishes or the panel is shown again,
		/// so only one open sequence runs at a time.
		/// </summary>
		bool isOpening;
		public override void Init()
		{
			m_logic = UiLogic as UiTopGradeLogic;
            // Both subscriptions must be removed in Release with the same handlers, or the logic
            // keeps calling into a released panel.
            m_logic.MoudlePlay.TopGradeLogic.OnFunctionInfoUpdate += RefreshInfo;
			m_logic.MoudlePlay.TopGradeLogic.OnRankListUpdate += CheckIsFirstRankListOpen;

			if (topRankRedPanel != null)
			{
				topRankRedPanel.Init(m_logic.MoudlePlay, RedPointFunctionType.TopGrade);
			}
			
			AddClickEvent(openBtn, OnClickOpen);
			
			base.Init();
		}

		private IEnumerator StartOpen()
		{
			// The animators play from the centre outward: index 2 first, then 1 and 3 after 0.1s,
			// then 0 and 4 after another 0.1s. With fewer than five entries, none of them play and
			// only the 1.8s wait below runs.
			if (funcsAnimator != null && funcsAnimator.Length>=5)
			{
				if (funcsAnimator[2] != null)
				{
					funcsAnimator[2].Play("ToWork");
				}

				yield return new WaitForSeconds(0.1f);
				
				if (funcsAnimator[1] != null)
				{
					funcsAnimator[1].Play("ToWork");
				}

				if (funcsAnimator[3] != null)
				{
					funcsAnimator[3].Play("ToWork");
				}

				yield return new WaitForSeconds(0.1f);

				if (funcsAnimator[0] != null)
				{
					funcsAnimator[0].Play("ToWork");
				}
				if (funcsAnimator[4] != null)
				{
					funcsAnimator[4].Play("ToWork");
				}
			}
			
			// This wait always runs, so the close button and the server request come about 2.0s
			// after the click when the animators play, or 1.8s after it when they do not.
			yield return new WaitForSeconds(1.8f);

			if (objClose != null)
			{
				objClose.SetActive(true);
			}

			// The request goes out only after the animation, and isOpening is cleared only after
			// it is sent, so a click during the sequence cannot send a second request.
			ATPackage.Instance.SendToServer(new COpenPeakLevelMsg1488(), CGameMaster.Instance.NetGame, null);
			isOpening = false;
		}

		void OnClickOpen(GameObject go)
		{
			// Only one open coroutine runs at a time; further clicks are ignored until it finishes.
			if (isOpening)
			{
				return;
			}

			isOpening = true;
			StartCoroutine(StartOpen());
		}

		public override void ShowFinished()
		{
			// Cleared here as well because a sequence cut off by hiding the panel never reaches
			// its own reset, which would leave the open button ignoring clicks.
			isOpening = false;
			RefreshInfo();
			RefreshTimeContent();

			// Each function animator goes back to "Stand", so a panel reopened after the "ToWork"
			// sequence starts from the idle pose.
			if (funcsAnimator != null)
			{
				for (int i = 0; i < funcsAnimator.Length; i++)
				{
					if (funcsAnimator[i] != null)
					{
						funcsAnimator[i].Play("Stand");
					}
				}
			}
			
			
			// When the server is in PeakServerOpen, the tip and close button show and the open
			// button stays hidden. When it is in PeakLevelOpen, the open button shows and the
			// close button stays hidden until StartOpen turns it on. Any other type leaves these
			// objects as they were.
			if (m_logic.MoudlePlay.LogicUi.ServerLevelInfo.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.PeakServerOpen)
			{
				if (openTipsObj != null)
				{
					openTipsObj.SetActive(true);
				}

				if (openObjRoot != null)
				{
					openObjRoot.SetActive(false);
				}

				if (openTipsLabel != null)
				{
					var str = CTools.GetTextByStrID (90160863);
					// The tip is formatted with 100 minus the rank member count: with 37 members,
					// for example, the placeholder receives 63.
					var targetStr = string.Format (str, 100 - m_logic.MoudlePlay.TopGradeLogic.RankMemberCount);

					openTipsLabel.text = targetStr;
				}

				if (objClose != null)
				{
					objClose.SetActive(true);
				}
			}
			else if (m_logic.MoudlePlay.LogicUi.ServerLevelInfo.LevelType == CLogicUi.CServerLevelInfo.E_ServerLevelType.PeakLevelOpen)
			{
				if (openTipsObj != null)
				{
					openTipsObj.SetActive(false);
				}

				if (openObjRoot != null)
				{
					openObjRoot.SetActive(true);
				}

				if (objClose != null)
				{
					objClose.SetActive(false);
				}
			}

			// The reply arrives through OnRankListUpdate, which runs CheckIsFirstRankListOpen and
			// refreshes the same tip label with the new count.
			m_logic.MoudlePlay.TopGradeLogic.RequireRankList(CLogicTopGrade.RankListReqType.DefaultTop10);

			
			TimeCallBack.BeginForFactorCallBack(updateTimeCallObj, 3600f, UpdateMinuteRefreshInfo, null);
			
			if (m_logic.MoudlePlay.TopGradeLogic.TopLevelFuncOpened && m_logic.MoudlePlay.RoleInfo.CurrentLevelType == E_LevelType.Peak)
			{
				// The unlock effect plays only once per role: the local flag is set right after
				// the first play, so later opens skip it.
				if (!LocalSettingHelper.GetBool(string.Empty + m_logic.MoudlePlay.RoleInfo.RoleId, false))
				{
					PlayUnlockEffect();
					LocalSettingHelper.SetBool(string.Empty + m_logic.MoudlePlay.RoleInfo.RoleId, true);
				}
				
			}

			if (normalEffectHook != null)
			{
				normalEffectLoader = LoadEffect(91100999, normalEffectHook);
			}
			
			base.ShowFinished();
		}

		/// <summary>
		/// The effects load only while effectLoaders is null; once OnClickRank or Release has
		/// cleared the array, a later call loads them again.
		/// </summary>
		void PlayUnlockEffect()
		{
			if (effectLoaders == null)
			{
				effectLoaders = new EffectLoader[5];
				if (func1LockRoot != null)
				{
					effectLoaders[0] = LoadEffect(91101000, func1LockRoot.transform);
				}

				if (func2LockRoot != null)
				{
					effectLoaders[1] = LoadEffect(91101000, func2LockRoot.transform);
				}

				if (func3LockRoot != null)
				{
					effectLoaders[2] = LoadEffect(91101000, func3LockRoot.transform);
				}

				if (func4LockRoot != null)
				{
					effectLoaders[3] = LoadEffect(91101000, func4LockRoot.transform);
				}

				if (func5LockRoot != null)
				{
					effectLoaders[4] = LoadEffect(91101000, func5LockRoot.transform);
				}
			}
		}

		/// <summary>
		/// Returns null when the id has no SourceData entry; every caller stores the result and
		/// null-checks it before releasing it.
		/// </summary>
		private EffectLoader LoadEffect(int sourceId, Transform trs)
		{
			SourceData sd;
			if (AData<SourceData>.Dict.TryGetValue(sourceId, out sd))
			{
				return EffectLoader.LoadEffect(sd, trs, null, new object[0]);
			}

			return null;
		}
		/// <summary>
		/// Runs on each OnFunctionInfoUpdate event and on every ShowFinished. Below max level the
		/// label shows the plain role level, and at or above it shows the peak level through a text
		/// template.
		/// </summary>
		private void RefreshInfo()
		{
			if (openedDaysLabel != null)
			{
				openedDaysLabel.text = CTools.GetTextByStrID(90098147,m_logic.MoudlePlay.TopGradeLogic.OpenDays);
			}
			
			if (todayServerLevel != null)
			{
				todayServerLevel.text = string.Empty + m_logic.MoudlePlay.TopGradeLogic.serverLevel;
			}

			if (myLevelLabel != null)
			{
				if (m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
				{
					myLevelLabel.text = string.Empty + m_logic.MoudlePlay.RoleInfo.RoleLevel;
				}
				else
				{
					myLevelLabel.text = CTools.GetTextByStrID(90098169,m_logic.MoudlePlay.RoleInfo.RolePeakLevel);
				}
			}
			
			if (expSpeedLabel != null)
			{
				expSpeedLabel.text = CTools.GetTextByStrID(90098148,m_logic.MoudlePlay.TopGradeLogic.expAddSpeed);
			}

			if (topRankBtn != null)
			{
				topRankBtn.SetActive(m_logic.MoudlePlay.TopGradeLogic.RankFuncState);
			}

			// The lock icons use the same test as the OnClickFuncN handlers: with a max level of
			// 100, a role at 99 sees the locks and gets the explain window, while a role at 100
			// gets the notice instead.
			bool showUnlock = m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level;

			if (func1LockObj != null)
			{
				func1LockObj.SetActive(showUnlock);
			}
			
			if (func2LockObj != null)
			{
				func2LockObj.SetActive(showUnlock);
			}
			
			if (func3LockObj != null)
			{
				func3LockObj.SetActive(showUnlock);
			}
			
			if (func4LockObj != null)
			{
				func4LockObj.SetActive(showUnlock);
			}
			
			if (func5LockObj != null)
			{
				func5LockObj.SetActive(showUnlock);
			}
		}

		private void CheckIsFirstRankListOpen()
		{
			// Opens the rank view automatically the first time the rank function is available for
			// this role, then stores a per-role local flag so it never opens on its own again.
			if (m_logic.MoudlePlay.TopGradeLogic.RankFuncState &&
			    LocalSettingHelper.GetBool("RankFuncStateFirstTime" + m_logic.MoudlePlay.RoleInfo.RoleId, false) == false)
			{
				m_logic.ShowRank();
				LocalSettingHelper.SetBool("RankFuncStateFirstTime" + m_logic.MoudlePlay.RoleInfo.RoleId, true);
			}
			
			
			if (openTipsLabel != null)
			{
				var str = CTools.GetTextByStrID (90160863);
				var targetStr = string.Format (str, 100 - m_logic.MoudlePlay.TopGradeLogic.RankMemberCount);

				openTipsLabel.text = targetStr;
			}

			if (topRankBtn != null)
			{
				topRankBtn.SetActive(m_logic.MoudlePlay.TopGradeLogic.RankFuncState);
			}
		}
		
		public override void Release()
		{
			// Stopping by token cancels every callback registered under each object, not only the
			// last one.
			TimeCallBack.StopAllSelf(updateTimeCallObj);
			TimeCallBack.StopAllSelf(delayUnlockAnimObj);
			
			m_logic.MoudlePlay.TopGradeLogic.OnFunctionInfoUpdate -= RefreshInfo;
			m_logic.MoudlePlay.TopGradeLogic.OnRankListUpdate -= CheckIsFirstRankListOpen;

			if (topRankRedPanel != null)
			{
				topRankRedPanel.Release(false);
			}
			
			//特效资源释放
			if (effectLoaders != null)
			{
				for (int i = 0; i < effectLoaders.Length; i++)
				{
					if (effectLoaders[i] != null)
					{
						effectLoaders[i].Release();
					}
				}

				effectLoaders = null;
			}

			if (normalEffectLoader != null)
			{
				normalEffectLoader.Release();
				normalEffectLoader = null;
			}
			
			base.Release();
		}

		void UpdateMinuteRefreshInfo(object iTarget, float fFactor)
		{
			RefreshTimeContent();
		}

		void RefreshTimeContent()
		{
			
		}

		#region 按钮相应函数

		[BomberUiMethodEditor]
		void OnClickClose()
		{
			UiLogic.Close();
		}

		[BomberUiMethodEditor]
		void OnClickRank()
		{
			// Releasing the unlock effects here means they stop once the player has visited the
			// rank view; the null assignment lets PlayUnlockEffect rebuild them if it runs again.
			m_logic.ShowRank();

			if (effectLoaders != null)
			{
				for (int i = 0; i < effectLoaders.Length; i++)
				{
					if (effectLoaders[i] != null)
					{
						effectLoaders[i].Release();
					}
				}

				effectLoaders = null;
			}
		}
		
		[BomberUiMethodEditor]
		void OnClickTips()
		{
			m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PeakServerOpened);
		}

		[BomberUiMethodEditor]
		void OnClickFunc1()
		{
			// Each function button treats a role below max level as locked and opens that
			// function's explain entry; at max level it shows one shared notice.
			bool isLocked = m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level;

			if (isLocked)
			{
				m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PeakLevelOpenedFunc1);
			}
			else
			{
				m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095287));
			}
		}	
		
		[BomberUiMethodEditor]
		void OnClickFunc2()
		{
			bool isLocked = m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level;

			if (isLocked)
			{
				m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PeakLevelOpenedFunc2);
			}
			else
			{
				m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095287));
			}
		}	
		
		[BomberUiMethodEditor]
		void OnClickFunc3()
		{
			bool isLocked = m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level;
			
			if (isLocked)
			{
				m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PeakLevelOpenedFunc3);
			}
			else
			{
				m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095287));
			}
		}	
		
		[BomberUiMethodEditor]
		void OnClickFunc4()
		{
			bool isLocked = m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level;

			if (isLocked)
			{
				m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PeakLevelOpenedFunc4);
			}
			else
			{
				m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095287));
			}
		}	
		
		[BomberUiMethodEditor]
		void OnClickFunc5()
		{
			bool isLocked = m_logic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level;

			if (isLocked)
			{
				m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PeakLevelOpenedFunc5);
			}
			else
			{
				m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90095287));
			}
		}
		#endregion
		
		/// <summary>
		/// Each unit's text stays empty until a larger unit or itself is non-zero, and seconds are
		/// ignored. For example, 1 day 3 h 5 min gives the hours as "03" and the minutes as "05".
		/// With 0 days, 3 h and 5 min, the hours stay "3" and the minutes become "05". With only 5
		/// min, the minutes stay "5", and a zero span leaves all three texts empty.
		/// </summary>
		private void ParseTimeSpanStr(TimeSpan span, out string days, out string hours, out string minutes)
		{
			days = string.Empty ;
			hours = string.Empty ;
			minutes = string.Empty;
			if (span.Days > 0)
			{
				days = CTools.GetTextByStrID(90090409, new object[] {span.Days});
			}

			// The hours get zero padding only when days are shown, so a leading hour count keeps
			// its natural width.
			if(span.Hours > 0 || span.Days > 0)
			{
				hours = CTools.GetTextByStrID(90090410, new object[]
				{
					(span.Days > 0 )
						? span.Hours.ToString().PadLeft(2, '0')
						: span.Hours.ToString()
				});
			}

			if (span.Minutes > 0 || span.Hours > 0 || span.Days > 0)
			{
				minutes = CTools.GetTextByStrID(90090411, new object[]
				{
					(span.Days > 0 || span.Hours > 0)
						? span.Minutes.ToString().PadLeft(2, '0')
						: span.Minutes.ToString()
				});
			}
		}

	}
}
