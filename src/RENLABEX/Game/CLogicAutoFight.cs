/*
 * Runs the local player's automatic combat. The FightAutoing setter turns the mode on or off: it
 * subscribes to bag and settings events, sets the auto-fight secondary state and records an anchor
 * point. Update counts down a timer, and when the timer runs out and nothing pauses the loop, it
 * calls AutoFightLogic. That method walks the player back to the anchor, picks a target and casts
 * an available skill. World sprite events keep the player reference, the skill mechanism and two
 * drop lists current. Health changes drive a medicine timer that reschedules itself, and a small
 * data class copies consignor NPC info from a network message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 自动战斗逻辑
    /// </summary>
    public class CLogicAutoFight : CLogicBase
    {
        //=================================================================================================
        //Member Variable
        //=================================================================================================
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Set when the PlayerSelf sprite is added to the world and set back to null when it is
        /// removed, so most methods check it before use.
        /// </summary>
        private CPlayerSelfSprite m_aPlayerSelfSprite;
        /// <summary>
        /// HaveOwner is true only while this is set, and Update needs HaveOwner before it runs the
        /// auto-fight tick.
        /// </summary>
        private CSelfSkillMechanism m_aSelfSkillMechanism;
        private List<CSkillBase> m_ltUseSkill;
        /// <summary>
        /// Backing field for FightAutoing; only the setter writes it, after all of its guards pass.
        /// </summary>
        private bool m_bFightAutoing;

        //事件-当前自动战斗改变的时候
        public DelegateFightAutoing EventFightAutoing;

        //====================================================================
        //线下处理，靠TAB键 缓存当前提交数据
        private CSprite.ESpriteType m_eType = CSprite.ESpriteType.None;
        /// <summary>
        /// Together with m_eType and m_bGroup, this is forwarded to every TabChangeAim call, so
        /// automatic target switching reuses the last tab selection.
        /// </summary>
        private int m_nTabModelId = 0;
        private bool m_bGroup = false;
        /// <summary>
        /// Copy of the last state the setter accepted. It is written right after m_bFightAutoing,
        /// so the two always match. RestTheAutoFighting therefore takes the setter's equal-value
        /// branch, which only refreshes the anchor while auto-fight is on.
        /// </summary>
        private bool CurAutoFightState;
        /// <summary>
        /// Stores the filter that AutoFightLogic, _ResetAim, _GotoNext and the pathfinding-end
        /// handler pass to TabChangeAim.
        /// </summary>
        public void SetCurTabOption(CSprite.ESpriteType eType, int nModelId, bool bGroup)
        {
            m_eType = eType;
            m_nTabModelId = nModelId;
            m_bGroup = bGroup;
        }

        /// <summary>
        /// Resets the model id and the group flag but keeps m_eType; the type is reset to None only
        /// when auto-fight is switched off.
        /// </summary>
        public void ClearTabOption()
        {
            m_nTabModelId = 0;
            m_bGroup = false;
        }

        //=================================================================================================
        //Member Property
        //=================================================================================================
        public bool FightAutoing
        {
            get { return m_bFightAutoing; }
            set 
            {
                // Assigning the current value is not a no-op: assigning true again moves the
                // anchor to the player's present position and then returns, without events or
                // notifications.
                if (m_bFightAutoing == value)
                {
                    if (m_bFightAutoing && m_aPlayerSelfSprite != null)
                    {
                        m_v3StartPoint = m_aPlayerSelfSprite.Position;
                    }
                    return;
                }
                // This check blocks switching off as well as switching on, so while it fails the
                // mode stays as it is.
                if (m_aMoudlePlay.FindAcupointLogic.IsCanFightAutoing() == false)//QTE中不能开启自动挂机
                    return;

                if (value && m_aPlayerSelfSprite != null && m_aPlayerSelfSprite.IsDeathSneakState())//死亡假寐状态不可开启自动战斗
                    return;

                // A passenger on a multi-rider mount is refused with a notice before any state
                // changes.
                if (value && m_aPlayerSelfSprite != null && m_aPlayerSelfSprite.PlayerController != null && m_aPlayerSelfSprite.PlayerController.IsMultiMountPassenger)
                {
                    m_aMoudlePlay.ShowNotice(90174007, 0);
                    return;
                }

                m_bFightAutoing = value;
                CurAutoFightState = m_bFightAutoing;
                // Clearing delay and pause on every accepted change means a pause left over from
                // an earlier return path cannot block the new session.
                m_bDelay = false;
                m_bPause = false;
                if (m_bFightAutoing)
                {
                    m_aMoudlePlay.ItemLogic.InitAllBag();
                    if (m_aMoudlePlay.ItemLogic != null)
                    {
                        // Bag and settings subscriptions exist only while auto-fight is on; the
                        // off branch removes them again.
                        m_aMoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
                    }
                    m_aMoudlePlay.Master.LogicSetting.EventSettingSave += OnUpdateItemChannel;
                    if (m_aPlayerSelfSprite != null)
                    {
                        m_aPlayerSelfSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
                        // The position at switch-on becomes the anchor that AutoFightLogic,
                        // GoBackAutoFightPoint and IsInAutoFightDis measure distance from.
                        m_v3StartPoint = m_aPlayerSelfSprite.Position;
                    }
                    // Diagnostic notices, shown only when track logging is enabled; each one
                    // corresponds to a condition that can keep auto-fight from acting.
                    if (CCtrl.bShowTrackLog)
                    {
                        if (m_bPause == true)
                        {
                            CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(90190197), 0);
                        }
                        if (m_aMoudlePlay != null && m_aMoudlePlay.UIJoyStick != null && m_aMoudlePlay.UIJoyStick.BeUsingJoyStick == true)
                        {
                            CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(90190198), 0);
                        }
                        if (m_aPlayerSelfSprite != null && m_aPlayerSelfSprite.MechStatus != null)
                        {
                            CSpriteStatusMechanism aStatusMechanism = m_aPlayerSelfSprite.MechStatus;
                            if (aStatusMechanism != null)
                            {
                                if (aStatusMechanism.IsInUnControllableState() == true)
                                {
                                    CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(90190199), 0);
                                }
                                if (aStatusMechanism.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath) == true)
                                {
                                    CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(90190200), 0);
                                }
                                if (aStatusMechanism.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating) == true)
                                {
                                    CGameMaster.Instance.UICommonNotice.ShowNotice(CTools.GetTextByStrID(90190201), 0);
                                }
                            }
                        }
                    }
                    // If nothing pauses the loop, the first tick runs at once instead of waiting
                    // for Update's timer, and the interaction aim block is cancelled just before
                    // it.
                    if (!IsAutoFightPause())
                    {
                        if (m_aMoudlePlay.InteractionAimLogic != null)
                        {
                            m_aMoudlePlay.InteractionAimLogic.CancelAimBlock();
                        }
                        AutoFightLogic();
                    }
                }
                else
                {
                    // Turning off drops the cached sprite type but keeps the model id and group
                    // flag; ClearTabOption does the reverse.
                    m_eType = CSprite.ESpriteType.None;
                    if (m_aMoudlePlay.ItemLogic != null)
                    {
                        m_aMoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
                    }
                    m_aMoudlePlay.Master.LogicSetting.EventSettingSave -= OnUpdateItemChannel;
                    if (m_aPlayerSelfSprite != null)
                    {
                        m_aPlayerSelfSprite.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
                    }
                }

                // Listeners and the play module's auto-state model are told only after an accepted
                // change; rejected or equal-value assignments returned earlier and notify no one.
                if(EventFightAutoing != null)
                {
                    EventFightAutoing(m_bFightAutoing);
                }
                CGameMaster.Instance.MoudlePlay.ChangeAutoState(AutoStateModel.AutoStateType.AutoFight, m_bFightAutoing);
            }
        }

        public void RestTheAutoFighting()
        {
            FightAutoing = CurAutoFightState;
        }

        //=================================================================================================
        //Member Function
        //=================================================================================================
        //自身的掉落物
        private List<CDropItemSprite> m_ltSelfOwnDrops = new List<CDropItemSprite>();
        //非自身的掉落物
        private List<CDropItemSprite> m_ltSelfUnOwnDrops = new List<CDropItemSprite>();
        /// <summary>
        /// Bag types found full, keyed by bag type. While a type is present, its own drops are
        /// parked in m_ltSelfUnOwnDrops. A CellDel bag update removes the key and moves those drops
        /// back.
        /// </summary>
        private Dictionary<int, bool> m_dicBagFull = new Dictionary<int, bool>();
        /// <summary>
        /// Anchor of the auto-fight area; it stays at the origin until a player position is copied
        /// in.
        /// </summary>
        private Vector3 m_v3StartPoint = Vector3.zero;
        public Vector3 StartPoint { get { return m_v3StartPoint; } }
        public CLogicAutoFight(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Owner token for the medicine timer; scheduling and StopAllSelf both use it, so the timer
        /// can be cancelled as a group.
        /// </summary>
        object theAddHp_obj = new object();
        /// <summary>
        /// Countdown that Update decreases. AutoFightLogic runs once it reaches zero and resets it
        /// to 0.5 s. EnterDelay sets it to 1 s, so after a path end, an organ operation or a
        /// joystick stop, the next action waits twice as long.
        /// </summary>
        float m_fTickTime = 0.5f;//刷新默认时间
        const float const_fTickTimeDefault = 0.5f;//刷新默认时间
        const float const_fTickTimeDelay = 1f;//刷新延迟时间
        /// <summary>
        /// Tick count after which the joystick anchor refresh may run again; each refresh moves it
        /// nJoyStickRefreshTime ahead of the current tick.
        /// </summary>
        private int nJoyStickRefreshTimerIndex = 0;
        private int nJoyStickRefreshTime = 1000;
        /// <summary>
        /// Random source for the wander offset in _GotoNext.
        /// </summary>
        System.Random r = new System.Random();
        /// <summary>
        /// Result of the last JudgeNeedAddHp call; AddTheHp reads it right after.
        /// </summary>
        bool isNeedAddHp = false;
        /// <summary>
        /// Reused pathfinding request. OnFindPathEnd compares by reference to recognise when this
        /// class's own system path has ended.
        /// </summary>
        CCPFindPath m_aCCPFindPath = new CCPFindPath();


        public bool HaveOwner
        {
            get
            {
                return m_aSelfSkillMechanism != null;
            }
        }

        #region 框架函数

        /// <summary>
        /// 创建
        /// </summary>
        public override void Create()
        {
            base.Create();

            // World sprite and scene events stay hooked until Release; the player-specific hooks
            // are attached later, in OnSpriteAdd.
            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
            {
                m_aMoudlePlay.World.EventOnAddSprite += OnSpriteAdd;
                m_aMoudlePlay.World.EventOnRemoveSprite += OnSpriteRemove;
                m_aMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
            }
        }

        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Only cell deletion counts as freed space: a bag type marked full is unmarked, and
            // each parked drop of that type returns to the pickable list.
            if (eType == E_BagUpdateType.CellDel)
            {
                //整理背包调用
                if (m_dicBagFull.ContainsKey(bagInfo.BagType))
                {
                    m_dicBagFull.Remove(bagInfo.BagType);

                    // Iterates backwards so RemoveAt does not shift entries not yet visited;
                    // entries that are null or lack template data are dropped along the way.
                    for (int i = m_ltSelfUnOwnDrops.Count - 1; i >= 0; i--)
                    {
                        if (m_ltSelfUnOwnDrops[i] == null || m_ltSelfUnOwnDrops[i].TemplateData == null)
                        {
                            m_ltSelfUnOwnDrops.RemoveAt(i);
                            continue;
                        }
                        if (m_ltSelfUnOwnDrops[i].TemplateData.bag_type == bagInfo.BagType)
                        {
                            m_ltSelfOwnDrops.Add(m_ltSelfUnOwnDrops[i]);
                            m_ltSelfUnOwnDrops.RemoveAt(i);
                        }
                    }
                }
            }
        }

        private void OnSpriteAdd(CSprite aSprite)
        {
            if (aSprite == null) return;
            // For the local player, caches the skill mechanism and attaches the health,
            // organ-start, joystick-stop and path-end callbacks; OnSpriteRemove detaches each of
            // them.
            if (aSprite.SpriteType == CSprite.ESpriteType.PlayerSelf)
            {
                m_aPlayerSelfSprite = aSprite as CPlayerSelfSprite;
                if (m_aPlayerSelfSprite.MechSkill != null)
                {
                    m_aSelfSkillMechanism = m_aPlayerSelfSprite.MechSkill as CSelfSkillMechanism;
                    m_ltUseSkill = m_aSelfSkillMechanism.JobSkillList;
                }
                m_aPlayerSelfSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHpChange);
                m_aPlayerSelfSprite.MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingOrganStart, null, OnOrganOprating);
                if (m_aMoudlePlay.UIJoyStick != null)
                {
                    m_aMoudlePlay.UIJoyStick.EventStopJoyStick += OnStopJoyStick;
                }
                // If auto-fight was already on before this player sprite appeared, the new sprite
                // gets the auto-fight secondary state at once.
                if (m_bFightAutoing == true)
                {
                    m_aPlayerSelfSprite.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
                }

                if (m_aMoudlePlay.World.SelfController != null)
                {
                    m_aMoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                }
                // Runs a medicine check immediately, so a player who arrives with low health
                // starts the timer without waiting for a health change.
                AddTheHp(theAddHp_obj);
            }
            else if (aSprite.SpriteType == CSprite.ESpriteType.DropItem)
            {
                CDropItemSprite aDrop = aSprite as CDropItemSprite;

                // Only drops owned by the player that are still inside their protection time enter
                // m_ltSelfOwnDrops.
                if (aDrop.SelfOwn)
                {
                    if (aDrop.InProtectTime)
                    {
                        m_ltSelfOwnDrops.Insert(0, aDrop);

                        if (aDrop.MechStatus.Status < CSpriteStatusMechanism.T_SpriteStatus.E_Active)
                        {
                            aDrop.MechStatus.AddFirstStateEnterDelegate(CSpriteStatusMechanism.T_SpriteStatus.E_Active, OnDropItemActive);
                        }
                    }
                }
            }
        }

        private void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (aFindPathPara == null)
                return;
            // User-level paths end by re-anchoring at the arrival point and delaying the next
            // tick. The end of this class's own system path instead re-picks a target and lifts
            // m_bPause, which lets Update resume. Neither branch looks at bArrive.
            if (aFindPathPara.Level == E_FindPathLevel.User)
            {
                if (m_aPlayerSelfSprite != null && m_aPlayerSelfSprite.Controller != null)
                {
                    m_v3StartPoint = m_aPlayerSelfSprite.Controller.Position;       //如果是被打回来，寻路回去，就丢弃这个点了
                }
                EnterDelay();
            }
            else if (aFindPathPara == m_aCCPFindPath &&
                m_aMoudlePlay.InteractionAimLogic != null)
            {
                m_aMoudlePlay.InteractionAimLogic.TabChangeAim(m_eType,m_nTabModelId, true, true, m_bGroup);
                m_bPause = false;           //寻找怪物，重新设置为可以开启自动战斗

            }
        }

        private void OnOrganOprating(CSpriteStatusMechanism.T_SpriteSecondaryStatus eSecondState, params object[] param)
        {
            EnterDelay();
        }

        private void OnDropItemActive(CSpriteStatusMechanism.T_SpriteStatus eOldState, CSpriteStatusMechanism.T_SpriteStatus eCurState, params object[] param)
        {
        }

        /// <summary>
        /// Maps a template quality value to the player's auto-pickup setting for that quality.
        /// </summary>
        private bool AutoPickUp(int nQuality)
        {
            return m_aMoudlePlay.Master.LogicSetting.IsAutoPickUp((E_Quality)nQuality);
        }

        /// <summary>
        /// Runs when settings are saved and rebalances both drop lists against a quality filter
        /// that may have changed. Drops parked for a full bag can move back here too; CheckEatDrop
        /// parks them again through BagFullClearOwnDropsByBagType before it chooses.
        /// </summary>
        private void OnUpdateItemChannel()
        {
            if (m_ltSelfOwnDrops == null || m_ltSelfUnOwnDrops == null)
                return;

            //把自己的东西加入拾取列表里
            for (int i = m_ltSelfOwnDrops.Count - 1; i >= 0; i--)
            {
                if (m_ltSelfOwnDrops[i] == null || m_ltSelfOwnDrops[i].TemplateData == null)
                {
                    m_ltSelfOwnDrops.RemoveAt(i);
                    continue;
                }

                // Drops whose quality is no longer allowed leave the own list; the second loop
                // cannot pull them straight back, because the same check fails there.
                if (!AutoPickUp(m_ltSelfOwnDrops[i].TemplateData.quality))
                {
                    m_ltSelfUnOwnDrops.Add(m_ltSelfOwnDrops[i]);
                    m_ltSelfOwnDrops.RemoveAt(i);
                }
            }

            //删除非自己的拾取列表
            for (int i = m_ltSelfUnOwnDrops.Count - 1; i >= 0; i--)
            {
                if (m_ltSelfUnOwnDrops[i] == null || m_ltSelfUnOwnDrops[i].TemplateData == null)
                {
                    m_ltSelfUnOwnDrops.RemoveAt(i);
                    continue;
                }

                if (AutoPickUp(m_ltSelfUnOwnDrops[i].TemplateData.quality))
                {
                    m_ltSelfOwnDrops.Add(m_ltSelfUnOwnDrops[i]);
                    m_ltSelfUnOwnDrops.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Returns the nearest active own drop that is more than 3 units away, or null. Drops of
        /// type 0 skip the quality filter. Example: active drops at 2, 5 and 8 units give the one
        /// at 5, because 2 lies inside the 3-unit exclusion.
        /// </summary>
        private CDropItemSprite CheckEatDrop()
        {
            CDropItemSprite aDrop = null;
            float fMinDis = float.MaxValue;
            CDropItemSprite aTmpDrop = null;
            // Bag-full parking runs first, so drops whose bag type is marked full are not chosen.
            if (m_ltSelfOwnDrops != null && m_ltSelfOwnDrops.Count > 0)
            {
                BagFullClearOwnDropsByBagType();
            }
            for (int i = m_ltSelfOwnDrops.Count - 1; i >= 0; i--)
            {
                aTmpDrop = m_ltSelfOwnDrops[i];
                if (aTmpDrop != null && aTmpDrop.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Active)
                {
                    float fTmpDis = Vector3.Distance(m_aPlayerSelfSprite.Position, aTmpDrop.Position);
                    if (fTmpDis < fMinDis && fTmpDis > 3f && aTmpDrop.TemplateData != null)
                    {
                        if (aTmpDrop.TemplateData.type == 0)
                        {
                            fMinDis = fTmpDis;
                            aDrop = aTmpDrop;
                        }
                        else if (AutoPickUp(aTmpDrop.TemplateData.quality))
                        {
                            fMinDis = fTmpDis;
                            aDrop = aTmpDrop;
                        }
                    }
                }
            }

            return aDrop;
        }

        /// <summary>
        /// Marks each of bag types 1 through 7 that reports full, then parks own drops of the
        /// marked types. A mark stays until OnBagUpdate sees a CellDel for that bag type.
        /// </summary>
        private void BagFullClearOwnDropsByBagType()
        {
            CBagInfo aBag = null;
            for (int nType = 1; nType < 8; nType++)
            {
                aBag = m_aMoudlePlay.ItemLogic.GetBagByType(nType);
                if (aBag != null && aBag.IsBagFull() && !m_dicBagFull.ContainsKey(aBag.BagType))
                {
                    m_dicBagFull.Add(nType, true);
                }
            }
            ClearOwnDropsByBagType();
        }

        private void ClearOwnDropsByBagType()
        {
            for (int i = m_ltSelfOwnDrops.Count - 1; i >= 0; i--)
            {
                if (m_ltSelfOwnDrops[i] == null || m_ltSelfOwnDrops[i].TemplateData == null)
                {
                    m_ltSelfOwnDrops.RemoveAt(i);
                    continue;
                }
                if (m_dicBagFull.ContainsKey(m_ltSelfOwnDrops[i].TemplateData.bag_type))
                {
                    m_ltSelfUnOwnDrops.Add(m_ltSelfOwnDrops[i]);
                    m_ltSelfOwnDrops.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// When the player enters a scene during auto-fight, the anchor moves to the controller's
        /// position, so distance checks use the new scene's coordinates.
        /// </summary>
        private void OnSelfEnterScene()
        {
            if (FightAutoing == true)
            {
                m_v3StartPoint = m_aPlayerSelfSprite.Controller.Position;
            }
        }

        private void OnSpriteRemove(CSprite aSprite)
        {
            // Removing the local player undoes the hooks OnSpriteAdd placed and clears the player
            // and the skill mechanism, which stops Update's tick through HaveOwner.
            if (aSprite == m_aPlayerSelfSprite)
            {
                m_aPlayerSelfSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurrHealth, OnHpChange);
                m_aPlayerSelfSprite.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_AutoFight);
                m_aPlayerSelfSprite.MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingOrganStart, null, OnOrganOprating);
                m_aPlayerSelfSprite = null;
                m_aSelfSkillMechanism = null;
                if (m_aMoudlePlay.UIJoyStick != null)
                {
                    m_aMoudlePlay.UIJoyStick.EventStopJoyStick -= OnStopJoyStick;
                }
                if (m_aMoudlePlay.World.SelfController != null)
                {
                    m_aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                }
            }
            else if (aSprite.SpriteType == CSprite.ESpriteType.DropItem)
            {
                CDropItemSprite aDrop = aSprite as CDropItemSprite;
                // A removed own drop is deleted from whichever list holds it; the first match by
                // sprite id returns, so each call removes at most one entry.
                if (aDrop.SelfOwn)
                {
                    for (int i = 0; i < m_ltSelfOwnDrops.Count; i++)
                    {
                        if (m_ltSelfOwnDrops[i].SpriteId == aSprite.SpriteId)
                        {
                            m_ltSelfOwnDrops.RemoveAt(i);
                            return;
                        }
                    }

                    for (int i = 0; i < m_ltSelfUnOwnDrops.Count; i++)
                    {
                        if (m_ltSelfUnOwnDrops[i].SpriteId == aSprite.SpriteId)
                        {
                            m_ltSelfUnOwnDrops.RemoveAt(i);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Unhooks world, bag and settings events. It then reuses OnSpriteRemove to detach the
            // player hooks and cancels the medicine timer before the base release.
            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
            {
                m_aMoudlePlay.World.EventOnAddSprite -= OnSpriteAdd;
                m_aMoudlePlay.World.EventOnRemoveSprite -= OnSpriteRemove;
                m_aMoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
                m_aMoudlePlay.Master.LogicSetting.EventSettingSave -= OnUpdateItemChannel;
                m_aMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            }

            if (m_aPlayerSelfSprite != null)
            {
                OnSpriteRemove(m_aPlayerSelfSprite);
            }
            TimeCallBack.StopAllSelf(theAddHp_obj);
            base.Release();
        }
        //======================================================================================
        bool m_bDelay = false;
        public bool Delay { get { return m_bDelay; } }
        /// <summary>
        /// Stretches the next tick to 1 s. Update clears m_bDelay when the timer runs out, just
        /// before calling AutoFightLogic.
        /// </summary>
        void EnterDelay()
        {
            m_fTickTime = const_fTickTimeDelay;
            m_bDelay = true;
        }
        //======================================================================================

        bool m_bPause = false;
        //自动打怪是否暂时中止
        private bool IsAutoFightPause()
        {
            // m_bPause is checked first and on its own. The state checks below apply only when the
            // player, the world and the self controller all exist; otherwise the method reports no
            // pause.
            if (m_bPause == true)
            {
                return true;
            }
            // Being uncontrollable, path-finding, operating an organ, being driven as Carry, or
            // steering by direction each pause the loop.
            if (m_aPlayerSelfSprite != null && m_aMoudlePlay.World != null && m_aMoudlePlay.World.SelfController != null)
            {
                if (m_aPlayerSelfSprite.MechStatus != null && (
                    m_aPlayerSelfSprite.MechStatus.IsInUnControllableState()
                    || m_aPlayerSelfSprite.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FindingPath, CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_OrganOprating)
                    || (m_aPlayerSelfSprite.PlayerController != null &&
                    m_aPlayerSelfSprite.PlayerController.DirverType == CPlayerController.E_DirverType.Carry)
                    || m_aMoudlePlay.World.SelfController.MoveControlType == E_MoveControlType.Dir))
                {
                    return true;
                }
            }
            return false;
        }

        public override void Update(float fDeltaTime)
        {
            // Skips everything, including the base update and the countdown, while there is no
            // self controller or a map change is under way.
            CPlayerController aController = CGameMaster.Instance.MoudlePlay.World.SelfController;
            if (aController == null || aController.ChangeMapState)
                return;

            base.Update(fDeltaTime);

            // The timer keeps counting down while auto-fight is off or paused, so it may be far
            // below zero when the next tick runs. AutoFightLogic sets it back rather than adding
            // to it.
            m_fTickTime -= fDeltaTime;
            if (FightAutoing && HaveOwner)
            {
                // While the joystick is in use, the anchor follows the player, refreshed at most
                // once per nJoyStickRefreshTime ticks, so fighting later centres on where the
                // player steered.
                if (m_aMoudlePlay.UIJoyStick != null && m_aMoudlePlay.UIJoyStick.BeUsingJoyStick)//摇杆操作角色，关闭挂机，计算距离的起点为操作的起始位置
                {
                    if (nJoyStickRefreshTimerIndex < CTools.TickCount())//每秒钟刷新一次摇杆起点
                    {
                        nJoyStickRefreshTimerIndex = CTools.TickCount() + nJoyStickRefreshTime;
                        if (m_aPlayerSelfSprite != null)
                        {
                            m_v3StartPoint = m_aPlayerSelfSprite.Position;
                        }
                    }
                }
                if (IsAutoFightPause() == true)
                {
                    return;
                }

                if (m_fTickTime <= 0)
                {
                    m_bDelay = false;
                    AutoFightLogic();
                }
            }
        }

        private void _ResetAim()
        {
            // If the current aim cannot be walked to from the player's position, it is dropped and
            // a new one is tab-selected; a reachable aim is kept.
            if (m_aMoudlePlay.InteractionAimLogic.Aim != null)
            {
                CSprite aAim = m_aMoudlePlay.InteractionAimLogic.Aim;
                if (CEngineTools.IsWalkToPos(m_aMoudlePlay.World.SelfController.Position, aAim.Position) == false)
                {
                    m_aMoudlePlay.InteractionAimLogic.DelSprite(m_aMoudlePlay.InteractionAimLogic.Aim);
                    m_aMoudlePlay.InteractionAimLogic.TabChangeAim(m_eType, m_nTabModelId, true, true, m_bGroup);
                }
            }
        }

        private void _GotoNext()
        {
            // Unlike _ResetAim, this tab-selects a new target even when the current aim is
            // reachable; with no aim, nothing is selected here.
            if (m_aMoudlePlay.InteractionAimLogic.Aim != null)
            {
                CSprite aAim = m_aMoudlePlay.InteractionAimLogic.Aim;
                if (CEngineTools.IsWalkToPos(m_aMoudlePlay.World.SelfController.Position, aAim.Position) == false)
                {
                    m_aMoudlePlay.InteractionAimLogic.DelSprite(m_aMoudlePlay.InteractionAimLogic.Aim);
                }
                m_aMoudlePlay.InteractionAimLogic.TabChangeAim(m_eType, m_nTabModelId, true, true, m_bGroup);
            }

            // Next(-50, 50) excludes its upper bound, so each axis offset lies in [-5.0, 4.9].
            // Example: draws of -37 and 12 target a point 3.7 units toward negative x and 1.2
            // units toward positive z from the anchor.
            float fX = r.Next(-50, 50) / 10f;
            float fZ = r.Next(-50, 50) / 10f;

            // Holds the loop until OnFindPathEnd sees this request end and lifts the pause.
            m_bPause = true;

            //如果找不到目标的情况下补充跑位
            m_aCCPFindPath.Level = E_FindPathLevel.System;
            {
                // System level keeps OnFindPathEnd from treating the end as a user path and
                // re-anchoring on arrival.
                m_aCCPFindPath.DstWorldId = 0;
                m_aCCPFindPath.V3CP = m_v3StartPoint + new Vector3(fX, 0f, fZ);
            }
            m_aMoudlePlay.World.SelfController.ApplyControl(
            CControllerBase.E_ControlType.FindPath,
            m_aCCPFindPath);
        }

        /// <summary>
        /// -1 means not yet stamped; the first tick that reaches the skill section records the
        /// current tick count.
        /// </summary>
        private int _LastUseSkillTime = -1;
        /// <summary>
        /// 自动战斗逻辑
        /// </summary>
        private void AutoFightLogic()
        {
            // The timer is reset first, so even the early returns below wait a full default
            // interval before the next attempt.
            m_fTickTime = const_fTickTimeDefault;
            // Straying more than auto_fight_distance plus 1 from the anchor sends the player back.
            // Example: with a distance of 10, a player 11.5 units away returns, while one 10.8
            // units away keeps fighting, even though IsInAutoFightDis already rejects targets
            // beyond 10.
            if (m_aPlayerSelfSprite != null && Vector3.Distance(m_v3StartPoint, m_aPlayerSelfSprite.Position) > GameConfigData.Get().auto_fight_distance + 1)
            {
                // GoBackAutoFightPoint returns true both when it starts a path and when the player
                // is already within 0.5 units horizontally. It returns false only when auto-fight
                // is off or paused, and only then does the tick continue.
                if (GoBackAutoFightPoint())
                {
                    return;
                }
            }

            if (m_aSelfSkillMechanism != null)
            {
                if (_LastUseSkillTime == -1)
                {
                    _LastUseSkillTime = CTools.TickCount();
                }
                if (m_aSelfSkillMechanism.BeUsingSkill() == true)
                {
                    _LastUseSkillTime = CTools.TickCount();
                }

                // Measures the time since a skill was last seen in use. Beyond 3000 ticks,
                // _ResetAim checks the aim on each tick; beyond 20000 the stamp is simply renewed,
                // which restarts the window. Example: last use at 0 means a check at 4000
                // re-validates the aim and one at 21000 only restamps.
                int nDiffTmp = CTools.TickCount() - _LastUseSkillTime;
                if (nDiffTmp > 20000)
                {
                    _LastUseSkillTime = CTools.TickCount();
                }
                else if(nDiffTmp > 3000)
                {
                    _ResetAim();
                }

                //打怪物
                if (m_aMoudlePlay.InteractionAimLogic.Aim == null ||
                    m_aMoudlePlay.InteractionAimLogic.Aim.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
                {
                    // Reached when the aim is missing or dead; if the tab search finds nothing,
                    // the tick ends without casting.
                    if (m_aMoudlePlay.InteractionAimLogic.TabChangeAim(m_eType, m_nTabModelId, true, true, m_bGroup) == null)
                    {
                        return;
                    }
                }
                else if (m_aMoudlePlay.InteractionAimLogic.AimBAttack)
                {
                    // A live aim flagged AimBAttack also ends the tick without casting.
                    return;
                }

                CSkillBase aSkillCanRelease = null;
                int nUsingIndex = -1;
                // Scans the skill bar from its last slot backwards and takes the first skill that
                // is open, in use by the role, marked for auto release and off cooldown, so higher
                // indexes win. Example: slots 1 and 3 both ready gives slot 3, with nUsingIndex
                // set to 3.
                for (int i = m_aMoudlePlay.UIMainSkill.RealUseSkill.Count - 1; i >= 0; --i)
                {
                    CSkillBase aSkill = m_aMoudlePlay.UIMainSkill.RealUseSkill[i];
                    if (aSkill != null &&
                        aSkill.BeOpen == true &&
                        m_aMoudlePlay.RoleInfo.SkillInfo.SkillIsUse(aSkill.nID) &&
                        aSkill.DatSkill.bAutoRelease &&
                        aSkill.IsCooling() == false)
                    {
                        aSkillCanRelease = aSkill;
                        nUsingIndex = i;
                        break;
                    }
                }

                // While a skill is running, the chosen skill is used directly when no NextSkill is
                // set. Otherwise it is used only if its bar index is below NextSkill's; for
                // example, chosen index 2 against a NextSkill at 4 is used. IndexOf gives -1 when
                // NextSkill is not on the bar, and then no cast happens.
                if (m_aSelfSkillMechanism.BeUsingSkill() == true)
                {
                    //连招
                    if (aSkillCanRelease != null && aSkillCanRelease.DatSkill != null)
                    {
                        if (m_aSelfSkillMechanism.NextSkill == null)
                        {
                            m_aPlayerSelfSprite.UseSkill(aSkillCanRelease.DatSkill.id, false);
                        }
                        else
                        {
                            int nNextSpellIndex = m_aMoudlePlay.UIMainSkill.RealUseSkill.IndexOf(m_aSelfSkillMechanism.NextSkill);
                            if(nUsingIndex < nNextSpellIndex)
                            {
                                m_aPlayerSelfSprite.UseSkill(aSkillCanRelease.DatSkill.id, false);
                            }
                        }
                    }
                }
                else if (m_aPlayerSelfSprite != null)
                {
                    if (aSkillCanRelease != null && aSkillCanRelease.DatSkill != null)
                    {
                        m_aPlayerSelfSprite.UseSkill(aSkillCanRelease.DatSkill.id, false);
                    }
                    else
                    {
                        m_aPlayerSelfSprite.UseSkill(0, false);  //使用第一个技能，使CSprite.CheckUseSkill()返回True，从而转弯对准目标
                    }
                }
            }
        }

        public bool GoBackAutoFightPoint()
        {
            if (FightAutoing == false || IsAutoFightPause() == true)
            {
                return false;
            }

            // Copies the player's height onto the anchor, so only horizontal distance decides
            // whether the player is already home.
            Vector3 aImaginaryStartPoint = m_v3StartPoint;
            aImaginaryStartPoint.y = m_aPlayerSelfSprite.Position.y;
            if (Vector3.Distance(aImaginaryStartPoint, m_aPlayerSelfSprite.Position) < 0.5f)//在挂机点范围内, float转换为int一定会有误差不能完全重合
            {
                return true;
            }

            // The pause holds the loop until this system path ends; OnFindPathEnd then re-targets
            // and clears it.
            m_bPause = true;
            m_aCCPFindPath.Level = E_FindPathLevel.System;
            {
                m_aCCPFindPath.DstWorldId = 0;
                m_aCCPFindPath.V3CP = m_v3StartPoint;
            }
            m_aMoudlePlay.World.SelfController.ApplyControl(
                        CControllerBase.E_ControlType.FindPath,
                        m_aCCPFindPath);
            return true;
        }

        public bool IsInAutoFightDis(CSprite aRoamSprite)
        {
            // Outside auto-fight, or for a null sprite, this returns true. During auto-fight, a
            // sprite farther than auto_fight_distance from the anchor returns false.
            if (FightAutoing)
            {
                if (aRoamSprite != null && Vector3.Distance(m_v3StartPoint, aRoamSprite.Position) > GameConfigData.Get().auto_fight_distance)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取自动战斗中使用的技能ID
        /// </summary>
        /// <returns></returns>
        private int GetFirstNormalSkillId()
        {
            // Returns the first normal skill's id, or -1 when the mechanism, the list, the first
            // entry's data or any entry at all is missing.
            if (m_aSelfSkillMechanism != null && m_aSelfSkillMechanism.NormalSkillList != null && m_aSelfSkillMechanism.NormalSkillList.Count > 0)
            {
                if (m_aSelfSkillMechanism.NormalSkillList[0].DatSkill == null)
                    return -1;
                return m_aSelfSkillMechanism.NormalSkillList[0].DatSkill.id;
            }
            return -1;
        }

        private void OnStopJoyStick()
        {
            // Releasing the joystick fixes the anchor at the release position and delays the next
            // tick to 1 s.
            if (m_aPlayerSelfSprite != null)
            {
                m_v3StartPoint = m_aPlayerSelfSprite.Position;
            }
            EnterDelay();
        }

        private void OnHpChange(float fOld, float fNew)
        {
            // Each current-health change reruns the medicine check, which starts or cancels the
            // repeating timer.
            if (m_aMoudlePlay == null || m_aMoudlePlay.UISpecialItem == null)
                return;
            //自动吃药
            AddTheHp(theAddHp_obj);

        }
        private void JudgeNeedAddHp()
        {
            // Without the special-item UI the flag is left as it was. Being dead or in a 5v5
            // ladder match clears it before the health ratio is checked.
            if (m_aMoudlePlay == null || m_aMoudlePlay.UISpecialItem == null)
                return;
            if (m_aMoudlePlay.World.Self != null && m_aMoudlePlay.World.Self.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                isNeedAddHp = false;
                return;
            }
            if (m_aMoudlePlay.LogicLadder.m_aLadderMatchParam != null && m_aMoudlePlay.LogicLadder.m_aLadderMatchParam.m_eLadderType == ELadderType.Ladder_5v5)
            {
                isNeedAddHp = false;
                return;
            }
            if (m_aPlayerSelfSprite != null && m_aPlayerSelfSprite.MechPropertyFight != null)
            {
                if (CGameMaster.Instance.LogicSetting.AutoSellConfigSetter.AutoUseBlood.ConfigState == true)
                {
                    // Example: current health 300 over maximum 1000 gives 0.3, which is below a
                    // configured 0.5, so medicine is needed; at 600 the ratio is 0.6 and it is
                    // not.
                    if (m_aPlayerSelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CurrHealth] / m_aPlayerSelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Health] < CGameMaster.Instance.LogicSetting.AutoSellConfigSetter.AutoUseBlood.ConfigValue)
                    {
                        isNeedAddHp = true;
                    }
                    else
                        isNeedAddHp = false;
                }
                else
                    isNeedAddHp = false;
            }
        }
        private void AddTheHp(System.Object iTarget)
        {
            // Works whether or not auto-fight is on. While health stays low, each call uses a
            // medicine item and schedules itself once more 2 s later. Health changes also call it
            // directly, so items may be used more often than every 2 s; the parameter only fits
            // the timer callback and is not read.
            if (m_aMoudlePlay == null || m_aMoudlePlay.UISpecialItem == null)
                return;
            if (m_aPlayerSelfSprite != null && m_aPlayerSelfSprite.MechPropertyFight != null)
            {
                JudgeNeedAddHp();
                if (isNeedAddHp == true)
                {
                    // Stops first, so repeated calls made by health changes do not stack callbacks
                    // under the same token.
                    TimeCallBack.StopAllSelf(theAddHp_obj);
                    TimeCallBack.BeginForNormalCallBack(theAddHp_obj, 2f, AddTheHp, TimeCallBack.E_Style.E_Style_Once);
                    m_aMoudlePlay.UISpecialItem.AutoUseItem(UiSpecialItemLogic.E_SpecialItemPositionType.E_Medicines);
                }
                else
                    TimeCallBack.StopAllSelf(theAddHp_obj);
            }
        }

        public void AutoUseBlood()
        {
            // Public entry that runs the same medicine check on demand.
            AddTheHp(theAddHp_obj);
        }

        /// <summary>
        /// 重连成功后反馈
        /// </summary>
        public override void ReconnectSuccess()
        {
            base.ReconnectSuccess();
            // Switching off and on again reruns the whole switch-on path after a reconnect:
            // subscriptions are renewed, the anchor moves to the current position and listeners
            // see false, then true. The setter's guards can refuse either step.
            if (FightAutoing == true)
            {
                FightAutoing = false;
                FightAutoing = true;
            }
        }
        /// <summary>
        /// Signature of EventFightAutoing, which receives the new state after each accepted change.
        /// </summary>
        public delegate void DelegateFightAutoing(bool bIsFightAutoing);
        #endregion
    }

    /// <summary>
    /// 寄卖行管理员信息
    /// </summary>
    public class CConsignerInfo
    {
        public int nNpcId;          //NPCId
        public int nFriendPoint;    //友好值
        public bool bIsInContacts;  //是否联系人

        /// <summary>
        /// Leaves the id and friend value at 0 and the contact flag false.
        /// </summary>
        public CConsignerInfo()
        {}

        /// <summary>
        /// Copies the three fields from the network message, whose frientPoint field feeds
        /// nFriendPoint.
        /// </summary>
        public CConsignerInfo(message.ConsignerInfo aConsignerInfo)
        {
            nNpcId = aConsignerInfo.npcId;
            nFriendPoint = aConsignerInfo.frientPoint;
            bIsInContacts = aConsignerInfo.isInContacts;
        }

    }

}
