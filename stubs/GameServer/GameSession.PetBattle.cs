// Stand-in of the game's servers: the role's pet battle team, sent on entering the world, and its leader set or cancelled.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>On entering the world: the role's pet with its details and battle state, and its place in the team.</summary>
        void EnteredPetBattle()
        {
            var ret = new SSendGhostPetPreRedPotinInfo1231();
            GhostPetSpecificInfo pet = PetSpecific(Role.PetId);
            pet.battleState = Role.PetPosition == 1 ? 3 : Role.PetPosition > 1 ? 2 : 1;
            ret.battlePetSpecificInfo.Add(pet);
            ret.ghostPetDrawClassifyInfo.Add(PetDrawInfo(1));
            ret.ghostPetDrawClassifyInfo.Add(PetDrawInfo(2));
            ret.ghostPetBattleInfo = new GhostPetBattleInfo();
            if (Role.PetPosition > 0)
            {
                ret.ghostPetBattleInfo.petBattlePositionList.Add(Position(Role.PetPosition, Role.PetId));
            }
            Send(1231, ret);
        }

        /// <summary>
        /// The battle team changed (operateType of E_PetSetUpBattleType): 3 makes the role's pet the leader (place 1),
        /// 2 takes it out of the team. The answer carries its new state (3 leader, 1 none) and the place it took
        /// or left (a left place with no pet). Another pet, or another type, is refused (code 1).
        /// </summary>
        void OnPetBattle(CUpdateGhosetPetBattle1127 msg)
        {
            var ret = new SUpdateGhostPetBattleResult1128();
            ret.resultCode = 1;
            if (msg.petId == Role.PetId && (msg.operateType == 2 || msg.operateType == 3))
            {
                bool leader = msg.operateType == 3;
                if (Role.PetPosition > 1 || (!leader && Role.PetPosition == 1))
                {
                    ret.petBattlePositionList.Add(Position(Role.PetPosition, ""));
                }
                Role.PetPosition = leader ? 1 : 0;
                var state = new GhostPetBattleStateChange();
                state.petId = Role.PetId;
                state.battleState = leader ? 3 : 1;
                ret.ghostPetBattleStateChange.Add(state);
                if (leader)
                {
                    ret.petBattlePositionList.Add(Position(1, Role.PetId));
                }
                ret.resultCode = 0;
            }
            Send(1128, ret);
        }

        static GhostPetBattlePositionInfo Position(int position, string petId)
        {
            var info = new GhostPetBattlePositionInfo();
            info.position = position;
            info.petId = petId;
            return info;
        }
    }
}
