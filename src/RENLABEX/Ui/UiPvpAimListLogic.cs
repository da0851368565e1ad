/*
 * Keeps the lock-target list of other player sprites and ranks them for the window. InitLogic
 * subscribes to world and fight events (sprites added, removed, revived, dead or damaged, PK
 * state, fight state, rivalry, aim change), and Close removes the same handlers and stops the
 * refresh timer. Sprites added one at a time get enter and leave delegates for the Active status,
 * so they sit in m_ltAimCanBeSelected only while Active; RebuildList instead refills the list
 * straight from the world's sprite list. UpdateList rescores every item, raises OnListUpdate and,
 * in active mode, schedules itself again. GetTopValues returns the best-scored items and keeps the
 * current aim at a stable index.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiPvpAimListLogic : BomberUiLogicBase
    {
        const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_QuickUseWindow/ui_LockTargetWindow.prefab";
        public const string const_strItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_QuickUseWindow/LockTargetWindow_TargetModel.prefab";
        /// <summary>
        /// Reason a sprite is considered for the list. IsAllowedEnterTarget refuses EnterView,
        /// SwitchPKMode, MurderValueToZero and Init outside active mode, and refuses
        /// EnterFightState inside it.
        /// </summary>
        public enum EnterListType
        {
            Init,
            EnterView,      //进入视野 //刷新列表
            SwitchPKMode,   //切PK模式 //重建列表
            DamageFromMe,   //受到伤害(自己|对方) //刷新列表
            DamageForMe,    //受到伤害(对方|自己) //刷新列表
            RivalryUpdate,  //仇人             //刷新列表
            EnterFightState,//进入战斗状态      //刷新列表
            MurderValueToZero,//杀戮值归零        // 重建列表

        }
        /// <summary>
        /// Reason a sprite is considered for removal. Only LeaveFightState is checked, and it is
        /// refused in active mode.
        /// </summary>
        public enum LeaveListType
        {
            ExitView,
            SwitchPKMode,
            LeaveFightState,
            MurderValueToZero,// 重建列表
            Init,
        }

        /// <summary>
        /// Raised after the list is rescored and also on aim change or a death-sneak refresh, so
        /// the view redraws.
        /// </summary>
        public System.Action OnListUpdate;
        
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// Current candidates, in insertion order. AddCanbeSelectSprite skips sprites already
        /// present, and RebuildList clears the list before refilling it.
        /// </summary>
        List<AimListItem> m_ltAimCanBeSelected = new List<AimListItem>();
        /// <summary>
        /// Keys are players added because their TempFightingState turned positive; only these are
        /// removed again when that state ends. The values stay 0.
        /// </summary>
        Dictionary<CSprite, int> cacheTempFightingStateList = new Dictionary<CSprite, int>();
        /// <summary>
        /// Key object for TimeCallBack, so StopAllSelf can stop the refresh that UpdateList
        /// schedules.
        /// </summary>
        private object activeUpdateTimeObj = new object();

        public UiPvpAimListLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Active mode means a PvP context: ladder, union war, flag capture, self not in Peace
        /// state, or world type 3. Missing world, self or template counts as inactive.
        /// </summary>
        public bool IsActiveMode
        {
            get
            {
                if (MoudlePlay.World == null)
                    return false;
                if (MoudlePlay.World.Self == null)
                    return false;
                if (MoudlePlay.World.DatWorldTemplate == null)
                    return false;

                if (MoudlePlay.LogicLadder.IsInLadder || MoudlePlay.LogicUnionWar.IsInUnionWar
                    || MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle || MoudlePlay.LogicFlagCapture.IsInFlagCaptrueType)
                    return true;
                // Example: outside ladder, union war and flag capture, a self in Peace on a world
                // whose world_type is not 3 is not in active mode.
                return (MoudlePlay.World.Self.PkState != (int)UiMainWndDesigner.PkState.Peace || MoudlePlay.World.DatWorldTemplate.world_type == 3);
            }
        }

        public override void InitLogic()
        {
            m_iMoudlePlay.World.EventOnAddSprite += OnAddSprite;
            m_iMoudlePlay.FightLogic.EventSpriteRelive += OnAddSprite;
            m_iMoudlePlay.World.EventOnRemoveSprite += OnDelSprite;
            m_iMoudlePlay.FightLogic.EventSpriteDead += OnDelSprite;
            m_iMoudlePlay.FightLogic.EventSpriteUpdatePKState += UpdatePkState;
            m_iMoudlePlay.InteractionAimLogic.EventChangeAim += UpdateAim;
            m_iMoudlePlay.FightLogic.EventHandleFightState += OnHandleFightState;
            m_iMoudlePlay.FightLogic.EventRoamSpriteDamage += OnSpriteDamage;
            m_iMoudlePlay.World.EventUpdateRivalryState += OnUpdateRivalryState;
            m_iMoudlePlay.World.EventRefreshSelfDeathSneak += RefreshSelfDeathSneak;

            // If self does not exist yet, the murderous-look callback is attached when self enters
            // the scene; that handler then unsubscribes itself, so it runs once.
            if (m_iMoudlePlay.World.Self != null)
            {
                m_iMoudlePlay.World.Self.MechPropertyFight.AddPropertyFightChangeCB(RENLABEX.Game.CPropertyFightMechanism.TPropertyType.E_MurderousLook, OnSelfMurderousLookUpdate);
            }
            else
            {
                m_iMoudlePlay.World.EventSelfEnterScene += OnEventSelfEnterScene;
            }

            // Initial fill: with the Init reason no sprite passes outside active mode, so the list
            // starts empty there.
            RebuildList(EnterListType.Init, LeaveListType.Init);

            base.InitLogic();
        }

        public override void Close()
        {
            m_iMoudlePlay.World.EventOnAddSprite -= OnAddSprite;
            m_iMoudlePlay.FightLogic.EventSpriteRelive -= OnAddSprite;
            m_iMoudlePlay.World.EventOnRemoveSprite -= OnDelSprite;
            m_iMoudlePlay.FightLogic.EventSpriteDead -= OnDelSprite;
            m_iMoudlePlay.FightLogic.EventSpriteUpdatePKState -= UpdatePkState;
            m_iMoudlePlay.InteractionAimLogic.EventChangeAim -= UpdateAim;
            m_iMoudlePlay.FightLogic.EventHandleFightState -= OnHandleFightState;
            m_iMoudlePlay.FightLogic.EventRoamSpriteDamage -= OnSpriteDamage;
            m_iMoudlePlay.World.EventUpdateRivalryState -= OnUpdateRivalryState;
            m_iMoudlePlay.World.EventSelfEnterScene -= OnEventSelfEnterScene;
            m_iMoudlePlay.World.EventRefreshSelfDeathSneak -= RefreshSelfDeathSneak;

            if (m_iMoudlePlay.World.Self != null)
            {
                m_iMoudlePlay.World.Self.MechPropertyFight.DelPropertyFightChangeCB(RENLABEX.Game.CPropertyFightMechanism.TPropertyType.E_MurderousLook, OnSelfMurderousLookUpdate);
            }

            // Stops the pending refresh scheduled by UpdateList.
            TimeCallBack.StopAllSelf(activeUpdateTimeObj);

            base.Close();
        }

        private void OnEventSelfEnterScene()
        {
            m_iMoudlePlay.World.Self.MechPropertyFight.AddPropertyFightChangeCB(RENLABEX.Game.CPropertyFightMechanism.TPropertyType.E_MurderousLook, OnSelfMurderousLookUpdate);
            // The handler removed here is the one added in InitLogic.
            m_iMoudlePlay.World.EventSelfEnterScene -= OnEventSelfEnterScene;
        }

        public override void Open()
        {
            AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPanel, TUiResourceType.EPanel);
            base.Open();
        }

        private void OnAddSprite(CSprite sp)
        {
            // A sprite entering view or reviving is added only if it passes the EnterView check,
            // which needs active mode.
            if (IsAllowedEnterTarget(sp, EnterListType.EnterView))
            {
                if (IsActiveMode)
                    AddSprite(sp);
            }
        }

        private void OnDelSprite(CSprite sp)
        {
            // For ExitView the leave check only needs a non-null sprite, so despawned or dead
            // sprites are removed.
            if (IsAllowedLeaveTarget(sp, LeaveListType.ExitView))
                DelSprite(sp);
        }

        /// <summary>
        /// Each delegate is removed before it is added, so calling AddSprite again for the same
        /// sprite keeps one registration. The direct call lists a sprite that is already Active
        /// without waiting for a status change.
        /// </summary>
        private void AddSprite(CSprite sp)
        {
            sp.MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, this.RemoveCanbeSelectSprite);
            sp.MechStatus.AddFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, this.RemoveCanbeSelectSprite);
            sp.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, this.AddCanbeSelectSprite);
            sp.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, this.AddCanbeSelectSprite);

            if (sp.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Active)
            {
                AddCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus.E_Active, CSpriteStatusMechanism.T_SpriteStatus.E_Active, sp);
            }
        }

        private void DelSprite(CSprite sp)
        {
            sp.MechStatus.DelFirstStateLeaveDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, this.RemoveCanbeSelectSprite);
            sp.MechStatus.DelFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, this.AddCanbeSelectSprite);
            // Both states are passed as E_None; RemoveCanbeSelectSprite ignores them and uses only
            // the sprite in param[0].
            RemoveCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus.E_None, CSpriteStatusMechanism.T_SpriteStatus.E_None, sp);
        }

        /// <summary>
        /// Outside active mode, a player whose TempFightingState turns positive is added and
        /// remembered; when it drops to 0 or below, only remembered players are removed. In active
        /// mode both the add and the removal are refused, so fight state leaves the list unchanged.
        /// </summary>
        private void OnHandleFightState(CSprite aSprite)
        {
            if (aSprite != null && aSprite is CPlayerSpriteBase)
            {
                if (((CPlayerSpriteBase)aSprite).TempFightingState > 0)
                {
                    if (IsAllowedEnterTarget(aSprite, EnterListType.EnterFightState))
                    {
                        if (!cacheTempFightingStateList.ContainsKey(aSprite))
                        {
                            cacheTempFightingStateList.Add(aSprite, 0);
                        }
                        AddSprite(aSprite);
                    }
                }
                else
                {
                    if (cacheTempFightingStateList.ContainsKey(aSprite))
                    {
                        if (IsAllowedLeaveTarget(aSprite, LeaveListType.LeaveFightState))
                        {
                            cacheTempFightingStateList.Remove(aSprite);
                            DelSprite(aSprite);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 若自身杀戮值归零 则相当于强制重刷列表
        /// </summary>
        /// <param name="fOld"></param>
        /// <param name="fNew"></param>
        private void OnSelfMurderousLookUpdate(float fOld, float fNew)
        {
            // Only a change from nonzero to zero rebuilds. Outside active mode the
            // MurderValueToZero reason admits no sprite, so the list ends up empty.
            if (fOld != 0f && fNew == 0f)
            {
                RebuildList(EnterListType.MurderValueToZero, LeaveListType.MurderValueToZero);
            }
        }

        /// <summary>
        /// Checks run in order: refusals by mode and reason; then, outside active mode, players
        /// whose UnPkStateCanHit is false; finally only non-null players other than self pass.
        /// Example: an enemy player entering view passes in active mode but is refused by the first
        /// check outside it.
        /// </summary>
        private bool IsAllowedEnterTarget(CSprite sp, EnterListType enterType)
        {
            //非活动模式/ 进入视野 或者 切换PK模式 或者 杀戮值归零时 或初始状态 不显示
            if (!IsActiveMode && (enterType == EnterListType.EnterView
                || enterType == EnterListType.SwitchPKMode
                || enterType == EnterListType.MurderValueToZero
                || enterType == EnterListType.Init))
                return false;
            if (IsActiveMode && enterType == EnterListType.EnterFightState)
                return false;
            if (!IsActiveMode && sp is CPlayerSpriteBase && !(sp as CPlayerSpriteBase).UnPkStateCanHit())
                return false;
            return (sp != null && sp is CPlayerSpriteBase && !sp.BeSelf());
        }

        private bool IsAllowedLeaveTarget(CSprite sp, LeaveListType leaveType)
        {
            if (IsActiveMode && leaveType == LeaveListType.LeaveFightState)
                return false;
            return (sp != null);
        }

        private void OnUpdateRivalryState(CSprite aSprite)
        {
            // Enemies are added if they pass the enter check; a sprite that turns Friend is
            // removed without a check.
            if (aSprite.BattleRelation == E_BattleRelation.Enemy)
            {
                if (IsAllowedEnterTarget(aSprite, EnterListType.RivalryUpdate))
                {
                    AddSprite(aSprite);
                }
            }
            else if (aSprite.BattleRelation == E_BattleRelation.Friend)
            {
                DelSprite(aSprite);
            }
        }

        private void OnSpriteDamage(CLogicFight.CDamageInfo aDamageInfo)
        {
            if (aDamageInfo == null)
                return;
            // Damage between self and another sprite adds that other sprite: self as attacker adds
            // the target, self as target adds the attacker. Self-inflicted damage and negative
            // damage values add nothing.
            if (aDamageInfo.nAttackerId == m_iMoudlePlay.World.Self.SpriteId && aDamageInfo.nAimSpriteID != m_iMoudlePlay.World.Self.SpriteId)
            {
                if (aDamageInfo.nDamageValue >= 0)
                {
                    // If the lookup returns null, the enter check fails and nothing is added.
                    CSprite aSprite = m_iMoudlePlay.World.GetSprite(aDamageInfo.nAimSpriteID);
                    if (IsAllowedEnterTarget(aSprite, EnterListType.DamageFromMe))
                        AddSprite(aSprite);
                }
            }
            else if (aDamageInfo.nAimSpriteID == m_iMoudlePlay.World.Self.SpriteId && aDamageInfo.nAttackerId != m_iMoudlePlay.World.Self.SpriteId)
            {
                if (aDamageInfo.nDamageValue >= 0)
                {
                    CSprite aSprite = m_iMoudlePlay.World.GetSprite(aDamageInfo.nAttackerId);
                    if (IsAllowedEnterTarget(aSprite, EnterListType.DamageForMe))
                        AddSprite(aSprite);
                }
            }
        }

        /// <summary>
        /// Only asks the view to redraw; the list itself does not change.
        /// </summary>
        private void RefreshSelfDeathSneak(bool bDeathSneak)
        {
            if (OnListUpdate != null)
                OnListUpdate();
        }

        public void OnSpriteDead(CSprite sp)
        {
            DelSprite(sp);
        }

        private void UpdateAim(CSprite aAim)
        {
            if (OnListUpdate != null)
                OnListUpdate();
        }

        private void UpdatePkState(CSprite aSprite1)
        {
            // Only self's PK change rebuilds, because self's PkState is part of IsActiveMode.
            if (aSprite1.BeSelf())
            {
                RebuildList(EnterListType.SwitchPKMode, LeaveListType.SwitchPKMode);
            }
        }

        /// <summary>
        /// Runs as a status delegate with the sprite in param[0]; other types are ignored. A
        /// selectable roam sprite is added once, and adding it triggers UpdateList; a sprite
        /// already listed causes no refresh.
        /// </summary>
        private void AddCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus eOld, CSpriteStatusMechanism.T_SpriteStatus eNew, params object[] param)
        {
            if (param == null || param.Length == 0 || !(param[0] is CRoamSprite))
                return;
            CRoamSprite roam = param[0] as CRoamSprite;
            if (roam.CanSelect())
            {
                bool flag = false;
                for (int i = 0; i < m_ltAimCanBeSelected.Count; i++)
                {
                    if (roam == m_ltAimCanBeSelected[i].sprite)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    m_ltAimCanBeSelected.Add(new AimListItem(MoudlePlay, roam));
                    UpdateList();
                }
            }
        }

        /// <summary>
        /// Removes the first item for the sprite and refreshes; a sprite that is not listed causes
        /// no refresh.
        /// </summary>
        private void RemoveCanbeSelectSprite(CSpriteStatusMechanism.T_SpriteStatus eOld, CSpriteStatusMechanism.T_SpriteStatus eNew, params object[] param)
        {
            if (param == null || param.Length == 0 || !(param[0] is CRoamSprite))
                return;
            CRoamSprite roam = param[0] as CRoamSprite;
            for (int i = 0; i < m_ltAimCanBeSelected.Count; i++)
            {
                if (roam == m_ltAimCanBeSelected[i].sprite)
                {
                    m_ltAimCanBeSelected.RemoveAt(i);
                    UpdateList();
                    break;
                }
            }
        }
        /// <summary>
        /// Clears the list and refills it from the world's sprite list, using the enter check for
        /// the given reason. No status delegates are attached and CanSelect is not checked here.
        /// Without a world or self the list stays empty, and UpdateList runs either way so the view
        /// sees the result.
        /// </summary>
        public void RebuildList(EnterListType enterType, LeaveListType leaveType)
        {
            ClearList(leaveType);
            if (MoudlePlay.World != null && MoudlePlay.World.Self != null)
            {
                for (int i = 0; i < MoudlePlay.World.SpriteList.Count; ++i)
                {
                    CSprite sp = MoudlePlay.World.SpriteList[i];
                    if (IsAllowedEnterTarget(sp, enterType))
                    {
                        m_ltAimCanBeSelected.Add(new AimListItem(MoudlePlay, sp));
                    }
                }
            }
            UpdateList();
        }

        private void ClearList(LeaveListType leaveType)
        {
            m_ltAimCanBeSelected.Clear();
        }

        /// <summary>
        /// Items are rescored before OnListUpdate, so the view reads fresh values. The pending
        /// refresh is stopped and, in active mode, a single-shot one is scheduled after
        /// pvp_list_refresh_time. Because DelayUpdateList calls back here, refreshes repeat until
        /// active mode ends or the window closes.
        /// </summary>
        public void UpdateList()
        {
            for (int i = 0; i < m_ltAimCanBeSelected.Count; i++)
            {
                m_ltAimCanBeSelected[i].UpdateValue();
            }
            if (OnListUpdate != null)
                OnListUpdate();

            TimeCallBack.StopAllSelf(activeUpdateTimeObj);
            if (IsActiveMode)
            {
                TimeCallBack.BeginForNormalCallBack(activeUpdateTimeObj, GameConfigData.Get().pvp_list_refresh_time,
                    this.DelayUpdateList, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        private void DelayUpdateList(object obj)
        {
            UpdateList();
        }

        public CSprite GetCurTarget()
        {
            return MoudlePlay.InteractionAimLogic.Aim;
        }

        public void SetTarget(CSprite target)
        {
            MoudlePlay.InteractionAimLogic.AimBlock = true;
            MoudlePlay.InteractionAimLogic.Aim = target;
        }

        /// <summary>
        /// Works by repeated maximum: items scoring 0 or less are dropped, then up to count times
        /// the highest remaining score is moved to the result. With &gt;=, the last of equal scores
        /// wins; e.g. scores [10001, 50000, 10001] with count 2 give the 50000 item, then the third
        /// item. The current aim is then placed by RefreshListWithCurrentTarget.
        /// </summary>
        public List<AimListItem> GetTopValues(int count)
        {
            List<AimListItem> temp = new List<AimListItem>();
            List<AimListItem> result = new List<AimListItem>();

            for (int i = 0; i < m_ltAimCanBeSelected.Count; i++)
            {
                if (m_ltAimCanBeSelected[i].GetValue() > 0)
                {
                    temp.Add(m_ltAimCanBeSelected[i]);
                }
            }

            //not complete equal search
            for (int i = 0; i < count; i++)
            {
                if (temp.Count <= 0) break;
                float MaxValue = 0;
                int index = 0;
                for (int j = 0; j < temp.Count; j++)
                {
                    float va = temp[j].GetValue();
                    if (temp[j].GetValue() >= MaxValue)
                    {
                        MaxValue = va;
                        index = j;
                    }
                }
                result.Add(temp[index]);
                temp.RemoveAt(index);
            }

            RefreshListWithCurrentTarget(ref result);
            return result;
        }

        /// <summary>
        /// The aimed item and its index from the previous call, used to keep it in the same slot
        /// across refreshes; -1 means none.
        /// </summary>
        AimListItem currAimItem = null;
        int currAimItemIndex = -1;
        /// <summary>
        /// If the remembered item is still a candidate and still the aim, it goes back to its
        /// earlier index. When it was not among the top items, it is inserted anyway and the last
        /// entry is dropped to keep the size; e.g. [A,B,C] with D remembered at 1 becomes [A,D,B].
        /// Otherwise the memory is reset, and the aim's index in the new list is stored if it is
        /// there.
        /// </summary>
        private void RefreshListWithCurrentTarget(ref List<AimListItem> list)
        {
            CSprite currTarget = GetCurTarget();
            if (currAimItem != null && m_ltAimCanBeSelected.Contains(currAimItem) && currAimItem.sprite == currTarget)
            {
                var oldIndex = list.IndexOf(currAimItem);
                if (oldIndex != -1)
                    list.RemoveAt(oldIndex);

                // The cap keeps Insert in range after the list has shrunk; e.g. index 4 with 2
                // items inserts at 2, the end.
                currAimItemIndex = Mathf.Min(currAimItemIndex, list.Count);
                list.Insert(currAimItemIndex, currAimItem);

                //如果不在top list则remove
                if (oldIndex == -1)
                    list.RemoveAt(list.Count - 1);
            }
            else
            {
                //清空currAimItem
                if (currAimItem != null)
                {
                    currAimItem = null;
                    currAimItemIndex = -1;
                }

                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].sprite == currTarget)
                    {
                        currAimItem = list[i];
                        currAimItemIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// -1 when no current-aim slot is remembered from the last GetTopValues call.
        /// </summary>
        public int GetCurTargetIndex()
        {
            return currAimItemIndex;
        }
    }

    /// <summary>
    /// A candidate sprite with the score from its last UpdateValue; GetTopValues ranks by this
    /// score, and a score of 0 keeps the item out of the top list.
    /// </summary>
    public class AimListItem
    {
        private float curValue;
        public CSprite sprite;
        private RENLABEX.Game.CMoudlePlay moudlePlay;
        public AimListItem(RENLABEX.Game.CMoudlePlay moudlePlay, CSprite sprite)
        {
            this.moudlePlay = moudlePlay;
            this.sprite = sprite;
        }

        public float GetValue()
        {
            return curValue;
        }

        #region 公式表现，策划自己随时可以根据需求调，程序没有参与。
        /// <summary>
        /// Two score tiers. A sprite under half health within 10 units scores 50000 + 1/hp, so
        /// lower health ranks higher; otherwise it scores 10000 + 1/distance, so nearer ranks
        /// higher. E.g. hp 0.25 at distance 5 gives 50004; hp 1 at distance 20 gives 10000.05.
        /// </summary>
        public void UpdateValue()
        {
            // hp is the ratio of current to maximum health, from 0 to 1.
            float hp = sprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CurrHealth] / (float)sprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Health];
            float distance = 0;
            distance = Vector3.Distance(sprite.Position, moudlePlay.World.Self.Position);

            //HP Low && distance below 10
            if (hp < 0.5f && distance < 10)
            {
                curValue = 50000 + 1 / hp;
            }
            else
            {
                curValue = 10000 + 1 / distance;
            }

            // The tier score is then forced to 0 beyond select_distance, when CanSelect is false,
            // or for a player where IsAntagonismByOwn(self) is false or IsOnSafe is true.
            if ((distance > GameConfigData.Get().select_distance))
            {
                curValue = 0;
            }
            if (!sprite.CanSelect())
            {
                curValue = 0;
            }
            else if (sprite is CPlayerSpriteBase)
            {
                var player = sprite as CPlayerSpriteBase;
                if (!player.IsAntagonismByOwn(CGameMaster.Instance.MoudlePlay.World.Self) || player.IsOnSafe)
                    curValue = 0;

            }

        }

        #endregion


    }
}
