/*
 * Describes one skill record tagged with the "z_skillmodel" JSONData key, with getters that turn
 * its raw ints and strings into enums, flags and int arrays. SkillStageList entries in stageList
 * describe the stages of a cast in order. Targeting runs through IsAimRight, which checks the
 * target's state and selectability, then calls IsRightAimByCamp and IsRightAimBySpriteType, then
 * applies player-versus-player level and mode rules read from CGameMaster. GetDirectDistance picks
 * a reach from area_type and the pram area data. Several getters cache their result on first read,
 * so a later change to the source field is not seen once the cache is filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Data
{
    using TemplateProperty = DataMaster.TemplatePropertyAttribute;

    [JSONData("z_skillmodel")]
    public class SkillTemplate : AData<SkillTemplate>
    {

        /// <summary>
        ///     技能的效果类型
        /// </summary>
        public enum EType
        {
            /// <summary> 主动释放技能 </summary>
            Manual = 0,
            /// <summary> 被动技能 </summary>
            Passive = 1,
            /// <summary> 触发技能 </summary>
            Trigger = 2,
            /// <summary> 持续技能 </summary>
            Pipline = 3,
            /// <summary> 瞬时技能 </summary>
            Moment = 4,
            /// <summary> 无效 </summary>
            None = 5
        }
        /// <summary>
        /// Values are implicit (EHandsUp 0, ECasting 1, EHandsBack 2) and are reached by casting
        /// the stageType int in eStageType with no range check, so an out-of-range int gives an
        /// unnamed enum value.
        /// </summary>
        public enum TStageType
        {
            EHandsUp,
            ECasting,
            EHandsBack,
        }

        public enum EMoveMode
        {
            NoMove = 0, Assault = 1, Flash = 2, FallBack = 3, Preshoot = 4, None = 5
        }

        /// <summary>
        /// One stage of a cast; SkillTemplate.stageList holds these in order, and bLastStage
        /// identifies the final one by reference.
        /// </summary>
        public class SkillStageList
        {
            [TemplateProperty("stageType")]
            public int stageType;
            public TStageType eStageType {
                get { return (TStageType) stageType; }
            }

            [TemplateProperty("timeLenBean")]
            public MathValueData timeLenBean;

            /// <summary>
            /// Writes a ratio of 0.001 onto the stored timeLenBean before returning it, so the
            /// ratio stays on the field for every later reader as well; a null timeLenBean is
            /// returned as null untouched.
            /// </summary>
            public MathValueData fTimeLength {
                get {
                    if (timeLenBean != null) {
                        timeLenBean.fRatio = 0.001f;
                    }
                    return timeLenBean;
                }
            }

            // 移动方式
            [TemplateProperty("shiftType")]
            public int shiftType;
            // 0-没有移动 1-冲刺 2-闪现 3-后移 4-步前移 5-无效
            public EMoveMode eMoveMode {
                get { return (EMoveMode) shiftType; }
            }

            [TemplateProperty("shiftLenBean")]
            public MathValueData shiftLenBean;

            [TemplateProperty("shiftTimeBean")]
            public MathValueData shiftTimeBean;

            /// <summary>
            /// Writes the same 0.001 ratio as fTimeLength onto shiftTimeBean, which keeps it for
            /// later reads.
            /// </summary>
            public MathValueData fMoveTime {
                get {
                    shiftTimeBean.fRatio = 0.001f;
                    return shiftTimeBean;
                }
            }

            // 阶段中是否能造成伤害啥的
            [TemplateProperty("hurt")]
            public int hurt;
            /// <summary>
            /// Any nonzero hurt counts as true, negative values included.
            /// </summary>
            public bool bHurt {
                get {
                    return hurt != 0;
                }
            }

            /// <summary>
            /// Compares by reference, so only the exact object held in the last slot of
            /// aSkill.stageList counts. An empty stageList returns false.
            /// </summary>
            public bool bLastStage(SkillTemplate aSkill)
            {
                if (aSkill == null) {
                    return false;
                }
                if (aSkill.stageList == null || aSkill.stageList.Length == 0) {
                    return false;
                }
                if (aSkill.stageList[aSkill.stageList.Length-1] == this) {
                    return true;
                }
                return false;
            }

            /// <summary>
            ///     释放此技能的不同阶段，特效位置需要不同调整
            /// </summary>
            [TemplateProperty("effectPosAdjust")]
            public string effectPosAdjust;
            private int[] m_arrEffectPosAdjust;

            /// <summary>
            /// Parses effectPosAdjust on first read: split on commas with empty entries dropped,
            /// each entry converted with Convert.ToInt32, so "10,,-5" gives {10, -5}. When the
            /// string is null or empty the cache stays null, so every read retries and returns
            /// null. Once filled, the array is kept even if effectPosAdjust changes.
            /// </summary>
            public int[] arrEffectPosAdjust
            {
                get {
                    if (m_arrEffectPosAdjust == null) {
                        if (!string.IsNullOrEmpty(effectPosAdjust)) {
                            string[] arrString = effectPosAdjust.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (arrString != null) {
                                if (arrString.Length != 0) {
                                    m_arrEffectPosAdjust = new int[arrString.Length];
                                    for (int i = 0; i < m_arrEffectPosAdjust.Length; i++) {
                                        m_arrEffectPosAdjust[i] = System.Convert.ToInt32(arrString[i]);
                                    }
                                }
                            }
                        }
                    }
                    return m_arrEffectPosAdjust;
                }
            }
        };

        [TemplateProperty("id")]
        public int id;
        [TemplateProperty("namei18n")]
        public string namei18n;

        [TemplateProperty("namei18n_en")]
        public string namei18n_en;

        [TemplateProperty("namei18n_th")]
        public string namei18n_th;

        [TemplateProperty("namei18n_vn")]
        public string namei18n_vn;
        /// <summary>
        /// Picks the name field for CGameMaster.Instance.CurLanguage on each read; any language
        /// outside the four cases yields an empty string rather than falling back to namei18n.
        /// </summary>
        public string namei18nByLanguage
        {
            get {
                switch (CGameMaster.Instance.CurLanguage) {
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
        [TemplateProperty("name")]
        public string name;
        [TemplateProperty("desci18n_zh")]
        public MutiLanguageData desci18n_zh;
        [TemplateProperty("desci18n_en")]
        public MutiLanguageData desci18n_en;
        [TemplateProperty("desci18n_th")]
        public MutiLanguageData desci18n_th;
        [TemplateProperty("desci18n_vn")]
        public MutiLanguageData desci18n_vn;
        /// <summary>
        /// Same language switch as namei18nByLanguage, but reads .value from the matching
        /// MutiLanguageData field.
        /// </summary>
        public string desci18n
        {
            get {
                switch (CGameMaster.Instance.CurLanguage) {
                    case E_Language.E_Chinese:
                        return desci18n_zh.value;
                    case E_Language.E_English:
                        return desci18n_en.value;
                    case E_Language.E_ThaiLanguage:
                        return desci18n_th.value;
                    case E_Language.E_Vietnamese:
                        return desci18n_vn.value;
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        ///     技能种类
        /// </summary>
        [TemplateProperty("type")]
        public int type;
        /// <summary>
        /// Casts type directly; values outside 0 to 5 produce unnamed EType values.
        /// </summary>
        public EType eType {
            get { return (EType) this.type; }
        }

        [TemplateProperty("normalSkill")]
        public int normalSkill;
        /// <summary>
        /// True for any nonzero normalSkill.
        /// </summary>
        public bool bNormalSkill {
            get { return this.normalSkill != 0; }
        }

        /// <summary>
        ///     技能的攻击类型是 施放技能更具技能种类来定
        /// </summary>
        [TemplateProperty("attacktype")]
        public int attacktype;

        [TemplateProperty("distanceType")]
        public int distanceType;//技能范围类型  距离设置 0是近距离 1是远距离

        /// <summary>
        /// Values match the attacktype ints read by target_camp; IsRightAimByCamp treats any value
        /// outside this list the same as All.
        /// </summary>
        public enum ETargetCamp//攻击类型
        {
            All = 0, //攻击任意对象
            Self = 1, //攻击自己
            AllAlliances = 2, //可攻击自己和盟友
            OtherAlliances = 3, //可攻击其他盟友
            Enemy = 4, //可攻击敌对对象
            None = 5, //无效
        }

        /// <summary>
        /// Derived from attacktype, not from a field of its own name, so editing attacktype changes
        /// which camps the skill may hit.
        /// </summary>
        public ETargetCamp target_camp {
            get { return (ETargetCamp)attacktype; }
        }

        public enum ESkillDistanceType//技能范围类型  距离设置 0是近距离 1是远距离   2是守塔的技能
        {
            ShortRange = 0, //近距离
            LongRange = 1, //远距离
            TowerSkill = 2, //塔防模式守塔技能
        }

        /// <summary>
        /// Casts distanceType with no range check; for example 2 maps to TowerSkill.
        /// </summary>
        public ESkillDistanceType SkillDistanceType
        {
            get { return (ESkillDistanceType)distanceType; }
        }

        /// <summary>
        ///     施放技能的类型是与种类无关的，可多种类型的技能组合而成
        /// </summary>
        [TemplateProperty("targettype")]
        public int[] targettype;

        /// <summary>
        /// IsRightAimBySpriteType has cases for All through Organ only; TemplateID, Bomb, Snack and
        /// None have no case there and so never match a target.
        /// </summary>
        public enum ETargetType
        {
            All = 0, Role = 1, NormalMonster = 2, EliteMonster = 3, Boss = 4, Organ = 5, Bomb = 6, Snack = 7,
            TemplateID = 8,
            None = 9
        }

        /// <summary>
        /// Public cache for target_types; it is filled once from targettype and not rebuilt, so it
        /// keeps the first conversion even if targettype is replaced.
        /// </summary>
        public ETargetType[] arrTargetTypesTemp = null;
        /// <summary>
        /// Returns null while targettype is null; otherwise converts each int once, e.g. targettype
        /// {1, 4} becomes {Role, Boss}, and returns the same cached array on every later read.
        /// </summary>
        public ETargetType[] target_types {
            get {
                if (this.targettype == null) {
                    return null;
                }
                if (this.arrTargetTypesTemp == null) {
                    this.arrTargetTypesTemp = new ETargetType[this.targettype.Length];
                    for (int i = 0, imax = this.targettype.Length; i < imax; i++) {
                        this.arrTargetTypesTemp[i] = (ETargetType)this.targettype[i];
                    }
                }
                return this.arrTargetTypesTemp;
            }
        }

        /// <summary>
        ///     动作
        /// </summary>
        [TemplateProperty("canmove")]
        public MathValueData canmove;

        /// <summary>
        ///     消费类型
        /// </summary>
        [TemplateProperty("consumetype")]
        public int consumetype;

        /// <summary>
        /// Implicit values Energy 0, Health 1, None 2, matching the consumetype ints cast by
        /// consume_type.
        /// </summary>
        public enum EConsumeType
        {
            /// <summary>
            ///     消耗魔法
            /// </summary>
            Energy,
            /// <summary>
            ///     消耗体力
            /// </summary>
            Health,
            None
        }

        public EConsumeType consume_type {
            get { return (EConsumeType)this.consumetype; }
        }

        /// <summary>
        ///     数值类型
        /// </summary>
        [TemplateProperty("valuetype")]
        public int valuetype;

        /// <summary>
        /// Casts valuetype to EValueType, an enum not declared in this class.
        /// </summary>
        public EValueType consume_value_type {
            get { return (EValueType)valuetype; }
        }

        /// <summary>
        ///     消耗的职业属性id
        /// </summary>
        [TemplateProperty("specialPropertyId")]
        public int specialPropertyId;

        /// <summary>
        ///     消耗值
        /// </summary>
        [TemplateProperty("consumevalue")]
        public MathValueData consumevalue;

        /// <summary>
        ///     消耗周期
        /// </summary>
        [TemplateProperty("consumeperiod")]
        public MathValueData consumeperiod;

        /// <summary>
        ///     冷却回收方式
        /// </summary>
        [TemplateProperty("cdtype")]
        public int cdtype;

        public enum ECoolDownMethod
        {
            OnBegan = 0, OnSuccessed = 1, OnFinished = 2, None = 3
        }

        public ECoolDownMethod cooldown_method {
            get { return (ECoolDownMethod)this.cdtype; }
        }

        /// <summary>
        ///     冷却时间
        /// </summary>
        [TemplateProperty("cdtime")]
        public MathValueData cdtime;

        [TemplateProperty("commonCd")]
        public MathValueData commonCd;

        /// <summary>
        ///     释放距离
        /// </summary>
        [TemplateProperty("releaselength")]
        public MathValueData releaselength;

        /// <summary>
        /// Sets the ratio on releaselength to 1 before returning it, unlike the 0.001 used for
        /// stage times; the ratio stays written on the field.
        /// </summary>
        public MathValueData release_distance {
            get {
                this.releaselength.fRatio = 1f;
                return this.releaselength;
            }
        }

        /// <summary>
        ///     吟唱时间
        /// </summary>
        [TemplateProperty("dztime")]
        public float dztime;

        /// <summary>
        ///     摄像头动作
        /// </summary>
        [TemplateProperty("cameraActionName")]
        public string cameraActionName;
        
        [TemplateProperty("cameraFilterId")]
        public MathValueData cameraFilterId;//屏幕特效

        [TemplateProperty("battleEffect")]
        public int battleEffect;
        /// <summary>
        /// Public cache behind arrBattleEffect, filled on first read.
        /// </summary>
        public int[] m_arrBattleEffect;
        /// <summary>
        /// Converts the single battleEffect int into an array through aConvert on first read and
        /// caches it; aConvert is initialised at its declaration, so it exists before any getter
        /// runs. If the conversion leaves the array null, every read repeats it.
        /// </summary>
        public int[] arrBattleEffect {
            get {
                if (this.m_arrBattleEffect == null) {
                    this.aConvert.To(this.battleEffect, out this.m_arrBattleEffect);
                }
                return this.m_arrBattleEffect;
            }
        }

        /// <summary>
        ///     是否自动释放
        /// </summary>
        [TemplateProperty("autoRelease")]
        public int autoRelease;
        /// <summary>
        /// Any nonzero autoRelease, negatives included, enables auto release.
        /// </summary>
        public bool bAutoRelease {
            get {
                if (this.autoRelease == 0) {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        ///     技能高亮
        /// </summary>
        [TemplateProperty("heightLightBuffId")]
        public int heightLightBuffId;

        [TemplateProperty("hlNoBuffEffect")]
        public int hlNoBuffEffect;
        public bool hlNoBuffEffectBool {
            get { return this.hlNoBuffEffect != 0; }
        }

        /// <summary>
        ///     兵器成长技能的参数
        /// </summary>
        [TemplateProperty("skillArms")]
        public string skillArms = "";

        private int[] m_arrSkillArms;
        /// <summary>
        /// Parses skillArms with StringToInArray on first read. The field defaults to an empty
        /// string, which yields no entries and leaves the cache null, so the parse repeats on each
        /// read until the string has content.
        /// </summary>
        public int[] arrSkillArms {
            get {
                if (m_arrSkillArms == null) {
                    StringToInArray(skillArms, out m_arrSkillArms);
                }
                return m_arrSkillArms;
            }

        }
        /// <summary>
        ///     卦象成长技能的参数
        /// </summary>
        [TemplateProperty("skillHexagrams")]
        public string skillHexagrams = "";

        private int[] m_arrSkillHexagrams;
        /// <summary>
        /// Same lazy parse as arrSkillArms, applied to skillHexagrams.
        /// </summary>
        public int[] arrSkillHexagrams {
            get
            {
                if (m_arrSkillHexagrams == null)
                {
                    StringToInArray(skillHexagrams, out m_arrSkillHexagrams);
                }
                return m_arrSkillHexagrams;
            }

        }

        /// <summary>
        /// IsNeedAim treats the five Target-prefixed values as needing a locked target;
        /// GetDirectDistance maps each value to the pram measure it reads.
        /// </summary>
        public enum EAreaType
        {
            TargetSelect = 0,
            NoTargetSelfSphere = 1,
            TargetSphere = 2,
            TargetBetweenSelfLine = 3,
            TargetBetweenSelfFan = 4,
            TargetPointSphere = 5,
            SelfLine = 6,
            SelfFan = 7,
            Scene = 8,
            Max = 9
        }
        /// <summary>
        ///     区域类型
        /// </summary>
        [TemplateProperty("areatype")]
        public int areatype;
        public EAreaType area_type {
            get { return (EAreaType) this.areatype; }
        }

        [TemplateProperty("pram")]
        public SkillAreaInfo pram;

        [TemplateProperty("hurtmax")]
        public MathValueData hurtmax;

        [TemplateProperty("canupgrade")]
        public bool canupgrade;

        [TemplateProperty("unlock")]
        public int unlock;

        [TemplateProperty("maxlevel")]
        public int maxlevel;

        [TemplateProperty("stageList")]
        public SkillStageList[] stageList;

        [TemplateProperty("icon")]
        public int icon;

        [TemplateProperty("action")]
        public string action;

        [TemplateProperty("sjperiod")]
        public int sjperiod;

        [TemplateProperty("consumegold")]
        public int consumegold;

        /// <summary>
        /// canBreakOther and canBeBreak carry no TemplateProperty attribute, unlike the fields
        /// around them.
        /// </summary>
        public int canBreakOther;

        public int canBeBreak;

        /// <summary>
        ///     受击类型(释放类型)
        /// </summary>
        public enum EHurtType
        {
            Normal = 0, 
            Earth = 1, 
            Water = 2, 
            Fire = 3, 
            Wind = 4,
            Poison = 5,
            None = 6
        }

        [TemplateProperty("hurttype")]
        public int hurttype;
        /// <summary>
        /// Casts hurttype; values past 6 give unnamed EHurtType values.
        /// </summary>
        public EHurtType affect_hurt_type {
            get { return (EHurtType) this.hurttype; }
        }

        [TemplateProperty("zyperiod")]
        public MathValueData zyperiod;

        [TemplateProperty("se")]
        public MathValueData se;

        [TemplateProperty("selow")]
        public MathValueData selow;

        [TemplateProperty("seZhuan")]
        public MathValueData seZhuan;//兵器成长技“坚牢”里本人驻守时吟唱阶段释放的资源特效id

        [TemplateProperty("seZhuanlow")]
        public MathValueData seZhuanlow;//兵器成长技“坚牢”里本人驻守时吟唱阶段释放的低品质资源特效id

        [TemplateProperty("te")]
        public MathValueData te;

        [TemplateProperty("de")]
        public MathValueData de;

        [TemplateProperty("je")]
        public MathValueData je;

        [TemplateProperty("dds")]
        public float dds;

        [TemplateProperty("ddt")]
        public float ddt;

        [TemplateProperty("ucl")]
        public int ucl;

        [TemplateProperty("ucm")]
        public int ucm;

        [TemplateProperty("isfk")]
        public int isfk;

        [TemplateProperty("iscm")]
        public int iscm;

        [TemplateProperty("hsfk")]
        public int hsfk;

        [TemplateProperty("smallFollow")]
        public int smallFollow;

        /// <summary>
        /// Splits _Val on commas, drops empty entries and parses each with Int64.Parse before
        /// narrowing to int, so "3,,5" gives {3, 5}. _Obj is set to null first and is replaced only
        /// when at least one number was parsed, so an empty or all-comma string leaves it null. A
        /// non-numeric entry makes Int64.Parse throw a FormatException.
        /// </summary>
        public void StringToInArray(string _Val, out int[] _Obj)
        {
            _Obj = null;
            System.Type Ty = _Val.GetType();
            if (Ty != typeof(string)) {
                return;
            }

            string[] arrStr = _Val.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            List<int> arrList = new List<int>();
            foreach (string val in arrStr) {
                int tempValue = (int)System.Int64.Parse(val);
                arrList.Add(tempValue);
            }
            if (arrList.Count > 0) {
                _Obj = arrList.ToArray();
            }
        }
        
        // 特效播放方式处理
        public enum EBuffTargetType
        {
            Target = 0,
            Self = 1
        }

        public enum EBuffHitType // 有些特效一个技能不一定每段伤害都播放
        {
            SkillHit,
            BuffHit
        }
        
        /// <summary>
        ///     是否需要锁定目标
        /// </summary>
        public bool IsNeedAim()
        {
            // True for TargetSelect, TargetSphere, TargetBetweenSelfLine, TargetBetweenSelfFan and
            // TargetPointSphere; the self-centred types, Scene and Max need no aim.
            return (this.area_type == EAreaType.TargetSelect || this.area_type == EAreaType.TargetSphere || this.area_type == EAreaType.TargetBetweenSelfLine || this.area_type == EAreaType.TargetBetweenSelfFan || this.area_type == EAreaType.TargetPointSphere);
        }

        private TemplateConvertFightPropMaskProperty aConvert = new TemplateConvertFightPropMaskProperty();
        
        /// <summary>
        /// Only strictly positive values count, so zero and negatives both read as false here and
        /// in BeCanBreak.
        /// </summary>
        public bool IsCanBreakOther {
            get {
                return this.canBreakOther > 0;
            }
        }

        public bool BeCanBreak {
            get {
                return this.canBeBreak > 0;
            }
        }

        /// <summary>
        /// The resid_ and res_ getters return their short-named fields unchanged with no ratio
        /// applied, unlike fTimeLength and release_distance.
        /// </summary>
        public MathValueData resid_effect_release {
            get {
                return this.se;
            }
        }
        
        public MathValueData resid_effect_release_low {
            get
            {
                return this.selow;
            }
        }
        #region Zhuan
        public MathValueData resid_effetc_release_zhuan
        {
            get
            {
                return this.seZhuan;
            }
        }
        public MathValueData resid_effetc_release_zhuanlow
        {
            get
            {
                return this.seZhuanlow;
            }
        }
        #endregion
        public MathValueData resid_effect_location {
            get {
                return this.te;
            }
        }

        public MathValueData resid_effect_trajectory {
            get {
                return this.de;
            }
        }

        public MathValueData resid_effect_hit {
            get {
                return this.je;
            }
        }

        public float res_trajectory_fixed_speed {
            get {
                return this.dds;
            }
        }

        public float res_trajectory_fixed_time {
            get {
                return this.ddt;
            }
        }

        /// <summary>
        /// Only an exact 1 enables this and the ignore_ flags below; any other value, including 2,
        /// reads as false, unlike bHurt and bNormalSkill, which accept any nonzero value.
        /// </summary>
        public bool use_count_limit {
            get {
                return this.ucl == 1;
            }
        }

        public int use_count {
            get {
                return this.ucm;
            }
        }

        public bool ignore_bubble {
            get {
                return this.isfk == 1;
            }
        }

        public bool ignore_silence {
            get {
                return this.iscm == 1;
            }
        }

        public bool ignore_bubble_target {
            get {
                return this.hsfk == 1;
            }
        }

        /// <summary>
        ///     判断目标是否满足技能的攻击类别
        ///     攻击类别与阵营有关 maybe by IsSelf
        /// </summary>
        /// <param name="spMaybeAim"></param>
        public bool IsRightAimByCamp(CRoamSprite spMaybeAim, CRoamSprite spSkillCaster)
        {
            // Returns false before any camp rule when neither the aim nor the caster reports
            // IsSelfRelated, so two sprites unrelated to the self never pass this check.
            if (!spMaybeAim.IsSelfRelated() && !spSkillCaster.IsSelfRelated()) {
                return false;
            }

            // The camp rule comes from attacktype via target_camp. For example with Enemy, a
            // target whose GetBattleRelation differs from the caster's passes; with OtherAlliances
            // the relations must match and the SpriteIds must differ, which excludes the caster
            // itself.
            switch (this.target_camp) {
                case ETargetCamp.Self:
                    if (spMaybeAim.SpriteId == spSkillCaster.SpriteId) {
                        return true;
                    }
                    return false;
                case ETargetCamp.AllAlliances:
                    if (spMaybeAim.GetBattleRelation() == spSkillCaster.GetBattleRelation()) {
                        return true;
                    }
                    return false;
                case ETargetCamp.OtherAlliances:
                    if (spMaybeAim.GetBattleRelation() == spSkillCaster.GetBattleRelation() && spMaybeAim.SpriteId != spSkillCaster.SpriteId) {
                        return true;
                    }
                    return false;
                case ETargetCamp.Enemy:
                    if (spMaybeAim.GetBattleRelation() != spSkillCaster.GetBattleRelation()) {
                        return true;
                    }
                    return false;
                case ETargetCamp.None:
                    return false;
                case ETargetCamp.All:
                // All and any attacktype outside the listed values fall through to true.
                default:
                    return true;
            }
        }


        /// <summary>
        ///     判断技能的释放类别是否合准目标
        ///     对于UI上面 “释放技能的目标类别” 是 释放技能的吟唱阶段即时获得的
        /// </summary>
        /// <param name="spMaybeAim"></param>
        /// <returns></returns>
        public bool IsRightAimBySpriteType(CRoamSprite spMaybeAim)
        {
            // DartCar sprites pass before target_types is read, whatever the skill's target list
            // holds.
            if (spMaybeAim.SpriteType == CRoamSprite.ESpriteType.DartCar) {
                return true;
            }
            // A warflag organ is decided here alone: it passes only with a non-null DataMonster,
            // and the target list below is not consulted for it.
            if (spMaybeAim.SpriteType == CRoamSprite.ESpriteType.Organ && spMaybeAim is COrganSpriteWarflag) {
                return (spMaybeAim as COrganSpriteWarflag).DataMonster != null;
            }
            int iCheck = 0;
            // Scans target_types in order and returns on the first entry that matches; a
            // non-matching entry breaks out of the switch and the loop continues. Reaching the end
            // returns false, so an empty list matches nothing. IsAimRight returns early when
            // targettype is null, so target_types is non-null on that path.
            for (iCheck = 0; iCheck < this.target_types.Length; iCheck++) {
                switch (this.target_types[iCheck]) {
                    case ETargetType.All:
                        return true;
                    case ETargetType.Role:
                        if (spMaybeAim.SpriteType == CSprite.ESpriteType.PlayerOther || spMaybeAim.SpriteType == CSprite.ESpriteType.PlayerSelf || spMaybeAim.SpriteType == CSprite.ESpriteType.PlayerRobot) {
                            return true;
                        }
                        break;
                    case ETargetType.NormalMonster:
                        if (spMaybeAim is CMonsterSprite) {
                            CMonsterSprite spMonster = spMaybeAim as CMonsterSprite;
                            // Monster tier comes from DataMonster.eLevel; a monster with a null
                            // DataMonster matches none of the three monster types.
                            if (spMonster.DataMonster != null && spMonster.DataMonster.eLevel == MonsterData.EType.Normal) {
                                return true;
                            }
                        }
                        break;
                    case ETargetType.EliteMonster:
                        if (spMaybeAim is CMonsterSprite) {
                            CMonsterSprite spMonster = spMaybeAim as CMonsterSprite;
                            if (spMonster.DataMonster != null && spMonster.DataMonster.eLevel == MonsterData.EType.Elite) {
                                return true;
                            }
                        }
                        break;
                    case ETargetType.Boss:
                        if (spMaybeAim is CMonsterSprite) {
                            CMonsterSprite spMonster = spMaybeAim as CMonsterSprite;
                            if (spMonster.DataMonster != null && spMonster.DataMonster.eLevel == MonsterData.EType.Boss) {
                                return true;
                            }
                        }
                        break;
                    case ETargetType.Organ:
                        if (spMaybeAim is COrganSpriteBase && (spMaybeAim as COrganSpriteBase).DataMonster != null) {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        ///     判断目标是否满足技能
        /// </summary>
        /// <param name="spMaybeAim"></param>
        public bool IsAimRight(CRoamSprite spMaybeAim, CRoamSprite spSkillCaster)
        {
            if (this.targettype == null || this.targettype.Length < 0) {
                return false;
            }

            if (spMaybeAim == null || spSkillCaster == null) {
                return false;
            }

            // Targets in a safe area are rejected before any relation check.
            if (spMaybeAim.IsOnSafe)//活动安全区域不可攻击
            {
                return false;
            }

            if (!spMaybeAim.CanSelect()) {
                return false;
            }

            if (!spMaybeAim.CanBeSelect) {
                return false;
            }

            // When both sprites have PkState 3 the target is accepted here, skipping the relation,
            // camp, self-antagonism, sprite-type and level checks that follow.
            if (spMaybeAim.PkState == 3 && spSkillCaster.PkState == 3) {//进入出征等待状态
                return true;
            }

            //判断阵营
            if (spMaybeAim.GetBattleRelation() == E_BattleRelation.None) {
                return false;
            }
            if (this.IsRightAimByCamp(spMaybeAim, spSkillCaster) == false) {
                return false;
            }
            //判断自身是不是 自己
            if (spSkillCaster.BeSelf() && !spMaybeAim.IsAntagonismByOwn(CGameMaster.Instance.MoudlePlay.World.Self)) {
                return false;
            }

            //判断攻击的类型是否正确
            if (this.IsRightAimBySpriteType(spMaybeAim) == false) {
                return false;
            }
            // The block below applies only when both sides are PlayerSelf or PlayerOther;
            // PlayerRobot targets and non-player casters skip it and reach the final true.
            if (spMaybeAim.SpriteType == CRoamSprite.ESpriteType.PlayerSelf || spMaybeAim.SpriteType == CRoamSprite.ESpriteType.PlayerOther) {
                if (spSkillCaster.SpriteType == CRoamSprite.ESpriteType.PlayerOther || spSkillCaster.SpriteType == CRoamSprite.ESpriteType.PlayerSelf) {
                    CPlayerSpriteBase spPlayer = spMaybeAim as CPlayerSpriteBase;

                    // Either player below open_pk_level blocks the hit, and this runs before the
                    // mode checks, so no mode below lets a low-level player be hit by another
                    // player.
                    if (spPlayer != null && spPlayer.Level < GameConfigData.Get().open_pk_level) {
                        return false;
                    }

                    spPlayer = spSkillCaster as CPlayerSpriteBase;
                    if (spPlayer != null && spPlayer.Level < GameConfigData.Get().open_pk_level) {
                        return false;
                    }

                    // Each mode check below accepts the target outright and the first that holds
                    // decides; some also require the target's BattleRelation to be Enemy, while
                    // others accept any relation once the mode is active.
                    if (CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.world_type == 12 && spMaybeAim.BattleRelation == E_BattleRelation.Enemy) {
                        return true;
                    }
                    //跨服的时候出手攻击
                    if (CGameMaster.Instance.MoudlePlay.LogicCrossBattle.IsInCrossBattle && spMaybeAim.BattleRelation == E_BattleRelation.Enemy) {
                        return true;
                    }

                    //副本演武会的时候出手攻击
                    if (CGameMaster.Instance.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle && spMaybeAim.BattleRelation == E_BattleRelation.Enemy) {
                        return true;
                    }

                    if (CGameMaster.Instance.MoudlePlay.LogicLadder.IsInLadder && CGameMaster.Instance.MoudlePlay.LogicLadder.m_aLadderPvPingData != null && CGameMaster.Instance.MoudlePlay.LogicLadder.m_aLadderPvPingData.m_eLadderType != ELadderType.NORMAL) {
                        return true;
                    }

                    if (CGameMaster.Instance.MoudlePlay.LogicDragonVein.IsInDragonVein) {
                        return true;
                    }

                    if (E_InstanceStateType.Invadeing == CGameMaster.Instance.MoudlePlay.InstanceLogic.InstanceStateType) {
                        return true;
                    }

                    //演武战中对方是敌对的让攻击
                    if (CGameMaster.Instance.MoudlePlay.LogicSoloWar.IsInSoloWar) {
                        return true;
                    }

                    if (CGameMaster.Instance.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk()) {
                        return true;
                    }

                    if (CGameMaster.Instance.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade && spMaybeAim.BattleRelation == E_BattleRelation.Enemy) {
                        return true;
                    }

                    // Outside all those modes, a caster in PkState 0 cannot hit a target whose
                    // TempFightingState is 0 and whose E_MurderousLook value is zero or below; if
                    // any of the three conditions fails, the method falls through to true.
                    if (spSkillCaster.PkState == 0 && spMaybeAim.TempFightingState == 0 && spMaybeAim.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MurderousLook] <= 0) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        ///     正前是指直线距离，从大圈中心计算到目标中心点
        /// </summary>
        public float GetDirectDistance(SkillEnv aEnv)
        {
            // Reach chosen by area_type: TargetSelect and the default branch (Scene, Max and
            // unknown values) give a fixed 5.0; sphere, fan and self-sphere types read
            // pram.radius, line types read pram.length, each through ToFloat with 0.0f and aEnv. A
            // null pram gives 0.0 for every type that reads it.
            switch (this.area_type) {
                case EAreaType.TargetSelect:
                    return 5.0f;
                case EAreaType.TargetSphere:
                case EAreaType.TargetPointSphere:
                    if (this.pram == null) {
                        return 0.0f;
                    }
                    return this.pram.radius.ToFloat(0.0f, aEnv);
                case EAreaType.TargetBetweenSelfLine:
                case EAreaType.SelfLine:
                    if (this.pram == null) {
                        return 0.0f;
                    }
                    return this.pram.length.ToFloat(0.0f, aEnv);
                case EAreaType.TargetBetweenSelfFan:
                case EAreaType.SelfFan:
                    if (this.pram == null) {
                        return 0.0f;
                    }
                    return this.pram.radius.ToFloat(0.0f, aEnv);
                case EAreaType.NoTargetSelfSphere:
                    if (this.pram == null) {
                        return 0.0f;
                    }
                    return this.pram.radius.ToFloat(0.0f, aEnv);
                default:
                    return 5.0f;
            }
        }
    }
}
