// Stand-in of the game's servers: the fights of the adventure windows. A window's job sends the role into a map with its
// boss (EnterFight: BChangeSceneMsg93), or a boss stands in a map of the world (a field boss); there the boss appears
// (BMonsterEnterMsg28, or a role's copy as a role, BRoleEnterMsg25), a cast at it takes its hit points
// (SDamageMsg40, BPropUpdateMsg33) and at none it falls (BDieMsg36) and the job gives its result, while a role weaker than
// its job's row recommends loses the fight at its first cast (the job's lost result); quitting
// (CQuitInstanceMsg424, as a dungeon is quit) brings the role back to the world's entry.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>How far (in the server's units) a cast around the role reaches a boss.</summary>
        public const int BossReach = 12;

        /// <summary>The role goes into the fight's map with its boss standing.</summary>
        void EnterFight(AdventureFight fight)
        {
            Role.BossFight = fight;
            Role.Monsters.Remove(fight.BossSprite);
            Transfer(fight.MapId);
        }

        /// <summary>The fights of the role's map: the one it went into, and the field bosses that stand there.</summary>
        List<AdventureFight> FightsInMap()
        {
            var fights = FieldFights();
            if (Role.BossFight != null && Role.BossFight.MapId == Role.MapId)
            {
                fights.Add(Role.BossFight);
            }
            AddDungeonFight(fights);
            AddUnionBossFight(fights);
            AddInvadeFights(fights);
            return fights;
        }

        /// <summary>The bosses of the role's map, while they stand, and their jobs' state, as the role appears there.</summary>
        void ShowFight()
        {
            foreach (AdventureFight fight in FightsInMap())
            {
                int hp = Role.MonsterHp(fight.BossSprite, fight.MaxHp);
                if (hp > 0 && fight.Rival != null)
                {
                    Send(25, RivalEnter(fight, hp));
                }
                else if (hp > 0)
                {
                    var boss = new BMonsterEnterMsg28();
                    boss.id = fight.BossSprite;
                    boss.modelId = fight.BossMonster;
                    boss.curPos = new Vector2Msg();
                    boss.curPos.x = fight.X;
                    boss.curPos.y = fight.Y;
                    // E_Active, an enemy (E_BattleRelation.Enemy).
                    boss.currState = 3;
                    boss.battleRelation = 2;
                    boss.level = Tables.Int(Tables.Row("monster", fight.BossMonster), "level");
                    boss.props.Add(RoleState.Prop(RoleState.PropMaxHp, fight.MaxHp));
                    boss.props.Add(RoleState.Prop(RoleState.PropHp, hp));
                    // SOLDIER_COUNT: what a boss's fight window counts its hit points against.
                    boss.props.Add(RoleState.Prop(1130, fight.MaxHp));
                    Send(28, boss);
                }
                if (fight.Shown != null)
                {
                    fight.Shown(this);
                }
            }
        }

        /// <summary>A role's copy standing as the fight's boss: the role as others see it, an enemy (E_BattleRelation.Enemy).</summary>
        static BRoleEnterMsg25 RivalEnter(AdventureFight fight, int hp)
        {
            var rival = new BRoleEnterMsg25();
            rival.id = fight.BossSprite;
            rival.name = fight.Rival.roleName;
            rival.careerId = fight.Rival.careerId;
            rival.level = fight.Rival.level;
            rival.sex = fight.Rival.sex;
            rival.battlePower = fight.Rival.battlePower;
            rival.avatar = fight.Rival.avatar ?? new Avatar();
            rival.curPos = new Vector2Msg { x = fight.X, y = fight.Y };
            rival.currState = 3;
            rival.battleRelation = 2;
            rival.serverID = StandInServer.ServerId;
            rival.props.Add(RoleState.Prop(RoleState.PropMaxHp, fight.MaxHp));
            rival.props.Add(RoleState.Prop(RoleState.PropHp, hp));
            return rival;
        }

        /// <summary>A cast at a boss of the role's map (aimed at it, or around the role within reach): its hit points, its fall.</summary>
        void HitFight(CUseSkillMsg29 msg)
        {
            if (Role == null || Role.Hp <= 0)
            {
                return;
            }
            foreach (AdventureFight fight in FightsInMap())
            {
                bool around = msg.targetId == Role.Info.roleId && msg.targetPos != null
                    && System.Math.Sqrt(System.Math.Pow(fight.X - msg.targetPos.x, 2) + System.Math.Pow(fight.Y - msg.targetPos.y, 2)) <= BossReach;
                int hp = Role.MonsterHp(fight.BossSprite, fight.MaxHp);
                if ((msg.targetId != fight.BossSprite && !around) || hp <= 0 || fight.IsLost)
                {
                    continue;
                }
                if (fight.Weaker != null && fight.Weaker(this))
                {
                    fight.IsLost = true;
                    fight.Lost(this);
                    return;
                }
                int hit = fight.Hit != null ? fight.Hit(this) : RoleHit;
                hp = Role.Monsters[fight.BossSprite] = System.Math.Max(0, hp - hit);
                Damage(Role.Info.roleId, fight.BossSprite, hit, hp);
                if (fight.Shown != null)
                {
                    fight.Shown(this);
                }
                if (hp == 0)
                {
                    Send(36, Die(fight.BossSprite, Role.Info.roleId, Role.Info.roleName));
                    fight.Won(this);
                }
                return;
            }
        }

        /// <summary>Quitting a fight's map: back to the world's entry. False where the role is in no fight.</summary>
        bool QuitFight()
        {
            if (Role == null || Role.BossFight == null)
            {
                return false;
            }
            var ret = new SQuitInstanceResultMsg425();
            ret.result = true;
            Send(425, ret);
            LeaveFight(Role.BossFight);
            return true;
        }

        /// <summary>The role leaves the fight's map, if it is still in it, for the world's entry.</summary>
        void LeaveFight(AdventureFight fight)
        {
            if (Role != null && Role.BossFight == fight)
            {
                Role.BossFight = null;
                Transfer(m_server.FirstMapId);
            }
        }
    }
}
