/*
 * One row of the dragonwar_grade table that ties a score to a battle-line level and that level's
 * icon id, with each field bound from its column by ParamProperty.
 */
using System;
using LiteExtra;
using Random = System.Random;

namespace RENLABEX.DataTemplate
{
    [CSVData("dragonwar_grade",true)]
    public class DragonVeinRatingData : AData<DragonVeinRatingData>
    {
        //龙渠战评分
        [ADataAttribute.ParamProperty("score")]
        public int score;

        //战线等级
        [ADataAttribute.ParamProperty("battle_level")]
        public int battle_level;

        //战线等级图标
        [ADataAttribute.ParamProperty("battle_level_icon")]
        public int battle_level_icon;
    }
}
