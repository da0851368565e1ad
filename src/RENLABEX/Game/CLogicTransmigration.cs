/*
 * Runs the client side of the mirror boss challenge: level list and unlock rules, starting a
 * challenge, auto-fight pathing inside it, and cleanup when it ends or the map changes. Level
 * entries are built once from the TransmigrationLevelData table into ltData, and their states are
 * recomputed from MaxFinishedLevelId and the server's claimable ids. A start request checks the
 * level's unlock state and stamina, goes through the team flow when in a team, stores curLevel and
 * sends the start message. Progress messages enter the in-challenge state and hook map-change and
 * aim-change events; Update then walks the player toward elite or boss organs of curLevel every
 * fChangeTagTime seconds while auto-fight is on. The end message closes the challenge windows,
 * shows the result and unhooks on result close or map change.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CLogicTransmigration : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        private UiTransmigrationMainLogic m_uiTransmigrationMainLogic;
        private UiTransmigrationResultFinishLogic m_uiTransmigrationResultFinishLogic;
        private TransmigrationLevelData curLevel;
        /// <summary>
        /// Internal challenge phase that gates Update and UpdateChangeAim, kept apart from the
        /// public TransmigrationInChallengeState.
        /// </summary>
        private ESamsaraInChallengeState m_eSamsaraInChallengeState;
        /// <summary>
        /// Remaining time from the last progress message, reused when the boss window is opened by
        /// the boss-born message.
        /// </summary>
        private int nResidueTime;
        /// <summary>
        /// While true, Update makes no new path search; it is set when aim changes and cleared by
        /// the aTimer callback.
        /// </summary>
        private bool bFindChangeTargetPoint;
        /// <summary>
        /// One entry per configured level, sorted ascending by id once filled.
        /// </summary>
        public List<CTransmigrationInfo> ltData = new List<CTransmigrationInfo>();
        public System.Action EventRefreshLevelData;
        /// <summary>
        /// Seconds between path searches in Update, and also the delay after losing a target before
        /// searching resumes.
        /// </summary>
        private float fChangeTagTime = 2f;
        /// <summary>
        /// Used only as the owner key for TimeCallBack, so all timers started for it can be stopped
        /// together.
        /// </summary>
        private object aTimer = new object();
        private object exitTimer = new object();
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Public challenge phase: Boss after the boss appears, End after the end message, None
        /// once the result window closes or the map changes.
        /// </summary>
        public ETransmigrationInChallengeState TransmigrationInChallengeState { get; private set; }

        public bool BTransmigrationChallengeStateIsInBoss
        {
            get { return TransmigrationInChallengeState == ETransmigrationInChallengeState.Boss; }
        }
        public UiTransmigrationMainLogic MyUiTransmigrationMainLogic
        {
            get
            {
                if (m_uiTransmigrationMainLogic == null)
                {
                    m_uiTransmigrationMainLogic = new UiTransmigrationMainLogic(MoudlePlay);
                }
                return m_uiTransmigrationMainLogic;
            }
        }
        public UiTransmigrationResultFinishLogic MyUiTransmigrationResultFinishLogic
        {
            get
            {
                if (m_uiTransmigrationResultFinishLogic == null)
                {
                    m_uiTransmigrationResultFinishLogic = new UiTransmigrationResultFinishLogic(MoudlePlay);
                }
                return m_uiTransmigrationResultFinishLogic;
            }
        }
        /// <summary>
        /// Treated as the highest cleared level id; zero means none cleared, and the next allowed
        /// level is then the table's start id.
        /// </summary>
        public int MaxFinishedLevelId { get; private set; }//最大完成的轮回id
        public long RankRefreshServerTime { get; private set; }//刷新排行榜时，服务器时间

        public CLogicTransmigration(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResponseMirrorBossInstanceMsg2035>((ushort)RENLABEX.Net.ProtocolId.Server.SResponseMirrorBossInstanceMsg2035, HandleResponseMirrorInstanceMsg);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SStartMirrorBossInstanceResultMsg2039>((ushort)RENLABEX.Net.ProtocolId.Server.SStartMirrorBossInstanceResultMsg2039, HandleStartChallengeTransmigrationResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SUpdateMirrorBossInstanceProgressMsg2062>((ushort)RENLABEX.Net.ProtocolId.Server.SUpdateMirrorBossInstanceProgressMsg2062, HandleUpdateSamsaraProgress);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SMirrorInstanceBossBornMsg2063>((ushort)RENLABEX.Net.ProtocolId.Server.SMirrorInstanceBossBornMsg2063, HandleSamsaraBossBorn);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SMirrorBossInstanceEndMsg2040>((ushort)RENLABEX.Net.ProtocolId.Server.SMirrorBossInstanceEndMsg2040, HandleTransmigrationEnd);
            base.Create();
        }

        public override void Release()
        {
            MaxFinishedLevelId = 0;
            RankRefreshServerTime = 0;
            EventRefreshLevelData = null;
            // Pending timers are stopped so no delayed callback reaches this object after release.
            TimeCallBack.StopAllSelf(aTimer);
            TimeCallBack.StopAllSelf(exitTimer);
            bFindChangeTargetPoint = false;
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.None;
            ltData.Clear();
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SResponseMirrorBossInstanceMsg2035>((ushort)RENLABEX.Net.ProtocolId.Server.SResponseMirrorBossInstanceMsg2035, HandleResponseMirrorInstanceMsg);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SStartMirrorBossInstanceResultMsg2039>((ushort)RENLABEX.Net.ProtocolId.Server.SStartMirrorBossInstanceResultMsg2039, HandleStartChallengeTransmigrationResult);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SUpdateMirrorBossInstanceProgressMsg2062>((ushort)RENLABEX.Net.ProtocolId.Server.SUpdateMirrorBossInstanceProgressMsg2062, HandleUpdateSamsaraProgress);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SMirrorInstanceBossBornMsg2063>((ushort)RENLABEX.Net.ProtocolId.Server.SMirrorInstanceBossBornMsg2063, HandleSamsaraBossBorn);
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SMirrorBossInstanceEndMsg2040>((ushort)RENLABEX.Net.ProtocolId.Server.SMirrorBossInstanceEndMsg2040, HandleTransmigrationEnd);
            base.Release();
        }

        /// <summary>
        /// Only acts during Rank or Boss phases with auto-fight on. A new aim cancels any pending
        /// timer and suppresses path searching; losing the aim starts a one-shot timer that clears
        /// the suppression after fChangeTagTime, so pathing resumes 2 seconds after the target is
        /// lost.
        /// </summary>
        void UpdateChangeAim(CSprite aAim)
        {
            if (m_eSamsaraInChallengeState != ESamsaraInChallengeState.Rank && m_eSamsaraInChallengeState != ESamsaraInChallengeState.Boss)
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

        void ChangeTargetPoint(System.Object iTarget)
        {
            bFindChangeTargetPoint = false;
        }

        private float fTime;
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
            // Pathing only runs inside a challenge and only while auto-fight is on.
            if (m_eSamsaraInChallengeState == ESamsaraInChallengeState.None || m_eSamsaraInChallengeState == ESamsaraInChallengeState.End)
            {
                return;
            }
            if (MoudlePlay == null || MoudlePlay.LogicAutoFight == null || !MoudlePlay.LogicAutoFight.FightAutoing)
            {
                return;
            }
            // fTime counts down; it is only reset after a search, so a blocked frame retries on
            // every following frame.
            fTime -= fDeltaTime;
            if (fTime > 0)
            {
                return;
            }
            // No search while the player is missing or cannot be controlled, such as during a
            // control effect.
            if (MoudlePlay.World == null
            || MoudlePlay.World.Self == null
            || MoudlePlay.World.Self.MechStatus == null
            || MoudlePlay.World.Self.MechStatus.IsInUnControllableState())
            {
                return;
            }
            if (!bFindChangeTargetPoint)
            {
                FindNextSamsaraPoint();
                fTime = fChangeTagTime;
            }
        }

        /// <summary>
        /// Picks the first organ found from the elite list in table order, and falls back to the
        /// boss list only when no elite organ exists. Returns true when a target exists, whether or
        /// not movement started; false when there is no current level, no world or controller, or
        /// no organ.
        /// </summary>
        public bool FindNextSamsaraPoint()
        {
            if (curLevel == null)
            {
                return false;
            }
            if (MoudlePlay != null && MoudlePlay.World != null && MoudlePlay.World.Self != null && MoudlePlay.World.SelfController != null)
            {
                CSprite organSprite = null;
                for (int i = 0; i < curLevel.arrEliteOrgan.Length; i++)
                {
                    organSprite = MoudlePlay.World.GetOrganSpriteByModelId(curLevel.arrEliteOrgan[i], false);
                    if (organSprite != null)
                    {
                        break;
                    }
                }
                if (organSprite == null && curLevel.arrBossOrgan != null)
                {
                    for (int i = 0; i < curLevel.arrBossOrgan.Length; i++)
                    {
                        organSprite = MoudlePlay.World.GetOrganSpriteByModelId(curLevel.arrBossOrgan[i], false);
                        if (organSprite != null)
                        {
                            break;
                        }
                    }
                }
                if (organSprite != null)
                {
                    // Example: with an auto_fight_distance of 10, a target closer than 5 units is
                    // left to auto-fight and no path is started.
                    if (Vector3.Distance(MoudlePlay.World.Self.Position, organSprite.Position) < GameConfigData.Get().auto_fight_distance / 2f)
                    {
                        return true;
                    }
                    // Auto-fight is turned off during the walk so it does not pick its own target;
                    // OnFindPathEnd turns it back on.
                    MoudlePlay.LogicAutoFight.FightAutoing = false;
                    CCPFindPath FindPathPatam = new CCPFindPath(0, E_FindPathLevel.User, organSprite.Position);
                    // Removing before adding keeps exactly one OnFindPathEnd subscription across
                    // repeated searches.
                    MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                    MoudlePlay.World.Self.Stop();
                    MoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                    MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, FindPathPatam);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns auto-fight back on whether or not the destination was reached, and unhooks itself
        /// so each path runs it once.
        /// </summary>
        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (MoudlePlay.World.SelfController == null)
            {
                return;
            }
            MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
            MoudlePlay.LogicAutoFight.FightAutoing = true;
        }

        /// <summary>
        /// Builds the list only when it is empty, so later calls only keep the existing entries;
        /// state updates are done by the caller.
        /// </summary>
        private void PraseData()
        {
            if (ltData.Count <= 0)
            {
                using (var d = AData<TransmigrationLevelData>.Dict.GetEnumerator())
                {
                    while (d.MoveNext())
                    {
                        CTransmigrationInfo info = new CTransmigrationInfo();
                        info.nId = d.Current.Key;
                        info.Data = d.Current.Value;
                        info.nState = GetStateType(d.Current.Value);
                        ltData.Add(info);
                    }
                }
                ltData.Sort((x, y) =>
                {
                    // Subtraction gives ascending id order; ids are table keys, so they are
                    // distinct.
                    return x.nId - y.nId;
                });
            }
        }

        public class CTransmigrationInfo
        {
            public int nId;
            public TransmigrationLevelData Data;
            public ESamsaraLevelState nState;
        }

        #region 动态副本
        /// <summary>
        /// Hooks a one-shot handler so the transmigration UI opens on the next map change; removing
        /// first prevents double opening.
        /// </summary>
        public void ExitTransmigrationCombat()
        {
            MoudlePlay.EventChangingMap -= OnSelfEnterScene;
            MoudlePlay.EventChangingMap += OnSelfEnterScene;
        }

        void OnSelfEnterScene()
        {
            MoudlePlay.EventChangingMap -= OnSelfEnterScene;
            MoudlePlay.OpenUiForType(E_UIForType.UI_Transmigration);
        }
        //请求动态副本
        public void SendRequestMirrorInstance()
        {
            message.CRequestMirrorBossInstanceMsg2034 msg = new message.CRequestMirrorBossInstanceMsg2034();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Example: a level that fails IsChallengeTransmigration sends nothing. In a team the start
        /// waits for the team's single-copy confirmation, which then calls the same start path.
        /// </summary>
        public void SendStartChallengeTransmigration(int nTransmigrationId,bool bOnClick=true)
        {
            if (!IsChallengeTransmigration(nTransmigrationId))
            {
                return;
            }
            TransmigrationLevelData data = null;
            LiteExtra.AData<TransmigrationLevelData>.Dict.TryGetValue(nTransmigrationId, out data);
            if (data != null)
            {
                int bindCoinNeeded = data.nNeedFight;
                int bindCoin = MoudlePlay.RoleInfo.GsValue;
                if (m_iMoudlePlay.TeamLogic.HaveTeam)
                {
                    System.Action groupEnterCallback = () =>
                    {
                        StartChallengeTransmigration(nTransmigrationId);
                    };
                    m_iMoudlePlay.TeamLogic.EnterSingleCopy(groupEnterCallback, 90175730);
                }
                else
                {
                    StartChallengeTransmigration(nTransmigrationId);
                }
            }
        }

        /// <summary>
        /// curLevel must be set before the start message because FindNextSamsaraPoint reads its
        /// organ lists once the challenge runs; an unknown id leaves it null and disables pathing.
        /// </summary>
        void StartChallengeTransmigration(int nTransmigrationId)
        {
            LiteExtra.AData<TransmigrationLevelData>.Dict.TryGetValue(nTransmigrationId, out curLevel);
            message.CStartMirrorBossInstanceMsg2038 msg = new message.CStartMirrorBossInstanceMsg2038();
            msg.mirrorId = nTransmigrationId;
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 检查是否满足关卡碾压了等级条件
        /// </summary>
        public bool IsChallenge(int nTransmigrationId)
        {
            // Ids not found in ltData pass this check; only the table check in
            // IsChallengeTransmigration rejects them.
            CTransmigrationInfo info = ltData.Find(p => p.nId == nTransmigrationId);
            if (info != null)
            {
                if (info.nState == ESamsaraLevelState.Lock)
                {
                    MoudlePlay.ShowNotice(90171464, 0);
                    return false;
                }
                // An uncleared level may only be entered if it is the next one. Example: with
                // MaxFinishedLevelId 1005 only id 1006 passes; with 0 only the table start id
                // passes. Cleared levels can always be replayed.
                if (info.nState == ESamsaraLevelState.OpenUnChallenge)
                {
                    int maxFinishedLevelId = MaxFinishedLevelId == 0 ? RENLABEX.Data.TransmigrationLevelData.nTransmigrationLevelStartID : MaxFinishedLevelId + 1;
                    if (maxFinishedLevelId != nTransmigrationId)
                    {
                        MoudlePlay.ShowNotice(90171465, 0);
                        return false;
                    }
                }
                if (info.Data == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查是否可以进入战斗
        /// </summary>
        public bool IsChallengeTransmigration(int nTransmigrationId)
        {
            if (!IsChallenge(nTransmigrationId))
            {
                return false;
            }
            TransmigrationLevelData data = null;
            if (!LiteExtra.AData<TransmigrationLevelData>.Dict.TryGetValue(nTransmigrationId, out data))
            {
                return false;
            }
            if (data == null)
            {
                return false;
            }
            // Not enough stamina always cancels this attempt; the prompt only offers a fast-use
            // item if one is owned, otherwise a stamina purchase, and the player must start again
            // after it.
            if (data.nNeedCost > MoudlePlay.RoleInfo.Physical)
            {//体力不足
                int m_nItemid = 0;
                if (CTools.GetHasFastUseItem(GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid) && m_nItemid != 0)
                {//有限时道具弹框
                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200024, () => { EnShowUseBagItemTili(m_nItemid); });
                }
                else
                {
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161216, EnSureToBuyPhysical);
                }
                return false;
            }
            return true;
        }
        private void EnShowUseBagItemTili(int itemid)
        {
            // The item is looked up by model id and opened in the item detail view so the player
            // can use it from there.
            UiItemCompareDiffBackgroundLogic uiCompare = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
            CNormalItemInfo normalItem = CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
            uiCompare.OpenWithItemInfo(normalItem, true, false, false, normalItem.aModelData.CanSell, true, true);
        }
        private void EnSureToBuyPhysical()
        {
            GotoUI go = RENLABEX.Data.GameConfigData.Get().aUiGoToTili;
            if (go != null)//不走通用的GotoUtil方法是因为充值弹框需要txt描述
            {
                MoudlePlay.OpenUiForType(go.eType, go.nPara1, go.nPara2);
            }
        }

        void HandleResponseMirrorInstanceMsg(message.SResponseMirrorBossInstanceMsg2035 msg)
        {
            // MaxFinishedLevelId is stored before PraseData so entries created on first build
            // already use the new value.
            this.RankRefreshServerTime = msg.nextResetTimer;
            this.MaxFinishedLevelId = msg.maxOpenMirrorId;
            PraseData();
            int nCountList = ltData.Count;
            for (int i = 0; i < nCountList; i++)
            {
                ltData[i].nState = GetStateType(ltData[i].Data);
            }
            // Claimable ids from the server override the computed state and are shown as finished,
            // even above MaxFinishedLevelId.
            if (msg.canRewardMirrorIds != null)
            {
                for (int i = 0; i < msg.canRewardMirrorIds.Count; i++)
                {
                    CTransmigrationInfo info = ltData.Find(p => p.nId == msg.canRewardMirrorIds[i]);
                    if (info != null)
                    {
                        info.nState = ESamsaraLevelState.ChallengeFinsh;
                    }
                }
            }
            if (EventRefreshLevelData != null)
            {
                EventRefreshLevelData();
            }
        }

        /// <summary>
        /// Lock is returned only for missing data. Example with MaxFinishedLevelId 1005: id 1003 is
        /// finished and id 1007 is open but uncleared.
        /// </summary>
        public ESamsaraLevelState GetStateType(TransmigrationLevelData _data)
        {
            if (_data == null)
            {
                return ESamsaraLevelState.Lock;
            }
            if (_data.iId <= MaxFinishedLevelId)
            {
                return ESamsaraLevelState.ChallengeFinsh;
            }
            else
            {
                return ESamsaraLevelState.OpenUnChallenge;
            }
        }

        void HandleStartChallengeTransmigrationResult(message.SStartMirrorBossInstanceResultMsg2039 msg)
        {
            // A successful start closes the level selection window; a failed one leaves it open.
            if (msg != null && msg.result == true)
            {
                if (MyUiTransmigrationMainLogic.IsShowing)
                {
                    MyUiTransmigrationMainLogic.Close();
                }
            }
        }

        void HandleSamsaraBossBorn(message.SMirrorInstanceBossBornMsg2063 msg)
        {
            // Both phase fields move to Boss, so Update keeps pathing and the boss lists become
            // the fallback targets.
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.Boss;
            TransmigrationInChallengeState = ETransmigrationInChallengeState.Boss;
            MoudlePlay.ShowBossWindow(msg.bossName, msg.bossId, nResidueTime);
        }

        /// <summary>
        /// Each progress message restarts the Rank phase, and a message with a nonzero boss id
        /// switches straight to Boss. The event subscriptions are removed before being added so
        /// repeated messages never stack handlers.
        /// </summary>
        public void HandleUpdateSamsaraProgress(message.SUpdateMirrorBossInstanceProgressMsg2062 msg)
        {
            m_eSamsaraInChallengeState = ESamsaraInChallengeState.Rank;
            nResidueTime = msg.lastTime;
            MoudlePlay.EventChangingMap -= ChangingMap;
            MoudlePlay.EventChangingMap += ChangingMap;
            MoudlePlay.InteractionAimLogic.EventChangeAim -= UpdateChangeAim;
            MoudlePlay.InteractionAimLogic.EventChangeAim += UpdateChangeAim;
            MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.ETransmigration);
            MoudlePlay.LogicAutoFight.FightAutoing = true;
            // Setting fTime makes the first path search wait one full interval after the progress
            // update.
            fTime = fChangeTagTime;
            if (!MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.ETransmigration);
                MoudlePlay.LogicAutoFight.FightAutoing = true;
            }
            if (msg != null)
            {
                if (msg.bossId != 0)
                {
                    m_eSamsaraInChallengeState = ESamsaraInChallengeState.Boss;
                    TransmigrationInChallengeState = ETransmigrationInChallengeState.Boss;
                    MoudlePlay.ShowBossWindow(msg.bossName, msg.bossId, nResidueTime);
                }
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.UpdateResidueTime(nResidueTime);
            }
        }

        private void HandleTransmigrationEnd(message.SMirrorBossInstanceEndMsg2040 msg)
        {
            // Windows and auto-fight are shut down first; the map-change hook stays until the
            // result window closes or the map changes.
            ExitTransmiGration();
            TransmigrationInChallengeState = ETransmigrationInChallengeState.End;
            if (msg.result)
            {
                // Only a win advances the max finished id, to the id of the level just cleared when
                // that is higher; a replayed lower level leaves it as it is.
                this.MaxFinishedLevelId = Math.Max(this.MaxFinishedLevelId, msg.mirrorId);
                CTransmigrationInfo info = ltData.Find(p => p.nId == msg.mirrorId);
                if (info != null)
                {
                    info.nState = ESamsaraLevelState.ChallengeFinsh;
                }
            }
            MyUiTransmigrationResultFinishLogic.ShowOpen(new TransmigrationResultModel(msg,msg.mirrorId));
            // Closing the result window unhooks the map-change handler and resets the public phase
            // to None.
            MyUiTransmigrationResultFinishLogic.EventClose = ExitTransmigration;
        }

        /// <summary>
        /// Runs on a map change during a challenge: closes any result window, stops the player,
        /// then performs both exit steps.
        /// </summary>
        private void ChangingMap()
        {
            if (MyUiTransmigrationResultFinishLogic.IsShowing)
            {
                MyUiTransmigrationResultFinishLogic.Close();
            }
            //强制停止 避免老地图上的开打oninit 接受到服务器结算消息  切换地图消息后走到新地图上打架
            if (MoudlePlay.World != null && MoudlePlay.World.Self != null)
            {
                MoudlePlay.World.Self.Stop();
            }
            ExitTransmigration();
            ExitTransmiGration();
        }
        /// <summary>
        /// Turns off auto-fight and closes the boss window and the transmigration instance window
        /// if they are showing.
        /// </summary>
        private void ExitTransmiGration()
        {
            if (MoudlePlay.LogicAutoFight != null)
            {
                MoudlePlay.LogicAutoFight.FightAutoing = false;
            }
            if (MoudlePlay.MyUiSamsaraBossLogic != null && MoudlePlay.MyUiSamsaraBossLogic.IsShowing)
            {
                MoudlePlay.MyUiSamsaraBossLogic.Close();
            }
            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.ETransmigration);
            }
        }

        /// <summary>
        /// Unhooks the map-change handler and resets the public phase; the internal phase is left
        /// as it is.
        /// </summary>
        private void ExitTransmigration()
        {
            MoudlePlay.EventChangingMap -= ChangingMap;
            TransmigrationInChallengeState = ETransmigrationInChallengeState.None;
        }
        #endregion
    }
}
