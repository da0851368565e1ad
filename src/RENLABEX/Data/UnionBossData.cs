/*
 * Maps one row of the union boss table onto fields by column name. The award_clt_show string
 * passes through the nested converter, which builds a list of drop entries. When each entry gets
 * its item id, it looks up the matching ItemBaseData record at once, so the item info is ready for
 * the UI.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("unionboss")]
    public class UnionBossData : AData<UnionBossData>
    {
        [ParamProperty("monster_id")]
        public int monster_id; //怪物id

        [ParamProperty("difficult")]
        public int difficult; //怪物难度

        [ParamProperty("difficult_max")]
        public int difficult_max; //历史最大难度

        [ParamProperty("starup_consume")]
        public int nBossLevelUpNeedItemNum; //提升难度需要消耗的物品数量

        [ParamProperty("award_clt_show")]
        [AwardCltShowrConvert]
        public List<UnionBossDropItemInfo> ltDropItemInfo;

        //公会boss预览图
        [ParamProperty("monster_pic")]
        public int monster_pic;

        /// <summary>
        /// One drop shown for a boss: a drop type plus an item id, with the item record resolved
        /// when the id is set.
        /// </summary>
        public class UnionBossDropItemInfo
        {
            public UnionBossDropType m_eDropType;

            private int m_iDropItemId;

            public int DropItemId
            {
                get { return m_iDropItemId; }
                set
                {
                    m_iDropItemId = value;
                    // A missing id leaves m_oItemBaseInfo null, because TryGetValue sets its out
                    // argument to default.
                    ItemBaseData.Dict.TryGetValue(m_iDropItemId, out m_oItemBaseInfo);
                }
            }

            private ItemBaseData m_oItemBaseInfo;

            public ItemBaseData ItemBaseInfo
            {
                get { return m_oItemBaseInfo; }
            }
        }

        public class AwardCltShowrConvert : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }

                var tmParam = new List<UnionBossDropItemInfo>();

                // The format is "type:itemId" pairs separated by commas. For example,
                // "1:1001,5:2002" gives two entries: E_GongHui with item 1001 and E_PaiMai with
                // item 2002.
                string[] strParams = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (strParams == null) return;

                for (int i = 0; i < strParams.Length; i++)
                {
                    string[] subString =
                        strParams[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // A pair that does not split into exactly two parts around ':' is dropped
                    // silently.
                    if (subString == null || subString.Length != 2)
                    {
                        continue;
                    }

                    var tmpData = new UnionBossDropItemInfo();
                    for (int j = 0; j < subString.Length; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                int nValue = 0;
                                // A failed parse leaves 0, which is not a named UnionBossDropType
                                // member. A failed item id parse likewise becomes 0.
                                int.TryParse(subString[j], out nValue);
                                tmpData.m_eDropType = (UnionBossDropType) nValue;
                                break;
                            case 1:
                                int nDropItemID = 0;
                                int.TryParse(subString[j], out nDropItemID);
                                tmpData.DropItemId = nDropItemID;
                                break;
                        }
                    }

                    tmParam.Add(tmpData);
                }

                // When no pair parses, _Obj stays null instead of holding an empty list.
                if (tmParam.Count > 0)
                {
                    _Obj = tmParam;
                }
            }
        }

        /// <summary>
        /// The numeric values match the first part of each award_clt_show pair.
        /// </summary>
        public enum UnionBossDropType
        {
            /// <summary>
            /// 公会贡献
            /// </summary>
            E_GongHui = 1,

            /// <summary>
            /// 狩杀货币
            /// </summary>
            E_ShouSha = 2,

            /// <summary>
            /// 参与货币
            /// </summary>
            E_CanYu = 3,

            /// <summary>
            /// 击杀幸运奖池
            /// </summary>
            E_JiSha = 4,

            /// <summary>
            /// 拍卖行
            /// </summary>
            E_PaiMai = 5
        }
    }
}
