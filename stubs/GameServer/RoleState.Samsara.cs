// Stand-in of the game's servers: the role's samsara mirrors: the day (yyyymmdd) it last took the daily reward, and the
// last mirror it passed (0 none); the last boss mirror of transmigration it cleared (0 none).
namespace GameServer
{
    public partial class RoleState
    {
        public int SamsaraRewardDay;
        public int SamsaraPassed;
        public int TransmigrationCleared;
    }
}
