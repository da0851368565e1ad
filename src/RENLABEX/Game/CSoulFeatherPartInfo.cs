/*
 * Holds one soul feather slot's id and level and answers upgrade questions by reading that slot's
 * WingsSoulFeatherPartData row. The row's per-level dictionaries are indexed with nLevel + 1 for
 * the next level's condition and cost, and with a given level for properties. IsCanUpgrade chains
 * three checks: the level is not at max, the wing named by the condition has reached the required
 * level, and the cost passes ItemLogic's item check.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using message;
namespace RENLABEX.Game
{
    public class CSoulFeatherPartInfo
    {
        public int nSoulFeatherId;
        public int nSoulFeatherSlotId;
        public int nLevel;

        /// <summary>
        /// Looked up by nSoulFeatherSlotId, not nSoulFeatherId. It is cached only on a hit, and
        /// SetUp clears it.
        /// </summary>
        WingsSoulFeatherPartData m_aPartData = null;
        public WingsSoulFeatherPartData PartData
        {
            get 
            {
                if (m_aPartData == null)
                {
                    AData<WingsSoulFeatherPartData>.Dict.TryGetValue(nSoulFeatherSlotId, out m_aPartData);
                }
                return m_aPartData; 
            }
        }
        public void SetUp(SoulFeatherSlot info)
        {
            nSoulFeatherId = info.soulFeatherId;
            nSoulFeatherSlotId = info.soulFeatherSlotId;
            nLevel = info.level;

            m_aPartData = null;
        }

        /// <summary>
        /// False when the row is missing, so such a part never counts as maxed for activation.
        /// </summary>
        public bool IsLevelMax
        {
            get 
            {
                if (PartData != null)
                {
                    return nLevel >= PartData.max_level;
                }
                return false;
            }
        }

        /// <summary>
        /// For example, nLevel 3 with max_level 5 looks up key 4. At or above max, or with no row,
        /// it gives null.
        /// </summary>
        public IdAndIntValue GetNextLevelCondition()
        {
            if (PartData != null && PartData.max_level > nLevel)
            {
                int nextLevel = nLevel + 1;

                if (PartData.dicLevelCondition != null)
                {
                    IdAndIntValue condition = null;
                    PartData.dicLevelCondition.TryGetValue(nextLevel, out condition);
                    return condition;
                }
            }
            return null;
        }
        public List<IdAndIntValue> GetNextLevelCost()
        {
            if (PartData != null && PartData.max_level > nLevel)
            {
                int nextLevel = nLevel + 1;

                if (PartData.dicLevelCost != null)
                {
                    List<IdAndIntValue> cost = null;
                    PartData.dicLevelCost.TryGetValue(nextLevel, out cost);
                    return cost;
                }
            }
            return null;
        }

        /// <summary>
        /// The condition's nID is used as a wing id and nValue as the minimum wing level. A missing
        /// condition, wing or level gives false, so a next level without a condition entry can
        /// never be upgraded.
        /// </summary>
        public bool IsConditionSatisfy()
        {
            IdAndIntValue condition = GetNextLevelCondition();
            if (condition != null)
            {
                int nWingId = condition.nID;
                CLogicWing.CWingInfo aInfo = CGameMaster.Instance.MoudlePlay.LogicWing.GetWing(nWingId);
                if (aInfo != null && aInfo.Level >= condition.nValue)
                {
                    return true;
                }
            }
            return false;
        }
        public bool IsCanUpgrade()
        {
            if (!IsLevelMax && IsConditionSatisfy())
            {
                List<IdAndIntValue> nextLevelCost = GetNextLevelCost();
                return CGameMaster.Instance.MoudlePlay.ItemLogic.CheckConsumeItemEnough(nextLevelCost);
            }
            return false;
        }

        /// <summary>
        /// Takes the level explicitly. It gives null when there is no row, no property dictionary
        /// or no entry for that level.
        /// </summary>
        public List<IdAndIntValue> GetLevelProps(int _nLevel)
        {
            if (PartData != null && PartData.dicLevelProps != null)
            {
                List<IdAndIntValue> props = null;
                PartData.dicLevelProps.TryGetValue(_nLevel, out props);
                return props;
            }
            return null;
        }
    }
}
