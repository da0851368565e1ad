/*
 * Represents a rideable car whose passenger list comes from the server, with the first entry
 * treated as the driver. The car switches its skill mechanism between a self-controlled one and a
 * plain one, depending on whether the local player is aboard. Each Update compares the horizontal
 * distance to the local player with TemplateData.size and raises the static enter or leave event
 * only when that result changes. The enter event also needs a free seat and a matching family,
 * camp, team or server-control permission. RefreshCarPassengerInfo reads the existing list, so
 * InitCarPassengerInfo must have created it first.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using RENLABEX.UI;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Game
{
    public class CCarSprite : CMonsterSprite
    {
        public delegate void DelegateCarPassengerInfoChange();
        public delegate void DelegateEnterCollision(CCarSprite carSprite);
        public delegate void DelegateLeaveCollision(CCarSprite carSprite);
        public delegate void DelegateSelfOnOrOffCar(bool isOnCar);

        /// <summary>
        /// These events are static, so they are shared by every car; each handler receives the car
        /// that raised the event.
        /// </summary>
        public static CCarSprite.DelegateEnterCollision EventEnterCollison = null;
        public static CCarSprite.DelegateLeaveCollision EventLeaveCollison = null;
        public static CCarSprite.DelegateCarPassengerInfoChange EventCarPassengerInfoChange = null;
        public static CCarSprite.DelegateSelfOnOrOffCar EventSelfOnOrOffCar = null;

        /// <summary>
        /// Static buffer returned by RefreshCarPassengerInfo and cleared on each call by any car,
        /// so a caller holding the returned list sees it overwritten by the next refresh.
        /// </summary>
        private static List<int> m_ltRtNew = new List<int>();

        private RENLABEX.Data.CarData m_aCarData;
        public RENLABEX.Data.CarData TemplateData
        {
            get { return m_aCarData; }
            set { m_aCarData = value; }
        }

        /// <summary>
        /// Result of the previous Update's range check; Update compares against it so the enter and
        /// leave events fire only on transitions.
        /// </summary>
        private bool m_bIsCollison;

        private List<CCarPassengerInfo> m_lCarPassengerInfoList;

        private CSelfSkillMechanism m_mechSelfSkill;
        private List<CSkillBase> m_lCarSkillList;

        /// <summary>
        /// Changed only by SetInCar (when a subscriber exists) and by RemovePassenger when the
        /// removed role is the local player.
        /// </summary>
        private bool selfInCar;//新的，根据服务器的消息同步

        /// <summary>
        /// Together with m_useValue this decides who may board: the value is compared with the
        /// union id, the camp, the team id, or, for ServerControl, only tested for zero.
        /// </summary>
        private E_Sprite_BelongOrUseType m_eUseType;
        int m_useValue;

        public override ESpriteType SpriteType
        {
            get { return ESpriteType.Car; }
        }

        public override PublicConst.E_Layer SpriteLayer
        {
            get { return PublicConst.E_Layer.Layer_Player; }
        }

        public List<CCarPassengerInfo> CarPassengerInfoList
        {
            get { return m_lCarPassengerInfoList; }
        }

        public List<CSkillBase> CarSkillList
        {
            get { return m_lCarSkillList; }
        }

        public bool IsInCollsion { get { return m_bIsCollison; } }

        public bool SelfInCar { get { return selfInCar; } }

        public E_Sprite_BelongOrUseType Use_type
        {
            get
            {
                return m_eUseType;
            }
            set
            {
                m_eUseType = value;
            }
        }

        public int UseValue
        {
            get
            {
                return m_useValue;
            }
            set
            {
                m_useValue = value;
            }
        }

        public CCarSprite(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
            
        }

        /// <summary>
        /// Picks the skill mechanism: the self mechanism when no local player exists yet or when
        /// the local player is listed as a passenger, otherwise the plain one. Before
        /// InitCarPassengerInfo runs, the list is null and IsPlayerInCar returns false, so the
        /// plain mechanism is chosen whenever a local player exists.
        /// </summary>
        public override void Create(int nSpriteId)
        {
            base.Create(nSpriteId);
            if (m_iMoudlePlay.World.Self == null)
            {
                MechSkill = new CSelfSkillMechanism(m_iMoudlePlay, this);
                MechSkill.SkillAutoNext = false;
                m_mechSelfSkill = MechSkill as CSelfSkillMechanism;
            }
            else if (IsPlayerInCar(m_iMoudlePlay.World.Self.SpriteId))
            {
                MechSkill = new CSelfSkillMechanism(m_iMoudlePlay, this);
                MechSkill.SkillAutoNext = false;
                m_mechSelfSkill = MechSkill as CSelfSkillMechanism;
            }
            else
            {
                MechSkill = new CSkillMechanism(m_iMoudlePlay, this);
                MechSkill.SkillAutoNext = false;
                m_mechSelfSkill = null;
            }
            // Makes the car tilt while moving and turn at rate 5.
            m_aMove.Leans = true;
            m_aMove.RotSpeed = 5f;
        }

        protected override void OnBodyLoaded()
        {
            base.OnBodyLoaded();
            if (TemplateData != null)
            {
                // Uniform scale from the template; for example, mod_size 1.5 gives a scale of
                // (1.5, 1.5, 1.5).
                ModelComponent.TransScale = Vector3.one * TemplateData.mod_size;
            }
        }

        public override void Destroy()
        {
            // Gives leave subscribers a chance to react while the car is still intact;
            // LeaveCollision returns early while the local player is riding a car.
            LeaveCollision();
            base.Destroy();
        }

        /// <summary>
        /// Checks run in order: uncontrollable status, then the CantMove, Fear and Chaos counters,
        /// then any skill in progress.
        /// </summary>
        public override bool CheckCanMove()
        {
            if (MechStatus.IsInUnControllableState())
            {
                return false;
            }

            if (CantMove > 0 || Fear > 0 || Chaos > 0)
            {
                return false;
            }

            // If the local player drives, a running skill blocks movement unless that skill allows
            // moving or can be broken off. For any other driver, or none, the skill is stopped and
            // movement is allowed.
            if (MechSkill.BeUsingSkill())
            {
                if (IsPlayerDriver(m_iMoudlePlay.World.SelfController.Player.SpriteId))
                {
                    if (MechSkill.BeSkillCanMove())
                    {
                        return true;
                    }
                    else
                    {
                        if (MechSkill.SkillCanBreakUp())
                        {
                            return true;
                        }
                        return false;
                    }
                }
                else
                {
                    MechSkill.StopSkill();
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Linear search that skips null entries; returns false when the list has not been created
        /// yet.
        /// </summary>
        public bool IsPlayerInCar(int spriteId)
        {
            if (m_lCarPassengerInfoList != null)
            {
                for (int i = 0; i < m_lCarPassengerInfoList.Count; ++i)
                {
                    if (m_lCarPassengerInfoList[i] != null)
                    {
                        if (spriteId == m_lCarPassengerInfoList[i].roleId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The driver is whoever sits at index 0, in the order the server sent (null entries were
        /// dropped when the list was built).
        /// </summary>
        public bool IsPlayerDriver(int spriteId)
        {
            if (m_lCarPassengerInfoList != null && m_lCarPassengerInfoList.Count > 0 && m_lCarPassengerInfoList[0] != null)
            {
                if (spriteId == m_lCarPassengerInfoList[0].roleId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike IsPlayerInCar, this expects the list to exist already.
        /// </summary>
        private CCarPassengerInfo GetCarPassengerInfo(int spriteId)
        {
            for (int i = 0; i < m_lCarPassengerInfoList.Count; ++i)
            {
                if (m_lCarPassengerInfoList[i] != null)
                {
                    if (m_lCarPassengerInfoList[i].roleId == spriteId)
                    {
                        return m_lCarPassengerInfoList[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the index in the list, or -1 when absent. That index serves as the seat: 0 is
        /// the driver, and it also selects the row of TemplateData.skill.
        /// </summary>
        private Int32 GetCarPassengerSet(Int32 spriteId)
        {
            for (int i = 0; i < m_lCarPassengerInfoList.Count; ++i)
            {
                if (m_lCarPassengerInfoList[i] != null)
                {
                    if (m_lCarPassengerInfoList[i].roleId == spriteId)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        //服务器的数据，换车，下车，设置都是这个方法赋值
        public void InitCarPassengerInfo(CarPassengerInfo[] PassInfo)
        {
            // A null array leaves the current passengers untouched.
            if (PassInfo == null)
            {
                return;
            }
            if (m_lCarPassengerInfoList == null)
            {
                m_lCarPassengerInfoList = new List<CCarPassengerInfo>();
            }
            else
            {
                // Clearing keeps the same list instance, so holders of CarPassengerInfoList see
                // the new content.
                m_lCarPassengerInfoList.Clear();
            }
            for (int i = 0; i < PassInfo.Length; ++i)
            {
                if (PassInfo[i] != null)
                {
                    CCarPassengerInfo pass = new CCarPassengerInfo();
                    pass.roleId = PassInfo[i].roleId;
                    pass.seatId = PassInfo[i].seatId;
                    pass.isUpCar = false;
                    m_lCarPassengerInfoList.Add(pass);
                }
            }
        }

        /// <summary>
        /// Snapshots the old role ids, rebuilds the list from the server data and returns ids that
        /// were not aboard before; for example, old {5, 7} and new {7, 9} return {9}. It then
        /// reconfigures the local skills and raises EventCarPassengerInfoChange. A null array
        /// returns the empty buffer without touching passengers or raising the event.
        /// </summary>
        public List<Int32> RefreshCarPassengerInfo(CarPassengerInfo[] PassInfo)
        {
            m_ltRtNew.Clear();
            if (PassInfo == null)
            {
                return m_ltRtNew;
            }

            List<Int32> old = new List<Int32>();
            for (int i = 0; i < m_lCarPassengerInfoList.Count; ++i)
            {
                old.Add(m_lCarPassengerInfoList[i].roleId);
            }

            m_lCarPassengerInfoList.Clear();

            for (int i = 0; i < PassInfo.Length; ++i)
            {
                if (PassInfo[i] != null)
                {
                    CCarPassengerInfo pass = new CCarPassengerInfo();
                    pass.roleId = PassInfo[i].roleId;
                    pass.seatId = PassInfo[i].seatId;
                    m_lCarPassengerInfoList.Add(pass);

                    if(!old.Contains(m_lCarPassengerInfoList[i].roleId))
                    {
                        m_ltRtNew.Add(m_lCarPassengerInfoList[i].roleId);
                    }
                }
            }
            
            old.Clear();
            old = null;

            // Runs after the list is rebuilt, because it checks the local player's membership in
            // the new list.
            RefreshPlayerIsInCar();

            if (EventCarPassengerInfoChange != null)
            {
                EventCarPassengerInfoChange();
            }

            return m_ltRtNew;
        }

        /// <summary>
        /// Does nothing at all, not even updating selfInCar, unless EventSelfOnOrOffCar has a
        /// subscriber.
        /// </summary>
        public void SetInCar(bool key)
        {
            if (EventSelfOnOrOffCar != null)
            {
                if(key)
                {
                    this.m_iMoudlePlay.MainMotoringWindowLogic.Open();
                }

                // Boarding (key true) raises the event on every call, even if already aboard.
                // Leaving raises it only when the state was previously true.
                if (selfInCar!=key|| key)
                {
                    BLog.E(this, "SetInCar(lastInCar(" + selfInCar + ") != key(" + key + "))");
                    EventSelfOnOrOffCar(key);
                }

                selfInCar = key;
            }
        }

        /// <summary>
        /// Removes only the first entry with that role id.
        /// </summary>
        public void RemovePassenger(Int32 nRoleId)
        {
            for (int i = 0; i < m_lCarPassengerInfoList.Count; ++i)
            {
                if (m_lCarPassengerInfoList[i].roleId == nRoleId)
                {
                    m_lCarPassengerInfoList.RemoveAt(i);
                    break;
                }
            }

            // When the local player leaves, the state is cleared and the window closed whether or
            // not anyone listens to the event.
            if (m_iMoudlePlay.World.SelfController.Player.SpriteId == nRoleId)
            {
                selfInCar = false;
               
                m_iMoudlePlay.MainMotoringWindowLogic.Close();

                if (EventSelfOnOrOffCar != null)
                {
                    EventSelfOnOrOffCar(false);
                }
            }
        }
        //自己上车下车
        private void RefreshPlayerIsInCar()
        {
            // Aboard: reuses an existing self mechanism, disables the public cooldown, takes car
            // skills from the local player's external skills and zeroes E_CDLeft. Not aboard:
            // always installs a fresh plain mechanism and drops the car skill list.
            if (IsPlayerInCar(m_iMoudlePlay.World.Self.SpriteId))
            {
                if (MechSkill == null || !(MechSkill is CSelfSkillMechanism))
                {
                    MechSkill = new CSelfSkillMechanism(m_iMoudlePlay, this);
                }

                MechSkill.SkillAutoNext = false;
                m_mechSelfSkill = MechSkill as CSelfSkillMechanism;
                m_mechSelfSkill.IsHavePublicCD = false;
                CSelfSkillMechanism sms = m_iMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism;
                if (sms != null)
                {
                    SetCarSkillList(sms.ExternalSkillList);
                }
                MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CDLeft] = 0;
            }
            else//自己下车之后还原
            {
               MechSkill = new CSkillMechanism(m_iMoudlePlay, this);
                MechSkill.SkillAutoNext = false;
                m_mechSelfSkill = null;
                m_lCarSkillList = null;
            }
        }

        /// <summary>
        /// Seat 0 gives a driver attachment chosen by the rider's sex. Sprite types other than
        /// self, other player or robot leave bMan false and get Driver_Woman. Seat 1 gives
        /// Passenger_One; any other seat, including -1 for non-riders, gives None.
        /// </summary>
        public TAttachmentType GetAttachmentTypeByPassengerSet(CSprite sprite)
        {
            Int32 role_set = GetCarPassengerSet(sprite.SpriteId);
            switch (role_set)
            {
                case 0:
                    {
                        bool bMan = false;
                        if (sprite.SpriteType == ESpriteType.PlayerSelf)
                        {
                            bMan = (sprite as CPlayerSelfSprite).Sex == E_Sex.E_Sex_Boy;
                        }
                        else if (sprite.SpriteType == ESpriteType.PlayerOther || sprite.SpriteType == ESpriteType.PlayerRobot)
                        {
                            bMan = (sprite as COtherPlayerSprite).Sex == E_Sex.E_Sex_Boy;
                        }

                        if (bMan)
                        {
                            return TAttachmentType.Driver_Man;
                        }
                        else
                        {
                            return TAttachmentType.Driver_Woman;
                        }
                    }
                case 1:
                    {
                        return TAttachmentType.Passenger_One;
                    }
            }

            return TAttachmentType.None;
        }

        public void SendCGetOnCarSpriteMsg()
        {
            CGetOnCarSpriteMsg449 msg = new CGetOnCarSpriteMsg449();
            // The request names this car by its sprite id.
            msg.spriteId = this.SpriteId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public void SendCGetOffCarSpriteMsg()
        {
            CGetOffCarSpriteMsg453 msg = new CGetOffCarSpriteMsg453();
            // The get-off request carries no car id.
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        public override void Update(float fDeltaTime, int _UpdateType)
        {
            // Edge detection on the range check: the enter event fires once when the player comes
            // within range and the leave event once when the player moves out.
            base.Update(fDeltaTime, _UpdateType);
            if (m_bIsCollison)
            {
                if (IsCollisioned() == false)
                {
                    m_bIsCollison = false;
                    LeaveCollision();
                }
            }
            else
            {
                if (IsCollisioned())
                {
                    m_bIsCollison = true;
                    EnterCollision();
                }
            }
        }

        /// <summary>
        /// Only an active car can be in range. Height is ignored: with the local player at (3, 10,
        /// 4) and the car at (0, 0, 0) the distance is 5, so the check passes when
        /// TemplateData.size is at least 5.
        /// </summary>
        public bool IsCollisioned()
        {
            if (MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Active)
                return false;
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
            {
                Vector3 my_pos = m_iMoudlePlay.World.Self.Position;
                Vector3 car_pos = Position;
                my_pos.y = 0;
                car_pos.y = 0;
                if (Mathf.Abs(Vector3.Distance(my_pos, car_pos)) <= TemplateData.size)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Range entry is announced only to players allowed to board.
        /// </summary>
        void EnterCollision()
        {
            if (IsHaveUsePower())
            {
                if (EventEnterCollison != null)
                {
                    EventEnterCollison(this);
                }
            }
        }

        /// <summary>
        /// Fails when seats are full; for example, members 2 with 2 passengers returns false. Use
        /// types not handled below, such as Everybody, pass.
        /// </summary>
        bool IsHaveUsePower()
        {
            if (m_lCarPassengerInfoList.Count >= m_aCarData.members)
            {
                return false;
            }

            if (m_eUseType == E_Sprite_BelongOrUseType.Family)
            {
                if (m_useValue != m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId)
                {
                    return false;
                }
            }
            else if (m_eUseType == E_Sprite_BelongOrUseType.Camp)
            {
                if (m_useValue != m_iMoudlePlay.World.Self.Camp)
                {
                    return false;
                }
            }
            else if (m_eUseType == E_Sprite_BelongOrUseType.Team)
            {
                if (m_iMoudlePlay.TeamLogic.MyTeamInfo == null ||  m_useValue != m_iMoudlePlay.TeamLogic.MyTeamInfo.nTeamID)
                {
                    return false;
                }
            }
            else if (m_eUseType == E_Sprite_BelongOrUseType.ServerControl)
            {
                // For ServerControl only a nonzero m_useValue permits use.
                if (m_useValue == 0)
                { 
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// No leave event while the local player is riding a car, so drifting out of range as a
        /// rider stays silent.
        /// </summary>
        void LeaveCollision()
        {
            if(m_iMoudlePlay.World != null && m_iMoudlePlay.World.SelfController!=null && m_iMoudlePlay.World.SelfController.VehicleActor != null
                && m_iMoudlePlay.World.SelfController.VehicleActor is CCarSprite )
            {
                return;
            }
            if (EventLeaveCollison != null)
            {
                EventLeaveCollison(this);
            }
        }

        /// <summary>
        /// Works only when m_mechSelfSkill was set, which happens when the local player is aboard
        /// or when Create ran with no local player. Skills that are unknown or lack DatSkill are
        /// ignored.
        /// </summary>
        public void UseSkill(int nSkillId)
        {
            CSkillBase cSkillBase = this.m_mechSelfSkill.GetSkill(nSkillId);
            if (cSkillBase == null)
            {
                return;
            }
            if (cSkillBase.DatSkill == null)
            {
                return;
            }
            this.m_mechSelfSkill.UseSkill(nSkillId);
        }

        //成员Set赋值，技能展示按钮栏技能
        private void SetCarSkillList(List<ExternalSkillInfo> skillList)
        {
            // A null source list leaves m_lCarSkillList unchanged.
            if (skillList == null)
            {
                return;
            }

            // The local player's seat selects which row of TemplateData.skill applies.
            int personSet = GetCarPassengerSet(m_iMoudlePlay.World.Self.SpriteId);

            List<int> templateSkillList = null;
            if (TemplateData != null && TemplateData.skill != null
                && personSet >= 0 && TemplateData.skill.Length > personSet)
            {
                templateSkillList = TemplateData.skill[personSet].skillList;
            }
            // With no template row for this seat, the previous car skill list is kept as it was.
            if (templateSkillList == null)
            {
                return;
            }

            if (m_lCarSkillList == null)
            {
                m_lCarSkillList = new List<CSkillBase>();
            }
            else
            {
                m_lCarSkillList.Clear();
            }
            for (int i = 0; i < skillList.Count; ++i)
            {
                // Keeps only entries whose m_aIndex lies strictly between 20000 and 30000 and
                // whose skill id appears in the seat's template list; for example, 20001 with a
                // listed nID is kept, while 30000 is not.
                if (skillList[i].m_aIndex < 30000 && skillList[i].m_aIndex > 20000)
                {
                    CSkillBase skill = skillList[i].m_aCSkillBase;
                    if (skill != null && templateSkillList.Contains(skill.nID))
                    {
                        m_lCarSkillList.Add(skill);
                    }
                }
            }
        }
    }
}
