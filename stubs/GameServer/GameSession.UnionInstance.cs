// Stand-in of the game's servers: the union instance's levels (unioncopy_point), fought in their order: the first not
// killed is the one being fought (its boss at full hit points: it stands nowhere, so no hit reaches it), the later ones
// locked; a member has the day's fights of unioncopy_config. A fight takes one of them and sends the member to the world
// of the union instance's type (1945, then 93), where it learns the fight's end (1928) and its boss's hit points (1922);
// the client's instance quit (424) brings it back to the world's entry. In the fight the member inspires itself for
// unioncopy_config's play_buff_cost ("count,item:price;…": the price of the inspire of that count). The members' progress
// is their fights used today; a level's damage list holds none, as no hit reaches its boss.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A level's state (E_UnionInstanceLevelState): the first being fought (InBattle 1), the later ones locked (Lock 0).</summary>
        static int InstanceState(int index)
        {
            return index == 0 ? 1 : 0;
        }

        void OnUnionInstanceList(CReqUnionInstanceList1914 msg)
        {
            var ret = new SRspUnionInstanceList1915();
            List<Dictionary<string, string>> levels = Tables.Rows("unioncopy_point");
            for (int i = 0; Role.Union != null && i < levels.Count; i++)
            {
                var level = new SimpleUnionInstanceInfo();
                level.instanceId = Tables.Int(levels[i], "id");
                level.state = InstanceState(i);
                level.hpPercent = 1f;
                ret.simpleInfo.Add(level);
            }
            ret.openState = Role.Union != null ? 1 : 0;
            // The fights used today (the client shows and allows unioncopy_config's Fight_num less these) and the day's
            // end, when they come back.
            ret.process = Role.UnionInstanceFights;
            ret.remainTime = new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
            Send(1915, ret);
        }

        void OnUnionInstanceDetail(CReqUnionInstanceDetail1916 msg)
        {
            int index = Tables.Rows("unioncopy_point").FindIndex(row => Tables.Int(row, "id") == msg.instanceId);
            if (Role.Union == null || index < 0)
            {
                return;
            }
            var ret = new SRspUnionInstanceDetail1917();
            ret.instanceId = msg.instanceId;
            ret.state = InstanceState(index);
            ret.hpPercent = 1f;
            Send(1917, ret);
        }

        /// <summary>The world type of the union instance (CWorldPlay.WorldType.FamilyInstance).</summary>
        const int UnionInstanceWorld = 4;
        /// <summary>How long a fight in the union instance lasts (made up: the tables name no time).</summary>
        const int UnionInstanceFightSeconds = 600;

        /// <summary>A fight of the level being fought, while the member has fights left today.</summary>
        void OnStartUnionInstance(CReqStartUnionInstance1945 msg)
        {
            List<Dictionary<string, string>> levels = Tables.Rows("unioncopy_point");
            Dictionary<string, string> world = Tables.Rows("world").Find(row => Tables.Int(row, "world_type") == UnionInstanceWorld);
            if (Role.Union == null || levels.Count == 0 || Tables.Int(levels[0], "id") != msg.instanceId || world == null
                || Role.UnionInstanceFights >= Tables.Int(Tables.Row("unioncopy_config", 85000999), "Fight_num"))
            {
                return;
            }
            Role.UnionInstanceFights++;
            Role.UnionInstanceFight = msg.instanceId;
            Role.UnionInstanceEmboldens = 0;
            Role.UnionInstanceFightEnd = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + UnionInstanceFightSeconds * 1000L;
            Transfer(Tables.Int(world, "id"));
        }

        /// <summary>A member arriving in the union instance's world learns its fight (after the map change, which closes the fight's windows) and its boss's hit points.</summary>
        void InUnionInstance()
        {
            Dictionary<string, string> world = Tables.Row("world", Role.MapId);
            if (Role.UnionInstanceFight != 0 && world != null && Tables.Int(world, "world_type") == UnionInstanceWorld)
            {
                var enter = new SEnterUnionInstance1928();
                enter.instanceId = Role.UnionInstanceFight;
                enter.endTime = Role.UnionInstanceFightEnd;
                enter.emboldenCount = Role.UnionInstanceEmboldens;
                Send(1928, enter);
                // Its boss at full hit points, as the list has it.
                var boss = new SUnionInstanceBossHpMsg1922();
                boss.instanceId = Role.UnionInstanceFight;
                boss.hp = 1f;
                Send(1922, boss);
            }
        }

        void OnUnionInstanceEmbolden(CUnionInstanceEmbolden1920 msg)
        {
            var ret = new SUnionInstanceEmbolden1921 { instanceId = msg.instanceId, rst = 1 };
            string cost = Array.Find(Tables.Row("unioncopy_config", 85000999)["play_buff_cost"].Split(';'),
                price => int.Parse(price.Split(',')[0]) == Role.UnionInstanceEmboldens + 1);
            if (Role.UnionInstanceFight == msg.instanceId && cost != null && TakeCosts(cost.Split(',')[1]))
            {
                Role.UnionInstanceEmboldens++;
                ret.rst = 0;
            }
            ret.emboldenCount = Role.UnionInstanceEmboldens;
            Send(1921, ret);
        }

        void OnUnionInstanceProgress(CReqUnionInstanceProcessList1923 msg)
        {
            var ret = new SRspUnionInstanceProcessList1924();
            lock (m_server.SocialLock)
            {
                foreach (RoleState member in Role.Union != null ? Role.Union.Members : new List<RoleState>())
                {
                    ret.processInfo.Add(new MemberUnionInstenceProcess { roleId = member.Info.roleId, name = member.Info.roleName, process = member.UnionInstanceFights,
                        level = member.Info.level, job = UnionMemberOf(member, Role.Union).job, career = member.Info.careerId });
                }
            }
            Send(1924, ret);
        }

        void OnUnionInstanceDamage(CReqUnionInstanceHurtList1925 msg)
        {
            Send(1926, new SRspUnionInstanceHurtList1926());
        }

        /// <summary>A member in the union instance leaves it for the world's entry; false for a role elsewhere.</summary>
        bool QuitUnionInstance()
        {
            Dictionary<string, string> world = Role != null ? Tables.Row("world", Role.MapId) : null;
            if (world == null || Tables.Int(world, "world_type") != UnionInstanceWorld)
            {
                return false;
            }
            Role.UnionInstanceFight = 0;
            Transfer(m_server.FirstMapId);
            return true;
        }
    }
}
