// Stand-in of the game's servers: the new trials' mount, pet and soldier trials (daily_chariot_copy, daily_pets_copy,
// daily_soldier_copy by the trial type 2, 3, 4; daily_setup's row of each: the challenges a day and what one more costs).
// With the experience trial's (GameSession.Trial.cs) the role's trial of each type is sent (SGetNormalTranscriptResultMsg2329:
// its current row, the stars it cleared it with, its challenges left and the rows whose first clear reward it may take).
// A challenge (CSatrtNormalTranscriptMsg2330, startType 2) takes one and sends the role into the row's map with a wave
// (a fight, GameSession.Adventure.cs), where the trial starts (SSatrtNormalTranscriptMsg2338, its time 2345); the wave
// killed ends it (SGetTranscriptRewardMsg2331: three stars within the row's time_limited, one after), the next row is the
// current one and the cleared row's first clear reward can be taken (CFirstPassReward2465 -> the reward into the bag,
// SFirstPassReward2466). A sweep (startType 1) of a row cleared with three stars ends it at once. A challenge bought
// (CBuyNormalTranscriptMsg2332) costs daily_setup's consume: SBuyNormalTranscriptResultMsg2333.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static readonly Dictionary<int, string> NewTrialTables = new Dictionary<int, string>
        {
            { 2, "daily_chariot_copy" }, { 3, "daily_pets_copy" }, { 4, "daily_soldier_copy" },
        };

        /// <summary>The type's daily_setup row (10510000 for the mount trials, 10520000, 10530000).</summary>
        static Dictionary<string, string> NewTrialSetup(int type)
        {
            return Tables.Row("daily_setup", 10490000 + type * 10000);
        }

        /// <summary>The role's trial of the type: its current row (the first at first), stars and challenges left.</summary>
        RoleState.NewTrial NewTrialOf(int type)
        {
            RoleState.NewTrial trial;
            if (!Role.NewTrials.TryGetValue(type, out trial))
            {
                trial = Role.NewTrials[type] = new RoleState.NewTrial();
                trial.Current = Tables.Int(Tables.Rows(NewTrialTables[type])[0], "id");
                trial.Left = Tables.Int(NewTrialSetup(type), "fight_time");
            }
            return trial;
        }

        /// <summary>The mount, pet and soldier trials into the trials' list (2329).</summary>
        void AddNewTrials(SGetNormalTranscriptResultMsg2329 trials)
        {
            foreach (int type in NewTrialTables.Keys)
            {
                RoleState.NewTrial trial = NewTrialOf(type);
                var info = new GetNormalTranscriptResultInfo { type = type, currentTralId = trial.Current, currentStars = trial.Stars, todayleft = trial.Left };
                info.instanceIds.AddRange(trial.Rewards);
                trials.info.Add(info);
            }
        }

        void OnSatrtNormalTranscript(CSatrtNormalTranscriptMsg2330 msg)
        {
            string table;
            Dictionary<string, string> row = Role == null || !NewTrialTables.TryGetValue(msg.type, out table) ? null : Tables.Row(table, msg.transcriptid);
            RoleState.NewTrial trial = row == null ? null : NewTrialOf(msg.type);
            bool sweep = msg.startType == 1;
            if (row == null || trial.Left <= 0 || Role.Info.level < Tables.Int(row, "level_need") || msg.transcriptid > trial.Current
                || (sweep && msg.transcriptid == trial.Current && trial.Stars < 3))
            {
                Send(2338, new SSatrtNormalTranscriptMsg2338 { result = false });
                return;
            }
            trial.Left--;
            if (sweep)
            {
                EndNewTrial(msg.type, row, 3);
                return;
            }
            long start = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            bool started = false;
            var fight = new AdventureFight();
            fight.MapId = Tables.Int(row, "world_id");
            fight.BossSprite = TrialWaveSprite;
            fight.BossMonster = TrialWaveMonster;
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            fight.Shown = session =>
            {
                if (!started)
                {
                    started = true;
                    session.Send(2338, new SSatrtNormalTranscriptMsg2338 { result = true });
                    session.Send(2345, new SSendNewTranscriptSumTimeMsg2345 { startTime = start, waitTime = start, sumTime = Tables.Int(row, "time_limited") * 1000L });
                }
            };
            fight.Won = session => session.EndNewTrial(msg.type, row, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - start <= Tables.Int(row, "time_limited") * 1000L ? 3 : 1);
            EnterFight(fight);
        }

        /// <summary>The trial cleared with its stars: the next row is current, the cleared row's first clear reward open.</summary>
        void EndNewTrial(int type, Dictionary<string, string> row, int stars)
        {
            RoleState.NewTrial trial = NewTrialOf(type);
            int id = Tables.Int(row, "id");
            if (id == trial.Current)
            {
                List<Dictionary<string, string>> rows = Tables.Rows(NewTrialTables[type]);
                int next = rows.FindIndex(r => Tables.Int(r, "id") == id) + 1;
                if (!trial.Rewards.Contains(id) && !trial.Taken.Contains(id))
                {
                    trial.Rewards.Add(id);
                }
                trial.Current = next < rows.Count ? Tables.Int(rows[next], "id") : id;
                trial.Stars = next < rows.Count ? 0 : Math.Max(trial.Stars, stars);
            }
            Send(2331, new SGetTranscriptRewardMsg2331 { type = type, transcriptid = trial.Current, newTranscriptId = trial.Current, stars = stars, lastTimes = trial.Left });
            SendTrials();
        }

        void OnFirstPassReward(CFirstPassReward2465 msg)
        {
            if (Role != null && Tables.Row("worldcopy", msg.instacneId) != null)
            {
                TakeDungeonFirstReward(msg);
                return;
            }
            int type = msg.passType + 1;
            RoleState.NewTrial trial = Role == null || !NewTrialTables.ContainsKey(type) ? null : NewTrialOf(type);
            if (trial == null || !trial.Rewards.Remove(msg.instacneId))
            {
                return;
            }
            trial.Taken.Add(msg.instacneId);
            GiveItems(Tables.Row(NewTrialTables[type], msg.instacneId)["first_reward"]);
            Send(2466, new SFirstPassReward2466 { instanceType = msg.passType, instacneId = msg.instacneId });
        }

        void OnBuyNormalTranscript(CBuyNormalTranscriptMsg2332 msg)
        {
            Dictionary<string, string> setup = Role == null || !NewTrialTables.ContainsKey(msg.type + 1) ? null : NewTrialSetup(msg.type + 1);
            if (setup == null || !TakeItems(Tables.Costs(setup["consume"])))
            {
                Send(2333, new SBuyNormalTranscriptResultMsg2333 { type = msg.type + 1, result = 0 });
                return;
            }
            RoleState.NewTrial trial = NewTrialOf(msg.type + 1);
            trial.Left++;
            Send(2333, new SBuyNormalTranscriptResultMsg2333 { type = msg.type + 1, result = 1, lastTimes = trial.Left });
        }
    }
}
