/*
 * Defines data rows filled from a JSON table, where each field tagged with a TemplateProperty key
 * takes the value of that column. Read-only properties turn the raw values into what callers use.
 * The localized properties read the current language from the game master on every access, so a
 * language change shows on the next read without reloading. Int resource ids become path strings
 * through SourceData.GetSourcePath, and the effect-list strings become int arrays through
 * ConvertIntArrayProperty on first read. PramValueBase holds the parameter block stored in the
 * pram field and resolves its model id the same way.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    /// <summary>
    /// A keyed string value, plus a float ratio that has no column key of its own.
    /// </summary>
    public class DescribeValue
    {
        /// <summary>
        /// Every member has an explicit number, so reordering the members does not change the
        /// values they map to.
        /// </summary>
        public enum EType
        {
            None = 0,
            Integer = 1,    ///< 整数类型
            Float = 2,      ///< 浮点数类型
            Bool = 3,       ///< 布尔型
            Id = 4,      ///< id型
        }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        [DataMaster.TemplateProperty("value")]
        ///<描述值
        public string value = "";

        /// <summary>
        /// Unlike value, this carries no column attribute, so its only value in this class is the
        /// initializer 0.
        /// </summary>
        public float FloatRatio = 0;
    }

    /// <summary>
    /// Buff or effect template loaded from JSON; localized fields are picked by the current game
    /// language.
    /// </summary>
    [JSONData("z_effectmodel")]
    public class BuffTemplate : AData<BuffTemplate>
    {
        /// <summary>
        /// Only Null has an explicit value and the rest count up from it, so Nope18 is 18, Size is
        /// 19, Nope20 is 20 and Max is 21. Inserting a member before Max shifts every later value
        /// by one.
        /// </summary>
        public enum EType
        {
            Null = 0,      ///< 没用的类型

            Nope1,         ///< 没用的类型
            Nope2,         ///< 没用的类型
            Nope3,         ///< 没用的类型
            Nope4,         ///< 没用的类型
            Nope5,         ///< 没用的类型
            Nope6,         ///< 没用的类型
            Nope7,         ///< 没用的类型
            Nope8,         ///< 没用的类型
            Nope9,         ///< 没用的类型
            Nope10,         ///< 没用的类型
            Nope11,         ///< 没用的类型
            Nope12,         ///< 没用的类型
            Nope13,         ///< 没用的类型
            Nope14,         ///< 没用的类型
            Nope15,         ///< 没用的类型
            Nope16,         ///< 没用的类型
            Nope17,         ///< 没用的类型
            Nope18,         ///< 没用的类型
            Size,           /// < 没用的类型
            Nope20,         ///< 没用的类型


            Max,           ///< 最大值
        }

        /// <summary>
        /// Pause takes the implicit value 1.
        /// </summary>
        public enum E_AnimatorControllerType
        {
            None = 0,
            Pause,
        }
        // 对应id
        [DataMaster.TemplateProperty("id")]
        public int id;       // id
        [DataMaster.TemplateProperty("effOnUI")]
        public int effOnUI;
        [DataMaster.TemplateProperty("namei18n")]
        public string namei18n = "";     ///<事件名称
        [DataMaster.TemplateProperty("namei18n_en")]
        public string namei18n_en = "";     ///<事件名称
        [DataMaster.TemplateProperty("namei18n_th")]
        public string namei18n_th = "";     ///<泰语
        [DataMaster.TemplateProperty("namei18n_vn")]
        public string namei18n_vn = "";     ///<南越语
        /// <summary>
        /// Languages other than the four listed give an empty string.
        /// </summary>
        public string namei18nByLanguage
        {
            get
            {
                // The language is read from the game master singleton each time and nothing is
                // cached, so the result always follows the language at the moment of the call.
                var curLan = RENLABEX.Game.CGameMaster.Instance.CurLanguage;
                switch (curLan)
                {
                    case E_Language.E_Chinese:
                        return namei18n;
                    case E_Language.E_English:
                        return namei18n_en;
                    case E_Language.E_ThaiLanguage:
                        return namei18n_th;
                    case E_Language.E_Vietnamese:
                        return namei18n_vn;
                    default:
                        return "";
                }
            }
        }
        [DataMaster.TemplateProperty("rpdesci18n_zh")]
        public string rpdesci18n_zh = "";     ///<奥义中文描述
        [DataMaster.TemplateProperty("rpdesci18n_en")]
        public string rpdesci18n_en = "";     ///<奥义外文描述
        [DataMaster.TemplateProperty("rpdesci18n_th")]
        public string rpdesci18n_th = "";     ///<泰语描述
        [DataMaster.TemplateProperty("rpdesci18n_vn")]
        public string rpdesci18n_vn = "";     ///<南越语描述
        /// <summary>
        /// Uses the same language switch as namei18nByLanguage but reads the rpdesci18n columns,
        /// whose Chinese field has a _zh suffix. Unlisted languages give an empty string.
        /// </summary>
        public string rpdesci18n
        {
            get
            {
                var curLan = RENLABEX.Game.CGameMaster.Instance.CurLanguage;
                switch (curLan)
                {
                    case E_Language.E_Chinese:
                        return rpdesci18n_zh;
                    case E_Language.E_English:
                        return rpdesci18n_en;
                    case E_Language.E_ThaiLanguage:
                        return rpdesci18n_th;
                    case E_Language.E_Vietnamese:
                        return rpdesci18n_vn;
                    default:
                        return "";
                }
            }
        }
        [DataMaster.TemplateProperty("name")]
        public string name = "";
        [DataMaster.TemplateProperty("desci18n_zh")]
        public MutiLanguageData desci18n_zh;     ///<描述
        [DataMaster.TemplateProperty("desci18n_en")]
        public MutiLanguageData desci18n_en;     ///<描述
        [DataMaster.TemplateProperty("desci18n_th")]
        public MutiLanguageData desci18n_th;     ///<泰语描述
        [DataMaster.TemplateProperty("desci18n_vn")]
        public MutiLanguageData desci18n_vn;     ///<南越语描述
        /// <summary>
        /// Unlike the name and rpdesc properties, this returns null, not an empty string, when the
        /// language is unlisted or its text is missing.
        /// </summary>
        public string desci18n
        {
            get
            {
                var curLan = RENLABEX.Game.CGameMaster.Instance.CurLanguage;
                switch (curLan)
                {
                    case E_Language.E_Chinese:
                        // Both the wrapper and its value are checked, so a missing column or an
                        // empty wrapper falls through to the final null instead of throwing.
                        if (desci18n_zh != null && desci18n_zh.value != null)
                            return desci18n_zh.value;
                        break;
                    case E_Language.E_English:
                        if (desci18n_en != null && desci18n_en.value != null)
                            return desci18n_en.value;
                        break;
                    case E_Language.E_ThaiLanguage:
                        if (desci18n_th != null && desci18n_th.value != null)
                            return desci18n_th.value;
                        break;
                    case E_Language.E_Vietnamese:
                        if (desci18n_vn != null && desci18n_vn.value != null)
                            return desci18n_vn.value;
                        break;
                    default:
                        break;
                }
                return null;
            }
        }
        [DataMaster.TemplateProperty("icon")]
        public int icon;      ///<事件图标 
        public string IconPath
        {
            get
            {
                // Computed on every read, with no caching of the path.
                return SourceData.GetSourcePath(icon);
            }
        }
        [DataMaster.TemplateProperty("hide")]
        public int hide = 0;       ///< 是否隐藏 1隐藏(状态面板不显示)
        [DataMaster.TemplateProperty("showPanel")]
        public int showPanel = 0;    // 是否显示类型（0-常规buff，1-顶部特殊显示，2-常规且图标置灰，3-不显示）

        [DataMaster.TemplateProperty("effid")]
        public int effid;      ///<特效类 UI特效部分
        /// <summary>
        /// Despite its name, this returns the path string that GetSourcePath produces from effid,
        /// not an int id.
        /// </summary>
        public string nEffectID
        {
            get
            {
                return SourceData.GetSourcePath(effid);
            }
        }
        /// <summary>
        /// Tagged with ParamProperty and no key, unlike the TemplateProperty fields around it.
        /// </summary>
        [ADataAttribute.ParamProperty()]
        public int type;    // buff类型
        [DataMaster.TemplateProperty("ttype")]
        public int ttype;      ///<统计buffICON显示类型值 1、vip 2、鉴宝 3、限时 4、帮派 5、野外 6、组队 7、剧情
        [DataMaster.TemplateProperty("ctype")]
        public int ctype;      ///<插入位置  负数插入到现有的列表前面 正数插入到现有列表的后面
        [DataMaster.TemplateProperty("seffect")]
        public string seffect = "";    ///<持续性特效ID
        /// <summary>
        /// Cache for arrBodyEffectID. Null means it has not been parsed yet.
        /// </summary>
        private int[] _arrBodyEffectID;

        /// <summary>
        /// Parsed from seffect on first read and cached; if the conversion yields null, it is tried
        /// again on every read.
        /// </summary>
        public int[] arrBodyEffectID
        {
            get
            {
                if (_arrBodyEffectID == null)
                {
                    var convertModel = new ADataAttribute.ConvertIntArrayProperty();
                    object seffectInt;
                    convertModel.To(seffect, out seffectInt);
                    // The cast assumes the converter yields an int[] or null. Any other object
                    // type would throw InvalidCastException here.
                    _arrBodyEffectID = (int[])seffectInt;
                }
                return _arrBodyEffectID;
            }
        }
        [DataMaster.TemplateProperty("ownerBattleSeffect")]
        public string ownerBattleSeffect = "";    ///<战斗持续性特效
        private int[] _arrOwnerBattleSeffect;

        /// <summary>
        /// Uses the same lazy pattern as arrBodyEffectID, parsing ownerBattleSeffect. Once a
        /// non-null array is cached, later changes to the string are not picked up.
        /// </summary>
        public int[] arrOwnerBattleEffectID
        {
            get
            {
                if (_arrOwnerBattleSeffect == null)
                {
                    var convertModel = new ADataAttribute.ConvertIntArrayProperty();
                    object seffectInt;
                    convertModel.To(ownerBattleSeffect, out seffectInt);
                    _arrOwnerBattleSeffect = (int[])seffectInt;
                }
                return _arrOwnerBattleSeffect;
            }
        }

        /// <summary>
        /// The column key ends in a space, so the data column must be named with that trailing
        /// space to be read.
        /// </summary>
        [DataMaster.TemplateProperty("enemyBattleSeffect ")]
        public string enemyBattleSeffect;    ///<战斗持续性特效
        /// <summary>
        /// Cache for arrEnemyBattleEffectID. Unlike the other two effect strings,
        /// enemyBattleSeffect has no empty-string default, so it is null until a value is assigned
        /// and the converter then receives null.
        /// </summary>
        private int[] _arrEnemyBattleSeffect;
        public int[] arrEnemyBattleEffectID
        {
            get
            {
                if (_arrEnemyBattleSeffect == null)
                {
                    var convertModel = new ADataAttribute.ConvertIntArrayProperty();
                    object seffectInt;
                    convertModel.To(enemyBattleSeffect, out seffectInt);
                    _arrEnemyBattleSeffect = (int[])seffectInt;
                }
                return _arrEnemyBattleSeffect;
            }
        }
        /// <summary>
        /// Has no property attribute, so it keeps 0 unless set elsewhere; only 1 counts as true.
        /// </summary>
        public int isconnecteffect = 0;
        public bool bIsConnectEffect
        {
            get
            {
                return isconnecteffect == 1;
            }
        }
        [DataMaster.TemplateProperty("gd")]
        public string gd = "";   ///<特效结束连接打击点
        [DataMaster.TemplateProperty("rescid")]
        public int rescid;    ///<材质替换ID
        /// <summary>
        /// Returns the path for rescid, resolved on each read like IconPath.
        /// </summary>
        public string nMaterialId
        {
            get
            {
                return SourceData.GetSourcePath(rescid);
            }
        }
        /// <summary>
        /// Declared as an int array directly, whereas the seffect columns are stored as strings and
        /// parsed into arrays on demand.
        /// </summary>
        [DataMaster.TemplateProperty("reid")]
        public int[] reid;     ///<替换
        [DataMaster.TemplateProperty("sact")]
        public string sact = "";   ///<开始动画
        [DataMaster.TemplateProperty("cact")]
        public string cact = "";   ///<动画持续到结束
        [DataMaster.TemplateProperty("ptype")]
        public int ptype;     ///<参数类型
        [DataMaster.TemplateProperty("pvalue")]
        public int pvalue;     ///<参数值
        [DataMaster.TemplateProperty("pvalue2")]
        public int pvalue2;     ///<参数值
        [DataMaster.TemplateProperty("pram")]
        public PramValueBase pram;    ///<参数-----重头戏
    }

    /// <summary>
    /// Parameter block stored in BuffTemplate.pram, with its own keyed columns.
    /// </summary>
    public class PramValueBase
    {
        [DataMaster.TemplateProperty("modelId")]
        public int modelId;        ///<建模ID
        /// <summary>
        /// Returns the resource path for modelId rather than the id itself, resolved on every read.
        /// </summary>
        public string nMoudleID
        {
            get
            {
                return SourceData.GetSourcePath(modelId);
            }
        }
        [DataMaster.TemplateProperty("fold")]
        public float fold;        ///<模型大小

    }
}
