/*
 * Keeps the in-battle flag-capture HUD state: end time, blue and red scores, and a list of supply
 * slots built from the server's SeizeFlagSupplyInfo entries. Each setter updates that state and
 * then invokes one of the public Action fields so a view can redraw. SetTimeAndOpen or SetTimedata
 * must first build the slot list, because SetSupply, SetSkillState and the release methods only
 * find slots by their index in that list. Clicking a slot either shows a notice or uses the
 * supply. Supplies of type 1 go through skill aiming and send a reused message directly, and other
 * types go through LogicFlagCapture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using message;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiFlagCaptureBattleTipLogic : BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/ui_FlagWar_FightWindow.prefab";
        public const string const_strResultPath = " Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/ui_FlagWar_ClearWindow.prefab";
        public const string const_skillPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/FlagWar_Fight_SkillModel.prefab";
        /// <summary>
        /// Each event is invoked only when non-null. These are plain public fields, so assigning to
        /// one replaces any earlier listener.
        /// </summary>
        public System.Action EventRefreshScore = null;
        public System.Action<int, bool> EventRefreshSkillIcon = null;
        public System.Action<int, FlagCaptureBattleSkillState> EventRefreshSkill = null;
        public System.Action<FlagCaptureBattleSkillInfo, int> EventRefreshInfo = null;
        public System.Action EventRefreshSkillAll = null;
        public System.Action EventRefreshAllData = null;
        private message.SeizeFlagSupplyInfo tempInfo = null;
        public CMoudlePlay m_iMoudlePlay = null;
        public long EndTime { get; private set; }
        public int BlueScore { get; private set; }
        public int RedScore { get; private set; }
        /// <summary>
        /// Re-reads World.Self on every access, so it can be null at any moment; UseSKill checks it
        /// before use.
        /// </summary>
        private CPlayerSelfSprite m_spOwner { get { return m_iMoudlePlay.World.Self; } }
        /// <summary>
        /// Null until a time/data call arrives with a non-null supply list; lookups by index find
        /// nothing while it is null.
        /// </summary>
        private List<FlagCaptureBattleSkillInfo> m_skillInfos = null;
        public List<FlagCaptureBattleSkillInfo> SkillInfos { get { return m_skillInfos; } }
        public UiFlagCaptureBattleTipLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        //划界面调
        public override void Open()
        {
            // Opening while already showing closes first, so the base Open always starts from a
            // closed window.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strResultPath, TUiResourceType.EPanel);
            AddNeedResources(const_skillPath, TUiResourceType.EPanel);
            base.Open();
        }

        //划界面调
        public override void Close()
        {
            base.Close();
        }

        private void ReleseInfo()
        {
            tempInfo = null;
            RedScore = 0;
            BlueScore = 0;
            EndTime = 0;
            m_skillInfos = null;

        }

        /// <summary>
        /// Stores the time and scores, and rebuilds the slot list only when supplies is non-null; a
        /// null list keeps the previous slots and fires no skill event. EventRefreshSkillAll fires
        /// before Open. For example, three entries give three slots, and each entry whose supplyId
        /// is missing from the FlagCaptureSkillData table gets state None.
        /// </summary>
        public void SetTimeAndOpen(long time, int blue, int red, List<SeizeFlagSupplyInfo> supplys)
        {
            EndTime = time;
            RedScore = red;
            BlueScore = blue;
            if (supplys != null)
            {
                if (m_skillInfos == null)
                {
                    m_skillInfos = new List<FlagCaptureBattleSkillInfo>();
                }
                else
                {
                    m_skillInfos.Clear();
                }
                for (int i = 0; i < supplys.Count; i++)
                {
                    FlagCaptureBattleSkillInfo info = new FlagCaptureBattleSkillInfo();
                    info.SetFlagCaptureBattleSkillInfo(supplys[i]);
                    m_skillInfos.Add(info);
                }

                if (EventRefreshSkillAll != null)
                {
                    EventRefreshSkillAll();
                }
            }

            Open();
        }

        /// <summary>
        /// Same rebuild as SetTimeAndOpen, but it fires EventRefreshAllData instead and never opens
        /// the window.
        /// </summary>
        public void SetTimedata(long time, int blue, int red, List<SeizeFlagSupplyInfo> supplys)
        {
            EndTime = time;
            RedScore = red;
            BlueScore = blue;
            if (supplys != null)
            {
                if (m_skillInfos == null)
                {
                    m_skillInfos = new List<FlagCaptureBattleSkillInfo>();
                }
                else
                {
                    m_skillInfos.Clear();
                }

                for (int i = 0; i < supplys.Count; i++)
                {
                    FlagCaptureBattleSkillInfo info = new FlagCaptureBattleSkillInfo();
                    info.SetFlagCaptureBattleSkillInfo(supplys[i]);
                    m_skillInfos.Add(info);
                }
                if (EventRefreshAllData != null)
                {
                    EventRefreshAllData();
                }
            }




        }

        public void SetScore(int _blueScore, int _redScore)
        {
            BlueScore = _blueScore;
            RedScore = _redScore;
            if (EventRefreshScore != null)
            {
                EventRefreshScore();
            }
        }

        /// <summary>
        /// None and Locking both show the same notice. UnLocking and CanUse both try to use the
        /// supply. Any other state does nothing.
        /// </summary>
        public void OnClickSkill(FlagCaptureBattleSkillInfo info)
        {
            switch (info.state)
            {
                case FlagCaptureBattleSkillState.None:
                    m_iMoudlePlay.ShowNotice(90202318);
                    break;
                case FlagCaptureBattleSkillState.Locking:
                    m_iMoudlePlay.ShowNotice(90202318);
                    break;
                case FlagCaptureBattleSkillState.UnLocking:
                    SupplyUse(info.index, info.m_skillData);
                    break;
                case FlagCaptureBattleSkillState.CanUse:
                    SupplyUse(info.index, info.m_skillData);
                    break;
            }
        }

        /// <summary>
        /// Clears every slot whose index matches, not only the first, and fires EventRefreshInfo
        /// once for each match.
        /// </summary>
        private void ReleseIndexData(int index)
        {
            if (m_skillInfos != null)
            {
                for (int i = 0; i < SkillInfos.Count; i++)
                {
                    if (SkillInfos[i].index == index)
                    {
                        SkillInfos[i].ReleseInfo();
                        if (EventRefreshInfo != null)
                        {
                            EventRefreshInfo(SkillInfos[i], index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first slot with a matching index, or null when the list is null or has no
        /// match.
        /// </summary>
        private FlagCaptureBattleSkillInfo GetIndexData(int index)
        {
            if (m_skillInfos != null)
            {
                for (int i = 0; i < SkillInfos.Count; i++)
                {
                    if (SkillInfos[i].index == index)
                    {
                        return SkillInfos[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The icon event fires with false even when no slot matched the index.
        /// </summary>
        public void ReleseSkillData(int index)
        {
            ReleseIndexData(index);
            if (EventRefreshSkillIcon != null)
            {
                EventRefreshSkillIcon(index, false);
            }
        }

        /// <summary>
        /// Updates every matching slot. EventRefreshSkill fires even when the list is null or
        /// nothing matched.
        /// </summary>
        public void SetSkillState(int index, FlagCaptureBattleSkillState _state)
        {

            if (m_skillInfos != null)
            {
                for (int i = 0; i < SkillInfos.Count; i++)
                {
                    if (SkillInfos[i].index == index)
                    {
                        SkillInfos[i].SetState(_state);
                    }
                }
            }

            if (EventRefreshSkill != null)
            {
                EventRefreshSkill(index, _state);
            }
        }

        /// <summary>
        /// Entries with supplyId 0 are skipped. If the matching slot already has a nonzero SkillID,
        /// only its skill data is swapped; SetSkillData then recomputes the state as UnLocking or
        /// None, and the info and icon events fire. Otherwise the whole slot is rebuilt from the
        /// entry and its state is re-announced through SetSkillState. For example, slot 2 with
        /// SkillID 0 that receives an entry with index 2 and supplyId 5 takes the rebuild branch.
        /// </summary>
        public void SetSupply(List<SeizeFlagSupplyInfo> supplys)
        {
            if (supplys != null)
            {
                for (int i = 0; i < supplys.Count; i++)
                {
                    if (supplys[i].supplyId == 0)
                    {
                        continue;
                    }
                    FlagCaptureBattleSkillInfo info = GetIndexData(supplys[i].index);
                    if (info.SkillID != 0)
                    {
                        info.SetSkillData(supplys[i].supplyId);
                        if (EventRefreshInfo != null)
                        {
                            EventRefreshInfo(info, info.index);
                        }
                        if (EventRefreshSkillIcon != null)
                        {
                            EventRefreshSkillIcon(info.index, info.m_skillData != null);
                        }
                    }
                    else
                    {
                        info.SetFlagCaptureBattleSkillInfo(supplys[i]);
                        if (EventRefreshSkillIcon != null)
                        {
                            EventRefreshSkillIcon(info.index, info.m_skillData != null);
                        }
                        SetSkillState(info.index, info.state);
                    }

                }
            }
        }

        /// <summary>
        /// Asks the flag-capture logic to request the battle point list.
        /// </summary>
        public void SendBattleMsg()
        {
            m_iMoudlePlay.LogicFlagCapture.CRequestSeizeFlagPointList2783();
        }

        /// <summary>
        /// Builds the three-line mini window: the localized name, the description run through the
        /// expression formatter, and an empty third line. Nothing is shown when skillData is null.
        /// </summary>
        public void ShowSkillDesc(FlagCaptureSkillData skillData, Vector3 v3Pos)
        {
            string[] names = new string[3];
            if (skillData != null)
            {
                names[0] = CTools.GetTextByTxtData(CTools.GetTextByStrID(skillData.supply_name));
                names[1] = CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(skillData.supply_des), 3);
                names[2] = CTools.GetTextByTxtData(string.Empty);
                m_iMoudlePlay.UIMiniWindow.ShowMiniWindow(names, v3Pos);
            }
        }

        /// <summary>
        /// Without skill data the same notice as a locked slot is shown. Type 1 supplies are cast
        /// as a skill with aiming and sent from here. Every other type is sent through
        /// LogicFlagCapture with only the slot index.
        /// </summary>
        private void SupplyUse(int index, FlagCaptureSkillData skillData)
        {
            if (skillData != null)
            {
                if (skillData.supply_type == 1)
                {
                    UseSKill(index, skillData);
                }
                else
                {
                    m_iMoudlePlay.LogicFlagCapture.CUseSeizeFlagSupplyMsg2785(index);
                }
            }
            else
            {
                m_iMoudlePlay.ShowNotice(90202318);
            }
        }

        /// <summary>
        /// One message and one target position object are reused for every send, so fields set in an
        /// earlier send carry over unless they are overwritten.
        /// </summary>
        CUseSeizeFlagSupplyMsg2785 tMsg2785 = new CUseSeizeFlagSupplyMsg2785();
        Vector2Msg tMsgPos = new Vector2Msg();

        /// <summary>
        /// Logs and returns if the player sprite is missing or the supply's effect_id has no
        /// SkillTemplate. If the skill needs an aim, the player turns to face the current aim
        /// first. The small-follow flag and move target are filled in only when the skill has
        /// smallFollow set and the aim carries the small-repelled secondary status; otherwise they
        /// stay false and zero.
        /// </summary>
        public void UseSKill(int _index, FlagCaptureSkillData m_skillData)
        {
            if (m_spOwner == null)
            {
                BLog.E("玩家自身为空");
                return;
            }

            //检查是否小追击
            bool bSmallFallow = false;
            Vector3 v3SkillMoveTarget = Vector3.zero;
            SkillTemplate datSkill = null;
            AData<SkillTemplate>.Dict.TryGetValue(m_skillData.effect_id, out datSkill);
            if (datSkill == null)
            {
                BLog.E("技能为空，skillID:" + m_skillData.effect_id + " Error" + "   SuppyID " + m_skillData.id);
                return;
            }
            CSprite spSelectedAim = m_iMoudlePlay.InteractionAimLogic.Aim;
            if (datSkill.IsNeedAim() && spSelectedAim != null)
            {
                m_spOwner.Controller.LookAt((spSelectedAim as CRoamSprite).Position);
            }

            if (datSkill.smallFollow != 0)
            {
                if (m_iMoudlePlay.InteractionAimLogic.Aim != null && m_iMoudlePlay.InteractionAimLogic.Aim.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_SmallRepelled))//小追击
                {
                    (m_spOwner.MechSkill as CSelfSkillMechanism).CheckSmallFollowFlag(ref bSmallFallow, ref v3SkillMoveTarget);
                }
            }

            CheckSkillUse(datSkill, spSelectedAim, bSmallFallow, v3SkillMoveTarget, _index);

            
        }

        /// <summary>
        /// Server positions take Unity x and z as x and y. In the follow case shiftPos gets its own
        /// object, separate from the shared tMsgPos used for targetPos.
        /// </summary>
        public void CheckSkillUse(SkillTemplate datSkill, CSprite spSelectedAim, bool bSmallFallow, Vector3 v3SkillMoveTarget,int index)
        {
            // SyncRot runs before dir is read from the controller's yaw. microFollow and
            // supplyIndex are written on every call, but shiftPos only in the follow case.
            // targetId is the aim's id when there is an aim, the player's own id for self-centred
            // sphere, line or fan areas, and 0 otherwise. Without an aim, targetPos is the
            // player's own position.
            if (datSkill == null)
            {
                return;
            }
            m_spOwner.MoveComponent.SyncRot();
            tMsg2785.microFollow = bSmallFallow;
            tMsg2785.supplyIndex = index;
            if (bSmallFallow)
            {
                Vector3 srvPos = m_iMoudlePlay.World.GetServerPosByUnity(v3SkillMoveTarget);
                Vector2Msg tShiftPos = new Vector2Msg();
                tShiftPos.x = srvPos.x;
                tShiftPos.y = srvPos.z;
                tMsg2785.shiftPos = tShiftPos;
            }
            if (spSelectedAim != null)
            {
                Vector3 v3TargetPos = m_iMoudlePlay.World.GetServerPosByUnity(spSelectedAim.Position);
                tMsg2785.targetId = spSelectedAim.SpriteId; 
                tMsgPos.x = v3TargetPos.x;
                tMsgPos.y = v3TargetPos.z;
                tMsg2785.targetPos = tMsgPos;
                tMsg2785.dir = m_spOwner.Controller.EularAngle.y;
            }
            else
            {
                if (datSkill.area_type == SkillTemplate.EAreaType.NoTargetSelfSphere || datSkill.area_type == SkillTemplate.EAreaType.SelfLine || datSkill.area_type == SkillTemplate.EAreaType.SelfFan)
                {
                    Vector3 v3TargetPos = m_iMoudlePlay.World.GetServerPosByUnity(m_spOwner.Position);
                    tMsg2785.targetId = m_spOwner.SpriteId;
                    tMsgPos.x = v3TargetPos.x;
                    tMsgPos.y = v3TargetPos.z;
                    tMsg2785.targetPos = tMsgPos;
                    tMsg2785.dir = m_spOwner.Controller.EularAngle.y;
                }
                else
                {
                    Vector3 v3TargetPos = m_iMoudlePlay.World.GetServerPosByUnity(m_spOwner.Position);
                    tMsg2785.targetId = 0;
                    tMsgPos.x = v3TargetPos.x;
                    tMsgPos.y = v3TargetPos.z;
                    tMsg2785.targetPos = tMsgPos;
                    tMsg2785.dir = m_spOwner.Controller.EularAngle.y;
                }
            }
            ATPackage.Instance.SendToServer(tMsg2785, m_iMoudlePlay.Master.NetGame, null);
        }

       
    }
    /// <summary>
    /// One supply slot. Its state comes from whether SkillID is found in the FlagCaptureSkillData
    /// table: found gives UnLocking, and a miss gives None.
    /// </summary>
    public class FlagCaptureBattleSkillInfo
    {
        public int index;
        public int SkillID;
        public FlagCaptureBattleSkillState state;

        public FlagCaptureSkillData m_skillData = null;
        /// <summary>
        /// Overwrites index, SkillID, skill data and state, so any state set earlier through
        /// SetState is lost.
        /// </summary>
        public void SetFlagCaptureBattleSkillInfo(SeizeFlagSupplyInfo m_info)
        {
            index = m_info.index;
            SkillID = m_info.supplyId;
            m_skillData = null;
            if (AData<FlagCaptureSkillData>.Dict.TryGetValue(m_info.supplyId, out m_skillData))
            {
                state = FlagCaptureBattleSkillState.UnLocking;
            }
            else
            {
                state = FlagCaptureBattleSkillState.None;
            }
        }

        /// <summary>
        /// Keeps the slot's index and replaces only the supply id, its table data and the state
        /// derived from them.
        /// </summary>
        public void SetSkillData(int id)
        {
            SkillID = id;
            m_skillData = null;

            if (AData<FlagCaptureSkillData>.Dict.TryGetValue(id, out m_skillData))
            {
                state = FlagCaptureBattleSkillState.UnLocking;
            }
            else
            {
                state = FlagCaptureBattleSkillState.None;
            }
        }

        public void SetState(FlagCaptureBattleSkillState _state)
        {
            state = _state;
        }

        /// <summary>
        /// Index is kept so that later SetSupply calls can still find and refill this slot.
        /// </summary>
        public void ReleseInfo()
        {
            SkillID = 0;
            state = FlagCaptureBattleSkillState.None;
            m_skillData = null;
        }
    }

}
