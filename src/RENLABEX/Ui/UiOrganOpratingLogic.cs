/*
 * Tracks which organ sprite or car sprite the local player is touching and turns that into button
 * flags and delegate events for a view. It also runs a timed loading bar. Open subscribes to
 * static sprite events, world, self and item events, and server response 440; Close removes all of
 * them. OpenLoading raises the window level and hooks cancel triggers. For the Transmit type it
 * also stops skills, suspends auto-fight and sends state 0. LoadingEnd reverses these steps, sends
 * state 1 for Transmit and resets the load state. Enter events set the current sprite and flags,
 * and a leave clears them only for the sprite it names.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;

/// <summary>
/// 机关物操作界面uilogic
/// </summary>
namespace RENLABEX.Ui
{
    public class UiOrganOpratingLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Prefab registered as the UI resource by both Open and OpenLoading before base.Open.
        /// </summary>
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnlockButtonWindow/ui_UnlockButtonWindow.prefab";

        /// <summary>
        /// The Event* fields are plain delegate fields set by the view. Each is invoked only after
        /// a null check, so an unset one is skipped.
        /// </summary>
        public delegate void DelegateEnterOrganOperateCollision(OrganData organData);
        public DelegateEnterOrganOperateCollision EventEnterOrganOperateCollison;

        public delegate void DelegateEnterOrganItemCollision(OrganData organData, int itemId, COrganSpriteBase.E_SpecialItemUseType type);
        public DelegateEnterOrganItemCollision EventEnterOrganItemCollison;

        public delegate void DelegateLeaveOrganCollison();
        public DelegateLeaveOrganCollison EventLeaveOrganCollison;

        public delegate void DelegateOrganOprating(OrganData organData);
        public DelegateOrganOprating EventOrganOprating;

        public delegate void DelegateItemUser(ItemBaseData ItemBase);
        public DelegateItemUser EventItemUser;

        public delegate void DelegateLeaveOrganOprating();
        public DelegateLeaveOrganOprating EventLevelOrganOprating;

        public delegate void DelegateMaskOrganOprating();
        public DelegateMaskOrganOprating EventMaskOrganOperating;

        public delegate void DelegateUpdate();
        public DelegateUpdate EventUpdate;

        public delegate void DelegateNormalItemUseCDTimeUpdate();
        public DelegateNormalItemUseCDTimeUpdate EventNormalItemUseCDTimeUpdate;

        public delegate void DelegateUseItem();
        public DelegateUseItem EventUseItem;

        public delegate void DelegateEnterCarCollision(CarData TemplateData);
        public DelegateEnterCarCollision EventEnterCarCollision;

        public delegate void DelegateLeaveCarCollision();
        public DelegateLeaveCarCollision EventLeaveCarCollision;

        /// <summary>
        /// Replaced by each OpenLoading call and set to null after LoadingEnd invokes it, so it
        /// runs at most once per loading.
        /// </summary>
        public delegate void DelegateEndLoadCallback(bool bEndLoad);
        public DelegateEndLoadCallback EventEndLoadCallback;

        public delegate void DelegateUpdateLoad();
        public DelegateUpdateLoad EventUpdateLoad;

        /// <summary>
        /// Raised 0.5 s after AutoPick starts its timer, and only if isAutoPick is still true at
        /// that moment.
        /// </summary>
        public System.Action EventAutoPick;

        /// <summary>
        /// Set by organ enter events and RefreshOrganUseChange; cleared only by
        /// OnLeaveOrganCollision for the same sprite.
        /// </summary>
        private COrganSpriteBase m_aCurOrganSprite;
        /// <summary>
        /// Set by car enter and cleared by car leave; OnClickCar dereferences it.
        /// </summary>
        private CCarSprite m_aCurCarSprite;
        private bool m_bShowOpratingButton;
        private bool m_bShowOpratingItem; //显示物品操作标志
        /// <summary>
        /// Set by organ and car enter, cleared by either leave. RefreshOrganUseChange shows the
        /// operate button only while this is true.
        /// </summary>
        private bool m_bIsInOrganCollison;
        private bool m_bShowCarButton;
        /// <summary>
        /// Id of the organ whose TriggerOrgan succeeded with template type 19. AutoPick fires only
        /// for this id; an organ leave resets it to 0.
        /// </summary>
        private int SprideID;

        /// <summary>
        /// Set on item collision and reset to 0 and None on leaving that organ.
        /// </summary>
        private int m_nOragonUseItemId; //使用固定物品解锁
        private COrganSpriteBase.E_SpecialItemUseType m_eItemUseType; //解锁类型
        public COrganSpriteBase CurOrganSprite
        {
            get
            {
                return m_aCurOrganSprite;
            }
        }
        public CCarSprite CurCarSprite
        {
            get
            {
                return m_aCurCarSprite;
            }
        }
        /// <summary>
        /// Set by OgranOp and cleared on organ leave. The timer callback re-checks it, so leaving
        /// within the 0.5 s delay cancels the pick.
        /// </summary>
        public bool isAutoPick
        {
            get;
            private set;
        }

        /// <summary>
        /// The flag is set by organ enter and RefreshOrganUseChange, and cleared by either leave
        /// and by the organ-operating secondary state. A car sprite alone therefore shows the
        /// button only if the flag was already true.
        /// </summary>
        public bool ShoudShowOpratingButton
        {
            get
            {
                if((m_aCurOrganSprite == null && m_aCurCarSprite == null)||!m_bShowOpratingButton)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Goes false as soon as car leave nulls the car sprite, whatever m_bShowCarButton holds.
        /// </summary>
        public bool ShoudShowCarUpButton
        {
            get
            {
                if (m_aCurCarSprite == null || !m_bShowCarButton)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Needs both a current organ and an item collision; a plain operate collision never sets
        /// m_bShowOpratingItem.
        /// </summary>
        public bool ShoudShowOpratingItem                                   //判断是否展示此按钮
        {
            get
            {
                if (m_aCurOrganSprite == null || !m_bShowOpratingItem)
                {
                    return false;
                }

                return true;
            }
        }

        public int OragonUseItemId
        {
            get
            {
                return m_nOragonUseItemId;
            }
        }

        public COrganSpriteBase.E_SpecialItemUseType OragonItemUseType
        {
            get
            {
                return m_eItemUseType;
            }
        }
      
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        /// <summary>
        /// Every world, self and item hook in Open is skipped when moudlePlay is null.
        /// </summary>
        public UiOrganOpratingLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public override void Open()
        {
            // Closing first removes every handler. Because += would otherwise add a second copy,
            // this keeps a repeated Open from delivering each event twice.
            if (IsShowing)
            {
                Close(); 
            }

            COrganSpriteBase.EventEnterOperateCollison += OnEnterOrganCollision;
            COrganSpriteBase.EventEnterItemCollison += OnEnterOrganItemCollision;
            COrganSpriteBase.EventLeaveCollison += OnLeaveOrganCollision;
            COrganSpriteBase.EventOprating += OnOrganOprating;
            COrganSpriteBase.EventOrganUseChange += RefreshOrganUseChange;
            CCarSprite.EventEnterCollison += OnEnterCarCollision;
            CCarSprite.EventLeaveCollison += OnLeaveCarCollision;

            if (m_iMoudlePlay != null)
            {
                // The same handler serves both change and leave, so any secondary state transition
                // re-evaluates the button.
                m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateChange += OnSelfSecondStateChanged;
                m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateLeave += OnSelfSecondStateChanged;
                m_iMoudlePlay.World.EventOrganInterrupt += OnOrganInterrupt;
                m_iMoudlePlay.ItemLogic.EventOnBagUpdate += OnBagInfoUpdate;
                m_iMoudlePlay.ItemLogic.EventNormalItemUseCDTimeUpdate += OnNormalItemUseCDTimeUpdate;
                //监听角色死亡
                m_iMoudlePlay.World.Self.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnSelfDead);

                // m_aSprite is World.Self; Close removes this handler from World.Self.
                if (m_aSprite!= null)
                     m_aSprite.EventSpriteHostChange += OnCarStateChnage;
            }

            // Server reply 440 carries the trigger result for an organ; it is unregistered in
            // Close.
            ATPackage.Instance.RegistResponseCallback<STriggerOrganResult440>(440, OnTriggerOrganResult);//触发机关事件处理
            // Resources must be registered before base.Open so the prefab is loaded with the
            // window.
            AddNeedResources(const_strUiPath, TUiResourceType.EUi, false);
            base.Open();   
        }

        /// <summary>
        /// 角色死亡时需要暂停操作
        /// </summary>
        /// <param name="eoldstate"></param>
        /// <param name="ecurstate"></param>
        /// <param name="param"></param>
        private void OnSelfDead(CSpriteStatusMechanism.T_SpriteStatus eoldstate,CSpriteStatusMechanism.T_SpriteStatus ecurstate, object[] param)
        {
            // Death cancels any running bar with bEndLoad false, so the end callback reports it as
            // not completed.
            StopRunOrgan();
        }

        /// <summary>
        /// Subscribed only in OpenLoading; the skill id is ignored and any skill cancels the bar.
        /// </summary>
        private void SelfUseSkill(int nSKillId)
        {
            StopRunOrgan();
        }

        /// <summary>
        /// Shared cancel path for move start, map change, skill use, death and movement during
        /// Transmit; it always ends with false.
        /// </summary>
        private void StopRunOrgan()
        {
            LoadingEnd(false);
        }

        public E_LoadType LoadType { get { return m_eLoadType; } }

        public int LoadingTime { get { return m_nLoadingTime; } }

        /// <summary>
        /// Loading time used when OpenLoading receives -1.
        /// </summary>
        const int transferTime = 3000;
        private E_LoadType m_eLoadType = E_LoadType.None;
        private int m_nLoadingTime = 0;
        /// <summary>
        /// Returned by UIWindowLevel. OpenLoading raises it to RollMsg and LoadingEnd restores
        /// MainUI, each followed by RefreshDepth.
        /// </summary>
        private BomberUiLogicBase.E_UIWindow_Level _level = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;

        /// <summary>
        /// Saved auto-fight state during Transmit. It is ORed, so a second OpenLoading keeps true:
        /// the first call sees FightAutoing true and stores true, then clears it; the second sees
        /// false but bAutoFight stays true.
        /// </summary>
        bool bAutoFight = false;

        /// <summary>
        /// canLoading lets the call proceed while mirroring; otherwise a notice is shown and
        /// nothing changes.
        /// </summary>
        public void OpenLoading(int nTime, E_LoadType eType, DelegateEndLoadCallback callBack = null, bool canLoading = false)
        {
            //镜像分线不能使用协作，转场
            if (MoudlePlay.World.IsInMirroring() && !canLoading)
            {
                m_iMoudlePlay.ShowNotice(90094669, 0); // 镜像分线中，无法进行该操作！
                return;
            }

            // Set before reopening so UIWindowLevel reports the roll-message level when the window
            // reopens and when RefreshDepth runs.
            _level = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_RollMsg;
            if (IsShowing)
            {
                Close();
            }

            // Reopens through base.Open only, so the sprite and server handlers removed by Close
            // are not added back here.
            if (!IsShowing)
            {
                AddNeedResources(const_strUiPath, TUiResourceType.EUi, false);
                base.Open();   
            }

            if (m_iMoudlePlay != null)
            {
                if (m_iMoudlePlay.World.SelfController != null)
                {
                    m_iMoudlePlay.World.SelfController.AddEventMoveStart(StopRunOrgan);
                }
                // Removing before adding keeps exactly one subscription when OpenLoading is called
                // repeatedly.
                m_iMoudlePlay.EventChangingMap -= StopRunOrgan;
                m_iMoudlePlay.EventChangingMap += StopRunOrgan;

                //当角色使用技能是，立即取消机关进度条
                if(m_iMoudlePlay.World.Self != null)
                {
                    // Same remove-then-add pattern; Close also removes this handler from
                    // World.Self.
                    m_iMoudlePlay.World.Self.MechSkill.EventUseSkill -= SelfUseSkill;
                    m_iMoudlePlay.World.Self.MechSkill.EventUseSkill += SelfUseSkill;
                }
                
            }
            // -1 selects transferTime, giving 3000; any other value is used as given, for example
            // 1500 stays 1500.
            m_nLoadingTime = nTime == -1 ? transferTime : nTime;
            m_eLoadType = eType;
            // Replaces any earlier callback without invoking it.
            EventEndLoadCallback = callBack;

            if(m_eLoadType == E_LoadType.Transmit)
            {
                //自动打怪中的任何操作都取消技能
                if(MoudlePlay.World.Self != null && MoudlePlay.World.Self.MechSkill != null)
                {
                    MoudlePlay.World.Self.MechSkill.StopSkill();
                }

                bAutoFight = bAutoFight || MoudlePlay.LogicAutoFight.FightAutoing;
                MoudlePlay.LogicAutoFight.FightAutoing = false;

                // State 0 announces the start of the transfer effect; LoadingEnd sends state 1 for
                // the same type.
                CPlayExchangeMapEffects1073 aSendData = new CPlayExchangeMapEffects1073();
                aSendData.state = 0;
                ATPackage.Instance.SendToServer(aSendData, MoudlePlay.Master.NetGame, null);
            }

            UILogicManager.Instance.RefreshDepth();

            // DesignerLoadFinish raises this again for Transmit loads, covering a view that
            // finishes loading after this call.
            if(EventUpdateLoad != null)
            {
                EventUpdateLoad();
            }
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            if (m_eLoadType == E_LoadType.Transmit && EventUpdateLoad != null)
            {
                EventUpdateLoad();
            }
        }

        /// <summary>
        /// StopRunOrgan passes false; the value is only forwarded to the end callback. With no
        /// loading active the type is None, so only the events fire and the level and depth are
        /// reset.
        /// </summary>
        public void LoadingEnd(bool bEndLoad)
        {
            _level = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;

            if (EventLevelOrganOprating != null)
            {
                EventLevelOrganOprating();
            }

            if (EventMaskOrganOperating != null)
            {
                EventMaskOrganOperating();
            }

            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.EventChangingMap -= StopRunOrgan;
            }

            if (EventEndLoadCallback != null)
            {
                EventEndLoadCallback(bEndLoad);
            }
            // Cleared after the call so a later LoadingEnd cannot invoke the same callback again.
            EventEndLoadCallback = null;

            if (m_eLoadType == E_LoadType.Transmit)
            {
                
                CPlayExchangeMapEffects1073 aSendData = new CPlayExchangeMapEffects1073();
                aSendData.state = 1;
                ATPackage.Instance.SendToServer(aSendData, MoudlePlay.Master.NetGame, null);

                // Restores the auto-fight state that OpenLoading saved and switched off.
                MoudlePlay.LogicAutoFight.FightAutoing = bAutoFight;

                if (MoudlePlay.UIGuideLogic.IsShowing)
                {
                    MoudlePlay.UIGuideLogic.Close();
                }
            }
            // Reset for every type so the next OpenLoading starts from the live FightAutoing
            // value.
            bAutoFight = false;

            m_eLoadType = E_LoadType.None;
            m_nLoadingTime = 0;

            UILogicManager.Instance.RefreshDepth();
        }

        /// <summary>
        /// Only Transmit polls movement every frame; other types rely on the move-start event
        /// hooked in OpenLoading.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (m_eLoadType != E_LoadType.Transmit)
                return;

            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.SelfController != null)
            {
                if(m_iMoudlePlay.World.SelfController.Move)
                {
                    StopRunOrgan();
                }
            }
        }

        /// <summary>
        /// Fires the car-leave event when the self's new host is a car that contains the self,
        /// which hides the car button in the view.
        /// </summary>
        private void OnCarStateChnage(CSprite spriteHost)
        {
            //如果被迫下车则关闭机关
            if (spriteHost.SpriteType == CSprite.ESpriteType.Car && (spriteHost as CCarSprite).IsPlayerInCar(m_iMoudlePlay.World.Self.SpriteId))
            {
                if (EventLeaveCarCollision != null)
                {
                    EventLeaveCarCollision();
                }
            }
        }


        //离开载具
        private void OnLeaveCarCollision(CCarSprite carSprite)
        {
            // Clears only car state and the shared flags; the current organ sprite is left in
            // place.
            m_bIsInOrganCollison = false;
            m_bShowOpratingButton = false;
            m_aCurCarSprite = null;
            if (EventLeaveCarCollision != null)
            {
                EventLeaveCarCollision();
            }
        }

        //进入载具
        private void OnEnterCarCollision(CCarSprite carSprite)
        {
            // Uses the same collision flag as organs, so a later RefreshOrganUseChange can enable
            // the operate button.
            m_bIsInOrganCollison = true;
            m_bShowCarButton = true;
            m_aCurCarSprite = carSprite;
            if (EventEnterCarCollision != null)
            {
                EventEnterCarCollision(carSprite.TemplateData);
            }
        }



        /// <summary>
        /// Also called by Open and OpenLoading. The nested null checks let it run after the world
        /// or self is gone.
        /// </summary>
        public override void Close()
        {
            COrganSpriteBase.EventEnterOperateCollison -= OnEnterOrganCollision;
            COrganSpriteBase.EventLeaveCollison -= OnLeaveOrganCollision;
            COrganSpriteBase.EventOprating -= OnOrganOprating;
            COrganSpriteBase.EventOrganUseChange -= RefreshOrganUseChange;
            COrganSpriteBase.EventEnterItemCollison -= OnEnterOrganItemCollision;

            CCarSprite.EventEnterCollison -= OnEnterCarCollision;
            CCarSprite.EventLeaveCollison -= OnLeaveCarCollision;
            if (m_iMoudlePlay != null)
            {

                if (m_iMoudlePlay.World != null)
                {
                    if (m_iMoudlePlay.World.Self != null) {
                        // Removes the skill handler added by OpenLoading, plus the host-change
                        // handler added in Open.
                        m_iMoudlePlay.World.Self.MechSkill.EventUseSkill -= SelfUseSkill;
                        m_iMoudlePlay.World.Self.EventSpriteHostChange -= OnCarStateChnage;

                        m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateChange -= OnSelfSecondStateChanged;
                        m_iMoudlePlay.World.Self.MechStatus.EventWhenSecondaryStateLeave -= OnSelfSecondStateChanged;
                        m_iMoudlePlay.World.Self.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Dead, OnSelfDead);
                    }


                    m_iMoudlePlay.World.EventOrganInterrupt -= OnOrganInterrupt;
                    if (m_iMoudlePlay.World.SelfController != null)
                    {
                        m_iMoudlePlay.World.SelfController.DelEventMoveStart(StopRunOrgan);
                    }
                }
                if (m_iMoudlePlay.ItemLogic != null)
                {
                    m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagInfoUpdate;
                    m_iMoudlePlay.ItemLogic.EventNormalItemUseCDTimeUpdate -= OnNormalItemUseCDTimeUpdate;
                }

                m_iMoudlePlay.EventChangingMap -= StopRunOrgan;
            }

            // Matches the registration in Open; base.Close runs last, after all handlers are
            // removed.
            ATPackage.Instance.UnregistResponseCallBack<STriggerOrganResult440>(440, OnTriggerOrganResult);
            base.Close();

        }

        //被打断了要重新刷新
        private void OnOrganInterrupt()
        {
            // An interruption re-evaluates whether the current organ can still be used and updates
            // the button.
            if(m_aCurOrganSprite != null)
            {
                RefreshOrganUseChange(m_aCurOrganSprite);
            }
        }



        /// <summary>
        /// World.Self, or null without a play module.
        /// </summary>
        private CSprite m_aSprite
        {
            get
            {
                if (m_iMoudlePlay != null)
                {
                    return m_iMoudlePlay.World.Self;

                }

                return null;
            }
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return _level;
        }



        /// <summary>
        /// With op false the event is ignored and no state changes.
        /// </summary>
        private void OnEnterOrganCollision(COrganSpriteBase organSprite,bool op)
        {
            if(op)
            {
                m_bIsInOrganCollison = true;
                m_bShowOpratingButton = true;
                m_aCurOrganSprite = organSprite;
                if (EventEnterOrganOperateCollison != null)
                {
                    EventEnterOrganOperateCollison(organSprite.TemplateData);
                }
            }
            
        }

        /// <summary>
        /// Key object for this instance's timers, so StopAllSelf cancels only the auto-pick timer.
        /// </summary>
        private object TimeCallbackAutoPack = new object();
        /// <summary>
        /// State is stored whether or not bOp is set; only the notification and auto-pick depend on
        /// bOp.
        /// </summary>
        private void OnEnterOrganItemCollision(COrganSpriteBase organSprite,bool bOp, int itemId, COrganSpriteBase.E_SpecialItemUseType type)
        {
            m_bIsInOrganCollison = true;
            m_bShowOpratingItem = true;
            m_aCurOrganSprite = organSprite; //都要判断
            m_nOragonUseItemId = itemId;
            m_eItemUseType = type;
            if (bOp)
            {
                if (EventEnterOrganItemCollison != null)
                {

                    EventEnterOrganItemCollison(organSprite.TemplateData, itemId, type);
                }
                AutoPick(organSprite.SpriteId);
            }

        }

        private void OnLeaveOrganCollision(COrganSpriteBase organSprite)
        {
            // Comparing with the current sprite means a late leave from an older organ cannot
            // clear a newer one.
            if (organSprite == m_aCurOrganSprite)
            {
                m_bIsInOrganCollison = false;
                m_bShowOpratingButton = false;
                m_bShowOpratingItem = false;
                m_nOragonUseItemId = 0;
                m_eItemUseType = COrganSpriteBase.E_SpecialItemUseType.None;
                isAutoPick = false;
                SprideID = 0;
                m_aCurOrganSprite = null;
                if (EventLeaveOrganCollison != null)
                {
                    EventLeaveOrganCollison();
                }
            }
        }

        private void AutoPcickTimeCallBack(System.Object iTarget)
        {
            if (isAutoPick && EventAutoPick != null)
            {
                EventAutoPick();
            }
        }

        /// <summary>
        /// Example: OgranOp on sprite 42 sets SprideID to 42, so a later item collision with 42
        /// restarts the 0.5 s one-shot timer, while sprite 43 does nothing. Before any trigger
        /// SprideID is 0.
        /// </summary>
        private void AutoPick(int curID)
        {
            if (curID == SprideID)
            {
                // Stopping first makes repeated collisions restart the delay instead of stacking
                // callbacks.
                TimeCallBack.StopAllSelf(TimeCallbackAutoPack);
                TimeCallBack.BeginForNormalCallBack(TimeCallbackAutoPack, 0.5f, AutoPcickTimeCallBack, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        /// <summary>
        /// 按钮操作机关
        /// </summary>
        private void OnOrganOprating(COrganSpriteBase organSprite)
        {
            // Only dungeon gates are forwarded here. Other types go through OnTriggerOrganResult,
            // so each type reaches EventOrganOprating by one path.
            if(organSprite != null)
            {
                if (EventOrganOprating != null && organSprite.OrganType == E_OrganType.E_Organ_DungeonGate)
                {
                    EventOrganOprating(organSprite.TemplateData);
                }
            }

        }


        private void OnLeaveOprating()
        {
            //在结界中取消结界界面
            if (EventLevelOrganOprating != null)
            {
                EventLevelOrganOprating();
            }
        }

        /// <summary>
        /// Requires a current organ sprite. TriggerOrgan runs first, and auto-pick is armed only
        /// when it returns true and the template type is 19.
        /// </summary>
        public void OgranOp()
        {
            //防止一键触发时因为距离过近判断失败
            if (m_aCurOrganSprite.TriggerOrgan() && m_aCurOrganSprite.TemplateData.type == 19)
            {
                isAutoPick = true;
                SprideID = m_aCurOrganSprite.SpriteId;
            }
        }

        /// <summary>
        /// Requires a current car sprite, as ShoudShowCarUpButton ensures.
        /// </summary>
        public void OnClickCar()
        {
            m_aCurCarSprite.SendCGetOnCarSpriteMsg();
        }

        /// <summary>
        /// 机关自身附属状态发生变化时，判断是否需要继续操作
        /// </summary>
        /// <param name="eSecondState">E second state.</param>
        /// <param name="param">Parameter.</param>
        private void OnSelfSecondStateChanged(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            //转场不再根据附属状态处理协作
            if (m_eLoadType == E_LoadType.Transmit)
            {
                return;
            }

            // While the self is in the organ-operating secondary state the button is hidden;
            // otherwise the leave event fires. The mask event is raised in both cases.
            if (m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating))
            {
                m_bShowOpratingButton = false;
            }
            else
            {
                if (EventLevelOrganOprating != null)
                {
                    EventLevelOrganOprating();
                }
            }

            if (EventMaskOrganOperating != null)
            {
                EventMaskOrganOperating();
            }
        }

        /// <summary>
        /// Items whose loading_info is "0" are not forwarded, so the view gets only items with
        /// loading info.
        /// </summary>
        public void OnTriggerItemResult(ItemBaseData itemBaseData)
        {


            if (itemBaseData == null)
                return;

            if (itemBaseData.loading_info == "0")
                return;

            if (EventItemUser != null)
            {
                EventItemUser(itemBaseData);
            }

        }

        private void OnTriggerOrganResult(STriggerOrganResult440 aGameData)
        {
            // A failed trigger closes the operating view through the leave event.
            if (!aGameData.result)
            {
                if (EventLevelOrganOprating != null)
                {
                    EventLevelOrganOprating();
                }
            }
            else
            {
                // The organ is looked up by id from the reply. Missing or non-organ sprites give
                // null and are skipped, as are organs whose BShowLoad is false.
                COrganSpriteBase organSprite = m_iMoudlePlay.World.GetSprite(aGameData.organId) as COrganSpriteBase;
                if (organSprite != null && organSprite.BShowLoad)
                {
                    // process special organ type (dungeon_gate 黑洞辅助按钮打开界面)
                    if (EventOrganOprating != null && organSprite.OrganType != E_OrganType.E_Organ_DungeonGate)
                    {
                        EventOrganOprating(organSprite.TemplateData);
                    }
                }
            }
        }

        /// <summary>
        /// Both parameters are ignored; the view re-reads cooldowns itself.
        /// </summary>
        private void OnNormalItemUseCDTimeUpdate(int nType, int nTimeS)
        {
            if (EventNormalItemUseCDTimeUpdate != null)
            {
                EventNormalItemUseCDTimeUpdate();
            }
        }

        /// <summary>
        /// 机关转职或者解锁时更新状态
        /// </summary>
        /// <param name="organSprite"></param>
        private void RefreshOrganUseChange(COrganSpriteBase organSprite)
        {

            // With no current organ, any changed organ becomes current; otherwise only an organ
            // with the same id replaces it. OnOrganInterrupt also calls this.
            if(m_aCurOrganSprite == null)
            {
                m_aCurOrganSprite = organSprite;
            } else
            {
                if(organSprite.SpriteId == m_aCurOrganSprite.SpriteId)
                {
                    m_aCurOrganSprite = organSprite;
                }
            }

            // Outside a collision the button is always hidden; inside it depends on OrganIsCanUse.
            if (m_bIsInOrganCollison)
            {
                m_bShowOpratingButton = m_aCurOrganSprite.OrganIsCanUse();
            }
            else
            {
                m_bShowOpratingButton = false;
            }

            if (EventMaskOrganOperating != null)
            {
                EventMaskOrganOperating();
            }
        }

        public void UseItem(int itemId)
        {
            if (m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null)
            {
                
                if(m_aCurOrganSprite != null)
                {
                    // Uses one item, passing the current organ's id and sprite type as targets;
                    // without an organ the target array is empty.
                    m_iMoudlePlay.ItemLogic.UseNormalItem(itemId, 1, new int[] {m_aCurOrganSprite.SpriteId, (int)m_aCurOrganSprite.SpriteType});
                }
                else
                {
                    m_iMoudlePlay.ItemLogic.UseNormalItem(itemId, 1, new int[0] { });
                }
                
                // Raised after the use request, whatever the current organ is.
                if (EventUseItem != null)
                {
                    EventUseItem();
                }
            }
        }

        //包裹更新时触发物品使用界面
        private void OnBagInfoUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Any bag change makes the view refresh its item button.
            if (EventUpdate != null)
            {
                EventUpdate();
            }
        }

        public override int GetUIGroup()
        {
            // Adds the rank-3 group bit to the base group flags.
            return (int)E_UIGroup.E_UIGROUP_RANK3 | base.GetUIGroup();
        }
    }

}
