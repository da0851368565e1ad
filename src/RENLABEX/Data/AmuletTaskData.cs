/*
 * Holds one row of the amulettask table: name and icon ids, a reward string converted to ItemNeed
 * entries on first read, and a goto column turned into menu-opening info by a converter attribute.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("amulettask")]
    public class AmuletTaskData : AData<AmuletTaskData>
    {
        [ParamProperty("Amulettaskname")]
        public int Amulettaskname;
        [ParamProperty("Amulettaskicon")]
        public int Amulettaskicon;
        [ParamProperty("Amulettaskreward")]
        public string Amulettaskreward;
        private ItemNeed[] rewardItemNeed;
        public ItemNeed[] RewardItemNeed
        {
            get
            {
                // The reward array is built once and then reused. A null conversion result leaves
                // the cache empty, so the next read tries again.
                if (null == rewardItemNeed)
                {
                    object obj = null;
                    ConvertItemNeedListPropperty.Instance.To(Amulettaskreward, out obj);
                    rewardItemNeed = obj as ItemNeed[];
                }
                return rewardItemNeed;
            }
        }
        [ParamProperty("goto")]
        [MeunButtonData.MenuOpenWndSerialConvertProperty]
        public MenuOpenWndSerialInfo go_serial;
    }
}
