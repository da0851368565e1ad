// Stand-in of the game's servers: the union dungeon's inside. Its state (SDungeonInfoMsg157) holds the open tier's nodes
// (worlddungeon_model's points, each a worlddungeon row and its world); a member sent to a node (CTranDungeonWolrdMsg1066)
// goes into its world with the row's monster, which is the node's event while the tier is open (worlddungeon_event's
// row, SDungeonEventUpdateMsg464, after each 157 of the open tier). Its fall ends the event and clears the tier for the
// union: the model's whole score (SDungeonProgressUpdateMsg461), which is the killer's in the members' ranking
// (BUpdateDungeonFoundInfoMsg1391), the dungeon closed for every member (157), their reward's red point (1483), and the
// end's reward (worlddungeon_config's basic_reward, SUnionDungeonEndMsg1392) to each member who went in. A cleared tier's
// first clear reward goes to each member once (CDungeonGetFirstRewardMsg1479 -> SGetDungeonFitsetRewardResultMsg1480).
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
            lock (m_server.SocialLock)
            {
                if (!union.DungeonEntered.Contains(Role))
                {
                    union.DungeonEntered.Add(Role);
                }
            }
            var fight = new AdventureFight();
            fight.MapId = msg.dungeonWorldId;
            fight.BossSprite = UnionDungeonBossSprite;
            fight.BossMonster = Tables.Int(Tables.Row("worlddungeon", node.worldId), "monster_add");
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            fight.Won = session => session.ClearUnionDungeon(union, tier, node.nodeId);
            EnterFight(fight);
        }

        /// <summary>The dungeon's state (157, which clears the client's events) to the members, then its open tier's nodes'
        /// events, not done yet.</summary>
        static void SendUnionDungeonState(IEnumerable<RoleState> members, SDungeonInfoMsg157 state)
        {
            SendToEach(members, 157, state);
            foreach (DungeonNoteInfo node in state.notes)
            {
                SendToEach(members, 464, UnionDungeonEvent(node.nodeId, 0, 1));
            }
        }

        /// <summary>The node's event (the first row of worlddungeon_event) with its progress: raised (1) or updated (2).</summary>
        static SDungeonEventUpdateMsg464 UnionDungeonEvent(int nodeId, int done, int updateType)
        {
            var update = new SDungeonEventUpdateMsg464();
            update.nodeId = nodeId;
            update.undateType = updateType;
            update.eventInfo = new DungeonEventInfo();
            update.eventInfo.eventId = Tables.Int(Tables.Rows("worlddungeon_event")[0], "id");
            update.eventInfo.finishNum.Add(done);
            return update;
        }

        void ClearUnionDungeon(UnionState union, int tier, int nodeId)
        {
            List<RoleState> members;
            List<RoleState> entered;
            lock (m_server.SocialLock)
            {
                if (!union.DungeonOpen || union.DungeonTier != tier)
                {
                    return;
                }
                union.DungeonOpen = false;
                union.DungeonCleared.Add(tier);
                members = union.Members.FindAll(member => member.Session != null);
                entered = union.DungeonEntered.FindAll(member => member.Session != null);
                union.DungeonEntered.Clear();
            }
            SendToEach(members, 464, UnionDungeonEvent(nodeId, 1, 2));
            var progress = new SDungeonProgressUpdateMsg461();
            progress.dungeonId = tier;
            progress.currProgressPoint = Tables.Int(Tables.Row("worlddungeon_model", tier), "score_totle");
            Send(461, progress);
            var ranking = new BUpdateDungeonFoundInfoMsg1391();
            ranking.dungeonFoundInfo.Add(new InvadeRankInfo { roleId = Role.Info.roleId, roleName = Role.Info.roleName, value = progress.currProgressPoint, index = 1 });
            SendToEach(members, 1391, ranking);
            var closed = new SDungeonInfoMsg157();
            closed.dungeonId = tier;
            SendToEach(members, 157, closed);
            SendToEach(members, 1483, new SDungeonRewardRedPointMsg1483());
            string reward = Tables.Row("worlddungeon_config", 33040001)["basic_reward"];
            foreach (RoleState member in entered)
            {
                var end = new SUnionDungeonEndMsg1392();
                foreach (int[] item in Tables.Costs(reward))
                {
                    end.ownerAwards.Add(new AtInstanceDropItems { itemId = item[0], num = item[1] });
                }
                member.Session.GiveItems(reward);
                member.Session.Send(1392, end);
            }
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
