// Stand-in of the game's servers: the world's part. A role that entered a map is seen by the other roles in that map
// (BRoleEnterMsg25; where roles fight, as a friend or a foe: its battleRelation, SUpdateBattleRelationMsg737 as its side
// changes there), its moves reach them (BDirMoveSynMsg581, BDirMoveStopMsg583, BMoveStopMsg21) and so does its
// leave (BSpriteLeaveMsg26); a transfer to another world, asked for or by the map's transfer point, sends the role there
// (BChangeSceneMsg93).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// A map's transfer point: an organ (its sprite id and organ model) at a place, to the world its organ row names
        /// (organ.data para3).
        /// </summary>
        public class TransferPoint
        {
            public int MapId;
            public int SpriteId;
            public int ModelId;
            public int X;
            public int Y;

            public int ToMapId
            {
                get { return Tables.Int(Tables.Row("organ", ModelId), "para3"); }
            }
        }

        /// <summary>
        /// Where the maps' transfer points stand (organ models 93000001 and 93000002, the portals of the organ table; 93000003,
        /// the race's finish gate, leads nowhere).
        /// </summary>
        public static readonly TransferPoint[] TransferPoints =
        {
            new TransferPoint { MapId = 1001, SpriteId = 900001, ModelId = 93000001, X = 100, Y = 100 },
            new TransferPoint { MapId = 1002, SpriteId = 900002, ModelId = 93000002, X = 100, Y = 100 },
            new TransferPoint { MapId = 3006, SpriteId = 900003, ModelId = 93000003, X = 100, Y = 100 },
            new TransferPoint { MapId = 1002, SpriteId = 900004, ModelId = JadeLockModel, X = 50, Y = 50 },
            new TransferPoint { MapId = 1002, SpriteId = 900005, ModelId = IronGateModel, X = 140, Y = 60 },
        };

        /// <summary>The iron gate (organ 93000012, puzzle_type 1): a gate of map 1002 that a crowbar pries open.</summary>
        public const int IronGateModel = 93000012;

        /// <summary>The jade lock (organ 93000011, puzzle_type 2): a gate at map 1002's entry whose puzzle, solved, works it.</summary>
        public const int JadeLockModel = 93000011;
        /// <summary>The lock's jades that light up (the puzzle window holds five).</summary>
        const int JadeLockJades = 3;

        /// <summary>The other roles played now in the role's map, on its line.</summary>
        List<RoleState> OthersInMap()
        {
            List<RoleState> others = m_server.Online();
            others.RemoveAll(r => r == Role || !r.InMap || r.MapId != Role.MapId || r.VLine != Role.VLine);
            return others;
        }

        void SendToOthers(int id, object msg)
        {
            SendToEach(OthersInMap(), id, msg);
        }

        /// <summary>Sends to each of the roles that is played now.</summary>
        static void SendToEach(IEnumerable<RoleState> roles, int id, object msg)
        {
            foreach (RoleState role in roles)
            {
                if (role.Session != null)
                {
                    role.Session.Send(id, msg);
                }
            }
        }

        /// <summary>The role appears in its map: to itself (on entering the world), to the others there, and they to it; then
        /// its scene is ready (954, where a role that changed map is put at its new place), an open world's line is told (1318)
        /// and the map's sprites appear: an
        /// organ shown before it would meet the role at its former map's place.</summary>
        void ShowInMap(bool self = true)
        {
            if (Role == null)
            {
                return;
            }
            if (self)
            {
                Send(25, Role.EnterMsg(Relation(Role, Role)));
            }
            else
            {
                // The client keeps its own sprite across a change of map: its side in the new map.
                Send(737, RelationMsg(Role, Role));
            }
            Role.InMap = true;
            foreach (RoleState other in OthersInMap())
            {
                Send(25, other.EnterMsg(Relation(Role, other)));
                other.Session.Send(25, Role.EnterMsg(Relation(other, Role)));
            }
            Send(954, new SChangeSceneOkResultMsg954());
            if (Tables.Int(Tables.Row("world", Role.MapId), "world_type") == 1)
            {
                // An open world's line that the role is on, on entering it as after a switch.
                Send(1318, new SEnterVLineMsg1318 { currVLine = Role.VLine, lineState = LineState(Role.VLine) });
            }
            foreach (TransferPoint point in TransferPoints)
            {
                if (point.MapId == Role.MapId)
                {
                    var organ = new BOrganEnterMsg90();
                    organ.id = point.SpriteId;
                    organ.modelId = point.ModelId;
                    organ.curPos = new Vector3Msg();
                    organ.curPos.x = point.X;
                    organ.curPos.y = point.Y;
                    // No height: the client puts it on the ground.
                    organ.curPos.z = -10000;
                    // Active (T_SpriteStatus.E_Active) and no one's own (E_Sprite_BelongOrUseType.NoOne): anyone triggers it.
                    organ.currState = 3;
                    organ.useType = 1;
                    if (Tables.Int(Tables.Row("organ", point.ModelId), "puzzle_type") == 2)
                    {
                        // Its jades light up in an order drawn for the role (once: a client keeps the organ it was shown),
                        // which the puzzle window shows.
                        if (Role.JadeOrder.Length == 0)
                        {
                            Role.JadeOrder = JadeOrder();
                        }
                        organ.activeJade = JadeLockJades;
                        organ.normalJade.AddRange(Role.JadeOrder);
                    }
                    Send(90, organ);
                }
            }
            InMap();
        }

        /// <summary>The role's side in a fight between roles in its map: its side of an arena's fight (the solo war, the ladders,
        /// the camp battle), its union in the union war's worlds, the dragon vein battle and on the tower's fight floors (a role
        /// of no union fights alone there); null where roles don't fight.</summary>
        static object SideOf(RoleState role)
        {
            if (role.Fight != null && role.MapId == role.Fight.MapId)
            {
                return role.Fight.Sides[role.Fight.SideOf(role)];
            }
            return FightsByUnion(role) ? (object)role.Union ?? role : null;
        }

        /// <summary>Whether a cast of the role lands on a role of another union in its map (HitUnionRival): on the tower's fight
        /// floors and in a battle of two unions.</summary>
        static bool FightsByUnion(RoleState role)
        {
            return IsDemonTowerFight(role.MapId) || InUnionBattle(role);
        }

        /// <summary>Whether the role is in a battle of two unions: the union war's world, the cross-server war's, the dragon vein
        /// battle's world that it entered (attacker and holder).</summary>
        static bool InUnionBattle(RoleState role)
        {
            return role.MapId == UnionWarMap || role.MapId == TowerWarMap || role.DragonVeinBattle != 0 && role.MapId == DragonVeinBattleWorld(role.DragonVeinBattle);
        }

        /// <summary>E_BattleRelation of the role as the viewer sees it: Friend (1) on the viewer's side (the viewer itself too),
        /// Enemy (2) on the other, Other (0) of no side.</summary>
        static int Relation(RoleState viewer, RoleState role)
        {
            object side = SideOf(role);
            return side == null ? 0 : side == SideOf(viewer) ? 1 : 2;
        }

        static SUpdateBattleRelationMsg737 RelationMsg(RoleState viewer, RoleState role)
        {
            return new SUpdateBattleRelationMsg737 { spriteId = role.Info.roleId, battleRelation = Relation(viewer, role) };
        }

        /// <summary>The role's side changed in its map (its union did): it and the roles there see each other anew (737).</summary>
        static void ShowSide(RoleState role)
        {
            if (role.Session == null || !role.InMap)
            {
                return;
            }
            foreach (RoleState other in role.Session.OthersInMap())
            {
                other.Session.Send(737, RelationMsg(other, role));
                role.Session.Send(737, RelationMsg(role, other));
            }
        }

        /// <summary>The role leaves its map (and its line): the others there see it go.</summary>
        void LeaveMap()
        {
            if (Role == null)
            {
                return;
            }
            var leave = new BSpriteLeaveMsg26();
            leave.spriteId = Role.Info.roleId;
            SendToOthers(26, leave);
            Role.InMap = false;
            // A map is entered on its first line.
            Role.VLine = 1;
        }

        void OnDirMove(CDirMoveSynMsg580 msg)
        {
            if (Role == null || msg.basePos == null)
            {
                return;
            }
            Role.X = msg.basePos.x;
            Role.Y = msg.basePos.y;
            Role.Dir = msg.dir;
            var ret = new BDirMoveSynMsg581();
            ret.spriteId = Role.Info.roleId;
            ret.dir = msg.dir;
            ret.basePos = msg.basePos;
            SendToOthers(581, ret);
        }

        void OnDirStop(CDirMoveStopMsg582 msg)
        {
            if (Role == null || msg.targetPos == null)
            {
                return;
            }
            Role.X = msg.targetPos.x;
            Role.Y = msg.targetPos.y;
            Role.Dir = msg.dir;
            var ret = new BDirMoveStopMsg583();
            ret.spriteId = Role.Info.roleId;
            ret.dir = msg.dir;
            ret.targetPos = msg.targetPos;
            SendToOthers(583, ret);
        }

        /// <summary>The role's place, as the client tells it before it works an organ: it stands there.</summary>
        void OnMoveSyn(CMoveSynMsg18 msg)
        {
            if (Role == null || msg.targetPos == null)
            {
                return;
            }
            Role.X = msg.targetPos.x;
            Role.Y = msg.targetPos.y;
            var ret = new BMoveStopMsg21();
            ret.spriteId = Role.Info.roleId;
            ret.dir = Role.Dir;
            ret.pos = msg.targetPos;
            SendToOthers(21, ret);
        }

        static int[] JadeOrder()
        {
            var order = new List<int>();
            var random = new Random();
            while (order.Count < JadeLockJades)
            {
                int jade = random.Next(1, JadeLockJades + 1);
                if (!order.Contains(jade))
                {
                    order.Add(jade);
                }
            }
            return order.ToArray();
        }

        /// <summary>A puzzle organ of the role's map, worked: its puzzle window opens (505 -> 506); solved, the client triggers
        /// it (145).</summary>
        void OnOperateUIOrgan(COperateUIOrganMsg505 msg)
        {
            if (Role != null && Array.Exists(TransferPoints, p => p.SpriteId == msg.puzzleOrganId && p.MapId == Role.MapId))
            {
                Send(506, new SOperateUIOrganMsg506());
            }
        }

        /// <summary>A crowbar organ of the role's map worked (173: 1 the crowbar's window opened, 2 pried open, 3 failed): the
        /// role's prying, to it and the others there (174), shown or ended; pried open, the client triggers it (145).</summary>
        void OnOperateMIOrgan(COperateMIOrganMsg173 msg)
        {
            TransferPoint point = Role == null ? null : Array.Find(TransferPoints, p => p.SpriteId == msg.organId && p.MapId == Role.MapId);
            if (point != null && Tables.Int(Tables.Row("organ", point.ModelId), "puzzle_type") == 1)
            {
                var prying = new BOperateMiOrganMsg174 { triggerId = Role.Info.roleId, organId = point.SpriteId, organModelId = point.ModelId, operateState = msg.operateState };
                Send(174, prying);
                SendToOthers(174, prying);
            }
        }

        void OnTransmitToWorld(CTransmitToWorldMsg447 msg)
        {
            // A world that the world table lacks is not gone to.
            if (Role != null && msg.worldId != 0 && (msg.worldId < 0 || Tables.Row("world", msg.worldId) != null))
            {
                // -1: back to town (the world's entry).
                Transfer(msg.worldId > 0 ? msg.worldId : m_server.FirstMapId);
            }
        }

        /// <summary>The union territory (PublicConst.UNION_MAP_ID), one world for every union.</summary>
        public const int UnionMapId = 32000011;

        /// <summary>A member's way to its union's territory.</summary>
        void OnTransmitToUnionBase(CTransmitToUnionBaseMsg579 msg)
        {
            if (Role != null && Role.Union != null && msg.unionId == Role.Union.Id)
            {
                Transfer(UnionMapId);
            }
        }

        /// <summary>A transfer point of the role's map, triggered: it sends the role to its world; an exploration's place
        /// (Explore).</summary>
        void OnTriggerOrgan(CTriggerOrganMsg145 msg)
        {
            TransferPoint point = Role == null ? null : Array.Find(TransferPoints, p => p.SpriteId == msg.organId && p.MapId == Role.MapId);
            if (point != null && !PassFinish(point))
            {
                Transfer(point.ToMapId);
            }
            TriggerExplorePoint(msg.organId);
        }

        /// <summary>
        /// The role leaves its map and goes to the new one's entry (or the place given); the map's transfer points leave its
        /// sight (26), which ends the client's wait on the one it worked.
        /// </summary>
        void Transfer(int mapId)
        {
            Transfer(mapId, m_server.FirstX, m_server.FirstY);
        }

        void Transfer(int mapId, float x, float y)
        {
            LeaveMap();
            foreach (TransferPoint point in TransferPoints)
            {
                if (point.MapId == Role.MapId)
                {
                    var leave = new BSpriteLeaveMsg26();
                    leave.spriteId = point.SpriteId;
                    Send(26, leave);
                }
            }
            Role.MapId = mapId;
            Role.X = x;
            Role.Y = y;
            var ret = new BChangeSceneMsg93();
            ret.newMapId = Role.MapId;
            ret.pos = new Vector2Msg();
            ret.pos.x = Role.X;
            ret.pos.y = Role.Y;
            Send(93, ret);
        }

        /// <summary>The map window's list of a world's sprites (0: the role's own world): its transfer points.</summary>
        void OnWorldSpriteInfo(CRequestWorldSpriteInfoMsg318 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SWorldSpriteInfoMsg319();
            ret.worldId = msg.worldId == 0 ? Role.MapId : msg.worldId;
            foreach (TransferPoint point in TransferPoints)
            {
                if (point.MapId == ret.worldId)
                {
                    var organ = new WorldOrganPosInfoMsg();
                    organ.organModelId = point.ModelId;
                    organ.spriteId = point.SpriteId;
                    organ.pos = new Vector2Msg();
                    organ.pos.x = point.X;
                    organ.pos.y = point.Y;
                    organ.state = 3;
                    ret.organs.Add(organ);
                }
            }
            Send(319, ret);
        }

        /// <summary>The client loaded the new map's scene: the role appears there to the others. Its own sprite, and the
        /// controller that a walk to another map goes on with, the client keeps across the change (it clears the world
        /// but itself, and puts itself at the place of 93 when the scene is ready, 954): a self's 25 would make both anew.</summary>
        void OnChangeSceneOk(CChangeSceneOkMsg94 msg)
        {
            ShowInMap(false);
        }
    }
}
