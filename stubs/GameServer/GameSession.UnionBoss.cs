// Stand-in of the game's servers: the union boss's detail (the activities tab's boss). A union's boss is unionboss's first;
// its fight is an activity the stand-in never opens (unionactivity's boss has no activebase activity), so no union fought
// it: it may not rise a star (that takes a kill within unionconfig's union_boss_maxtime), it has no last fight's damage
// list, and the unions' ranks of the fight list none.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnUnionBossInfo(CGetBossStaticInfoMsg836 msg)
        {
            if (Role.Union != null)
            {
                Send(837, new SUnionBossStaticInfoMsg837 { bossId = Tables.Int(Tables.Rows("unionboss")[0], "id") });
            }
        }

        void OnUnionBossRanks(CUnionBossRankMsg845 msg)
        {
            Send(846, new SUnionBossRankListMsg846());
        }
    }
}
