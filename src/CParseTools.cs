/*
 * Parses reward strings such as "1001,2;1002,5" into id/count pairs. Blocks are split on one
 * separator and fields on another, and the default separators are semicolon and comma.
 */
using System;
using System.Collections.Generic;

public class CommonItemDataVO
{
    public int id;
    public int count;
}

public class CParseTools
{
    public const string SPLIT_COMMA = ",";
    public const string SPLIT_SEMICOLON = ";";
    public const string SPLIT_COLON = ":";
    public const string SPLIT_PIPE = "|";

    /// <summary>
    /// Unparseable blocks are skipped, so "1001,2;bad;1002,5" yields two items. The method returns
    /// null instead of an empty list when no block parses.
    /// </summary>
    public static List<CommonItemDataVO> ParseRewards(string str, string blockSplit = SPLIT_SEMICOLON, string subSplit = SPLIT_COMMA)
    {
        string[] blocks = SplitString(str, blockSplit);
        if(blocks != null && blocks.Length > 0)
        {
            List<CommonItemDataVO> list = new List<CommonItemDataVO>();
            for (int i = 0; i < blocks.Length; ++i )
            {
                CommonItemDataVO vo = ParseRewardsItem(blocks[i], subSplit);
                if (vo != null)
                    list.Add(vo);
            }
            if(list.Count > 0)
                return list;
        }
        return null;
    }

    static CommonItemDataVO ParseRewardsItem(string s, string split = SPLIT_COMMA)
    {
        if(!string.IsNullOrEmpty(s))
        {
            string[] strs = SplitString(s, split);
            // A block needs exactly two fields. A field that fails TryParse stays 0, so "x,3"
            // gives id 0 and count 3.
            if(strs != null && strs.Length == 2)
            {
                CommonItemDataVO vo = new CommonItemDataVO();
                int.TryParse(strs[0], out vo.id);
                int.TryParse(strs[1], out vo.count);
                return vo;
            }
        }
        return null;
    }

    /// <summary>
    /// Empty entries are dropped, so "1,2;;3,4" yields two blocks. Null or empty input returns
    /// null.
    /// </summary>
    public static string[] SplitString(string str, string split)
    {
        if (!string.IsNullOrEmpty(str))
            return str.Split(new string[] { split }, StringSplitOptions.RemoveEmptyEntries);
        return null;
    }
}
