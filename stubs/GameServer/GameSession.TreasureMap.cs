// Stand-in of the game's servers: the treasure map, an operating activity open for the week from now, with the pieces,
// clue and universal piece below (items of itembase); its state comes as the role enters the world. The window asks for
// the map (CGetTreasureAllInfoMsg20001 -> STreasureInfoResultMsg20002: its pieces, those
// the role put on it, the clue, the universal piece and the map's reward); a clue used from the bag (CRoleUseItem142, the
// bag part) gives the first piece the role neither holds nor has put on; a piece put on its place
// (CUsePuzzleDebrisMsg20003 -> SUsePuzzleDebrisResultMsg20004) leaves the bag; the map whole, its reward
// (CGetLastRewardMsg20005) is in the bag and the map starts again, one more finished (told by 20002).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int TreasureClue = 50800170;
        public const int UniversalPiece = 50800174;
        /// <summary>The map's pieces, by their places.</summary>
        static readonly int[] s_treasurePieces = { 50800171, 50800172, 50800173 };

        static List<int> TreasureMapPieces()
        {
            return new List<int>(s_treasurePieces);
        }

        /// <summary>The activity is open: the map's state as the role enters the world opens its function (79000227).</summary>
        void EnteredTreasureMap()
        {
            OnGetTreasureAllInfo(null);
        }

        void OnGetTreasureAllInfo(CGetTreasureAllInfoMsg20001 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new STreasureInfoResultMsg20002();
            ret.allDebrisList.AddRange(TreasureMapPieces());
            ret.currDebrisList.AddRange(Role.TreasureMapPieces.Values);
            ret.itemId = TreasureClue;
            ret.keyId = UniversalPiece;
            ret.finishCount = Role.TreasureMapsFinished;
            var reward = new ItemInfo();
            reward.itemModelId = RoleState.SilverPouch;
            reward.itemNum = 1;
            ret.rewardItem.Add(reward);
            ret.endTime = System.DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeMilliseconds();
            Send(20002, ret);
        }

        /// <summary>A clue used (taken from the bag by the bag part) gives the next piece the role lacks, and the map
        /// is told again (the window counts its pieces only then).</summary>
        void UseTreasureClue()
        {
            int piece = TreasureMapPieces().Find(p => Role.Count(p) == 0 && !Role.TreasureMapPieces.ContainsValue(p));
            if (piece != 0)
            {
                GiveItem(piece, 1);
            }
            OnGetTreasureAllInfo(null);
        }

        void OnGetLastReward(CGetLastRewardMsg20005 msg)
        {
            if (Role == null || Role.TreasureMapPieces.Count < s_treasurePieces.Length)
            {
                return;
            }
            GiveItem(RoleState.SilverPouch, 1);
            Role.TreasureMapPieces.Clear();
            Role.TreasureMapsFinished++;
            OnGetTreasureAllInfo(null);
        }

        void OnUsePuzzleDebris(CUsePuzzleDebrisMsg20003 msg)
        {
            List<int> pieces = TreasureMapPieces();
            int place = pieces.IndexOf(msg.indexId);
            // The piece of the place, or the universal piece, held, on a place still empty.
            if (Role == null || place < 0 || Role.TreasureMapPieces.ContainsKey(place) || Role.Count(msg.itemId) == 0
                || (msg.itemId != msg.indexId && msg.itemId != UniversalPiece))
            {
                return;
            }
            TakeItem(msg.itemId, 1);
            Role.TreasureMapPieces[place] = msg.indexId;
            var ret = new SUsePuzzleDebrisResultMsg20004();
            ret.allDebrisList.AddRange(pieces);
            ret.currDebrisList.AddRange(Role.TreasureMapPieces.Values);
            Send(20004, ret);
        }
    }
}
