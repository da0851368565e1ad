/*
 * Maps one row of the mountbase_spiritgrade table onto fields through ParamProperty. Three nested
 * converters parse the gradeup_cost, gradeup_prop and ball_config strings: each splits the cell on
 * commas, then each piece on a colon, and stores the first two parts as ints in a small pair
 * object. GradeName turns the int name column into display text through CTools.GetTextByStrID.
 */
using System;
using UnityEngine;

namespace RENLABEX.Data {
    /// <summary>
    /// mountbase_spiritgrade
    /// </summary>
    /// 
    using LiteExtra;
    using LiteCommon;

    [CSVDataAttribute("mountbase_spiritgrade")]
    public class MountBaseSpiritGradeData : AData<MountBaseSpiritGradeData> {
        [ADataAttribute.ParamProperty("grade")]
        public int grade;

        [ADataAttribute.ParamProperty("name")]
        public int name;

        /// <summary>
        /// Slots stay null where a comma piece had no colon, so code that reads these arrays has to
        /// handle null entries.
        /// </summary>
        [ADataAttribute.ParamProperty("gradeup_cost")]
        [ConvertMountGrateCostProperty()]
        public GradeupCost[] gradeup_cost;

        [ADataAttribute.ParamProperty("gradeup_mountbase")]
        public int gradeup_mountbase;

        [ADataAttribute.ParamProperty("gradeup_prop")]
        [ConvertMountGrateUpPropProperty()]
        public GrateUpProp[] arrGrateup_prop;

        [ADataAttribute.ParamProperty("bless")]
        public int bless;

        [ADataAttribute.ParamProperty("bless_num")]
        public int bless_num;

        [ADataAttribute.ParamProperty("shop_id")]
        public int shop_id;

        [ADataAttribute.ParamProperty("pic_id")]
        public int pic_id;

        [ADataAttribute.ParamProperty("startlevel_id")]
        public int startlevel_id;

        [ADataAttribute.ParamProperty("ball_config")]
        [ConverMountSpiritGradePropProperty()]
        public BallConfig[] arrBallConfig;

        [ADataAttribute.ParamProperty("need_grade")]
        public int need_grade;

        /// <summary>
        /// Looks the text up on every read; nothing is cached here.
        /// </summary>
        public string GradeName {
            get {
                return CTools.GetTextByStrID(name);
            }
        }

        public class GradeupCost {
            public int nItemId;
            public int nCount;

            public GradeupCost() { }
        }

        public class GrateUpProp {
            public int nPropId;
            public int nPropValue;

            public GrateUpProp() { }
        }

        public class BallConfig {
            public int nBallPicId;
            public int nBallNameId;

            public BallConfig() { }
        }

        public class ConvertMountGrateCostProperty : ADataAttribute.AConvertProperty {
            /// <summary>
            /// Returns null for a non-string cell. For "501:2,502:1" it yields {501, 2} and {502,
            /// 1}. An empty cell gives a one-element array holding null, parts past the second are
            /// ignored, and int.Parse throws on non-numeric text.
            /// </summary>
            public override void To(object _Val, out object _Obj) {
                _Obj = null;
                if (!(_Val is string)) {
                    return;
                }
                string[] arrStr = (_Val as string).Split(',');
                GradeupCost[] arrProp = new GradeupCost[arrStr.Length];
                for (int i = 0; i < arrProp.Length; ++i) {
                    string[] tmp = arrStr[i].Split(':');
                    if (tmp.Length >= 2) {
                        arrProp[i] = new GradeupCost();
                        arrProp[i].nItemId = int.Parse(tmp[0]);
                        arrProp[i].nCount = int.Parse(tmp[1]);
                    }
                }
                _Obj = arrProp;
            }
        }

        public class ConvertMountGrateUpPropProperty : ADataAttribute.AConvertProperty {
            /// <summary>
            /// Follows the same rules as the cost converter, filling the property id and value.
            /// </summary>
            public override void To(object _Val, out object _Obj) {
                _Obj = null;
                if (!(_Val is string)) {
                    return;
                }
                string[] arrStr = (_Val as string).Split(',');
                GrateUpProp[] arrProp = new GrateUpProp[arrStr.Length];
                for (int i = 0; i < arrProp.Length; ++i) {
                    string[] tmp = arrStr[i].Split(':');
                    if (tmp.Length >= 2) {
                        arrProp[i] = new GrateUpProp();
                        arrProp[i].nPropId = int.Parse(tmp[0]);
                        arrProp[i].nPropValue = int.Parse(tmp[1]);
                    }
                }
                _Obj = arrProp;
            }
        }


        public class ConverMountSpiritGradePropProperty : ADataAttribute.AConvertProperty {
            /// <summary>
            /// Reads ball_config the same way: "12:340,13:341" becomes BallConfig {12, 340} and
            /// {13, 341}, with the first number as the picture id and the second as the name id.
            /// </summary>
            public override void To(object _Val, out object _Obj) {
                _Obj = null;
                if (!(_Val is string)) {
                    return;
                }
                string[] arrStr = (_Val as string).Split(',');
                BallConfig[] arrProp = new BallConfig[arrStr.Length];
                for (int i = 0; i < arrProp.Length; ++i) {
                    string[] tmp = arrStr[i].Split(':');
                    if (tmp.Length >= 2) {
                        arrProp[i] = new BallConfig();
                        arrProp[i].nBallPicId = int.Parse(tmp[0]);
                        arrProp[i].nBallNameId = int.Parse(tmp[1]);
                    }
                }
                _Obj = arrProp;
            }
        }
    }
}
