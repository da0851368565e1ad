/*
 * Describes one row of the recharge table: a purchasable pack's type, text and icon ids, prices,
 * rewards and a privilege string. The extern_ids property turns that string into privilege ids.
 * For privilege-type packs it picks the single id whose open-day range holds the server's current
 * open day, and it recomputes this on every read. For other types it parses every number in the
 * string once and caches the array in m_extern_ids.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
using System;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    [CSVData("recharge", true)]
    public class ThePayData : AData<ThePayData>
    {
        // 权限说明：
        // 传入格式 = 起始开服天数,结束开服天数,权限ID;....（表示几种情况）
        // 只能用来表达权限随当前开服时间的不同而不同的情况
        // 例如刚开始的时候权限是 额外+1 累计增加12次
        // 但是经过改版之后权限变成 额外+1 累计增加50次
        // 还可以这样表达 0,7,445;8,100,446  (第一行是 开服第0~7天展示id为445的权限，第二行是开服8~100天展示id为446的权限)
        // 如果当前开服天数无法被表达在上表中，则返回空说明没有任何权限（CThePayData.extern_ids value为null）
        [ParamProperty("recharge_type")]
        public int recharge_type;               // 礼包类型(普通1，投资计划(投资计划：投资类礼包，如整体表达一个大的投资计划，或者和随时间推进而变化的投资类礼包)礼包为2，商城礼包为3，特权礼包为4)
        [ParamProperty("recharge_name")]
        public int recharge_name;               // 商品名称(【文本ID】)
        [ParamProperty("recharge_icon")]
        public int recharge_icon;               // 商品图标
        [ParamProperty("rmb")]
        public int rmb_counts;                  // 价格(人民币)
        [ParamProperty("rmb_show")]
        public float rmb_show_counts;           // 展示价格
        [ParamProperty("gain_jade")]
        public int gain_jade;                   // 获得元宝数量
        [ParamProperty("first_gold")]
        public int double_counts;               // 首充双倍次数
        [ParamProperty("extra_coupon")]
        public float extra_coupon;                // 额外赠送家族币
        [ParamProperty("product_id")]
        public string strProductID = "";        	// iOS SDK 支付的产品id

        [ParamProperty("gain_vipexp")]
        public int gain_vipexp;                 // 获得vip经验

        /// <summary>
        /// Holds the last result of extern_ids. It is reset on every read for privilege packs and
        /// filled only once for other packs.
        /// </summary>
        private int[]  m_extern_ids;

        [ParamProperty("privilege")]
        public string privilege = "";            // 额外权限

        [ParamProperty("gain_card")]
        public int gain_card;                    // 该商品获得的蓝色月卡天数  目前只有特权礼包才有可能配置此字段

        public int[] extern_ids
        {
            get
            {
                // 修改礼包权限显示文字 权限的显示由配置表配置,不再动态计算
                if (recharge_type == (int)(ThirdPartPayMng.E_RechargeCoreType.ePrivilege))
                {
                    // Cleared first so the answer follows the current open day instead of a value
                    // found on an earlier read.
                    m_extern_ids = null;
                    string [] permissors =  privilege.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach(string permiss in permissors)
                    {
                        string[] time_permi = permiss.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // Entries with fewer than three parts are skipped, and a non-numeric part
                        // makes int.Parse throw FormatException.
                        if(time_permi.Length >= 3)
                        {
                            int opendaystart = int.Parse(time_permi[0]);
                            int opendayend = int.Parse(time_permi[1]);
                            int nOpenDayNum = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicWelfare.OpenDayNum;
                            // Both ends are inclusive, and the loop keeps going after a match, so
                            // with overlapping ranges the last one wins. With 0,7,445;8,100,446,
                            // day 7 gives {445}, day 8 gives {446} and day 101 gives null.
                            if (nOpenDayNum >= opendaystart && nOpenDayNum <= opendayend)
                            {
                                m_extern_ids = new int[1] { int.Parse(time_permi[2]) };
                            }
                        }
                    }
                    // 更换权限的时候策划需要填写表PrivilegeCfgData为表准备的PrivilegeData中进行填写
                    if (m_extern_ids == null)
                    {
                        LiteCommon.BLog.E("未获取到当前开服时间对应的特权id ，当前开服时间：" + RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicWelfare.OpenDayNum);
                        // Returning here means a privilege pack never reaches the fallback below.
                        return null;
                    }
                }
                // 防止配置表出错的时候不至于闪退
                if (m_extern_ids == null && !string.IsNullOrEmpty(privilege))
                {
                    var tempList = new List<int>();
                    // Splits on both ',' and ':' and keeps every number, so "3:5,7" becomes
                    // {3,5,7}; each part is parsed as a long and then cast to int.
                    string[] perms = privilege.Split(new char[] { ',', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string perm in perms)
                    {
                        int val = (int)long.Parse(perm);
                        tempList.Add(val);
                    }

                    m_extern_ids = tempList.ToArray();
                }
                return m_extern_ids;
            }
        }
    }
}
