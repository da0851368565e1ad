/*
 * Holds the client's list of sacrifice instruments, built from server message 2637, and applies
 * level-up results to that list. SetAllData replaces the whole list and sorts it by instrument id.
 * SetFaQiUpgrade and SetSkillUpgrade find entries by id and update them only when the reply
 * reports success. Each FaQiItemInfo keeps its level, a skill-to-level map, a property-to-value
 * map and a property list for each skill. Upgrades add level deltas from the FaQiEquipUpgradeData
 * table, and skill upgrades replace a skill's properties with rows from the FaQiSkillData table.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using message;


namespace RENLABEX.Game
{
    /// <summary>
    /// 数据结构
    /// </summary>
    public class FaQiMainInfo
    {
        /// <summary>
        /// Kept in ascending id order after SetAllData; FaQiAllList exposes this same list
        /// instance, not a copy.
        /// </summary>
        private List<FaQiItemInfo> lt_faQiAllLists = new List<FaQiItemInfo>();

        public List<FaQiItemInfo> FaQiAllList
        {
            get
            {
                return lt_faQiAllLists;
            }
        }


        /// <summary>
        /// 获取法器数据
        /// </summary>
        public FaQiItemInfo GetFaQiItemByID(int id)
        {
            // Linear scan that returns the first entry with a matching id. It returns null when
            // the id is absent or SetAllData has not run yet.
            for (int i = 0; i < lt_faQiAllLists.Count; i++)
            {
                if (id == lt_faQiAllLists[i].m_faqiID)
                {
                    return lt_faQiAllLists[i];
                }
            }
            return null;
        }

        /**************服务器返回法器信息处理和法器升级*********************/
        public void SetAllData(SSacrificeInstrumentInfoMsg2637 obj)
        {
            // Full replacement: instruments missing from the new message disappear from the list.
            lt_faQiAllLists.Clear();
            for (int i = 0; i < obj.sacrificeInfos.Count; i++)
            {
                FaQiItemInfo item = new FaQiItemInfo(obj.sacrificeInfos[i]);
                lt_faQiAllLists.Add(item);
            }
            // Sorts in ascending id order; List.Sort is unstable, so the relative order of entries
            // with equal ids is not defined.
            lt_faQiAllLists.Sort(FaQiSort);

        }
        /// <summary>
        /// Compares by id only; for example, ids 3 and 7 give -1, so id 3 comes first.
        /// </summary>
        public int FaQiSort(FaQiItemInfo a, FaQiItemInfo b)
        {
            if (a.m_faqiID > b.m_faqiID)
            {
                return 1;
            }
            else if (a.m_faqiID < b.m_faqiID)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The new skill level is stored under obj.skillId, but the replacement property list is
        /// looked up under TheOneID. Every entry whose id matches is updated, and nothing changes
        /// when result is false.
        /// </summary>
        public void SetSkillUpgrade(SSkillLeveUpResultMsg2641 obj, int TheOneID)
        {
            if (obj.result)
            {
                for (int i = 0; i < lt_faQiAllLists.Count; i++)
                {
                    if (lt_faQiAllLists[i].m_faqiID == obj.sacrificeId)
                    {
                        lt_faQiAllLists[i].SetSkillLevel(obj.skillId, obj.newLevel);
                        lt_faQiAllLists[i].SetSkillProp(TheOneID, obj.newLevel);
                    }
                }
            }
        }
        /// <summary>
        /// The level is stored first, and then the table deltas for that new level are added on top
        /// of the current property values.
        /// </summary>
        public void SetFaQiUpgrade(SStrengthenSacrificeResultMsg2639 obj)
        {
            if (obj.result)
            {
                for (int i = 0; i < lt_faQiAllLists.Count; i++)
                {
                    if (lt_faQiAllLists[i].m_faqiID == obj.sacrificeId)
                    {
                        lt_faQiAllLists[i].SetFaQiLevel(obj.newLevel);
                        lt_faQiAllLists[i].AddFaQiProp(obj.newLevel);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 所有法器的数据
    /// </summary>
    public class FaQiItemInfo
    {
        public int m_faqiID;                                     //唯一ID
        public int m_faqiLevel;                                  //法器等级
        public Dictionary<int, int> m_faqiSkills = new Dictionary<int, int>();   /* 法器技能技能ID和等级*/
        public Dictionary<int, int> m_faqiProp = new Dictionary<int, int>(); //法器升级属性值
        /// <summary>
        /// Keyed by skill id; each value is the skill's list of property id and value pairs, and it
        /// is always replaced as a whole, never merged.
        /// </summary>
        public Dictionary<int, List<IdAndIntValue>> m_faqiSkillProp = new Dictionary<int, List<IdAndIntValue>>();   //技能升级值

        public FaQiItemInfo(SacrificeInfo infos)
        {
            m_faqiID = infos.sacrificeId;
            m_faqiLevel = infos.levelVaue;
            m_faqiSkills.Clear();
            m_faqiSkillProp.Clear();
            m_faqiProp.Clear();
            // The constructor makes two passes over the same skill list: the first fills the level
            // map and the second fills the per-skill property lists.
            for (int i = 0; i < infos.sacrificeSkillInfos.Count; i++)
            {
                FaQiSkillInfo(infos.sacrificeSkillInfos[i]);
            }
            for (int i = 0; i < infos.sacrificeSkillInfos.Count; i++)
            {
                FaQiSkillProp(infos.sacrificeSkillInfos[i]);
            }
            // When a property id appears twice, the later value overwrites the earlier one,
            // because the server values are taken as totals.
            for (int i = 0; i < infos.sacrificeProps.Count; i++)
            {
                if (!m_faqiProp.ContainsKey(infos.sacrificeProps[i].SacrificePropId))
                {
                    m_faqiProp.Add(infos.sacrificeProps[i].SacrificePropId, infos.sacrificeProps[i].propValue);
                }
                else
                {
                    m_faqiProp[infos.sacrificeProps[i].SacrificePropId] = infos.sacrificeProps[i].propValue;
                }
            }
        }
        /******************处理服务器返回的数据 开始*******************/
        /// <summary>
        /// 获记录法器技能等级
        /// </summary>
        public void FaQiSkillInfo(SacrificeSkillInfo info)
        {
            // A skill id repeated in the message keeps its last level.
            if (!m_faqiSkills.ContainsKey(info.skillId))
            {
                m_faqiSkills.Add(info.skillId, info.skillLevel);
            }
            else
            {
                m_faqiSkills[info.skillId] = info.skillLevel;
            }
        }
        /// <summary>
        /// 技能属性列表
        /// </summary>
        public void FaQiSkillProp(SacrificeSkillInfo info)
        {
            // A fresh list is built on each call and replaces any earlier list for the skill.
            List<IdAndIntValue> skillList = new List<IdAndIntValue>();
            for (int i = 0; i < info.sacrificeSkillProps.Count; i++)
            {
                IdAndIntValue sa = new IdAndIntValue();
                sa.nID = info.sacrificeSkillProps[i].SacrificePropId;
                sa.nValue = info.sacrificeSkillProps[i].propValue;
                skillList.Add(sa);
            }

            if (!m_faqiSkillProp.ContainsKey(info.skillId))
            {
                m_faqiSkillProp.Add(info.skillId, skillList);
            }
            else
            {
                m_faqiSkillProp[info.skillId] = skillList;
            }
        }
        /******************处理服务器返回的数据 结束*******************/
        public void SetFaQiLevel(int level)
        {
            m_faqiLevel = level;
        }
        /// <summary>
        /// 增加法器属性
        /// </summary>
        public void AddFaQiProp(int level)
        {
            // The values are additive rather than replaced. For example, property 5 at 100 with a
            // level row of 5:+20 becomes 120, and running this twice for the same level adds the
            // delta twice. A level missing from the table, or a row with no property list, changes
            // nothing.
            FaQiEquipUpgradeData data;
            if (AData<FaQiEquipUpgradeData>.Dict.TryGetValue(level, out data))
            {
                if (data.lt_Porps != null)
                {
                    for (int i = 0; i < data.lt_Porps.Count; i++)
                    {
                        if (m_faqiProp.ContainsKey(data.lt_Porps[i].nID))
                        {
                            m_faqiProp[data.lt_Porps[i].nID] += data.lt_Porps[i].nValue;
                        }
                        else
                        {
                            m_faqiProp.Add(data.lt_Porps[i].nID, data.lt_Porps[i].nValue);
                        }
                    }
                }

            }

        }
        /// <summary>
        /// 设置法器技能等级
        /// </summary>
        public void SetSkillLevel(int skillID, int SkillLevel)
        {
            if (m_faqiSkills.ContainsKey(skillID))
            {
                m_faqiSkills[skillID] = SkillLevel;
            }
            else
            {
                m_faqiSkills.Add(skillID, SkillLevel);
            }
        }
        public void SetSkillProp(int skillID, int skillLevel)
        {
            FaQiSkillData skillData;
            if (AData<FaQiSkillData>.Dict.TryGetValue(skillID, out skillData))
            {
                List<IdAndIntValue> skillList = new List<IdAndIntValue>();
                // The table rows are indexed from zero by level, so level 3 reads SkillUp_Prop(2).
                skillList =  skillData.SkillUp_Prop(skillLevel - 1);
                if (skillList.Count >= 0)
                {
                    if (m_faqiSkillProp.ContainsKey(skillID))
                    {
                        m_faqiSkillProp[skillID] = skillList;
                    }
                    else
                    {
                        m_faqiSkillProp.Add(skillID, skillList);
                    }
                }
            }
        }
        /// <summary>
        /// 获取法器技能等级
        /// </summary>
        public int GetFaQiSkillLevel(int id)
        {
            // Returns 0 for a skill that this instrument does not have.
            foreach (KeyValuePair<int, int> sk in m_faqiSkills)
            {
                if (sk.Key == id)
                    return sk.Value;
            }
            return 0;
        }
    }
}
