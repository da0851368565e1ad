// Stand-in of the game's servers: the role's samsara mirrors: the day (yyyymmdd) it last took the daily reward.
namespace GameServer
{
    public partial class RoleState
    {
        public int SamsaraRewardDay;
    }
}
