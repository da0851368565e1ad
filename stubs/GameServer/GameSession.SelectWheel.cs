// Stand-in of the game's servers: the select wheel. The server's wheel is open for a week from the day's midnight (server
// time); its eight places, each of one choice type with its item, and the costs of a roll are the constants below. One
// roll a day is free (the next from the next midnight), else a roll of one or of many (MultiRolls) costs its scrolls; each
// roll lands on a place at random, whose item goes to the bag and to the role's record of the wheel. The role may choose
// its places' items among its choice type's (the places' own and the constant's more), which the server keeps.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The places' items ("item:count" by place, from 1), one choice type; the rolls' cost item and counts.</summary>
        const string SelectWheelPlaces = "30100001:1,30100002:1,51000002:1,30100001:2,30100002:2,51000002:2,30100001:3,30100002:3";
        const int SelectWheelType = 1;
        /// <summary>The choice type's items beyond the places' own ("item:count").</summary>
        const string SelectWheelMoreChoices = "30100001:5";
        const int SelectWheelCost = 30100002;
        const int SelectWheelOneCost = 1;
        const int SelectWheelMultiCost = 4;
        const int SelectWheelMultiRolls = 10;

        void OnTreasureHuntInfo(CRequestTreasureHuntInfoMsg2579 msg)
        {
            var ret = new SResponseTreasureHuntInfoMsg2580();
            long today = DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400 * 86400;
            ret.endTime = (int)(today + 7 * 86400);
            ret.titleImage = "";
            ret.onePlayTime = (int)Role.SelectWheelFreeAt;
            ret.onePlayCost = new ItemInfo { itemModelId = SelectWheelCost, itemNum = SelectWheelOneCost };
            ret.morePlayCost = new ItemInfo { itemModelId = SelectWheelCost, itemNum = SelectWheelMultiCost };
            ret.morePlayNum = SelectWheelMultiRolls;
            ret.rewardItemInfo.AddRange(SelectWheelPlaceInfos());
            ret.logInfo.AddRange(Role.SelectWheelRecord);
            Send(2580, ret);
        }

        /// <summary>The places with the role's chosen items ("item:count" by place), else their own.</summary>
        List<TreasureHuntItemPosInfo> SelectWheelPlaceInfos()
        {
            var places = new List<TreasureHuntItemPosInfo>();
            foreach (int[] item in Tables.Costs(SelectWheelPlaces))
            {
                string chosen;
                int[] own = Role.SelectWheelChoices.TryGetValue(places.Count + 1, out chosen) ? Tables.Costs(chosen)[0] : item;
                places.Add(new TreasureHuntItemPosInfo { postionId = places.Count + 1, posType = SelectWheelType, posItem = new ItemInfo { itemModelId = own[0], itemNum = own[1] } });
            }
            return places;
        }

        /// <summary>The choice types: the one type, with the items of its places and the more choices.</summary>
        void OnOpenTreasureHuntReward(COpenTreasureHuntRewardMsg2583 msg)
        {
            var type = new TreasureHuntRewardInfo { type = SelectWheelType };
            foreach (int[] item in Tables.Costs(SelectWheelPlaces + "," + SelectWheelMoreChoices))
            {
                type.huntItems.Add(new ItemInfo { itemModelId = item[0], itemNum = item[1] });
            }
            var ret = new SOpenTreasureHuntRewardResultMsg2584();
            ret.huntRewardInfo.Add(type);
            Send(2584, ret);
        }

        /// <summary>Play type 2: MultiRolls rolls for their cost; else one, free when its time came.</summary>
        void OnBeginTreasureHuntPlay(CBeginTreasureHuntPlayMsg2581 msg)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            bool free = msg.playType != 2 && Role.SelectWheelFreeAt <= now;
            if (!free && !TakeItems(new List<int[]> { new[] { SelectWheelCost, msg.playType == 2 ? SelectWheelMultiCost : SelectWheelOneCost } }))
            {
                return;
            }
            if (free)
            {
                Role.SelectWheelFreeAt = (now / 86400 + 1) * 86400;
            }
            List<TreasureHuntItemPosInfo> places = SelectWheelPlaceInfos();
            var ret = new SBeginTreasureHuntPlayResultMsg2582();
            ret.playType = msg.playType;
            for (int i = msg.playType == 2 ? SelectWheelMultiRolls : 1; i > 0; i--)
            {
                TreasureHuntItemPosInfo place = places[Random.Shared.Next(places.Count)];
                GiveItem(place.posItem.itemModelId, place.posItem.itemNum);
                ret.hitPosId.Add(place.postionId);
                Role.SelectWheelRecord.Add(new TreasureHuntLogInfo { roleName = Role.Info.roleName, itemId = place.posItem.itemModelId, itemNum = place.posItem.itemNum });
            }
            ret.onePlayTime = (int)Role.SelectWheelFreeAt;
            ret.logInfo.AddRange(Role.SelectWheelRecord);
            Send(2582, ret);
        }
    
        /// <summary>
        /// The role's choice of its places' items (2585): each of the wheel's places once, each with an item of the choice
        /// type's, none twice; the server keeps it and answers the places (result 1), else refuses it (0).
        /// </summary>
        void OnSelectWheelChoice(CUpdateTreasureHuntPosItemMsg2585 msg)
        {
            var choices = new List<string>();
            foreach (int[] item in Tables.Costs(SelectWheelPlaces + "," + SelectWheelMoreChoices))
            {
                choices.Add(item[0] + ":" + item[1]);
            }
            int places = Tables.Costs(SelectWheelPlaces).Count;
            var chosen = new Dictionary<int, string>();
            foreach (TreasureHuntItemPosInfo place in msg.rewardItemInfo)
            {
                string item = place.posItem == null ? "" : place.posItem.itemModelId + ":" + place.posItem.itemNum;
                if (place.postionId >= 1 && place.postionId <= places && choices.Contains(item) && !chosen.ContainsValue(item))
                {
                    chosen[place.postionId] = item;
                }
            }
            var ret = new SUpdateTreasureHuntPosItemResultMsg2586();
            if (chosen.Count == places && msg.rewardItemInfo.Count == places)
            {
                Role.SelectWheelChoices.Clear();
                foreach (KeyValuePair<int, string> place in chosen)
                {
                    Role.SelectWheelChoices[place.Key] = place.Value;
                }
                ret.result = 1;
                ret.rewardItemInfo.AddRange(SelectWheelPlaceInfos());
            }
            Send(2586, ret);
        }
    }
}
