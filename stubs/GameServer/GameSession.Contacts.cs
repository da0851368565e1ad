// Stand-in of the game's servers: the NPCs in a role's contacts. An NPC that is a client (npcdata client_or_not 1) with a
// service of type Friends (npcservice type 3) goes into the contacts of a role that chooses that service at it
// (CAddNPCToContactsMsg457 -> SAddNPCToContactsResultMsg458; another NPC: success false); a role entering the world gets
// its contacts (SConsignerListMsg456).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>NpcServiceType.Friends.</summary>
        const int FriendsServiceType = 3;

        void EnteredContacts()
        {
            var ret = new SConsignerListMsg456();
            foreach (int npc in Role.Contacts)
            {
                ret.consigners.Add(new ConsignerInfo { npcId = npc, isInContacts = true });
            }
            Send(456, ret);
        }

        void OnAddNpcToContacts(CAddNPCToContactsMsg457 msg)
        {
            if (Role == null)
            {
                return;
            }
            Dictionary<string, string> npc = Tables.Row("npcdata", msg.npcId);
            bool client = npc != null && Tables.Int(npc, "client_or_not") == 1 && Array.Exists(npc["service"].Split(',', StringSplitOptions.RemoveEmptyEntries),
                service => Tables.Int(Tables.Row("npcservice", int.Parse(service)) ?? new Dictionary<string, string>(), "type") == FriendsServiceType);
            if (client && !Role.Contacts.Contains(msg.npcId))
            {
                Role.Contacts.Add(msg.npcId);
            }
            Send(458, new SAddNPCToContactsResultMsg458 { npcId = msg.npcId, success = client });
        }
    }
}
