/*
 * Decodes the packed string and int-pair columns of a temp_strengthen row into per-level lookups.
 * Apart from IsLvNeedAdvance and GetAllSkills, each query follows one pattern. If its private
 * dictionary is still null, it creates the dictionary, fills it from the raw column and then calls
 * itself once; the second call answers from the dictionary. Each dictionary is assigned before
 * parsing, so a blank or broken column is parsed only once and later calls get the empty result.
 * Changes to the raw fields after the first call are never seen. IsLvNeedAdvance scans its array
 * on every call instead of caching.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Data {
    /// <summary>
    /// temp_strengthen
    /// </summary>
    [CSVDataAttribute("temp_strengthen")]
    public class FuncTemplateStrengthenData : AData<FuncTemplateStrengthenData> {
        [ADataAttribute.ParamProperty("name")]
        public int nName;

        [ADataAttribute.ParamProperty("icon")]
        public int nIcon = -1;

        /// <summary>
        /// IsLvNeedAdvance reads this as [level, value] pairs and matches only rows with exactly
        /// two numbers.
        /// </summary>
        [ADataAttribute.ParamProperty("level_character")]
        [ConvertIntArrayArray(new char[] { ',', ':' })]
        public int[][] arrLevelInfoArr;

        /// <summary>
        /// Raw text for GetUpgradeOrAdvanceConsume, in the form level#itemId:count,itemId:count,
        /// with groups separated by semicolons.
        /// </summary>
        [ADataAttribute.ParamProperty("upgrade_consume")]
        public string strConsume;

        /// <summary>
        /// GetUnLockCondition reads this as [key, value] pairs; rows that aren't exactly two
        /// numbers are logged and dropped.
        /// </summary>
        [ADataAttribute.ParamProperty("upgrade_condition")]
        [ConvertIntArrayArray(new char[] { ',', ':' })]
        public int[][] arrLevelUpgradeCondition;

        /// <summary>
        /// Raw text for GetProperties: level#id:value,... groups separated by semicolons, with
        /// values parsed as invariant-culture floats.
        /// </summary>
        [ADataAttribute.ParamProperty("upgrade_property")]
        public string strUpgradeProperty = "";

        /// <summary>
        /// Raw text for GetSkills: level,skillId:skillId groups separated by semicolons, with a
        /// comma rather than # between the level and the ids.
        /// </summary>
        [ADataAttribute.ParamProperty("activate_skill_group")]
        public string strActiveSkillGroup = "";

        /// <summary>
        /// Raw text for GetMaxFailNum: comma-separated entries of exactly four colon parts, of
        /// which only the first (the level) and the fourth are read.
        /// </summary>
        [ADataAttribute.ParamProperty("advance_ratio")]
        public string strAdvanceRatio;

        [ADataAttribute.ParamProperty("upgrade_condition_text")]
        public int nUnlockNoticeId;

        #region
        /// <summary>
        /// Caches for the lookup methods. Null means the column hasn't been parsed yet, and each
        /// cache is built at most once per instance.
        /// </summary>
        private Dictionary<int, List<int>> m_dicLvSkills;
        private Dictionary<int, int> m_dicUpgradeCondition;
        private Dictionary<int, List<ItemNeed>> m_dicLvConsumeNeed;
        private Dictionary<int, List<IdAndFloatValue>> m_dicLvProperties;
        private Dictionary<int, int> m_dicMaxFailNum;
        #endregion

        /// <summary>
        /// 判断该等级的提升是否需要进阶，返回进阶需要的等级，没有就返回-1
        /// </summary>
        /// <param name="nLv"></param>
        /// <returns></returns>
        public int IsLvNeedAdvance(int nLv) {
            // A level of zero or below, or a missing or empty array, returns -1 without scanning.
            if (nLv <= 0 || arrLevelInfoArr == null || arrLevelInfoArr.Length == 0) {
                return -1;
            }

            // The first matching pair wins. With pairs {10, 11} and {20, 21}, a call with 20
            // returns 21 and a call with 15 returns -1.
            for (int i = 0; i < arrLevelInfoArr.Length; i++) {
                if (arrLevelInfoArr[i] != null && arrLevelInfoArr[i].Length == 2) {
                    if (arrLevelInfoArr[i][0] == nLv) {
                        return arrLevelInfoArr[i][1];
                    }
                }
            }

            return -1;
        }
        /// <summary>
        /// 获取升级或者进阶消耗
        /// 返回的list可能为空
        /// </summary>
        /// <param name="_nLv"></param>
        /// <returns></returns>
        public List<ItemNeed> GetUpgradeOrAdvanceConsume(int _nLv) {
            // On the cached path the stored list itself is returned, so a caller that changes it
            // changes what later calls get. A level with no entry gives null.
            if (m_dicLvConsumeNeed != null) {
                if (m_dicLvConsumeNeed.ContainsKey(_nLv)) {
                    return m_dicLvConsumeNeed[_nLv];
                }
                return null;
            }

            // Created before parsing, so an empty strConsume, or one with no usable groups, leaves
            // an empty cache and later calls return null at once.
            m_dicLvConsumeNeed = new Dictionary<int, List<ItemNeed>>();
            if (string.IsNullOrEmpty(strConsume)) {
                return null;
            }

            // RemoveEmptyEntries drops blanks left by doubled or trailing separators. For
            // "1#1001:5,1002:2;2#1001:8", level 1 gets items (1001, 5) and (1002, 2), and level 2
            // gets (1001, 8).
            string[] arrPerInfo = strConsume.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrPerInfo == null || arrPerInfo.Length == 0) {
                return null;
            }

            for (int i = 0; i < arrPerInfo.Length; i++) {
                string[] arrLvAndInfo = arrPerInfo[i].Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // A group must split on # into exactly a level and an item list; anything else is
                // logged with iId and skipped.
                if (arrLvAndInfo == null || arrLvAndInfo.Length != 2) {
                    BLog.E("analysis consume data fail error 1 with id: " + iId);
                    continue;
                }

                // A non-numeric level is logged and its group skipped, so the rest still parses.
                int iLv = -1;
                if (!int.TryParse(arrLvAndInfo[0], out iLv)) {
                    BLog.E("analysis consume data fail error 1 with id: " + iId);
                    continue;
                }
                if (string.IsNullOrEmpty(arrLvAndInfo[1])) {
                    BLog.E("analysis consume data fail error 2 with id: " + iId);
                    continue;
                }

                string[] arrConsumeArr = arrLvAndInfo[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrConsumeArr == null || arrConsumeArr.Length == 0) {
                    BLog.E("analysis consume data fail error 3 with id: " + iId);
                    continue;
                }

                List<ItemNeed> ltConsume = null;
                for (int k = 0; k < arrConsumeArr.Length; k++) {
                    if (string.IsNullOrEmpty(arrConsumeArr[k])) {
                        BLog.E("analysis consume data fail error 3 with id: " + iId);
                        continue;
                    }

                    string[] arrIdAndNum = arrConsumeArr[k].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // An item must be exactly id:count; any other item is logged and left out, and
                    // the rest of the group is kept.
                    if (arrIdAndNum == null || arrIdAndNum.Length != 2) {
                        BLog.E("analysis consume data fail error 4 with id: " + iId);
                        continue;
                    }
                    ItemNeed cItemNeed = new ItemNeed();
                    // A non-numeric item id or count throws here, unlike the malformed-shape
                    // cases that only log and skip.
                    cItemNeed.nItemDataID = int.Parse(arrIdAndNum[0]);
                    cItemNeed.nNumber = int.Parse(arrIdAndNum[1]);

                    if (ltConsume == null) {
                        ltConsume = new List<ItemNeed>();
                    }
                    ltConsume.Add(cItemNeed);
                }
                // Only groups with at least one item are stored. Each level may occur only once in
                // the column, because Dictionary.Add throws on a repeated level.
                if(ltConsume != null && ltConsume.Count > 0) {
                    m_dicLvConsumeNeed.Add(iLv, ltConsume);
                }
            }

            // The dictionary is no longer null, so this call takes the cached path.
            return GetUpgradeOrAdvanceConsume(_nLv);
        }

        /// <summary>
        /// Lazily parses strUpgradeProperty into per-level id/value lists. For example,
        /// "5#101:1.5,102:20" gives level 5 the pairs (101, 1.5) and (102, 20). Like the consume
        /// lookup, it returns the cached list, or null for an unknown level.
        /// </summary>
        public List<IdAndFloatValue> GetProperties(int _nLv) {
            if (m_dicLvProperties != null) {
                if (m_dicLvProperties.ContainsKey(_nLv)) {
                    return m_dicLvProperties[_nLv];
                }
                return null;
            }

            m_dicLvProperties = new Dictionary<int, List<IdAndFloatValue>>();
            ConvertStringArr convertFirst = new ConvertStringArr(';');
            string[] arrGroups = null;
            object objHelp = null;
            convertFirst.To(strUpgradeProperty, out objHelp);
            arrGroups = (string[])objHelp;
            // With nothing to parse it logs once, and the empty cache makes later calls return
            // null without logging again.
            if (arrGroups == null || arrGroups.Length == 0) {
                BLog.E("parse upgrade_property error, in cvs: temp_strengthen!");
                return null;
            }

            convertFirst = null;
            convertFirst = new ConvertStringArr('#');
            ConvertStringArr convertSec = new ConvertStringArr(',');
            for (int i = 0; i < arrGroups.Length; i++) {
                objHelp = null;
                string[] arrLvAndInfo = null;
                convertFirst.To(arrGroups[i], out objHelp);
                arrLvAndInfo = (string[])objHelp;
                if (arrLvAndInfo == null || arrLvAndInfo.Length != 2) {
                    BLog.E("parse upgrade_property error 1, length is incorrect!");
                    continue;
                }
                int nLv = -1;
                // A non-numeric level drops its group without a log entry.
                if (!int.TryParse(arrLvAndInfo[0], out nLv)) {
                    continue;
                }

                convertSec.To(arrLvAndInfo[1], out objHelp);
                string[] arrIdAndValues = (string[])objHelp;
                List<IdAndFloatValue> ltFloatValue = new List<IdAndFloatValue>();
                for (int k = 0; k < arrIdAndValues.Length; k++) {
                    objHelp = null;
                    string[] arrIdValue = null;
                    ConvertStringArr convertThird = new ConvertStringArr(':');
                    convertThird.To(arrIdAndValues[k], out objHelp);
                    arrIdValue = (string[])objHelp;
                    if (arrIdValue == null || arrIdValue.Length != 2) {
                        BLog.E("parse upgrade_property error 2, length is incorrect!");
                        continue;
                    }
                    int nId = 0;
                    float floValue = 0.0f;
                    // A pair whose id or value won't parse is dropped without a log. The invariant
                    // culture reads a decimal point the same under every system locale.
                    if (int.TryParse(arrIdValue[0], out nId) && float.TryParse(arrIdValue[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out floValue)) {
                        IdAndFloatValue cFloatValue = new IdAndFloatValue();
                        cFloatValue.nID = nId;
                        cFloatValue.fValue = floValue;
                        ltFloatValue.Add(cFloatValue);
                    }
                }
                // A level whose pairs all failed is logged and left out, so it reads as null. A
                // repeated level makes Add throw.
                if (ltFloatValue.Count <= 0) {
                    BLog.E("parse upgrade_property error 3, property is empty with lv: " + nLv);
                    continue;
                }
                m_dicLvProperties.Add(nLv, ltFloatValue);
            }
            return GetProperties(_nLv);
        }
        /// <summary>
        /// Returns every skill id from all stored levels up to and including _nLv, joined in the
        /// dictionary's enumeration order, as a new list on each call. It returns null if no stored
        /// level is that low. With "1,3001:3002;10,3003", level 5 gives [3001, 3002] and level 10
        /// gives [3001, 3002, 3003].
        /// </summary>
        public List<int> GetSkills(int _nLv) {
            if (m_dicLvSkills != null) {
                List<int> ltSkills = null;
                foreach (var variable in m_dicLvSkills) {
                    if (variable.Key <= _nLv) {
                        if (ltSkills == null) {
                            ltSkills = new List<int>();
                        }
                        ltSkills.AddRange(variable.Value);
                    }
                }

                return ltSkills;
            }

            m_dicLvSkills = new Dictionary<int, List<int>>();
            ConvertStringArr convertFirst = new ConvertStringArr(';');
            string[] arrGroups = null;
            object objHelp = null;
            convertFirst.To(strActiveSkillGroup, out objHelp);
            arrGroups = (string[])objHelp;
            // An empty column returns null, and the empty cache makes later calls return null as
            // well.
            if (arrGroups == null || arrGroups.Length == 0) {
                return null;
            }
            convertFirst = null;
            convertFirst = new ConvertStringArr(',');

            for (int i = 0; i < arrGroups.Length; ++i) {
                objHelp = null;
                string[] arrLvAndInfo = null;
                convertFirst.To(arrGroups[i], out objHelp);
                arrLvAndInfo = (string[])objHelp;
                if (arrLvAndInfo == null || arrLvAndInfo.Length != 2) {
                    BLog.E("parse activate_skill_group error 1, length is incorrect!");
                    continue;
                }
                int nLv = -1;
                if (!int.TryParse(arrLvAndInfo[0], out nLv)) {
                    continue;
                }
                ConvertStringArr convertSec = new ConvertStringArr(':');
                objHelp = null;
                string[] arrIdInfo = null;
                convertSec.To(arrLvAndInfo[1], out objHelp);
                arrIdInfo = (string[])objHelp;
                if (arrIdInfo == null || arrIdInfo.Length == 0) {
                    BLog.E("parse activate_skill_group error 2, length is incorrect!");
                    continue;
                }
                List<int> ltSkillId = new List<int>();
                for (int j = 0; j < arrIdInfo.Length; j++) {
                    int nSkillId = 0;
                    // Non-numeric skill ids are skipped quietly; a group left with no ids is
                    // logged and dropped.
                    if (int.TryParse(arrIdInfo[j], out nSkillId)) {
                        ltSkillId.Add(nSkillId);
                    }
                }
                if (ltSkillId.Count <= 0) {
                    BLog.E("parse upgrade_property error 3, property is empty with lv: " + nLv);
                    continue;
                }
                // If a level repeats, the first group is kept and later ones are ignored.
                if (!m_dicLvSkills.ContainsKey(nLv)) {
                    m_dicLvSkills.Add(nLv, ltSkillId);
                }
            }

            return GetSkills(_nLv);
        }

        /// <summary>
        /// 获取从起始等级一直到最高等级的技能
        /// </summary>
        /// <returns></returns>
        public List<int> GetAllSkills() {
            // With int.MaxValue every stored level qualifies, so this joins all groups.
            return GetSkills(int.MaxValue);
        }

        /// <summary>
        /// Builds the key-to-value map from arrLevelUpgradeCondition once and returns that same
        /// dictionary on every call. It is never null: a missing array gives an empty map. Callers
        /// share the dictionary, so any change they make stays.
        /// </summary>
        public Dictionary<int,int> GetUnLockCondition() {
            if (m_dicUpgradeCondition != null) {
                return m_dicUpgradeCondition;
            }

            m_dicUpgradeCondition = new Dictionary<int, int>();
            if (arrLevelUpgradeCondition != null) {
                for (int i = 0; i < arrLevelUpgradeCondition.Length; i++) {
                    if (arrLevelUpgradeCondition[i] == null || arrLevelUpgradeCondition[i].Length != 2) {
                        BLog.E("parse temp_strengthen error 2!");
                        continue;
                    }
                    // The first pair for a key wins; later duplicates are dropped without a log.
                    if (!m_dicUpgradeCondition.ContainsKey(arrLevelUpgradeCondition[i][0])) {
                        m_dicUpgradeCondition.Add(arrLevelUpgradeCondition[i][0], arrLevelUpgradeCondition[i][1]);
                    }
                }
            }

            return GetUnLockCondition();
        }
        /// <summary>
        /// Returns the fourth part of the advance_ratio entry whose first part equals _nLv, or 0
        /// when there is no such entry. For "10:5000:100:3", a call with 10 returns 3.
        /// </summary>
        public int GetMaxFailNum(int _nLv) {
            if (m_dicMaxFailNum != null) {
                if (m_dicMaxFailNum.ContainsKey(_nLv)) {
                    return m_dicMaxFailNum[_nLv];
                }
                return 0;
            }

            m_dicMaxFailNum = new Dictionary<int, int>();
            ConvertStringArr convertFirst = new ConvertStringArr(',');
            string[] arrConditions = null;
            object objHelp = null;
            convertFirst.To(strAdvanceRatio, out objHelp);
            arrConditions = (string[])objHelp;
            if (arrConditions == null || arrConditions.Length == 0) {
                return 0;
            }

            convertFirst = null;
            convertFirst = new ConvertStringArr(':');
            for (int i = 0; i < arrConditions.Length; i++) {
                objHelp = null;
                string[] arrCondition = null;
                convertFirst.To(arrConditions[i], out objHelp);
                arrCondition = (string[])objHelp;
                // Entries without exactly four parts are logged and skipped; an entry whose level
                // or fourth part isn't numeric is dropped silently.
                if (arrCondition == null || arrCondition.Length != 4) {
                    BLog.E("parse advance_ratio error , length is incorrect!");
                    continue;
                }

                int nLv = -1;
                if (!int.TryParse(arrCondition[0], out nLv)) {
                    continue;
                }
                int nMaxFailNum = -1;
                if(!int.TryParse(arrCondition[3], out nMaxFailNum)) {
                    continue;
                }
                // The first entry for a level wins.
                if (!m_dicMaxFailNum.ContainsKey(nLv)) {
                    m_dicMaxFailNum.Add(nLv, nMaxFailNum);
                }
            }

            return GetMaxFailNum(_nLv);
        }
    }
}
