/*
 * Handles server messages and sends requests for one slice of the play module: item-drop popups,
 * scene-change completion, trial progress, timed phone and express sale offers, titles, head
 * frames and chat bubbles, camp selection, skill plans, VIP and recharge state, avatar changes and
 * dragon-group data. Most handlers copy message fields into shared module state such as role info,
 * sale info or VIP data, then raise the matching event or refresh a UI logic object so listeners
 * redraw. The phone and express sale offers share a lifecycle. A receive message tears down any
 * old offer, builds the new one and starts a one-second repeating countdown; purchase results,
 * recharge success and countdown expiry end it again. Camp selection and the recharge panel depend
 * on state stored by an earlier send call.
 */
namespace RENLABEX.Game
{
	using RENLABEX;
	using RENLABEX.Data;
	using RENLABEX.Engine;
	using RENLABEX.Net;
	using RENLABEX.SDK;
	using RENLABEX.Ui;
	using LiteCommon;
	using LiteExtra;
	using LiteNet;
	using message;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public partial class CMoudlePlay : IMoudle
	{
		/// <summary>
		/// Converts every entry of the drop list into UI item info, then picks how to show it by
		/// dropType. A value of 2 opens a two-button popup after 2 seconds whose first button opens
		/// the acupoint UI, 4 opens a titled popup at once, 6 shows nothing, 7 opens after 1.8
		/// seconds, and any other value opens at once, keyed by msg.itemId.
		/// </summary>
		private void HandleSShowBoxItemMsg940(SShowBoxItemMsg940 msg)
		{
			List<UiGetMulit_ItemLogic.TheItemInfo> info = new List<UiGetMulit_ItemLogic.TheItemInfo>();
			for (var i = 0; i < msg.itemList.Count; i++)
			{
				RENLABEX.Ui.UiGetMulit_ItemLogic.TheItemInfo m_ItemInfo = new RENLABEX.Ui.UiGetMulit_ItemLogic.TheItemInfo();
				m_ItemInfo.ItemID = msg.itemList[i].itemId;
				m_ItemInfo.num = msg.itemList[i].num;
				m_ItemInfo.isLock = msg.itemList[i].isbind;
				info.Add(m_ItemInfo);
			}
			// The delayed branches read info and msg only when the timer fires, up to 2 seconds
			// later, so any change to them before then shows in the popup.
			if (msg.dropType == 2)
			{
				TimeCallBack.BeginForNormalCallBack(this, 2f, delegate (object obj)
				{
					UiMessageBoxWithItemLogic.DelegateBtnCallback btnCallback = delegate ()
					{
						OpenUiForType(E_UIForType.UI_FindAcupoint);
					};
					GetMulit_ItemLogic.Open(info, 0,
						new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90097143), btnCallback),
						new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90097142), null)
					);
				}, TimeCallBack.E_Style.E_Style_Once);
			}
            else if (msg.dropType == 4)//可获得抽取次数
            {
                string tile = CTools.GetTextByStrID(90097174);//获得
                GetMulit_ItemLogic.Open(tile, info);
            }
            else if (msg.dropType == 6) { }
			else if (msg.dropType == 7)
			{
				TimeCallBack.BeginForNormalCallBack(this, 1.8f, delegate (object obj)
				{
					GetMulit_ItemLogic.Open(msg.itemId, info);
				}, TimeCallBack.E_Style.E_Style_Once);
			}
			else
			{
				GetMulit_ItemLogic.Open(msg.itemId, info);
			}
			// Raised right away for every dropType, including 6, and before any delayed popup has
			// opened.
			if (EventGetMulityItemNotify != null)
			{
				EventGetMulityItemNotify();
			}
		}
		/// <summary>
		/// Runs when the server confirms a scene change. It restores a temporary graphics setting,
		/// hands control back to the local controller, then signals map change and scene
		/// initialization, in that order.
		/// </summary>
		private void HandleChangeSceneFinish(SChangeSceneOkResultMsg954 obj)
		{
			//从跨服战场出来
			E_GraphicsType outGraphicsType = E_GraphicsType.None;
			// Restoring is skipped while in any of the four cross-server or battle modes, and only
			// a value other than None is written back and synced to the settings page.
			if (!LogicCrossBattle.IsInCrossBattle && !LogicDragonVein.IsInDragonVein &&
				!LogicNewUnionWar.IsInNewUnionWarBattle && !LogicUnionWar.IsInUnionWar)//非跨服
			{
				Master.LogicSetting.OutTempGraphicsType(ref outGraphicsType);
				if (outGraphicsType != E_GraphicsType.None)
				{
					Master.LogicSetting.AudioConfigSetter.GraphicsChannel = outGraphicsType;
					Master.LogicSetting.SyncAudioPage();
				}
			}
			// aRefBoolValue is a shared field, reset to false before each ApplyControl call so it
			// does not carry a value from an earlier call.
			aRefBoolValue.Assign(false);
			if (World != null && World.SelfController != null)
			{
				World.SelfController.ApplyControl(CControllerBase.E_ControlType.ChangeMap, aRefBoolValue);
				AfterRoleEnterScene();

				// Broadcast to MessageDispatcher listeners only when the local controller exists.
				RENLABEX.Engine.Singleton<MessageDispatcher>.Instance.DispatchMessage(217, null);
				if (LogicCrossBattle != null)
				{
					LogicCrossBattle.DaDianCrossBattleLog();
				}
			}
			// Map-change listeners are notified before World.SceneInitFinish runs.
			if (EventChangingMapFinish != null)
			{
				EventChangingMapFinish();
			}

			if (World != null)
			{
				World.SceneInitFinish();
			}
		}

		/// <summary>
		/// The stored virtual-line id is sent once and then reset to 0, so a later transfer that
		/// does not set it again sends 0.
		/// </summary>
		public void SendTransmitToWorldMsg(int worldID)
		{
			CTransmitToWorldMsg447 msg = new CTransmitToWorldMsg447();
			msg.worldId = worldID;
			msg.vlineId = m_nVLineID;
			ATPackage.Instance.SendToServer(msg, Master.NetGame);
			m_nVLineID = 0;
		}

		public void SendMyDragonGroupMajorInfo()//查询我的龙族信息消息
		{
			CMyDragonGroupMajorInfoMsg1405 msg = new CMyDragonGroupMajorInfoMsg1405();
			ATPackage.Instance.SendToServer(msg, Master.NetGame);
		}

		/// <summary>
		/// Updates only trial types already present as keys in newTrialInfos; types the dictionary
		/// lacks are ignored, and a null info list changes nothing. The reward status dictionary is
		/// rebuilt from the current trial id, stars and instance ids.
		/// </summary>
		private void HandleNormalTranscriptResult(SGetNormalTranscriptResultMsg2329 msg)
		{
			if (msg.info != null)
			{
				for (int i = 0; i < msg.info.Count; ++i)
				{
					NewTrialInfo trial;
					if (m_aLogicNewTrial.newTrialInfos.TryGetValue((E_NewTrialType)(msg.info[i].type), out trial))
					{
						trial.nTodayLeft = msg.info[i].todayleft;
						trial.nCurrentStars = msg.info[i].currentStars;
						trial.nCurrTrialID = msg.info[i].currentTralId;
						trial.eTrialType = (E_NewTrialType)(msg.info[i].type);
						trial.trialRewardStausDic = m_aLogicNewTrial.GetTrialStausDic(msg.info[i].currentTralId, msg.info[i].currentStars, (E_NewTrialType)(msg.info[i].type), msg.info[i].instanceIds);
					}
				}
			}
		}

		/// <summary>
		/// Created on first access and cached. The sale handlers set the field back to null after
		/// closing it, so the next access builds a new one.
		/// </summary>
		public UiPhoneSellGiftBoxLogic PhoneSellLogic
		{
			get
			{
				if (m_PhoneSellLogic == null)
				{
					m_PhoneSellLogic = new UiPhoneSellGiftBoxLogic(this);
				}
				return m_PhoneSellLogic;
			}
		}

		/// <summary>
		/// Only stops the phone countdown timer; callers clear the offer data and the panel
		/// separately.
		/// </summary>
		public void ReleasePhoneSell()
		{
			TimeCallBack.StopAllSelf(phonecdobject);
		}

		/// <summary>
		/// Ignored entirely when BeIosReviewSvr is set. Otherwise any existing phone offer, its
		/// panel and any express offer are torn down before the new offer is built. A phoneType
		/// that is neither Phone nor Express leaves both cleared.
		/// </summary>
		public void OnRecievePhoneSellMsg(SSendPhoneSellGiftMsg1522 _msg)
		{
			if (CGameMaster.Instance.BeIosReviewSvr == true)
			{
				return;
			}
			ReleasePhoneSell();
			PhoneSellInfo = null;
			if (m_PhoneSellLogic != null)
			{
				m_PhoneSellLogic.Close();
				m_PhoneSellLogic = null;
			}
			ReleaseExpressSell();

			SellType phoneType = (SellType)_msg.phoneType;
			if (phoneType == SellType.Phone)
			{
				PhoneSellInfo = new CPhoneSellInfo();
				PhoneSellInfo.sellType = SellType.Phone;
				PhoneSellInfo.bHavePhoneSell = true;
				PhoneSellInfo.bFirstOpen = true;
				PhoneSellInfo.nPhoneSellGiftBoxId = _msg.gift;
				PhoneSellInfo.bOpenedPhone = _msg.answerFlag;
				PhoneSellInfo.SelfRemainTime = _msg.remainTime;
				if (EventChangePhoneSellState != null)
				{
					EventChangePhoneSellState(true);
				}
				// An offer already answered counts down from remainTime; an unanswered one counts
				// down from remainLifeCycle.
				if (_msg.answerFlag == true)
				{
					PhoneSellInfo.nCountDownMS = _msg.remainTime;
				}
				else
				{
					PhoneSellInfo.nCountDownMS = _msg.remainLifeCycle;
				}
				StartUpdatePhoneSellCountDown();
			}
			else if (phoneType == SellType.Express)
			{
				ExpressSellInfo = new CPhoneSellInfo(_msg);
				ExpressSellInfo.sellType = SellType.Express;
				if (EventChangeExpressSellState != null)
				{
					EventChangeExpressSellState(true);
				}
				StartUpdateExpressSellCountDown();
			}
		}

		/// <summary>
		/// Stops any previous timer on phonecdobject so ticks never stack. It then records the
		/// server time as the baseline, runs one check immediately and repeats every second.
		/// </summary>
		public void StartUpdatePhoneSellCountDown()
		{
			TimeCallBack.StopAllSelf(phonecdobject);
			lastMS = Master.CurServerTimeMS;
			UpdatePhoneSellCountDown(null);
			TimeCallBack.BeginForNormalCallBack(phonecdobject, 1f, UpdatePhoneSellCountDown, TimeCallBack.E_Style.E_Style_Repeat);
		}

		/// <summary>
		/// Subtracts the server time actually elapsed since the last tick rather than a fixed 1000,
		/// so a late timer still counts correctly: with 5000 ms left and 1200 ms elapsed, 3800
		/// remain. The first call from StartUpdatePhoneSellCountDown sees 0 ms elapsed. Once the
		/// value is 0 or below, the next tick clamps it to 0, stops the timer and raises the state
		/// event with false; PhoneSellInfo itself is kept.
		/// </summary>
		private void UpdatePhoneSellCountDown(object obj)
		{
			if (PhoneSellInfo == null)
			{
				return;
			}
			if (PhoneSellInfo.nCountDownMS <= 0)
			{
				PhoneSellInfo.nCountDownMS = 0;
				ReleasePhoneSell();
				if (EventChangePhoneSellState != null)
				{
					EventChangePhoneSellState(false);
				}
			}
			else
			{
				long ms = Master.CurServerTimeMS - lastMS;
				PhoneSellInfo.nCountDownMS -= ms;
				lastMS = Master.CurServerTimeMS;
			}
		}

		/// <summary>
		/// An rst of 0 is success. For the offer type in the message, buytype 1 keeps the offer and
		/// starts payment with its recharge id, while any other buytype treats the purchase as
		/// complete and tears down the offer and panel. The tracking event is built for every
		/// success, but its value is set only in the phone buytype 1 branch, and it is sent only
		/// outside the Unity editor.
		/// </summary>
		private void OnRecieveBuyPhoneSellResult(SBuyPhoneSellGift1524 _msg)
		{
			if (_msg.rst == 0)//购买成功
			{
				CSDKAppsFlyerInfo AppsInfo = new CSDKAppsFlyerInfo();
				AppsInfo.strEventName = "custom_money_change";
				AppsInfo.strEventValuesKey = "benefit";

				SellType phoneType = (SellType)_msg.phoneType;
				//如果有可能，更新界面
				if (PhoneSellInfo != null && phoneType == SellType.Phone)
				{
					if (PhoneSellInfo.PhoneSellStaticData != null)
					{
						if (PhoneSellInfo.PhoneSellStaticData.buytype == 1)//1 为直接跳转小额支付
						{
							AppsInfo.strEventValuesValue = PhoneSellInfo.PhoneSellStaticData.RMBPrice;
							ChargePay(PhoneSellInfo.nRechargeId);
						}
						else
						{
							ReleasePhoneSell();
							PhoneSellInfo = null;
							if (m_PhoneSellLogic != null)
							{
								m_PhoneSellLogic.Close();
								m_PhoneSellLogic = null;
							}
							if (EventChangePhoneSellState != null)
							{
								EventChangePhoneSellState(false);
							}
						}
					}
				}
				else if (ExpressSellInfo != null && phoneType == SellType.Express)
				{
					if (ExpressSellInfo.PhoneSellStaticData != null)
					{
						if (ExpressSellInfo.PhoneSellStaticData.buytype == 1)//1 为直接跳转小额支付
						{
							ChargePay(ExpressSellInfo.nRechargeId);
						}
						else
						{
							ReleaseExpressSell();
							if (m_PhoneSellLogic != null)
							{
								m_PhoneSellLogic.Close();
								m_PhoneSellLogic = null;
							}
							if (EventChangeExpressSellState != null)
							{
								EventChangeExpressSellState(false);
							}
						}
					}
				}
				if (!UnityEngine.Application.isEditor)
				{
					AndroidFunctionLinker.Instance.AppsFlyerEvent(AppsInfo);
				}
			}
			else if (_msg.rst == 1)//今日购买已达购买上限
			{
				ShowNotice(90160973);
			}
			else if (_msg.rst == 2)//购买条件不满足
			{
			}
			else if (_msg.rst == 3)//活动已结束
			{
				ShowNotice(90161026);
			}
			else if (_msg.rst == 4)//礼包剩余时间为0
			{
				// Clears both offers and the panel regardless of phoneType, and raises both state
				// events with false.
				ReleaseExpressSell();
				ShowNotice(90160973);
				ReleasePhoneSell();
				PhoneSellInfo = null;
				if (m_PhoneSellLogic != null)
				{
					m_PhoneSellLogic.Close();
					m_PhoneSellLogic = null;
				}
				if (EventChangePhoneSellState != null)
				{
					EventChangePhoneSellState(false);
				}
				if (EventChangeExpressSellState != null)
				{
					EventChangeExpressSellState(false);
				}
			}
		}

		/// <summary>
		/// Same scheme as the phone countdown, but with its own timer object and baseline, so the
		/// two offers tick independently.
		/// </summary>
		public void StartUpdateExpressSellCountDown()
		{
			TimeCallBack.StopAllSelf(m_expressTimer);
			lastExpressMS = Master.CurServerTimeMS;
			UpdateExpressSellCountDown(null);
			TimeCallBack.BeginForNormalCallBack(m_expressTimer, 1f, UpdateExpressSellCountDown, TimeCallBack.E_Style.E_Style_Repeat);
		}

		/// <summary>
		/// On expiry only the timer stops and the event fires with false; ExpressSellInfo stays
		/// until ReleaseExpressSell runs.
		/// </summary>
		private void UpdateExpressSellCountDown(object obj)
		{
			if (ExpressSellInfo == null)
			{
				return;
			}
			if (ExpressSellInfo.nCountDownMS <= 0)
			{
				ExpressSellInfo.nCountDownMS = 0;
				TimeCallBack.StopAllSelf(m_expressTimer);
				if (EventChangeExpressSellState != null)
				{
					EventChangeExpressSellState(false);
				}
			}
			else
			{
				long ms = Master.CurServerTimeMS - lastExpressMS;
				ExpressSellInfo.nCountDownMS -= ms;
				lastExpressMS = Master.CurServerTimeMS;
			}
		}

		/// <summary>
		/// Stops the express timer and drops its data. It does not close the shared panel or raise
		/// the state event, which callers do themselves.
		/// </summary>
		public void ReleaseExpressSell()
		{
			TimeCallBack.StopAllSelf(m_expressTimer);
			ExpressSellInfo = null;
		}

		private void HandleUpdateSwornTitleInfo(SUpdateSwornTitle933 msg)//更新结拜称号信息
		{
			if (m_iRoleInfo != null)
			{
				m_iRoleInfo.UpdateRoleTitle(msg.updateSwornTitle);
			}
		}

		/// <summary>
		/// On success the role's title level is updated and title red points are rechecked; a
		/// failed result changes nothing.
		/// </summary>
		private void HandleTittleUpLevelResult(SUpTitleLvResultMsg2421 msg)//称号升级返回信息
		{
			if (msg.result == true)
			{
				m_iRoleInfo.UdpataRogleTittleLv(msg);
				CLogicItem itemLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
				if (itemLogic != null)
				{
					itemLogic.CheckTittleRedPoint();
				}
			}
		}

		/// <summary>
		/// Rebuilds the title list from scratch. Existing entries are cleared, the visible-id list
		/// is replaced by the message's, then each title is added through RoleTitleInfo. A null
		/// titleInfo leaves the old list in place.
		/// </summary>
		private void HandleTitleListInfo(STitleListMsg722 obj)
		{
			if (m_iRoleInfo != null && obj.titleInfo != null)
			{
				if (m_iRoleInfo.ltRoleTitleInfo != null && m_iRoleInfo.ltRoleTitleInfo.Count > 0)
				{
					m_iRoleInfo.ltRoleTitleInfo.Clear();
				}
				m_iRoleInfo.ltRoleTitleCanSeeIds = obj.titleCanShowId;
				for (int i = 0; i < obj.titleInfo.Count; i++)
				{
					m_iRoleInfo.RoleTitleInfo(obj.titleInfo[i]);
				}
				CLogicItem itemLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
				if (itemLogic != null)
				{
					itemLogic.CheckTittleRedPoint();
				}
			}
		}

		private void HandleTitleStateChange(STitleEquipMsgResult724 obj)
		{
			if (m_iRoleInfo != null)
			{
				m_iRoleInfo.UpdateRoleTitleState(new RoleTitleUpdateModel(obj));
			}
		}

		/// <summary>
		/// obj.type selects the update kind applied to every title in the message. The red point
		/// check runs even when titleInfo is null.
		/// </summary>
		private void HandleTitleInfoChange(STitleOverTimeOrAddMsgResult726 obj)
		{
			if (m_iRoleInfo != null)
			{
				E_UpdateTitleType eUpdateType = (E_UpdateTitleType)obj.type;
				if (obj.titleInfo != null)
				{
					for (int i = 0; i < obj.titleInfo.Count; i++)
					{
						m_iRoleInfo.UpdateRoleTitleInfo(eUpdateType, obj.titleInfo[i]);
					}
				}
				CLogicItem itemLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
				if (itemLogic != null)
				{
					itemLogic.CheckTittleRedPoint();
				}
			}
		}

		/// <summary>
		/// Acts only on a true result, passing the title id to GetRoleTitleInfo.
		/// </summary>
		private void HandleTitleInfoRedPointChange(STitleRedInfoMsg736 obj)
		{
			if (obj.result == true)
			{
				if (m_iRoleInfo != null)
				{
					m_iRoleInfo.GetRoleTitleInfo(obj.titleId);
				}
			}
		}

		/// <summary>
		/// Remembers the requested camp and the current camp before sending, because
		/// HandleMsgSelectCampResult reads both when the reply arrives.
		/// </summary>
		public void SendRoleToSever(E_Camp eCamp)
		{
			CRoleSelectCampMsg444 msg = new CRoleSelectCampMsg444();
			msg.roleId = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId;
			msg.camp = (int)eCamp;
			SelectedCampID = (int)eCamp;
			LastCamp = CGameMaster.Instance.MoudlePlay.RoleInfo.Camp;
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
		}

		/// <summary>
		/// On success the role's camp becomes the remembered selection and listeners are told. The
		/// notice text id depends on whether the role had no camp before (LastCamp None), and in
		/// both cases the camp name is formatted into the template. A failed result changes
		/// nothing.
		/// </summary>
		private void HandleMsgSelectCampResult(SRoleSelectCampResult445 _GameData)
		{
			if (_GameData.result)
			{
				//阵营同步
				CGameMaster.Instance.MoudlePlay.RoleInfo.Camp = SelectedCampID;
				// 通知
				if (ChangeCampSucceed != null)
				{
					ChangeCampSucceed();
				}
				/// 显示提示：logtit:"你已加入{0}，发现{0}队伍，加入可以参与更多活动呦~"
				if (LastCamp == (int)E_Camp.None)//之前没阵营
				{
					TxtData textData;
					if (AData<TxtData>.Dict.TryGetValue(90095367, out textData))
					{
						// The text stays empty if the selected camp is neither South nor North.
						string text = "";
						if (SelectedCampID == (int)E_Camp.South)
						{
							text = string.Format(textData.Txt, CTools.GetTextByStrID(90191256));
						}
						if (SelectedCampID == (int)E_Camp.North)
						{
							text = string.Format(textData.Txt, CTools.GetTextByStrID(90191257));
						}
						CGameMaster.Instance.MoudlePlay.ShowNotice(text, boverlapping: true, IsMiniChatKey: false);
					}
				}
				else
				{//之前有阵营，logtit:你已成功进入{0}阵营，阵营失败将影响相关玩法进度。"
					TxtData textData;
					if (AData<TxtData>.Dict.TryGetValue(90095271, out textData))
					{
						string text = "";
						if (SelectedCampID == (int)E_Camp.South)
						{
							text = string.Format(textData.Txt, CTools.GetTextByStrID(90191256));
						}
						if (SelectedCampID == (int)E_Camp.North)
						{
							text = string.Format(textData.Txt, CTools.GetTextByStrID(90191257));
						}
						CGameMaster.Instance.MoudlePlay.ShowNotice(text, boverlapping: true, IsMiniChatKey: false);
					}
				}

			}
		}

		/// <summary>
		/// The head frame and chat bubble handlers follow one pattern: update role info from the
		/// message, then rerun the same red point check used for titles. Nothing happens when role
		/// info is null.
		/// </summary>
		private void HandleSHeadFrameOverTimeOrAddMsgResult2714(SHeadFrameOverTimeOrAddMsgResult2714 msg)
		{
			if (m_iRoleInfo != null)
			{
				m_iRoleInfo.RefreshHeadFrameItemInfo(msg);
				if (this.ItemLogic != null)
				{
					ItemLogic.CheckTittleRedPoint();
				}
			}
		}

		private void HandleSResponeHeadFrameList2716(SResponeHeadFrameList2716 msg)
		{
			if (m_iRoleInfo != null)
			{
				m_iRoleInfo.InitHeadFrameItemInfos(msg);
				if (this.ItemLogic != null)
				{
					ItemLogic.CheckTittleRedPoint();
				}
			}
		}

		private void HandleSChatPopOverTimeOrAddMsgResult2718(SChatPopOverTimeOrAddMsgResult2718 msg)
		{
			if (m_iRoleInfo != null)
			{
				m_iRoleInfo.RefreshChatPopItemInfo(msg);
				if (this.ItemLogic != null)
				{
					ItemLogic.CheckTittleRedPoint();
				}
			}
		}

		private void HandleSResponeChatPopList2720(SResponeChatPopList2720 msg)
		{
			if (m_iRoleInfo != null)
			{
				m_iRoleInfo.InitChatPopItemInfos(msg);
				if (this.ItemLogic != null)
				{
					ItemLogic.CheckTittleRedPoint();
				}
			}
		}

		private void HandleSHeadFrameEquipMsgResult2723(SHeadFrameEquipMsgResult2723 msg)
		{
			if (msg.result == true)
			{
				if (m_iRoleInfo != null)
				{
					m_iRoleInfo.RefreshUseHeadFrame(msg);
				}
			}
		}

		private void HandleSChatPopEquipMsgResult2725(SChatPopEquipMsgResult2725 msg)
		{
			if (msg.result == true)
			{
				if (m_iRoleInfo != null)
				{
					m_iRoleInfo.RefreshUseChatPop(msg);
				}
			}
		}

		private void HandleSRoleSkillPlanMsg2734(SRoleSkillPlanMsg2734 obj)
		{
			if (m_iRoleInfo != null)
			{
				if (this.m_iRoleInfo.SkillInfo != null)
				{
					m_iRoleInfo.SkillInfo.UpdateUseSkillJewelInfo(obj);
				}
			}
		}

		private void HandleSSkillHexagramsPlanUseResultMsg2733(SSkillHexagramsPlanUseResultMsg2733 obj)
		{
			if (m_iRoleInfo != null)
			{
				if (this.m_iRoleInfo.SkillInfo != null)
				{
					m_iRoleInfo.SkillInfo.UpdateUseSkillJewelInfo(obj);
					// Plan ids 1 and 2 each show their own notice; other plan ids update silently.
					if (obj.planId == 1)
					{
						this.ShowNotice(90178423);
					}
					else if (obj.planId == 2)
					{
						this.ShowNotice(90178424);
					}

				}
			}
		}

		/// <summary>
		/// After the plan is updated, each skill in the message gets the plan-change cooldown set
		/// on the local player's skill mechanism.
		/// </summary>
		private void HandleSChangeSkillPlanPositionResultMsg2731(SChangeSkillPlanPositionResultMsg2731 obj)
		{

			if (m_iRoleInfo != null)
			{
				if (this.m_iRoleInfo.SkillInfo != null)
				{
					m_iRoleInfo.SkillInfo.UpdateUseSkillInfo(obj);
					for (int i = 0; i < obj.skillPositionInfos.Count; i++)
					{
						(this.World.Self.MechSkill as CSelfSkillMechanism).SetChangePlanCD(obj.skillPositionInfos[i].skillId);
					}


				}
			}
		}

		/// <summary>
		/// Passed as a callback to UpdateUseSkill, which decides which skill ids get the
		/// plan-change cooldown.
		/// </summary>
		private void SetChangeCD(int skillID)
		{
            (this.World.Self.MechSkill as CSelfSkillMechanism).SetChangePlanCD(skillID);
		}
		private void HandleSUpdateSkillPlanMsg2729(SUpdateSkillPlanMsg2729 obj)
		{

			if (m_iRoleInfo != null)
			{
				if (this.m_iRoleInfo.SkillInfo != null)
				{
					m_iRoleInfo.SkillInfo.UpdateUseSkill(
						obj,new System.Action<int>(SetChangeCD));
				}
			}
		}

		public int VipDayGiftViplevel { get; private set; }
		public bool VipDayGiftState { get; private set; }

		/// <summary>
		/// Stores the reward flag and VIP level before telling the daily-gift UI to refresh, so it
		/// reads the new values.
		/// </summary>
		private void HandleSVIPDailyReward1184(SVIPDailyReward1184 obj)
		{
			VipDayGiftState = obj.vipDailyReward;
			VipDayGiftViplevel = obj.vipLevel;

			UiVipDayGiftLogic.RefreshState();
		}

		public void OpenGiftShow(UiPayMoneyLogic.TheVipInfo theInfo)
		{
			UiVipDayGiftLogic.Open(theInfo);
		}

		private void HandleSUpdateHealthPoolMsg764(SUpdateHealthPoolMsg764 msg)
		{
			if (m_iRoleInfo != null && m_iRoleInfo.CurBloodPoolInfo != null)
			{
				m_iRoleInfo.CurBloodPoolInfo.iCurValue = msg.currValue;
			}
		}

		//设备性能级别变化
		private void OnDeviceLevelChange(E_GraphicsType eType)
		{
			World.RefreshShadow(eType);
			World.RefreshQualitySetting(eType);
		}

		public void OnApplicationPause(bool paused)
		{
			if (m_iLogicSocial != null)
			{
				m_iLogicSocial.OnApplicationPause(paused);
			}
		}

		public int FirstRechargeCountDownEndTime
		{
			get
			{
				return m_nFirstRechargeCountDownEndTime;
			}
		}

		/// <summary>
		/// The countdown is scaled by 1000 and added to the current tick count to give an absolute
		/// end time: a countdown of 30 at tick 5000 stores 35000.
		/// </summary>
		private void HandleSFirstRechargeCountdown2532(SFirstRechargeCountdown2532 msg)
		{
			m_nFirstRechargeCountDownEndTime = msg.countdown * 1000 + CTools.TickCount();
			if (EventRefreshFirstRechargeCountDown != null)
			{
				EventRefreshFirstRechargeCountDown();
			}
		}

		/// <summary>
		/// Outside the battle server, sends the request to open the recharge UI; the panel opens
		/// when ReciveTheMsg1178 gets the reply. With opentype 2 it first finds the VIP table entry
		/// whose level equals dirviplevel. If that entry's prerequisite level is above the role's
		/// VIP level, a notice is shown and no request is sent. Only the first matching entry is
		/// checked.
		/// </summary>
		public void OpenThePayAndVIPInfo()
		{
			if (CGameMaster.Instance.MoudlePlay.bInBattleServer == false)
			{
				if (mCurPayVIP.opentype == 2)
				{
					foreach (var vipInfo in AData<VipData>.Dict)
					{
						int nPreVipLevel = vipInfo.Value.vip_prelevel;
						if (vipInfo.Value.viplevel == mCurPayVIP.dirviplevel)
						{
							if (nPreVipLevel > RoleInfo.VipLevel)
							{
								ShowNotice(90161390);
								return;
							}
							break;
						}
					}
				}
				COpenRechargeUIMsg1177 _oMsg = new COpenRechargeUIMsg1177();
				ATPackage.Instance.SendToServer(_oMsg, Master.NetGame);
			}
			else
			{
				CGameMaster.Instance.MoudlePlay.ShowNotice(90052425);
			}
		}

		/// <summary>
		/// Falls back to opening the recharge page at the role's current VIP level when no open
		/// request was stored. A showing panel is closed first so Open starts from the new setup,
		/// and bDirVIPLevel is true only for a positive target level.
		/// </summary>
		private void ReciveTheMsg1178(SRechargeInfoMsg1178 msg)
		{
			if (mCurPayVIP == null)
			{
				mCurPayVIP = new COpenPayVIP();
				mCurPayVIP.opentype = 1;//默认打开充值
				mCurPayVIP.dirviplevel = RoleInfo.VipLevel;
			}
			if (PayMoneyLogic.IsShowing == true)
			{
				PayMoneyLogic.Close();
			}
			PayMoneyLogic.bDirVIPLevel = mCurPayVIP.dirviplevel > 0;
			PayMoneyLogic.SetupParas(new object[] { mCurPayVIP.opentype, mCurPayVIP.dirviplevel });
			PayMoneyLogic.Open(msg, false);
		}

		/// <summary>
		/// The first-recharge button stays visible until everything is recharged. The
		/// second-recharge button shows only after a first recharge and until all second recharges
		/// are done. A type of 1 or 2 also opens the matching panel; other types only refresh.
		/// </summary>
		private void OnUpdateFirstRechargeState(SUpdateFirstRechargeInfoMsg1306 _msg)
		{
			//这里同步主ui按钮显示状态
			if (RoleInfo != null)
			{
				RoleInfo.SetFirstRechargeInfo(_msg.info);
				LogicUi.ChangeFirstRechargeFuncBtn(!RoleInfo.mRechargeInfo.bAllRecharged);
				LogicUi.ChangeSecondRechargeFuncBtn(!RoleInfo.mRechargeInfo.bAllSecondRecharged && RoleInfo.mRechargeInfo.bHaveFirstRecharge());
				LogicRedPoint.ChangeRedPointState(RedPointFunctionType.FirstRecharge, RoleInfo.mRechargeInfo.bHaveRedPoint, false);
				LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SecondRecharge, RoleInfo.mRechargeInfo.bSecondRechargeHaveRedPoint, false);
				if (OnRefreshFirstRechargeNotiy != null)
				{
					OnRefreshFirstRechargeNotiy();
				}
				if (_msg.type == 1)
				{
					FirstRechargeLogic.Open(ERechargeState.FirstRecharge);
				}
				if (_msg.type == 2)
				{
					FirstRechargeLogic.Open(ERechargeState.SecondRecharge);
				}
			}
			else
			{
				BLog.E(this, "JMN:竟然在角色消息前下发了");
			}
		}

		/// <summary>
		/// Dispatches on the purchased model id. Two month-card ids, one growth fund id, four daily
		/// ids and growth month cards each go to welfare logic. Any other id may match the current
		/// phone or express offer's recharge id, and that offer is then torn down.
		/// EventRechargeSuccess fires for every id. The tracking event goes out only outside the
		/// editor, with a value only for the month card and growth fund ids.
		/// </summary>
		private void ReciveTheSRechargeSuccessMsg1197(SRechargeSuccessMsg1197 _msg)
		{
			CSDKAppsFlyerInfo AppsInfo = new CSDKAppsFlyerInfo();
			AppsInfo.strEventName = "custom_money_change";
			AppsInfo.strEventValuesKey = "benefit";
			if (_msg.modelId == 96000201 || _msg.modelId == 96000202)
			{
				LogicWelfare.AddMonthCard(_msg.modelId);
				if (LogicNewMouthCard.UiNewMouthCardSpecialLogic.EventRefreshState != null)
				{
					LogicNewMouthCard.UiNewMouthCardSpecialLogic.EventRefreshState();
				}
				AppsInfo.strEventValuesValue = _msg.modelId == 96000201 ? "4" : "6";
			}
            else if (_msg.modelId == 96000210)
            {
                LogicWelfare.BuyGrowFundSuc();
                AppsInfo.strEventValuesValue = "5";
            }
            else if (_msg.modelId == 96000220 || _msg.modelId == 96000221 || _msg.modelId == 96000222 || _msg.modelId == 96000204)
            {
                LogicWelfare.OnBuyDaily(_msg.modelId);
            }

            else if (LogicWelfare.IsGrowthMonthCard(_msg.modelId))//购买成长基金月卡后检验一次
            {
                LogicWelfare.Send_CReqGrowthCardMainMsg2058();
            }
			else
			{
				if (PhoneSellInfo != null && PhoneSellInfo.nRechargeId == _msg.modelId)
				{
					ReleasePhoneSell();
					PhoneSellInfo = null;
					if (m_PhoneSellLogic != null)
					{
						m_PhoneSellLogic.Close();
						m_PhoneSellLogic = null;
					}
					if (EventChangePhoneSellState != null)
					{
						EventChangePhoneSellState(false);
					}
				}
				if (ExpressSellInfo != null && ExpressSellInfo.nRechargeId == _msg.modelId)
				{
					ReleaseExpressSell();
					if (m_PhoneSellLogic != null)
					{
						m_PhoneSellLogic.Close();
						m_PhoneSellLogic = null;
					}
					if (EventChangeExpressSellState != null)
					{
						EventChangeExpressSellState(false);
					}
				}
			}
			if (EventRechargeSuccess != null)
			{
				EventRechargeSuccess(_msg.modelId);
			}
			if (!UnityEngine.Application.isEditor)
			{
				AndroidFunctionLinker.Instance.AppsFlyerEvent(AppsInfo);
			}
		}

		/// <summary>
		/// Gifts at list indices below the new level that still need a level become claimable, so
		/// level 3 unlocks indices 0, 1 and 2. The old level is read before VipLevel is overwritten
		/// so that a rise can be detected.
		/// </summary>
		private void HandleChangeRoleVIPinfo(SVIPExpRefreshMsg1181 _msg)
		{
			var theAllVip = CGameMaster.Instance.MoudlePlay.PayMoneyLogic.allTheVipInfo;
			for (int i = 0; i < theAllVip.Count; ++i)
			{
				if (i < _msg.level && theAllVip[i].isHaveGetGift == UiPayMoneyLogic.VipGiftState.NeedLevel)
				{
					theAllVip[i].isHaveGetGift = UiPayMoneyLogic.VipGiftState.CanGet;
				}
			}

			int _iOldLv = RoleInfo.VipLevel;
			CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel = _msg.level;
			CGameMaster.Instance.MoudlePlay.RoleInfo.CurVIPExp = _msg.exp;
			if (theVIPMsgRefresh != null)
			{
				theVIPMsgRefresh();
			}

			// Only a level increase notifies welfare and sends the level difference as the
			// tracking value (2 to 5 sends "3"). It also shows a box whose callback opens the pay
			// UI with arguments 2 and the new level.
			if (_msg.level > _iOldLv)
			{
				LogicWelfare.OnRoleVIPChanged();
				CSDKAppsFlyerInfo AppsInfo = new CSDKAppsFlyerInfo();
				AppsInfo.strEventName = "custom_money_change";
				AppsInfo.strEventValuesKey = "vip_level";
				AppsInfo.strEventValuesValue = (_msg.level - _iOldLv).ToString();
				if (!UnityEngine.Application.isEditor) AndroidFunctionLinker.Instance.AppsFlyerEvent(AppsInfo);

				UiMessageBoxLogic.DelegateBtnCallBack closeCallBack = delegate ()
				{
					OpenUiForType(E_UIForType.UI_Pay, 2, _msg.level);
				};

				UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90160410)
						, closeCallBack, "");
			}
		}

		/// <summary>
		/// Does nothing without a world or a known sprite. Entering the change state turns off auto
		/// fight when the sprite is the local player; leaving only clears the state.
		/// </summary>
		private void HandleRoleChangeAvatarToOtherSpriteMsg(BRoleChangeAvatarToOtherSpriteMsg1386 msg)
		{
			if (World == null)
			{
				return;
			}
			CSprite sprite = World.GetSprite(msg.spriteId);
			if (sprite == null)
			{
				return;
			}
			if (msg.isChange)
			{//处理内容
				if (World.Self != null && msg.spriteId == World.Self.SpriteId)
				{
					if (LogicAutoFight != null)
					{
						LogicAutoFight.FightAutoing = false;
					}
				}
				sprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_ChangeAvata);
			}
			else
			{//处理内容
				sprite.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_ChangeAvata);
			}
		}

		/// <summary>
		/// A null info removes the dragon group data. Otherwise the object is created once, reused
		/// and filled by SetUp. Listeners are notified in both cases.
		/// </summary>
		private void HandleSMyDragonGroupMajorInfoMsg1406(SMyDragonGroupMajorInfoMsg1406 msg)//查询我的龙族信息消息返回
		{
			if (msg.info != null)
			{
				if (RoleInfo.DragonGroupMajorInfo == null)
				{
					RoleInfo.DragonGroupMajorInfo = new MyDragonGroupMajorInfo(this);
				}
				RoleInfo.DragonGroupMajorInfo.SetUp(msg.info);
			}
			else
			{
				RoleInfo.DragonGroupMajorInfo = null;
			}
			if (EventRefreshMyDragonGroupMajorInfo != null)
			{
				EventRefreshMyDragonGroupMajorInfo();
			}
		}

		/// <summary>
		/// Exp updates are dropped until the major info has been received.
		/// </summary>
		private void HandleSUpdateDragonGroupExpMsg1540(SUpdateDragonGroupExpMsg1540 msg)//更新龙族成长果经验消息
		{
			if (RoleInfo.DragonGroupMajorInfo != null)
			{
				RoleInfo.DragonGroupMajorInfo.UpdateDragonTeamExp(msg);
				if (EventRefreshMyDragonGroupMajorInfo != null)
				{
					EventRefreshMyDragonGroupMajorInfo();
				}
			}
		}
	}
}
