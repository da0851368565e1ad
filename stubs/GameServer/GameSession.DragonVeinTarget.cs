// Stand-in of the game's servers: the dragon vein battle's targets. A battle's pillars (its dragonwar row's
// small_dragonpost: organs whose para9 is the target each is) stand in its world for each member that finds its battle
// (90); its leader names one the union's target (489): each member in the battle is told (490, with the pillar's sprite),
// and the leader gets the target's cool down (495: dragonwar's comeon_cd, in seconds), within which another is refused
// with what is left of it.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The sprite id of a battle's first pillar (the others follow).</summary>
        public const int DragonVeinPillarSprite = 3611001;

        static int[] DragonVeinPillars(int captureId)
        {
            string posts = Tables.Row("dragonwar", DragonVeinBattleId(captureId))["small_dragonpost"];
            return Array.ConvertAll(posts.Split(',', StringSplitOptions.RemoveEmptyEntries), int.Parse);
        }

        /// <summary>The pillars of the role's battle, in a row by the world's entry.</summary>
        void ShowDragonVeinPillars()
        {
            int[] pillars = DragonVeinPillars(Role.DragonVeinBattle);
            for (int i = 0; i < pillars.Length; i++)
            {
                Send(90, new BOrganEnterMsg90 { id = DragonVeinPillarSprite + i, modelId = pillars[i], currState = 3, useType = 1,
                    curPos = new Vector3Msg { x = m_server.FirstX + 4 * i, y = m_server.FirstY + 6, z = -10000 } });
            }
        }

        void OnSelectChangeTarget(CSelectChangeTargetMsg489 msg)
        {
            if (!InDragonVeinBattle(Role) || !DragonVeinBattleLeader())
            {
                return;
            }
            int pillar = Array.FindIndex(DragonVeinPillars(Role.DragonVeinBattle), p => Tables.Int(Tables.Row("organ", p), "para9") == msg.targetIndex);
            if (pillar < 0)
            {
                return;
            }
            int cd = Tables.Int(Tables.Row("dragonwar", DragonVeinBattleId(Role.DragonVeinBattle)), "comeon_cd");
            var told = new List<RoleState>();
            lock (m_server.SocialLock)
            {
                if (DateTime.Now < Role.DragonVeinTargetEnd)
                {
                    Send(495, new SLeaderSelectTargetResultMsg495 { targetIndex = msg.targetIndex, selectCd = (int)Math.Ceiling((Role.DragonVeinTargetEnd - DateTime.Now).TotalSeconds) });
                    return;
                }
                Role.DragonVeinTargetEnd = DateTime.Now.AddMilliseconds(cd);
                told = Role.Union.Members.FindAll(member => member.DragonVeinBattle == Role.DragonVeinBattle && InDragonVeinBattle(member));
            }
            SendToEach(told, 490, new BSelectTargetResultMsg490 { tragetIndexId = msg.targetIndex, spriteId = DragonVeinPillarSprite + pillar });
            Send(495, new SLeaderSelectTargetResultMsg495 { targetIndex = msg.targetIndex, selectCd = cd / 1000 });
        }
    }
}
