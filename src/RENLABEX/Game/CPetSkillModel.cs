/*
 * Two small client models for pet skills: a random skill tied to a slot position, and a leader
 * skill with a level. Each keeps only ids and resolves its config row from the AData dictionaries
 * on first read, caching the result. CPetLeaderSkillModel also resolves its buff through that row
 * and builds description text by evaluating the template expression with its skill level.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 精灵的随机技能数据
    /// </summary>
    public class CPetSkillModel
    {
        public int nSkillId;
        public int nSkillPos;
        PetSkillData aData = null;
        public PetSkillData TempLate
        {
            get
            {
                if (aData == null)
                {
                    // If the id is missing, TryGetValue leaves the cache null, so the next read
                    // tries the lookup again.
                    AData<PetSkillData>.Dict.TryGetValue(nSkillId, out aData);
                }
                return aData;
            }
        }

        public CPetSkillModel(GhostPetRandomSkill info)
        {
            nSkillId = info.randomSkillId;
            nSkillPos = info.position;
        }

        public CPetSkillModel(int _nSkillId,int position)
        {
            nSkillId = _nSkillId;
            nSkillPos = position;
        }
        /// <summary>
        /// 设置随机技能
        /// </summary>
        public void SetUp(int _nSkillID)
        {
            nSkillId = _nSkillID;
            // Clearing the cache makes the next TempLate read load the row for the new id.
            aData = null;
        }
    }
    /// <summary>
    /// 精灵技能数据
    /// </summary>
    public class CPetLeaderSkillModel
    {
        public int nSkillId;
        public int nSkillLevel;
        PetLeaderSkillData aData = null;
        BuffTemplate aBuffData = null;
        public PetLeaderSkillData TempLate
        {
            get
            {
                if (aData == null)
                {
                    AData<PetLeaderSkillData>.Dict.TryGetValue(nSkillId, out aData);
                }
                return aData;
            }
        }
        public BuffTemplate BuffTempLate
        {
            get
            {
                // The buff is looked up only once a skill row exists, using that row's
                // nSkillBuffId.
                if (aBuffData == null && TempLate != null)
                {
                    AData<BuffTemplate>.Dict.TryGetValue(TempLate.nSkillBuffId, out aBuffData);
                }
                return aBuffData;
            }
        }

       
        public CPetLeaderSkillModel(int _nSkillId)
        {
            nSkillId = _nSkillId;
            // The level starts at 1 until SetUp applies the level from GhostPetSkill. SetUp
            // changes only the level, not the id.
            nSkillLevel = 1;
        }
        public void SetUp(GhostPetSkill info)
        {
            nSkillLevel = info.skillLevel;
        }

        public string GetSkillDepict(bool bBattleDepict = false)
        {
            if (TempLate == null)
            {
                // Without a config row, both description variants return an empty string.
                return "";
            }
            if (bBattleDepict)
            {
                // bBattleDepict picks the battle text id instead of the normal one. Both variants
                // bind nSkillLevel to caster.captainskilllevel in the expression.
                return CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(TempLate.nBattleSkillDepict), 1, null, "caster.captainskilllevel", this.nSkillLevel);
            }
            else
            {
                return CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(TempLate.nSkillDepict), 1, null, "caster.captainskilllevel", this.nSkillLevel);
            }
        }
    }
}
