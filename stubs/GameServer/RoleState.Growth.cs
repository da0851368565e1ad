// Stand-in of the game's servers: what the server keeps of a role for its activities, welfare and growth systems.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>How often the role joined each activity today, by activity id.</summary>
        public readonly Dictionary<int, int> ActivityCounts = new Dictionary<int, int>();
        /// <summary>The joins left on the day before that the role can still buy back, by activity id.</summary>
        public readonly Dictionary<int, int> Recovery = new Dictionary<int, int>();
        /// <summary>The day (yyyymmdd) and the day's experience rewards taken then (their places in date_vitality).</summary>
        public int DayRewardsOn;
        public readonly List<int> DayRewardsTaken = new List<int>();
        /// <summary>The gift codes the role used (upper case).</summary>
        public readonly List<string> GiftCodesUsed = new List<string>();
        /// <summary>The day (yyyymmdd) the role took the invite tab's daily box.</summary>
        public int InviteBoxOn;
        /// <summary>The day (yyyymmdd) the role took the god amulet's box.</summary>
        public int GodAmuletBoxOn;
        /// <summary>The role whose invite code the role entered (0: none), the roles that entered the role's code, and the
        /// invitation tasks (invite rows) whose reward it took.</summary>
        public int InvitedBy;
        public readonly List<int> Invitees = new List<int>();
        public readonly HashSet<int> InviteTasksTaken = new HashSet<int>();
        /// <summary>The days signed in this month, and the day (yyyymmdd) of the last sign-in; the month's rewards taken (by their
        /// days signed).</summary>
        public int SignDays;
        public int SignedOn;
        public readonly List<int> MonthAwardsTaken = new List<int>();
        /// <summary>The level gifts taken (boxlevel ids), the online gifts taken on the day (yyyymmdd) OnlineAwardsOn (boxonline
        /// ids), the moment from which its time online today counts (it entered the world), the seconds it was online on the day
        /// (yyyymmdd) OnlineSecondsOn before that, the eight days' gifts taken (eightbox ids) and the days the server turned since
        /// the role was created (the console's "open day").</summary>
        public readonly List<int> LevelAwardsTaken = new List<int>();
        public int OnlineAwardsOn;
        public readonly List<int> OnlineAwardsTaken = new List<int>();
        public System.DateTime OnlineFrom;
        public int OnlineSeconds;
        public int OnlineSecondsOn;
        public readonly List<int> EightDayAwardsTaken = new List<int>();
        public int DaysTurned;
        /// <summary>The mount's grade, its level (a mountbase_level id) and the experience in it, the mount ridden, the mount the
        /// role chose to ride (0: its grade's).</summary>
        public int MountGrade = 1;
        public int MountLevel = 1;
        public int MountExp;
        public bool Riding;
        public int ChosenMount;
        /// <summary>The rider whose mount the role sits on (0: none) and its seat there (2 on: seat 1 is the rider's).</summary>
        public int RideDriver;
        public int RideSeat;
        /// <summary>The mount's spirit beast: its grade, its level (a mountbase_spiritlevel id) and the experience in it.</summary>
        public int MountSpiritGrade = 1;
        public int MountSpiritLevel = 1;
        public int MountSpiritExp;
        /// <summary>The role's pet (the first row of the pet table, given to every role): its level and experience.</summary>
        public int PetLevel = 1;
        public int PetExp;
        public string PetId { get { return Info.roleId + "-pet"; } }
        /// <summary>The pet's place in the battle team: 1 the leader (a new role's pet leads), 0 out of the team.</summary>
        public int PetPosition = 1;
        /// <summary>The wings the role opened, by wing id, with their level; and the achievements it finished, by id.</summary>
        public readonly Dictionary<int, int> Wings = new Dictionary<int, int>();
        /// <summary>The refining properties of each wing opened: a back_decoration_rebuild row (its place in the table) a slot
        /// opened.</summary>
        public readonly Dictionary<int, List<int>> WingRefines = new Dictionary<int, List<int>>();
        public readonly List<int> Achievements = new List<int>();
        /// <summary>The professions the role learned (profession table ids).</summary>
        public readonly List<int> Professions = new List<int>();
        /// <summary>A learned profession's level (1 when learned), experience and profession notes used today, by profession id.</summary>
        public readonly Dictionary<int, int[]> ProfessionLevels = new Dictionary<int, int[]>();
        /// <summary>What the role's counted achievements (a monster killed) counted so far, by achievement id.</summary>
        public readonly Dictionary<int, int> AchievementProgress = new Dictionary<int, int>();
    }
}
