// Stand-in of the game's servers: the role frame's medal tabs (the role's medals and its union's badges) and the enchant
// tab's check for an unconfirmed enchant, answered from the role's state and the game's ladder table (laddersmall).
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The ladder's season now.</summary>
        const int MedalSeason = 1;

        /// <summary>
        /// The role's medals (none: they come from the ladder's chests) at its ladder rank, the ladder's first rank
        /// (laddersmall's first row), where every role starts: the ladder is played against other roles.
        /// </summary>
        void OnMedals(CReqMedalMsg1321 msg)
        {
            var ret = new SRspMedalMsg1322();
            ret.ladderRank = Tables.Int(Tables.Rows("laddersmall")[0], "id");
            ret.historyLadderRank = ret.ladderRank;
            ret.season = MedalSeason;
            Send(1322, ret);
        }

        /// <summary>The union's badges: none, at the union ladder's first level (union wars are not played here).</summary>
        void OnUnionMedals(CReqUnionMedalMsg1525 msg)
        {
            var ret = new SRspUnionMedalMsg1526();
            ret.ladderRank = 1;
            ret.historyLadderRank = 1;
            ret.season = MedalSeason;
            Send(1526, ret);
        }

        /// <summary>No enchant of the role waits for its confirmation.</summary>
        void OnEnchantConfirmed(CIsConfirmedEnchant2060 msg)
        {
            var ret = new SIsConfirmedEnchant2061();
            ret.result = true;
            Send(2061, ret);
        }
    }
}
