/*
 * Defines the levelup table row for a level-gated feature: debug name, lock text, level, icon and
 * description ID lists, a fly-to UI target and item awards. Two nested converters parse the list
 * cells. ConvertToTheItem turns comma-separated IDs into an int array, and
 * FunctionRewardItemConvert turns "id:count" pairs into FunctionRewardItem entries.
 */
namespace RENLABEX.Data
{
    [LiteExtra.CSVDataAttribute(@"levelup",true)]
    public class LevelupData : LiteExtra.AData<LevelupData>
    {
       
        [LiteExtra.ADataAttribute.ParamProperty("id")]
        public int m_id;

        /// <summary>
        /// 调试时起的名字
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("name_debug")]
        public string m_name = "";

        [LiteExtra.ADataAttribute.ParamProperty("lock_txt")]
        public int lock_txt;

        [LiteExtra.ADataAttribute.ParamProperty("level")]
        public int m_level;

       

        /// <summary>
        /// Parses "12,x,14" into [12,0,14], because int.TryParse writes 0 for an entry it cannot
        /// read. A cell with no entries gives null.
        /// </summary>
        public class ConvertToTheItem : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] _Path = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (_Path.Length == 0)
                {
                    return;
                }
                int[] _IDList = new int[_Path.Length];

                for (int t = 0; t < _Path.Length; t++)
                {
                    int.TryParse(_Path[t], out _IDList[t]);
                }

                _Obj = _IDList;
            }
        }

        /// <summary>
        /// 等级功能对应的图片ID
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("icon_id")]
        [ConvertToTheItem]
        public int[] m_icon_path;

        /// <summary>
        /// 等级功能对应的说明ID
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("des_id")]
        [ConvertToTheItem]
        public int[] m_des_id;

        /// <summary>
        /// 奖励快捷飞行UI
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("fly_to")]
        public int m_fly_pos;
        [LiteExtra.ADataAttribute.ParamProperty("fly_to_icon")]
        public int fly_to_icon;

        public class FunctionRewardItem
        {
            public int itemID;
            public int nums;
        }

        /// <summary>
        /// Parses comma-separated "id:count" pairs, so "101:2,102:3" gives two items. The array is
        /// sized by the number of pieces before they are checked, so a piece without exactly two
        /// parts leaves a null slot at its position.
        /// </summary>
        public class FunctionRewardItemConvert : LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] _PathN = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (_PathN.Length == 0)
                {
                    return;
                }
                
                FunctionRewardItem[] srcIcon = new FunctionRewardItem[_PathN.Length];
                
                for (int t = 0; t < _PathN.Length; t++)
                {
                    string[] _Path = _PathN[t].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (_Path.Length == 2)
                    {
                        srcIcon[t] = new FunctionRewardItem();
                        // A non-numeric ID or count returns before _Obj is assigned, so one bad
                        // pair makes the whole m_awards field null rather than dropping just that
                        // pair.
                        if (int.TryParse(_Path[0], out srcIcon[t].itemID) == false)
                        {
                            return;
                        }
                        if (int.TryParse(_Path[1], out srcIcon[t].nums) == false)
                        {
                            return;
                        }
                    }
                }
                _Obj = srcIcon;
            }
        }

        /// <summary>
        /// Code that iterates m_awards must allow for both a null array and null elements, since
        /// FunctionRewardItemConvert can produce either.
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("award")]
        [FunctionRewardItemConvert]
        public FunctionRewardItem[] m_awards;
        /// <summary>
        /// 是否是奖励预告
        /// 1：是
        /// </summary>
        [LiteExtra.ADataAttribute.ParamProperty("herald")]
        public int m_isSpecial_Level;
    }
}
