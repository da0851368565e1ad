// Stand-in of the game's servers: the achievement page: the achievements of a sub-menu, and taking the reward of a
// finished one; the stamp page: the stamp albums and the stamps the role has (those of its finished achievements), each sent as it is got; the
// progress of the achievements that count (a monster killed), finished at their count.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The achievement a role finishes by wearing a title (a row of achievement).</summary>
        const int TitledAchievement = 76000002;
        /// <summary>The achievement a role finishes by riding its mount.</summary>
        const int RiddenAchievement = 76000001;

        /// <summary>The achievement is finished now, where it was not: the stamps it gets (stamp_get_way) go to the client (566).</summary>
        void FinishAchievement(int id)
        {
            if (!Role.Achievements.Contains(id))
            {
                Role.Achievements.Add(id);
                Role.AchievementTimes[id] = (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                foreach (Dictionary<string, string> row in Tables.Rows("stamp"))
                {
                    if (Tables.Int(row, "stamp_get_way") == id)
                    {
                        Send(566, new SupdateStampsMsg566 { stampsId = Tables.Int(row, "id") });
                    }
                }
            }
        }

        /// <summary>The achievement condition (ach_condition, the client's AchievementTypeEnum.MonsterKill) of a monster killed.</summary>
        const int MonsterKillCondition = 16;

        /// <summary>
        /// One more of what the role's unfinished achievements of the condition count (ach_condition_para
        /// "…:…:…:thing:count", the client's index 3 and last): their progress goes to the client (519), and at the
        /// count the achievement is finished.
        /// </summary>
        void CountAchievement(int condition, int thing)
        {
            var ret = new SPushAchievementAccomplishMsg519();
            foreach (Dictionary<string, string> row in Tables.Rows("achievement"))
            {
                int id = Tables.Int(row, "id");
                string[] para = row["ach_condition_para"].Split(':');
                if (Tables.Int(row, "ach_condition") == condition && para.Length > 4 && para[3] == thing.ToString()
                    && !Role.Achievements.Contains(id))
                {
                    int count;
                    Role.AchievementProgress.TryGetValue(id, out count);
                    Role.AchievementProgress[id] = ++count;
                    if (count >= int.Parse(para[para.Length - 1]))
                    {
                        FinishAchievement(id);
                    }
                    ret.achievementUpdateInfo.Add(AchievementState(id));
                }
            }
            if (ret.achievementUpdateInfo.Count > 0)
            {
                Send(519, ret);
            }
        }

        /// <summary>The role's progress in an achievement: its count kept, else finished or not; when it was finished, and its reward taken.</summary>
        AchievementUpdateInfo AchievementState(int id)
        {
            var info = new AchievementUpdateInfo();
            info.id = id;
            int progress;
            info.progressParam.Add(Role.AchievementProgress.TryGetValue(id, out progress) ? progress : Role.Achievements.Contains(id) ? 1 : 0);
            int time;
            info.accomplishTime = Role.AchievementTimes.TryGetValue(id, out time) ? time : 0;
            info.rewardState = Role.AchievementRewards.Contains(id);
            return info;
        }

        /// <summary>The achievements of the sub-menu asked for (their ach_second_type).</summary>
        void OnAchievementList(CRequestAchievementMsg548 msg)
        {
            var ret = new SAchievementIdListResultMsg553();
            foreach (Dictionary<string, string> row in Tables.Rows("achievement"))
            {
                if (Tables.Int(row, "ach_second_type") == msg.moversId)
                {
                    ret.achievementId.Add(Tables.Int(row, "id"));
                }
            }
            Send(553, ret);
        }

        /// <summary>
        /// The reward of a finished achievement whose reward was not taken: the items of its ach_reward ("item:count,…")
        /// go to the bag. Else the result is false.
        /// </summary>
        void OnAchievementAward(CGetAchievementAwardMsg1193 msg)
        {
            var ret = new SGetAchievementAwardResult1194();
            ret.achievementId = msg.achievementId;
            Dictionary<string, string> row = Tables.Row("achievement", msg.achievementId);
            ret.result = row != null && Role.Achievements.Contains(msg.achievementId) && !Role.AchievementRewards.Contains(msg.achievementId)
                && !string.IsNullOrEmpty(row["ach_reward"]);
            if (ret.result)
            {
                Role.AchievementRewards.Add(msg.achievementId);
                GiveItems(row["ach_reward"]);
            }
            Send(1194, ret);
        }

        /// <summary>The stamp albums (stamp_sets).</summary>
        void OnStampAlbums(CRequestPackageMsg578 msg)
        {
            var ret = new SPackageResultMsg563();
            foreach (Dictionary<string, string> row in Tables.Rows("stamp_sets"))
            {
                ret.packagegId.Add(Tables.Int(row, "id"));
            }
            Send(563, ret);
        }

        /// <summary>The stamps the role has: those whose way to get them (stamp_get_way, an achievement) it finished.</summary>
        void OnStampProgress(CRequestStampsProgressMsg564 msg)
        {
            var ret = new SStampsProgressMsg565();
            foreach (Dictionary<string, string> row in Tables.Rows("stamp"))
            {
                if (Role.Achievements.Contains(Tables.Int(row, "stamp_get_way")))
                {
                    ret.stampsId.Add(Tables.Int(row, "id"));
                }
            }
            Send(565, ret);
        }
    }
}
