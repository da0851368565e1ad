// Stand-in of the game's servers: the role's professions (the profession table): their state on entering, and one
// learned while the role's level gives it a place (professionconfig's interest_level, as the client counts it). A learned
// profession has the formulas of its levels (professionlevel's formula), makes one for its gold_cost and para1
// (CSecondProfessionManufactureMsg1255 -> 1256: the product_id into the bag, the formula's exp to the profession) and takes
// its exp_book (CSecondProfessionUpLevelMsg1257 -> 1258: the item's para1 experience a note, book_daily a day); its
// levelup_exp reached, the next level. Its state after each: SSecondProfessionInfoMsg1252.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The professions the role may learn at its level (the last interest_level entry it reached).</summary>
        int ProfessionPlaces()
        {
            int places = 0;
            foreach (int[] entry in Tables.Costs(Tables.Row("professionconfig", 60000001)["interest_level"]))
            {
                if (Role.Info.level >= entry[0])
                {
                    places = entry[1];
                }
            }
            return places;
        }

        /// <summary>The role's professions on entering: each row of the table, learned (status 1, level 1) or not.</summary>
        void EnteredProfession()
        {
            var ret = new SSecondProfessionListMsg1259();
            foreach (Dictionary<string, string> row in Tables.Rows("profession"))
            {
                int id = Tables.Int(row, "id");
                bool learned = Role.Professions.Contains(id);
                int[] state = ProfessionState(id);
                var info = new SecondProfessionInfo { secondProfessionId = id, level = state[0], status = learned ? 1 : 0, currExp = state[1], canUseCount = state[2] };
                info.formulaId.AddRange(ProfessionFormulas(id));
                ret.info.Add(info);
            }
            Send(1259, ret);
        }

        /// <summary>
        /// A profession learned (type 1): one of the table the role has not learned, open at its level, with a place left.
        /// The role has it (1254, then its state 1252: level 1).
        /// </summary>
        void OnProfessionStudy(CSecondProfessionStudyOrForgetMsg1253 msg)
        {
            Dictionary<string, string> row = Tables.Row("profession", msg.secondProfessionId);
            if (msg.type != 1 || row == null || Role.Professions.Contains(msg.secondProfessionId)
                || Role.Info.level < Tables.Int(row, "open_level") || Role.Professions.Count >= ProfessionPlaces())
            {
                Send(1254, new SSecondProfessionForgetNumMsg1254 { type = msg.type, secondProfessionId = msg.secondProfessionId, result = false });
                return;
            }
            Role.Professions.Add(msg.secondProfessionId);
            Send(1254, new SSecondProfessionForgetNumMsg1254 { type = 1, secondProfessionId = msg.secondProfessionId, result = true });
            SendProfession(msg.secondProfessionId);
        }

        /// <summary>The profession's level (1 once learned, 0 before), experience and notes used today.</summary>
        int[] ProfessionState(int id)
        {
            int[] state;
            if (!Role.ProfessionLevels.TryGetValue(id, out state))
            {
                state = new[] { Role.Professions.Contains(id) ? 1 : 0, 0, 0 };
                if (state[0] == 1)
                {
                    Role.ProfessionLevels[id] = state;
                }
            }
            return state;
        }

        /// <summary>The profession's levelup row of the level (profession_lv_index + level).</summary>
        static Dictionary<string, string> ProfessionLevel(int id, int level)
        {
            return Tables.Row("professionlevel", Tables.Int(Tables.Row("profession", id), "profession_lv_index") + level);
        }

        /// <summary>The formulas of the profession's levels up to its own.</summary>
        List<int> ProfessionFormulas(int id)
        {
            var formulas = new List<int>();
            for (int level = 1; level <= ProfessionState(id)[0]; level++)
            {
                foreach (string formula in (ProfessionLevel(id, level)?["formula"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    formulas.Add(int.Parse(formula));
                }
            }
            return formulas;
        }

        void SendProfession(int id)
        {
            int[] state = ProfessionState(id);
            var info = new SSecondProfessionInfoMsg1252 { secondProfessionId = id, level = state[0], status = 1, currExp = state[1] };
            info.formulaId.AddRange(ProfessionFormulas(id));
            Send(1252, info);
        }

        /// <summary>Experience to the profession: each levelup_exp reached is a level more, up to its max_level.</summary>
        void AddProfessionExp(int id, int exp)
        {
            int[] state = ProfessionState(id);
            state[1] += exp;
            int max = Tables.Int(Tables.Row("profession", id), "max_level");
            while (state[0] < max && state[1] >= Tables.Int(ProfessionLevel(id, state[0]), "levelup_exp"))
            {
                state[1] -= Tables.Int(ProfessionLevel(id, state[0]), "levelup_exp");
                state[0]++;
            }
        }

        /// <summary>A formula of the profession made: its costs taken, its product into the bag, its exp to the profession.</summary>
        void OnProfessionManufacture(CSecondProfessionManufactureMsg1255 msg)
        {
            Dictionary<string, string> formula = Tables.Row("professionformula", msg.formulaId);
            var ret = new SSecondProfessionManufactureMsg1256 { secondProfessionId = msg.secondProfessionId, formulaId = msg.formulaId };
            if (formula == null || !Role.Professions.Contains(msg.secondProfessionId) || !ProfessionFormulas(msg.secondProfessionId).Contains(msg.formulaId)
                || Tables.Int(formula, "interest_level") > ProfessionState(msg.secondProfessionId)[0] || !TakeCosts(formula["para1"] + "," + formula["gold_cost"]))
            {
                Send(1256, ret);
                return;
            }
            int[] product = Tables.Costs(formula["product_id"])[0];
            GiveItem(product[0], product[1]);
            AddProfessionExp(msg.secondProfessionId, Tables.Int(formula, "exp"));
            ret.result = true;
            ret.indexDropItem = 1;
            ret.itemList.Add(new openBoxItem { itemId = product[0], num = product[1] });
            SendProfession(msg.secondProfessionId);
            Send(1256, ret);
        }

        /// <summary>Profession notes used (as many as type says, within book_daily): each its para1 experience.</summary>
        void OnProfessionUpLevel(CSecondProfessionUpLevelMsg1257 msg)
        {
            Dictionary<string, string> row = Tables.Row("profession", msg.secondProfessionId);
            int[] state = row == null ? null : ProfessionState(msg.secondProfessionId);
            if (state == null || !Role.Professions.Contains(msg.secondProfessionId) || msg.itemId != Tables.Int(row, "exp_book") || msg.type <= 0
                || Role.Count(msg.itemId) < msg.type || state[2] + msg.type > Tables.Int(ProfessionLevel(msg.secondProfessionId, state[0]), "book_daily"))
            {
                Send(1258, new SSecondProfessionUpLevelMsg1258 { secondProfessionId = msg.secondProfessionId, itemId = msg.itemId, type = msg.type });
                return;
            }
            TakeItem(msg.itemId, msg.type);
            state[2] += msg.type;
            AddProfessionExp(msg.secondProfessionId, Tables.Int(Tables.Row("itembase", msg.itemId), "para1") * msg.type);
            SendProfession(msg.secondProfessionId);
            Send(1258, new SSecondProfessionUpLevelMsg1258 { secondProfessionId = msg.secondProfessionId, itemId = msg.itemId, type = msg.type, result = true });
        }
    }
}
