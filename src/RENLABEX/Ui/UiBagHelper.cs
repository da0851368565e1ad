/*
 * Maps a profession limit id to its localized name through CTools.GetTextByStrID; ids 1 to 5 and 0
 * each have their own text id, and any other id returns an empty string.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiBagHelper
    {
        /// <summary>
        /// 获取职业名
        /// </summary>
        public static string GetProfessionStrByLimitId(int nLimitId)
        {
            // Each case returns at once, so there is no fall-through; for example, 3 returns the
            // text for 90090003.
            switch (nLimitId)
            {
                case 1:
                    return CTools.GetTextByStrID(90090001);
                case 2:
                    return CTools.GetTextByStrID(90090002);
                case 3:
                    return CTools.GetTextByStrID(90090003);
                case 4:
                    return CTools.GetTextByStrID(90090004);
                case 5:
                    return CTools.GetTextByStrID(90090005);
                case 0:
                    return CTools.GetTextByStrID(90090142);
                default:
                    return string.Empty;
            }
        }
    }
}
