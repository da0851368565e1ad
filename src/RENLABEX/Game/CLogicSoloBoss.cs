/*
 * Client logic for a per-role boss feature: it sends requests for the boss list, for entering or
 * unsealing a boss and for buying keys, and handles the server replies registered in Create and
 * removed in Release. HandleReqRoleBossInterface2745 fills or updates the cached CSoloBossInfo
 * list and picks the selected boss. It opens the main window only after ReqRoleBossInterface has
 * set the open flag. Health messages from inside the boss map show the instance window, start a
 * single path to the boss position taken from SoloBossData, open the fight window when the boss is
 * targeted and start the exit countdown. ChangingMap undoes that in-map state and unhooks the map
 * and aim handlers that the health handler attaches.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Net;
using message;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.UI;

namespace RENLABEX.Game
{
    /// <summary>
    /// Owns the cached boss list, the remaining count and the current selection; UI windows and
    /// listeners read them through the properties and events below.
    /// </summary>
    public class CLogicSoloBoss : CLogicBase
    {
        /// <summary>
        /// Supplied by the constructor; every send uses its Master.NetGame, and all UI access goes
        /// through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// Compared with SEnterRoleBossMsg2747.result in HandleEnterRoleBossMsg2747; a result
        /// outside 0 to 5 matches no branch there and does nothing.
        /// </summary>
        public const int Ret_EnterRoleBossResultSuccess = 0; //进入BOSS成功
        public const int Ret_UnsealSuccess = 1; //解封成功, boss变成活着
        public const int Ret_UnsealFailed = 2;//解封失败了
        public const int Ret_Sealing = 3; //还在封印中，等待时间
        public const int Ret_NotEnoughCount = 4; //次数不足
		public const int Ret_HasKilled = 5;//被人先干掉了
        /// <summary>
        /// Not a server reply code: HandleReqRoleBossInterface2745 passes it to
        /// EventBuyRoleBossKeyResult after a later list reply refreshes the data, so listeners get
        /// 3 through the same event that carries purchase results.
        /// </summary>
        public const int Ret_ResetRemainCount = 3; //重置可用刷新次数

        /// <summary>
        /// Created on demand by LtCurSoloBossInfo and set back to null by Release; filled from the
        /// first list reply after Create, then only updated in place, matched by bossId.
        /// </summary>
        private List<CSoloBossInfo> m_ltCurSoloBossInfo;
        /// <summary>
        /// Taken from the last list reply or purchase reply, whichever arrived most recently.
        /// </summary>
        private int m_nRemainCount;
        /// <summary>
        /// True from Create until the first non-empty list reply, which adds entries instead of
        /// updating them; Release clears it, so the next Create starts a fresh fill.
        /// </summary>
        private bool m_bInit;

        /// <summary>
        /// Position of the wanted boss in the list, with 0 choosing the first entry; set by
        /// ReqRoleBossInterface and ChangeSelect, and reset to 0 by ChangingMap and Release.
        /// </summary>
        private int m_nCurSelectIndex;
        /// <summary>
        /// FindBoss looks up the boss position with this id; the health handler fills it only while
        /// it is still 0.
        /// </summary>
        private int m_nCurSelectBossId;
        public List<CSoloBossInfo> LtCurSoloBossInfo { get { if (m_ltCurSoloBossInfo == null) m_ltCurSoloBossInfo = new List<CSoloBossInfo>(); return m_ltCurSoloBossInfo; } }
        public int RemainCount { get { return m_nRemainCount; } }
        public int CurSelectBossId { get { return m_nCurSelectBossId; } }
        /// <summary>
        /// Latest health from SRoleBossHpMsg2748; a health of 0 together with a positive end time
        /// starts the exit countdown.
        /// </summary>
        public float BossHp { get; private set; }
        /// <summary>
        /// ChangeAim compares this with the new target's sprite id to decide whether to open the
        /// fight window.
        /// </summary>
        public int BossSpriteId { get; private set; }
        /// <summary>
        /// Set when the health handler shows the instance window; FindBoss runs only while it is
        /// true, and OnFindPathEnd ignores path ends once it is false.
        /// </summary>
        private bool isAutoFight = false;
        /// <summary>
        /// Set by ReqRoleBossInterface so that only a reply after that request opens the main
        /// window; cleared only when the window actually opens.
        /// </summary>
        private bool bOpenSoloBossMain = false;
        /// <summary>
        /// True when the current world template's world_type is 32; while it holds, the list
        /// handler does not open the main window.
        /// </summary>
        public bool IsInSoloBoss { get { return MoudlePlay.World.DatWorldTemplate.world_type == 32; } }

        /// <summary>
        /// End time of the running countdown, with 0 meaning none has started; it keeps
        /// EventExitTimeDown to one call until ChangingMap or Release resets it.
        /// </summary>
        private long exitTime = 0;
        //Ui
        private UiSoloBossMainLogic m_UiSoloBossMainLogic;
        /// <summary>
        /// Creates the window logic with the module on first access, so the getter never returns
        /// null.
        /// </summary>
        public UiSoloBossMainLogic CUiSoloBossMainLogic
        {
            get
            {
                if (m_UiSoloBossMainLogic == null)
                {
                    m_UiSoloBossMainLogic = new UiSoloBossMainLogic(MoudlePlay);
                }
                return m_UiSoloBossMainLogic;
            }

        }
        //Ui
        private UiSoloBossTipsLogic m_UiSoloBossTipsLogic;

        /// <summary>
        /// Built on first access in the same way as the main window logic.
        /// </summary>
        public UiSoloBossTipsLogic CUiSoloBossTipsLogic
        {
            get
            {
                if (m_UiSoloBossTipsLogic == null)
                {
                    m_UiSoloBossTipsLogic = new UiSoloBossTipsLogic(MoudlePlay);
                }
                return m_UiSoloBossTipsLogic;
            }

        }
        //Ui
        private UiSoloBossFightLogic m_UiSoloBossFightLogic;

        /// <summary>
        /// Built on first access in the same way as the main window logic.
        /// </summary>
        public UiSoloBossFightLogic CUiSoloBossFightLogic
        {
            get
            {
                if (m_UiSoloBossFightLogic == null)
                {
                    m_UiSoloBossFightLogic = new UiSoloBossFightLogic(MoudlePlay);
                }
                return m_UiSoloBossFightLogic;
            }

        }

        /// <summary>
        /// Receives either a purchase result from SBuyRoleBossKeyMsg2750 or Ret_ResetRemainCount
        /// after a list refresh.
        /// </summary>
        public delegate void DelegateBuyRoleBossKeyResult(int ret);
        public delegate void DelegateUpdateData();
        public delegate void DelegateChangeSelect(int index);
        /// <summary>
        /// Called with the boss id for every cached entry that matches an unseal success reply.
        /// </summary>
        public delegate void DelegateUnsealSuccess(int bossId);

        public DelegateBuyRoleBossKeyResult EventBuyRoleBossKeyResult;
        public DelegateUpdateData EventUpdateData;
        /// <summary>
        /// ChangeSelect invokes this with the boss id, not a list position.
        /// </summary>
        public DelegateChangeSelect EventChangeSelect;
        public DelegateUnsealSuccess EventUnSealSuccess;

        /// <summary>
        /// Invoked with the latest health at the end of every health message.
        /// </summary>
        public System.Action<float> RefreshBossHp;

        //退场系统 参数为退场时间
        public System.Action<long> EventExitTimeDown;

        /// <summary>
        /// Only stores the module; the network callbacks are registered later, in Create.
        /// </summary>
        public CLogicSoloBoss(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Create()
        {
            // Set before the callbacks are registered, so the first list reply they deliver is
            // treated as the initial fill.
            m_bInit = true;
            ATPackage.Instance.RegistResponseCallback<SReqRoleBossInterface2745>((ushort)ProtocolId.Server.SReqRoleBossInterface2745, HandleReqRoleBossInterface2745);
            ATPackage.Instance.RegistResponseCallback<SEnterRoleBossMsg2747>((ushort)ProtocolId.Server.SEnterRoleBossMsg2747, HandleEnterRoleBossMsg2747);
            ATPackage.Instance.RegistResponseCallback<SRoleBossHpMsg2748>((ushort)ProtocolId.Server.SRoleBossHpMsg2748, HandleRoleBossHpMsg2748);
            ATPackage.Instance.RegistResponseCallback<SBuyRoleBossKeyMsg2750>((ushort)ProtocolId.Server.SBuyRoleBossKeyMsg2750, HandleBuyRoleBossKeyMsg2750);
            base.Create();
        }

        /// <summary>
        /// Removes the same four callbacks and resets the selection, count, countdown, flags and
        /// cached list, so a later Create starts from scratch.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SReqRoleBossInterface2745>((ushort)ProtocolId.Server.SReqRoleBossInterface2745, HandleReqRoleBossInterface2745);
            ATPackage.Instance.UnregistResponseCallBack<SEnterRoleBossMsg2747>((ushort)ProtocolId.Server.SEnterRoleBossMsg2747, HandleEnterRoleBossMsg2747);
            ATPackage.Instance.UnregistResponseCallBack<SRoleBossHpMsg2748>((ushort)ProtocolId.Server.SRoleBossHpMsg2748, HandleRoleBossHpMsg2748);
            ATPackage.Instance.UnregistResponseCallBack<SBuyRoleBossKeyMsg2750>((ushort)ProtocolId.Server.SBuyRoleBossKeyMsg2750, HandleBuyRoleBossKeyMsg2750);

            m_nCurSelectBossId = 0;
            m_nRemainCount = 0;
            m_nCurSelectIndex = 0;
			exitTime = 0;

            m_ltCurSoloBossInfo = null;
            m_bInit = false;
            bOpenSoloBossMain = false;
            isAutoFight = false;
            base.Release();
        }

        /// <summary>
        /// Closes whichever of the three windows is showing; because each getter builds its logic
        /// on demand, this also creates any window logic that did not exist yet.
        /// </summary>
        public override void ReconnectSuccess()
        {
            if(CUiSoloBossMainLogic!=null && CUiSoloBossMainLogic.IsShowing)
                CUiSoloBossMainLogic.Close();

            if (CUiSoloBossTipsLogic != null && CUiSoloBossTipsLogic.IsShowing)
                CUiSoloBossTipsLogic.Close();

            if (CUiSoloBossFightLogic != null && CUiSoloBossFightLogic.IsShowing)
                CUiSoloBossFightLogic.Close();
            base.ReconnectSuccess();
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);
        }

        public void ReqRoleBossInterface(int index=0)
        {
            CReqRoleBossInterface2744 iSend = new CReqRoleBossInterface2744();
            ATPackage.Instance.SendToServer(iSend, MoudlePlay.Master.NetGame, null);
            // The reply handler uses this index to choose the selected boss, and the flag lets
            // that reply open the main window.
            m_nCurSelectIndex = index;
            bOpenSoloBossMain = true;
        }

        //进入或解封boss
        public void EnterRoleBoss(int _bossId, int _type)
        {
            // _type goes to the server unchanged; the reply's result decides which branch of
            // HandleEnterRoleBossMsg2747 runs.
            CEnterRoleBossMsg2746 iSend = new CEnterRoleBossMsg2746();
            iSend.bossId = _bossId;
            iSend.type = _type;
            ATPackage.Instance.SendToServer(iSend, MoudlePlay.Master.NetGame, null);
        }

        //购买钥匙
        public void BuyRoleBossKey()
        {
            // The reply updates the remaining count and forwards its result through
            // EventBuyRoleBossKeyResult.
            CBuyRoleBossKeyMsg2749 iSend = new CBuyRoleBossKeyMsg2749();
            ATPackage.Instance.SendToServer(iSend, MoudlePlay.Master.NetGame, null);
        }

        //剩余次数及各个信息
        public void HandleReqRoleBossInterface2745(SReqRoleBossInterface2745 msg)
        {   
            // The count is stored even when the list is missing or empty; in that case the cache
            // and the selection stay unchanged.
            m_nRemainCount = msg.num;
            if (msg.roleBossInfos != null && msg.roleBossInfos.Count > 0)
            {
                // The first fill after Create adds one entry per server record; later replies only
                // update status, health and refresh time for ids already cached, so ids that first
                // appear later are not added.
                if (m_bInit)
                {
                    for (int i = 0; i < msg.roleBossInfos.Count; i++)
                        LtCurSoloBossInfo.Add(new CSoloBossInfo(msg.roleBossInfos[i]));
                    // Flips the flag to false, so only this first reply takes the adding branch.
                    m_bInit = !m_bInit;
                }   
                else
                {
                    for (int i = 0; i < msg.roleBossInfos.Count; i++)
                    {
                        for (int j = 0; j < LtCurSoloBossInfo.Count; j++)
                        {
                            if (msg.roleBossInfos[i].bossId == LtCurSoloBossInfo[j].bossId)
                            {
                                LtCurSoloBossInfo[j].eSoloBossMonsterStatus = (ESoloBossMonsterStatus)msg.roleBossInfos[i].type;
                                LtCurSoloBossInfo[j].hp = msg.roleBossInfos[i].hp;
                                LtCurSoloBossInfo[j].lastRereshTime = msg.roleBossInfos[i].lastRefreshTime;
                            }
                        }
                    }

                    // Listeners are notified only on the updating branch, not after the first
                    // fill.
                    if (EventUpdateData != null)
                        EventUpdateData();

                    if (EventBuyRoleBossKeyResult != null)
                        EventBuyRoleBossKeyResult.Invoke(Ret_ResetRemainCount);

                }

                // Example with three cached entries: index 0 picks the first entry's id, index 2
                // picks the second, and index 5 is past the count, so it falls back to the first.
                if (m_nCurSelectIndex == 0)
                {
                    m_nCurSelectBossId = LtCurSoloBossInfo[0].bossId;
                }

                else if (LtCurSoloBossInfo.Count > 0)
                {
                    if (m_nCurSelectIndex <= LtCurSoloBossInfo.Count)
                    {
                        m_nCurSelectBossId = LtCurSoloBossInfo[m_nCurSelectIndex - 1].bossId;
                    }

                    else
                    {
                        m_nCurSelectBossId = LtCurSoloBossInfo[0].bossId;
                    }

                }


            }

            // Opens only when the request flag is set, the window is not already showing and the
            // player is outside the boss map; otherwise the flag stays set for a later reply.
            if (!CUiSoloBossMainLogic.IsShowing && !IsInSoloBoss && bOpenSoloBossMain)
            {
                bOpenSoloBossMain = false;
                CUiSoloBossMainLogic.Open();
            }

        }

        //进入Boss
        public void HandleEnterRoleBossMsg2747(SEnterRoleBossMsg2747 msg)
        {
            // On entry the main window closes and the union war exit dialog opens with 0; its
            // callback sends the quit-instance message.
            if (msg.result == Ret_EnterRoleBossResultSuccess)
            {
                    CUiSoloBossMainLogic.Close();
                    MoudlePlay.LogicUnionWar.UnionWarExitLogic.Open(0, () => { 
                        m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();});
            }

            else if (msg.result == Ret_UnsealSuccess)
            {
                    //解封成功
                    if (LtCurSoloBossInfo.Count > 0)
                    {
                        // Marks every cached entry whose id matches the reply as alive, with a
                        // notice and event for each match; if nothing matches, nothing is shown.
                        for (int i = 0; i < LtCurSoloBossInfo.Count; i++)
                        {
                            if (LtCurSoloBossInfo[i].bossId == msg.bossId)
                            {
                                LtCurSoloBossInfo[i].eSoloBossMonsterStatus = ESoloBossMonsterStatus.Alive;
								MoudlePlay.ShowNotice(90201210,(int)UiMainNoticeLogic.ENoticeType.Normal);
                                if (EventUnSealSuccess != null)
                                {
                                    EventUnSealSuccess(msg.bossId);
                                }
                            }
                        }
                    }
            }

            else if (msg.result == Ret_UnsealFailed)
            {
				// This result and the ones below only show a notice by text id; the cached list is
				// not changed.
				MoudlePlay.ShowNotice(90201211, (int)UiMainNoticeLogic.ENoticeType.Normal);
            }

            else if (msg.result == Ret_Sealing)
            {
				MoudlePlay.ShowNotice(90201162, (int)UiMainNoticeLogic.ENoticeType.Normal);
            }

            else if (msg.result == Ret_NotEnoughCount)
            {
				MoudlePlay.ShowNotice(90201174, (int)UiMainNoticeLogic.ENoticeType.Normal);
            }

			else if (msg.result == Ret_HasKilled)
			{
				MoudlePlay.ShowNotice(90201212, (int)UiMainNoticeLogic.ENoticeType.Normal);
			}
        }

        public void HandleRoleBossHpMsg2748(SRoleBossHpMsg2748 msg)
        {
            // Each health message overwrites the health and sprite id; a selection already made
            // from the list takes priority over the message's boss id.
            BossHp = msg.hp;
            BossSpriteId = msg.bossspriteid;
            
            if (CurSelectBossId == 0)
                m_nCurSelectBossId = msg.bossId;

            // Removing before adding keeps a single subscription of each handler, however many
            // health messages arrive.
            MoudlePlay.EventChangingMap -= ChangingMap;
            MoudlePlay.EventChangingMap += ChangingMap;

            MoudlePlay.InteractionAimLogic.EventChangeAim -= ChangeAim;
            MoudlePlay.InteractionAimLogic.EventChangeAim += ChangeAim;

            // When the instance window is hidden, this shows it, calls
            // LadderHideTheInterface(false) and sets both auto-fight flags, so the following
            // FindBoss starts a path.
            if (!MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                m_iMoudlePlay.UIMainWnd.LadderHideTheInterface(false);
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.ShowOpen(EInstanceMainWndType.SoloBoss);
                isAutoFight = true;
                MoudlePlay.LogicAutoFight.FightAutoing = true;
            }

            // FindBoss clears FightAutoing on its first successful run and the path end clears
            // isAutoFight, so later health messages do not restart pathfinding.
            FindBoss();

            //BOSS死亡 退场时间不为0
            if(CTools.GetEquals(BossHp, 0) && msg.endTime > 0 && exitTime == 0)
            {
                // Only the first qualifying message stores the end time, so the countdown event
                // fires once until exitTime is reset.
                exitTime = msg.endTime;
                if (EventExitTimeDown != null)
                    EventExitTimeDown(exitTime);
            }

            if (RefreshBossHp != null)
                RefreshBossHp(BossHp);
        }

        public void HandleBuyRoleBossKeyMsg2750(SBuyRoleBossKeyMsg2750 msg)
        {
            // The count is updated before listeners run, so RemainCount already holds the new
            // value inside the callback.
            m_nRemainCount = msg.num;
            if (EventBuyRoleBossKeyResult != null)
            {
                EventBuyRoleBossKeyResult(msg.result);
            }
        }

        //切换地图时 停止自动战斗并关闭界面
        private void ChangingMap()
        {
            // Stops the player and clears auto-fight, then closes the instance and fight windows;
            // both handlers are unsubscribed, so the next health message sets them up again.
            if (MoudlePlay.World != null && MoudlePlay.World.Self != null)
                MoudlePlay.World.Self.Stop();

            if (MoudlePlay.LogicAutoFight != null)
                MoudlePlay.LogicAutoFight.FightAutoing = false;

            if (MoudlePlay.InstanceLogic.InstanceMainWndLogic.IsShowing)
            {
                MoudlePlay.InstanceLogic.InstanceMainWndLogic.Close(EInstanceMainWndType.SoloBoss);
            }
            m_iMoudlePlay.UIMainWnd.LadderHideTheInterface(true);
            isAutoFight = false;
            // Undoes the SetInBattleServer(true) made in OnFindPathEnd.
            MoudlePlay.SetInBattleServer(false);
            MoudlePlay.InteractionAimLogic.EventChangeAim -= ChangeAim;
            MoudlePlay.EventChangingMap -= ChangingMap;
            // Resetting the index makes the next list reply select the first entry; resetting
            // exitTime allows a new countdown.
            m_nCurSelectIndex = 0;
			exitTime = 0;
            if (CUiSoloBossFightLogic.IsShowing)
                CUiSoloBossFightLogic.Close();
        }

        //寻路到Boss位置
        private void FindBoss()
        {
            // If the selected id has no SoloBossData row, nothing happens and both flags stay set.
            if (isAutoFight != false && MoudlePlay.LogicAutoFight.FightAutoing)
            {
                SoloBossData _data = GetDataById(m_nCurSelectBossId);
                if (_data != null)
                {
                    MoudlePlay.LogicAutoFight.FightAutoing = false;

                    Vector3 _bossPos = _data.vt3BossPos;
                    // The path target is the row's vt3BossPos.
                    CSPFindPath findPath = new CSPFindPath(0, E_FindPathLevel.User, _bossPos);
                    if (MoudlePlay.World != null && MoudlePlay.World.SelfController != null)
                    {
                        // The handler is removed before Stop and added after it, so it is attached
                        // once, before the new path is applied.
                        MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                        MoudlePlay.World.Self.Stop();
                        MoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                        MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, findPath);
                    }
                }
            }
        }


        private void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // Ignores path ends that arrive after ChangingMap has cleared the flag.
            if (!isAutoFight)
                return;

            // Whatever bArrive is, the first accepted path end switches to server battle and turns
            // auto-fight back on.
            MoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
            isAutoFight = false;
            MoudlePlay.SetInBattleServer(true);
            MoudlePlay.LogicAutoFight.FightAutoing = true;    
        }

        private void ChangeAim(CSprite aAim)
        {
            // Opens the fight window only for the boss sprite from the last health message, and
            // only if the window is not already open.
            if (aAim != null && aAim.SpriteId == BossSpriteId && !CUiSoloBossFightLogic.IsShowing)
            {
                CUiSoloBossFightLogic.Open(aAim);
            }
        }

        /// <summary>
        /// Linear search by id over the cache; returns null when the id is absent or the list is
        /// empty.
        /// </summary>
        public CSoloBossInfo GetCSoloBossInfoByBossId(int bossId)
        {
            if (LtCurSoloBossInfo.Count > 0)
            {
                for (int i = 0; i < LtCurSoloBossInfo.Count; i++)
                {
                    if (bossId == LtCurSoloBossInfo[i].bossId)
                    {
                        return LtCurSoloBossInfo[i];
                    }
                }
            }

            return null;
        }

        public SoloBossData GetDataById(int bossId)
        {
            // Scans every SoloBossData value for a matching boss_id and returns the first match,
            // or null.
            foreach (SoloBossData _soloBossData in SoloBossData.Dict.Values)
            {
                if (_soloBossData.boss_id == bossId)
                {
                    return _soloBossData;
                }
            }
            return null;
        }

        /// <summary>
        /// The index stored here is 1-based, matching how HandleReqRoleBossInterface2745 reads
        /// m_nCurSelectIndex.
        /// </summary>
        public void ChangeSelect(int bossId)
        {
            // Passing the current id does nothing and fires no event; an id that is not cached
            // still becomes the selection, but the index keeps its old value.
            if (m_nCurSelectBossId != bossId)
            {
                m_nCurSelectBossId = bossId;
                for (int i = 0; i < LtCurSoloBossInfo.Count; i++)
                {
                    if (LtCurSoloBossInfo[i].bossId == bossId)
                    {
                        m_nCurSelectIndex = i + 1;
                        break;
                    }
                }
                if (EventChangeSelect != null)
                    EventChangeSelect(m_nCurSelectBossId);
            }
        }
        
        /// <summary>
        /// Uses the id directly as a MonsterData key; returns null when it is absent.
        /// </summary>
        public MonsterData GetMonsterDataByMonsterId(int bossId)
        {
            MonsterData _monsterData = null;
            if (MonsterData.Dict.TryGetValue(bossId, out _monsterData))
                return _monsterData;

            return null;
        }
        
    }

     /// <summary>
     /// Client copy of one RoleBossInfo record; the list handler later overwrites its status, hp
     /// and refresh time, but never its layer.
     /// </summary>
     public class CSoloBossInfo
    {
        public int layer;
        public int bossId;
        public ESoloBossMonsterStatus eSoloBossMonsterStatus;
        public float hp;
        public long lastRereshTime;

       public CSoloBossInfo(RoleBossInfo roleBossInfo)
       {
           layer = roleBossInfo.layer;
           bossId = roleBossInfo.bossId;
           // The server's type number is cast straight to ESoloBossMonsterStatus.
           eSoloBossMonsterStatus = (ESoloBossMonsterStatus)(roleBossInfo.type);
           hp = roleBossInfo.hp;
           lastRereshTime = roleBossInfo.lastRefreshTime;
       }
    }
}
