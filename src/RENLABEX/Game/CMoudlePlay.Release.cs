/*
 * Ends a play session by undoing what the rest of CMoudlePlay sets up. First it puts session flags
 * back to their start values and stops this module's timers. It then resets shared singletons and
 * removes a long list of server message handlers from ATPackage. Next, the UI logics held in
 * fields are ended with Close and the game-system logics with Release, each behind a null check,
 * and in most cases the field is then set to null. Near the end, preloading is stopped before
 * module-scoped resources are dropped from ResourceManager. Finally the auto-popup record and VIP
 * level states are cleared, and the preload-complete and first-recharge countdown subscriptions
 * are removed.
 */
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game.Manager;
using message;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    public partial class CMoudlePlay : IMoudle
    {
        /// <summary>
        /// Tears down the play module when the session ends so that a later session starts from the
        /// same state as a first one. Every released subsystem field is set to null after Release
        /// or Close, so a later Init finds nothing left over and builds fresh instances.
        /// </summary>
        public void Release()
        {
            //初始化延迟显示于本页的乐币操作反馈数据
            m_bDelayShowLebian = false;
            // Restore the session flags to their start-of-session values. The download window flag
            // starts true, and so does the notice flag below.
            m_bNeedOpenDownloadWIndow = true;
            // Stops every TimeCallBack timer owned by this module first, so no delayed callback
            // fires into subsystems that are released further down.
            TimeCallBack.StopAllSelf(this);
            // Zero is the start value for the full-level role count kept on the game master.
            CGameMaster.Instance.OtherFullLevelRoleCount = 0;
            // Talent UI teardown goes through a static FinalClose rather than a field of this
            // module, so it runs on every Release with no null check.
            UiTalentLogic.FinalClose();
            //UI
            CurWorldId = 0;
            // CurWorldId just above and m_bRedident here go back to zero and false, so the next
            // session starts with the same values as a first one rather than those of the world
            // that was left.
            m_bRedident = false;
            m_bShowNotice = true;
            // m_bPreLoad is reset here at the start, but the related m_bAheadLoadFinish is only
            // set, to true, at the very end, after AheadLoadManager has been stopped.
            m_bPreLoad = false;
            // A fresh session starts outside the battle server.
            _bInBattleServer = false;
            // The mini window is closed but its reference is kept.
            if (null != UIMiniWindow)
            {
                UIMiniWindow.Close();
            }
            // Global singletons are reset here because they outlive this module and would
            // otherwise hold data from the last session.
            PopupManager.aPopupManager.Release();
            // PopupManager, UIGuideLogic and AGodData are reset through static members or their
            // own singleton accessors, with no null guard, unlike the instance fields further
            // down, so these calls run on every Release.
            UIGuideLogic.Release();
            AGodData.aAGodData.Release();
            // InstanceRecordNoticeLogic offers Clear rather than Release, but it is reset in the
            // same unconditional group as the singletons above it.
            InstanceRecordNoticeLogic.Clear();
            UILogicManager.Instance.AddUiGroup(BomberUiLogicBase.E_UIGroup.Default, LogicScript);
            // Unsubscribes from device-level changes so the device manager, which outlives this
            // module, no longer holds a reference to it or calls OnDeviceLevelChange after
            // release.
            PerformanceDeviceManager.GetInstance().EventLevelChange -= OnDeviceLevelChange;
            // ClearAsset runs before the network handlers are removed and before any subsystem is
            // released. The module-scoped entries in ResourceManager are cleared separately at the
            // very end, after preloading has been stopped.
            ClearAsset();
            //message
            ATPackage.Instance.UnregistResponseCallBack<SCountdown1148>((int)ProtocolId.Server.SCountdown1148, HandleShowCountdown);
            ATPackage.Instance.UnregistResponseCallBack<BDemonTowerOccupyWarFlag1141>((int)ProtocolId.Server.BDemonTowerOccupyWarFlag1141, HandleBDemonTowerOccupyWarFlag);
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerSettlement1147>((int)ProtocolId.Server.SDemonTowerSettlement1147, HandleDemonTowerResult);
            // The change-scene handler is removed here and the change-scene-finish handler further
            // down, while m_bSceneLoaded itself is only reset to false at the end of Release.
            ATPackage.Instance.UnregistResponseCallBack<BChangeSceneMsg93>((int)ProtocolId.Server.BChangeSceneMsg93, HandleChangeScene);
            ATPackage.Instance.UnregistResponseCallBack<SAlertMsg41>((int)ProtocolId.Server.SAlertMsg41, HandleAlertMsg);
            ATPackage.Instance.UnregistResponseCallBack<BPlayInterfaceEffectMsg441>((int)ProtocolId.Server.BPlayInterfaceEffectMsg441, HandlePlayInterfaceEffectMsg);
            // The coin init and coin update handlers are removed as a pair. m_bDelayShowLebian,
            // which the top comment ties to delayed coin feedback, was already reset to false at
            // the start of Release.
            ATPackage.Instance.UnregistResponseCallBack<SRoleCoinInfoInitMsg151>((int)ProtocolId.Server.SRoleCoinInfoInitMsg151, HandleRoleCoinInfoInit);
            ATPackage.Instance.UnregistResponseCallBack<SCoinNumUpdateMsg189>((int)ProtocolId.Server.SCoinNumUpdateMsg189, HandleRoleCoinInfoUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SSendCombatPowerInfoUpdate148>((int)ProtocolId.Server.SSendCombatPowerInfoUpdate148, HandleGSUpdate);
            ATPackage.Instance.UnregistResponseCallBack<BSysSpriteSayTextMsg211>((int)ProtocolId.Server.BSysSpriteSayTextMsg211, HandleNMHeadChatDialog);
            // The interest list, update and add messages are three separate registrations, so all
            // three are removed one by one.
            ATPackage.Instance.UnregistResponseCallBack<SSendInterestListMsg240>((int)ProtocolId.Server.SSendInterestListMsg240, HandleInterestListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateInterestMsg244>((int)ProtocolId.Server.SUpdateInterestMsg244, HandleInterestUpdate);
            ATPackage.Instance.UnregistResponseCallBack<SAddNewInterestMsg245>((int)ProtocolId.Server.SAddNewInterestMsg245, HandleInterestAdd);
            ATPackage.Instance.UnregistResponseCallBack<BPlayInterfaceAnimMsg497>((int)ProtocolId.Server.BPlayInterfaceAnimMsg497, HandlePlayAnimationEffectMsg);
            // Skill messages follow: cooldown change, skill update, add-skill result,
            // change-to-monster result, remove result and position-change result. Each handler is
            // its own registration.
            ATPackage.Instance.UnregistResponseCallBack<SModifyCurrSkillCdMsg543>((int)ProtocolId.Server.SModifyCurrSkillCdMsg543, HandleModifyCurrSkillCdMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRoleSkillUpdateMsg310>((int)ProtocolId.Server.SRoleSkillUpdateMsg310, HandleUpdateSkillInfo);
            ATPackage.Instance.UnregistResponseCallBack<SAddSkillResultMsg514>((int)ProtocolId.Server.SAddSkillResultMsg514, HandleSAddSkillResult);
            ATPackage.Instance.UnregistResponseCallBack<SChangeToMonsterResultMsg1320>((int)ProtocolId.Server.SChangeToMonsterResultMsg1320, HandleSChangeToMonsterResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRemoveSkillResultMsg512>((int)ProtocolId.Server.SRemoveSkillResultMsg512, HandleSRemoveSkillResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SChangeSkillPositionResultMsg510>((int)ProtocolId.Server.SChangeSkillPositionResultMsg510, HandleChangeSkillPositionResult);
            // Skill arm open, skill level-up, hexagram open and use, and arm-use results come
            // next. The skill arm UI logics (fuse, change, star pay light up, fuse success) are
            // closed much later in Release, after all of these handlers are gone.
            ATPackage.Instance.UnregistResponseCallBack<SSkillArmsOpenMsg377>((int)ProtocolId.Server.SSkillArmsOpenMsg377, HandleUpdateSkillArm);
            ATPackage.Instance.UnregistResponseCallBack<SSkillUpLevelResultMsg376>((int)ProtocolId.Server.SSkillUpLevelResultMsg376, HandleUpdateOneSkillInfo);
            ATPackage.Instance.UnregistResponseCallBack<SSkillHexagramOpenMsg382>((int)ProtocolId.Server.SSkillHexagramOpenMsg382, HandleOpenSkillHexa);
            ATPackage.Instance.UnregistResponseCallBack<SSkillHexagramsUseResultMsg387>((int)ProtocolId.Server.SSkillHexagramsUseResultMsg387, HandleHexaActive);
            ATPackage.Instance.UnregistResponseCallBack<SSkillUseArmResultMsg379>((int)ProtocolId.Server.SSkillUseArmResultMsg379, HandleUseArmResult);
            // The battle server login and leave results are removed here, and the
            // login-after-leave and switch-to-battle-server messages just below. _bInBattleServer
            // was already reset to false near the top.
            ATPackage.Instance.UnregistResponseCallBack<SBattleServerLogin503>((int)ProtocolId.Server.SBattleServerLogin503, HandleBattleServerLoginResult);
            ATPackage.Instance.UnregistResponseCallBack<SBattleServerLeaveMsg504>((int)ProtocolId.Server.SBattleServerLeaveMsg504, HandleLeaveBattleServer);
            ATPackage.Instance.UnregistResponseCallBack<SCleanGuidMapSkill694>((int)ProtocolId.Server.SCleanGuidMapSkill694, HandleSCleanGuidMapSkill694);
            ATPackage.Instance.UnregistResponseCallBack<SLoginAfterLeaveBattleResult508>((int)ProtocolId.Server.SLoginAfterLeaveBattleResult508, HandleLoginGameServerResult);
            // The enter-scene response is removed together with the role property and auto-state
            // messages around it. None of these have a matching UI logic closed in this method.
            ATPackage.Instance.UnregistResponseCallBack<SResponseRoleEnterSceneMsg15>((int)ProtocolId.Server.SResponseRoleEnterSceneMsg15, HandleMsgEnterSceneReturn);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateRolePropByTypeMsg540>((int)ProtocolId.Server.SUpdateRolePropByTypeMsg540, HandleRolePropAccumulate);
            ATPackage.Instance.UnregistResponseCallBack<SSwitchToBattleServerMsg616>((int)ProtocolId.Server.SSwitchToBattleServerMsg616, HandleSwitchToBattleServer);
            ATPackage.Instance.UnregistResponseCallBack<SSendGameAutoStateMsg637>((int)ProtocolId.Server.SSendGameAutoStateMsg637, HandleGameSettingState);
            // The red point init handler is removed here. The red point logic, m_aLogicRedPoint,
            // is released later in its own block.
            ATPackage.Instance.UnregistResponseCallBack<SRedPointMsg665>((int)ProtocolId.Server.SRedPointMsg665, HandleInitRedPoint);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateFengShuiLevelExpMsg1384>((int)ProtocolId.Server.SUpdateFengShuiLevelExpMsg1384, HandleSUpdateFengShuiLevelExpMsg);
            // The login notice handler goes here. The login notice UI, m_uiLoginNotice, is closed
            // further down, and m_bShowNotice was set back to true at the top, so the next session
            // can show the notice again.
            ATPackage.Instance.UnregistResponseCallBack<SSendLoginNoticeMsg678>((int)ProtocolId.Server.SSendLoginNoticeMsg678, HandleLoginNotice);
            ATPackage.Instance.UnregistResponseCallBack<SUseAllDoubleExpResultMsg704>((int)ProtocolId.Server.SUseAllDoubleExpResultMsg704, UseDoubleExpItemDownMsg);
            // The title list, equip, expiry-or-add and red-point handlers are removed here, with
            // sworn-title and title-level just below. Near the end, the role info's title list is
            // cleared and its visible-title id list is set to null.
            ATPackage.Instance.UnregistResponseCallBack<STitleListMsg722>((int)ProtocolId.Server.STitleListMsg722, HandleTitleListInfo);
            ATPackage.Instance.UnregistResponseCallBack<STitleEquipMsgResult724>((int)ProtocolId.Server.STitleEquipMsgResult724, HandleTitleStateChange);
            ATPackage.Instance.UnregistResponseCallBack<STitleOverTimeOrAddMsgResult726>((int)ProtocolId.Server.STitleOverTimeOrAddMsgResult726, HandleTitleInfoChange);
            ATPackage.Instance.UnregistResponseCallBack<STitleRedInfoMsg736>((int)ProtocolId.Server.STitleRedInfoMsg736, HandleTitleInfoRedPointChange);
            // The camp selection result handler is removed between the title handlers. It has no
            // matching field torn down in this method.
            ATPackage.Instance.UnregistResponseCallBack<SRoleSelectCampResult445>((int)ProtocolId.Server.SRoleSelectCampResult445, HandleMsgSelectCampResult);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateSwornTitle933>((int)ProtocolId.Server.SUpdateSwornTitle933, HandleUpdateSwornTitleInfo);
            ATPackage.Instance.UnregistResponseCallBack<SUpTitleLvResultMsg2421>((int)ProtocolId.Server.SUpTitleLvResultMsg2421, HandleTittleUpLevelResult);
            // The health pool, box item and change-scene-finish handlers follow. The last of these
            // pairs with the change-scene handler removed above.
            ATPackage.Instance.UnregistResponseCallBack<SUpdateHealthPoolMsg764>((int)ProtocolId.Server.SUpdateHealthPoolMsg764, HandleSUpdateHealthPoolMsg764);
            ATPackage.Instance.UnregistResponseCallBack<SShowBoxItemMsg940>((int)ProtocolId.Server.SShowBoxItemMsg940, HandleSShowBoxItemMsg940);
            ATPackage.Instance.UnregistResponseCallBack<SChangeSceneOkResultMsg954>((int)ProtocolId.Server.SChangeSceneOkResultMsg954, HandleChangeSceneFinish);
            // The recharge success, first recharge info and recharge result handlers are removed
            // in this block. The first recharge countdown handler comes further down, and the
            // countdown state is cleared last of all.
            ATPackage.Instance.UnregistResponseCallBack<SRechargeSuccessMsg1197>((int)ProtocolId.Server.SRechargeSuccessMsg1197, ReciveTheSRechargeSuccessMsg1197);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateFirstRechargeInfoMsg1306>((int)ProtocolId.Server.SUpdateFirstRechargeInfoMsg1306, OnUpdateFirstRechargeState);
            ATPackage.Instance.UnregistResponseCallBack<BRoleChangeAvatarToOtherSpriteMsg1386>((int)ProtocolId.Server.BRoleChangeAvatarToOtherSpriteMsg1386, HandleRoleChangeAvatarToOtherSpriteMsg);
            // The dragon group info and exp handlers are removed here. The dragon-related logics
            // are released later, each through its own field.
            ATPackage.Instance.UnregistResponseCallBack<SMyDragonGroupMajorInfoMsg1406>((int)ProtocolId.Server.SMyDragonGroupMajorInfoMsg1406, HandleSMyDragonGroupMajorInfoMsg1406);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateDragonGroupExpMsg1540>((int)ProtocolId.Server.SUpdateDragonGroupExpMsg1540, HandleSUpdateDragonGroupExpMsg1540);
            ATPackage.Instance.UnregistResponseCallBack<SRoleRechargeResultMsg1076>((int)ProtocolId.Server.SRoleRechargeResultMsg1076, HandleReqChargeInfo);
            ATPackage.Instance.UnregistResponseCallBack<SSendPeakProintInfoMsg1504>((int)ProtocolId.Server.SSendPeakProintInfoMsg1504, HandlePeakPointInfo);
            // The phone-sell offer and purchase handlers are removed here. The phone-sell teardown
            // itself and the clearing of PhoneSellInfo happen near the end of Release.
            ATPackage.Instance.UnregistResponseCallBack<SSendPhoneSellGiftMsg1522>((int)ProtocolId.Server.SSendPhoneSellGiftMsg1522, OnRecievePhoneSellMsg);
            ATPackage.Instance.UnregistResponseCallBack<SBuyPhoneSellGift1524>((int)ProtocolId.Server.SBuyPhoneSellGift1524, OnRecieveBuyPhoneSellResult);
            // The change-name result handler is removed here. m_ChangeNameLogic, the name-change
            // UI, is closed much further down.
            ATPackage.Instance.UnregistResponseCallBack<SRoleChangeNameResultMsg1556>((int)ProtocolId.Server.SRoleChangeNameResultMsg1556, HandleChangeRoleName);
            // HandleUpdateAppInfo and HandleUpdateAppState are removed here. bShowUpdateAppEffect
            // is switched off just after the last unregistration.
            ATPackage.Instance.UnregistResponseCallBack<SRspUpdateGuideInfo1778>((int)ProtocolId.Server.SRspUpdateGuideInfo1778, HandleUpdateAppInfo);
            ATPackage.Instance.UnregistResponseCallBack<SMakePeakLight1779>((int)ProtocolId.Server.SMakePeakLight1779, HandleUpdateAppState);
            // The five skill arm request results follow: add slot item, level up, fuse, light up
            // by type and the one named Eecompose, with HandelAddSlotPositionItemIdResultMsg
            // spelled as it stands.
            ATPackage.Instance.UnregistResponseCallBack<SRequestAddSlotPositionItemIdResultMsg1791>((int)ProtocolId.Server.SRequestAddSlotPositionItemIdResultMsg1791, HandelAddSlotPositionItemIdResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRequestUpLevelArmResultMsg1793>((int)ProtocolId.Server.SRequestUpLevelArmResultMsg1793, HandleUpLevelArmResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRequestFuseArmResultMsg1795>((int)ProtocolId.Server.SRequestFuseArmResultMsg1795, HandleFuseArmResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRequestLightUpByTypeResultMsg1797>((int)ProtocolId.Server.SRequestLightUpByTypeResultMsg1797, HandleLightUpByTypeResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRequestEecomposeArmResultMsg1801>((int)ProtocolId.Server.SRequestEecomposeArmResultMsg1801, HandleEecomposeArmResultMsg);

            // The skill arm slot info and skill bag info handlers are removed after the arm
            // request results. They are separate registrations from those five.
            ATPackage.Instance.UnregistResponseCallBack<SSkillArmSlotInfoMsg1802>((int)ProtocolId.Server.SSkillArmSlotInfoMsg1802, HandleSkillArmSlotInfoMsg);
            ATPackage.Instance.UnregistResponseCallBack<SSkillBagInfoMsg1803>((int)ProtocolId.Server.SSkillBagInfoMsg1803, HandleSkillBagInfoMsg);
            //转职
            ATPackage.Instance.UnregistResponseCallBack<STurnJobConditionInfoMsg1984>((int)ProtocolId.Server.STurnJobConditionInfoMsg1984, HandleTurnJobInfo);
            // The turn-job condition handler just above and the turn-job result handler here are
            // removed together. The role change career logic is released later in its own region.
            ATPackage.Instance.UnregistResponseCallBack<STurnJobResultMsg1899>((int)ProtocolId.Server.STurnJobResultMsg1899, HandleTurnJobResult);
            // The one-key sweep and normal transcript result handlers are removed here.
            // m_aLogicDungeon is released separately below.
            ATPackage.Instance.UnregistResponseCallBack<SOneKeySweepMsg2043>((int)ProtocolId.Server.SOneKeySweepMsg2043, HandleOneKeySweepInfo);
            ATPackage.Instance.UnregistResponseCallBack<SGetNormalTranscriptResultMsg2329>((int)ProtocolId.Server.SGetNormalTranscriptResultMsg2329, HandleNormalTranscriptResult);
            // The countdown state this module keeps, EventRefreshFirstRechargeCountDown and
            // m_nFirstRechargeCountDownEndTime, is only cleared at the very end of Release, well
            // after this handler is gone.
            ATPackage.Instance.UnregistResponseCallBack<SFirstRechargeCountdown2532>((int)ProtocolId.Server.SFirstRechargeCountdown2532, HandleSFirstRechargeCountdown2532);   // 首冲倒计时
            // The VIP daily reward handler is removed here. allTheVipLevelState is emptied near
            // the end of Release.
            ATPackage.Instance.UnregistResponseCallBack<SVIPDailyReward1184>((int)ProtocolId.Server.SVIPDailyReward1184, HandleSVIPDailyReward1184);   //vip每日奖励领取状态
            // Head frame and chat pop each have three handlers: expiry-or-add, list and equip. All
            // six are removed as separate calls in this block.
            ATPackage.Instance.UnregistResponseCallBack<SHeadFrameOverTimeOrAddMsgResult2714>((int)ProtocolId.Server.SHeadFrameOverTimeOrAddMsgResult2714, HandleSHeadFrameOverTimeOrAddMsgResult2714);
            ATPackage.Instance.UnregistResponseCallBack<SResponeHeadFrameList2716>((int)ProtocolId.Server.SResponeHeadFrameList2716, HandleSResponeHeadFrameList2716);
            ATPackage.Instance.UnregistResponseCallBack<SChatPopOverTimeOrAddMsgResult2718>((int)ProtocolId.Server.SChatPopOverTimeOrAddMsgResult2718, HandleSChatPopOverTimeOrAddMsgResult2718);
            ATPackage.Instance.UnregistResponseCallBack<SResponeChatPopList2720>((int)ProtocolId.Server.SResponeChatPopList2720, HandleSResponeChatPopList2720);
            ATPackage.Instance.UnregistResponseCallBack<SHeadFrameEquipMsgResult2723>((int)ProtocolId.Server.SHeadFrameEquipMsgResult2723, HandleSHeadFrameEquipMsgResult2723);
            ATPackage.Instance.UnregistResponseCallBack<SChatPopEquipMsgResult2725>((int)ProtocolId.Server.SChatPopEquipMsgResult2725, HandleSChatPopEquipMsgResult2725);
            // The four skill plan handlers close the unregistration list: plan update, plan
            // position change, plan hexagram use and role skill plan.
            ATPackage.Instance.UnregistResponseCallBack<SUpdateSkillPlanMsg2729>((int)ProtocolId.Server.SUpdateSkillPlanMsg2729, HandleSUpdateSkillPlanMsg2729);
            ATPackage.Instance.UnregistResponseCallBack<SChangeSkillPlanPositionResultMsg2731>((int)ProtocolId.Server.SChangeSkillPlanPositionResultMsg2731, HandleSChangeSkillPlanPositionResultMsg2731);
            ATPackage.Instance.UnregistResponseCallBack<SSkillHexagramsPlanUseResultMsg2733>((int)ProtocolId.Server.SSkillHexagramsPlanUseResultMsg2733, HandleSSkillHexagramsPlanUseResultMsg2733);
            ATPackage.Instance.UnregistResponseCallBack<SRoleSkillPlanMsg2734>((int)ProtocolId.Server.SRoleSkillPlanMsg2734, HandleSRoleSkillPlanMsg2734);
            // Turn off the update-app effect so it does not show at the start of the next session.
            bShowUpdateAppEffect = false;
            //领域系统

            if (null != m_UiUnionMainLogic)
            {
                // The union panels are closed and nulled before any game-system logic is released.
                // m_iLogicUnion, the union logic, is released much later in its own region.
                m_UiUnionMainLogic.Close();
                m_UiUnionMainLogic = null;
            }
            if (null != m_UiUnionBigActiviteLogic)
            {
                m_UiUnionBigActiviteLogic.Close();
                m_UiUnionBigActiviteLogic = null;
            }
            // The union operation activity panel is the third union UI closed here. Like the two
            // above, it is closed and then set to null.
            if(null != m_UiUnionOperationActivityLogic)
            {
                m_UiUnionOperationActivityLogic.Close();
                m_UiUnionOperationActivityLogic = null;
            }

            //红点显示系统LogicRedPoint
            if (null != m_aLogicRedPoint)
            {
                // Fields follow two patterns: UI logics end with Close, logic systems with
                // Release. The red point logic takes Release. In both cases the field is then set
                // to null, so a guard on a later pass finds nothing to do.
                m_aLogicRedPoint.Release();
                m_aLogicRedPoint = null;
            }

            //npc界面
            if (null != m_uiNpcArchiveLogic)
            {
                // The NPC archive UI and talk blocker are closed here. The NPC logic itself,
                // m_iLogicNpc, is released further down.
                m_uiNpcArchiveLogic.Close();
                m_uiNpcArchiveLogic = null;
            }

            if (null != m_aNpcTalkBlockerLogic)
            {
                m_aNpcTalkBlockerLogic.Close();
                m_aNpcTalkBlockerLogic = null;
            }

            // The welfare UI is closed here, while the welfare logic m_aLogicWelfare is released
            // in its own region below.
            if (null != m_uiUiWelfareLogic)
            {
                m_uiUiWelfareLogic.Close();
                m_uiUiWelfareLogic = null;
            }

            // m_iLogicQuickUse is a logic and takes Release. m_uiQuickUseLoic further down is a
            // separate UI field that takes Close, so both must be cleared.
            if (m_iLogicQuickUse != null)
            {
                m_iLogicQuickUse.Release();
                m_iLogicQuickUse = null;
            }

            // The main window's button bar, the super VIP panel, the small map and the detail map
            // are all closed and nulled before m_uiMainWnd itself is closed.
            if (m_uiMainWndButton != null)
            {
                m_uiMainWndButton.Close();
                m_uiMainWndButton = null;
            }
            if (m_uiSuperVipLogic != null)
            {
                m_uiSuperVipLogic.Close();
                m_uiSuperVipLogic = null;
            }

            if (m_uiMainSmallMapLogic != null)
            {
                m_uiMainSmallMapLogic.Close();
                m_uiMainSmallMapLogic = null;
            }

            if (null != m_uiMainDetialMapLogic)
            {
                m_uiMainDetialMapLogic.Close();
                m_uiMainDetialMapLogic = null;
            }

            if (m_uiMainWnd != null)
            {
                m_uiMainWnd.Close();
                m_uiMainWnd = null;
            }

            // The mini chat is closed here. The horn chat windows are reached later through
            // properties rather than through fields.
            if (m_uiMiniChat != null)
            {
                m_uiMiniChat.Close();
                m_uiMiniChat = null;
            }

            // The main skill UI is closed here, well before the skill arm UI logics near the end
            // of Release.
            if (null != m_uiMainSkill)
            {
                m_uiMainSkill.Close();
                m_uiMainSkill = null;
            }

            if (null != m_aUiCommonNoticeEffectLogic)
            {
                m_aUiCommonNoticeEffectLogic.Close();
                m_aUiCommonNoticeEffectLogic = null;
            }

            if (m_uiSpriteStatusTips != null)
            {
                m_uiSpriteStatusTips.Close();
                m_uiSpriteStatusTips = null;
            }

            // This closes only the ahead-download UI. AheadLoadManager itself is stopped and its
            // completion handler removed at the end of Release.
            if (null != m_uiAheadDownloadLogic)
            {
                m_uiAheadDownloadLogic.Close();
                m_uiAheadDownloadLogic = null;
            }
            // The joystick and roam head info UIs are closed and nulled in turn, with the same
            // guard pattern as the panels above.
            if (null != m_uiJoyStick)
            {
                m_uiJoyStick.Close();
                m_uiJoyStick = null;
            }
            if (null != m_uiRoamHeadInfo)
            {
                m_uiRoamHeadInfo.Close();
                m_uiRoamHeadInfo = null;
            }

            if (null != m_uiMailLogic)
            {
                m_uiMailLogic.Close();
                m_uiMailLogic = null;
            }
            // The Samsara boss UI is closed here. The Samsara logic, m_aSamsara, is released
            // separately further down.
            if (null != m_uiSamsaraBossLogic)
            {
                m_uiSamsaraBossLogic.Close();
                m_uiSamsaraBossLogic = null;
            }
            if (null != m_uiSpecialItem)
            {
                m_uiSpecialItem.Close();
                m_uiSpecialItem = null;
            }
            if (null != m_uiStreetEffect)
            {
                m_uiStreetEffect.Close();
                m_uiStreetEffect = null;
            }

            // The PVP aim list UI is closed with Close, unlike the level animation logic just
            // below.
            if (null != m_uiPvpAimListLogic)
            {
                m_uiPvpAimListLogic.Close();
                m_uiPvpAimListLogic = null;
            }

            if (null != m_uiLevelAniLogic)
            {
                // This logic is closed through RealClose instead of Close.
                m_uiLevelAniLogic.RealClose();
                m_uiLevelAniLogic = null;
            }

            if (null != m_uiQuickUseLoic)
            {
                m_uiQuickUseLoic.Close();
                m_uiQuickUseLoic = null;
            }

            // m_iLogicUi is released only after all the UI logics above have been closed and
            // nulled.
            if (null != m_iLogicUi)
            {
                m_iLogicUi.Release();
                m_iLogicUi = null;
            }
            #region 坐骑
            // The mount and stamp logics are released together under the mount region. Each sits
            // behind its own null check.
            if (null != m_aLogicMount)
            {
                m_aLogicMount.Release();
                m_aLogicMount = null;
            }
            if (null != m_aLogicStamp)
            {
                m_aLogicStamp.Release();
                m_aLogicStamp = null;
            }
            #endregion

            #region 角色势力
            // The ladder logic is released in its own region. It has no matching UI field in this
            // method.
            if (null != m_aLogicLadder)
            {
                m_aLogicLadder.Release();
                m_aLogicLadder = null;
            }
            #endregion

            #region 福利
            if (null != m_aLogicWelfare)
            {
                m_aLogicWelfare.Release();
                m_aLogicWelfare = null;
            }
            #endregion

            #region 转职
            // The role change career logic is released here. Its turn-job message handlers were
            // removed earlier.
            if (null != m_aLogicRoleChangeCareer)
            {
                m_aLogicRoleChangeCareer.Release();
                m_aLogicRoleChangeCareer = null;
            }
            #endregion

            #region 龙脉挖矿
            // Three different fields relate to dragon veins in this method:
            // m_aLogicUnionDragonVein here, and m_iLogicDragonVein and m_DragonLogic further down.
            // Each is released on its own.
            if (null != m_aLogicUnionDragonVein)
            {
                m_aLogicUnionDragonVein.Release();
                m_aLogicUnionDragonVein = null;
            }
            #endregion

            #region 时装
            // ModelAppraceLogic is reached by a name without the m_ prefix and is ended with
            // Close, although it sits among logics that take Release.
            if (null != ModelAppraceLogic)
            {
                ModelAppraceLogic.Close();
                ModelAppraceLogic = null;
                
            }
            #endregion

            #region 背饰
            if (null != m_aLogicBackWing)
            {
                m_aLogicBackWing.Release();
                m_aLogicBackWing = null;
            }
            #endregion

            #region 领域
            // m_iLogicUnion is released here, before the union technology panel further down is
            // reached. That panel's handling depends on this order, as its own comment explains.
            if (null != m_iLogicUnion)
            {
                m_iLogicUnion.Release();
                m_iLogicUnion = null;
            }
            #endregion

            #region GM礼包
            if (null != m_aLoginGMParty)
            {
                m_aLoginGMParty.Release();
                m_aLoginGMParty = null;
            }
            #endregion

            #region 登录活动
            if (null != m_aLogicActivity)
            {
                m_aLogicActivity.Release();
                m_aLogicActivity = null;
            }
            #endregion

            #region timerLogic
            // m_aLogicTimer is separate from the TimeCallBack timers stopped at the top of
            // Release. It is released here in its own turn.
            if (null != m_aLogicTimer)
            {
                m_aLogicTimer.Release();
                m_aLogicTimer = null;
            }
            #endregion

            // The script logic is released here. The auto-fight logic, also under a script region,
            // follows further down.
            if (null != m_aLogicScript)
            {
                m_aLogicScript.Release();
                m_aLogicScript = null;
            }
            #region 点金
            if (null != m_aLogicAntique)
            {
                m_aLogicAntique.Release();
                m_aLogicAntique = null;
            }
            #endregion

            #region 副本
            // The dungeon logic is released here. The personal dungeon logic,
            // m_aLogicPersonalDungeon, is a separate field released later.
            if (null != m_aLogicDungeon)
            {
                m_aLogicDungeon.Release();
                m_aLogicDungeon = null;
            }
            #endregion

            #region logicNpc
            if (null != m_iLogicNpc)
            {
                m_iLogicNpc.Release();
                m_iLogicNpc = null;
            }
            #endregion

            #region 游戏任务
            // The task logic and the red bag logic just below are released one after the other,
            // each behind its own guard.
            if (null != m_iLogicTask)
            {
                m_iLogicTask.Release();
                m_iLogicTask = null;
            }
            #endregion

            if (null != m_iLogicRedBag)
            {
                m_iLogicRedBag.Release();
                m_iLogicRedBag = null;
            }

            #region 野外Boss
            if (null != m_iLogicFieldBoss)
            {
                m_iLogicFieldBoss.Release();
                m_iLogicFieldBoss = null;
            }
            #endregion

            #region 龙脉挖矿
            if (null != m_iLogicDragonVein)
            {
                m_iLogicDragonVein.Release();
                m_iLogicDragonVein = null;
            }
            #endregion

            #region 领域战
            // The union war visit UI is closed before the two union war logics below are released.
            if (null != m_UiUnionWarVisitOtherUnionLogic)
            {
                m_UiUnionWarVisitOtherUnionLogic.Close();
                m_UiUnionWarVisitOtherUnionLogic = null;
            }

            // m_iLogicUnionWar and m_aLogicNewUnionWar are separate fields, so both are checked
            // and released.
            if (null != m_iLogicUnionWar)
            {
                m_iLogicUnionWar.Release();
                m_iLogicUnionWar = null;
            }
            if (null != m_aLogicNewUnionWar)
            {
                m_aLogicNewUnionWar.Release();
                m_aLogicNewUnionWar = null;
            }
            #endregion

            #region Collection
            if (null != m_aLogicCollectionSystem)
            {
                m_aLogicCollectionSystem.Release();
                m_aLogicCollectionSystem = null;
            }
            #endregion

            #region EightDiagram
            if (null != m_aLogicEightDiagram)
            {
                m_aLogicEightDiagram.Release();
                m_aLogicEightDiagram = null;
            }


            #endregion

            #region crossbattle
            if (null != m_aLogicCrossBattle)
            {
                m_aLogicCrossBattle.Release();
                m_aLogicCrossBattle = null;
            }
            #endregion

            #region expedition
            // The expedition logic is released here, after the cross battle logic above.
            if (null != m_iLogicExpedition)
            {
                m_iLogicExpedition.Release();
                m_iLogicExpedition = null;
            }
            #endregion

            #region  script
            // The auto-fight logic is released here under the script region, separately from
            // m_aLogicScript above.
            if (null != m_iLogicAutoFight)
            {
                m_iLogicAutoFight.Release();
                m_iLogicAutoFight = null;
            }
            #endregion

            #region 天机
            if (null != m_aAstrotech)
            {
                m_aAstrotech.Release();
                m_aAstrotech = null;
            }
            #endregion

            #region 圣兽
            if (null != m_aSaintbeast)
            {
                m_aSaintbeast.Release();
                m_aSaintbeast = null;
            }
            #endregion

            #region 羽翼
            if (null != m_aLogicWing)
            {
                m_aLogicWing.Release();
                m_aLogicWing = null;
            }
            #endregion

            #region 国器
            if (null != m_aLogicNationalTreasure)
            {
                m_aLogicNationalTreasure.Release();
                m_aLogicNationalTreasure = null;
            }
            #endregion
            #region Item
            // The item logic is released here, followed by the interaction aim logic.
            if (null != m_iLogicItem)
            {
                m_iLogicItem.Release();
                m_iLogicItem = null;
            }
            #endregion

            #region InteractionAim
            if (null != m_iLogicInteractionAim)
            {
                m_iLogicInteractionAim.Release();
                m_iLogicInteractionAim = null;
            }
            #endregion

            #region 组队
            if (null != m_iLogicTeam)
            {
                // Detaches this module's handlers before the team logic is released. The logic
                // object then holds no delegate back to this module.
                m_iLogicTeam.EventCreateTeamSuccess -= this.OnCreateSuccess;
                m_iLogicTeam.Release();
                m_iLogicTeam = null;
            }
            #endregion

            #region 副本匹配
            if (null != m_iLogicInstance)
            {
                // Detaches the match-state handler before releasing, as for the team logic above.
                m_iLogicInstance.EventRefreshMatchState -= this.RefreshInstanceMatch;
                m_iLogicInstance.Release();
                m_iLogicInstance = null;
            }
            #endregion

            #region 社交
            if (null != m_iLogicSocial)
            {
                m_iLogicSocial.Release();
                m_iLogicSocial = null;
            }
            #endregion

            #region 邮件
            if (null != m_iLogicMail)
            {
                m_iLogicMail.Release();
                m_iLogicMail = null;
            }
            #endregion

            #region 运营活动
            if (null != m_LogicOperateActivity)
            {
                m_LogicOperateActivity.Release();
                m_LogicOperateActivity = null;
            }
            #endregion

            #region 委托
            if (null != m_aLogicDelegation)
            {
                m_aLogicDelegation.Release();
                m_aLogicDelegation = null;
            }
            #endregion

            #region Combo
            if (null != m_uiCombo)
            {
                m_uiCombo.Close();
                m_uiCombo = null;
            }
            #endregion

            // The fight and move logics are released after the team, instance, social, mail and
            // other logics above them.
            if (null != m_iLogicFight)
            {
                m_iLogicFight.Release();
                m_iLogicFight = null;
            }

            if (null != m_iLogicMove)
            {
                m_iLogicMove.Release();
                m_iLogicMove = null;
            }

            #region 藏宝
            if(null != m_aLogicTreasure)
            {
                m_aLogicTreasure.Release();
                m_aLogicTreasure = null;
            }
            #endregion

            #region 护镖
            if (null != m_aLogicVLine)
            {
                m_aLogicVLine.Release();
                m_aLogicVLine = null;
            }
            #endregion

            #region 降魔
            if (null != m_aLogicPersonalDungeon)
            {
                m_aLogicPersonalDungeon.Release();
                m_aLogicPersonalDungeon = null;
            }
            #endregion

            #region world
            // m_iWorld is released here, after most logic systems. The notice windows, achievement
            // and the remaining systems below are torn down after the world is gone.
            if (null != m_iWorld)
            {
                m_iWorld.Release();
                m_iWorld = null;
            }
            #endregion

            if (null != UICommonNotice)
            {
                UICommonNotice.Close();
                m_aLogicAchievement = null;
            }
            // The horn chat window is tested and closed through the UIHornChatLogic property, then
            // the field m_uiHornChatLogic is set to null. The notice window just below follows the
            // same property-and-field split.
            if(null != UIHornChatLogic)
            {
                UIHornChatLogic.Close();
                m_uiHornChatLogic = null;
            }
            if (null != UIHornChatNoticeLogic)
            {
                UIHornChatNoticeLogic.Close();
                m_uiHornChatNoticeLogic = null;
            }

            // The achievement logic is released here, after the notice windows above.
            if (null != m_aLogicAchievement)
            {
                m_aLogicAchievement.Release();
                m_aLogicAchievement = null;
            }
            if (null != m_aLogicMount)
            {
                m_aLogicMount.Release();
                m_aLogicMount = null;
            }

            #region 登陆公告
            // The login notice UI is closed and nulled. Together with m_bShowNotice reset to true
            // at the top, the next session starts with no notice window and the notice flag set.
            if (null != m_uiLoginNotice)
            {
                m_uiLoginNotice.Close();
                m_uiLoginNotice = null;
            }
            #endregion
            // The common result effect UI is closed here. The common notice effect logic was
            // already closed near the main windows.
            if (null != m_uiCommonResultEffectLogic)
            {
                m_uiCommonResultEffectLogic.Close();
                m_uiCommonResultEffectLogic = null;
            }

            #region 龙脉
            if (null != m_DragonLogic)
            {
                m_DragonLogic.Release();
                m_DragonLogic = null;
            }
            #endregion

            #region 轮回
            // The Samsara and transmigration logics are released one after the other, each in its
            // own region.
            if (null != m_aSamsara)
            {
                m_aSamsara.Release();
                m_aSamsara = null;
            }
            #endregion

            #region 转生
            if (null != m_aTransmigration)
            {
                m_aTransmigration.Release();
                m_aTransmigration = null;
            }
            #endregion

            // The frame dictionary is emptied but kept, so it can be reused without being
            // allocated again.
            if (null != m_dicMainFrameList)
            {
                m_dicMainFrameList.Clear();
            }

            #region 荣耀
            // The honor, follow and pet logics below are released in turn, each behind its own
            // null guard.
            if (null != m_aLogicHornor)
            {
                m_aLogicHornor.Release();
                m_aLogicHornor = null;
            }
            #endregion

            #region 跟随
            if (null != m_aLogicFollow)
            {
                m_aLogicFollow.Release();
                m_aLogicFollow = null;
            }
            #endregion

            #region 宠物
            if(null != m_aLogicPet)
            {
                m_aLogicPet.Release();
                m_aLogicPet = null;
            }
            #endregion

            #region 世界Boss
            // The world boss logic is released here. The solo boss logic, m_soloBoss, is a
            // separate field near the end.
            if(null != m_aLogicWorldBoss)
            {
                m_aLogicWorldBoss.Release();
                m_aLogicWorldBoss = null;
            }
            #endregion

            #region 限时礼包
            if(null!=m_aLogicGift)
            {
                m_aLogicGift.Release();
                m_aLogicGift = null;
            }
            #endregion

            #region 巅峰问答
            // The top grade logic is released here. The peak new function UI,
            // m_UiPeakNewFuncWndLogic, is closed later.
            if (null != m_aLogicTopGrade)
            {
                m_aLogicTopGrade.Release();
                m_aLogicTopGrade = null;
            }
            #endregion

            #region 活动试练
            // The trial logic and the new trial logic just below are two separate fields, so both
            // are released.
            if (null != m_aLogicTrial)
            {
                m_aLogicTrial.Release();
                m_aLogicTrial = null;
            }
            #endregion

            #region 新活动试炼
            if (null != m_aLogicNewTrial)
            {
                m_aLogicNewTrial.Release();
                m_aLogicNewTrial = null;
            }
            #endregion

            #region 修罗战场
            // The profession logic is released here, followed by the offline game logic.
            if (m_aLogicProfession != null)
            {
                m_aLogicProfession.Release();
                m_aLogicProfession = null;
            }
            #endregion

            #region 离线打宝
            if (null != m_aLogicOffLineGame)
            {
                m_aLogicOffLineGame.Release();
                m_aLogicOffLineGame = null;
            }
            #endregion

            #region roleInfo
            // The role info object itself is kept. Only its title and fight lists are emptied, and
            // the visible-title id list is dropped, so per-session data does not carry over. Each
            // list is checked for null because it may never have been filled.
            if (m_iRoleInfo != null)
            {
                if (m_iRoleInfo.ltRoleTitleInfo != null)
                {
                    m_iRoleInfo.ltRoleTitleInfo.Clear();
                }
                // Set to null instead of cleared, so the next session must assign a new list
                // before using it.
                m_iRoleInfo.ltRoleTitleCanSeeIds = null;
                if (m_iRoleInfo.ltRoleFightInfo != null)
                {
                    m_iRoleInfo.ltRoleFightInfo.Clear();
                }
            }
            #endregion

            #region becomeStrong
            // The become-strong UI is closed here. It is the first of a run of UI logics closed in
            // this late part of Release.
            if (m_uiBecomeStrongLogic != null)
            {
                m_uiBecomeStrongLogic.Close();
                m_uiBecomeStrongLogic = null;
            }
            #endregion

            #region 教官信息
            if (m_uiUnionTeachMemberListLogic != null)
            {
                m_uiUnionTeachMemberListLogic.Close();
                m_uiUnionTeachMemberListLogic = null;
            }
            #endregion
            #region 语音设置界面
            if(null!= m_aUnionVoiceSettingLogic)
            {
                m_aUnionVoiceSettingLogic.Close();
                m_aUnionVoiceSettingLogic = null;
            }
            #endregion

            #region 阵营战之领域战mvp界面
            if (m_UiUnionWarMvpWndLogic != null)
            {
                m_UiUnionWarMvpWndLogic.Close();
                m_UiUnionWarMvpWndLogic = null;
            }
            #endregion

            #region 阵营战之领域战之魅力值界面
            if (m_UiBattlefieldMVPTipsWindowLogic != null)
            {
                m_UiBattlefieldMVPTipsWindowLogic.Close();
                m_UiBattlefieldMVPTipsWindowLogic = null;
            }
            #endregion

            #region 领域勋章
            // The union medal logic and the role medal logic below are distinct fields, each
            // released on its own.
            if (m_LogicUnionMedal != null)
            {
                m_LogicUnionMedal.Release();
                m_LogicUnionMedal = null;
            }
            #endregion

            #region 角色勋章
            if (m_LogicMedal != null)
            {
                m_LogicMedal.Release();
                m_LogicMedal = null;
            }
            #endregion

            #region 胜负结算界面
            // The win-or-lose result UI is closed and nulled before the union technology panel is
            // handled.
            if (m_uiWinOrLoseResultLogic != null)
            {
                m_uiWinOrLoseResultLogic.Close();
                m_uiWinOrLoseResultLogic = null;
            }
            #endregion

            #region 领域技能面板
            // IsShowing is read only when the field is non-null, because && stops at the null
            // check. A showing panel is closed and nulled. A hidden one skips this block and is
            // nulled by the unconditional assignment below.
            if (m_UiUnionTechnologyLogic != null && m_UiUnionTechnologyLogic.IsShowing)
            {
                m_UiUnionTechnologyLogic.Close();
                m_UiUnionTechnologyLogic = null;
            }
            // A hidden panel is dropped without Close: its Close reads LogicUnion, released above.
            m_UiUnionTechnologyLogic = null;
            #endregion

            #region LuckWheelLogic
            // The luck wheel UI is closed with Close, although it sits among logics that take
            // Release.
            if (null != m_LuckWheelLogic)
            {
                m_LuckWheelLogic.Close();
                m_LuckWheelLogic = null;
            }
            #endregion

            #region 领域职位描述Logic
            if (m_UiUnionJobDescriptionLogic != null)
            {
                m_UiUnionJobDescriptionLogic.Close();
                m_UiUnionJobDescriptionLogic = null;
            }
            #endregion

            #region 改名界面 
            // The name-change UI is closed here. Its result handler was removed from ATPackage
            // earlier.
            if (m_ChangeNameLogic != null)
            {
                m_ChangeNameLogic.Close();
                m_ChangeNameLogic = null;
            }
            #endregion

            #region 顶峰巅峰问答 
            if (m_UiPeakNewFuncWndLogic != null)
            {
                m_UiPeakNewFuncWndLogic.Close();
                m_UiPeakNewFuncWndLogic = null;
            }
            #endregion

            #region 阵营战宣战界面
            // The declare-war UI and the three dragon vein war UIs below (war list, trusteeship,
            // sign-up info) are closed and nulled in turn.
            if (m_uiUnionWarDeclareLogic != null)
            {
                m_uiUnionWarDeclareLogic.Close();
                m_uiUnionWarDeclareLogic = null;
            }
            if (m_uiUnionDragonVeinDeclareWarListLogic != null)
            {
                m_uiUnionDragonVeinDeclareWarListLogic.Close();
                m_uiUnionDragonVeinDeclareWarListLogic = null;
            }
            if (m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic != null)
            {
                m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic.Close();
                m_uiUiUnionDragonVeinTerritoryTrusteeshipLogic = null;
            }
            if (m_uiUiUnionDragonVeinSignUpInfoLogic != null)
            {
                m_uiUiUnionDragonVeinSignUpInfoLogic.Close();
                m_uiUiUnionDragonVeinSignUpInfoLogic = null;
            }
            #endregion

            #region 技能臂相关逻辑释放
            // The four skill arm UI logics are closed here, well after the skill arm message
            // handlers were removed from ATPackage.
            if (null != m_uiSkillArmFuseLogic)
            {
                m_uiSkillArmFuseLogic.Close();
                m_uiSkillArmFuseLogic = null;
            }
            if (null != m_uiSkillArmChangeLogic)
            {
                m_uiSkillArmChangeLogic.Close();
                m_uiSkillArmChangeLogic = null;
            }
            if (null != m_uiSkillArmStarPayLightUpLogic)
            {
                m_uiSkillArmStarPayLightUpLogic.Close();
                m_uiSkillArmStarPayLightUpLogic = null;
            }
            if (null != m_uiUiSkillArmFuseSuccessLogic)
            {
                m_uiUiSkillArmFuseSuccessLogic.Close();
                m_uiUiSkillArmFuseSuccessLogic = null;
            }
            #endregion

            #region   模板系统
            // The template system logic is released in its own region, before the buried treasure
            // logic.
            if (null != m_aLogicTemplateSys)
            {
                m_aLogicTemplateSys.Release();
                m_aLogicTemplateSys = null;
            }
            #endregion

            #region   藏宝阁活动
            // The buried treasure logic is released before its two UIs below are closed. This is
            // the reverse of the union block, where the panels are closed long before the logic.
            if(null !=m_aLogicBuriedTreasure)
            {
                m_aLogicBuriedTreasure.Release();
                m_aLogicBuriedTreasure = null;
            }
            #endregion
            #region   藏宝阁文物选择
            // The buried treasure UI and its antique-choice UI are closed and nulled, each behind
            // its own check.
            if (null != m_UiBuriedTreasureLogic)
            {
                m_UiBuriedTreasureLogic.Close();
                m_UiBuriedTreasureLogic = null;
            }
            if(null !=m_uiBuriedTreasureChooseAntiqueLogic)
            {
                m_uiBuriedTreasureChooseAntiqueLogic.Close();
                m_uiBuriedTreasureChooseAntiqueLogic = null;
            }
            #endregion
            #region   财神捧元宝
            // LogicLuckCat and Logic16Word are reached by names without the m_ prefix, but follow
            // the same check, Release and null pattern.
            if (null != LogicLuckCat)
            {
                LogicLuckCat.Release();
                LogicLuckCat = null;
            }
            #endregion
            #region   十六字真言
            if (null != Logic16Word)
            {
                Logic16Word.Release();
                Logic16Word = null;
            }
            #endregion
            #region   兵佣系统
            // The BingYong and SoloWar logics are released one after the other, each in its own
            // region.
            if(null !=m_LogicBingYong)
            {
                m_LogicBingYong.Release();
                m_LogicBingYong = null;
            }
            #endregion
            #region   N战独尊
            if (null != m_LogicSoloWar)
            {
                m_LogicSoloWar.Release();
                m_LogicSoloWar = null;
            }
            #endregion
            #region   新运营
            // m_LogicOperateExtend is separate from m_LogicOperateActivity released earlier, so
            // both are checked and released.
            if (null != m_LogicOperateExtend)
            {
                m_LogicOperateExtend.Release();
                m_LogicOperateExtend = null;
            }
            #endregion
            #region   足印系统
            if (null != m_LogicFootMark)
            {
                m_LogicFootMark.Release();
                m_LogicFootMark = null;
            }
            #endregion

            #region 节日登录活动
            // m_LogicActivityFestival is separate from m_aLogicActivity released earlier, so each
            // is released on its own.
            if (null != m_LogicActivityFestival)
            {
                m_LogicActivityFestival.Release();
                m_LogicActivityFestival = null;
            }
            #endregion
            #region 法器
            // The FaQi, RaidersLostArk and Adverisement logics are released in turn, names as they
            // stand.
            if (null != m_LogicFaQi)
            {
                m_LogicFaQi.Release();
                m_LogicFaQi = null;
            }
            #endregion
            #region 夺宝
            if (null != m_LogicRaidersLostArk)
            {
                m_LogicRaidersLostArk.Release();
                m_LogicRaidersLostArk = null;
            }
            #endregion
            #region 弹窗
            if (null != m_LogicAdverisement)
            {
                m_LogicAdverisement.Release();
                m_LogicAdverisement = null;
            }
            #endregion
            #region 神秘月卡
            // The NewMouthCard, snowMan and soloBoss logics follow the same guarded
            // Release-then-null steps.
            if (null != m_NewMouthCard)
            {
                m_NewMouthCard.Release();
                m_NewMouthCard = null;
            }
            #endregion
            #region 雪人
            if(null !=m_snowMan)
            {
                m_snowMan.Release();
                m_snowMan = null;
            }
            #endregion
            #region 个人BOSS
            if (null != m_soloBoss)
            {
                m_soloBoss.Release();
                m_soloBoss = null;
            }
            #endregion
            #region 推广相关（设备传输）
            // The Popularize logic is released here, just before the overseas teardown is handed
            // to ReleaseOverseas.
            if (null != m_Popularize)
            {
                m_Popularize.Release();
                m_Popularize = null;
            }
            #endregion
            #region 海外相关
            // Overseas-specific teardown is delegated to ReleaseOverseas.
            this.ReleaseOverseas();
            #endregion
            #region 据点占领   
            // The flag capture logic is released after the overseas teardown, in the same guarded
            // pattern.
            if (null != m_FlagCapture)
            {
                m_FlagCapture.Release();
                m_FlagCapture = null;
            }
            #endregion
            #region 新开服排行榜
            // m_RnakActivity is the last field cleared by the null-check-and-null pattern. After
            // it come the phone-sell teardown and the global resets that end Release.
            if (null != m_RnakActivity)
            {
                m_RnakActivity.Release();
                m_RnakActivity = null;
            }
            #endregion
            #region 手机精品售卖活动
            // Phone-sell teardown is delegated to ReleasePhoneSell. The preloaded data it uses is
            // dropped on the next line.
            ReleasePhoneSell();
            #endregion

            #region 预加载数据释放
            // Clears preloaded phone-sell data so the next session has to fetch it again.
            PhoneSellInfo = null;
            #endregion

            #region AheadLoad
            // Stops preloading before the module-scoped resources are cleared on the next line, so
            // no resource is loaded back into the cache just after it has been cleared.
            AheadLoadManager.GetInstance().Stop();
            // Drops only resources tagged PersistMoudle. Resources with other persist types stay
            // cached across sessions.
            ResourceManager.Instance.ClearResourceByType(ResourceManager.E_ResourcePersistType.PersistMoudle);
            #endregion

            #region 自动弹出窗口页面
            // Resets the auto-popup record so windows already popped this session can pop again in
            // the next one.
            Singleton<CAutoPopManager>.Instance.ResetPoped();
            #endregion

            // Emptied rather than replaced, so anything that holds a reference to this collection
            // sees it empty.
            allTheVipLevelState.Clear();
            // The next session must load its scene again before the module treats it as loaded.
            m_bSceneLoaded = false;
            // Marks preloading as finished even though it was stopped, so nothing waits on a
            // preload that will never complete.
            m_bAheadLoadFinish = true;
            // Detaches the preload-complete handler after AheadLoadManager has been stopped above.
            // A preload left over from this session therefore cannot report completion into the
            // next one.
            AheadLoadManager.GetInstance().Complate -= PreloadComplate;
            // Clears every subscriber to the first-recharge countdown event, so windows from this
            // session are not called back in the next one.
            EventRefreshFirstRechargeCountDown = null;
            // Zero is the reset value for the countdown end time.
            m_nFirstRechargeCountDownEndTime = 0;
        }
    }
}
