/*
 * Passes world, fight and role events on to whatever draws heads above roaming sprites. Open
 * queues every head prefab and, if the world exists, subscribes private handlers that re-raise
 * matching public delegates. Each sprite the world shows is tracked once by SpriteId and given
 * status hooks: entering E_Active raises the show event, and leaving it schedules a removal after
 * a 0.3 delay. Close drops the subscriptions, stops timed callbacks owned by this instance,
 * removes the hooks from every tracked sprite and empties the list. The remaining public methods
 * are queries on the host module's world.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 漫游头顶信息
    /// </summary>
    public class UIRoamHeadInfoExLogic : BomberUiLogicBase
    {
        #region 事件
        /// <summary>
        /// Holds the sprites passed to OnShowSpriteHeadInfo, at most one per SpriteId. The removal
        /// handlers only read it, so entries stay until Close clears it.
        /// </summary>
        private List<CSprite> m_ltSpriteShowed = new List<CSprite>();//已经显示的spirte
        /// <summary>
        /// Returns the live list, not a copy. Callers see later additions, and any change they make
        /// also changes which sprites the removal handlers match.
        /// </summary>
        public List<CSprite> SpriteShowed
        {
            get { return m_ltSpriteShowed; }
        }

        /// <summary>
        /// Set once in the constructor. Its World, FightLogic and RoleInfo are the event sources
        /// that Open subscribes to and Close unsubscribes from.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        /// <summary>
        /// These are public delegate fields, not C# events, so outside code can assign or invoke
        /// them directly. Each private handler below checks its field for null before forwarding,
        /// so nothing fires while no subscriber is attached.
        /// </summary>
        public delegate void DelegateShowHeadInfo(CSprite aSprite);

        public DelegateShowHeadInfo EventShowHeadInfo;


        public delegate void DelegateRemoveBloodHeadInfo(CSprite aSprite);

        /// <summary>
        /// Raised after the delayed removal, when a tracked sprite that is not client-controlled
        /// leaves the active state.
        /// </summary>
        public DelegateRemoveBloodHeadInfo EventRemoveBloodHeadInfo;


        public delegate void DelegateRemoveHeadInfo(CSprite aSprite);

        /// <summary>
        /// Raised when the world removes head info for a sprite that is tracked and not
        /// client-controlled.
        /// </summary>
        public DelegateRemoveHeadInfo EventRemoveHeadInfo;


        public delegate void DelegateSpriteDamage(CLogicFight.CDamageInfo aDamageInfo);

        public DelegateSpriteDamage EventSpriteDamage;


        public delegate void DelegateRoamSpriteRecovery(CSprite aSprite, CLogicFight.ERecoveryType type, int nValue);

        public DelegateRoamSpriteRecovery EventSpriteRecovery;


        public delegate void DelegateSpriteExpUpdate(int nExp, int nExpRatio);

        /// <summary>
        /// Carries the two values from RoleInfo.EventRoleExpUpdate unchanged.
        /// </summary>
        public DelegateSpriteExpUpdate EventSpriteExpUpdate;

        public delegate void DelegateSpritePropertyChange(CSprite aSprite,  MELRATRADictionary<int, float> arrPropList);

        /// <summary>
        /// Raised only for the player's own sprite, because OnSpritePropertyChange drops every
        /// other sprite type.
        /// </summary>
        public DelegateSpritePropertyChange EventSpritePropertyChange;


        public delegate void DelegateFloatingHurt(
        int nAimSpriteID, List<CLogicFight.CFloatingHurtInfo> ltFloatingHurt);

        public DelegateFloatingHurt EventFloatingHurt;


        public delegate void DelegateSpriteAlive(CSprite aSprite, bool bIsAlive);

        /// <summary>
        /// One delegate covers both outcomes: the death handler passes false and the relive handler
        /// passes true.
        /// </summary>
        public DelegateSpriteAlive EventSpriteAlive;



        public delegate void DelegateHandleFightState(CSprite aSprite);

        public DelegateHandleFightState EventHandleFightState;

        #endregion


        public delegate void DelegateUpdateRoamSpriteHeadInfo(CSprite aSprite);

        /// <summary>
        /// Raised from the world's rivalry state update for a sprite.
        /// </summary>
        public DelegateUpdateRoamSpriteHeadInfo EventUpdateRoamSpriteHeadInfo;

        /// <summary>
        /// Uses the same delegate type as the rivalry update but is raised from the world's organ
        /// name event.
        /// </summary>
        public DelegateUpdateRoamSpriteHeadInfo EventUpdateOrganName;

        public UIRoamHeadInfoExLogic(CMoudlePlay aHostMoudle)
        {
            // No subscriptions happen here. They wait for Open, so a logic that is built but never
            // opened receives nothing.
            m_aMoudlePlay = aHostMoudle;
        }

        /// <summary>
        /// Only raises EventClearPool for listeners. ClearPoolPart is the method that releases
        /// resource pools itself.
        /// </summary>
        public void ClearPool()
        {
            if (EventClearPool != null)
            {
                EventClearPool();
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_Roam;
        }

        /// <summary>
        /// 打开窗口
        /// </summary>

        public override void Open()
        {
            // Returning early when already showing stops a second Open from subscribing every
            // handler again, which would make each forwarded event fire twice.
            if (IsShowing)
            {
                return;
            }
			
            // 搜集资源
            AddNeedResources(
                strPathUi, TUiResourceType.EUi);

            // The main window prefab was queued as a UI resource, and every head part here is
            // queued as a panel resource. All of them are queued before base.Open, the last call
            // in this method.
            AddNeedResources(hangingpoint, TUiResourceType.EPanel);
            AddNeedResources(StrOtherBlood, TUiResourceType.EPanel);
            AddNeedResources(StrPlayerBlood, TUiResourceType.EPanel);
            AddNeedResources(strTeamOrUnionBlood, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadChatDialog, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadPlayerChatDialog, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadChatNameDialog, TUiResourceType.EPanel);
            AddNeedResources(const_StrMiniChatBoxPath, TUiResourceType.EPanel);
            AddNeedResources(namePathUi, TUiResourceType.EPanel);
            AddNeedResources(const_StrLeftLabelModel, TUiResourceType.EPanel);
            AddNeedResources(const_StrRightLabelModel, TUiResourceType.EPanel);

            AddNeedResources(const_StrGrayLabelModel, TUiResourceType.EPanel);
            AddNeedResources(const_StrGreenLabelModel, TUiResourceType.EPanel);
            AddNeedResources(const_StrYellowLabelModel, TUiResourceType.EPanel);
            AddNeedResources(const_StrDamageSmashLabelModel, TUiResourceType.EPanel);
            AddNeedResources(const_StrDamageBlockSelfLabelModel, TUiResourceType.EPanel);
            AddNeedResources(const_StrBrightRedLabelModel, TUiResourceType.EPanel);
            AddNeedResources(const_StrBlueLabelModel, TUiResourceType.EPanel);

            AddNeedResources(const_StrHeadCamp, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadPk, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadInfoUnionName, TUiResourceType.EPanel);

            AddNeedResources(const_StrHeadIcon, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadUnion, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadUnionName, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadOffensiveIcon, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadOffensiveName, TUiResourceType.EPanel);
            AddNeedResources(const_StrHeadVip, TUiResourceType.EPanel);//格斗王称号
            AddNeedResources(const_StrTurnJobTitlePath, TUiResourceType.EPanel);//转职称号
            AddNeedResources(const_StrRoleTitlePath, TUiResourceType.EPanel);//称号头顶显示
            AddNeedResources(const_StrRoleTitleSpritePath, TUiResourceType.EPanel);//称号头顶显示
            AddNeedResources(const_StrRoleCustomTitlePath, TUiResourceType.EPanel);//玩家自己定义称号头顶显示

            // Open and Close test the same World condition, so each handler added here is removed
            // there. FightLogic and RoleInfo are reached only inside this block.
            if (m_aMoudlePlay.World != null)
            {
                m_aMoudlePlay.World.EventShowHeadInfo += OnShowSpriteHeadInfo;
                m_aMoudlePlay.World.EventRemoveHeadInfo += OnRemoveSpriteHeadInfo;

                m_aMoudlePlay.FightLogic.EventRoamSpriteDamage += OnSpriteDamage;
                m_aMoudlePlay.FightLogic.EventSpriteRecovery += OnSpriteRecovery;
                m_aMoudlePlay.FightLogic.EventFloatingHurt += OnFloatingHurt;
                m_aMoudlePlay.FightLogic.EventSpritePropertyChange += OnSpritePropertyChange;
                m_aMoudlePlay.FightLogic.EventSpriteDead += OnSpriteDead;
                m_aMoudlePlay.FightLogic.EventSpriteRelive += OnSpriteRelive;

                m_aMoudlePlay.FightLogic.EventHandleFightState += OnHandleFightState;

                m_aMoudlePlay.RoleInfo.EventRoleExpUpdate += OnExpUpdate;

                m_aMoudlePlay.World.EventUpdateRivalryState += UpdateRivalryState;
                m_aMoudlePlay.World.EventUpdateOrganName += UpdateOrganName;
            }
            base.Open();
        }

        /// <summary>
        /// Releases the pools of the seven floating-number label prefabs and the three title
        /// prefabs through ResourceManager. The other panels queued in Open keep their pools.
        /// </summary>
        public void ClearPoolPart()
        {
            ResourceManager.Instance.ClearPool(const_StrGrayLabelModel);
            ResourceManager.Instance.ClearPool(const_StrGreenLabelModel);
            ResourceManager.Instance.ClearPool(const_StrYellowLabelModel);
            ResourceManager.Instance.ClearPool(const_StrDamageSmashLabelModel);
            ResourceManager.Instance.ClearPool(const_StrDamageBlockSelfLabelModel);
            ResourceManager.Instance.ClearPool(const_StrBrightRedLabelModel);
            ResourceManager.Instance.ClearPool(const_StrBlueLabelModel);

            //卸载称号资源
            ResourceManager.Instance.ClearPool(const_StrRoleTitlePath);//称号头顶显示
            ResourceManager.Instance.ClearPool(const_StrRoleTitleSpritePath);//称号头顶显示
            ResourceManager.Instance.ClearPool(const_StrRoleCustomTitlePath);//玩家自己定义称号头顶显示
        }

        /// <summary>
        /// 注意：只加载地图上象内所有已存在的
        /// </summary>
		private void AddSourceAllTitle()//获取世界地图上 已存在的所有表现资源路径
        {
            if (AData<TitleData>.Dict != null)
            {
                var arrIds = AData<TitleData>.Dict.Keys.GetEnumerator();
                if (arrIds != null)
                {
                    while (arrIds.MoveNext())
                    {
                        //称号
                        if (AData<TitleData>.Dict[arrIds.Current].title_type1 == 2 || AData<TitleData>.Dict[arrIds.Current].title_type1 == 3)
                        {
                            //路径
                            SourceData dat = null;
                            int titlestrIds = AData<TitleData>.Dict[arrIds.Current].title_performance;
                            AData<SourceData>.Dict.TryGetValue(titlestrIds, out dat);
                            if (dat != null)
                            {
                                AddNeedResources
					                (
						                dat.SourcePath
						                , TUiResourceType.EPanel
					                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the fight logic's fight-state notice unchanged.
        /// </summary>
        private void OnHandleFightState(CSprite aSprite)
        {
            if (EventHandleFightState != null)
            {
                EventHandleFightState(aSprite);
            }
        }

        public override void Close()
        {
            // Mirrors the subscriptions made in Open. Any handler left attached would keep this
            // instance reachable from the world or the fight logic and still forwarding after
            // close.
            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
            {
                m_aMoudlePlay.World.EventShowHeadInfo -= OnShowSpriteHeadInfo;
                m_aMoudlePlay.World.EventRemoveHeadInfo -= OnRemoveSpriteHeadInfo;

                m_aMoudlePlay.FightLogic.EventRoamSpriteDamage -= OnSpriteDamage;
                m_aMoudlePlay.FightLogic.EventSpriteRecovery -= OnSpriteRecovery;
                m_aMoudlePlay.FightLogic.EventFloatingHurt -= OnFloatingHurt;
                m_aMoudlePlay.FightLogic.EventSpritePropertyChange -= OnSpritePropertyChange;
                m_aMoudlePlay.FightLogic.EventSpriteDead -= OnSpriteDead;
                m_aMoudlePlay.FightLogic.EventSpriteRelive -= OnSpriteRelive;

                m_aMoudlePlay.RoleInfo.EventRoleExpUpdate -= OnExpUpdate;

                m_aMoudlePlay.FightLogic.EventHandleFightState -= OnHandleFightState;
                m_aMoudlePlay.World.EventUpdateRivalryState -= UpdateRivalryState;
                m_aMoudlePlay.World.EventUpdateOrganName -= UpdateOrganName;
            }
			
			// Stops the timed callbacks tied to this instance, which is the owner
			// DelayRemoveSpriteHeadInfo passes when it schedules a delayed removal. A pending
			// removal therefore does not run against a closed window.
			TimeCallBack.StopAllSelf(this);
			
            // Removes the state hooks that OnShowSpriteHeadInfo added to each tracked sprite, so
            // their status mechanisms no longer call back into this logic. Entries with no sprite
            // or no status mechanism are skipped.
            for (int i = 0; i < m_ltSpriteShowed.Count; i++)
            {
                CSprite sprite = m_ltSpriteShowed[i];
                if (sprite == null || sprite.MechStatus == null)
                    continue;
                sprite.MechStatus.DelFirstStateLeaveDelegate(
                    CSpriteStatusMechanism.T_SpriteStatus.E_Active,
                    DelayRemoveSpriteHeadInfo);
                sprite.MechStatus.DelFirstStateEnterDelegate(
                    CSpriteStatusMechanism.T_SpriteStatus.E_Active,
                    AddSpriteHeadInfo);
            }

            // The list is emptied after the hooks are removed, so a later Open starts tracking
            // from scratch.
            m_ltSpriteShowed.Clear();
            base.Close();
        }

        /// <summary>
        /// Compares the id with the world's own sprite. Returns false when the module or the world
        /// is missing.
        /// </summary>
        public bool IsSelf(int nSpriteID)
        {
            if (m_aMoudlePlay == null || m_aMoudlePlay.World == null)
            {
                return false;
            }
            return m_aMoudlePlay.World.Self.SpriteId == nSpriteID;
        }

        /// <summary>
        /// Returns true when the world template id lies in the inclusive range 32000157 to
        /// 32000163; for example 32000160 gives true and 32000164 gives false. Returns false when
        /// the module, the world or the template is missing.
        /// </summary>
        public bool IsInPowerTowen()
        {
            if (m_aMoudlePlay == null || m_aMoudlePlay.World == null || this.MoudlePlay.World.DatWorldTemplate == null)
            {
                return false;
            }
            var templateId = MoudlePlay.World.DatWorldTemplate.iId;
            if (32000157 <= templateId && 32000163 >= templateId)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns the world's list itself, or null when there is no module or world, so callers
        /// must check for null.
        /// </summary>
        public List<CSprite> GetSpriteList()
        {
            if (m_aMoudlePlay == null || m_aMoudlePlay.World == null)
            {
                return null;
            }
            return m_aMoudlePlay.World.SpriteList;
        }

        public delegate void DelegateRefreshSelfVipInfo();


        /// <summary>
        /// Invoked by RefreshSelfVipInfo. While it is null, the refresh does nothing.
        /// </summary>
        public DelegateRefreshSelfVipInfo DelRefreshSelfVipInfo;



        /// <summary>
        /// 格斗王称号
        /// </summary>
        public void RefreshSelfVipInfo()
        {
            if (DelRefreshSelfVipInfo != null)
            {
                DelRefreshSelfVipInfo();
            }
        }

        /// <summary>
        /// Handler for the world's rivalry update. It forwards to EventUpdateRoamSpriteHeadInfo.
        /// </summary>
        private void UpdateRivalryState(CSprite aSprite)
        {
            if (EventUpdateRoamSpriteHeadInfo != null)
            {
                EventUpdateRoamSpriteHeadInfo(aSprite);
            }
        }

        private void UpdateOrganName(CSprite _Sprite)
        {
            if (EventUpdateOrganName != null)
            {
                EventUpdateOrganName (_Sprite);
            }
        }

        private void OnShowSpriteHeadInfo(CSprite aSprite)
        {
            // Shows the head at once by calling the same handler the status mechanism calls on
            // entering E_Active, passing E_Active as both states and the sprite as the only param.
            AddSpriteHeadInfo(CSpriteStatusMechanism.T_SpriteStatus.E_Active, CSpriteStatusMechanism.T_SpriteStatus.E_Active, new object[] { aSprite });
            // Every show deletes each hook before adding it. Showing the same sprite again
            // therefore repeats the same delete-then-add pair instead of stacking plain adds;
            // later active-state changes then show or remove the head without any further call.
            aSprite.MechStatus.DelFirstStateLeaveDelegate(
                CSpriteStatusMechanism.T_SpriteStatus.E_Active,
                DelayRemoveSpriteHeadInfo);
            aSprite.MechStatus.DelFirstStateEnterDelegate(
                CSpriteStatusMechanism.T_SpriteStatus.E_Active,
                AddSpriteHeadInfo);
            aSprite.MechStatus.AddFirstStateLeaveDelegate(
                CSpriteStatusMechanism.T_SpriteStatus.E_Active,
                DelayRemoveSpriteHeadInfo);
            aSprite.MechStatus.AddFirstStateEnterDelegate(
                CSpriteStatusMechanism.T_SpriteStatus.E_Active,
                AddSpriteHeadInfo);
            // Tracks the sprite only if no entry has the same SpriteId. For example, with ids 5
            // and 9 tracked, showing a new instance with id 9 keeps the old entry and adds
            // nothing, though its hooks were still registered above.
            var canAddSprite = true;
            for (int i = 0; i < m_ltSpriteShowed.Count; i++)
            {
                CSprite sprite = m_ltSpriteShowed[i];
                if (sprite != null && sprite.SpriteId == aSprite.SpriteId)
                {
                    canAddSprite = false;
                }
            }
            if (canAddSprite)
            {
                m_ltSpriteShowed.Add(aSprite);
            }
        }

        /// <summary>
        /// Runs both as the state-enter hook and by direct call. param[0] must be a CRoamSprite, or
        /// nothing is raised; a plain CSprite passed from OnShowSpriteHeadInfo is still tracked and
        /// hooked but gets no show event.
        /// </summary>
        private void AddSpriteHeadInfo(
        CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            if (param == null || param.Length == 0)
            {
				return;
            }

            var sprite = param[0] as CRoamSprite;
            if (sprite == null)
            {
				return;
            }

            if (EventShowHeadInfo != null)
            {
                EventShowHeadInfo(sprite);
            }
        }

        /// <summary>
        /// Runs as the state-leave hook. Instead of removing at once, it schedules a single call to
        /// RemoveSpriteHeadInfo after 0.3, with the states and params captured by the lambda. This
        /// instance is the owner, so Close can stop the call.
        /// </summary>
        private void DelayRemoveSpriteHeadInfo(
		CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            TimeCallBack.DelegateNormalCallBack del =
			(iTarget) =>
			{
				this.RemoveSpriteHeadInfo(eOldState, eCurState, param);
			};
            TimeCallBack.BeginForNormalCallBack(this, 0.3f, del, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Follows the same param rule as AddSpriteHeadInfo: empty params, or a first element that
        /// is not a CRoamSprite, end the call without removing anything.
        /// </summary>
        private void RemoveSpriteHeadInfo(
        CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
            if (param == null || param.Length == 0)
            {
				return;
            }

            var sprite = param[0] as CRoamSprite;
            if (sprite == null)
            {
				return;
            }

            OnRemoveSpriteBloodHeadInfo(sprite);
        }

        /// <summary>
        /// Scans the tracked list for the sprite's id and raises EventRemoveBloodHeadInfo for each
        /// match; client-controlled entries never match. The list is not changed, and a sprite that
        /// was never shown raises nothing.
        /// </summary>
        private void OnRemoveSpriteBloodHeadInfo(CSprite aSprite)
        {
            for (int i = 0; i < m_ltSpriteShowed.Count; i++)
            {
                CSprite sprite = m_ltSpriteShowed[i];
                if (sprite == null
                    || sprite.ControlBy == CActor.E_ControlBy.Client)
                    continue;
                if (sprite.SpriteId == aSprite.SpriteId)
                {
                    if (EventRemoveBloodHeadInfo != null)
                    {
                        EventRemoveBloodHeadInfo(aSprite);
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the world's remove event. It uses the same match rules as the blood removal
        /// but raises EventRemoveHeadInfo, and it also leaves the sprite in the tracked list.
        /// </summary>
        private void OnRemoveSpriteHeadInfo(CSprite aSprite)
        {
            for (int i = 0; i < m_ltSpriteShowed.Count; i++)
            {
                CSprite sprite = m_ltSpriteShowed[i];
                if (sprite == null
                    || sprite.ControlBy == CActor.E_ControlBy.Client)
                    continue;
                if (sprite.SpriteId == aSprite.SpriteId)
                {
                    if (EventRemoveHeadInfo != null)
                    {
                        EventRemoveHeadInfo(aSprite);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the fight logic's roam damage event unchanged.
        /// </summary>
        private void OnSpriteDamage(CLogicFight.CDamageInfo aDamageInfo)
        {
            if (EventSpriteDamage != null)
            {
                EventSpriteDamage(aDamageInfo);
            }
        }

        private void OnSpriteRecovery(CSprite aSprite, CLogicFight.ERecoveryType type, int nValue)
        {
            if (EventSpriteRecovery != null)
            {
                EventSpriteRecovery(aSprite, type, nValue);
            }
        }

        /// <summary>
        /// Passes on the target id and its hurt list as given; the list reference is handed over,
        /// not copied.
        /// </summary>
        private void OnFloatingHurt(
        int nAimSpriteID, List<CLogicFight.CFloatingHurtInfo> ltFloatingHurt)
        {
            if (EventFloatingHurt != null)
            {
				EventFloatingHurt(nAimSpriteID, ltFloatingHurt);
            }
        }

        private void OnExpUpdate(int nExpAdd, int nExpRatio)
        {
            if (EventSpriteExpUpdate != null)
            {
                EventSpriteExpUpdate(nExpAdd, nExpRatio);
            }
        }

        /// <summary>
        /// Stops here for any sprite whose type is not PlayerSelf, so listeners only see the
        /// player's own property changes.
        /// </summary>
        private void OnSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList)
        {
			if (aSprite.SpriteType != CSprite.ESpriteType.PlayerSelf)
			{
				return;
			}
				
            if (EventSpritePropertyChange != null)
            {
                EventSpritePropertyChange(aSprite, arrPropList);
            }
        }

        /// <summary>
        /// Looks the sprite up through the world. Returns null when the module or the world is
        /// missing.
        /// </summary>
        public CSprite GetSprite(int nSpriteId)
        {
            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
            {
                return m_aMoudlePlay.World.GetSprite(nSpriteId);
            }
            return null;
        }

        private void OnSpriteDead(CRoamSprite aSprite)
        {
            if (EventSpriteAlive != null)
            {
                EventSpriteAlive(aSprite, false);
            }
        }

        private void OnSpriteRelive(CRoamSprite aSprite)
        {
            if (EventSpriteAlive != null)
            {
                EventSpriteAlive(aSprite, true);
            }
        }

        /// <summary>
        /// Adds the HeadInfo flag to the base groups with a bitwise OR, so this window also stays a
        /// member of every group the base reports.
        /// </summary>
        public override int GetUIGroup()
        {
            return (int)E_UIGroup.HeadInfo | base.GetUIGroup();
        }

        public delegate void DelegateClearPool();

        /// <summary>
        /// Raised only by ClearPool.
        /// </summary>
        public DelegateClearPool EventClearPool;

        /// <summary>
        /// Main window prefab. It is the only path queued as TUiResourceType.EUi in Open.
        /// </summary>
        public const string strPathUi = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/ui_RoamHeadInfoWindowEx.prefab";

        public const string namePathUi = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_Name.prefab";

        public const string const_StrHeadChatDialog = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Dialog.prefab";

        public const string const_StrHeadPlayerChatDialog = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_PlayerDialog.prefab";

        public const string const_StrHeadChatNameDialog = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_DialogName.prefab";

        public const string const_StrMiniChatBoxPath = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_PlayerDialogListModel.prefab";

        public const string const_StrLeftLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromLeftLabelModel.prefab";

        public const string const_StrRightLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromRightLabelModel.prefab";

        public const string const_StrCenterLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromCenterLabelModel.prefab";


        /// <summary>
        /// Floating-number label prefabs. The seven used by this class are queued in Open and have
        /// their pools released by ClearPoolPart.
        /// </summary>
        public const string const_StrGrayLabelModel =
            GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number1.prefab";

        public const string const_StrGreenLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number2.prefab";


        public const string const_StrYellowLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number6.prefab";

        public const string const_StrBrightRedLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number7.prefab";

        public const string const_StrBlueLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number8.prefab";

        public const string const_StrDamageBlockSelfLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number9.prefab";

        public const string const_StrDamageSmashLabelModel = GameConstDef.TWD_Name_UI_Source_Prefab
            + "/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number10.prefab";

        public const string hangingpoint = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/hangingpoint.prefab";


        // 血条相关
        public const string StrOtherBlood = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_OtherBlood.prefab";

        public const string StrPlayerBlood = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_PlayerBlood.prefab";


        public const string strTeamOrUnionBlood = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_TeammateBlood.prefab";

        public const string const_StrHeadCamp =GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_CampModel.prefab";

        public const string const_StrHeadInfoUnionName = GameConstDef.TWD_Name_UI_Source_Prefab +
            "/package_ui_RoamHeadInfo/RoamHeadInfo_UnionName.prefab"; 


        public const string const_StrHeadIcon =GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_InbreakIconModel.prefab";

        public const string const_StrHeadUnion = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_UnionIcon.prefab";

        public const string const_StrHeadUnionName = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_UnionIconName.prefab";

        public const string const_StrHeadOffensiveIcon = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_OffensiveIcon.prefab";


        public const string const_StrHeadOffensiveIconName = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_OffensiveIconName.prefab";

        public const string const_StrHeadOffensiveName = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_OffensiveName.prefab";

        public const string const_StrHeadPk = GameConstDef.TWD_Name_UI_Source_Prefab + 
            "/package_ui_RoamHeadInfo/RoamHeadInfo_MassacreIconModel.prefab";

        public const string const_StrHeadVip = GameConstDef.TWD_Name_UI_Source_Prefab +
            "/package_ui_RoamHeadInfo/RoamHeadInfo_VipIcon.prefab";

        /// <summary>
        /// 转职文字头顶显示
        /// </summary>
        public const string const_StrTurnJobTitlePath = GameConstDef.TWD_Name_UI_Source_Prefab +
            "/package_ui_RoamHeadInfo/RoamHeadInfo_Transfer.prefab";

        /// <summary>
        /// 称号文字
        /// </summary>
        public const string const_StrRoleTitlePath = GameConstDef.TWD_Name_UI_Source_Prefab +
            "/package_ui_RoamHeadInfo/RoamHeadInfo_designation.prefab";

        /// <summary>
        /// 称号图片
        /// </summary>
        public const string const_StrRoleTitleSpritePath = GameConstDef.TWD_Name_UI_Source_Prefab +
            "/package_ui_RoamHeadInfo/RoamHeadInfo_designation2.prefab";

        /// <summary>
        /// 玩家自己自定义称号
        /// </summary>
        public const string const_StrRoleCustomTitlePath = GameConstDef.TWD_Name_UI_Source_Prefab +
            "/package_ui_RoamHeadInfo/RoamHeadInfo_SwornDesignation.prefab";
    }
}
