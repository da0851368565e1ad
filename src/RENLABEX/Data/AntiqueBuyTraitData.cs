/*
 * Defines AntiqueTraitType, an id with a float min and max, and the row type of the
 * antiquebuy_trait table. The five ratio columns of that table go through ConvertAntiqueBuyTrait,
 * so each of those int fields keeps only the leading id of its cell. ConvertAssignTraitProperty
 * turns "id:min:max" lists into AntiqueTraitType arrays but is not attached to any field of this
 * table. nName turns trait_name into display text.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// 一个特质的类型
    /// </summary>
    public class AntiqueTraitType
    {
        public int nId;
        /// <summary>
        /// The min and max values are floats despite the n prefix; they are parsed with the
        /// invariant culture, so "0.5" reads the same under any locale.
        /// </summary>
        public float nMinValue;
        public float nMaxValue;

    }

    /// <summary>
    /// 购买NPC特质表
    /// </summary>
    [CSVData("antiquebuy_trait")]
    public class AntiqueBuyTraitData : AData<AntiqueBuyTraitData>
    {
        #region 表格定义
        // 购买NPC类型
        [ParamProperty("type")]
        public int nType;

        // 特质名称
        [ParamProperty("trait_name")]
        public int trait_name;

        // 购买NPC结果的权重
        [ParamProperty("weight")]
        public int nWeight;

        // 特质组
        [ParamProperty("trait_group")]
        public int nTraitGroup;

        // 对于朝代的倾向性
        [ParamProperty("dynasty_ratio"), AntiqueBuyTraitData.ConvertAntiqueBuyTrait]
        public int nAntiqueDynastyType;

        // 对朝代下类型的倾向性
        [ParamProperty("type_ratio"), AntiqueBuyTraitData.ConvertAntiqueBuyTrait]
        public int nAntiqueType;

        // 对于类型下类别的倾向性1000
        [ParamProperty("category_ratio"), AntiqueBuyTraitData.ConvertAntiqueBuyTrait]
        public int nAntiqueCategoryType;

        // 对于材质的倾向性
        [ParamProperty("texture_ratio"), AntiqueBuyTraitData.ConvertAntiqueBuyTrait]
        public int nAntiqueTextureType;

        // 对于款式的倾向性
        [ParamProperty("style_ratio"), AntiqueBuyTraitData.ConvertAntiqueBuyTrait]
        public int nAntiqueStyleType;

        // 等级限制(客户端用)
        [ParamProperty("level")]
        public int level;
        #endregion

        #region 不用在表格中添加的变量
        public string nName 
        {
            get {
                // The text is looked up again on every read and is never cached.
                return CTools.GetTextByStrID(trait_name); 
            }
        }

        #endregion

        #region 转换用
        /// <summary>
        /// Keeps only the part before the first colon, e.g. "3:50" gives 3; a cell with no colon
        /// yields null.
        /// </summary>
        public class ConvertAntiqueBuyTrait : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;
                // This split keeps empty parts. A cell of "3:" gives ["3", ""] and yields 3, while
                // ":50" gives ["", "50"], so int.Parse("") throws FormatException.
                string[] strList = ((string)_Val).Split(new char[] { ':' });

                if (strList.Length > 1)
                {
                    // Everything after the first part is dropped, so "3:50:7" also gives 3; text
                    // before the colon that is not numeric throws.
                    _Obj = int.Parse(strList[0]);
                }
            }

        }

        /// <summary>
        /// Reads "id:min:max" triples and returns them as an AntiqueTraitType array, one entry per triple.
        /// </summary>
        public class ConvertAssignTraitProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                    return;

                string[] arr = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // The array is sized to the number of comma entries, not to the valid triples. For
                // example, "1:0.5:1.5,bad" gives length 2, and index 1 stays null.
                AntiqueTraitType[] arrValues = new AntiqueTraitType[arr.Length];
                for (int i = 0; i < arr.Length; i++)
                {
                    // Empty parts are removed, so "1::2" collapses to two parts and is skipped;
                    // any parts after the third are ignored.
                    string[] arrInfo = arr[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (arrInfo != null && arrInfo.Length >= 3)
                    {
                        AntiqueTraitType traitType = new AntiqueTraitType();
                        int nId = 0;
                        // A non-integer id skips the entry quietly, but bad min or max text makes
                        // float.Parse throw.
                        if (int.TryParse(arrInfo[0], out nId))
                        {
                            traitType.nId = nId;
                            traitType.nMinValue = float.Parse(arrInfo[1], System.Globalization.CultureInfo.InvariantCulture);
                            traitType.nMaxValue = float.Parse(arrInfo[2], System.Globalization.CultureInfo.InvariantCulture);
                            arrValues[i] = traitType;
                        }
                    }
                }
                _Obj = arrValues;
            }
        }
        #endregion
    }
}
