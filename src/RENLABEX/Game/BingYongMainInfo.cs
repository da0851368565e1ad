/*
 * Holds one client-side record built from a message.BingYongInfo: an id, a level id, an equipment
 * id list and a BingYongStaus value. The base and level table rows are looked up in AData
 * dictionaries on first read and cached. LevelUpBingYong moves the level id to the level row's
 * down_id and drops the cached row. The unlock and skill checks compare the level id with the base
 * row's first SkillList entry, and the equipment queries match listed ids against
 * BingYongEquipData rows.
 */
using System.Collections.Generic;
using LiteExtra;
using System;
using System.Text;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Game
{
    public class BingYongMainInfo
    {
        int bingYongId;
        int bingYongLevelId;
        /// <summary>
        /// The message constructor replaces this empty list with info.equipIds; only the
        /// parameterless constructor keeps it.
        /// </summary>
        List<int> bingYongEquips = new List<int>();

        private BingYongStaus eCurBingYongStaus;
        private BingYongSkillStaus eCurBingYongSkillStaus;

        public BingYongStaus CurBingYongStaus
        {
            set { eCurBingYongStaus = value; }
            get { return eCurBingYongStaus; }
        }

        public BingYongSkillStaus CurBingYongSkillStaus
        {
            set { eCurBingYongSkillStaus = value; }
            get { return eCurBingYongSkillStaus; }
        }

        public int BingYongId
        {
            get { return bingYongId; }
        }

        public int BingYongLevelId
        {
            get { return bingYongLevelId; }
        }

        public List<int> BingYongEquips
        {
            get { return bingYongEquips; }
        }

        BingYongBaseData m_bingYongBaseData;
        public BingYongBaseData CurBingYongBaseData
        {
            get
            {
                // A miss leaves the field null, so the lookup repeats on every read until a row
                // exists; bingYongId is set only in the message constructor, so this cache is
                // never cleared.
                if (m_bingYongBaseData == null)
                {
                    AData<BingYongBaseData>.Dict.TryGetValue(bingYongId, out m_bingYongBaseData);
                }

                return m_bingYongBaseData;
            }
        }

        BingYongLevelData m_bingYongLevelData;
        public BingYongLevelData CurBingYongLevelData
        {
            get
            {
                // Cached per level id, so code that changes bingYongLevelId must null this field,
                // as LevelUpBingYong does, or reads return the previous level's row.
                if (m_bingYongLevelData == null)
                {
                    AData<BingYongLevelData>.Dict.TryGetValue(bingYongLevelId, out m_bingYongLevelData);
                }

                return m_bingYongLevelData;
            }
        }

        /// <summary>
        /// A levelId of 0 gives UnActive whatever bExpedition is; any other level lets the flag
        /// choose Expedition or Active.
        /// </summary>
        public BingYongMainInfo(message.BingYongInfo info, bool bExpedition)
        {
            bingYongId = info.id;
            bingYongLevelId = info.levelId;
            bingYongEquips = info.equipIds;

            if (info.levelId == 0)
            {
                eCurBingYongStaus = BingYongStaus.UnActive;
                return;
            }

            if (bExpedition)
            {
                eCurBingYongStaus = BingYongStaus.Expedition;
            }
            else
            {
                eCurBingYongStaus = BingYongStaus.Active;
            }
        }

        public bool BingYongCanActive()
        {
            if (eCurBingYongStaus == BingYongStaus.UnActive)
            {
                return true;
            }

            return false;
        }

        public BingYongMainInfo()
        {
        }

        /// <summary>
        /// Needs a base row for bingYongId; the level id becomes that row's initial_level.
        /// </summary>
        public void UnLockBingYong()
        {
            bingYongLevelId = CurBingYongBaseData.initial_level;
            eCurBingYongStaus = BingYongStaus.Active;
        }

        /// <summary>
        /// A down_id of 0 leaves everything unchanged. Example: if row 101 has down_id 102, the
        /// level id becomes 102 and the next CurBingYongLevelData read fetches row 102.
        /// </summary>
        public void LevelUpBingYong()
        {
            if (CurBingYongLevelData.down_id != 0)
            {
                bingYongLevelId = CurBingYongLevelData.down_id;
                m_bingYongLevelData = null;
            }
        }

        /// <summary>
        /// Needs at least one SkillList entry; with nValue 5 this is true only at level id 6.
        /// </summary>
        public bool ActiveBingYong()
        {
            return bingYongLevelId == CurBingYongBaseData.SkillList[0].nValue + 1;
        }

        /// <summary>
        /// With nValue 5, level ids 5 and higher return true.
        /// </summary>
        public bool ActiveSkill()
        {
            return bingYongLevelId >= CurBingYongBaseData.SkillList[0].nValue;
        }

        /// <summary>
        /// Adding an id already present, or removing one not present, does nothing, so this path
        /// adds no repeats.
        /// </summary>
        public void UpdateBingYongEquip(int EquipID, bool isAdd)
        {
            if (bingYongEquips.Contains(EquipID))
            {
                if (!isAdd)
                {
                    bingYongEquips.Remove(EquipID);
                }
            }
            else
            {
                if (isAdd)
                {
                    bingYongEquips.Add(EquipID);
                }
            }
        }

        /// <summary>
        /// Returns the first match in list order; ids without a table row are skipped, and null
        /// means no match.
        /// </summary>
        public BingYongEquipData GetBingYongEquipBySortAndType(int sort, int type)
        {
            BingYongEquipData data;
            for (int i = 0; i < bingYongEquips.Count; i++)
            {
                if (AData<BingYongEquipData>.Dict.TryGetValue(BingYongEquips[i], out data))
                {
                    if (data.sort == sort && data.equipment_position == type)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns ids, in list order, in a new list each call; ids without a table row are left
        /// out.
        /// </summary>
        public List<int> GetCurQualityEquipList(int sortIndex)
        {
            List<int> tempList = new List<int>();

            BingYongEquipData data;
            for (int i = 0; i < bingYongEquips.Count; i++)
            {
                if (AData<BingYongEquipData>.Dict.TryGetValue(BingYongEquips[i], out data))
                {
                    if (data != null)
                    {
                        if (data.sort == sortIndex)
                        {
                            tempList.Add(BingYongEquips[i]);
                        }
                    }
                }
            }

            return tempList;
        }

        /// <summary>
        /// When ActiveSkill is true the text for 90175902 is used; otherwise the level row keyed by
        /// the skill's nValue supplies grade and level texts, joined and passed into text 90175900,
        /// and a missing row gives an empty string.
        /// </summary>
        public string ActiveLevelStr()
        {
            StringBuilder info = new StringBuilder();

            int skillLevel = CurBingYongBaseData.SkillList[0].nValue;

            if (ActiveSkill())
            {
                info.Append(CTools.GetTextByStrID(90175902));
            }
            else
            {
                BingYongLevelData data = null;
                if (AData<BingYongLevelData>.Dict.TryGetValue(skillLevel, out data))
                {
                    string grade = CTools.GetTextByStrID(data.by_grade);
                    string level = CTools.GetTextByStrID(data.by_lvl_text);
                    string text = grade + level;
                    info.Append(CTools.GetTextByStrID(90175900, text));
                }
            }

            return info.ToString();
        }

        public void ChangeBingYongUseStatus(BingYongStaus useStatus)
        {
            eCurBingYongStaus = useStatus;
        }

        /// <summary>
        /// True only when the level row exists and its by_rank_unlike equals 1.
        /// </summary>
        public bool BingYongCanGrade()
        {
            if (null == CurBingYongLevelData)
                return false;

            if (CurBingYongLevelData.by_rank_unlike == 1)
                return true;

            return false;
        }

        /// <summary>
        /// Takes the first suit_tag entry's nID without comparing values; a null or empty list
        /// gives 0.
        /// </summary>
        public int GetSuitTabMinIndex()
        {
            List<IdAndIntValue> temp = CurBingYongBaseData.suit_tag;

            if (temp != null && temp.Count > 0)
            {
                return temp[0].nID;
            }

            return 0;
        }

        /// <summary>
        /// Reads the last entry instead; a one-entry list gives the same nID as GetSuitTabMinIndex.
        /// </summary>
        public int GetSuitTabMaxIndex()
        {
            List<IdAndIntValue> temp = CurBingYongBaseData.suit_tag;

            if (temp != null && temp.Count > 0)
            {
                int MaxIndex = temp.Count - 1;
                return temp[MaxIndex].nID;
            }

            return 0;
        }
    }
}
