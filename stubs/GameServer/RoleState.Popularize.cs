// Stand-in of the game's servers: what a role keeps of recruiting, recalling and its returning days: the roles that
// entered its codes, the rewards it took of each, the days it entered the world on.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The roles that entered this role's recruit code (codeType 1) and recall code (2).</summary>
        public readonly List<int> Recruits = new List<int>();
        public readonly List<int> Recalled = new List<int>();
        /// <summary>The role whose code of each type this role entered (a role enters one of each).</summary>
        public readonly Dictionary<int, int> CodeUsed = new Dictionary<int, int>();
        /// <summary>Reward id to the times taken: of the recruit rewards and of the recall rewards.</summary>
        public readonly Dictionary<int, int> RecruitTaken = new Dictionary<int, int>();
        public readonly Dictionary<int, int> RecallTaken = new Dictionary<int, int>();
        /// <summary>The days of the returning reward taken, and the dates the role entered the world on.</summary>
        public readonly List<int> BackDaysTaken = new List<int>();
        public readonly List<DateTime> LoginDays = new List<DateTime>();

        /// <summary>The role's code of a type: a letter for the type and the role's id.</summary>
        public string PopularizeCode(int codeType)
        {
            return (codeType == 1 ? "R" : "C") + Info.roleId;
        }
    }
}
