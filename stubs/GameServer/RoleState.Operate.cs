// Stand-in of the game's servers: what the server keeps of a role for the operating activities.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The fraud warnings the role has yet to read (the welfare state's lieTipsNum): a new role's one.</summary>
        public int FraudWarnings = 1;
        /// <summary>The questionnaire: the questions answered, how many of them rightly, and whether its reward was taken.</summary>
        public int QuestionStep;
        public int QuestionsRight;
        public bool QuestionnaireRewarded;
        /// <summary>The operating questionnaire: the answers given, by question id, and whether its reward was taken.</summary>
        public readonly Dictionary<int, List<string>> OperateAnswers = new Dictionary<int, List<string>>();
        public bool OperateQuestionnaireRewarded;
        /// <summary>The operating activities' library rows taken or bought, and the day (yyyymmdd) their daily reward was taken.</summary>
        public readonly HashSet<int> OperateClaims = new HashSet<int>();
        public int OperateDailyOn;
        /// <summary>The day (yyyymmdd) the discount shop's timer last refreshed it.</summary>
        public int OperateShopTimedOn;
        /// <summary>The draw: its round's start, the draws of the round and the day (yyyymmdd) its daily reward was taken.</summary>
        public System.DateTime DrawRoundStart;
        public int DrawCount;
        public int DrawDailyOn;
        /// <summary>The periodic goals' gift: bought, the days it was taken and the last (yyyymmdd).</summary>
        public bool PeriodGiftBought;
        public int PeriodGiftTaken;
        public int PeriodGiftTakenOn;
        /// <summary>The dragon chase's prize tiers taken.</summary>
        public readonly HashSet<int> ChaseTiersTaken = new HashSet<int>();
        /// <summary>The direct purchase's packs bought, by pack id, with how often.</summary>
        public readonly Dictionary<int, int> DirectSellsBought = new Dictionary<int, int>();
        /// <summary>The operate window's group buys the role bought, by id, with how many.</summary>
        public readonly Dictionary<int, int> GroupBuys = new Dictionary<int, int>();
        /// <summary>The advertisement's collection tasks taken, by position.</summary>
        public readonly HashSet<int> PreheatTaken = new HashSet<int>();
        /// <summary>The day (yyyymmdd) the role last voted for a festival, and the festival it voted for.</summary>
        public int FestivalVotedOn;
        public int FestivalVotedFor;
        /// <summary>The won festival's items the role took or bought, and how many times each.</summary>
        public readonly Dictionary<int, int> FestivalItems = new Dictionary<int, int>();

        /// <summary>
        /// The race: the day (yyyymmdd) of the races the role started, how many, its best time (seconds, 0 none), and the
        /// race it runs: when it started and the circles run.
        /// </summary>
        public int ParkourDay;
        public int ParkourRaces;
        public int ParkourBest;
        public System.DateTime ParkourStart;
        public int ParkourCircles;

        public int FestivalItem(int id)
        {
            int count;
            return FestivalItems.TryGetValue(id, out count) ? count : 0;
        }
    }
}
