/*
 * Holds the overhead-info window and the label and bar prefabs it needs, and passes World,
 * FightLogic and RoleInfo notifications on through its own public delegate fields to whatever
 * display code has assigned them. Open registers every prefab path, subscribes the private
 * handlers and then calls base.Open. Close undoes all of that in reverse. Each sprite reported for
 * showing is kept in a list, deduplicated by SpriteId, and gets hooks on its Active state:
 * re-entering Active raises the show event again, and leaving Active raises the remove event after
 * a 0.3 second delay. Every outgoing delegate is checked for null before it is raised, so nothing
 * breaks when no display has assigned one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX
{
    namespace Ui
    {
        /// <summary>
        /// Relays world and fight events to the overhead display through its public events. It also
        /// tracks which sprites currently have head info shown.
        /// </summary>
        public class UiRoamHeadInfoLogic : BomberUiLogicBase
        {
            /// <summary>
            /// The window itself is the only path registered as an EUi resource. Every public
            /// constant below is registered as EPanel.
            /// </summary>
            private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/ui_RoamHeadInfoWindow.prefab";

            /// <summary>
            /// These paths are public, so code outside this class can refer to the same prefabs
            /// that Open registers as needed resources.
            /// </summary>
            public const string const_StrRoamHeadInfo = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo.prefab";
            public const string const_StrLeftLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromLeftLabelModel.prefab";
            public const string const_StrRightLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_FromRightLabelModel.prefab";
            public const string const_StrGrayLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number1.prefab";
            public const string const_StrGreenLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number2.prefab";
            public const string const_StrRedLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number3.prefab";
            public const string const_StrDarkGreyLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number4.prefab";
            public const string const_StrRosinessLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number5.prefab";
            public const string const_StrYellowLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number6.prefab";
            public const string const_StrBrightRedLabelModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Fly_Number7.prefab";
            public const string const_StrName = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Name.prefab";
            public const string const_StrOtherBlood = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_OtherBlood.prefab";
            public const string const_StrPlayerBlood = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_PlayerBlood.prefab";
            public const string const_strTeamOrUnionBlood = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_TeammateBlood.prefab";
            public const string const_StrHeadChatDialog = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_Dialog.prefab";
            public const string const_StrHeadIcon = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_InbreakIconModel.prefab";
            public const string const_StrHeadCamp = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_CampModel.prefab";
            public const string const_StrHeadUnion = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_UnionIcon.prefab";
            public const string const_StrHeadInfoUnionName = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_UnionName.prefab";

            public delegate void DelegateShowHeadInfo(CSprite aSprite);
            /// <summary>
            /// These are plain public delegate fields rather than C# events, so any holder of this
            /// object can assign, replace or invoke them. Assigning with = instead of += drops
            /// earlier subscribers.
            /// </summary>
            public DelegateShowHeadInfo EventShowHeadInfo = null;

            public delegate void DelegateRemoveHeadInfo(CSprite aSprite);
            /// <summary>
            /// Raised only for sprites whose SpriteId is in the shown list, either straight from
            /// World or after the delayed removal.
            /// </summary>
            public DelegateRemoveHeadInfo EventRemoveHeadInfo = null;

            public delegate void DelegateSpriteDamage(CLogicFight.CDamageInfo aDamageInfo);
            /// <summary>
            /// Passed on unchanged from FightLogic.EventRoamSpriteDamage, with no filtering by
            /// sprite.
            /// </summary>
            public DelegateSpriteDamage EventSpriteDamage = null;

            public delegate void DelegateRoamSpriteRecovery(CSprite aSprite, CLogicFight.ERecoveryType type, int nValue);
            /// <summary>
            /// Passed on unchanged from FightLogic.EventSpriteRecovery.
            /// </summary>
            public DelegateRoamSpriteRecovery EventSpriteRecovery = null;

            public delegate void DelegateSpriteExpUpdate(int nExp, int nExpRatio);
            /// <summary>
            /// Fed by RoleInfo.EventRoleExpUpdate rather than by FightLogic. Both integers pass
            /// through untouched.
            /// </summary>
            public DelegateSpriteExpUpdate EventSpriteExpUpdate = null;

            public delegate void DelegateSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList);
            /// <summary>
            /// Raised only when the changed sprite's type is PlayerSelf.
            /// </summary>
            public DelegateSpritePropertyChange EventSpritePropertyChange = null;

            public delegate void DelegateFloatingHurt(int nAimSpriteID, List<CLogicFight.CFloatingHurtInfo> ltFloatingHurt);
            /// <summary>
            /// Passed on unchanged from FightLogic.EventFloatingHurt, keyed by the target sprite
            /// id.
            /// </summary>
            public DelegateFloatingHurt EventFloatingHurt = null;

            public delegate void DelegateSpriteAlive(CSprite aSprite, bool bIsAlive);
            /// <summary>
            /// Both OnSpriteDead and OnSpriteRelive feed this one delegate, so a single subscriber
            /// sees both transitions.
            /// </summary>
            public DelegateSpriteAlive EventSpriteAlive = null;

            /// <summary>
            /// Only the constructor sets this. Close, IsSelf, GetSpriteList and GetSprite check it
            /// for null before use.
            /// </summary>
            CMoudlePlay m_aMoudlePlay;

            /// <summary>
            /// 获取对应的游戏模块
            /// </summary>
            public CMoudlePlay MoudlePlay
            {
                get
                {
                    return m_aMoudlePlay;
                }
            }
            /// <summary>
            /// 已经在野外地图Sprite头部信息表里的角色的列表
            /// </summary>
            public List<CSprite> SpriteShowed
            {
                get
                {
                    // Returns the live list, so any change a caller makes alters what the
                    // deduplication and removal checks see.
                    return m_ltSpriteShowed;
                }
            }

            /// <summary>
            /// 已经在野外地图Sprite头部信息表里的角色的列表
            /// </summary>
            private List<CSprite> m_ltSpriteShowed = new List<CSprite>();

            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="aHostMoudle">UI对应游戏模块</param>
            public UiRoamHeadInfoLogic(CMoudlePlay aHostMoudle)
            {
                // Nothing is subscribed here. Event wiring happens only in Open.
                m_aMoudlePlay = aHostMoudle;
            }

            /// <summary>
            /// 设置UI窗口显示优先级
            /// </summary>
            /// <returns>显示优先级</returns>
            public override E_UIWindow_Level UIWindowLevel()
            {
                return E_UIWindow_Level.E_UIWindow_Level_Roam;
            }

            /// <summary>
            /// 打开角色头部信息界面
            /// </summary>
            public override void Open()
            {
                // Closing an already showing screen first removes the previous handlers and sprite
                // hooks, so reopening does not attach them twice.
                if (this.IsShowing)
                {
                    this.Close();
                }

                // Every label and bar prefab is registered before base.Open, so the display can
                // instantiate any of them once it is showing.
                AddNeedResources(strPathUi, TUiResourceType.EUi, false);
                // The same false flag is passed for every prefab. Only the window prefab above
                // uses the EUi type.
                AddNeedResources(const_StrRoamHeadInfo, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrLeftLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrRightLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrGrayLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrGreenLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrRedLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrDarkGreyLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrRosinessLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrYellowLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrBrightRedLabelModel, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrName, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrOtherBlood, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrPlayerBlood, TUiResourceType.EPanel, false);
                AddNeedResources(const_strTeamOrUnionBlood, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrHeadChatDialog, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrHeadIcon, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrHeadCamp, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrHeadUnion, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrHeadInfoUnionName, TUiResourceType.EPanel, false);

                // All subscriptions depend on World existing, including the FightLogic and
                // RoleInfo ones. Close removes them under the same World check.
                if (m_aMoudlePlay.World != null)
                {
                    // These two World events drive the shown list and the per-sprite Active state
                    // hooks.
                    m_aMoudlePlay.World.EventShowHeadInfo += OnShowSpriteHeadInfo;
                    m_aMoudlePlay.World.EventRemoveHeadInfo += OnRemoveSpriteHeadInfo;
                    
                    // Damage, recovery and floating-damage notifications are only forwarded, with
                    // no state kept here.
                    m_aMoudlePlay.FightLogic.EventRoamSpriteDamage += OnSpriteDamage;
                    m_aMoudlePlay.FightLogic.EventSpriteRecovery += OnSpriteRecovery;
                    m_aMoudlePlay.FightLogic.EventFloatingHurt += OnFloatingHurt;

                    m_aMoudlePlay.FightLogic.EventSpritePropertyChange += OnSpritePropertyChange;
                    // Death and revival go through separate handlers but both end in
                    // EventSpriteAlive.
                    m_aMoudlePlay.FightLogic.EventSpriteDead += OnSpriteDead;
                    m_aMoudlePlay.FightLogic.EventSpriteRelive += OnSpriteRelive;
                    // Experience updates come from RoleInfo, yet they are still subscribed only
                    // inside the World check.
                    m_aMoudlePlay.RoleInfo.EventRoleExpUpdate += OnExpUpdate;
                }

                // base.Open runs last, after every resource and subscription is in place.
                base.Open();
            }
            
            /// <summary>
            /// 关闭角色头部信息界面
            /// </summary>
            public override void Close()
            {
                // Close runs its full cleanup whether or not the screen is showing. When World is
                // null here, no handler is removed.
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
                }

                // Cancels pending delayed removals, so none fire after the screen has closed.
                TimeCallBack.StopAllSelf(this);

                // 清理列表
                for (int i = 0; i < m_ltSpriteShowed.Count; i++)
                {
                    // Null entries are skipped. The rest lose both Active hooks, so their state
                    // changes no longer call into this object.
                    CSprite spriteShowed = m_ltSpriteShowed[i];
                    if (spriteShowed != null)
                    {
                        spriteShowed.MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, DelayRemoveSpriteHeadInfo);
                        spriteShowed.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, AddSpriteHeadInfo);
                    }
                }
                // The list is cleared only after the loop, because the loop needs each entry to
                // remove its hooks.
                m_ltSpriteShowed.Clear();

                // base.Close runs after all subscriptions, timers and sprite hooks are gone.
                base.Close();
            }

            /// <summary>
            /// 是否是自己
            /// </summary>
            /// <param name="nSpriteID">角色ID</param>
            /// <returns>是否是玩家自己的角色信息</returns>
            public bool IsSelf(int nSpriteID)
            {
                // Returns false rather than throwing when the module, world or own sprite is not
                // available yet.
                if (m_aMoudlePlay == null 
                    || m_aMoudlePlay.World == null
                    || m_aMoudlePlay.World.Self == null)
                {
                    return false;
                }
                // The comparison is by SpriteId, so any sprite object that carries the player's
                // own id counts as self.
                return m_aMoudlePlay.World.Self.SpriteId == nSpriteID;
            }

            /// <summary>
            /// 获取所有角色的列表
            /// </summary>
            /// <returns>所有角色</returns>
            public List<CSprite> GetSpriteList()
            {
                // Callers must handle null when there is no world.
                if (m_aMoudlePlay == null
                    || m_aMoudlePlay.World == null)
                {
                    return null;
                }
                // Returns the world's own list, not a copy.
                return m_aMoudlePlay.World.SpriteList;
            }

            /// <summary>
            /// 显示单位头部信息
            /// </summary>
            /// <param name="aSprite">Sprite类型的对象</param>
            private void OnShowSpriteHeadInfo(CSprite aSprite)
            {
                // Raises the show event at once. The state delegates below handle later re-entries
                // into Active.
                AddSpriteHeadInfo(CSpriteStatusMechanism.T_SpriteStatus.E_Active, CSpriteStatusMechanism.T_SpriteStatus.E_Active, aSprite);

                // Deleting before adding means repeated show events leave exactly one leave/enter
                // delegate pair on the sprite.
                aSprite.MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, DelayRemoveSpriteHeadInfo);
                aSprite.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, AddSpriteHeadInfo);

                // Leaving Active schedules the delayed removal. Entering Active again calls
                // AddSpriteHeadInfo, which raises the show event.
                aSprite.MechStatus.AddFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, DelayRemoveSpriteHeadInfo);
                aSprite.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, AddSpriteHeadInfo);

                // Deduplicates by SpriteId rather than by reference, so a new sprite object with a
                // known id is not added again.
                bool bIsAdd = true;
                // The scan does not stop at the first match, and it only decides whether to add.
                // For example, with ids 5 and 9 already listed, a show for id 9 leaves two
                // entries, while a show for id 12 makes a third.
                for (int i = 0; i < m_ltSpriteShowed.Count; i++)
                {
                    CSprite spriteCheck = m_ltSpriteShowed[i];
                    // Null entries never count as a match.
                    if (spriteCheck != null && spriteCheck.SpriteId == aSprite.SpriteId)
                    {
                        bIsAdd = false;
                    }
                }

                if (bIsAdd)
                {
                    // The show event has already been raised above, whether or not the sprite is
                    // added here.
                    m_ltSpriteShowed.Add(aSprite);
                }
            }

            /// <summary>
            /// 添加角色的头部信息
            /// </summary>
            /// <param name="eOldState">角色状态类型</param>
            /// <param name="eCurState">角色状态类型</param>
            /// <param name="param">可变参数类型</param>
            private void AddSpriteHeadInfo(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
            {
                // Called directly from OnShowSpriteHeadInfo and by the sprite state mechanism. In
                // both cases the sprite arrives as the first element of param.
                if (param == null || param.Length == 0)
                {
                    return;
                }

                // Only CRoamSprite arguments raise the event; anything else is ignored.
                CRoamSprite aSprite = param[0] as CRoamSprite;
                // A sprite that is not a CRoamSprite still gets the state hooks and a list entry
                // from OnShowSpriteHeadInfo, but no show event.
                if (aSprite == null)
                {
                    return;
                }

                if (EventShowHeadInfo != null)
                {
                    // The state arguments are not read here. Any call that gets this far raises
                    // the show event.
                    EventShowHeadInfo(aSprite);
                }
            }

            /// <summary>
            /// 延迟消失角色头部信息
            /// </summary>
            /// <param name="eOldState">角色状态类型</param>
            /// <param name="eCurState">角色状态类型</param>
            /// <param name="param">可变参数类型</param>
            private void DelayRemoveSpriteHeadInfo(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
            {
                // The closure captures the states and arguments, so the removal later sees the
                // sprite as it was passed at leave time.
                TimeCallBack.DelegateNormalCallBack normalDelegate = delegate(System.Object iTarget)
                {
                    // When the delay ends, the removal goes through the same argument checks and
                    // the shown-list check as a direct removal.
                    RemoveSpriteHeadInfo(eOldState, eCurState, param);
                    return;                    
                };

                // The removal fires once, 0.3 seconds after the sprite leaves Active.
                // TimeCallBack.StopAllSelf in Close cancels it if it is still pending.
                TimeCallBack.BeginForNormalCallBack(this, 0.3f, normalDelegate, TimeCallBack.E_Style.E_Style_Once);
            }

            /// <summary>
            /// 消失角色头部信息
            /// </summary>
            /// <param name="eOldState">角色状态类型</param>
            /// <param name="eCurState">角色状态类型</param>
            /// <param name="param">可变参数类型</param>
            private void RemoveSpriteHeadInfo(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
            {
                // An empty or missing argument array ends the removal without raising anything.
                if (param == null || param.Length == 0)
                {
                    return;
                }

                // As with showing, only CRoamSprite arguments lead to a removal.
                CRoamSprite aSprite = param[0] as CRoamSprite;
                if (aSprite == null)
                {
                    return;
                }

                // The final step is the shown-list check, so a sprite never recorded as shown
                // produces no remove event.
                OnRemoveSpriteHeadInfo(aSprite);
            }

            /// <summary>
            /// 消失玩家头部信息
            /// </summary>
            /// <param name="aSprite">角色</param>
            private void OnRemoveSpriteHeadInfo(CSprite aSprite)
            {
                // A removal is only relayed for sprites recorded as shown. It is raised once per
                // matching entry, and the list itself is left unchanged.
                for (int i = 0; i < m_ltSpriteShowed.Count; i++)
                {
                    // Matching is by SpriteId, so the event carries the incoming sprite object
                    // even if the listed object is a different instance.
                    CSprite spriteCheck = m_ltSpriteShowed[i];
                    if (spriteCheck != null && spriteCheck.SpriteId == aSprite.SpriteId)
                    {
                        if (EventRemoveHeadInfo != null)
                        {
                            // The sprite's Active hooks also stay attached, so a later re-entry
                            // into Active raises the show event again until Close removes the
                            // hooks.
                            EventRemoveHeadInfo(aSprite);
                        }
                    }
                }
            }

            /// <summary>
            /// 角色减血
            /// </summary>
            /// <param name="aDamageInfo">伤害信息</param>
            private void OnSpriteDamage(CLogicFight.CDamageInfo aDamageInfo)
            {
                if (EventSpriteDamage != null)
                {
                    // The damage info is passed on as received. Subscribers decide what to show
                    // for it.
                    EventSpriteDamage(aDamageInfo);
                }
            }

            /// <summary>
            /// 角色加血
            /// </summary>
            /// <param name="aSprite">角色</param>
            /// <param name="type">恢复类型</param>
            /// <param name="nValue">恢复数值</param>
            private void OnSpriteRecovery(CSprite aSprite, CLogicFight.ERecoveryType type, int nValue)
            {
                if (EventSpriteRecovery != null)
                {
                    // The recovery type and amount pass through together with the sprite they
                    // apply to.
                    EventSpriteRecovery(aSprite, type, nValue);
                }
            }

            /// <summary>
            /// 浮动伤害
            /// </summary>
            /// <param name="nAimSpriteID">敌方角色ID</param>
            /// <param name="ltFloatingHurt">浮动伤害信息列表</param>
            private void OnFloatingHurt(int nAimSpriteID, List<CLogicFight.CFloatingHurtInfo> ltFloatingHurt)
            {
                if (EventFloatingHurt != null)
                {
                    // The whole list is handed over in one call for each target sprite.
                    EventFloatingHurt(nAimSpriteID, ltFloatingHurt);
                }
            }

            /// <summary>
            /// 角色经验值更新
            /// </summary>
            /// <param name="nExpAdd">更新经验值</param>
            /// <param name="nExpRatio">经验值倍数</param>
            private void OnExpUpdate(int nExpAdd, int nExpRatio)
            {
                if (EventSpriteExpUpdate != null)
                {
                    // The handler names its first value nExpAdd while the delegate calls it nExp.
                    // The value itself passes through unchanged.
                    EventSpriteExpUpdate(nExpAdd, nExpRatio);
                }
            }

            /// <summary>
            /// 角色属性改变
            /// </summary>
            /// <param name="aSprite">角色</param>
            /// <param name="arrPropList">角色改变属性数组</param>
            private void OnSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList)
            {
                // Property changes are relayed only for the player's own sprite. Changes to other
                // sprites are dropped here.
                if (aSprite.SpriteType != CSprite.ESpriteType.PlayerSelf)
                {
                    return;
                }

                // The property map is handed over as received, so subscribers get the same
                // dictionary instance.
                if (EventSpritePropertyChange != null)
                {
                    EventSpritePropertyChange(aSprite, arrPropList);
                }
            }

            /// <summary>
            /// 获取角色
            /// </summary>
            /// <param name="nSpriteId">角色ID</param>
            /// <returns>角色</returns>
            public CSprite GetSprite(int nSpriteId)
            {
                // Returns null when there is no module or world, so callers must handle null.
                if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
                {
                    return m_aMoudlePlay.World.GetSprite(nSpriteId);
                }

                return null;
            }

            /// <summary>
            /// 角色死亡
            /// </summary>
            /// <param name="aSprite">角色</param>
            private void OnSpriteDead(CRoamSprite aSprite)
            {
                // Death and revival share one event. The bool is false for death and true for
                // revival.
                if (EventSpriteAlive != null)
                {
                    // false marks death here.
                    EventSpriteAlive(aSprite, false);
                }
            }

            /// <summary>
            /// 角色复活
            /// </summary>
            /// <param name="aSprite">角色</param>
            private void OnSpriteRelive(CRoamSprite aSprite)
            {
                if (EventSpriteAlive != null)
                {
                    // true marks revival here.
                    EventSpriteAlive(aSprite, true);
                }
            }
        }
    }
}
