// Stand-in of the game's servers: tasks and NPC talk. A role holds the main chain's tasks (z_taskmodel 10001, then 10002);
// the chain's NPC (npcdata 30000001) stands in map 1001 near the entry. Talking to it (CStopNPCMsg337) is granted,
// accepting (CAcceptTaskMsg322) turns a task the role can accept into one it is handing in, and handing it in
// (CCommitTaskMsg327) submits it, gives its experience (BRoleLevelExpUpMsg183), the items of its rewardList (the bag's
// SAddNormalItemResult116) and the next task of the chain (SAddNewTaskMsg411).
using System;
using System.Text.Json;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The first task of the main chain, which a new role holds.</summary>
        public const int FirstMainTask = 10001;
        /// <summary>The main chain: each task, the next one and the experience it gives.</summary>
        static readonly int[,] s_mainChain = { { FirstMainTask, 10002, 100 }, { 10002, 0, 200 } };
        public const int TaskNpc = 30000001;
        public const int TaskNpcSprite = 500001;
        public const int TaskNpcMap = 1001;
        public const float TaskNpcX = 56;
        public const float TaskNpcY = 50;

        /// <summary>The role's tasks when it enters the world.</summary>
        void EnteredTasks()
        {
            var ret = new SUpdateTaskListMsg324();
            ret.allRefresh = true;
            ret.tasks.AddRange(Role.Tasks.Values);
            Send(324, ret);
        }

        /// <summary>The role gains the experience (and the levels it reaches); its client gets its new experience and level.</summary>
        public void AddExp(int gain)
        {
            Role.Exp += gain;
            int level = RaiseLevel();
            RaisePeakLevel();
            var exp = new BRoleLevelExpUpMsg183();
            exp.spriteId = Role.Info.roleId;
            exp.level = Role.Info.level;
            exp.exp = Role.Exp;
            Send(183, exp);
            if (Role.Info.level > level)
            {
                LevelRaised(level, exp);
            }
        }

        /// <summary>The role's experience and level as it enters the world (the client's experience until then is -1).</summary>
        void EnteredExp()
        {
            var init = new SRoleExpInitMsg680();
            init.exp = Role.Exp;
            init.level = Role.Info.level;
            init.peakLevel = Role.Info.peakLevel;
            init.peakExp = Role.PeakExp;
            Send(680, init);
        }

        /// <summary>An NPC that stands in a map: its sprite, its npcdata row and its place.</summary>
        public class StandingNpc
        {
            public int MapId;
            public int SpriteId;
            public int ModelId;
            public float X;
            public float Y;
        }

        /// <summary>The NPCs that stand in the maps: the chain's NPC, the antique dealer, the Oath Master and the merchant in map 1001, the order
        /// keeper and the escort master in the union territory (GameSession.Antique.cs, GameSession.Sworn.cs, GameSession.NpcShop.cs,
        /// GameSession.UnionOrder.cs, GameSession.Escort.cs).</summary>
        static readonly StandingNpc[] s_npcs =
        {
            new StandingNpc { MapId = TaskNpcMap, SpriteId = TaskNpcSprite, ModelId = TaskNpc, X = TaskNpcX, Y = TaskNpcY },
            new StandingNpc { MapId = TaskNpcMap, SpriteId = AntiqueDealerSprite, ModelId = AntiqueDealerNpc, X = AntiqueDealerX, Y = AntiqueDealerY },
            new StandingNpc { MapId = TaskNpcMap, SpriteId = OathMasterSprite, ModelId = OathMaster, X = OathMasterX, Y = OathMasterY },
            new StandingNpc { MapId = TaskNpcMap, SpriteId = MerchantSprite, ModelId = Merchant, X = MerchantX, Y = MerchantY },
            new StandingNpc { MapId = UnionMapId, SpriteId = OrderKeeperSprite, ModelId = OrderKeeper, X = OrderKeeperX, Y = OrderKeeperY },
            new StandingNpc { MapId = UnionMapId, SpriteId = EscortMasterSprite, ModelId = EscortMaster, X = EscortMasterX, Y = EscortMasterY },
        };

        /// <summary>The NPC of the role's map that matches, or null.</summary>
        StandingNpc NpcOfMap(Predicate<StandingNpc> match)
        {
            return Role == null ? null : Array.Find(s_npcs, npc => npc.MapId == Role.MapId && match(npc));
        }

        /// <summary>The NPCs of the role's map, as it appears there.</summary>
        void ShowNpcs()
        {
            foreach (StandingNpc npc in s_npcs)
            {
                if (npc.MapId == Role.MapId)
                {
                    ShowNpc(npc.SpriteId, npc.ModelId, npc.X, npc.Y);
                }
            }
        }

        /// <summary>An NPC as it appears in the role's map, at its place.</summary>
        void ShowNpc(int sprite, int model, float x, float y)
        {
            var npc = new BNPCEnterMsg321();
            npc.id = sprite;
            npc.modelId = model;
            npc.curPos = new Vector2Msg();
            npc.curPos.x = x;
            npc.curPos.y = y;
            // E_Active, CanInteractive, Friend
            npc.currState = 3;
            npc.interactiveState = 1;
            npc.battleRelation = 1;
            Send(321, npc);
        }

        /// <summary>Where an NPC of the role's map stands, for the auto path to it.</summary>
        void OnRequestNpcPos(CRequestNPCPosMsg663 msg)
        {
            var ret = new SSendNPCPosMsg664();
            ret.npcId = msg.npcModelId;
            StandingNpc npc = NpcOfMap(n => n.ModelId == msg.npcModelId);
            ret.isSuccess = npc != null;
            if (ret.isSuccess)
            {
                ret.pos = new Vector2Msg();
                ret.pos.x = npc.X;
                ret.pos.y = npc.Y;
            }
            Send(664, ret);
        }

        /// <summary>The role asks the NPC for its service (type 0); the keep-alive (type 1) needs no answer.</summary>
        void OnStopNpc(CStopNPCMsg337 msg)
        {
            if (msg.type != 0)
            {
                return;
            }
            var ret = new SStopNPCResultMsg338();
            ret.spriteId = msg.spriteId;
            ret.result = NpcOfMap(n => n.SpriteId == msg.spriteId) != null;
            Send(338, ret);
        }

        void OnAcceptTask(CAcceptTaskMsg322 msg)
        {
            TaskInfo task;
            if (Role == null || !Role.Tasks.TryGetValue(msg.taskId, out task) || task.state != 1)
            {
                return;
            }
            task.state = 2;
            SendTaskUpdate(task);
        }

        void OnCommitTask(CCommitTaskMsg327 msg)
        {
            TaskInfo task;
            if (Role == null || !Role.Tasks.TryGetValue(msg.taskId, out task) || (task.state != 2 && task.state != 3))
            {
                return;
            }
            task.state = 4;
            SendTaskUpdate(task);
            for (int i = 0; i < s_mainChain.GetLength(0); i++)
            {
                if (s_mainChain[i, 0] != task.id)
                {
                    continue;
                }
                AddExp(s_mainChain[i, 2]);
                GiveTaskRewards(task.id);
                if (s_mainChain[i, 1] != 0 && !Role.Tasks.ContainsKey(s_mainChain[i, 1]))
                {
                    TaskInfo next = RoleState.NewTask(s_mainChain[i, 1], 1);
                    Role.Tasks[next.id] = next;
                    var add = new SAddNewTaskMsg411();
                    add.taskInfos.Add(next);
                    Send(411, add);
                }
            }
        }

        /// <summary>Puts the items of the task's rewardList (z_taskmodel) into the bag.</summary>
        void GiveTaskRewards(int taskId)
        {
            foreach (JsonElement reward in Tables.JsonRow("z_taskmodel", taskId).Value.GetProperty("propData").GetProperty("rewardList").EnumerateArray())
            {
                GiveItem(reward.GetProperty("itemId").GetInt32(), reward.GetProperty("num").GetInt32());
            }
        }

        void SendTaskUpdate(TaskInfo task)
        {
            var ret = new SUpdateTaskListMsg324();
            ret.tasks.Add(task);
            Send(324, ret);
        }
    }
}
