// Stand-in of the game's servers: the dragon vein war's battle. In the battle stage a member signed up for the territory
// that its union attacks enters its battle (1291): it goes to the world of the territory's battle (dragonwar_territory's
// battle_id, dragonwar's world_id), where it finds the battle (302): the territory's holder defends it (none here), its
// union attacks, and the battle ends with the stage.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>E_DragonVeinActivityStage's battle.</summary>
        const int DragonVeinBattleStage = 4;

        void OnEnterDragonBattle(CEnterDragonBattleMsg1291 msg)
        {
            DateTime end;
            lock (m_server.SocialLock)
            {
                if (Role.Union == null || DragonVeinStage(m_server, out end) != DragonVeinBattleStage || DragonVeinSignOf(Role)[0] != msg.captureId
                    || DragonVeinAttacker(msg.captureId) != Role.Union)
                {
                    return;
                }
            }
            Role.DragonVeinBattle = msg.captureId;
            Transfer(DragonVeinBattleWorld(msg.captureId));
        }

        /// <summary>The world of the territory's battle.</summary>
        static int DragonVeinBattleWorld(int captureId)
        {
            return Tables.Int(Tables.Row("dragonwar", DragonVeinBattleId(captureId)), "world_id");
        }

        static int DragonVeinBattleId(int captureId)
        {
            return Tables.Int(Tables.Row("dragonwar_territory", captureId), "battle_id");
        }

        /// <summary>In the world of the battle it entered, while the battle stage lasts, the role finds its battle (302).</summary>
        void InDragonVeinBattle()
        {
            DateTime end;
            int stage = DragonVeinStage(m_server, out end);
            if (Role.DragonVeinBattle == 0 || Role.Union == null || stage != DragonVeinBattleStage || Role.MapId != DragonVeinBattleWorld(Role.DragonVeinBattle))
            {
                Role.DragonVeinBattle = 0;
                return;
            }
            var enter = new BEnterDragonMsg302();
            enter.dranonId = DragonVeinBattleId(Role.DragonVeinBattle);
            // No union holds the territory: no one defends it.
            enter.defendCamp = 0;
            enter.endTime = Math.Max(0, (int)(end - DateTime.Now).TotalSeconds);
            enter.isLeader = DragonVeinLeader(Role.DragonVeinBattle) == Role;
            enter.ownerUnionId = Role.Union.Id;
            enter.ownerUnionName = Role.Union.Name;
            enter.enemyUnionName = "";
            Send(302, enter);
            FindDragonVeinVote();
        }
    }
}
