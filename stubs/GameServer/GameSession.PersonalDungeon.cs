// Stand-in of the game's servers: personal dungeons. The tiers of personaldungeon_grade (COpenPersonalDungeonMainMsg20025
// -> SPersonalDungeonMainInfoMsg20026: a tier with no key_num is open, the others need a key; the role's score in each);
// a tier's map (COpenPersonalDungeonModelMsg20027 -> SPersonalDungeonModelResultMsg20028: the nodes of its
// personaldungeon_model row; a tier that needs a key opens for its key_num cave keys from the bag, else it has none); a
// node entered (CTranPersonalDungeonWolrdMsg20035) sends the role to its world with the dungeon's boss, whose fall ends
// the run (SPersonalDungeonEndInfoMsg20029: the model's whole score, the reward into the bag), while a role below the tier's
// recommend_level loses it at its first cast (20029 not a success), and another try of a lost run costs a cave key
// (CResetPlayPDMsg20033 -> SResetPlayPDResultMsg20034, the run again); the first clear's reward once
// (CGainPDFirestRewardMsg20030 -> SGainPDFirestRewardResultMsg20031).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int PersonalDungeonBossSprite = 730001;
        /// <summary>The boss of a personal dungeon's world (a monster row of boss rank).</summary>
        public const int PersonalDungeonBoss = 40000105;
        /// <summary>The cave key that opens a tier (UiPersonalDungeonLogic.KEYPROPID).</summary>
        public const int CaveKey = 50002149;

        PersonalDungeonGradeInfo GradeInfo(Dictionary<string, string> grade)
        {
            var info = new PersonalDungeonGradeInfo();
            info.gradeId = Tables.Int(grade, "id");
            info.isCan = Tables.Int(grade, "key_num") == 0 || Role.PersonalDungeonOpened.Contains(info.gradeId);
            info.modelId = Tables.Int(grade, "model");
            int score;
            Role.PersonalDungeonScores.TryGetValue(info.gradeId, out score);
            info.progressNum = score;
            info.firestReward = Role.PersonalDungeonFirstRewards.Contains(info.gradeId);
            return info;
        }

        PersonalDungeonModelInfo ModelInfo(Dictionary<string, string> grade)
        {
            Dictionary<string, string> model = Tables.Row("personaldungeon_model", Tables.Int(grade, "model"));
            var info = new PersonalDungeonModelInfo();
            info.modelId = Tables.Int(model, "id");
            int score;
            Role.PersonalDungeonScores.TryGetValue(Tables.Int(grade, "id"), out score);
            info.progressNum = score;
            info.noteList.AddRange(DungeonNodes(model["point"]));
            return info;
        }

        /// <summary>A dungeon model's nodes, each "id,type,level,worlddungeon row,x,y"; the row's world is the one the server
        /// sends the role to.</summary>
        static List<DungeonNoteInfo> DungeonNodes(string points)
        {
            var nodes = new List<DungeonNoteInfo>();
            foreach (string point in points.Split(';'))
            {
                string[] values = point.Split(',');
                var node = new DungeonNoteInfo();
                node.nodeId = int.Parse(values[0]);
                node.worldId = int.Parse(values[3]);
                node.exWorldId = Tables.Int(Tables.Row("worlddungeon", node.worldId), "world_id");
                nodes.Add(node);
            }
            return nodes;
        }

        void OnOpenPersonalDungeonMain(COpenPersonalDungeonMainMsg20025 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SPersonalDungeonMainInfoMsg20026();
            foreach (Dictionary<string, string> grade in Tables.Rows("personaldungeon_grade"))
            {
                ret.infoList.Add(GradeInfo(grade));
            }
            Send(20026, ret);
        }

        void OnOpenPersonalDungeonModel(COpenPersonalDungeonModelMsg20027 msg)
        {
            Dictionary<string, string> grade = Role == null ? null : Tables.Row("personaldungeon_grade", msg.gradeId);
            if (grade != null && !GradeInfo(grade).isCan && TakeItems(new List<int[]> { new[] { CaveKey, Tables.Int(grade, "key_num") } }))
            {
                Role.PersonalDungeonOpened.Add(msg.gradeId);
            }
            var ret = new SPersonalDungeonModelResultMsg20028();
            ret.modelInfo = grade != null && GradeInfo(grade).isCan ? ModelInfo(grade) : new PersonalDungeonModelInfo();
            Send(20028, ret);
        }

        void OnTranPersonalDungeonWorld(CTranPersonalDungeonWolrdMsg20035 msg)
        {
            Dictionary<string, string> grade = Role == null ? null : Tables.Row("personaldungeon_grade", msg.gradeId);
            if (grade == null || !ModelInfo(grade).noteList.Exists(n => n.nodeId == msg.noteId && n.exWorldId == msg.dungeonWorldId))
            {
                return;
            }
            EnterFight(PersonalDungeonFight(grade, msg.dungeonWorldId));
        }

        /// <summary>A run of the tier in the node's world: its boss's fall clears it; a role below the tier's recommend_level
        /// is the weaker side and loses it (20029 not a success, its score so far).</summary>
        AdventureFight PersonalDungeonFight(Dictionary<string, string> grade, int worldId)
        {
            int gradeId = Tables.Int(grade, "id");
            var fight = new AdventureFight();
            fight.MapId = worldId;
            fight.BossSprite = PersonalDungeonBossSprite;
            fight.BossMonster = PersonalDungeonBoss;
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            fight.Won = session =>
            {
                int score = Tables.Int(Tables.Row("personaldungeon_model", Tables.Int(grade, "model")), "score");
                session.Role.PersonalDungeonScores[gradeId] = score;
                var end = new SPersonalDungeonEndInfoMsg20029();
                end.isSuccess = true;
                end.progressNum = score;
                foreach (int[] reward in Tables.Costs(grade["first_reward"]))
                {
                    var item = new openBoxItem();
                    item.itemId = reward[0];
                    item.num = reward[1];
                    end.rewardList.Add(item);
                    session.GiveItem(reward[0], reward[1]);
                }
                session.Send(20029, end);
            };
            fight.Weaker = session => session.Role.Info.level < Tables.Int(grade, "recommend_level");
            fight.Lost = session =>
            {
                int score;
                session.Role.PersonalDungeonScores.TryGetValue(gradeId, out score);
                session.Send(20029, new SPersonalDungeonEndInfoMsg20029 { isSuccess = false, progressNum = score });
            };
            return fight;
        }

        /// <summary>Another try of a lost run of the tier the role is in: a cave key (the code's own check before it asks), and the
        /// run starts again in its world (20034).</summary>
        void OnResetPersonalDungeon(CResetPlayPDMsg20033 msg)
        {
            Dictionary<string, string> grade = Role == null ? null : Tables.Row("personaldungeon_grade", msg.gradeId);
            AdventureFight lost = Role == null ? null : Role.BossFight;
            var ret = new SResetPlayPDResultMsg20034();
            ret.result = grade != null && lost != null && lost.IsLost && lost.BossSprite == PersonalDungeonBossSprite
                && TakeItems(new List<int[]> { new[] { CaveKey, 1 } });
            Send(20034, ret);
            if (ret.result)
            {
                EnterFight(PersonalDungeonFight(grade, lost.MapId));
            }
        }

        /// <summary>A tier's first-clear reward, once the role has cleared it (its whole score) and not taken it yet.</summary>
        void OnGainPDFirstReward(CGainPDFirestRewardMsg20030 msg)
        {
            Dictionary<string, string> grade = Role == null ? null : Tables.Row("personaldungeon_grade", msg.gradeId);
            int score;
            var ret = new SGainPDFirestRewardResultMsg20031();
            ret.result = grade != null && Role.PersonalDungeonScores.TryGetValue(msg.gradeId, out score)
                && score >= Tables.Int(Tables.Row("personaldungeon_model", Tables.Int(grade, "model")), "score")
                && Role.PersonalDungeonFirstRewards.Add(msg.gradeId);
            if (ret.result)
            {
                GiveItems(grade["first_reward"]);
            }
            Send(20031, ret);
        }
    }
}
