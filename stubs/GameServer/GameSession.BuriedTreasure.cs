// Stand-in of the game's servers: the treasures of the antiques frame's treasure maps tab. Each collection_type row is a
// treasure, sent on entering the world (STreasureList2480) at the role's level of it (0 until activated); an activation
// (CActivatedTreasure2481) takes the row's activation items and makes it level 1 (SCommonTreasure2482); else refused.
// A devour (CDevourTreasure2483) takes the chosen antiques, appraised and genuine, out of the bag (466) and adds their
// antiquebase collection_point to the level's experience, up to the level's collection_exp; a recast (CRecastTreasure2485)
// of a full level takes its collection_level cost of the next level and raises it, its experience back to 0 (2482 each).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredBuriedTreasure()
        {
            var ret = new STreasureList2480();
            foreach (Dictionary<string, string> row in Tables.Rows("collection_type"))
            {
                ret.treasureInformation.Add(Treasure(Tables.Int(row, "id")));
            }
            Send(2480, ret);
        }

        /// <summary>The role's treasure of that id: unlocked, activated once it has a level.</summary>
        TreasureInformation Treasure(int id)
        {
            int level;
            bool activated = Role.TreasureLevels.TryGetValue(id, out level);
            int exp;
            Role.TreasureExps.TryGetValue(id, out exp);
            return new TreasureInformation { treasureId = id, currLevel = level, currDevourExp = exp, isUnlock = true, isActivation = activated };
        }

        /// <summary>The experience that fills the activated treasure's level (its collection_level row's collection_exp), 0 past the last.</summary>
        int TreasureFullExp(int id, out Dictionary<string, string> levels)
        {
            levels = Tables.Row("collection_level", Tables.Int(Tables.Row("collection_type", id), "collection_level"));
            string[] exps = levels["collection_exp"].Split(',');
            int level = Role.TreasureLevels[id];
            return level < exps.Length ? int.Parse(exps[level]) : 0;
        }

        void OnDevourTreasure(CDevourTreasure2483 msg)
        {
            List<AntiqueItemInfo> antiques = msg.itemId.ConvertAll(id => Role.Antiques.Find(a => a.antiqueId == id));
            if (!Role.TreasureLevels.ContainsKey(msg.treasureId) || antiques.Count == 0
                || antiques.Exists(a => a == null || a.degree.result != 0 || a.realOrFake != 0))
            {
                return;
            }
            Dictionary<string, string> levels;
            int exp;
            Role.TreasureExps.TryGetValue(msg.treasureId, out exp);
            foreach (AntiqueItemInfo antique in antiques)
            {
                exp += Tables.Int(Tables.Row("antiquebase", antique.itemModelId), "collection_point");
                RemoveAntique(antique);
            }
            Role.TreasureExps[msg.treasureId] = System.Math.Min(exp, TreasureFullExp(msg.treasureId, out levels));
            Send(2482, new SCommonTreasure2482 { treasureInformation = Treasure(msg.treasureId) });
        }

        void OnRecastTreasure(CRecastTreasure2485 msg)
        {
            if (!Role.TreasureLevels.ContainsKey(msg.treasureId))
            {
                return;
            }
            Dictionary<string, string> levels;
            int full = TreasureFullExp(msg.treasureId, out levels);
            int exp;
            Role.TreasureExps.TryGetValue(msg.treasureId, out exp);
            string next = (Role.TreasureLevels[msg.treasureId] + 1) + "#";
            string cost = System.Array.Find(levels["cost"].Split(';'), part => part.StartsWith(next));
            if (full == 0 || exp < full || cost == null || !TakeItems(Tables.Costs(cost.Substring(next.Length))))
            {
                return;
            }
            Role.TreasureLevels[msg.treasureId]++;
            Role.TreasureExps[msg.treasureId] = 0;
            Send(2482, new SCommonTreasure2482 { treasureInformation = Treasure(msg.treasureId) });
        }

        void OnActivatedTreasure(CActivatedTreasure2481 msg)
        {
            Dictionary<string, string> row = Tables.Row("collection_type", msg.treasureId);
            if (row == null || Role.TreasureLevels.ContainsKey(msg.treasureId) || !TakeItems(Tables.Costs(row["activation"])))
            {
                return;
            }
            Role.TreasureLevels[msg.treasureId] = 1;
            Send(2482, new SCommonTreasure2482 { treasureInformation = Treasure(msg.treasureId) });
        }
    }
}
