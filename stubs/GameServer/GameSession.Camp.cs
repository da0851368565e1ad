// Stand-in of the game's servers: choosing a camp from the world. A role of no camp yet (E_Camp.InitState) may join one;
// a role in a camp may change it from the level of the game config's change_camp_level. The choice itself is the start
// path's 444.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int CampInitState = 3;

        void OnCanExchangeCamp(CIsCanExchangeCampMsg738 msg)
        {
            bool can = Role != null && (Role.Info.camp == CampInitState || Role.Info.level >= Tables.Int(Tables.Rows("gameconfig")[0], "change_camp_level"));
            Send(739, new SIsCanExchangeCampResultMsg739 { result = can });
        }
    }
}
