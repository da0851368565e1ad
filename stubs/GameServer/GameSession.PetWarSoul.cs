// Stand-in of the game's servers: the war souls of the pet frame's soul tab. A pet's souls (its pet row's pet_soul) are
// listed for combining (2342 -> 2343) and combined for their soul_expend (2319 -> 121, 2320); the combined souls are the
// soul bag (2321 -> 2322), set in an opened hole of their pet and taken out (2323 -> 2324), raised for their
// pet_soul_upgrade row's cost (2325 -> 121, 2326), and given back for break_resolve_pro of their cost (2334 -> 2335, then
// 2336 -> 121, 2337).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The souls of a pet of the pet table, with whether the role combined each and has the pet.</summary>
        void OnPetSoulsOf(CRequestSinglePetWarMsg2342 msg)
        {
            var ret = new SResponseSinglePetWarMsg2343();
            Dictionary<string, string> row = Tables.Row("pet", msg.petId);
            foreach (string soul in (row != null ? Cell(row, "pet_soul") : "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                int id = int.Parse(soul);
                int level;
                var info = new AllHistoryPetInfo { petId = msg.petId, warSpriteId = id, isCombine = Role.Souls.TryGetValue(id, out level), level = level };
                info.isGetPet = HasPetModel(msg.petId);
                ret.petInfo.Add(info);
            }
            Send(2343, ret);
        }

        /// <summary>Whether the role has a pet of that kind.</summary>
        bool HasPetModel(int model)
        {
            return model == Tables.Int(Tables.Rows("pet")[0], "id") || Role.CompoundPets.Contains(model);
        }

        /// <summary>A soul combined: one of the pet_soul table whose pet the role has and that it has not combined yet, for its
        /// soul_expend; it joins the soul bag at level 0. Anything else, or too few items, is refused.</summary>
        void OnPetSoulCombine(CCombinePetWarSpriteMsg2319 msg)
        {
            var ret = new SCombinePetWarSpriteResultMsg2320();
            ret.warSpriteId = msg.warSpriteId;
            Dictionary<string, string> row = Tables.Row("pet_soul", msg.warSpriteId);
            ret.result = row != null && HasPetModel(Tables.Int(row, "pet_id")) && !Role.Souls.ContainsKey(msg.warSpriteId)
                && TakeItems(Tables.Costs(Cell(row, "soul_expend")));
            if (ret.result)
            {
                Role.Souls[msg.warSpriteId] = 0;
            }
            Send(2320, ret);
        }

        /// <summary>The soul bag: each soul combined, its level and the pet it is set on (0 none).</summary>
        void OnPetSoulBag(CRequestPetWarSpriteBagMsg2321 msg)
        {
            var ret = new SResponsePetWarSpriteBagMsg2322();
            foreach (KeyValuePair<int, int> soul in Role.Souls)
            {
                int[] place;
                Role.SoulPlaces.TryGetValue(soul.Key, out place);
                ret.bagInfo.Add(new WarSpriteBagInfo { warSpriteId = soul.Key, level = soul.Value, petId = place != null ? place[0] : 0 });
            }
            Send(2322, ret);
        }

        /// <summary>
        /// A soul set in an opened empty hole of a pet the role has (type 1), or the soul of a hole taken out (any other type,
        /// as the answer's reader has it). Anything else is refused.
        /// </summary>
        void OnPetSoulPutOnOrOff(CPetWarSpritePutOnOrOffMsg2323 msg)
        {
            var ret = new SPetWarSpritePutOnOrOffResultMsg2324();
            ret.petId = msg.petId;
            ret.posId = msg.posId;
            ret.type = msg.tyoe;
            HashSet<int> opened;
            Role.PetSoulHoles.TryGetValue(msg.petId, out opened);
            int held = SoulIn(msg.petId, msg.posId);
            if (msg.tyoe == 1 && Role.Souls.ContainsKey(msg.warSpriteId) && !Role.SoulPlaces.ContainsKey(msg.warSpriteId)
                && HasPetModel(msg.petId) && opened != null && opened.Contains(msg.posId) && held == 0)
            {
                Role.SoulPlaces[msg.warSpriteId] = new[] { msg.petId, msg.posId };
                ret.warSpriteId = msg.warSpriteId;
                ret.result = true;
            }
            else if (msg.tyoe != 1 && held != 0)
            {
                Role.SoulPlaces.Remove(held);
                ret.warSpriteId = held;
                ret.result = true;
            }
            Send(2324, ret);
        }

        /// <summary>The soul set in a hole of a pet, 0 none.</summary>
        int SoulIn(int pet, int hole)
        {
            foreach (KeyValuePair<int, int[]> place in Role.SoulPlaces)
            {
                if (place.Value[0] == pet && place.Value[1] == hole)
                {
                    return place.Key;
                }
            }
            return 0;
        }

        /// <summary>A soul raised: below its fortified_max_lv, the fortified_consume of the pet_soul_upgrade row of the level
        /// it rises to (soul id × 100 + level, as the bag window lists it) leaves the bag and it is of that level. Anything
        /// else, or too few items, is refused.</summary>
        void OnPetSoulLevelUp(CWarSpriteLevelUpMsg2325 msg)
        {
            var ret = new SWarSpriteLevelUpResultMsg2326();
            ret.warSpriteId = msg.warSpriteId;
            int level;
            Dictionary<string, string> row = Role.Souls.TryGetValue(msg.warSpriteId, out level) ? Tables.Row("pet_soul_upgrade", msg.warSpriteId * 100 + level + 1) : null;
            ret.result = row != null && level < Tables.Int(Tables.Row("pet_soul", msg.warSpriteId), "fortified_max_lv")
                && TakeItems(Tables.Costs(Cell(row, "fortified_consume")));
            if (ret.result)
            {
                Role.Souls[msg.warSpriteId] = level + 1;
            }
            ret.level = Role.Souls.TryGetValue(msg.warSpriteId, out level) ? level : 0;
            Send(2326, ret);
        }

        /// <summary>What giving a combined soul back returns: its soul_expend, each count by break_resolve_pro (rounded down).</summary>
        List<ItemInfo> SoulReturn(int soul)
        {
            var items = new List<ItemInfo>();
            Dictionary<string, string> row = Tables.Row("pet_soul", soul);
            float share = row != null ? float.Parse(Cell(row, "break_resolve_pro"), System.Globalization.CultureInfo.InvariantCulture) : 0;
            foreach (int[] cost in row != null ? Tables.Costs(Cell(row, "soul_expend")) : new List<int[]>())
            {
                items.Add(new ItemInfo { itemModelId = cost[0], itemNum = (int)(cost[1] * share) });
            }
            return items;
        }

        /// <summary>What a combined soul out of any hole gives back, asked before it is given back; another is not answered.</summary>
        void OnPetSoulBackView(CPetWarSpriteBackViewMsg2334 msg)
        {
            if (!Role.Souls.ContainsKey(msg.warSpriteId) || Role.SoulPlaces.ContainsKey(msg.warSpriteId))
            {
                return;
            }
            var ret = new SPetWarSpriteBackViewResultMsg2335();
            ret.warSpriteId = msg.warSpriteId;
            ret.itemInfo.AddRange(SoulReturn(msg.warSpriteId));
            Send(2335, ret);
        }

        /// <summary>A combined soul out of any hole given back: it leaves the soul bag and its return comes into the bag.</summary>
        void OnPetSoulBack(CPetWarSpriteBackMsg2336 msg)
        {
            var ret = new SPetWarSpriteBackResultMsg2337();
            ret.warSpriteId = msg.warSpriteId;
            ret.result = Role.Souls.ContainsKey(msg.warSpriteId) && !Role.SoulPlaces.ContainsKey(msg.warSpriteId);
            if (ret.result)
            {
                foreach (ItemInfo item in SoulReturn(msg.warSpriteId))
                {
                    GiveItem(item.itemModelId, item.itemNum);
                }
                Role.Souls.Remove(msg.warSpriteId);
            }
            Send(2337, ret);
        }
    }
}
