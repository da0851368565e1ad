/*
 * Holds one row of the pulsebase_level CSV table. ParamProperty attributes map each column to a
 * field. Nested converter classes turn the colon-and-comma strings in the cost, crit, property and
 * money-cost columns into arrays of small pair objects. Each converter splits the cell on commas,
 * then each piece on a colon, and reads the first two parts as numbers. A slot whose piece has no
 * colon stays null, so code reading these arrays has to skip null entries.
 */
using System;
using UnityEngine;

namespace RENLABEX.Data {
    using LiteExtra;
    using LiteCommon;

    [CSVDataAttribute("pulsebase_level")]
    public class C16WordStarLevelData : AData<C16WordStarLevelData> {

        [ADataAttribute.ParamProperty("level")]
        public int level;

        [ADataAttribute.ParamProperty("need_exp")]
        public int need_exp;

        [ADataAttribute.ParamProperty("get_exp")]
        public int get_exp;

        [ADataAttribute.ParamProperty("levelup_cost")]
        [ConvertMountLevelUpCostProperty()]
        public LevelUpCost[] arrLevelup_cost;

        [ADataAttribute.ParamProperty("levelup_critcal")]
        [ConvertMountLevelUpCritcalProperty()]
        public LevelUpCritcal[] arrLevelup_critcal;

        [ADataAttribute.ParamProperty("levelup_success")]
        public float levelup_success;

        [ADataAttribute.ParamProperty("levelup_prop")]
        [ConvertMountLevelUpPropProperty()]
        public LevelUpProp[] arrLevelup_prop;

        [ADataAttribute.ParamProperty("grade")]
        public int grade;

        //升级花费
        [ADataAttribute.ParamProperty("levelup_moneycost")]
        [ConvertMountLevelUpMoneyCostProperty()]
        public LevelMoneyCost[] arrLevelMoneyCost;

        [ADataAttribute.ParamProperty("shop_id")]
        [ConvertIntArry]
        public int[] arrCostShopId;


        public class LevelUpCost {
            public int nItemId;
            public int nCount;

            public LevelUpCost() { }
        }

        public class LevelUpCritcal {
            public int nCurLevel;
            public float floCurCritcal;
            /// <summary>
            /// Scales the stored fraction by 100 and rounds with Convert.ToInt32, which rounds
            /// halves to even: 0.125 gives 12.5 and then 12, while 0.25 gives 25. A product outside
            /// the int range throws OverflowException.
            /// </summary>
            public int nCurCritcal {
                get {
                    return System.Convert.ToInt32(floCurCritcal * 100);
                }
            }
            public LevelUpCritcal() { }
        }

        public class LevelUpProp {
            public int nPropId;
            public int nPropValue;

            public LevelUpProp() { }
        }

        public class LevelMoneyCost {
            public int nItemId;
            public int nMoneyNum;

            public LevelMoneyCost() { }
        }

        public class ConvertMountLevelUpCostProperty : ADataAttribute.AConvertProperty {
            /// <summary>
            /// Leaves _Obj null when the cell isn't a string. For "1001:5,1002:3" it yields two
            /// entries, {1001, 5} and {1002, 3}. An empty string yields a one-slot array holding
            /// null.
            /// </summary>
            public override void To(object _Val, out object _Obj) {
                _Obj = null;
                if (!(_Val is string)) {
                    return;
                }
                string[] arrStr = (_Val as string).Split(',');
                LevelUpCost[] arrProp = new LevelUpCost[arrStr.Length];
                for (int i = 0; i < arrProp.Length; ++i) {
                    string[] tmp = arrStr[i].Split(':');
                    // Parts past the second are ignored, so "1001:5:9" still gives {1001, 5}.
                    // int.Parse throws on a non-numeric or out-of-range part, which ends the whole
                    // cell.
                    if (tmp.Length >= 2) {
                        arrProp[i] = new LevelUpCost();
                        arrProp[i].nItemId = int.Parse(tmp[0]);
                        arrProp[i].nCount = int.Parse(tmp[1]);
                    }
                }
                _Obj = arrProp;
            }
        }

        /// <summary>
        /// Builds the crit array with the level as an int and the second part kept as a float, so
        /// "3:0.25" becomes level 3 with 0.25.
        /// </summary>
        public class ConvertMountLevelUpCritcalProperty : ADataAttribute.AConvertProperty {
            public override void To(object _Val, out object _Obj) {
                _Obj = null;
                if (!(_Val is string)) {
                    return;
                }
                string[] arrStr = (_Val as string).Split(',');
                LevelUpCritcal[] arrProp = new LevelUpCritcal[arrStr.Length];
                for (int i = 0; i < arrProp.Length; ++i) {

                    // An empty piece, as from a trailing comma, keeps its null slot instead of
                    // being parsed.
                    if (string.IsNullOrEmpty(arrStr[i])) {
                        continue;
                    }

                    string[] tmp = arrStr[i].Split(':');
                    if (tmp.Length >= 2) {
                        arrProp[i] = new LevelUpCritcal();
                        arrProp[i].nCurLevel = int.Parse(tmp[0]);
                        // float.Parse uses the invariant culture, so a decimal point parses the same
                        // where the culture uses a comma.
                        arrProp[i].floCurCritcal = float.Parse(tmp[1], System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                _Obj = arrProp;
            }
        }

        public class ConvertMountLevelUpPropProperty : ADataAttribute.AConvertProperty {
            public override void To(object _Val, out object _Obj) {
                _Obj = null;
                if (!(_Val is string)) {
                    return;
                }
                string[] arrStr = (_Val as string).Split(',');
                LevelUpProp[] arrProp = new LevelUpProp[arrStr.Length];
                for (int i = 0; i < arrProp.Length; ++i) {
                    string[] tmp = arrStr[i].Split(':');
                    // Same null-slot rule as the other converters, written as an early continue.
                    if (tmp.Length < 2) {
                        continue;
                    }

                    arrProp[i] = new LevelUpProp();
                    arrProp[i].nPropId = int.Parse(tmp[0]);
                    arrProp[i].nPropValue = int.Parse(tmp[1]);
                }
                _Obj = arrProp;
            }
        }

        public class ConvertMountLevelUpMoneyCostProperty : ADataAttribute.AConvertProperty {
            /// <summary>
            /// Parses the levelup_moneycost cell the same way: "2:500" becomes one entry with item
            /// id 2 and amount 500.
            /// </summary>
            public override void To(object _Val, out object _Obj) {
                _Obj = null;
                if (!(_Val is string)) {
                    return;
                }
                string[] arrStr = (_Val as string).Split(',');
                LevelMoneyCost[] arrProp = new LevelMoneyCost[arrStr.Length];
                for (int i = 0; i < arrProp.Length; ++i) {
                    string[] tmp = arrStr[i].Split(':');
                    if (tmp.Length >= 2) {
                        arrProp[i] = new LevelMoneyCost();
                        arrProp[i].nItemId = int.Parse(tmp[0]);
                        arrProp[i].nMoneyNum = int.Parse(tmp[1]);
                    }
                }
                _Obj = arrProp;
            }
        }
    }
}
