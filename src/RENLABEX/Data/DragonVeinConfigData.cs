/*
 * Describes one row of the "dragonwar" table: scalar settings, two int-array columns and a
 * DragonVeinGameType view of game_type. The nested converters turn compound strings into the
 * DragonVein helper types for any column that names them, each splitting on ',' and then on ':' or
 * ';'. ConvertProperty resolves an id into a row of this table through Dict, yielding null when it
 * is absent. All of the converters except ReliveCostConvertProperty cast the value straight to
 * string and use int.Parse, so a value that is not a string or has too few or non-numeric fields
 * throws out of the conversion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using Object = System.Object;

namespace RENLABEX.Data
{
    [CSVData("dragonwar")]
    public class DragonVeinConfigData : AData<DragonVeinConfigData>
    {
        [ParamProperty("game_type")]
        public int game_type;
        [ParamProperty("world_id")]
        public int world_id;
        [ParamProperty("typename")]
        public int typename;
        [ParamProperty("promax")]
        public int promax;
        [ParamProperty("game_dis")]
        [ConvertIntArrayProperty]
        public int[] game_desc;
        [ParamProperty("levelline")]
        public int levelline;
        [ParamProperty("small_dragonpost")]
        [ConvertIntArrayProperty]
        public int[] small_dragonpost;
        [ParamProperty("big_dragonpost")]
        public int big_dragonpost;
        [ParamProperty("comeon_cd")]
        public int comeon_cd;
        [ParamProperty("arrows_update_time")]
        public int arrows_update_time;

        /// <summary>
        /// Casts game_type with no range check, so a table value outside the enum still comes back
        /// as that raw number.
        /// </summary>
        public E_DragonVeinGameType DragonVeinGameType
        {
            get
            {
                return (E_DragonVeinGameType)game_type;
            }
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Returns null for a value that does not parse as an int or for an id that is not in
            /// Dict.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                
                int iId = 0;
                if (!LiteCommon.TryParseDataString.To(_Val, out iId))
                {
                    return;
                }
                if (!Dict.ContainsKey(iId))
                {
                    return;
                }

                _Obj = Dict[iId];
            }
        }
        
        /// <summary>
        /// Parses "id:south:north:source" entries separated by ','. The first three fields are
        /// required.
        /// </summary>
        public class DragongVeinTargetConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                string[] arrTemp = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                DragongVeinTarget[] arrRes = new DragongVeinTarget[arrTemp.Length];

                for (int i = 0; i < arrTemp.Length; i ++)
                {
                    // Each entry gets a new target before parsing, so when the fourth field fails
                    // only nSourceDataID keeps its default.
                    arrRes[i] = new DragongVeinTarget();

                    string[] arrTemp2 = arrTemp[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                    arrRes[i].Id = int.Parse(arrTemp2[0]);

                    arrRes[i].nSoutherniOrganID = int.Parse(arrTemp2[1]);
                    arrRes[i].nNorthOrganID = int.Parse(arrTemp2[2]);
                    
                    try
                    {
                        // When the fourth field is missing or not a number, the error is logged
                        // and the rest of the array is still built, so "3:10:11" gives Id 3, south
                        // 10, north 11.
                        arrRes[i].nSourceDataID = int.Parse(arrTemp2[3]);
                    }    
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                    }
                    
                }

                _Obj = arrRes;
            }
        }
        
        /// <summary>
        /// Reads only the second comma entry as "item:count", so "x,101:5" gives item 101 with
        /// count 5.
        /// </summary>
        public class ReliveCostConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                // A value that is not a string gives null instead of an empty cost.
                if (!(_Val is string))
                {
                    return;
                }
                
                string[] arrTemp = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                var   itemCost = new ReliveItemCost();
                // With one entry or none, a ReliveItemCost with default fields is still returned,
                // not null.
                if(arrTemp.Length > 1)
                {
                    string[] arrTemp2 = arrTemp[1].Split(':');
                    itemCost.itemId = int.Parse(arrTemp2[0]);
                    itemCost.itemCount = int.Parse(arrTemp2[1]);
                }

                _Obj = itemCost;
            }
        }
        
        /// <summary>
        /// Parses "id,x,y" entries separated by ';' into a list of ids with map positions.
        /// </summary>
        public class DragonVeinOragonInfoConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                List<DragonVeinOragonInfo> lstOragon = new List<DragonVeinOragonInfo>();
                _Obj = null;
                string strResult = (string)_Val;
                string[] arrContainer = strResult.Split(';');
                foreach (var itStr in arrContainer)
                {
                    string[] arrCfg = itStr.Split(',');
                    DragonVeinOragonInfo oragonInfo = new DragonVeinOragonInfo();
                    oragonInfo.orgaonId = int.Parse(arrCfg[0]);
                    // Parsing with the invariant culture keeps '.' as the decimal mark whatever
                    // the device locale, so "7,1.5,-2" gives id 7 at (1.5, -2).
                    oragonInfo.organPos = new Vector2(float.Parse(arrCfg[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrCfg[2], System.Globalization.CultureInfo.InvariantCulture));
                    lstOragon.Add(oragonInfo);
                }

                _Obj = lstOragon;
            }
        }

        /// <summary>
        /// Expects "south,north" and reads the first two fields as the south and north ids, so
        /// "12,34" gives 12 and 34.
        /// </summary>
        public class DragonVeinReBirthOragonInfoConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strResult = (string)_Val;
                string[] arrContainer = strResult.Split(',');
                DragonVeinReBirthOragonInfo oragonInfo = new DragonVeinReBirthOragonInfo();
                oragonInfo.southOrgaonId = int.Parse(arrContainer[0]);
                oragonInfo.northOrgaonId = int.Parse(arrContainer[1]);
                _Obj = oragonInfo;
            }
        }

        /// <summary>
        /// Expects exactly four comma fields, in the order south attack, south defend, north attack
        /// and north defend.
        /// </summary>
        public class DragonVeionUnionIconInfoConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strResult = (string)_Val;
                string[] arrContainer = strResult.Split(',');
                DragonVeionUnionIconInfo iconInfo = new DragonVeionUnionIconInfo();
                iconInfo.nSourtAttackIconId = int.Parse(arrContainer[0]);
                iconInfo.nSourthDefendIconId = int.Parse(arrContainer[1]);
                iconInfo.nNorthAttackIconId = int.Parse(arrContainer[2]);
                iconInfo.nNorthDefendIconId = int.Parse(arrContainer[3]);
                _Obj = iconInfo;
            }
        }
        
        /// <summary>
        /// Uses only the first comma entry, split on ':' into item id and count, so "201:3,202:1"
        /// gives item 201 with count 3.
        /// </summary>
        public class DragonVeinReBirthCostInfoConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string strResult = (string)_Val;
                string[] arrTemp = strResult.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                string[] arrTemp2 = arrTemp[0].Split(':');
                DragonVeinReBirthCostInfo costInfo = new DragonVeinReBirthCostInfo();
                costInfo.itemId = int.Parse(arrTemp2[0]);
                costInfo.itemCount = int.Parse(arrTemp2[1]);
                _Obj = costInfo;
            }
        }
        
        /// <summary>
        /// Parses "type:sourceId:textId" entries separated by ','. Each one keeps the SourceData
        /// and TxtData rows themselves rather than their ids.
        /// </summary>
        public class DragonVeinMvpInfoConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                var strResult = (string)_Val;
                var arrTemp = strResult.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<DragonVeinMvpInfo> list = new List<DragonVeinMvpInfo>();
                foreach (var tempStr in arrTemp)
                {
                    var arrTemp2 = tempStr.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    DragonVeinMvpInfo costInfo = new DragonVeinMvpInfo();
                    costInfo.nMvpType = int.Parse(arrTemp2[0]);
                    // These lookups index Dict directly, so both referenced tables must be loaded
                    // before this column is converted.
                    costInfo.aMvpTypeImg = AData<SourceData>.Dict[int.Parse(arrTemp2[1])];
                    costInfo.aMvpDesc = AData<TxtData>.Dict[int.Parse(arrTemp2[2])];
                    list.Add(costInfo);
                }
                
                // Gives an array in column order, which is empty when the value holds no entries.
                _Obj = list.ToArray();
            }
        }
    }
}
