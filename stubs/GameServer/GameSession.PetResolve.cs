// Stand-in of the game's servers: pets resolved (the pet frame's resolve tab, its decompose page): the pets chosen leave
// the role (1125 -> 1126).
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// Pets resolved: each a pet the role synthesized or drew (its first pet stays), out of any dispatch and formation,
        /// holding no pets in its own eyes; they leave the role, their kinds counted as had. Any other is code 1, none
        /// resolved.
        /// </summary>
        void OnPetResolve(CResolveGhostPet1125 msg)
        {
            var ret = new SResolveGhostPetResult1126();
            ret.resultCode = msg.resolvePetId.Count > 0 && msg.resolvePetId.TrueForAll(id => id != Role.PetId && PetModel(id) != 0
                && PetHolder(id) == null && Growth(id).Eyes.Count == 0 && !Role.PetDispatches.Values.Any(d => d.Key.Contains(id))) ? 0 : 1;
            if (ret.resultCode == 0)
            {
                foreach (string id in msg.resolvePetId)
                {
                    int place = int.Parse(id.Substring(Role.PetId.Length)) - 1;
                    Role.PetModelsHad.Add(Role.CompoundPets[place]);
                    Role.CompoundPets[place] = 0;
                    Role.PetGrowths.Remove(id);
                }
                ret.petId.AddRange(msg.resolvePetId);
            }
            Send(1126, ret);
        }
    }
}
