// Stand-in of the game's servers: combat. A few monsters of the monster table stand in map 1001 near the entry
// (BMonsterEnterMsg28), each role with its own; a skill cast at one (CUseSkillMsg29) takes its hit points
// (SDamageMsg40, its hit points by BPropUpdateMsg33) and, at none left, kills it (BDieMsg36) and gives the role its
// experience (BRoleLevelExpUpMsg183); a monster still standing hits back, and a role at no hit points dies too; its
// revival (CRoleReliveMsg39) brings it back where it stands with its hit points (BSpriteReliveMsg38). The cast's own
// result (SUseSkillResultMsg30, BUseSkillMsg31) is the skills' part.
using System.Collections.Generic;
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

        void ShowMonsters()
        {
            if (Role.MapId != MonsterMap)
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
                monster.level = 1;
                monster.props.Add(RoleState.Prop(RoleState.PropMaxHp, MonsterMaxHp));
                monster.props.Add(RoleState.Prop(RoleState.PropHp, hp));
                Send(28, monster);
            }
        }

        void OnUseSkill(CUseSkillMsg29 msg)
        {
            HitTarget(msg);
        }

        /// <summary>A cast of the role at one of its monsters in its map.</summary>
        void HitTarget(CUseSkillMsg29 msg)
        {
            int row = MonsterRow(msg.targetId);
            if (Role == null || Role.Hp <= 0 || Role.MapId != MonsterMap || row == 0 || Role.MonsterHp(msg.targetId, MonsterMaxHp) <= 0)
            {
                return;
            }
            int hp = Role.Monsters[msg.targetId] = Role.MonsterHp(msg.targetId, MonsterMaxHp) - RoleHit;
            Damage(Role.Info.roleId, msg.targetId, RoleHit, hp);
            if (hp <= 0)
            {
                Send(36, Die(msg.targetId, Role.Info.roleId, Role.Info.roleName));
                Role.Exp += MonsterExp;
                var exp = new BRoleLevelExpUpMsg183();
                exp.spriteId = Role.Info.roleId;
                exp.level = Role.Info.level;
                exp.exp = Role.Exp;
                Send(183, exp);
                return;
            }
            Role.Hp = System.Math.Max(0, Role.Hp - MonsterHit);
            Damage(msg.targetId, Role.Info.roleId, MonsterHit, Role.Hp);
            if (Role.Hp == 0)
            {
                // The killer by the monster's name text.
                Dictionary<string, string> name = Tables.Row("txtdata", Tables.Int(Tables.Row("monster", row), "name_id"));
                Send(36, Die(Role.Info.roleId, msg.targetId, name == null ? "" : name["txt"]));
            }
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

        void Damage(int attackerId, int spriteId, int value, int hp)
        {
            var damage = new SDamageMsg40();
            var info = new DamageInfo();
            info.attackerId = attackerId;
            info.spriteId = spriteId;
            info.value = value;
            damage.infos.Add(info);
            Send(40, damage);
            var prop = new BPropUpdateMsg33();
            prop.spriteId = spriteId;
            prop.props.Add(RoleState.Prop(RoleState.PropHp, hp));
            Send(33, prop);
        }

        static BDieMsg36 Die(int spriteId, int killerId, string killer)
        {
            var die = new BDieMsg36();
            die.spriteId = spriteId;
            die.killerId = killerId;
            die.killer = killer;
            return die;
        }

        /// <summary>A dead role comes back where it stands, its hit points whole.</summary>
        void OnRelive(CRoleReliveMsg39 msg)
        {
            if (Role == null || Role.Hp > 0)
            {
                return;
            }
            Role.Hp = RoleState.RoleMaxHp;
            var relive = new BSpriteReliveMsg38();
            relive.spriteId = Role.Info.roleId;
            relive.sceneId = Role.MapId;
            relive.position = new Vector2Msg();
            relive.position.x = Role.X;
            relive.position.y = Role.Y;
            Send(38, relive);
            var prop = new BPropUpdateMsg33();
            prop.spriteId = Role.Info.roleId;
            prop.props.Add(RoleState.Prop(RoleState.PropHp, Role.Hp));
            Send(33, prop);
        }
    }
}
