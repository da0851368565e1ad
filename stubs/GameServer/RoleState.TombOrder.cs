// Stand-in of the game's servers: what the server keeps of a role for the tomb orders.
namespace GameServer
{
    /// <summary>A role's tomb order of the season: its level, whether it is the master order, the day its daily reward was taken.</summary>
    public class TombOrderState
    {
        public int Level;
        public bool Master;
        public int DailyTakenOn;
    }

    public partial class RoleState
    {
        /// <summary>The normal tomb order (0) and the super one (1).</summary>
        public readonly TombOrderState[] TombOrders = { new TombOrderState(), new TombOrderState() };
    }
}
