/*
 * Shows one entry of received-gift history. SetUp fills the text label from a localized format
 * string with the sender's name, the gift count and the item id, and fills the time label from the
 * record's GetTime.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiObtainGiftHistoryPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("送礼的文本描述")]
        UILabel m_uiObtainGiftText;

        [SerializeField, Tooltip("送礼的时间")]
        UILabel m_uiObtainGiftTime;

        /// <summary>
        /// 刷新送礼的时间和文本
        /// </summary>
        /// <param name="playerObtainGiftInfo">收礼数据</param>
        public void SetUp(PlayerObtainGiftInfo playerObtainGiftInfo)
        {
            // A null record or null item data leaves both labels unchanged.
            if(null == playerObtainGiftInfo || null == playerObtainGiftInfo.aGiftItemData)
            {
                return;
            }
            if (null != m_uiObtainGiftText)
            {
                m_uiObtainGiftText.text = CTools.GetFormtStringByMatch(CTools.GetTextByStrID(90161581, playerObtainGiftInfo.strObtainPlayerName,
                    playerObtainGiftInfo.nGiftCount, playerObtainGiftInfo.aGiftItemData.iId));
            }
            if (null != m_uiObtainGiftTime)
            {
                m_uiObtainGiftTime.text = playerObtainGiftInfo.GetTime();
            }
        }

    }
}
