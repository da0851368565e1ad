// Stand-in of the game's servers: a pet renamed from the pet window's details. The name is kept with the pet's growth and
// goes with its simple and full details from then on.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>One of the role's pets takes the name (1098 -> 1099, result 0); an empty name or a pet the role does not
        /// have is refused (result 1), and the client keeps the old name.</summary>
        void OnRenamePet(CModifyGhostPetName1098 msg)
        {
            var ret = new SModifyGhostNameResult1099 { resultCode = 1, petId = msg.petId, petName = msg.petName };
            if (!string.IsNullOrEmpty(msg.petName) && PetModel(msg.petId) != 0)
            {
                Growth(msg.petId).Name = msg.petName;
                ret.resultCode = 0;
            }
            Send(1099, ret);
        }
    }
}
