// Stand-in of the game's servers: the role's equipment collection (its suits), sent when it enters the world, from the
// game's suit table (equip_suitset) and the role's state. A piece of a suit (suit_equip) is collected when the role gets
// an equipment of it in play (a forged one); a suit's next property (suit_reward, "pieces:property;value,…") activates
// once the suit holds that many pieces. A suit all of whose pieces are collected and whose properties are all
// activated is recast once (from the role level of its suit_eat on), then devours equipment for experience
// (collection_exp_new: "quality:weight;experience,…") and at its level's suit_exp rises a level for its suit_cost
// (one group a level), up to as many levels as suit_prop has groups.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The collection type of equipment (Collection_Type.Equip).</summary>
        const int EquipCollection = 1;

        /// <summary>The equipment collection: each suit of equip_suitset with its pieces, those the role collected unlocked.</summary>
        void EnteredCollection()
        {
            var collection = new AllEmboitements();
            collection.emboitementType = EquipCollection;
            foreach (Dictionary<string, string> row in Tables.Rows("equip_suitset"))
            {
                collection.emboitements.Add(Suit(row));
            }
            var ret = new SAllEmboitements2308();
            ret.allEmboitements.Add(collection);
            Send(2308, ret);
        }

        /// <summary>The suit of the row as the role holds it: its pieces and its properties activated.</summary>
        Emboitement Suit(Dictionary<string, string> row)
        {
            var suit = new Emboitement();
            suit.emboitemId = Tables.Int(row, "id");
            suit.emboitementType = EquipCollection;
            suit.currentPropertySchedule = Role.SuitProgress(suit.emboitemId);
            suit.emboitementLevel = RoleState.Of(Role.SuitLevels, suit.emboitemId);
            suit.emboitementExp = RoleState.Of(Role.SuitExps, suit.emboitemId);
            suit.isRecast = Role.RecastSuits.Contains(suit.emboitemId);
            foreach (int piece in Pieces(row))
            {
                suit.Item.Add(new EmboitementItem { emboitementItemId = piece, isUnlock = Role.Collected.Contains(piece) });
            }
            return suit;
        }

        static List<int> Pieces(Dictionary<string, string> row)
        {
            return new List<string>(row["suit_equip"].Split(',')).ConvertAll(int.Parse);
        }

        /// <summary>The role got an equipment of the model: a piece of a suit it had not collected is collected now.</summary>
        void Collect(int modelId)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("equip_suitset"))
            {
                if (Pieces(row).Contains(modelId) && Role.Collected.Add(modelId))
                {
                    var ret = new SEmboitementItem2304();
                    ret.item = new EmboitementItem { emboitementItemId = modelId, isUnlock = true };
                    ret.emboitementType = EquipCollection;
                    ret.emboitementItemId = modelId;
                    ret.emboitementId = Tables.Int(row, "id");
                    Send(2304, ret);
                }
            }
        }

        /// <summary>The suit's next property, when the role collected as many of its pieces as that property asks.</summary>
        void OnActivateSuitProperty(CActivateEmboitementProperty2311 msg)
        {
            Dictionary<string, string> row = Tables.Row("equip_suitset", msg.emboitementId);
            if (row == null)
            {
                return;
            }
            string[] rewards = row["suit_reward"].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            int progress = Role.SuitProgress(msg.emboitementId);
            if (progress < rewards.Length && Pieces(row).FindAll(Role.Collected.Contains).Count >= int.Parse(rewards[progress].Split(':')[0]))
            {
                Role.SuitProgresses[msg.emboitementId] = progress + 1;
                var ret = new SActivateEmboitementProperty2312();
                ret.emboitement = Suit(row);
                Send(2312, ret);
            }
        }

        /// <summary>The suit when all its pieces are collected and all its properties activated, else null.</summary>
        Dictionary<string, string> CompleteSuit(int suitId)
        {
            Dictionary<string, string> row = Tables.Row("equip_suitset", suitId);
            if (row == null || !Pieces(row).TrueForAll(Role.Collected.Contains))
            {
                return null;
            }
            int rewards = row["suit_reward"].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
            return Role.SuitProgress(suitId) >= rewards ? row : null;
        }

        /// <summary>The levels of the suit: one a group of its suit_prop.</summary>
        static int SuitMaxLevel(Dictionary<string, string> row)
        {
            return row["suit_prop"].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries).Length;
        }

        /// <summary>The value of the level (from 0) in a "value,value,…" cell, 0 past its end.</summary>
        static int AtLevel(string cell, int level)
        {
            string[] values = cell.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            return level < values.Length ? int.Parse(values[level]) : 0;
        }

        /// <summary>The complete suit is recast when the role reaches its suit_eat level (the first value).</summary>
        void OnRecastSuit(CEmboitementRecast2441 msg)
        {
            Dictionary<string, string> row = CompleteSuit(msg.emboitementId);
            if (row == null || Role.Info.level < AtLevel(row["suit_eat"], 0) || !Role.RecastSuits.Add(msg.emboitementId))
            {
                return;
            }
            var ret = new SEmboitementRecast2442();
            ret.emboitement = Suit(row);
            Send(2442, ret);
        }

        /// <summary>
        /// The recast suit below its last level devours the bag's equipment asked (123 each): each gives the experience its
        /// quality (as the equipment carries it to the client, which lists it by that) and weight (equipbase, 0 where the
        /// column is absent) have in collection_exp_new.
        /// </summary>
        void OnDevourSuit(CEmboitementDevour2309 msg)
        {
            Dictionary<string, string> row = CompleteSuit(msg.emboitementId);
            if (row == null || !Role.RecastSuits.Contains(msg.emboitementId) || RoleState.Of(Role.SuitLevels, msg.emboitementId) >= SuitMaxLevel(row))
            {
                return;
            }
            var exps = new Dictionary<string, int>();
            foreach (string entry in row["collection_exp_new"].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(':', ';');
                exps[parts[0] + ":" + parts[1]] = int.Parse(parts[2]);
            }
            int gained = 0;
            foreach (string equipId in msg.itemId)
            {
                EquipItemInfo equip = Role.FindEquip(equipId);
                Dictionary<string, string> model = equip != null ? Tables.Row("equipbase", equip.itemModelId) : null;
                int exp;
                if (equip != null && equip.postion == 0 && model != null
                    && exps.TryGetValue(equip.quality + ":" + Tables.Int(model, "weight"), out exp))
                {
                    TakeEquip(equip);
                    gained += exp;
                }
            }
            if (gained == 0)
            {
                return;
            }
            Role.SuitExps[msg.emboitementId] = RoleState.Of(Role.SuitExps, msg.emboitementId) + gained;
            var ret = new SEmboitementDevour2310();
            ret.emboitement = Suit(row);
            Send(2310, ret);
        }

        /// <summary>
        /// The recast suit whose experience reached its level's suit_exp rises a level for the level's suit_cost (taken);
        /// the experience past it stays.
        /// </summary>
        void OnUpgradeSuit(CEmboitementUpLevel2305 msg)
        {
            Dictionary<string, string> row = CompleteSuit(msg.emboitementId);
            int level = RoleState.Of(Role.SuitLevels, msg.emboitementId);
            if (row == null || !Role.RecastSuits.Contains(msg.emboitementId) || level >= SuitMaxLevel(row))
            {
                return;
            }
            int need = AtLevel(row["suit_exp"], level);
            string[] costs = row["suit_cost"].Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            List<int[]> cost = level < costs.Length ? Tables.Costs(costs[level]) : new List<int[]>();
            int exp = RoleState.Of(Role.SuitExps, msg.emboitementId);
            if (exp < need || !cost.TrueForAll(c => Role.Count(c[0]) >= c[1]))
            {
                return;
            }
            cost.ForEach(c => TakeItem(c[0], c[1]));
            Role.SuitLevels[msg.emboitementId] = level + 1;
            Role.SuitExps[msg.emboitementId] = exp - need;
            var ret = new SEmboitementUpLevel2306();
            ret.emboitement = Suit(row);
            Send(2306, ret);
        }
    }
}
