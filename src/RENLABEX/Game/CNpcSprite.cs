/*
 * Runs an NPC on top of the monster sprite. Create loads the NpcData template by model id and
 * builds LOD, a cached-state machine with a separate follow region, and aim settings. Every Update
 * measures the distance to the player's controller and adds the NPC to, or removes it from, the
 * NPC logic's service range list, based on range, player movement, interactive state, self service
 * and whether a task icon or service exists. StartService is allowed only while Interactiving; it
 * turns the two sprites to face each other, starts a 3-second heartbeat message and may play a
 * random voice, and StopService undoes this. Head task icons are refreshed on body load, task
 * updates, LOD changes and relive, and cleared on death and destroy.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using System;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CNpcSprite : CMonsterSprite
    {
        /// <summary>
        /// Template row found by model id in Create. It stays null when the id is not in the table,
        /// and most members check for that before use.
        /// </summary>
        private NpcData m_aNpcData;

        public NpcData TemplateData
        {
            get
            {
                return m_aNpcData;
            }
        }

        /// <summary>
        /// 取得等级
        /// </summary>
        public override int Level
        {
            get
            {
                // Prefers the linked monster row's nLevel, falls back to npc_level, and gives 0
                // when no template was found.
                if (m_aNpcData != null)
                {
                    if (m_aNpcData.aMonster != null)
                    {
                        return m_aNpcData.aMonster.nLevel;
                    }
                    else
                    {
                        return m_aNpcData.npc_level;
                    }
                }
                return 0;
            }
        }

        public DelegateStartService EventStartService;
        public DelegateStopService EventStopService;

        public DelegateUpdateTaskIcon EventUpdateTaskIcon;

        /// <summary>
        /// Task icon type for this NPC. In Update a value above 0 is enough to enter the service
        /// range even without a service.
        /// </summary>
        public int nShowType;

        private bool bFirstShowType = false;
        /// <summary>
        /// The getter fetches the type from the task state controller only once, the first time
        /// BHasTask is true. After that it returns the stored value, which SetupTaskStatusIcon
        /// overwrites through the private setter.
        /// </summary>
        public int m_nShowType
        {
            get
            {
                if (MoudlePlay.LogicTask.BHasTask)
                {
                    if (!bFirstShowType)
                    {
                        nShowType = MoudlePlay.LogicTask.m_aTaskStaeController.GetTaskIconType(m_aNpcData.iId);
                        bFirstShowType = true;
                    }
                }
                return nShowType;
            }
            private set
            {
                nShowType = value;
            }
        }

        /// <summary>
        /// Current interaction state. Only ChangeInteractiveST also raises
        /// EventInteractiveSTChange; the CurInteractiveST setter writes the field silently.
        /// </summary>
        private E_NPCInteractiveST m_eCurInteractiveST;
        public E_NPCInteractiveST CurInteractiveST
        {
            get
            {
                return m_eCurInteractiveST;
            }
            set
            {
                m_eCurInteractiveST = value;
            }
        }

        public DelegateInteractiveSTChange EventInteractiveSTChange;

        /// <summary>
        /// True while this NPC is registered in LogicNpc's service range list. Only EnterCollision
        /// sets it and only LeaveCollison clears it.
        /// </summary>
        private bool m_bInCollision;

        /// <summary>
        /// Holds the named states cached in Create. Follow states are switched only in the region
        /// whose id is kept in _followRegionId, while BlockTalk switches hanging and control
        /// without a region id.
        /// </summary>
        private StateMechComponent _stMech;
        private int _followRegionId;
        private CAudioHelper m_aAudioHelper;

        //该npc是否是自己正在服务
        private bool m_bSelfService = false;

        /// <summary>
        /// Rotation saved by TurnSide or CopyRotation and put back on the controller by
        /// StopService.
        /// </summary>
        private Quaternion _qTurnSideBack = new Quaternion();

        private System.Random m_aVoiceRandom = new System.Random();

        public CNpcSprite(CMoudlePlay aMoudlePlay) : base(aMoudlePlay, 0)
        {

        }

        /// <summary>
        /// Order matters here. The template and DataMonster are set and the secondary state
        /// callbacks registered before base.Create. The birth delegate is added only when
        /// action_speed is nonzero, and Destroy removes it under the same test. BlockTalk runs
        /// after the state machine exists because it does nothing while _stMech is null, and the
        /// follow region starts in follow_idel.
        /// </summary>
        public void Create(int nSpriteId, int nModelId)
        {
            LiteExtra.AData<NpcData>.Dict.TryGetValue(nModelId, out m_aNpcData);

            //配置信息
            if (m_aNpcData != null)
            {
                this.DataMonster = m_aNpcData.aMonster;
            }

            //增加附加状态
            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Speel, OnSpeelStatus, null);
            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_Sling, OnSlingStatus, null);

            base.Create(nSpriteId);

            if (m_aNpcData != null && m_aNpcData.action_speed != 0)
            {
                //增加出生状态
                MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, EnterBirthState);
            }

            //增加LOD尝试
            SpriteLODComponent aComp = new SpriteLODComponent(this, OnLODChange);
            this.AddComponent(aComp);

            _stMech = new StateMechComponent(this);
            _stMech.CacheState("control", new CNpcControlState());
            _stMech.CacheState("talk", new CNpcTalkState());
            _stMech.CacheState("hanging", new CNpcHaningState());
            _stMech.CacheState("follow_idel", new CNpcFollowIdelState());
            _stMech.CacheState("follow_control", new CNpcFollowControlState());
            _stMech.CacheState("follow", new CNpcFollowState());
            _stMech.CacheState("follow_far", new CNpcFollowFarState());

            this.AddComponent(_stMech);

            // Applies the talk block currently set in the NPC logic, choosing hanging or control.
            BlockTalk(m_iMoudlePlay.LogicNpc.BlockTalk);

            _followRegionId = _stMech.AddRegion();
            _stMech.ChangeState(_stMech.GetStateCached("follow_idel"), _followRegionId);

            m_aCommonConfig = new SpriteCommonConfig();
            m_aCommonConfig.bAimShow = true;
            m_aCommonConfig.aAimConfig = new UIAimConfig();
            m_aCommonConfig.aAimConfig.eType = UIAimConfig.AimType.Npc;
        }

        /// <summary>
        /// Fires on entering Active and is one of two entry points for the birth effect;
        /// OnBodyLoaded is the other.
        /// </summary>
        private void EnterBirthState(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            Debug.Log("NPC出生特效");
            ShowBirthEffect();
        }

        /// <summary>
        /// Plays only while the sprite is Active, attaching the effect at a zero offset.
        /// </summary>
        private void ShowBirthEffect()
        {
            if (MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                return;
            }
            ModelComponent.AddArtEffect(SourceData.GetSourcePath(91100095), 0, new Vector3());
        }

        /// <summary>
        /// Level 0 drops the avatar, shadow and head icon, and level 1 restores the avatar and
        /// icon. Any other level changes nothing.
        /// </summary>
        private void OnLODChange(int nLevel)
        {
            switch (nLevel)
            {
                case 0: //隐藏模型
                    ClearTaskStatusIcon();
                    ModelComponent.ClearAvartar();
                    ModelComponent.ApplyShadow(ShadowManager.E_ShdowType.None);
                    break;
                case 1: //显示模型
                    ModelComponent.ApplyAvatar();
                    SetupTaskStatusIcon();
                    break;
            }
        }

        /// <summary>
        /// Maps the device's NPC shadow setting: Slice to Low, RealTime to Height, and anything
        /// else to None.
        /// </summary>
        protected override ShadowManager.E_ShdowType ShadowType()
        {
            if (PerformanceDeviceManager.GetInstance().AccuracyData.ShadowNpc == E_ShadowType.Slice)
            {
                return ShadowManager.E_ShdowType.Low;
            }
            else if (PerformanceDeviceManager.GetInstance().AccuracyData.ShadowNpc == E_ShadowType.RealTime)
            {
                return ShadowManager.E_ShdowType.Height;
            }
            else
            {
                return ShadowManager.E_ShdowType.None;
            }
        }

        /// <summary>
        /// Uniform scale from mod_size, e.g. 1.5 gives (1.5, 1.5, 1.5). Without a template the base
        /// scale applies.
        /// </summary>
        protected override Vector3 GetScale()
        {
            if (this.m_aNpcData != null)
            {
                return Vector3.one * this.m_aNpcData.mod_size;
            }
            return base.GetScale();
        }

        protected override void OnBodyLoaded()
        {
            base.OnBodyLoaded();

            // The icon can only be attached once a body exists, so it is refreshed here after base
            // loading.
            SetupTaskStatusIcon();
            if (m_aNpcData != null && m_aNpcData.action_speed != 0)
            {
                ShowBirthEffect();
            }
        }

        public void OnTaskUpdate()
        {
            SetupTaskStatusIcon();
        }

        /// <summary>
        /// Cleanup runs in a fixed order: cached states, birth delegate, service range (which also
        /// stops an active service), service, head icon, audio, and base.Destroy last.
        /// </summary>
        public override void Destroy()
        {
            if (_stMech != null)
            {
                _stMech.ClearStatesCached();
                _stMech = null;
            }
            if (m_aNpcData != null && m_aNpcData.action_speed != 0)
            {
                //删除出生状态
                MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, EnterBirthState);
            }

            if (m_bInCollision)
            {
                LeaveCollison(true);
            }

            //移除服务状态
            StopService();

            ClearTaskStatusIcon();

            //移除声音
            if (m_aAudioHelper != null)
            {
                m_aAudioHelper.Destory();
                m_aAudioHelper = null;
            }

            //额外析构
            base.Destroy();
        }

        /// <summary>
        /// Same cleanup as Destroy except that the state machine and birth delegate stay, so Relive
        /// can bring the head icon back.
        /// </summary>
        public override void Dead(int nHurtId)
        {
            //移除范围
            if (m_bInCollision)
            {
                LeaveCollison(true);
            }

            //移除服务状态
            StopService();

            ClearTaskStatusIcon();

            //移除声音
            if (m_aAudioHelper != null)
            {
                m_aAudioHelper.Destory();
                m_aAudioHelper = null;
            }

            base.Dead(nHurtId);
        }

        public override void Relive()
        {
            base.Relive();

            // Restores the head icon that Dead cleared.
            SetupTaskStatusIcon();
        }

        /// <summary>
        /// Raises EventInteractiveSTChange only when the state really changes; passing the current
        /// state does nothing.
        /// </summary>
        public void ChangeInteractiveST(E_NPCInteractiveST eST)
        {
            if (m_eCurInteractiveST != eST)
            {
                m_eCurInteractiveST = eST;

                if (EventInteractiveSTChange != null)
                {
                    EventInteractiveSTChange();
                }
            }
        }


        //是否能遮罩技能
        public override PublicConst.E_Layer SpriteLayer
        {
            get
            {
                // NPCs report the player layer.
                return PublicConst.E_Layer.Layer_Player;
            }
        }

        /// <summary>
        /// Owner key for the heartbeat timer, so StopAllSelf in StopService cancels only this NPC's
        /// callbacks.
        /// </summary>
        private object m_objServiceKeep = new object();

        public bool SelfService
        {
            get
            {
                return m_bSelfService;
            }
        }

        /// <summary>
        /// Does nothing unless the state is Interactiving. It marks self service first, which keeps
        /// Update from re-entering the range, then leaves the range list with false so the service
        /// itself continues. It then raises EventStartService, faces the player, and repeats
        /// OnKeepService every 3 seconds until StopService.
        /// </summary>
        public void StartService()
        {
            if (m_eCurInteractiveST != E_NPCInteractiveST.Interactiving)
            {
                return;
            }

            //先设置自己服务为开始
            m_bSelfService = true;

            //移除周围感应范围
            LeaveCollison(false);

            //调用开始
            if (this.EventStartService != null)
            {
                this.EventStartService(this);
            }

            TurnSide();

            //开始保持服务心跳
            TimeCallBack.BeginForNormalCallBack(m_objServiceKeep, 3.0f, OnKeepService, TimeCallBack.E_Style.E_Style_Repeat);

            #region 播放npc服务声音
            // Next(0, Length) picks an index from 0 to Length - 1, e.g. 0 to 2 for three voices.
            // Once a matching source is found, any voice kept in UiNpcTalkLogic is stopped, and
            // the new one plays only when no auto task is running.
            int index = -1;
            if (m_aNpcData.arr_voice != null && m_aNpcData.arr_voice.Length > 0)
            {
                index = m_aVoiceRandom.Next(0, m_aNpcData.arr_voice.Length);
                SourceData sData = null;
                if (index >= 0) LiteExtra.AData<SourceData>.Dict.TryGetValue(m_aNpcData.arr_voice[index], out sData);
                if (sData != null)
                {
                    if (Ui.UiNpcTalkLogic.m_aAudioHelper != null)
                    {
                        Ui.UiNpcTalkLogic.m_aAudioHelper.Destory();
                        Ui.UiNpcTalkLogic.m_aAudioHelper = null;
                    }

                    //如果没有处于自动任务中
                    if (Singleton<CTaskAutoSystem>.Instance.TaskDo == null)
                    {
                        // The helper is kept in the shared static field so the next service can
                        // stop it.
                        Ui.UiNpcTalkLogic.m_aAudioHelper = m_iMoudlePlay.World.AudioPlay.Play(sData.SourcePath, CLogicAudioPlay.AudioType.Effect);
                    }

                }

            }
            #endregion
        }

        /// <summary>
        /// Does nothing before Create has built the state machine.
        /// </summary>
        public void BlockTalk(bool block)
        {
            if (_stMech == null)
            {
                return;
            }

            if (block)
            {
                _stMech.ChangeState(_stMech.GetStateCached("hanging"));
            }
            else
            {
                _stMech.ChangeState(_stMech.GetStateCached("control"));
            }
        }

        /// <summary>
        /// Stores the target's sprite id under "follow_sprite" in the machine's shared data for the
        /// follow states, then switches the follow region to follow_control. A null target is
        /// ignored.
        /// </summary>
        public void StartFollow(CSprite target)
        {
            if(target == null)
            {
                return;
            }
            _stMech.Data.Set("follow_sprite", target.SpriteId);
            _stMech.ChangeState(_stMech.GetStateCached("follow_control"), _followRegionId);
        }

        public void StopFollow()
        {
            // Removes the follow target before returning the follow region to follow_idel.
            _stMech.Data.Remove("follow_sprite");
            _stMech.ChangeState(_stMech.GetStateCached("follow_idel"), _followRegionId);
        }

        /// <summary>
        /// Can run with no service active, and then it still restores the saved rotation and raises
        /// EventStopService. It cancels the heartbeat and resets the state to CanInteractive, which
        /// raises the change event if the state differed. It also clears self service so Update can
        /// enter the range again.
        /// </summary>
        public void StopService()
        {
            Controller.TransRotation = _qTurnSideBack;

            TimeCallBack.StopAllSelf(m_objServiceKeep);

            //清理交互状态
            ChangeInteractiveST(E_NPCInteractiveST.CanInteractive);
            //响应被终止
            this.m_bSelfService = false;

            if (this.EventStopService != null)
            {
                this.EventStopService(this);
            }

        }
        /// <summary>
        /// 维护心跳
        /// </summary>
        /// <param name="iTarget"></param>
        private void OnKeepService(object iTarget)
        {
            // Heartbeat sent every 3 seconds while serving, with type 1; ApplyService sends the
            // same message with type 0.
            message.CStopNPCMsg337 s = new message.CStopNPCMsg337();
            s.spriteId = SpriteId;
            s.type = 1;
            RENLABEX.Net.ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 申请服务
        /// </summary>
        public void ApplyService()
        {
            // Sent once per call with type 0, which separates it from the heartbeat's type 1.
            message.CStopNPCMsg337 s = new message.CStopNPCMsg337();
            s.spriteId = SpriteId;
            s.type = 0;
            RENLABEX.Net.ATPackage.Instance.SendToServer(s, m_iMoudlePlay.Master.NetGame);
        }

        public void CopyRotation()
        {
            // Saves the current rotation as the one StopService restores.
            _qTurnSideBack = TransRotation;
        }

        public void TurnSide()
        {
            // Without a template neither side turns. Only NPCs with TurnSide set save their
            // rotation and face the player, but the player's controller always turns to face the
            // NPC.
            if (m_aNpcData == null)
            {
                return;
            }
            if (m_aNpcData.TurnSide)
            {
                _qTurnSideBack = TransRotation;
                this.Controller.LookAt(m_iMoudlePlay.World.SelfController.Position);
            }
            m_iMoudlePlay.World.SelfController.LookAt(this.Position);
        }

        /// <summary>
        /// Runs after base.Update, and only when a template and the player's controller are
        /// present. Leaving the range while the state is Interactiving ends the service by force at
        /// the end of each such Update.
        /// </summary>
        public override void Update(float fDeltaTime, int _UpdateType)
        {
            base.Update(fDeltaTime, _UpdateType);
            if (m_aNpcData == null)
            {
                return;
            }
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.SelfController != null)
            {
                // The template size is the interaction radius, e.g. with size 3 the player counts
                // as in range at a distance of 3 or less.
                bool inRange = Vector3.Distance(Position, m_iMoudlePlay.World.SelfController.Position) <= m_aNpcData.size;
                // Any service id above 0 counts, except the marked id below. That id counts only
                // when client_or_not is set and the NPC is not in contacts; e.g. a list holding
                // only that id and 0, with client_or_not false, gives false.
                bool hasService = false;
                if (TemplateData != null && TemplateData.ltService != null)
                {
                    for (int i = 0; i < TemplateData.ltService.Length; i++)
                    {
                        int serviceId = TemplateData.ltService[i];
                        if (serviceId == 38100001)//仓库服务
                        {
                            if (!TemplateData.client_or_not || MoudlePlay.LogicDelegation.IsInContacts(TemplateData.iId))
                            {
                                continue;
                            }
                            hasService = true;
                            break;
                        }
                        else if (serviceId > 0)
                        {
                            hasService = true;
                            break;
                        }
                    }
                }

                //处于碰撞状态
                if (m_bInCollision)
                {
                    //离开条件
                    if (!inRange || m_iMoudlePlay.World.SelfController.Move || m_eCurInteractiveST == E_NPCInteractiveST.NotInteractiving || m_bSelfService || (m_nShowType == 0 && !hasService))
                    {
                        // The service stops only when the player is out of range or the state is
                        // not Interactiving. So a player moving inside the range removes the NPC
                        // from the list while an Interactiving service goes on.
                        bool stopService = (!inRange || m_eCurInteractiveST != E_NPCInteractiveST.Interactiving);
                        LeaveCollison(stopService);
                    }
                }
                else //没有碰撞
                {
                    //进入条件
                    if (inRange && !m_iMoudlePlay.World.SelfController.Move && m_eCurInteractiveST != E_NPCInteractiveST.NotInteractiving && !m_bSelfService && (m_nShowType > 0 || hasService))
                    {
                        // Enters only when the opposite of every leave test holds: in range,
                        // player still, state not NotInteractiving, no self service, and an icon
                        // or service present.
                        EnterCollision();
                    }
                }

                //如果还在服务中，但是背离了
                if (!inRange && m_eCurInteractiveST == E_NPCInteractiveST.Interactiving)
                {
                    //强制结束
                    StopService();
                }
            }
        }

        /// <summary>
        /// Pairs with LeaveCollison, keeping the flag and the range list entry in step.
        /// </summary>
        private void EnterCollision()
        {
            m_bInCollision = true;
            m_iMoudlePlay.LogicNpc.AddServiceRange(this);
        }

        /// <summary>
        /// Always clears the flag and removes the entry, skipping the removal when the NPC logic is
        /// gone. With the default true it also ends an Interactiving service.
        /// </summary>
        private void LeaveCollison(bool bStopService = true)
        {
            m_bInCollision = false;
            if (m_iMoudlePlay != null && m_iMoudlePlay.LogicNpc != null)
            {
                m_iMoudlePlay.LogicNpc.RemoveServiceRange(this);
            }

            if (bStopService && m_eCurInteractiveST == E_NPCInteractiveST.Interactiving)
            {
                StopService();
            }
        }

        public override CSprite.ESpriteType SpriteType
        {
            get
            {
                return CSprite.ESpriteType.Npc;
            }
        }


        public delegate void DelegateInteractiveSTChange();

        /// <summary>
        /// 开始交互时候的触发事件
        /// </summary>
        public delegate void DelegateStartService(CNpcSprite aNpcSprite);
        public delegate void DelegateStopService(CNpcSprite aNpcSprite);
        public delegate void DelegateUpdateTaskIcon(int type);

        /// <summary>
        /// Path of the head effect now attached, empty when none. It is used to skip re-adding the
        /// same effect and to delete it.
        /// </summary>
        string m_strNoticeLast = "";

        /// <summary>
        /// 清除任务头顶状态
        /// </summary>
        void ClearTaskStatusIcon()
        {
            if (!string.IsNullOrEmpty(m_strNoticeLast))
            {
                ModelComponent.DelArtEffect(m_strNoticeLast);
                m_strNoticeLast = "";
            }
        }

        /// <summary>
        /// Maps task types 1, 2 and 3 to three source ids and stores the type in m_nShowType. The
        /// effect is replaced only when its path changed and the body is loaded, so without a body
        /// the old path stays and OnBodyLoaded retries. Any other type clears the icon.
        /// EventUpdateTaskIcon gets the raw type on every call, 0 included.
        /// </summary>
        void SetupTaskStatusIcon()
        {
            if (this.m_aNpcData == null)
            {
                return;
            }

            //NPC有任务踪迹
            if (m_iMoudlePlay != null)
            {
                int taskType = m_iMoudlePlay.LogicTask.m_aTaskStaeController.GetTaskIconType(m_aNpcData.iId);
                m_nShowType = taskType;
                SourceData aSourceData = null;
                if (taskType == 1)
                {
                    LiteExtra.AData<SourceData>.Dict.TryGetValue(91100114, out aSourceData);
                }
                else if (taskType == 2)
                {
                    LiteExtra.AData<SourceData>.Dict.TryGetValue(91100112, out aSourceData);
                }
                else if (taskType == 3)
                {
                    LiteExtra.AData<SourceData>.Dict.TryGetValue(91100115, out aSourceData);
                }
                if (aSourceData != null)
                {
                    if (!m_strNoticeLast.Equals(aSourceData.SourcePath) && ModelComponent.HaveBody)
                    {
                        ClearTaskStatusIcon();
                        ModelComponent.AddArtEffect(aSourceData.SourcePath, 0, Vector3.zero, true);
                        m_strNoticeLast = aSourceData.SourcePath;
                    }
                }
                else
                {
                    ClearTaskStatusIcon();
                }

                if (this.EventUpdateTaskIcon != null)
                {
                    this.EventUpdateTaskIcon(taskType);
                }

            }

        }

        public override SkillRelatedType SelfRelated()
        {
            return SkillRelatedType.None;
        }

        /// <summary>
        /// Same template size that Update uses as the interaction radius.
        /// </summary>
        public override float Size()
        {
            if (m_aNpcData != null)
            {
                return m_aNpcData.size;
            }
            return base.Size();
        }
    }
}
