/*
 * Describes one row of the "monster" table, with fields bound to its columns and some columns
 * parsed by dedicated converters. The text properties and most asset properties resolve ids on
 * every read. Mod and born_effect keep their lookup results in private fields. IsBelongCamp treats
 * battle_camp as a bit mask. The nested enums and converters cover career, the boss level and
 * references to monsters by id, alone or in a comma-separated list.
 */
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [System.Serializable]
    [CSVData("monster")]
    public class MonsterData : AData<MonsterData>
    {
        /// <summary>
        /// 调试用的名字，正常游戏里不会显示
        /// </summary>
        [ParamProperty("name_debug")]
        public string name_debug;

        /// <summary>
        /// 名字id
        /// </summary>
        [ParamProperty("name_id")]
        public int name_id;

        [ParamProperty("show_shadow")]
        public int show_shadow;

        /// <summary>
        /// 描述id
        /// </summary>
        [ParamProperty("des_id")]
        public int des_id;
        [ParamProperty("rpdes_id")]
        public int rpdes_id;
        [ParamProperty("icon_id")]
        public int icon_id;

        [ParamProperty("mod_id")]
        public int nMod;
        /// <summary>
        /// Cache for Mod, filled on the first lookup that finds the row.
        /// </summary>
        private SourceData aModSourceData;

        [ParamProperty("mod_size")]
        [ConvertFloatProperty(1f)]
        public float mod_size = 1;
        [ParamProperty("size")]
        [ConvertFloatProperty(1f)]
        public float size = 1;
        [ParamProperty("run_speed")]
        [ConvertFloatProperty(1f)]
        public float run_speed = 1;

        /// <summary>
        /// Has no converter attribute, unlike the floats above, so only the initialiser supplies
        /// its default of 1.
        /// </summary>
        [ParamProperty("born_time")]
        public float born_time = 1;

        /// <summary>
        /// Raw comma-separated SourceData ids that born_effect turns into paths.
        /// </summary>
        [ParamProperty("born_effect")]
        public string born_effect_id;
        /// <summary>
        /// Cache for born_effect, built on the first read and never rebuilt.
        /// </summary>
        private List<string> TempArStr;

        [ParamProperty("career")]
        [MonsterCareerConvertProperty]
        public EMonsterCareer career;

        [ParamProperty("career_icon")]
        public int career_icon_id;

        [ParamProperty("show_drops")]
        [ConvertIntArrayProperty]
        public int[] show_drops;

       
        [ParamProperty("boss")]
        [TypeConvertProperty]
        public EType eLevel;
        [ParamProperty("quality")]
        public int nQuality;
        [ParamProperty("level")]
        public int nLevel;

        [ParamProperty("standup_time")]
        public int standup_time;

        [ParamProperty("music_id")]
        public int music_id_n;
        [ParamProperty("beattack_white")]
        public int beattack_white;

       
        [ParamProperty("display_name")]
        public int display_name;

       
        [ParamProperty("display_hp")]
        public int display_hp;

        [ParamProperty("voice_death")]
        public int voice_death_id;
        [ParamProperty("legend")]
        public int _legend;

        /// <summary>
        /// 标准移动速度，1米/秒
        /// </summary>
        [ParamProperty("standard_speed")]
        public float standard_speed;

        /// <summary>
        /// 阵营
        /// </summary>
        [ParamProperty("battle_camp")]
        public int battle_camp;

        /// <summary>
        /// 子弹时间控制
        /// </summary>
        [ParamProperty("bullet_time")]
        [StateEnterConvert]
        public StateEnterData[] arrStateEnterConfig;

        /// <summary>
        /// 场景里隐藏
        /// </summary>
        [ParamProperty("legend_display")]
        [ConvertIntArry]
        public int[] arrMapHideConfig;

        /// <summary>
        /// 显示滴血数
        /// </summary>
        [ParamProperty("blood_num")]
        public int blood_num;

        /// <summary>
        ///  颜色动态变化
        /// </summary>
        [ParamProperty("color_changing")]
        [ConvertIntArrayArray(',', ':')]
        public int[][] arrColorChang;

        /// <summary>
        /// 静态碰撞体类型
        /// </summary>
        [ParamProperty("stationary_collision_shape")]
        public int nStaticColliderType;
        /// <summary>
        /// 静态碰撞体参数
        /// </summary>
        [ParamProperty("stationary_collision_para")]
        public float fStaticColliderPara;
        [ParamProperty("active_collision_shape")]
        public int nActiveColliderType;
        [ParamProperty("active_collision_para")]
        public float fActiveColliderPara;

        /// <summary>
        /// 视野范围
        /// </summary>
        [ParamProperty("view_length")]
        public float fviewLength;

        /// <summary>
        /// 怪物名字
        /// </summary>
        public string name
        {
            // Resolved on each access, so the text follows the current text table.
            get { return CTools.GetTextByStrID(name_id); }
        }

        /// <summary>
        /// 怪物描述
        /// </summary>
        public string des
        {
            get { return CTools.GetTextByStrID(des_id); }
        }

        /// <summary>
        /// 玩家入口描述
        /// </summary>
        public string rpdes
        {
            get { return CTools.GetTextByStrID(rpdes_id); }
        }


        public string icon
        {
            get
            {

                return SourceData.GetSourcePath(icon_id);
            }
        }

        public string Mod
        {
            get
            {
                // Retried on each read while no row is found, so a SourceData row loaded later is
                // still picked up.
                if (aModSourceData == null)
                    AData<SourceData>.Dict.TryGetValue(nMod, out aModSourceData);
                if (aModSourceData != null)
                    return aModSourceData.SourcePath;
                else
                    return "";
            }
        }
        public List<string> born_effect
        {
            get
            {
                if (null == TempArStr)
                {
                    TempArStr = new List<string>();
                    // Empty pieces are dropped, so "12,,15" looks up only 12 and 15.
                    string[] list = born_effect_id.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < list.Length; i++)
                    {
                        // Ids with no SourceData row are skipped, so the list can be shorter than
                        // the id list, and int.Parse throws on a non-numeric id.
                        if (AData<SourceData>.Dict.ContainsKey(int.Parse(list[i])))
                            TempArStr.Add(AData<SourceData>.Dict[int.Parse(list[i])].SourcePath);
                    }
                }
                // The same list instance comes back on every later read, so changes a caller makes
                // to it persist.
                return TempArStr;
            }
        }
        public string career_icon { get { return SourceData.GetSourcePath(career_icon_id); } }

        public string music_id
        {
            get { return SourceData.GetSourcePath(music_id_n); }
        }

        public string voice_death
        {
            get { return SourceData.GetSourcePath(voice_death_id); }
        }

        public string legend
        {
            get { return SourceData.GetSourcePath(_legend); }
        }

       /// <summary>
       /// 判断是否满足阵营条件
       /// </summary>
       /// <param name="eCamp"></param>
       /// <returns></returns>
        public bool IsBelongCamp(E_Monster_Camp eCamp)
        {
            // Tests for any shared bit, so with battle_camp 5 (binary 101) a camp of value 4
            // matches and a camp of value 2 does not.
            return 0 < (battle_camp & (int)eCamp); 
        }

        public override string ToString()
        {
            // iId is not a field of this class and is used as it stands.
            return iId + ": " + name + " - " + name_debug;
        }

        public enum EType
        {
            /// <summary>
            /// 普通
            /// </summary>
            Normal = 0,

            /// <summary>
            /// 精英
            /// </summary>
            Elite = 1,

            /// <summary>
            /// Boss
            /// </summary>
            Boss = 2,

            /// <summary>
            /// Max takes the next value after Boss, which is 3, and the named values from 4 up sit
            /// above it.
            /// </summary>
            Max,
            TownBoss = 4,
            Noraml = 5,
            er_enum_const_monster_type_light = 6,
            er_enum_const_monster_type_prime = 7,
            er_enum_const_monster_type_dire = 8,
            MonsterTypeBoss = 9,
            MonsterTypeElite = 10,
        }

        #region other class

        public enum  EMonsterCareer
        {
            None = 0,
            Human=1,
            Box=2,
            Plant=3,
            Mammals=4,
            Crawl=5,
            Puppet=6,
            Demon=7,
            Corpse=8,
            Spectre=9,
            EvilKind=10,
            Wicked=11,
        }

        public class MonsterCareerConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                // The int is cast to the enum with no range check, so 42 converts as well.
                _Obj = null;
                _Obj = (EMonsterCareer)System.Convert.ToInt32(_Val);
            }
        }

        internal class TypeConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                // Passes the integer with the bounds Normal (0) and Max (3) to LiteMath.Clamp.
                _Obj = LiteMath.Clamp(System.Convert.ToInt32(_Val), (int)EType.Normal, (int)EType.Max);
            }
        }

        /// <summary>
        /// Turns a monster id string into the loaded MonsterData row, or null when the value is not
        /// a string or the id is unknown.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string)){
                    return;
                }

                // int.Parse throws on a non-numeric string, unlike the TryParse used by the other
                // id converters.
                int intMonsterID = int.Parse((string)_Val);
                if (!Dict.ContainsKey(intMonsterID))
                {
                    return;
                }

                _Obj = Dict[intMonsterID];
            }
        }

        /// <summary>
        /// Turns a comma-separated id list into an array of monster rows, through a single
        /// ConvertProperty instance kept per converter.
        /// </summary>
        public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
        {
            MonsterData.ConvertProperty m_Convert = new MonsterData.ConvertProperty();
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }

                string[] tempArry = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // A value made only of commas or an empty string gives null, not an empty array.
                if (tempArry.Length == 0)
                {
                    return;
                }

                MonsterData[] arrBallTypes = new MonsterData[tempArry.Length];
                for (int i = 0; i < tempArry.Length; ++i) {
                    object o;
                    m_Convert.To(tempArry[i], out o);
                    // Unknown ids leave null slots, so "3,99" with no monster 99 gives [row 3,
                    // null] and keeps the array length.
                    arrBallTypes[i] = o as MonsterData;
                }

                _Obj = arrBallTypes;
            }
        }



        #endregion
    }
}
