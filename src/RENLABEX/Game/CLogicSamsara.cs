/*
 * Drives the client side of the Samsara mirror-instance mode: it sends the 955, 957, 959 and 963
 * requests and handles the seven server replies registered in Create. Level data from reply 956
 * lives in a SamsaraLevelControl, while a SamsaraCombatModel exists only from the first 965
 * progress reply until the run ends or the map changes. m_eSamsaraInChallengeState moves from None
 * to Rank, then Boss, then End, and back to None. It gates the request checks and the per-frame
 * auto-pathing in Update. Create must run before any reply can be handled, and Release removes the
 * same handlers.
 */
using System.Collections.Generic;
using message;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Engine;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    public class CLogicSamsara : CLogicBase
    {
        #region 逻辑变量
        //主控制模块
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        //轮回控制逻辑
        private SamsaraLevelControl m_aSamsaraLevelControl;
        /// <summary>
        /// Created on the first progress reply 965 and set back to null when the run ends or the
        /// map changes, so code outside a run must expect null.
        /// </summary>
        private SamsaraCombatModel m_aSamsaraCombatModel;
        /// <summary>
        /// None and End both mean no run is active. Rank and Boss are set by the progress and
        /// boss-born replies, and only those two states let Update and UpdateChangeAim act.
        /// </summary>
        private ESamsaraInChallengeState m_eSamsaraInChallengeState = ESamsaraInChallengeState.None;

        public SamsaraLevelControl SamsaraLevelControlModel { get { return m_aSamsaraLevelControl; } }

        public SamsaraCombatModel SamsaraCombatParamModel { get { return m_aSamsaraCombatModel; } }

        public ESamsaraInChallengeState SamsaraInChallengeState { get { return m_eSamsaraInChallengeState; } }

        public bool BSamsaraChallengeStateIsInBoss { get { return m_eSamsaraInChallengeState == ESamsaraInChallengeState.Boss; } }

        #endregion 逻辑变量

        public CLogicSamsara(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Each of the seven reply ids is bound to its handler here. Release unregisters exactly
        /// the same id, type and handler pairs.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SResponseMirrorInstanceMsg956>(956, HandleResponseMirrorInstanceMsg);
            ATPackage.Instance.RegistResponseCallback<SRewardMirrorInstanceResultMsg958>(958, HandleRewardMirrorInstanceResult);
            ATPackage.Instance.RegistResponseCallback<SRefreshMirrorInstanceResultMsg960>(960, HandleRefreshMirrorInstanceResult);
            ATPackage.Instance.RegistResponseCallback<SStartMirrorInstanceResultMsg964>(964, HandleStartChallengeSamsaraResult);
            ATPackage.Instance.RegistResponseCallback<SUpdateMirrorInstanceProgressMsg965>(965, HandleUpdateSamsaraProgress);
            ATPackage.Instance.RegistResponseCallback<SMirrorInstanceBossBornMsg966>(966, HandleSamsaraBossBorn);
            ATPackage.Instance.RegistResponseCallback<SMirrorInstanceEndMsg967>(967, HandleSamsaraEnd);
            base.Create();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SResponseMirrorInstanceMsg956>(956, HandleResponseMirrorInstanceMsg);
            ATPackage.Instance.UnregistResponseCallBack<SRewardMirrorInstanceResultMsg958>(958, HandleRewardMirrorInstanceResult);
            ATPackage.Instance.UnregistResponseCallBack<SRefreshMirrorInstanceResultMsg960>(960, HandleRefreshMirrorInstanceResult);
            ATPackage.Instance.UnregistResponseCallBack<SStartMirrorInstanceResultMsg964>(964, HandleStartChallengeSamsaraResult);
            ATPackage.Instance.UnregistResponseCallBack<SUpdateMirrorInstanceProgressMsg965>(965, HandleUpdateSamsaraProgress);
            ATPackage.Instance.UnregistResponseCallBack<SMirrorInstanceBossBornMsg966>(966, HandleSamsaraBossBorn);
            ATPackage.Instance.UnregistResponseCallBack<SMirrorInstanceEndMsg967>(967, HandleSamsaraEnd);
            base.Release();
        }

        #region 置顶轮回 开关变量

        /// <summary>
        /// Suffix of the local-settings key. The full key is the role id followed by this text, so
        /// each role keeps its own switch.
        /// </summary>
        const string strSamsaraAutoSkipLevel = "SamsaraAutoSkipLevel";

        //被跳过 
        private bool m_bAutoSamsaraSkipLevel;
        /// <summary>
        /// Marks that the stored value has been read once, so later gets return the cached field
        /// without reading settings again.
        /// </summary>
        private bool bFirstAutoSamsaraSkipLevel = false;
        /// <summary>
        /// Read lazily from local settings, where a stored 1 means on and any other value means
        /// off. The setter writes 1 or 0 only when the value differs from the cached field.
        /// </summary>
        public bool AutoSamsaraSkipLevel
        {
            get
            {
                if (!bFirstAutoSamsaraSkipLevel)
                {
                    m_bAutoSamsaraSkipLevel = LocalSettingHelper.GetInt("" + MoudlePlay.RoleInfo.RoleId + strSamsaraAutoSkipLevel) == 1 ? true : false;
                    bFirstAutoSamsaraSkipLevel = true;
                }
                return m_bAutoSamsaraSkipLevel;
            }
            set
            {
                if (m_bAutoSamsaraSkipLevel == value)
                {
                    return;
                }
                m_bAutoSamsaraSkipLevel = value;
                LocalSettingHelper.SetInt("" + MoudlePlay.RoleInfo.RoleId + strSamsaraAutoSkipLevel, m_bAutoSamsaraSkipLevel ? 1 : 0);
            }
        }
        #endregion 置顶轮回 开关 
        #region 轮回相关UI

        private UiSamsaraInCombatLogic m_uiSamsaraInCombatLogic;
        /// <summary>
        /// Each UI logic in this region is created on first access with MoudlePlay and then reused,
        /// since the field is never cleared.
        /// </summary>
        public UiSamsaraInCombatLogic MyUiSamsaraInCombatLogic
        {
            get
            {
                if (m_uiSamsaraInCombatLogic == null)
                {
                    m_uiSamsaraInCombatLogic = new UiSamsaraInCombatLogic(MoudlePlay);
                }
                return m_uiSamsaraInCombatLogic;
            }
        }

        private UiSamsaraMainLogic m_uiSamsaraMainLogic;
        public UiSamsaraMainLogic MyUiSamsaraMainLogic
        {
            get
            {
                if (m_uiSamsaraMainLogic == null)
                {
                    m_uiSamsaraMainLogic = new UiSamsaraMainLogic(MoudlePlay);
                }
                return m_uiSamsaraMainLogic;
            }
        }

        private UiSamsaraSummonLogic m_uiSamsaraSummonLogic;
        public UiSamsaraSummonLogic MyUiSamsaraSummonLogic
        {
            get
            {
                if (m_uiSamsaraSummonLogic == null)
                {
                    m_uiSamsaraSummonLogic = new UiSamsaraSummonLogic(MoudlePlay);
                }
                return m_uiSamsaraSummonLogic;
            }
        }

        private UiSamsaraResultFinishLogic m_uiSamsaraResultFinishLogic;
        public UiSamsaraResultFinishLogic MyUiSamsaraResultFinishLogic
        {
            get
            {
                if (m_uiSamsaraResultFinishLogic == null)
                {
                    m_uiSamsaraResultFinishLogic = new UiSamsaraResultFinishLogic(MoudlePlay);
                }
                return m_uiSamsaraResultFinishLogic;
            }
        }
        #endregion
        #region 任意门BOSS战

        /*----------目标怪物 消失后 2s 后救济走任意门--------------------*/
        bool bFindChangeTargetPoint = false;
        /// <summary>
        /// Serves both as the delay before the point search resumes after the aim is lost and as
        /// the interval between searches in Update. While the flag on the line above is true,
        /// Update does not search for the next point.
        /// </summary>
        float fChangeTagTime = 2f; //2s
        /// <summary>
        /// Owner key passed to every TimeCallBack call in this class.
        /// </summary>
        object aTimer = new object();
        /// <summary>
        /// Runs on each aim change, but only while auto-fighting in Rank or Boss state. A new aim
        /// cancels the pending timer and holds the search off. Losing the aim keeps the hold but
        /// restarts a 2 s one-shot timer whose ChangeTargetPoint clears it, so Update resumes
        /// searching 2 s after the last target disappears. Example: the aim is lost at 10 s and a
        /// new aim appears at 11 s; the timer is cancelled, so no search happens while that target
        /// is fought.
        /// </summary>
        void UpdateChangeAim(CSprite aAim)
        {
            if (m_eSamsaraInChallengeState != ESamsaraInChallengeState.Rank &&
                m_eSamsaraInChallengeState != ESamsaraInChallengeState.Boss)
            {
                return;
            }
            if (MoudlePlay.LogicAutoFight != null && MoudlePlay.LogicAutoFight.FightAutoing)
            {
                if (aAim != null)
                {
                    TimeCallBack.StopAllSelf(aTimer);
                    bFindChangeTargetPoint = true;
                }
                else
                {
                    TimeCallBack.StopAllSelf(aTimer);
                    TimeCallBack.BeginForNormalCallBack(aTimer, fChangeTagTime, ChangeTargetPoint, TimeCallBack.E_Style.E_Style_Once);
                    bFindChangeTargetPoint = true;
                }
            }
        }

        /// <summary>
        /// Timer callback. The argument is ignored and only the search hold is cleared.
        /// </summary>
        private void ChangeTargetPoint(object iTarget)
        {
            bFindChangeTargetPoint = false;
        }
        /// <summary>
        /// Arms a one-time handler for the next map change. Removing it before adding keeps a
        /// second call from subscribing it twice.
        /// </summary>
        public void ExitSamsaraCombat()
        {
            MoudlePlay.EventChangingMap -= OnSelfEnterScene;
            MoudlePlay.EventChangingMap += OnSelfEnterScene;

        }
        /// <summary>
        /// Unsubscribes itself first, so the Samsara UI reopens only on the first map change after
        /// ExitSamsaraCombat.
        /// </summary>
        private void OnSelfEnterScene()
        {
            MoudlePlay.EventChangingMap -= OnSelfEnterScene;
            MoudlePlay.OpenUiForType(E_UIForType.UI_Samsara, 0);
        }
        #endregion 任意门BOSS战
        //秒级时间间隔 控制判断
        float fTime;
        /// <summary>
        /// Throttled auto-pathing. While a run is active and auto-fight is on, fTime counts down by
        /// frame time. Once it reaches zero and the player can be controlled, FindNextSamsaraPoint
        /// runs and fTime resets to 2 s. Example: at 0.5 s per frame from 2 s, the fourth frame
        /// brings fTime to exactly 0 and triggers a search. Whenever the search is skipped, fTime
        /// is not reset and stays at or below zero, so the check repeats every frame until it can
        /// run.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (m_eSamsaraInChallengeState == ESamsaraInChallengeState.None || m_eSamsaraInChallengeState == ESamsaraInChallengeState.End)
            {
                return;
            }

            if (MoudlePlay == null ||
                MoudlePlay.LogicAutoFight == null ||
                !MoudlePlay.LogicAutoFight.FightAutoing)
            {
                return;
            }
            fTime -= fDeltaTime;

            if (fTime > 0f)
            {
                return;
            }
            if (MoudlePlay.World == null ||
                MoudlePlay.World.Self == null ||
                MoudlePlay.World.Self.MechStatus == null ||
                MoudlePlay.World.Self.MechStatus.IsInUnControllableState())
            {
                return;
            }
            if (!bFindChangeTargetPoint && SamsaraCombatParamModel != null)
            {
                SamsaraCombatParamModel.FindNextSamsaraPoint(MoudlePlay);
                fTime = fChangeTagTime;
            }
        }

        #region 协议
        /*****请求总的数据******/
        bool bSendOpenMainSamsara = false;
        /// <summary>
        /// Sets bSendOpenMainSamsara so that the 956 reply opens the main Samsara window. A 956
        /// reply that arrives without this call only refreshes data.
        /// </summary>
        public void SendRequestMirrorInstance()
        {
            bSendOpenMainSamsara = true;
            CRequestMirrorInstanceMsg955 msg = new CRequestMirrorInstanceMsg955();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /*****领取奖励******/
        public void SendRewardMirrorInstance(ESamsaraRewardType eRewardType, int nSamsaraId = 0)
        {
            // A daily reward is sent only when the loaded level data says it can be received. If
            // no level data has arrived yet, the request goes out unchecked. Only FirstReward
            // carries the level id; other types leave rewardMirrorId unset.
            if (eRewardType == ESamsaraRewardType.DayReward &&
                SamsaraLevelControlModel != null && SamsaraLevelControlModel.eDayRewardState != EDayRewardState.CanReceive)
            {
                return;
            }
            CRewardMirrorInstanceMsg957 msg = new CRewardMirrorInstanceMsg957();
            msg.rewardType = (int)eRewardType;
            if (eRewardType == ESamsaraRewardType.FirstReward)
            {
                msg.rewardMirrorId = nSamsaraId;
            }
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /*****刷新轮回******/
        public void RefreshMirrorInstance()
        {
            // The checks run in this order: level data loaded, no run active, current level not
            // the start level, refresh allowed. When a daily reward is still claimable, a first
            // box warns about it and its confirm opens the normal refresh confirmation, so the
            // request needs two confirms. Otherwise one confirm sends it.
            if (SamsaraLevelControlModel == null)
            {
                BLog.E("SamsaraLevelControlModel is Null !!!!");
                return;
            }
            if (!IsSamsaraInChallenge())
            {
                //当前轮回挑战中
                return;
            }
            if (this.SamsaraLevelControlModel.NowCurrMirrorId == SamsaraLevelData.nSamsaraLevelStartID)
            {
                MoudlePlay.ShowNotice(90100357);
                return;
            }
            if (SamsaraLevelControlModel.BRefreshSamsaraMirror)
            {
                if (SamsaraLevelControlModel.eDayRewardState == EDayRewardState.CanReceive)
                {
                    //提示 领取奖励
                    UiMessageBoxLogic m_uiMessageBoxLogic = new UiMessageBoxLogic();
                    m_uiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90100215), CTools.GetTextByStrID(90100536), () =>
                     {
                         MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90100215), CTools.GetTextByStrID(90100216), SendRefreshMirrorInstance);
                     });
                }
                else
                {
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90100215), CTools.GetTextByStrID(90100216), SendRefreshMirrorInstance);
                }
            }
            else
            {
                MoudlePlay.ShowNotice(90100217);
            }

        }
        public void SendRefreshMirrorInstance()
        {
            CRefreshMirrorInstanceMsg959 msg = new CRefreshMirrorInstanceMsg959();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /*****开始挑战******/
        public void SendStartChallengeSamsara(int nSamsaraId, bool bOnClick = true, params int[] ltHelpRoleID)
        {
            // IsChallengeSamsara shows its own notices on failure. The power requirement comes
            // from the level table and stays 0 if the lookup fails. Example: nNeedFight 5000 with
            // GsValue 4200 opens a box showing both numbers, and the request is sent only on
            // confirm; a GsValue of 5000 sends it at once.
            if (!IsChallengeSamsara(nSamsaraId))
            {
                return;
            }
            int nNeedFight = 0; //需要战力
            SamsaraLevelData aData = null;
            if (AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraId, out aData) && aData != null)
            {
                nNeedFight = aData.nNeedFight;
            }
            int nRoleGs = MoudlePlay.RoleInfo.GsValue;
            if (nRoleGs >= nNeedFight)
            {
                StartChallengeSamsara(nSamsaraId, ltHelpRoleID);
            }
            else
            {
                UiMessageBoxLogic.DelegateBtnCallBack aCall = delegate()
                {
                    StartChallengeSamsara(nSamsaraId, ltHelpRoleID);
                };
                MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90100358), CTools.GetTextByStrID(90100214, nNeedFight, nRoleGs), aCall);
            }
        }

        /// <summary>
        /// Help role ids are copied into the message only when at least one was given.
        /// </summary>
        private void StartChallengeSamsara(int nSamsaraId, params int[] ltHelpRoleID)
        {
            CStartMirrorInstanceMsg963 msg = new CStartMirrorInstanceMsg963();
            msg.mirrorId = nSamsaraId;
            if (ltHelpRoleID.Length != 0)
            {
                msg.helpRoleIds.AddRange(ltHelpRoleID);
            }
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// Returns true only if no run is active, the level control allows this id (a check skipped
        /// while level data is not loaded), the id is in the level table, and the role meets its
        /// level. Every failure except a missing table entry shows a notice.
        /// </summary>
        public bool IsChallenge(int nSamsaraId)
        {
            if (!IsSamsaraInChallenge())
            {
                return false;
            }
            if (SamsaraLevelControlModel != null && !SamsaraLevelControlModel.IsChallenge(nSamsaraId))
            {
                MoudlePlay.ShowNotice(90100331, 0);
                return false;
            }
            SamsaraLevelData aData = null;
            if (!AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraId, out aData) || aData == null)
            {
                return false;
            }
            if (!MoudlePlay.RoleInfo.ComparisonLevel(aData.nNeedLevel))
            {
                MoudlePlay.ShowNotice(90100213, 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds the physical-strength cost check to IsChallenge. When the role lacks enough, a box
        /// offers a fast-use item if one is found, or else a path to buying more. False is returned
        /// in both cases, so the challenge must be started again afterwards.
        /// </summary>
        public bool IsChallengeSamsara(int nSamsaraId)
        {
            if (!IsChallenge(nSamsaraId))
            {
                return false;
            }
            SamsaraLevelData aData = null;
            if (!AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraId, out aData) || aData == null)
            {
                return false;
            }
            if (aData.nNeedCost > MoudlePlay.RoleInfo.Physical)
            {
                int m_nItemid = 0;
                if (CTools.GetHasFastUseItem(GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid) &&
                    m_nItemid != 0)
                {
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200024, () => { EnShowUseBagItemTili(m_nItemid); });
                }
                else
                {
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161216,
EnSureToBuyPhysical);
                }
                return false;
            }
            return true;
        }
        void EnShowUseBagItemTili(int itemid)
        {
            UiItemCompareDiffBackgroundLogic aUi = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
            CNormalItemInfo itemInfo = CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
            aUi.OpenWithItemInfo(itemInfo, true, false, false, itemInfo.aModelData.CanSell, true);
        }
        /// <summary>
        /// Opens the configured shortcut UI for physical strength, and does nothing when none is
        /// configured.
        /// </summary>
        void EnSureToBuyPhysical()
        {
            GotoUI gotoUI = GameConfigData.Get().aUiGoToTili;
            if (gotoUI != null)
            {
                MoudlePlay.OpenUiForType(gotoUI.eType, gotoUI.nPara1, gotoUI.nPara2);
            }
        }
        /// <summary>
        /// Returns true when no run is active (state None or End). While a run is in progress it
        /// shows a notice and returns false. Callers treat true as permission to start or refresh.
        /// </summary>
        public bool IsSamsaraInChallenge()
        {
            if (m_eSamsaraInChallengeState != ESamsaraInChallengeState.None &&
                m_eSamsaraInChallengeState != ESamsaraInChallengeState.End)
            {
                MoudlePlay.ShowNotice(90100347, 0);
                return false;
            }
            return true;
        }
        /*****返回轮回数据******/
        private void HandleResponseMirrorInstanceMsg(SResponseMirrorInstanceMsg956 msg)
        {
            // The first reply builds the level control, and later replies update it in place. If
            // the main window is showing, it refreshes with the pending-open flag; otherwise a
            // pending request from SendRequestMirrorInstance opens it. The flag is cleared in both
            // branches, so one request opens the window at most once.
            if (SamsaraLevelControlModel != null)
            {
                SamsaraLevelControlModel.SetUp(msg);
            }
            else
            {
                m_aSamsaraLevelControl = new SamsaraLevelControl(msg);
            }
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Samsara, m_aSamsaraLevelControl.BRedPoint(), true);

            if (MyUiSamsaraMainLogic.IsShowing)
            {
                MyUiSamsaraMainLogic.UpdateSamsaraParam(bSendOpenMainSamsara);
                bSendOpenMainSamsara = false;
            }
            if (bSendOpenMainSamsara)
            {
                bSendOpenMainSamsara = false;
                MyUiSamsaraMainLogic.Open();
            }
        }
        /*****返回 领取******/
        private void HandleRewardMirrorInstanceResult(SRewardMirrorInstanceResultMsg958 msg)
        {
            // The red point is recomputed only after a successful claim. m_aSamsaraLevelControl is
            // read directly there, so level data must already be loaded.
            if (SamsaraLevelControlModel != null)
            {
                SamsaraLevelControlModel.UpdateRewardMirrorInstanceResult(msg);
            }
            if (msg.result)
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Samsara, m_aSamsaraLevelControl.BRedPoint(), true);
            }
        }
        /*****返回刷新******/
        private void HandleRefreshMirrorInstanceResult(SRefreshMirrorInstanceResultMsg960 msg)
        {
            // Only a successful refresh changes the local level data, which must already be
            // loaded.
            if (msg.result)
            {
                SamsaraLevelControlModel.RefreshSamsaraMirror();
            }

        }
        /*****返回开始挑战******/
        private void HandleStartChallengeSamsaraResult(SStartMirrorInstanceResultMsg964 msg)
        {
            // Any non-null reply closes the main window; its fields are not read.
            if (msg != null && MyUiSamsaraMainLogic.IsShowing)
            {
                MyUiSamsaraMainLogic.Close();
            }
        }
        /*****返回挑战数据******/
        private void HandleUpdateSamsaraProgress(SUpdateMirrorInstanceProgressMsg965 msg)
        {
            // Each progress reply first sets the state to Rank and switches it to Boss only if the
            // updated model reports a boss. After this handler the state is therefore always Rank
            // or Boss, following the latest reply.
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.Rank;
            if (m_aSamsaraCombatModel == null)
            {
                // First reply of a run: create the model, subscribe the map-change and aim-change
                // handlers (removing first to avoid doubles), show the instance window and turn on
                // auto-fight.
                m_aSamsaraCombatModel = new SamsaraCombatModel(msg);
                MoudlePlay.EventChangingMap -= ChangingMap;
                MoudlePlay.EventChangingMap += ChangingMap;
                MoudlePlay.InteractionAimLogic.EventChangeAim -= UpdateChangeAim;
                MoudlePlay.InteractionAimLogic.EventChangeAim += UpdateChangeAim;
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.ESamsara);
                MoudlePlay.LogicAutoFight.FightAutoing = true;

                #region 开始任意门寻路，通过秒级控制
                // The first point search happens one interval after the run starts.
                fTime = fChangeTagTime;
                #endregion
            }
            else
            {
                m_aSamsaraCombatModel.SetUp(msg);
            }
            // Reopens the instance window and restores auto-fight if they were closed between
            // replies.
            if (!MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing) //实例主界面
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.ESamsara);
                MoudlePlay.LogicAutoFight.FightAutoing = true;
            }
            // The boss phase closes the normal in-combat panel and shows the boss window; other
            // phases keep the panel open. Both branches update the remaining time from
            // msg.lastTime.
            if (m_aSamsaraCombatModel.IsBoss())
            {
                if (MyUiSamsaraInCombatLogic.IsShowing)
                {
                    MyUiSamsaraInCombatLogic.Close();
                }
                m_eSamsaraInChallengeState = ESamsaraInChallengeState.Boss;
                MoudlePlay.ShowBossWindow(m_aSamsaraCombatModel.strBossName, m_aSamsaraCombatModel.nBossId, m_aSamsaraCombatModel.nResidueTime);
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime(msg.lastTime);
            }
            else
            {
                if (!MyUiSamsaraInCombatLogic.IsShowing)
                {
                    MyUiSamsaraInCombatLogic.Open();
                }
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime(msg.lastTime);
            }
        }
        /*****返回BOSS出生******/
        private void HandleSamsaraBossBorn(SMirrorInstanceBossBornMsg966 msg)
        {
            // Relies on the combat model created by an earlier progress reply. It switches from
            // the normal panel to the boss window and sets the state to Boss.
            if (MyUiSamsaraInCombatLogic.IsShowing)
            {
                MyUiSamsaraInCombatLogic.Close();
            }
            m_aSamsaraCombatModel.SetUpBoss(msg);
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.Boss;
            MoudlePlay.ShowBossWindow(m_aSamsaraCombatModel.strBossName, m_aSamsaraCombatModel.nBossId, m_aSamsaraCombatModel.nResidueTime);
        }
        /*****返回轮回结束******/
        private void HandleSamsaraEnd(SMirrorInstanceEndMsg967 msg)
        {
            // ExitSamsara tears down the combat UI and auto-fight but leaves the event
            // subscriptions in place. Those are removed by ExitSamSara, which is wired to the
            // result window's EventClose below or run from ChangingMap.
            ExitSamsara();
            // End keeps Update idle and lets IsSamsaraInChallenge pass while the result window is
            // up.
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.End;
            if (m_aSamsaraCombatModel != null)
            {
                // The result model is built before Release because it needs the combat model's
                // level id.
                MyUiSamsaraResultFinishLogic.ShowOpen(new SamsaraResultModel(msg, m_aSamsaraCombatModel.nSamsaraId));
                //资源清理
                m_aSamsaraCombatModel.Release();
            }

            if (SamsaraLevelControlModel != null) { SamsaraLevelControlModel.RefreshLevelData(msg); }

            // Closing the result window is wired to ExitSamSara, which unsubscribes the run
            // handlers and sets the state back to None. The wiring is done even when no combat
            // model existed.
            MyUiSamsaraResultFinishLogic.EventClose = ExitSamSara;
            m_aSamsaraCombatModel = null;
        }
        /******切换地图******/
        void ChangingMap()
        {
            // Leaving the map during or after a run closes the result window, stops the player,
            // unsubscribes and resets the state, tears down the combat UI, and then releases the
            // model.
            if (MyUiSamsaraResultFinishLogic.IsShowing)
            {
                MyUiSamsaraResultFinishLogic.Close();
            }
            if (MoudlePlay.World != null && MoudlePlay.World.Self != null)//停下
            {
                MoudlePlay.World.Self.Stop();
            }
            ExitSamSara();
            ExitSamsara();
            if (m_aSamsaraCombatModel != null)
            {
                m_aSamsaraCombatModel.Release();
            }
            m_aSamsaraCombatModel = null;
        }
        /******退出副本******/
        private void ExitSamsara()
        {
            #region 战斗界面表现
            // Handles only the UI and auto-fight teardown; the state and event subscriptions are
            // handled by ExitSamSara.
            if (MoudlePlay.LogicAutoFight != null)
            {
                MoudlePlay.LogicAutoFight.FightAutoing = false;
            }

            //退出BOSS战 储备界面
            if (MoudlePlay.MyUiSamsaraBossLogic != null &&
                MoudlePlay.MyUiSamsaraBossLogic.IsShowing)
            {
                MoudlePlay.MyUiSamsaraBossLogic.Close();
            }
            if (MyUiSamsaraInCombatLogic.IsShowing)
            {
                MyUiSamsaraInCombatLogic.Close();
            }


            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing) //实例主界面
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.ESamsara);
            }
            #endregion
        }

        /// <summary>
        /// Removes both run subscriptions, sets the state to None and clears the search hold.
        /// Running it twice changes nothing further, since removing a handler that is not
        /// subscribed leaves the event unchanged.
        /// </summary>
        private void ExitSamSara()
        {
            MoudlePlay.EventChangingMap -= ChangingMap;
            MoudlePlay.InteractionAimLogic.EventChangeAim -= UpdateChangeAim;
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.None;
            bFindChangeTargetPoint = false;
        }
        #endregion 协议



    }
}
