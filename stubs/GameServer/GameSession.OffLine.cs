// Stand-in of the game's servers: offline hang-up (cltofflineconfig_clt 68000001). While the role is offline its hang-up
// time runs (up to what it has left) and earns one of each offline_profit item a second (a coin's item as that coin, in
// the standard units of the role's weight row); it gets them on entering the world again. The main window asks for the hang-up state (COpenOutlineOnHook1950 ->
// SOutlineOnHookResult1951: the time left, the automatic card purchase, the friends and union members to bless), the
// reward window for the last earnings (COutlineOnHookRewardsMsg1963 -> SOutlineOnHookRewards1952); the automatic card
// purchase is switched (CAutoBuyHookCard1959 -> SAutoBuyHookCardResult1960); a hang-up card used from the bag adds its
// para4 seconds to the time left (SUseOutLineHookCardResultMsg1958). A friend or union member is blessed for hang-up time
// (CGiveBlessing1953 -> SBlessingResult1954), and the record lists the blessings (CGetBlessing1955 -> SGetBlessingResult1956).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int OffLineConfig = 68000001;
        /// <summary>The item type of a hang-up card (EItemType.E_OffLineUseItem).</summary>
        const int HangUpCardItem = 56;

        /// <summary>The role goes offline: its hang-up time starts to run. A role that leaves for its fight's battle server,
        /// or whose battle server's session (no user logged in on it) ends, is not offline.</summary>
        void WentOffline()
        {
            if (Role != null && Role.Session == this && User != null && Role.Fight == null)
            {
                Role.OfflineSince = DateTime.UtcNow;
            }
        }

        int HangUpLeft()
        {
            if (Role.HangUpLeft < 0)
            {
                Role.HangUpLeft = Tables.Int(Tables.Row("cltofflineconfig_clt", OffLineConfig), "max_storage_time");
            }
            return Role.HangUpLeft;
        }

        /// <summary>Back in the world: the time offline (up to the hang-up left) and its earnings.</summary>
        void EnteredOffLine()
        {
            if (Role.OfflineSince == null)
            {
                return;
            }
            int seconds = Math.Min((int)(DateTime.UtcNow - Role.OfflineSince.Value).TotalSeconds, HangUpLeft());
            Role.OfflineSince = null;
            Role.HangUpLeft -= seconds;
            Role.OfflineSeconds = seconds;
            Role.OfflineEarned.Clear();
            foreach (string item in Tables.Row("cltofflineconfig_clt", OffLineConfig)["offline_profit"].Split(','))
            {
                int itemId = int.Parse(item);
                Role.OfflineEarned[itemId] = seconds;
                Dictionary<string, string> row = Tables.Row("itembase", itemId);
                int coin = row != null && Tables.Int(row, "type") == CoinItemType ? Tables.Int(row, "subtype") : 0;
                if (coin > 0)
                {
                    // A coin's item counts standard units of the role's weight row (its para2: E_StandardType).
                    AddCoin(coin, seconds * Tables.Int(Tables.Row("weighttolevel", 30000001), s_standards[Tables.Int(row, "para2")]));
                }
                else if (seconds > 0)
                {
                    GiveItem(itemId, seconds);
                }
            }
        }

        /// <summary>The weight row's column of each E_StandardType.</summary>
        static readonly string[] s_standards = { "", "standard_exp", "standard_interest_exp", "standard_coin", "standard_gold" };

        OutlineFriendData Blessable(RoleState role)
        {
            var data = new OutlineFriendData();
            data.roleId = role.Info.roleId;
            data.name = role.Info.roleName;
            data.level = role.Info.level;
            data.career = role.Info.careerId;
            data.sex = role.Info.sex;
            data.blessNum = BlessingsToday(role, Got, 0);
            data.isblessed = BlessingsToday(Role, Gave, role.Info.roleId) > 0;
            return data;
        }

        /// <summary>A blessing's record: given (1) or got (2).</summary>
        const int Gave = 1;
        const int Got = 2;

        /// <summary>The role's blessings of the type today, with the other role (any, for 0).</summary>
        static int BlessingsToday(RoleState role, int type, int other)
        {
            long today = new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeSeconds();
            return role.Blessings.FindAll(b => b.type == type && b.blessTime >= today && (other == 0 || b.roleId == other)).Count;
        }

        /// <summary>
        /// A friend or union member blessed: the role pays the config's give_hangup_price and gets its get_hangup_time (minutes)
        /// of hang-up, the other its give_hangup_time (and 1954 with its record, when it plays); each keeps the record. Refused
        /// (result false) for another role, one blessed today already, the role's daily_give_times or the other's
        /// daily_get_times reached, or the price not held.
        /// </summary>
        void OnGiveBlessing(CGiveBlessing1953 msg)
        {
            Dictionary<string, string> config = Tables.Row("cltofflineconfig_clt", OffLineConfig);
            RoleState other = m_server.FindRole(msg.roleId);
            int[] price = Tables.Costs(config["give_hangup_price"])[0];
            int coin = Tables.Int(Tables.Row("itembase", price[0]), "subtype");
            bool ok = other != null && (Role.Friends.Contains(msg.roleId) || (Role.Union != null && Role.Union.Members.Contains(other)))
                && BlessingsToday(Role, Gave, msg.roleId) == 0 && BlessingsToday(Role, Gave, 0) < Tables.Int(config, "daily_give_times")
                && BlessingsToday(other, Got, 0) < Tables.Int(config, "daily_get_times") && Role.Coin(coin) >= price[1];
            var ret = new SBlessingResult1954 { result = ok, roleId = msg.roleId };
            if (ok)
            {
                int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                AddCoin(coin, -price[1]);
                Role.HangUpLeft = HangUpLeft() + Tables.Int(config, "get_hangup_time") * 60;
                ret.blessInfo = new BlessInfo { type = Gave, name = other.Info.roleName, roleId = other.Info.roleId, blessTime = now };
                Role.Blessings.Add(ret.blessInfo);
                var got = new BlessInfo { type = Got, name = Role.Info.roleName, roleId = Role.Info.roleId, blessTime = now };
                other.Blessings.Add(got);
                other.HangUpLeft = (other.HangUpLeft < 0 ? Tables.Int(config, "max_storage_time") : other.HangUpLeft) + Tables.Int(config, "give_hangup_time") * 60;
                if (other.Session != null)
                {
                    other.Session.Send(1954, new SBlessingResult1954 { result = true, roleId = Role.Info.roleId, blessInfo = got, myLastTime = other.HangUpLeft, blessNum = BlessingsToday(Role, Got, 0), beBlessNum = BlessingsToday(other, Gave, Role.Info.roleId) });
                }
            }
            ret.myLastTime = HangUpLeft();
            ret.blessNum = other != null ? BlessingsToday(other, Got, 0) : 0;
            ret.beBlessNum = BlessingsToday(Role, Gave, msg.roleId);
            Send(1954, ret);
        }

        /// <summary>The role's blessings given and got, the oldest first.</summary>
        void OnGetBlessings(CGetBlessing1955 msg)
        {
            var ret = new SGetBlessingResult1956();
            ret.blessinfo.AddRange(Role.Blessings);
            Send(1956, ret);
        }

        void OnOpenOutlineOnHook(COpenOutlineOnHook1950 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SOutlineOnHookResult1951();
            ret.OutlineHookTime = HangUpLeft();
            ret.autobuycard = Role.HangUpAutoBuy ? 1 : 0;
            ret.blessInfo.AddRange(Role.Blessings);
            foreach (int friend in Role.Friends)
            {
                ret.outlineFriendData.Add(Blessable(m_server.FindRole(friend)));
            }
            if (Role.Union != null)
            {
                foreach (RoleState member in Role.Union.Members)
                {
                    if (member != Role)
                    {
                        ret.outlineUnionData.Add(Blessable(member));
                    }
                }
            }
            Send(1951, ret);
        }

        void OnOutlineOnHookRewards(COutlineOnHookRewardsMsg1963 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SOutlineOnHookRewards1952();
            ret.outlineHookTime = Role.OfflineSeconds;
            ret.outlineHookLastTime = HangUpLeft();
            foreach (KeyValuePair<int, int> earned in Role.OfflineEarned)
            {
                var item = new ItemInfo();
                item.itemModelId = earned.Key;
                item.itemNum = earned.Value;
                ret.outlineHookItem.Add(item);
            }
            Send(1952, ret);
        }

        /// <summary>Hang-up cards used: their seconds are added to the time left.</summary>
        void UseHangUpCards(int seconds)
        {
            Role.HangUpLeft = HangUpLeft() + seconds;
            var ret = new SUseOutLineHookCardResultMsg1958();
            ret.currOutlineHookTime = Role.HangUpLeft;
            ret.result = true;
            Send(1958, ret);
        }

        void OnAutoBuyHookCard(CAutoBuyHookCard1959 msg)
        {
            if (Role == null)
            {
                return;
            }
            Role.HangUpAutoBuy = msg.isauto;
            var ret = new SAutoBuyHookCardResult1960();
            ret.result = Role.HangUpAutoBuy;
            Send(1960, ret);
        }
    }
}
