/*
 * Each row of the avatar table holds four arrays of integer IDs, and each array is turned into
 * SourceData records the first time its property is read. That work is done by
 * ConvertListSourceData, which looks each ID up in AData<SourceData>.Dict. The result is cached in
 * the matching private list, so the SourceData table must already be loaded before the first read;
 * rows added to it later are not picked up. ltGameLow and ltGameHigh hand back source path
 * strings, while ltGameMenuHigh and ltHeroMenuHigh hand back the cached records themselves.
 */
using System.Collections.Generic;
using LiteExtra;
using LiteCommon;
using RENLABEX;

namespace RENLABEX.Data
{
    /// <summary>
    /// 头像模型
    /// </summary>
    [CSVData("avatardata")]
    public class AvatarData : LiteExtra.AData<AvatarData>
    {
        [LiteExtra.ADataAttribute.ParamProperty("id")]
        public int m_nAvatarID;
        //三种模型大小
        [LiteExtra.ADataAttribute.ParamProperty("mod_low_id")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty()]
        public int[] m_arrGameLow;
        //游戏模型小头
        private List<SourceData> m_ltGameLow;
        //游戏模型小头
        public List<string> ltGameLow
        {
            get
            {
                if (m_ltGameLow == null)
                {
                    // The cache is built only once. Because ConvertListSourceData returns an empty
                    // list for a null array, the field is never null after this line, and IDs
                    // missing from the table are not retried on later reads.
                    m_ltGameLow = ConvertListSourceData(m_arrGameLow);
                }
                // A new list of paths is built on every read, so callers may change it without
                // touching the cached records; the cost is an allocation per access.
                List<string> ret = new List<string>();
                for (int i = 0; i < m_ltGameLow.Count; i++)
                {
                    if (m_ltGameLow[i] == null)
                    {
                        continue;
                    }
                    ret.Add(m_ltGameLow[i].SourcePath);
                }
                return ret;
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("mod_id")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty()]
        public int[] m_arrGameHigh;
        //游戏模型
        private List<SourceData> m_ltGameHigh;
        //游戏模型
        public List<string> ltGameHigh
        {
            get
            {
                if (m_ltGameHigh == null)
                {
                    m_ltGameHigh = ConvertListSourceData(m_arrGameHigh);
                }
                List<string> ret = new List<string>();
                for (int i = 0; i < m_ltGameHigh.Count; i++)
                {
                    if (m_ltGameHigh[i] == null)
                    {
                        continue;
                    }
                    ret.Add(m_ltGameHigh[i].SourcePath);
                }
                return ret;
            }
        }

        [LiteExtra.ADataAttribute.ParamProperty("high_mod_id")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty()]
        public int[] m_arrGameMenuHigh;
        //游戏模型大头
        private List<SourceData> m_ltGameMenuHigh;
        //游戏模型大头
        public List<SourceData> ltGameMenuHigh
        {
            get
            {
                if (m_ltGameMenuHigh == null)
                {
                    m_ltGameMenuHigh = ConvertListSourceData(m_arrGameMenuHigh);
                }
                // This returns the cached list itself, not a copy, so a caller that adds or
                // removes entries changes what every later reader sees.
                return m_ltGameMenuHigh;
            }
        }

        //主角相关
        [LiteExtra.ADataAttribute.ParamProperty("select_mod_id")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty()]
        public int[] m_arrHeroMenuHigh;

        //主角选择界面模型大头
        private List<SourceData> m_ltHeroMenuHigh;
        //主角选择界面模型大头
        public List<SourceData> ltHeroMenuHigh
        {
            get
            {
                if (m_ltHeroMenuHigh == null)
                {
                    m_ltHeroMenuHigh = ConvertListSourceData(m_arrHeroMenuHigh);
                }
                return m_ltHeroMenuHigh;
            }
        }

        //效果模型处理
        public List<SourceData> ConvertListSourceData(int[] arrIntID)
        {
            // IDs are looked up in array order and unknown ones are dropped, so the list can be
            // shorter than the array. For example, {101, 999, 101} with only 101 in the table
            // gives two entries that are the same record. A null array gives an empty list.
            List<SourceData> ltRet = new List<SourceData>();
            if (arrIntID != null)
            {
                for (int i = 0; i < arrIntID.Length; i++)
                {
                    SourceData st = null;
                    AData<SourceData>.Dict.TryGetValue(arrIntID[i], out st);
                    if (st != null)
                    {
                        ltRet.Add(st);
                    }
                }
            }
            return ltRet;
        }
    }
}
