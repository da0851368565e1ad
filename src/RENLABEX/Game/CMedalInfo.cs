/*
 * Builds a medal's display and power data from its item table row. Create must run first and is
 * the only writer of the properties, which have private setters. It copies type, rank, season,
 * corner icon id and icon path from ItemBaseData, resolves the season icon from game config, and
 * parses para3 into id/value pairs. Each pair's value, times its property's weight for the current
 * career, is added into nGSValue.
 */
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using System;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    //勋章数据
    public class CMedalInfo
    {
        /// <summary>
        /// Stays null when para3 yields no well-formed pair.
        /// </summary>
        public List<IdAndIntValue> lt_Props;
        public int nId
        {
            get;
            private set;
        }
        //勋章类型
        //1.流派；2.竞技场；3.武道会；4.领域
        public int nType
        {
            get;
            private set;
        }
        //勋章品阶
        //黑铜白银黄金金钢石耀1-7
        public int nRank
        {
            get;
            private set;
        }
        //勋章赛季
        public int nSeason
        {
            get;
            private set;
        }
        //勋章总战力
        public float nGSValue
        {
            get;
            private set;
        }
        //勋章属性角标ID
        public int strPropertyIconId
        {
            get;
            private set;
        }
        //赛季图标ID
        public int strSeasonId
        {
            get;
            private set;
        }
        //图标路径
        public string strIconPath
        {
            get;
            private set;
        }

        public void Create(int _nId)
        {
            this.nId = _nId;
            ItemBaseData oItem;
            // For an unknown id only nId is set; every other property keeps its default.
            if(!AData<ItemBaseData>.Dict.TryGetValue(nId, out oItem))
            {
                BLog.E(this, "JMN:物品表没有" + nId);
                return;
            }
            nType = oItem.para6;
            nRank = oItem.para4;
            nSeason = oItem.para5;
            strPropertyIconId = oItem.corner_icon_id;
            // Must come after nSeason is assigned, because GetSeasonPath reads it.
            strSeasonId = GetSeasonPath();
            strIconPath = oItem.icon.SourcePath;

            // The power total is weighted for the career of the role in play when Create runs.
            int career = CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType;
            // para3 is "id:value" pairs joined by commas; "3:10,5:20" gives two entries.
            string[] strPropertyCase = oItem.para3.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strPropertyCase.Length;i++ )
            {
                string[] strProperty = strPropertyCase[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if(strProperty.Length != 2)
                {
                    BLog.E(this, "JMN:增加属性格式不对 " + strPropertyCase[i]);
                    continue;
                }

                if (lt_Props == null)
                    lt_Props = new List<IdAndIntValue>() ;

                IdAndIntValue value = new IdAndIntValue();
                // Only the piece count is checked, so a non-numeric id or value makes int.Parse
                // throw.
                value.nID = int.Parse(strProperty[0]);
                value.nValue = int.Parse(strProperty[1]);

                lt_Props.Add(value);

                // An id missing from PropertyData is still listed but adds nothing to the power;
                // with value 10 and career weight 1.5 it would add 15.
                if(AData<PropertyData>.Dict.ContainsKey(value.nID))
                {
                    PropertyData oProperty = AData<PropertyData>.Dict[value.nID];
                    // Accumulates, so calling Create twice on one instance adds to the old total
                    // and appends to lt_Props.
                    nGSValue += value.nValue * oProperty.GetValueByCareer(career);
                }
            }
        }
        private int GetSeasonPath()
        {
            // Seasons are 1-based: season 2 with a three-entry array returns element 1, while
            // season 0 or one past the array's end returns 0.
            if (GameConfigData.Get().medal_seaon_icon != null && nSeason > 0 && GameConfigData.Get().medal_seaon_icon.Length >= nSeason)
                return GameConfigData.Get().medal_seaon_icon[nSeason - 1];
            return 0;
        }
    }
}
