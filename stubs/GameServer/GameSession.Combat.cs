// Stand-in of the game's servers: combat. A few monsters of the monster table stand in map 1001 near the entry, and in the
// cross-server union war's world and the couple dungeon's (BMonsterEnterMsg28), each role with its own; a skill cast at one (CUseSkillMsg29) takes its hit points
// (SDamageMsg40, its hit points by BPropUpdateMsg33) and, at none left, kills it (BDieMsg36) and gives the role its
// experience (BRoleLevelExpUpMsg183) and its drops (GameSession.Drop.cs), and counts to its tomb orders' tasks; a monster still standing hits back every second (40 and 33, to the others in the role's map too), and a role at no hit points
// dies too; its revival (CRoleReliveMsg39) brings it back where it stands (asked near in a union battle: at its entry) with its
// hit points (BSpriteReliveMsg38).
// The cast itself (CUseSkillMsg29: its result SUseSkillResultMsg30, BUseSkillMsg31) is the skills' part
// (GameSession.Skill.cs). The role's fight properties and its power follow what it wears and grows (BPropUpdateMsg33,
// SSendCombatPowerInfoUpdate148).
using System.Collections.Generic;
using System.Threading;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The monsters of map 1001: sprite id, monster row, place.</summary>
        static readonly int[,] s_monsters = { { 600001, 40000001, 53, 55 }, { 600002, 40000001, 56, 56 }, { 600003, 40000001, 59, 55 } };
        public const int MonsterMap = 1001;
        public const int MonsterMaxHp = 50;
        public const int RoleHit = 30;
        public const int MonsterHit = 40;
        public const int MonsterExp = 50;
        /// <summary>How often (ms) a monster fighting the role hits it.</summary>
        public const int MonsterHitPeriod = 1000;
        /// <summary>How far (in the server's units) a cast around the role reaches.</summary>
        public const int MonsterReach = 8;

        /// <summary>Whether the monsters stand in the map: map 1001, the cross-server union war's world and the couple dungeon's.</summary>
        static bool IsMonsterMap(int mapId)
        {
            return mapId == MonsterMap || mapId == TowerWarMap || mapId == MarryCopyMap;
        }

        void ShowMonsters()
        {
            if (!IsMonsterMap(Role.MapId))
            {
                return;
            }
            for (int i = 0; i < s_monsters.GetLength(0); i++)
            {
                int hp = Role.MonsterHp(s_monsters[i, 0], MonsterMaxHp);
                if (hp <= 0)
                {
                    continue;
                }
                var monster = new BMonsterEnterMsg28();
                monster.id = s_monsters[i, 0];
                monster.modelId = s_monsters[i, 1];
                monster.curPos = new Vector2Msg();
                monster.curPos.x = s_monsters[i, 2];
                monster.curPos.y = s_monsters[i, 3];
                // E_Active, an enemy (E_BattleRelation.Enemy).
                monster.currState = 3;
                monster.battleRelation = 2;
                monster.level = Tables.Int(Tables.Row("monster", s_monsters[i, 1]), "level");
                monster.props.Add(RoleState.Prop(RoleState.PropMaxHp, MonsterMaxHp));
                monster.props.Add(RoleState.Prop(RoleState.PropHp, hp));
                Send(28, monster);
            }
        }

        /// <summary>
        /// A cast of the role at one of its monsters in its map: the monster aimed at, or for a cast around the role
        /// (aimed at itself) the nearest live monster within reach of where it was cast.
        /// </summary>
        void HitTarget(CUseSkillMsg29 msg)
        {
            if (Role == null || Role.Hp <= 0 || !IsMonsterMap(Role.MapId))
            {
                return;
            }
            int target = msg.targetId == Role.Info.roleId && msg.targetPos != null ? NearestMonster(msg.targetPos) : msg.targetId;
            int row = MonsterRow(target);
            if (row == 0 || Role.MonsterHp(target, MonsterMaxHp) <= 0)
            {
                return;
            }
            int hp;
            lock (m_foeLock)
            {
                hp = Role.Monsters[target] = Role.MonsterHp(target, MonsterMaxHp) - RoleHit;
            }
            Damage(Role.Info.roleId, target, RoleHit, hp);
            if (hp <= 0)
            {
                Send(36, Die(target, Role.Info.roleId, Role.Info.roleName));
                AddExp(MonsterExp);
                CountAchievement(MonsterKillCondition, row);
                CountTaskKill(row);
                CountTombKill();
                DropAntique();
                DropOnMap(target, row);
                CountMarryCopyKill();
                return;
            }
            // The monster fights back: it hits the role every second while both stand.
            m_nFoe = target;
            if (m_foeTimer == null)
            {
                m_foeTimer = new Timer(FoeHits, null, MonsterHitPeriod, MonsterHitPeriod);
            }
        }

        /// <summary>The monster that fights the role back, and the clock of its hits.</summary>
        int m_nFoe;
        Timer m_foeTimer;

        void FoeHits(object state)
        {
            lock (m_foeLock)
            {
                int foe = m_nFoe;
                if (Role == null || Role.Session != this || Role.Hp <= 0 || !IsMonsterMap(Role.MapId) || Role.MonsterHp(foe, MonsterMaxHp) <= 0)
                {
                    m_foeTimer.Dispose();
                    m_foeTimer = null;
                    return;
                }
                Role.Hp = System.Math.Max(0, Role.Hp - MonsterHit);
                Damage(foe, Role.Info.roleId, MonsterHit, Role.Hp, true);
                if (Role.Hp == 0)
                {
                    // The killer by the monster's name text.
                    Dictionary<string, string> name = Tables.Row("txtdata", Tables.Int(Tables.Row("monster", MonsterRow(foe)), "name_id"));
                    Send(36, Die(Role.Info.roleId, foe, name == null ? "" : name["txt"]));
                    // The fight ends with the role's fall: a role revived before the next tick is not hit on.
                    m_foeTimer.Dispose();
                    m_foeTimer = null;
                }
            }
        }

        readonly object m_foeLock = new object();

        /// <summary>The live monster of the role nearest to the place, within reach; 0 for none.</summary>
        int NearestMonster(Vector2Msg place)
        {
            int nearest = 0;
            double distance = MonsterReach;
            for (int i = 0; i < s_monsters.GetLength(0); i++)
            {
                double d = System.Math.Sqrt(System.Math.Pow(s_monsters[i, 2] - place.x, 2) + System.Math.Pow(s_monsters[i, 3] - place.y, 2));
                if (d <= distance && Role.MonsterHp(s_monsters[i, 0], MonsterMaxHp) > 0)
                {
                    nearest = s_monsters[i, 0];
                    distance = d;
                }
            }
            return nearest;
        }

        /// <summary>The monster row of one of map 1001's monsters, 0 for another sprite.</summary>
        static int MonsterRow(int spriteId)
        {
            for (int i = 0; i < s_monsters.GetLength(0); i++)
            {
                if (s_monsters[i, 0] == spriteId)
                {
                    return s_monsters[i, 1];
                }
            }
            return 0;
        }

        /// <summary>A hit (40) and the hit sprite's hit points (33) to the role; a hit on a sprite that the others in the map see
        /// (the role itself: seen), to them too.</summary>
        void Damage(int attackerId, int spriteId, int value, int hp, bool seen = false)
        {
            var damage = new SDamageMsg40();
            var info = new DamageInfo();
            info.attackerId = attackerId;
            info.spriteId = spriteId;
            info.value = value;
            damage.infos.Add(info);
            Send(40, damage);
            if (seen)
            {
                SendToOthers(40, damage);
            }
            SendHp(spriteId, hp, seen);
        }

        /// <summary>
        /// The role's power follows what it wears and grows: when a message changed it, the role's client gets its fight
        /// properties (33) and its power (148: type 0, the total, with its place among the server's roles by power).
        /// </summary>
        void FollowPower()
        {
            int power = Role.Power();
            if (power == Role.Info.battlePower)
            {
                return;
            }
            Role.Info.battlePower = power;
            var props = new BPropUpdateMsg33();
            props.spriteId = Role.Info.roleId;
            props.props.AddRange(Role.FightProps());
            Send(33, props);
            var ret = new SSendCombatPowerInfoUpdate148();
            ret.combatPowerInfo.Add(new CombatPowerInfo { combatPowerType = 0, combatPowerValue = power, rankNum = 1 + m_server.Roles().FindAll(r => r.battlePower > power).Count });
            Send(148, ret);
        }

        void SendHp(int spriteId, int hp, bool seen = false)
        {
            var prop = new BPropUpdateMsg33();
            prop.spriteId = spriteId;
            prop.props.Add(RoleState.Prop(RoleState.PropHp, hp));
            Send(33, prop);
            if (seen)
            {
                SendToOthers(33, prop);
            }
        }

        static BDieMsg36 Die(int spriteId, int killerId, string killer)
        {
            var die = new BDieMsg36();
            die.spriteId = spriteId;
            die.killerId = killerId;
            die.killer = killer;
            return die;
        }

        /// <summary>T_ReliveType's RELIVE_TYPE_NEARBY: the relive window's near button.</summary>
        const int NearbyRelive = 2;

        /// <summary>A dead role comes back where it stands, its hit points whole (38, to the others in its map too); asked near in
        /// a battle of two unions (the union war's, the dragon vein's), at the world's entry, where its side came in.</summary>
        void OnRelive(CRoleReliveMsg39 msg)
        {
            if (Role == null || Role.Hp > 0)
            {
                return;
            }
            Role.Hp = RoleState.RoleMaxHp;
            if (msg != null && msg.reliveType == NearbyRelive && InUnionBattle(Role))
            {
                Role.X = m_server.FirstX;
                Role.Y = m_server.FirstY;
            }
            var relive = new BSpriteReliveMsg38();
            relive.spriteId = Role.Info.roleId;
            relive.sceneId = Role.MapId;
            relive.position = new Vector2Msg();
            relive.position.x = Role.X;
            relive.position.y = Role.Y;
            Send(38, relive);
            SendToOthers(38, relive);
            SendHp(Role.Info.roleId, Role.Hp, true);
        }
    }
}
