/*
 * Describes soul upgrade rows from "pet_soul_upgrade", keyed in Dict by soul id times 100 plus
 * level. Each of the three static helpers computes that key and reads the row for the current
 * level. One returns the row's upgrade cost, one adds an allPowerfulPatch item to that cost, and
 * one returns the row itself.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    /// <summary>
    /// 武魂升级表。描述武魂升级相关信息的数据表。
    /// </summary>
    [CSVData("pet_soul_upgrade" , true)]
    public class PetSoulUpgradeData : AData<PetSoulUpgradeData>
    {
        [ParamProperty(@"soul_id")]
        public int               nSoulId;

        [ParamProperty(@"fortified_lv")]
        public int               nSoulLevel;

        [ConvertIdAndIntValue]
        [ParamProperty(@"fortified_attribute")]
        public List<IdAndIntValue> arrFortifiedAttribute;

        [ConvertIdAndIntValue]
        [ParamProperty(@"fortified_consume")]
        public List<IdAndIntValue> arrSoulUpgradeNeed; 

        [ParamProperty("patch")]
        public int               allPowerfulPatch; 

        public static  List<IdAndIntValue>GetNextLevelItemNeed(int soulId , int curLevel)
        {
            PetSoulUpgradeData pData = null;

            // Soul 12 at level 7 reads key 1207, so curLevel must stay below 100 to keep keys
            // distinct. A missing row or an empty cost returns null, not an empty list.
            if(PetSoulUpgradeData.Dict.TryGetValue(soulId * 100 + curLevel , out pData) && pData != null)
            {
                if(pData.arrSoulUpgradeNeed != null && pData.arrSoulUpgradeNeed.Count > 0)
                    return pData.arrSoulUpgradeNeed;
            }

            return null;
        } 
        
        public static List<IdAndIntValue> GetNextLevelAllPowerfulNeed(int soulId , int curLevel)
        {
            List<IdAndIntValue> outVO = new List<IdAndIntValue>();

            PetSoulUpgradeData pData = null;

            if(PetSoulUpgradeData.Dict.TryGetValue(soulId * 100 + curLevel , out pData))
            {
                // With a patch configured, returns a new list of the row's costs followed by a
                // patch item whose count copies the first cost's count. For example, costs
                // [(501,3)] with patch 900 give [(501,3),(900,3)].
                if(pData.arrSoulUpgradeNeed != null && pData.arrSoulUpgradeNeed.Count > 0 && pData.allPowerfulPatch != 0)
                {
                    IdAndIntValue patch = new IdAndIntValue();
                    patch.nID = pData.allPowerfulPatch;
                    patch.nValue = pData.arrSoulUpgradeNeed[0].nValue;

                    outVO.AddRange(pData.arrSoulUpgradeNeed);
                    outVO.Add(patch);

                    return outVO;
                }
                else if(pData.allPowerfulPatch == 0)
                {
                    if(pData.arrSoulUpgradeNeed != null && pData.arrSoulUpgradeNeed.Count > 0)
                        return pData.arrSoulUpgradeNeed;
                    
                }
            }

            return null;
        }
        
        public static PetSoulUpgradeData GetPetSoulCurLevelData( int nSoulId , int nCurLevel)
        {
            PetSoulUpgradeData data = null;

            // Returns null when no row exists for that key.
            PetSoulUpgradeData.Dict.TryGetValue(nSoulId * 100 + nCurLevel, out data);
    
            return data;
        }
        
    }
}
