// Stand-in of the game's servers: what the server keeps of a role for the tomb orders.
namespace GameServer
{
    /// <summary>
    /// A role's tomb order of the season: its level, whether it is the master order, the day its daily reward was taken, the
    /// week (its first day) its sign-in was taken, the levels (ids) whose rewards and master rewards were taken, the shop
    /// item's count bought; its experience towards the next level and that of the week (its first day) it counts, the monsters
    /// counted to its tasks (the season's and the week's) and the tasks done.
    /// </summary>
    public class TombOrderState
    {
        public int Level;
        public bool Master;
        public int DailyTakenOn;
        public System.DateTime WeekTakenOn;
        public readonly System.Collections.Generic.List<int> RewardsTaken = new System.Collections.Generic.List<int>();
        public readonly System.Collections.Generic.List<int> MasterRewardsTaken = new System.Collections.Generic.List<int>();
        public int Bought;
        public int Exp;
        public System.DateTime Week;
        public int WeekExp;
        public int Kills;
        public int WeekKills;
        public readonly System.Collections.Generic.List<int> TasksDone = new System.Collections.Generic.List<int>();
    }

    public partial class RoleState
    {
        /// <summary>The normal tomb order (0) and the super one (1).</summary>
        public readonly TombOrderState[] TombOrders = { new TombOrderState(), new TombOrderState() };
    }
}
