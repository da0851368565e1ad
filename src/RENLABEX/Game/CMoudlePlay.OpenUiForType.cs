/*
 * Opens a game screen chosen by an E_UIForType value, with two integer parameters, a guide string
 * and extra objects, and hands the request to the logic object that owns that screen. Two checks
 * run first: the function must be open, and on a battle server the type must not be blocked there;
 * the blocked case shows a notice instead. Many related types share one tabbed frame fetched by
 * GetUiMainFrameLogic under a fixed key type, and the requested type and parameters go through
 * SetupParas before the frame's open call so the frame can pick the right page. The method returns
 * the opened logic, or null when nothing is shown or the screen is reached by a server request.
 * Types not listed go to OpenUiForTypeOverseas.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteCommon;
using System.Collections.Concurrent;

namespace RENLABEX.Game
{
	public partial class CMoudlePlay : IMoudle
	{
		/// <summary>
		/// nPar1 and nPar2 mean different things per case: page, id, flag or mode. guide is read
		/// only by the shop, acupoint and activity cases. objs is passed through to a few frames or
		/// inspected for a leading bool. Many cases return null even after opening something, so a
		/// null result does not mean failure.
		/// </summary>
		public BomberUiLogicBase OpenUiForType(E_UIForType eUiType, int nPar1 = 0, int nPar2 = 0, string guide = "", params object[] objs)
		{
			// Filled only by the cases that host several screen types in one shared main frame.
			// Every other case leaves it null.
			UiMainFrameLogic uiMainFrameLogic = null;
			// The function gate runs before any side effect, including the tracking call, so a
			// closed function returns null with no UI change.
			if (!this.IsOpenFunction(eUiType, true, nPar1))
			{
				return null;
			}
			// The block list is checked only while bInBattleServer is set. A blocked type shows
			// the notice and returns null before dispatch.
			if (this.bInBattleServer && this.CheckIfBlockInBattleServer(eUiType))
			{
				this.ShowNotice(90099269, 0);
				return null;
			}
			// Tracking runs only after both gates pass, so refused attempts are never reported.
			this.AppsFlyerOpenUi(eUiType);
			switch (eUiType)
			{
			case E_UIForType.UI_DailyCharge:
				this.LogicCommercialize.UiDailyCharge.Open();
				return this.LogicCommercialize.UiDailyCharge;
			case E_UIForType.UI_RoleInfo:
			case E_UIForType.UI_Package:
			case E_UIForType.UI_GuiFu:
			case E_UIForType.Ui_BackWing:
			case E_UIForType.UI_RoleMedal:
			case E_UIForType.UI_UnionMedal:
			case E_UIForType.UI_EquipFUMO:
				// All seven role-related types reuse the frame keyed by UI_Package. The requested
				// type is passed first so OpenRoleInfo can choose the page. For example, UI_GuiFu
				// with nPar1 = 2 gives the frame {UI_GuiFu, 2, 0}.
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_Package);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenRoleInfo();
				return uiMainFrameLogic;
			case E_UIForType.UI_BlackShop:
			case E_UIForType.UI_Mall:
			case E_UIForType.UI_Shop:
			case E_UIForType.UI_UnionAuction:
				// The shop frame gets five parameters, adding guide and the whole objs array as
				// its fourth and fifth entries. The frame reads them by position, so their order
				// must stay the same.
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_Shop);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2,
					guide,
					objs
				});
				uiMainFrameLogic.OpenShop();
				return uiMainFrameLogic;
			case E_UIForType.UI_Strengthen:
			case E_UIForType.UI_Refining:
			case E_UIForType.UI_InterestForging:
			case E_UIForType.UI_Jewel:
			case E_UIForType.UI_JingLian:
			case E_UIForType.UI_BaiLian:
				// The equipment frame is set up and opened, but this case returns null rather than
				// the frame.
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_Refining);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenEquip();
				return null;
			case E_UIForType.UI_BusinessCard:
			case E_UIForType.UI_Image:
			case E_UIForType.UI_Equip:
			case E_UIForType.UI_Attribute:
			case E_UIForType.UI_IllustratedHandbook:
				// SetupParas is not called here, so nPar1 and nPar2 never reach this frame for any
				// of these five types.
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_BusinessCard);
				uiMainFrameLogic.OpenCheckInformation();
				return uiMainFrameLogic;
			case E_UIForType.UI_InterestList:
			case E_UIForType.UI_InterestCombine:
			case E_UIForType.UI_Skill:
			case E_UIForType.UI_Hexagrams:
			case E_UIForType.UI_Talent:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_Skill);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenSkill();
				return uiMainFrameLogic;
			case E_UIForType.UI_Task:
				// With no tasks to show, the task window stays closed, a notice is shown and null
				// is returned.
				if (this.m_iLogicTask.TaskShowCount == 0)
				{
					this.ShowNotice(90091230, 0);
					return null;
				}
				this.m_iLogicTask.UiTaskInfoLogic.Open();
				return this.m_iLogicTask.UiTaskInfoLogic;
			case E_UIForType.UI_Mail:
				// Mail reuses the friend window with a fixed 9 as its first parameter. nPar1 is
				// ignored and only nPar2 is forwarded.
				this.FriendMainLogic.SetupParas(new object[]
				{
					9,
					nPar2
				});
				this.FriendMainLogic.Open();
				return this.FriendMainLogic;
			case E_UIForType.UI_Friends:
				this.FriendMainLogic.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				// A bool in objs[0] selects the Open overload that takes it. A null or empty objs,
				// or a non-bool first entry, falls back to the parameterless Open.
				if (objs != null && objs.Length > 0 && objs[0] is bool)
				{
					this.FriendMainLogic.Open((bool)objs[0]);
				}
				else
				{
					this.FriendMainLogic.Open();
				}
				return this.FriendMainLogic;
			case E_UIForType.UI_DungeonList:
				this.LogicDungeon.UIDungeonMain.Open();
				return this.LogicDungeon.UIDungeonMain;
			case E_UIForType.UI_DragonVeinTreasury:
			case E_UIForType.UI_DragonVein:
				// Both dragon-vein types are matched so they do not reach the overseas handler,
				// but they open nothing.
				return null;
			case E_UIForType.UI_FindAcupoint:
				if (this.FindAcupointLogic != null)
				{
					this.FindAcupointLogic.UIFindAcupointMapLogic.SetupParas(new object[]
					{
						eUiType,
						nPar1,
						nPar2
					});
				}
				// The guide string is handed to the acupoint function as its argument.
				this.FindAcupointLogic.FindAcupointFunction(guide);
				return this.TeamLogic.UIFindAcupointMapLogic;
			case E_UIForType.UI_Map:
				// The map receives nPar1 and nPar2 only, not the type, because it serves a single
				// screen.
				this.UIMap.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.UIMap.OpenMap();
				return this.UIMap;
			case E_UIForType.Ui_SellAntique:
			case E_UIForType.Ui_UnionShop:
				// Antique selling and the union shop both open through an NPC service built from
				// nPar1 and nPar2. No window object comes back, so the result is null.
				this.LogicNpc.CreateNpcSellAntiqueService(nPar1, nPar2, true);
				return null;
			case E_UIForType.UI_Union:
			case E_UIForType.UI_UnionMember:
			case E_UIForType.UI_UnionBuild:
			case E_UIForType.UI_UnionActive:
			case E_UIForType.UI_UnionTechStudy:
			case E_UIForType.Ui_UnionExchange:
				// When the player is not in a union, the join-union window replaces the requested
				// screen and null is returned. Several union cases below follow the same pattern.
				if (!this.LogicUnion.InUnion())
				{
					this.UnionMainLogic.OpenJoinUnionUI();
					return null;
				}
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_Union);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenUnion();
				return uiMainFrameLogic;
			case E_UIForType.UI_Setting:
				this.Master.LogicSetting.Open();
				return this.Master.LogicSetting;
			case E_UIForType.UI_InstanceList:
				if (this.UiCommonMainFrameLogic != null)
				{
					this.UiCommonMainFrameLogic.Close();
				}
				if (this.UIInstanceInfo != null)
				{
					this.UIInstanceInfo.Close();
				}
				// The copy frame is closed first, along with the instance info window, and then
				// reopened in Instance mode with 0. A repeat request therefore reopens it instead
				// of leaving an old state on screen.
				this.UiCommonMainFrameLogic.Open(E_UICopyFrameType.Instance, 0);
				return this.UiCommonMainFrameLogic;
			case E_UIForType.UI_Authenticate:
			case E_UIForType.Ui_Appraisal:
			case E_UIForType.Ui_DealAntique:
			case E_UIForType.UI_HideTreasure:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_Authenticate);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2,
					objs
				});
				uiMainFrameLogic.OpenAuthenticate();
				return uiMainFrameLogic;
			case E_UIForType.UI_Photo:
				this.UiPhoto.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.UiPhoto.Open();
				return this.UiPhoto;
			case E_UIForType.UI_Video:
				this.UiVideo.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.UiVideo.Open();
				return this.UiVideo;
			case E_UIForType.UI_Shade:
				// Any nonzero nPar1 turns the shade on and zero turns it off. For example, nPar1 =
				// 5 behaves like 1.
				this.Master.UiShade.Shade(nPar1 != 0);
				return this.Master.UiShade;
			case E_UIForType.UI_Adventure:
				// Adventure has no window of its own. It opens the common select window in
				// adventure-selection mode.
				this.UiCommonSelectWindowLogic.OpenCommonSelectWindow(0, E_SelectType.SelectAdvantureType, null);
				return this.UiCommonSelectWindowLogic;
			case E_UIForType.UI_Invade:
				this.UiInvadeSelectModelLogic.Open();
				return this.UiInvadeSelectModelLogic;
			case E_UIForType.UI_FunctionList:
				this.FunctiontableWindow.Open();
				return this.FunctiontableWindow;
			case E_UIForType.UI_MainUI:
				// Going back to the main UI resets the main window and closes the detail map if it
				// is showing. There is no window to return, so the result is null.
				this.UIMainWnd.Reset(true);
				if (this.UIDetialMap.IsShowing)
				{
					this.UIDetialMap.Close();
				}
				return null;
			case E_UIForType.Ui_MainAchievement:
			case E_UIForType.Ui_AchievementParam:
			case E_UIForType.Ui_StampCollecting:
			case E_UIForType.Ui_Review:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.Ui_MainAchievement);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				// The achievement state picks which open path runs. Both paths get the frame
				// already set up above, and the case returns null either way.
				if (this.LogicAchievement.IsOpenAchievement())
				{
					this.OpenAchievement(uiMainFrameLogic);
				}
				else
				{
					this.OpenAchievementForFirstMenu(uiMainFrameLogic);
				}
				return null;
			case E_UIForType.Ui_Designation:
				this.UITitleMainLogic.Open();
				return this.UITitleMainLogic;
			case E_UIForType.Ui_Mount:
			case E_UIForType.Ui_MountStrength:
			case E_UIForType.Ui_MountRefit:
			case E_UIForType.Ui_MountCombine:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.Ui_Mount);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				// The mount frame is not opened here. It is passed to the mount info request,
				// while the caller still receives the frame.
				this.LogicMount.SendGetMountInfoMsg1396(uiMainFrameLogic);
				return uiMainFrameLogic;
			case E_UIForType.Ui_Sports:
				this.LadderSportsLogic.Open();
				return this.LadderSportsLogic;
			case E_UIForType.Ui_Welfare:
			case E_UIForType.UI_DailyGift:
			case E_UIForType.UI_MonthCard:
			case E_UIForType.UI_GrowFund:
				// During a union war, or on any battle server, the welfare types open nothing and
				// return null without a notice. This check is separate from the general block list
				// above.
				if (this.LogicUnionWar.IsInUnionWar || this.bInBattleServer)
				{
					return null;
				}
				this.UiWelfareWndLogic.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.UiWelfareWndLogic.Open();
				return this.UiWelfareWndLogic;
			case E_UIForType.Ui_Activity:
				// The guide string becomes the activity window's default type filter before it
				// opens.
				this.UIActivityLogic.SetUpDefaultTypeFilter(guide);
				this.UIActivityLogic.Open();
				return this.UIActivityLogic;
			case E_UIForType.Ui_Rank:
				this.CommonRankListLogic.Open(nPar1);
				return this.CommonRankListLogic;
			case E_UIForType.UI_QuickBuy:
				// The quick-buy window is created once and kept. On later calls it is closed first
				// so Open starts fresh with the new nPar1 and nPar2.
				if (this.m_uiQuickBuyItemLogic == null)
				{
					this.m_uiQuickBuyItemLogic = new UiQuickBuyItemLogic(this);
				}
				else
				{
					this.m_uiQuickBuyItemLogic.Close();
				}
				this.m_uiQuickBuyItemLogic.Open(nPar1, nPar2, UiQuickBuyItemLogic.EQuickBuyItemType.Default, null);
				return this.m_uiQuickBuyItemLogic;
			case E_UIForType.UI_QTEUI:
				this.QTEbuttonWindowLogic.Open(nPar1, nPar2);
				return this.QTEbuttonWindowLogic;
			case E_UIForType.UI_JumpOver:
				this.JumpOverLogic.Open();
				return this.JumpOverLogic;
			case E_UIForType.UI_BossName:
				this.BossFilmLogic.Open(nPar1, nPar2);
				return this.BossFilmLogic;
			case E_UIForType.UI_QuickUse:
				// Unlike quick-buy, a new quick-use logic is created on every call and not stored.
				UiQuickToUesLogic uiQuickToUesLogic = new UiQuickToUesLogic(this);
				uiQuickToUesLogic.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				uiQuickToUesLogic.Open();
				return uiQuickToUesLogic;
			case E_UIForType.UI_QuestionsAndAnswers:
				// The answer window is created on first use and reused after that.
				if (this.AnswerLogic == null)
				{
					this.AnswerLogic = new UIAnswerLogic(this);
				}
				this.AnswerLogic.ShowOpen();
				return this.AnswerLogic;
			case E_UIForType.Ui_LadderTeam3v3:
				// The three ladder types pass only a ladder size and return whatever the ladder
				// logic returns, null included.
				return this.LogicLadder.OpenLadderWindowForType(ELadderType.Ladder_3v3);
			case E_UIForType.Ui_LadderTeam5v5:
				return this.LogicLadder.OpenLadderWindowForType(ELadderType.Ladder_5v5);
			case E_UIForType.Ui_LaddervCamp:
				return this.LogicLadder.OpenLadderWindowForType(ELadderType.Ladder_10v10);
			case E_UIForType.UI_TeamList:
			case E_UIForType.UI_TeamInfo:
			case E_UIForType.UI_TeamListFunction:
				// The team list is refused while in a ladder. When it does open, the case still
				// returns null.
				if (this.LogicLadder.IsInLadder)
				{
					return null;
				}
				this.m_aUiTeamList.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.m_aUiTeamList.Open();
				return null;
			case E_UIForType.UI_SendHornChat:
				this.UIHornChatLogic.Open();
				return null;
			case E_UIForType.UI_UnionTecnolgy:
			case E_UIForType.UiPackageContribute:
				this.UnionTechnologyLogic.Open();
				return null;
			case E_UIForType.UI_ChapterProgress:
				this.ChapterProgressMainLogic.Open();
				return null;
			case E_UIForType.UI_DragonTeam:
				this.DragonLogic.OpenDragonTeamUpMsg();
				return null;
			case E_UIForType.UI_UnionBoss:
				this.LogicUnion.M_UnionBossManager.OpenTheBossDetileInfoWindow();
				return null;
			case E_UIForType.UI_UnionDungeon:
				if (!this.LogicUnion.InUnion())
				{
					this.UnionMainLogic.OpenJoinUnionUI();
					return null;
				}
				this.LogicDungeon.UnionDungeonLogic.Open();
				return null;
			case E_UIForType.UI_UnionParty:
				this.UnionPartyMainInfoLogic.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.UnionPartyMainInfoLogic.Open();
				return null;
			case E_UIForType.UI_UnionSalary:
				this.UnionSalaryLogic.Open();
				return null;
			case E_UIForType.UI_AllAppraisa:
				this.AllAppraisaLogic.SetupParas(new object[]
				{
					nPar1
				});
				this.AllAppraisaLogic.Open();
				return null;
			case E_UIForType.UI_JewelCombine:
				this.JewelCombineLogic.Open();
				return null;
			case E_UIForType.UI_EquipDecompose:
				this.UiQuickDecomposeLogic.Open();
				return null;
			case E_UIForType.E_UIForTypeBagBulkSale:
				new UiBagQuickSellLogic(this).Open();
				return null;
			case E_UIForType.UI_DoubleExp:
				this.UiDoubleExpLogic.Open();
				return null;
			case E_UIForType.UI_MountsRefitComponent:
				return this.MountsRefitComponentWindowLogic;
			case E_UIForType.UI_Samsara:
				this.SamsaraLogic.MyUiSamsaraMainLogic.ShowOpen();
				return this.SamsaraLogic.MyUiSamsaraMainLogic;
			case E_UIForType.UI_Transmigration:
				this.TransmigrationLogic.MyUiTransmigrationMainLogic.Open();
				return this.TransmigrationLogic.MyUiTransmigrationMainLogic;
			case E_UIForType.UI_Honor:
				this.HonorLogic.aUiHonorMainLogic.Open();
				return this.HonorLogic.aUiHonorMainLogic;
			case E_UIForType.UI_UnionOrder:
				this.LogicUnion.UnionOrder.GetUnionOrderCurStateInfo();
				return null;
			case E_UIForType.UI_HonorChearticle:
				// A zero nPar1 falls back to article type 1 and other values are cast directly.
				// For example, 0 gives type 1 and 3 gives type 3.
				EHonorArticleType articleType = (EHonorArticleType)((nPar1 == 0) ? 1 : nPar1);
				this.HonorLogic.aUiHonorCheckArticleLogic.Open(articleType);
				return this.HonorLogic.aUiHonorCheckArticleLogic;
			case E_UIForType.UI_SilverExchange:
				// If the exchange logic does not exist, nothing opens and the null field is
				// returned as is.
				if (this.ItemLogic.ExchangeCoidLogic != null)
				{
					this.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.SilverExchange, nPar1);
				}
				return this.ItemLogic.ExchangeCoidLogic;
			case E_UIForType.UI_GoldExchange:
				if (this.ItemLogic.ExchangeCoidLogic != null)
				{
					this.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.GoldExchange, nPar1);
				}
				return this.ItemLogic.ExchangeCoidLogic;
			case E_UIForType.UI_BecomeStrong:
				this.UiBecomeStrongerLogic.Open(nPar1);
				return this.UiBecomeStrongerLogic;
			case E_UIForType.UI_DemonTower:
				// Only a true bool in objs[0] makes the demon tower check activity nPar1 before
				// opening. Without it, the tower opens directly.
				if (objs != null && objs.Length > 0 && objs[0] is bool && (bool)objs[0])
				{
					if (this.LogicActivity != null)
					{
						E_UnionActivityState e_UnionActivityState = this.LogicActivity.CheckActivityOpenState(nPar1);
						// The tower opens in the Open and Opened states. In OpenButTimeNotReady it
						// opens only while the start time is still ahead of the current tick and
						// shows a notice otherwise. For example, an open time of 5000 at tick 3000
						// gives 2000 > 0, so it opens. Other states, or a null LogicActivity, open
						// nothing but still return the tower logic.
						if (e_UnionActivityState == E_UnionActivityState.Open)
						{
							this.DemontowerLogic.Open();
						}
						else if (e_UnionActivityState == E_UnionActivityState.OpenButTimeNotReady && CGameMaster.Instance.MoudlePlay.LogicActivity.DemonTowerOpenTime - CTools.TickCount() > 0L)
						{
							this.DemontowerLogic.Open();
						}
						else if (e_UnionActivityState == E_UnionActivityState.OpenButTimeNotReady)
						{
							this.ShowNotice(90098013, 0);
						}
						else if (e_UnionActivityState == E_UnionActivityState.Opened)
						{
							this.DemontowerLogic.Open();
						}
					}
				}
				else
				{
					this.DemontowerLogic.Open();
				}
				return this.DemontowerLogic;
			case E_UIForType.UI_Jigsaw:
				this.UIJigsaw.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.UIJigsaw.Open();
				return this.UIJigsaw;
			case E_UIForType.UI_Questionnaire:
				this.UIQuestionnaire.Open();
				return this.UIQuestionnaire;
			case E_UIForType.UI_PetMain:
			case E_UIForType.UI_PetBattle:
			case E_UIForType.UI_PetResolve:
			case E_UIForType.UI_PetExtract:
			case E_UIForType.UI_PetSoul:
			case E_UIForType.UI_PetDispatch:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_PetMain);
				// A showing pet frame is closed before it is set up again, so the new type and
				// parameters take effect on reopen.
				if (uiMainFrameLogic.IsShowing)
				{
					uiMainFrameLogic.Close();
				}
				// Assigning EventClose replaces any earlier handler, so repeat opens do not stack
				// handlers. On close, the pet archive info is cleared unless the archive window is
				// still showing.
				uiMainFrameLogic.EventClose = delegate
				{
					if (this.PetLogic != null && !this.PetLogic.UIPetArchiveLogic.IsShowing)
					{
						this.PetLogic.ClearPetArchiveInfo();
					}
				};
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				this.OpenPetUiLogic(uiMainFrameLogic);
				return uiMainFrameLogic;
			case E_UIForType.UI_Fashion:
				this.LogicBackWing.SendGetCanSeeFashionIdsMsg();
				return null;
			case E_UIForType.UI_TrialInstance:
				if (this.UiCommonMainFrameLogic != null)
				{
					this.UiCommonMainFrameLogic.Close();
				}
				if (this.NewTrialLogic.IsNewTrialServer)
				{
					this.UiCommonMainFrameLogic.Open(E_UICopyFrameType.NewTrial, nPar1);
				}
				else
				{
					this.UiCommonMainFrameLogic.Open(E_UICopyFrameType.Trial, 0);
				}
				return this.UiCommonMainFrameLogic;
			case E_UIForType.Ui_NewTrialInstance:
				if (this.UiCommonMainFrameLogic != null)
				{
					this.UiCommonMainFrameLogic.Close();
				}
				this.UiCommonMainFrameLogic.Open(E_UICopyFrameType.NewTrial, nPar1);
				return this.UiCommonMainFrameLogic;
			case E_UIForType.UI_FieldBoss:
				this.LogicFieldBoss.OpenBossMenu();
				return null;
			case E_UIForType.UI_Pay:
				if (this.mCurPayVIP == null)
				{
					// The pay request object is created once and kept on the instance. Its fields
					// are written before OpenThePayAndVIPInfo is called.
					this.mCurPayVIP = new CMoudlePlay.COpenPayVIP();
				}
				// On the iOS review server the open type is forced to 1 whatever nPar1 holds, and
				// nPar2 still sets the VIP level.
				if (CGameMaster.Instance.BeIosReviewSvr)
				{
					this.mCurPayVIP.opentype = 1;
				}
				else
				{
					this.mCurPayVIP.opentype = nPar1;
				}
				this.mCurPayVIP.dirviplevel = nPar2;
				this.OpenThePayAndVIPInfo();
				return null;
			case E_UIForType.UI_ProfessionList:
			case E_UIForType.UI_ProfessionDetail:
				if (this.ProfessionLogic.uiProfessionFrameLogic != null)
				{
					this.ProfessionLogic.uiProfessionFrameLogic.Close();
				}
				this.ProfessionLogic.uiProfessionFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				this.ProfessionLogic.uiProfessionFrameLogic.OpenProfession();
				return this.ProfessionLogic.uiProfessionFrameLogic;
			case E_UIForType.UI_OperateActivity:
				// nPar2 is cast to E_OperationalType. The case returns OperateActivityLogic, not
				// the object the call is made on.
				this.LogicOperateActivity.OpenTheOperateDesigner(nPar1, (E_OperationalType)nPar2);
				return this.OperateActivityLogic;
			case E_UIForType.UI_FirstRecharge:
				// First and second recharge share one logic and differ only in the recharge state
				// they ask information for.
				this.FirstRechargeLogic.RequireChargeInfoByType(ERechargeState.FirstRecharge);
				return this.FirstRechargeLogic;
			case E_UIForType.Ui_SecondRecharge:
				this.FirstRechargeLogic.RequireChargeInfoByType(ERechargeState.SecondRecharge);
				return this.FirstRechargeLogic;
			case E_UIForType.UI_UnionWar:
				if (!this.LogicUnion.InUnion())
				{
					this.UnionMainLogic.OpenJoinUnionUI();
					return null;
				}
				this.LogicUnionWar.UiUnionWarDisplayDetailsLogic.Open();
				return this.LogicUnionWar.UiUnionWarDisplayDetailsLogic;
			case E_UIForType.UI_UnionInstance:
				if (!this.LogicUnion.InUnion())
				{
					this.UnionMainLogic.OpenJoinUnionUI();
					return null;
				}
				this.LogicUnion.UnionInstance.UnionInstanceMainWndLogic.Open();
				return null;
			case E_UIForType.UI_Expedition:
			case E_UIForType.UI_NewExpedition:
				this.LogicExpedition.NewExpeditionLogic.Open();
				return this.LogicExpedition.NewExpeditionLogic;
			case E_UIForType.UI_NewSoloWar:
				this.LogicSoloWar.UiSoloWarLogic.Open();
				return this.LogicSoloWar.UiSoloWarLogic;
			case E_UIForType.UI_Chat:
				// Chat is closed first when showing, so the channel type from nPar1 is set before
				// a fresh Open.
				if (this.m_iLogicSocial.ChatMain.IsShowing)
				{
					this.m_iLogicSocial.ChatMain.Close();
				}
				this.m_iLogicSocial.ChatMain.CurrShowType = (E_ChannelShowType)nPar1;
				this.m_iLogicSocial.ChatMain.Open();
				return this.m_iLogicSocial.ChatMain;
			case E_UIForType.UI_EscortList:
				// Both escort cases check that the union logic and its escort part exist. If not,
				// they log which one is missing and return null.
				if (this.LogicUnion != null && this.LogicUnion.UnionEscort != null)
				{
					this.LogicUnion.UnionEscort.UnionEscortListLogic.Open();
					return this.LogicUnion.UnionEscort.UnionEscortListLogic;
				}
				BLog.E(this, "Open UI_EscortTeam Error in None " + ((this.LogicUnion == null) ? "LogicUnion" : "LogicUnion.UnionEscort"));
				return null;
			case E_UIForType.UI_EscortTeam:
				if (this.LogicUnion != null && this.LogicUnion.UnionEscort != null)
				{
					this.LogicUnion.UnionEscort.UnionEscortTeamLogic.Open();
					return this.LogicUnion.UnionEscort.UnionEscortTeamLogic;
				}
				BLog.E(this, "Open UI_EscortTeam Error in None " + ((this.LogicUnion == null) ? "LogicUnion" : "LogicUnion.UnionEscort"));
				return null;
			case E_UIForType.UI_Wing:
				UiWingLogic wingLogic = this.LogicWing.WingLogic;
				wingLogic.Open();
				return wingLogic;
			case E_UIForType.UI_EquipBreakThrough:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_EquipBreakThrough);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenEquipBreakThrough();
				return uiMainFrameLogic;
			case E_UIForType.UI_LuckWheel:
				this.LuckWheelLogic.Open();
				return this.LuckWheelLogic;
			case E_UIForType.UI_ChangeName:
				this.ChangeNameLogic.Open(nPar1);
				return this.ChangeNameLogic;
			case E_UIForType.UI_UnionOperationActivity:
				this.UnionOperationActivityLogic.Open();
				return this.UnionOperationActivityLogic;
			case E_UIForType.UI_UnionInvadeOpenWnd:
				if (!this.LogicUnion.InUnion())
				{
					this.UnionMainLogic.OpenJoinUnionUI();
					// For union invasion, a player outside a union gets both the join window and a
					// notice.
					this.ShowNotice(90161485, 0);
					return null;
				}
				this.LogicUnion.UnionInvade.SendGetInvadeUnionInfoMsg();
				return this.LogicUnion.UnionInvade.UnionInvadeOpenWndLogic;
			case E_UIForType.UI_QVIP:
				// This case opens an external web page through the Android linker and returns the
				// main window, since no in-game window is shown.
				AndroidFunctionLinker.Instance.OpenWeb("http://mq.vip.qq.com/m/game/embed");
				return this.m_uiMainWnd;
			case E_UIForType.UI_SuperVIP:
				if (this.m_uiSuperVipLogic == null)
				{
					this.m_uiSuperVipLogic = new UiSuperVipLogic(this);
				}
				this.m_uiSuperVipLogic.Open();
				return this.m_uiSuperVipLogic;
			case E_UIForType.UI_VPlus:
				// Both types call the platform icon API with a fixed key string, and both return
				// the main window.
				AndroidFunctionLinker.Instance.YSDKImmersiveIconApiPerform("vplayer");
				return this.m_uiMainWnd;
			case E_UIForType.UI_BBS:
				AndroidFunctionLinker.Instance.YSDKImmersiveIconApiPerform("bbs");
				return this.m_uiMainWnd;
			case E_UIForType.UI_LoginPopAdv:
				// A new pop-up advertisement logic is built on every call. A nonzero nPar1 is
				// passed as true.
				UiOperatePopAdvLogic uiOperatePopAdvLogic = new UiOperatePopAdvLogic();
				uiOperatePopAdvLogic.Open(nPar1 != 0);
				return uiOperatePopAdvLogic;
			case E_UIForType.UI_WorldBoss:
				this.LogicWorldBoss.UiWorldBossEntrance.Open();
				return null;
			case E_UIForType.UI_MarriageMainUI:
				this.SocialLogic.MarryLogic.UiMarriageLogic.Open();
				return null;
			case E_UIForType.UI_UnionInvadeBoss:
				this.LogicUnion.UnionInvade.UnionInvadeBossLogic.Open();
				return this.LogicUnion.UnionInvade.UnionInvadeBossLogic;
			case E_UIForType.UI_Astrotech:
			case E_UIForType.UI_Saintbeast:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_Astrotech);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenAstrotech();
				return uiMainFrameLogic;
			case E_UIForType.UI_SelfRoleDetails:
				// The personal info window always opens for the player's own role id, whatever the
				// parameters.
				this.PersonalInfoLogic.Open(this.RoleInfo.RoleId);
				return null;
			case E_UIForType.UI_PeakNewFunc:
				this.PeakNewFuncWndLogic.Open();
				return this.PeakNewFuncWndLogic;
			case E_UIForType.UI_NationalTreasure:
				this.NationalTreasureLogic.UINationalTreasureLogic.Open();
				return null;
			case E_UIForType.Ui_AmuletMainWnd:
				this.NationalTreasureLogic.AmuletMainLogic.Open();
				return this.NationalTreasureLogic.AmuletMainLogic;
			case E_UIForType.Ui_AmuletEquipWnd:
				this.NationalTreasureLogic.AmuletEquipLogic.Open();
				return this.NationalTreasureLogic.AmuletEquipLogic;
			case E_UIForType.Ui_OffLineGameMainWnd:
				this.LogicOffLineGame.OffLineGameMainLogic.Open();
				return this.LogicOffLineGame.OffLineGameMainLogic;
			case E_UIForType.Ui_OffLineRewardWnd:
				this.LogicOffLineGame.OffLineGameRewardLogic.Open();
				return this.LogicOffLineGame.OffLineGameRewardLogic;
			case E_UIForType.Ui_ChangeCareer:
				this.LogicRoleChangeCareer.UiChangeCareerMainLogic.Open();
				return this.LogicRoleChangeCareer.UiChangeCareerMainLogic;
			case E_UIForType.UI_CrossBattle:
				this.LogicCrossBattle.UiCrossBattleMainLogic.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.LogicCrossBattle.SendCReqHieronInterface2215();
				return this.LogicCrossBattle.UiCrossBattleMainLogic;
			case E_UIForType.Ui_EquipCollectionWnd:
			case E_UIForType.Ui_EquipCollectionDevourWnd:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.Ui_EquipCollectionWnd);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenCollectionSystem();
				return uiMainFrameLogic;
			case E_UIForType.UI_EightDiagram:
				this.LogicEightDiagram.UiEightDiagramMainLogic.Open();
				return this.LogicEightDiagram.UiEightDiagramMainLogic;
			case E_UIForType.UI_UnionDragonVein:
				if (!this.LogicUnion.InUnion())
				{
					this.UnionMainLogic.OpenJoinUnionUI();
					return null;
				}
				// The map parameter is stored before the request is sent, so it is already in
				// place when the reply is handled.
				this.LogicUnionDragonVein.OpenMapUiParam = nPar1;
				this.LogicUnionDragonVein.SendRequestDragonAllInfoMsg();
				return null;
			case E_UIForType.UI_UnionWareHouse:
				this.LogicUnion.UnionWareHouse.UIUnionWareHouseLogic.Open();
				return null;
			case E_UIForType.UI_UNIONSTORE_EXCHANGE:
			case E_UIForType.UI_UNIONSTORE_PUTON:
			case E_UIForType.UI_UNIONSTORE_SELFGOODS:
			case E_UIForType.UI_UNIONSTORE_RECORD:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_UNIONSTORE_EXCHANGE);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2
				});
				uiMainFrameLogic.OpenUnionStore();
				return uiMainFrameLogic;
			case E_UIForType.UI_ZeroBuy:
				this.LogicOperateActivity.RequestZeroBuyInfo();
				return null;
			case E_UIForType.UI_BoxChain:
				this.LogicOperateActivity.RequestBoxChainWindow(nPar1);
				return null;
			case E_UIForType.UI_TEMPLATE_FUNC:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_TEMPLATE_FUNC);
				// The template frame takes objs directly and skips SetupParas, so nPar1 and nPar2
				// are not used.
				uiMainFrameLogic.OpenTemplateFunc(objs);
				return uiMainFrameLogic;
			case E_UIForType.UI_TEMPLATE_FUNC_ENTER:
				this.TempSystemEnterLogic.Open();
				return this.TempSystemEnterLogic;
			case E_UIForType.UI_TEMPLATE_SYSTEM:
				// The system is opened by nPar1 first, and then the entry window is closed if it
				// is showing.
				this.LogicTemplateSys.OpenBySystemID(nPar1);
				if (this.TempSystemEnterLogic.IsShowing)
				{
					this.TempSystemEnterLogic.Close();
				}
				return null;
			case E_UIForType.Ui_SelectBox:
				this.ItemLogic.UiSelectBoxLogic.Open(nPar1);
				return this.ItemLogic.UiSelectBoxLogic;
			case E_UIForType.Ui_NewUnionWarMainWnd:
				if (!this.LogicUnion.InUnion())
				{
					this.UnionMainLogic.OpenJoinUnionUI();
					return null;
				}
				this.LogicNewUnionWar.UiNewUnionWarDisplayDetailsLogic.Open();
				return this.LogicNewUnionWar.UiNewUnionWarDisplayDetailsLogic;
			case E_UIForType.Ui_BattleShopWnd:
				this.LogicNewUnionWar.UiBattleShopLogic.SetupParas(new object[]
				{
					nPar1,
					nPar2
				});
				this.LogicNewUnionWar.UiBattleShopLogic.Open();
				return this.LogicNewUnionWar.UiBattleShopLogic;
			case E_UIForType.UI_FireworkCelebration:
				this.LogicOperateActivity.CelebrationLogic.Open();
				return this.LogicOperateActivity.CelebrationLogic;
			case E_UIForType.UI_Ylylcd:
				this.LogicOperateActivity.YlylcdLogic.Open();
				return this.LogicOperateActivity.YlylcdLogic;
			case E_UIForType.Ui_GiftWnd:
				this.GiftLogic.OpenGiftSendLogic(nPar1);
				return this.GiftLogic.uiGiftSendItemsLogic;
			case E_UIForType.UI_TreasureMap:
				this.LogicOperateActivity.TreasureMapLogic.Open();
				return this.LogicOperateActivity.TreasureMapLogic;
			case E_UIForType.UI_SmashEggs:
				this.LogicOperateActivity.SmashEggsLogic.Open();
				return this.LogicOperateActivity.SmashEggsLogic;
			case E_UIForType.UI_PersonalDungeon:
				this.LogicPersonalDungeon.PersonalDungeonLogic.Open();
				return this.LogicPersonalDungeon.PersonalDungeonLogic;
			case E_UIForType.UI_PersonalDungeonList:
				this.LogicPersonalDungeon.PersonalMainDungeonLogic.Open();
				return this.LogicPersonalDungeon.PersonalMainDungeonLogic;
			case E_UIForType.UI_AllAntiqueAppraisal:
				// The mode is set before Open so the window starts in appraisal mode. The sell
				// case below sets the sell mode the same way.
				UiAntiqueAllDoAppraisalLogic.AllDoType = AntiqueAllDoType.Appraisal;
				UiAntiqueAllDoAppraisalLogic.Open();
				return UiAntiqueAllDoAppraisalLogic;
			case E_UIForType.UI_AllAntiqueSell:
				UiAntiqueAllDoSellLogic.AllDoType = AntiqueAllDoType.Sell;
				UiAntiqueAllDoSellLogic.Open();
				return UiAntiqueAllDoSellLogic;
			case E_UIForType.UI_AllAntiqueAppraisalResult:
				UiAntiqueAllDoAppraisalResultLogic.Open();
				return UiAntiqueAllDoAppraisalResultLogic;
			case E_UIForType.UI_BackflowActivity:
				this.LogicOperateActivity.UIBackflowActivityLogic.Open();
				return this.LogicOperateActivity.UIBackflowActivityLogic;
			case E_UIForType.Ui_LuckCat:
				this.LogicLuckCat.UiLogicLuckCat.AskOpen();
				return this.LogicLuckCat.UiLogicLuckCat;
			case E_UIForType.Ui_LuckCatAward:
				this.LogicLuckCat.UiLogicLuckCat.RechargeLogic.Open();
				return this.LogicLuckCat.UiLogicLuckCat.RechargeLogic;
			case E_UIForType.UI_OperateQuestionnaire:
				this.LogicOperateActivity.OperateQuestionnaireLogic.Open();
				return this.LogicOperateActivity.OperateQuestionnaireLogic;
			case E_UIForType.Ui_FashionBuy:
				this.LogicOperateActivity.UiFashionBuy.AskOpen();
				return this.LogicOperateActivity.UiFashionBuy;
			case E_UIForType.UI_LookStar:
			case E_UIForType.Ui_16Word:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.Ui_16Word);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2,
					objs
				});
				uiMainFrameLogic.Open16Word();
				return uiMainFrameLogic;
			case E_UIForType.UI_BingYong:
				this.LogicBingYong.UiBingYongMainLogic.Open();
				return null;
			case E_UIForType.UI_PropWheel:
				// Without loaded prop wheel info, the wheel stays closed and null is returned.
				if (this.LogicOperateExtend.PropWheelInfo == null)
				{
					return null;
				}
				this.LogicOperateExtend.UiPropWheelLogic.Open();
				return this.LogicOperateExtend.UiPropWheelLogic;
			case E_UIForType.UI_SlectWheel:
				this.LogicOperateExtend.UiSelectWheelLogic.Open();
				return this.LogicOperateExtend.UiSelectWheelLogic;
			case E_UIForType.UI_FootMark:
			case E_UIForType.UI_FootMarkStrength:
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_FootMark);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2,
					objs
				});
				uiMainFrameLogic.OpenFootMark();
				return uiMainFrameLogic;
			case E_UIForType.Ui_RankActivity:
				// The designer flag is set before the activity info request is sent.
				this.LogicRankActivity.SetOpenDesigner(true);
				this.LogicRankActivity.SendRequestAPFActivityInfoMsg2811(true);
				return null;
			case E_UIForType.UI_MarriageCopyMain:
				// The marriage copy window opens only while the player is not already inside the
				// marriage copy.
				if (!this.SocialLogic.IsInMarriageCopy)
				{
					this.SocialLogic.UiMarriageCopyLogic.Open();
				}
				return null;
			case E_UIForType.UI_MarriageSkillMain:
				// Marriage skills need a mate. Without one, the marriage main window opens along
				// with a notice instead.
				if (this.SocialLogic.MarryLogic.IsHaveMate())
				{
					this.SocialLogic.MarryLogic.UiMarriageSkillMainLogic.Open();
				}
				else
				{
					this.SocialLogic.MarryLogic.UiMarriageLogic.Open();
					this.ShowNotice(90201037, 0);
				}
				return null;
			case E_UIForType.UI_MarriageEquip:
				// The marriage equipment screen uses the same rule: without a mate, it falls back
				// to the marriage window and a notice.
				if (this.SocialLogic.MarryLogic.IsHaveMate())
				{
					this.SocialLogic.MarryLogic.MarriageEquipLogic.Open();
				}
				else
				{
					this.SocialLogic.MarryLogic.UiMarriageLogic.Open();
					this.ShowNotice(90201037, 0);
				}
				return null;
			case E_UIForType.UI_ActivityFestivalVote:
			case E_UIForType.UI_ActivityFestivalMain:
				// The require flag is set before the request, for both festival types.
				this.LogicActivityFestival.SetRequire(true);
				this.LogicActivityFestival.SendMultiplyActiveDay2622();
				return null;
			case E_UIForType.UI_FaQiMian:
				this.LogicFaQi.UiFaQiMainLogic.Open();
				return null;
			case E_UIForType.UI_RaidersLostArkMain:
				this.LogicRaidersLostArk.SendCRequestRaidersLostArkActMsg2658();
				return null;
			case E_UIForType.UI_AdvertisementMain:
			case E_UIForType.UI_AdvertisementTask:
				this.LogicAdverisement.SendReqFuncPreheat2669();
				return null;
			case E_UIForType.UI_SnowManMain:
				this.LogicSnowMan.ReqSnowCurStatus2708();
				return null;
			case E_UIForType.UI_NewMouthCardSpecialMain:
			case E_UIForType.UI_NewMouthCardDevelop:
			case E_UIForType.UI_NewMouthCardHelp:
				// The three month-card types share one frame and also forward objs as the fourth
				// parameter.
				uiMainFrameLogic = this.GetUiMainFrameLogic(E_UIForType.UI_NewMouthCardSpecialMain);
				uiMainFrameLogic.SetupParas(new object[]
				{
					eUiType,
					nPar1,
					nPar2,
					objs
				});
				uiMainFrameLogic.OpenNewMouthCard();
				return uiMainFrameLogic;
			case E_UIForType.UI_ChatMainAt:
				this.SocialLogic.ReqAssignRoleList2726();
				return null;
			case E_UIForType.UI_SoloBoss:
				// The solo boss interface is requested with 0 and returns null, since the request
				// shows nothing by itself.
				LogicSoloBoss.ReqRoleBossInterface(0);
				return null;
			case E_UIForType.UI_PopularizeRecruit:
				this.LogicPopularize.UiRecruitMainLogic.Open();
				return null;
			case E_UIForType.UI_PopularizeRecall:
				this.LogicPopularize.UiRecallMainLogic.Open();
				return null;
			case E_UIForType.UI_PopularizeRegression:
				this.LogicPopularize.UiRegressionMainLogic.Open();
				return null;
			case E_UIForType.UI_Camp:
				this.CreateRoleSelectCampLogic.Open();
				return null;
			// This type is recognized on purpose and does nothing, so it is not passed to the
			// overseas handler.
			case E_UIForType.UI_GetMulit_Item:
				return null;
			default:
				// Any type without a case here, including an unknown value, is passed unchanged to
				// the overseas handler along with all its arguments.
				return this.OpenUiForTypeOverseas(eUiType, nPar1, nPar2, guide, objs);
			}
		}
	}
}
