// Stand-in of the game's servers: the role's mount: its state, the mount chosen and riding it (seen by the others in the
// map), levelling it up and raising its spirit beast with the items their levels cost.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The mount the role chose to ride, else the one its grade shows (mountbase_grade's dis_mountbase).</summary>
        int CurrentMount()
        {
            Dictionary<string, string> grade = Tables.Row("mountbase_grade", Role.MountGrade);
            return Role.ChosenMount != 0 ? Role.ChosenMount : grade != null ? Tables.Int(grade, "dis_mountbase") : 0;
        }

        /// <summary>A mount of the table open to the role's grade chosen to ride (526 -> 527; ridden now, the map sees it, 530);
        /// another is refused (527 false).</summary>
        void OnUseMount(CUseThisMountMsg526 msg)
        {
            Dictionary<string, string> mount = Tables.Row("mountbase", msg.mountId);
            var ret = new SUseThisMountMsg527 { mountId = msg.mountId, result = mount != null && Tables.Int(mount, "grade_id") <= Role.MountGrade };
            if (ret.result)
            {
                Role.ChosenMount = msg.mountId;
            }
            Send(527, ret);
            if (ret.result && Role.Riding)
            {
                // The client reads a mount state while riding as getting off (CLogicMount.cs, OnEnterMount): off, then on the new one.
                Role.Riding = false;
                SendMountState();
                Role.Riding = true;
                SendMountState();
            }
        }

        /// <summary>The role's mount state (the mount it rides, 0: none) to itself and the others in its map (530).</summary>
        void SendMountState()
        {
            var state = new BUpdateMountStateMsg530();
            state.spriteId = Role.Info.roleId;
            state.mountState = new MountStateInfo();
            state.mountState.dirverId = Role.Info.roleId;
            state.mountState.mountId = Role.Riding ? CurrentMount() : 0;
            state.mountState.postionIndex = 1;
            Send(530, state);
            SendToOthers(530, state);
        }

        /// <summary>The role's mount system: grade, level, experience, the mounts of the table (open up to its grade).</summary>
        void OnMountInfo(CGetMountInfoMsg1396 msg)
        {
            var ret = new SSendMountInfoMsg522();
            ret.gradeId = Role.MountGrade;
            ret.levelId = Role.MountLevel;
            ret.levelVaue = Role.MountExp;
            ret.currMountId = CurrentMount();
            ret.isOnMount = Role.Riding;
            ret.spriteLevelId = Role.MountSpiritLevel;
            ret.spriteLevelVaue = Role.MountSpiritExp;
            ret.spriteGradeId = Role.MountSpiritGrade;
            foreach (Dictionary<string, string> row in Tables.Rows("mountbase"))
            {
                var mount = new MountInfo();
                mount.mountId = Tables.Int(row, "id");
                mount.isOpen = Tables.Int(row, "grade_id") <= Role.MountGrade;
                ret.mountInfos.Add(mount);
            }
            ret.holeInfos.AddRange(MountHoles());
            Send(522, ret);
        }

        /// <summary>The role gets on or off its mount: to itself, and its mount state to itself and the others in its map.</summary>
        void OnRideOrNoMount(CRideOrNoMountMsg528 msg)
        {
            if (msg.otherSpriteId != 0 || Role.RideDriver != 0)
            {
                TakeSeat(msg.otherSpriteId);
                return;
            }
            Role.Riding = !Role.Riding;
            if (!Role.Riding)
            {
                Passengers(Role.Info.roleId).ForEach(LeaveSeat);
            }
            if (Role.Riding)
            {
                FinishAchievement(RiddenAchievement);
            }
            var ret = new SRideOrNoMountMsg529();
            ret.isRide = Role.Riding ? 1 : 2;
            Send(529, ret);
            SendMountState();
        }

        /// <summary>
        /// A level-up of the mount: the items of its level's levelup_cost ("item:count,…") leave the bag and the level's
        /// get_exp is added; at need_exp the mount reaches the next level row. Without the items it is refused.
        /// </summary>
        void OnUpgradeMount(CUpgradeMountLevelMsg531 msg)
        {
            var ret = new SUpgradeMountResultMsg532();
            ret.result = Rise("mountbase_level", ref Role.MountLevel, ref Role.MountExp);
            ret.currStarId = Role.MountLevel;
            ret.currlevelExp = Role.MountExp;
            ret.currGradeId = Role.MountGrade;
            Send(532, ret);
        }

        /// <summary>
        /// The spirit beast's rise: as the mount's level-up, with the items of its mountbase_spiritlevel row (1758).
        /// </summary>
        void OnUpgradeMountSpirit(CUpgradeSpriteMountLevelMsg1757 msg)
        {
            var ret = new SUpgradeSpriteMountResultMsg1758();
            ret.result = Rise("mountbase_spiritlevel", ref Role.MountSpiritLevel, ref Role.MountSpiritExp);
            ret.currStarId = Role.MountSpiritLevel;
            ret.currlevelExp = Role.MountSpiritExp;
            ret.currGradeId = Role.MountSpiritGrade;
            Send(1758, ret);
        }
    }
}
