/*
 * Holds a medal's extra property data: medal-level and union-level extra property records, an
 * int-keyed property map and an extra rank value, each null until set.
 */
using RENLABEX.Data;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    //勋章额外属性数据
    public class CExtraPropertyInfo
    {
        //额外属性
        public MedalExtraPropertyData oExtraPropertyData = null;
        public UnionMedalExtraPropertyData oUnionExtraPropertyData = null;
        public Dictionary<int, int> dic_ExtraProperty = null;
        public IdAndIntValue ExtraRankValue = null;     //额外品阶属性

    }
}
