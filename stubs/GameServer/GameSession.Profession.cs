// Stand-in of the game's servers: the role's professions (the profession table): their state on entering, and one
// learned while the role's level gives it a place (professionconfig's interest_level, as the client counts it).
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
                ret.info.Add(new SecondProfessionInfo { secondProfessionId = id, level = learned ? 1 : 0, status = learned ? 1 : 0 });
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
            Send(1252, new SSecondProfessionInfoMsg1252 { secondProfessionId = msg.secondProfessionId, level = 1, status = 1 });
        }
    }
}
