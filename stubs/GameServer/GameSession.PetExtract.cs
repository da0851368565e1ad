// Stand-in of the game's servers: the pet draw (the pet frame's extract tab). A draw tier (1 low, 2 high) that petconfig
// prices (silver_item, gao_item: "1|item:count;10|item:count", a single and a ten draw) gives one free single draw a
// day; a draw beyond it takes the items. A draw gives pets of the pet table at random (1112), as many as it draws; the
// stand-in has no rare-pet rule (difNumMustPurperPet 0) and gives no items besides. The tiers' state goes with the pets
// sent on entering the world (1231).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The items a draw of the tier costs ("item:count"); null for a tier that petconfig does not price.</summary>
        static string PetDrawCosts(int type, bool ten)
        {
            string prefix = (ten ? "10" : "1") + "|";
            string costs = Array.Find(Cell(Tables.Rows("petconfig")[0], type == 1 ? "silver_item" : "gao_item").Split(';'),
                part => part.StartsWith(prefix));
            return costs != null ? costs.Substring(prefix.Length) : null;
        }

        /// <summary>A tier's state: its free draw left today (no wait for it).</summary>
        GhostPetDrawClassifyInfo PetDrawInfo(int type)
        {
            DateTime day;
            var info = new GhostPetDrawClassifyInfo();
            info.tyep = type;
            info.canFreeNum = PetDrawCosts(type, false) == null
                || (Role.PetFreeDraws.TryGetValue(type, out day) && day == DateTime.Today) ? 0 : 1;
            return info;
        }

        /// <summary>A draw of the tier, free or for its items (code 1: too few of them, or a tier not priced).</summary>
        void OnPetDraw(CGhostPetDraw1226 msg)
        {
            var ret = new SGhostPetDrawResult1227();
            string costs = PetDrawCosts(msg.type, msg.isTen);
            bool free = !msg.isTen && PetDrawInfo(msg.type).canFreeNum > 0;
            ret.resultCode = free || (costs != null && TakeItems(Tables.Costs(costs))) ? 0 : 1;
            if (ret.resultCode == 0)
            {
                if (free)
                {
                    Role.PetFreeDraws[msg.type] = DateTime.Today;
                }
                List<Dictionary<string, string>> pets = Tables.Rows("pet");
                for (int i = 0; i < (msg.isTen ? 10 : 1); i++)
                {
                    Role.CompoundPets.Add(Tables.Int(pets[m_random.Next(pets.Count)], "id"));
                    var pet = new SActivationGhostPetRsult1112();
                    pet.specificInfo = CompoundPet(Role.CompoundPets.Count - 1);
                    Send(1112, pet);
                }
            }
            ret.ghostPetDrawClassifyInfo = PetDrawInfo(msg.type);
            Send(1227, ret);
        }
    }
}
