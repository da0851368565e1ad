/*
 * Maps a "pet_formation" row of level, attribute blocks, upgrade materials, level-up attributes
 * and level-up costs. The separator characters ';', ',' and ':' are passed to the converter
 * attribute of propertyBlock, and ',' and ':' to that of propertyMaterial.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("pet_formation")]
    public class PetFormationData : AData<PetFormationData>
    {
        // 等级
        [ParamProperty("level")]
        public int  level;
        // 属性块
        [ParamProperty("property_block")]
        [ConvertListListIdAndValue(';', ',', ':')]
        public List<List<IdAndIntValue>>  propertyBlock;
        // 可进阶材料
        [ParamProperty("property_material")]
        [ConvertIntArrayArray(',', ':')]
        public int[][] propertyMaterial;
        // 等级提升属性
        [ParamProperty("levelup_property")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> levelUpProperty;
        // 等级提升消耗
        [ParamProperty("levelup_consume")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> levelUpConsume;
        
    }
}
