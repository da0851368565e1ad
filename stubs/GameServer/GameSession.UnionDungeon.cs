// Stand-in of the game's servers: the union dungeon's inside. Its state (SDungeonInfoMsg157) holds the open tier's nodes
// (worlddungeon_model's points, each a worlddungeon row and its world); a member sent to a node (CTranDungeonWolrdMsg1066)
// goes into its world with the row's monster, whose fall clears the tier for the union: the model's whole score
// (SDungeonProgressUpdateMsg461), the dungeon closed for every member (157) and their reward's red point (1483). A cleared
// tier's first clear reward goes to each member once (CDungeonGetFirstRewardMsg1479 -> SGetDungeonFitsetRewardResultMsg1480).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int UnionDungeonBossSprite = 740001;

        /// <summary>The union dungeon's state: the tier open (its nodes) or the tier that opens next.</summary>
        static SDungeonInfoMsg157 UnionDungeonState(UnionState union)
        {
            var info = new SDungeonInfoMsg157();
            info.dungeonId = union.DungeonOpen ? union.DungeonTier : NextDungeonTier(union);
            info.dungeonState = union.DungeonOpen ? 1 : 0;
            if (union.DungeonOpen)
            {
                info.notes.AddRange(DungeonNodes(Tables.Row("worlddungeon_model", info.dungeonId)["point"]));
            }
            return info;
        }

        void OnTranDungeonWorld(CTranDungeonWolrdMsg1066 msg)
        {
            UnionState union = Role.Union;
            DungeonNoteInfo node = union == null || !union.DungeonOpen ? null
                : UnionDungeonState(union).notes.Find(n => n.nodeId == msg.noteId && n.exWorldId == msg.dungeonWorldId);
            if (node == null)
            {
                return;
            }
            int tier = union.DungeonTier;
            var fight = new AdventureFight();
            fight.MapId = msg.dungeonWorldId;
            fight.BossSprite = UnionDungeonBossSprite;
            fight.BossMonster = Tables.Int(Tables.Row("worlddungeon", node.worldId), "monster_add");
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            fight.Won = session => session.ClearUnionDungeon(union, tier);
            EnterFight(fight);
        }

        void ClearUnionDungeon(UnionState union, int tier)
        {
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (!union.DungeonOpen || union.DungeonTier != tier)
                {
                    return;
                }
                union.DungeonOpen = false;
                union.DungeonCleared.Add(tier);
                members = union.Members.FindAll(member => member.Session != null);
            }
            var progress = new SDungeonProgressUpdateMsg461();
            progress.dungeonId = tier;
            progress.currProgressPoint = Tables.Int(Tables.Row("worlddungeon_model", tier), "score_totle");
            Send(461, progress);
            var closed = new SDungeonInfoMsg157();
            closed.dungeonId = tier;
            SendToEach(members, 157, closed);
            SendToEach(members, 1483, new SDungeonRewardRedPointMsg1483());
        }

        void OnUnionDungeonFirstReward(CDungeonGetFirstRewardMsg1479 msg)
        {
            Dictionary<string, string> tier = Tables.Row("worlddungeon_grade", msg.worldDungeonGradeId);
            var ret = new SGetDungeonFitsetRewardResultMsg1480();
            lock (m_server.SocialLock)
            {
                ret.result = tier != null && Role.Union != null && Role.Union.DungeonCleared.Contains(msg.worldDungeonGradeId)
                    && Role.UnionDungeonFirstRewards.Add(msg.worldDungeonGradeId);
            }
            if (ret.result)
            {
                GiveItems(tier["first_reward"]);
            }
            Send(1480, ret);
        }
    }
}
