// Stand-in of the game's servers: the union a role is in (null for none).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        public UnionState Union;
        /// <summary>The union dungeon's tiers whose first clear reward the role took.</summary>
        public readonly HashSet<int> UnionDungeonFirstRewards = new HashSet<int>();
        /// <summary>The donations the role made to its union's technology (unionconfig's technical_times at most; the stand-in's day
        /// lasts as long as it runs).</summary>
        public int UnionDonations;
        /// <summary>The dragon vein donations the role made to its union's war funds (their count prices the next one).</summary>
        public int DragonVeinDonations;
        /// <summary>The union technologies the role learned: technology id to its technology_lv row.</summary>
        public readonly Dictionary<int, int> UnionTechs = new Dictionary<int, int>();
        /// <summary>The union points that the goods the role put into its union's treasury gave it (its day as above).</summary>
        public int UnionStorePoints;
        /// <summary>The union instance's fights the role used (its day as above), the level it fights now (0: none) and that fight's end (Unix ms).</summary>
        public int UnionInstanceFights;
        public int UnionInstanceFight;
        /// <summary>The inspires the role bought in its fight in the union instance.</summary>
        public int UnionInstanceEmboldens;
        public long UnionInstanceFightEnd;
        /// <summary>The union order the role took (null: none, or given up on its day) and its day (yyyymmdd); the return of its
        /// expedition once finished; the order refreshes the role made and their day; the helps it gave to the members' orders
        /// and their day.</summary>
        public message.AdvenTureSupportOrder UnionOrder;
        public int UnionOrderDay;
        public System.DateTime UnionOrderBack;
        public int UnionOrderRefreshes;
        public int UnionOrderRefreshDay;
        public int UnionOrderHelps;
        public int UnionOrderHelpDay;
        /// <summary>The day (yyyymmdd) the role last entered the world, and the union's reward boxes it took on that day.</summary>
        public int EnteredOn;
        public readonly List<int> UnionBoxes = new List<int>();
        public int UnionBoxDay;
        /// <summary>Whether the role joined the open union invasion (while it stays in its union's territory).</summary>
        public bool InInvade;
        /// <summary>The dragon vein war's territory the role stays in (0: none) and since when its stay's hours count (Unix seconds).</summary>
        public int DragonVeinStay;
        public int DragonVeinStayTime;
        /// <summary>The dragon vein war's territory whose battle the role entered (0: none), while it stays in its battle's world.</summary>
        public int DragonVeinBattle;
        /// <summary>The uses of each dragon vein battle skill (dragon_skill id) in the role's battle, and when each cools down.</summary>
        public readonly Dictionary<int, int> DragonVeinSkillUses = new Dictionary<int, int>();
        public readonly Dictionary<int, DateTime> DragonVeinSkillEnds = new Dictionary<int, DateTime>();
        /// <summary>When the role's last call to gather in its battle cools down, and who called the role last (0: none or answered).</summary>
        public DateTime DragonVeinCallEnd;
        /// <summary>When the role's last target named as its battle's leader cools down.</summary>
        public DateTime DragonVeinTargetEnd;
        public int DragonVeinCalledBy;
        /// <summary>Whether the day's reward of the union's territories waits for the role (the server's day turned since it took it).</summary>
        public bool DragonVeinDailyReward;
        /// <summary>The union war's battles the role entered, and the join rewards (their joins) it took.</summary>
        public int UnionWarJoins;
        public readonly List<int> UnionWarJoinRewards = new List<int>();
        /// <summary>The union war season's week (from its season_begin) whose week reward the role took (-1: none), and its row.</summary>
        public int UnionWarWeekReward = -1;
        public int UnionWarWeekRow;
    }

    /// <summary>A union: its name and notice, its members (the chairman first) and the roles that applied.</summary>
    public class UnionState
    {
        public int Id;
        public string Name;
        public string Notice;
        public int CreateTime;
        public readonly List<RoleState> Members = new List<RoleState>();
        public readonly List<RoleState> Applies = new List<RoleState>();
        /// <summary>The jobs of the members (E_UnionPositionType) other than the chairman and the plain members.</summary>
        public readonly Dictionary<RoleState, int> Jobs = new Dictionary<RoleState, int>();
        /// <summary>The speakers of the union's voice room.</summary>
        public readonly List<RoleState> VoiceSpeakers = new List<RoleState>();
        /// <summary>The union's log, the newest first; its publicities on their day and the last one's time (Unix seconds).</summary>
        public readonly List<message.UnionLogInfo> Log = new List<message.UnionLogInfo>();
        public int Publicities;
        public int PublicityDay;
        public int PublicityTime;
        /// <summary>The level a role applies from, and whether an application joins at once.</summary>
        public int JoinLevel;
        public bool AutoJoin;
        /// <summary>The union's emblem.</summary>
        public message.UnionHeadInfo Head;
        /// <summary>The union's funds (its members' donations, less what its buildings and its dungeon cost).</summary>
        public int Money;
        /// <summary>The union's war funds (UnionDynamicInfo's unionGold: its members' dragon vein donations, less its bids for territories).</summary>
        public int WarFunds;
        /// <summary>The union's red packets: its box of system packets to send, and those sent (GameSession.RedPacket.cs).</summary>
        public readonly List<RedPacket> RedPacketBox = new List<RedPacket>();
        public readonly List<RedPacket> RedPackets = new List<RedPacket>();
        /// <summary>The levels of the union's buildings (unionbuilding) that rose above 1.</summary>
        public readonly Dictionary<int, int> Buildings = new Dictionary<int, int>();
        /// <summary>Whether the chairman opened the union dungeon's current tier.</summary>
        public bool DungeonOpen;
        /// <summary>The union dungeon's tier that the chairman set to open next (0: the first).</summary>
        public int DungeonNextTier;
        /// <summary>The tier the chairman opened last, and the tiers that the union cleared (its node's boss killed).</summary>
        public int DungeonTier;
        public readonly HashSet<int> DungeonCleared = new HashSet<int>();
        /// <summary>The members who went into the open tier's chamber (each gets the end's reward).</summary>
        public readonly List<RoleState> DungeonEntered = new List<RoleState>();
        /// <summary>The members signed up for the union's operating activity.</summary>
        public readonly List<RoleState> OperationSignUps = new List<RoleState>();
        /// <summary>The union's level (unionlevel): the level all its buildings reached; the console's unionlevel line sets it.</summary>
        public int Level = 1;
        /// <summary>The union's boss: its fight while it stands, the day it was called; its last fight's damage list, end (Unix s) and
        /// rank (GameSession.UnionBoss.cs).</summary>
        public GameSession.UnionBossFight Boss;
        /// <summary>The union's boss: its unionboss row once its stars rose (0: the first row).</summary>
        public int BossRow;
        public int BossCalledOn;
        public List<message.UnionBossHurtList> BossLastHurt;
        public int BossLastTime;
        public message.UnionBossRankListInfo BossLast;
        /// <summary>The chairman's call to arms for the cross-server union war.</summary>
        public string CallToArms = "";
        /// <summary>The exchange's rules: the lowest equipment grade it takes and the lowest member job that may take from it.</summary>
        public readonly int[] ExchangeRules = { 1, 13 };
        /// <summary>The equipment the members pawned at the exchange.</summary>
        public readonly List<message.EquipItemInfo> ExchangeGoods = new List<message.EquipItemInfo>();
        /// <summary>The exchange's log of pawns and takes.</summary>
        public readonly List<message.UnionTreasuryLog> ExchangeLog = new List<message.UnionTreasuryLog>();
        /// <summary>The goods the members put into the treasury, and its log of puts and takes.</summary>
        public readonly List<TreasuryLot> Treasury = new List<TreasuryLot>();
        public readonly List<message.UnionTreasuryLog> TreasuryLog = new List<message.UnionTreasuryLog>();
        /// <summary>The members who went to fight the invasion's boss (a day lasts as long as the stand-in runs).</summary>
        public readonly List<RoleState> InvadeBossFighters = new List<RoleState>();
        /// <summary>The invasion's guard skill: the uses of the union's defenders, and the end of its cooldown (ms of the server's clock).</summary>
        public int InvadeGuardUses;
        public long InvadeGuardCd;
        /// <summary>The union's party: its end (Unix seconds; 0: none held yet), its bonfires' cooldown ends, each member's part in it
        /// (its active points and fires, as the client lists them), and the last party's list.</summary>
        public int PartyEnd;
        public readonly int[] PartyFires = new int[3];
        public readonly List<message.UnionPartyActiveInfo> PartyActive = new List<message.UnionPartyActiveInfo>();
        public readonly List<message.UnionPartyActiveInfo> LastParty = new List<message.UnionPartyActiveInfo>();
        /// <summary>The party's question under way (its question row; 0: none yet), its end (Unix seconds), and the members who
        /// answered it rightly.</summary>
        public int PartyQuestion;
        public int PartyQuestionEnd;
        public readonly List<int> PartyAnswered = new List<int>();

        /// <summary>The union war's battles it fought (itself on the left), the oldest first, and its points of them.</summary>
        public readonly List<message.UnionBattleCreateInfo> WarRecords = new List<message.UnionBattleCreateInfo>();
        public int WarPoints;

        public int BuildingLevel(int buildId)
        {
            int level;
            return Buildings.TryGetValue(buildId, out level) ? level : 1;
        }
    }

    /// <summary>Goods a member put into its union's treasury: their item, count and price in union points.</summary>
    public class TreasuryLot
    {
        public string Id;
        public int ItemId;
        public int Count;
        public int Price;
        public RoleState Owner;
    }
}
