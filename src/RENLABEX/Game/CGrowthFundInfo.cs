//成长基金信息
using System.Collections.Generic;

namespace RENLABEX.Game
{
    /// <summary>
    /// 成长基金单项数据
    /// </summary>
    public class CFundItem
    {
        //配置id
        public int iId;

        //是否达成
        public bool bDone;
    }

    /// <summary>
    /// 成长基金数据
    /// </summary>
    public class CGrowFundInfo
    {
        //每日奖励是否领取
        public bool bDayRewardState = false;

        //大图成长资金是否购买
        public int nFundState = 0;

        //成长基金数据
        public List<CFundItem> lt_funddata;

        /// <summary>
        /// 是否等级基金达成
        /// </summary>
        public bool bEndThis
        {
            // Returns true only when every fund item has bDone set, and an empty list gives true.
            // lt_funddata has no initializer, so reading this before the list is assigned throws a
            // NullReferenceException.
            get
            {
                for (int i = 0; i < lt_funddata.Count; i++)
                {
                    if (lt_funddata[i].bDone == false)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
