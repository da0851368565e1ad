// Stand-in of the game's servers: solo bosses. The window asks for the role's bosses (CReqRoleBossInterface2744 ->
// SReqRoleBossInterface2745: the rows of personal_boss, each waiting to be fought or killed, and the challenges left); a
// challenge (CEnterRoleBossMsg2746) costs one and sends the role to the boss's scene (SEnterRoleBossMsg2747, then the fight),
// where the boss's hit points come as SRoleBossHpMsg2748 and its fall gives its experience and its drop (drop_show, into
// the bag); none left is result 4 (Ret_NotEnoughCount). A boss key from the bag buys a challenge (CBuyRoleBossKeyMsg2749 ->
// SBuyRoleBossKeyMsg2750).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The sprite id of a solo boss in its scene.</summary>
        public const int SoloBossSprite = 700001;
        /// <summary>How long (ms) the boss's scene stays open after the boss falls.</summary>
        public const int SoloBossExitTime = 10000;
        /// <summary>The boss key (UiSoloBossTipsLogic.itemId).</summary>
        public const int BossKey = 50800149;

        int SoloBossCount()
        {
            if (Role.SoloBossCount < 0)
            {
                Role.SoloBossCount = Tables.Int(Tables.Row("gameconfig", Tables.Int(Tables.Rows("gameconfig")[0], "id")), "personal_boss_num");
            }
            return Role.SoloBossCount;
        }

        void OnReqRoleBossInterface(CReqRoleBossInterface2744 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SReqRoleBossInterface2745();
            ret.num = SoloBossCount();
            int layer = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("personal_boss"))
            {
                var boss = new RoleBossInfo();
                boss.bossId = Tables.Int(row, "boss_id");
                boss.layer = ++layer;
                // ESoloBossMonsterStatus: Alive (1) to be fought, Kill (3) once killed.
                boss.type = Role.SoloBossesKilled.Contains(boss.bossId) ? 3 : 1;
                boss.hp = Role.SoloBossesKilled.Contains(boss.bossId) ? 0 : 1;
                ret.roleBossInfos.Add(boss);
            }
            Send(2745, ret);
        }

        void OnEnterRoleBoss(CEnterRoleBossMsg2746 msg)
        {
            Dictionary<string, string> row = Role == null ? null : Tables.Rows("personal_boss").Find(r => Tables.Int(r, "boss_id") == msg.bossId);
            if (row == null || msg.type != 0)
            {
                return;
            }
            var ret = new SEnterRoleBossMsg2747();
            ret.bossId = msg.bossId;
            // CLogicSoloBoss: 0 entered, 4 no challenges left, 5 killed already.
            ret.result = Role.SoloBossesKilled.Contains(msg.bossId) ? 5 : SoloBossCount() <= 0 ? 4 : 0;
            Send(2747, ret);
            if (ret.result != 0)
            {
                return;
            }
            Role.SoloBossCount--;
            string[] place = row["boss_tranform"].Split(',');
            var fight = new AdventureFight();
            fight.MapId = Tables.Int(row, "boss_scene");
            fight.BossSprite = SoloBossSprite;
            fight.BossMonster = msg.bossId;
            fight.X = int.Parse(place[0]);
            fight.Y = int.Parse(place[2]);
            fight.MaxHp = MonsterMaxHp;
            long end = 0;
            fight.Shown = session => session.SendSoloBossHp(msg.bossId, end);
            fight.Won = session =>
            {
                session.Role.SoloBossesKilled.Add(msg.bossId);
                session.AddExp(MonsterExp);
                foreach (string item in row["drop_show"].Split(','))
                {
                    session.GiveItem(int.Parse(item), 1);
                }
                end = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + SoloBossExitTime;
                session.SendSoloBossHp(msg.bossId, end);
                // The scene closes at its end: the role goes back to the world's entry.
                System.Threading.Tasks.Task.Delay(SoloBossExitTime).ContinueWith(done => session.LeaveFight(fight));
            };
            EnterFight(fight);
        }

        /// <summary>
        /// A boss key from the bag is one challenge more: result 0, or 1 without a key (the main window's ret_buySuccess,
        /// ret_buyFailed).
        /// </summary>
        void OnBuyRoleBossKey(CBuyRoleBossKeyMsg2749 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SBuyRoleBossKeyMsg2750();
            ret.result = Role.Count(BossKey) > 0 ? 0 : 1;
            if (ret.result == 0)
            {
                TakeItem(BossKey, 1);
                Role.SoloBossCount = SoloBossCount() + 1;
            }
            ret.num = SoloBossCount();
            Send(2750, ret);
        }

        /// <summary>The boss's hit points (a share of its whole), and once it fell when its scene closes.</summary>
        void SendSoloBossHp(int bossId, long end)
        {
            var hp = new SRoleBossHpMsg2748();
            hp.bossId = bossId;
            hp.bossspriteid = SoloBossSprite;
            hp.hp = (float)Role.MonsterHp(SoloBossSprite, MonsterMaxHp) / MonsterMaxHp;
            hp.endTime = end;
            Send(2748, hp);
        }
    }
}
