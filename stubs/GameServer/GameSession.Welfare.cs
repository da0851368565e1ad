// Stand-in of the game's servers: the day's activities with the role's progress (a join counted where the activity's Go
// leads) and the day's experience rewards, the coming updates they preview (the operator's, appointed once a role), and
// the welfare window's daily sign-in, its level and online gifts and its eight days.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>Every activity of the game's activity table (activebase), open, with the role's joins of today.</summary>
        void EnteredActivities()
        {
            var ret = new SsendSysActivitysMsg639();
            foreach (Dictionary<string, string> row in Tables.Rows("activebase"))
            {
                ret.activityInfo.Add(Activity(row));
                ret.dayExperience += ret.activityInfo[ret.activityInfo.Count - 1].getExperience;
            }
            ret.dayRewardIndex.AddRange(DayRewardsTaken());
            Send(639, ret);
        }

        /// <summary>The day's experience rewards taken today (their places in gameconfig's date_vitality, from 1).</summary>
        List<int> DayRewardsTaken()
        {
            if (Role.DayRewardsOn != Today())
            {
                Role.DayRewardsOn = Today();
                Role.DayRewardsTaken.Clear();
            }
            return Role.DayRewardsTaken;
        }

        /// <summary>
        /// A day's experience reward (type 1, its place in gameconfig's date_vitality "experience:item:count,…"): once a day,
        /// when the day's experience of the activities reaches it, its item goes to the bag. Else (a week's reward: the
        /// server counts no week's experience) the answer refuses it.
        /// </summary>
        void OnActivityReward(CrewardExperienceMsg641 msg)
        {
            var ret = new SrewardExperienceResultMsg642 { type = msg.type, rewardIndex = msg.rewardIndex };
            string[] rewards = Tables.Rows("gameconfig")[0]["date_vitality"].Split(',');
            int experience = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("activebase"))
            {
                experience += Activity(row).getExperience;
            }
            string[] reward = msg.type == 1 && msg.rewardIndex >= 1 && msg.rewardIndex <= rewards.Length ? rewards[msg.rewardIndex - 1].Split(':') : null;
            if (reward != null && !DayRewardsTaken().Contains(msg.rewardIndex) && experience >= int.Parse(reward[0]))
            {
                Role.DayRewardsTaken.Add(msg.rewardIndex);
                GiveItem(int.Parse(reward[1]), int.Parse(reward[2]));
                ret.result = true;
            }
            Send(642, ret);
        }

        /// <summary>
        /// The coming updates that the activity window previews: the operator's (Operation/preview.data), each going live its
        /// days after today, its heat the roles that appointed it, and whether this role did.
        /// </summary>
        void OnActivityPreview(CGetPreviewInfoMsg20038 msg)
        {
            var ret = new SPreviewInfoResultMsg20039();
            lock (m_server.SocialLock)
            {
                foreach (Dictionary<string, string> row in OperationFiles.Rows("preview"))
                {
                    List<int> appointed;
                    m_server.PreviewAppointments.TryGetValue(Tables.Int(row, "id"), out appointed);
                    ret.updatePreheatInfo.Add(new UpdatePreheatInfo { id = Tables.Int(row, "id"), title = row["title"], content = row["content"],
                        tableTxt = row["table_txt"], picUrl = row["pic_url"], endTime = new DateTimeOffset(DateTime.Today.AddDays(Tables.Int(row, "days"))).ToUnixTimeMilliseconds(),
                        curHeat = appointed != null ? appointed.Count : 0, isAppointment = appointed != null && appointed.Contains(Role.Info.roleId) });
                }
            }
            Send(20039, ret);
        }

        /// <summary>A role appoints a preview once: it counts in the preview's heat (20037).</summary>
        void OnPreviewAppointment(CPreheatAppointmentMsg20036 msg)
        {
            var ret = new SPreheatAppointmentResultMsg20037();
            lock (m_server.SocialLock)
            {
                List<int> appointed;
                if (OperationFiles.Rows("preview").Exists(row => Tables.Int(row, "id") == msg.id)
                    && !(m_server.PreviewAppointments.TryGetValue(msg.id, out appointed) && appointed.Contains(Role.Info.roleId)))
                {
                    if (!m_server.PreviewAppointments.ContainsKey(msg.id))
                    {
                        m_server.PreviewAppointments[msg.id] = new List<int>();
                    }
                    m_server.PreviewAppointments[msg.id].Add(Role.Info.roleId);
                    ret.result = true;
                }
            }
            Send(20037, ret);
        }

        /// <summary>An activity of activebase, open, with the role's joins of today and the experience they gave.</summary>
        ActivityInfo Activity(Dictionary<string, string> row)
        {
            var activity = new ActivityInfo();
            activity.activityId = Tables.Int(row, "id");
            int joins;
            Role.ActivityCounts.TryGetValue(activity.activityId, out joins);
            activity.enterCount = joins;
            activity.getExperience = Math.Min(joins * Tables.Int(row, "every_vitality"), Tables.Int(row, "all_vitality"));
            activity.isopen = true;
            activity.activityType = Tables.Int(row, "activity_type");
            return activity;
        }

        /// <summary>The function (E_UIForType.UI_InstanceList) that an activity's Go opens for the dungeons.</summary>
        const int DungeonListFunction = 17;

        /// <summary>
        /// The role joined the activities whose Go opens the function (activebase activity_condition
        /// "condition;text:1:function:…", a page jump): one join more of each, up to its activity_time, sent with the
        /// day's experience (640).
        /// </summary>
        void JoinActivities(int function)
        {
            var ret = new SupdateActivityInfoMsg640();
            foreach (Dictionary<string, string> row in Tables.Rows("activebase"))
            {
                string[] condition = row["activity_condition"].Split(';');
                string[] jump = condition[condition.Length - 1].Split(':');
                int id = Tables.Int(row, "id");
                int joins;
                Role.ActivityCounts.TryGetValue(id, out joins);
                if (jump.Length > 2 && jump[1] == "1" && jump[2] == function.ToString() && joins < Tables.Int(row, "activity_time"))
                {
                    Role.ActivityCounts[id] = joins + 1;
                    ret.activityInfo.Add(Activity(row));
                }
            }
            if (ret.activityInfo.Count > 0)
            {
                foreach (Dictionary<string, string> row in Tables.Rows("activebase"))
                {
                    ret.dayExperience += Activity(row).getExperience;
                }
                Send(640, ret);
            }
        }

        static int Today()
        {
            DateTime now = DateTime.Now;
            return now.Year * 10000 + now.Month * 100 + now.Day;
        }

        /// <summary>The role's welfare state: the days signed this month and whether today is signed.</summary>
        void OnWelfareState(CGetAwardStateMsg638 msg)
        {
            if (Role.SignedOn / 100 != Today() / 100)
            {
                Role.SignDays = 0;
                Role.MonthAwardsTaken.Clear();
            }
            var ret = new SAwardReceivedStateMsg631();
            ret.thisMonthSignDayCount = Role.SignDays;
            ret.receivedMonthAward.AddRange(Role.MonthAwardsTaken);
            ret.receiveInToday = Role.SignedOn == Today();
            // The client reads createTime as the days the role is registered (WelfareStateInfo.RegisterDays).
            ret.createTime = RegisterDays();
            ret.receivedLevelAward.AddRange(Role.LevelAwardsTaken);
            ret.receivedOnlineAward.AddRange(OnlineAwardsTaken());
            ret.onlineTimeInToday = OnlineSecondsToday();
            ret.receivedEightDayAward.AddRange(Role.EightDayAwardsTaken);
            ret.lowestLevel = Role.Info.level;
            ret.lieTipsNum = Role.FraudWarnings;
            ret.fundInfo = GrowthFundState();
            ret.everyDayRechargeInfo = DailyGiftState();
            ret.monthCardInfo.AddRange(MonthCards());
            InviteState(ret);
            RecoveryState(ret);
            Send(631, ret);
        }

        /// <summary>
        /// A welfare award taken: the daily sign-in (type 1) of the next day of this month's sign-in row (signday
        /// award_1: "item:count,vip,multiple;…") puts its item in the bag, once a day; the month's reward (type 2) of the days
        /// signed it names (signmonth month_award: "days:item:count;…"), once they are, once a month; an online gift (type 3,
        /// a boxonline row, its id the seconds online today) once a day, a level gift (type 4, a boxlevel row, its id the
        /// level, past 1000000 the peak level) once, a day's gift of the eight (type 7, an eightbox row, its id the day) once,
        /// from that day on, each once reached; result 1 refuses it.
        /// </summary>
        void OnTakeAward(CTakeAwardMsg630 msg)
        {
            var ret = new SCTakeAwardResultMsg632();
            ret.type = msg.type;
            ret.id = msg.receivedID;
            ret.result = 1;
            DateTime now = DateTime.Now;
            Dictionary<string, string> month = Tables.Row("signmonth", now.Year * 100 + now.Month);
            Dictionary<string, string> day = month != null ? Tables.Row("signday", Tables.Int(month, "day_id")) : null;
            string[] awards = day != null ? day["award_1"].Split(';', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            if (msg.type == 1 && Role.SignedOn != Today() && msg.receivedID == Role.SignDays + 1 && Role.SignDays < awards.Length)
            {
                string[] award = awards[Role.SignDays].Split(',')[0].Split(':');
                Role.SignDays++;
                Role.SignedOn = Today();
                ret.result = 0;
                GiveItem(int.Parse(award[0]), int.Parse(award[1]));
            }
            foreach (string reward in month != null && msg.type == 2 ? month["month_award"].Split(';', StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                string[] parts = reward.Split(':');
                if (int.Parse(parts[0]) == msg.receivedID && Role.SignDays >= msg.receivedID && !Role.MonthAwardsTaken.Contains(msg.receivedID))
                {
                    Role.MonthAwardsTaken.Add(msg.receivedID);
                    ret.result = 0;
                    GiveItem(int.Parse(parts[1]), int.Parse(parts[2]));
                }
            }
            List<int> taken = msg.type == 3 ? OnlineAwardsTaken() : msg.type == 4 ? Role.LevelAwardsTaken : Role.EightDayAwardsTaken;
            Dictionary<string, string> gift = Tables.Row(msg.type == 3 ? "boxonline" : msg.type == 4 ? "boxlevel" : "eightbox", msg.receivedID);
            bool reached = msg.type == 3 ? OnlineSecondsToday() >= msg.receivedID
                : msg.type == 4 ? Role.Info.level >= msg.receivedID || msg.receivedID > 1000000 && Role.Info.peakLevel >= msg.receivedID - 1000000
                : msg.type == 7 && RegisterDays() >= msg.receivedID;
            if (gift != null && reached && !taken.Contains(msg.receivedID))
            {
                taken.Add(msg.receivedID);
                ret.result = 0;
                if (msg.type == 7)
                {
                    GiveItem(Tables.Int(gift, "rewards"), Tables.Int(gift, "number"));
                }
                else
                {
                    GiveItems(gift[msg.type == 3 ? "award_online" : "award_level"]);
                }
            }
            Send(632, ret);
        }

        /// <summary>The role entered the world: its time online today counts on from now.</summary>
        void EnteredWelfare()
        {
            Role.OnlineFrom = DateTime.Now;
        }

        /// <summary>The role left the world: the seconds it was online today are kept for its next entry.</summary>
        void LeftWelfare()
        {
            if (Role != null && Role.Session == this)
            {
                Role.OnlineSeconds = OnlineSecondsToday();
                Role.OnlineSecondsOn = Today();
                Role.OnlineFrom = DateTime.Now;
            }
        }

        /// <summary>The seconds the role is online today: those kept from its earlier entries today, and those since it entered
        /// the world, or since midnight if that was before.</summary>
        int OnlineSecondsToday()
        {
            return (Role.OnlineSecondsOn == Today() ? Role.OnlineSeconds : 0)
                + (int)(DateTime.Now - (Role.OnlineFrom > DateTime.Today ? Role.OnlineFrom : DateTime.Today)).TotalSeconds;
        }

        /// <summary>The online gifts taken today.</summary>
        List<int> OnlineAwardsTaken()
        {
            if (Role.OnlineAwardsOn != Today())
            {
                Role.OnlineAwardsOn = Today();
                Role.OnlineAwardsTaken.Clear();
            }
            return Role.OnlineAwardsTaken;
        }

        /// <summary>The days the role is registered: the day it was created is the first, and each day the server turned counts.</summary>
        int RegisterDays()
        {
            return (DateTime.Today - DateTimeOffset.FromUnixTimeSeconds(Role.Info.roleCTime).LocalDateTime.Date).Days + 1 + Role.DaysTurned;
        }
    }
}
