/*
 * Shows one row of a dragon-vein record list: the record time in local time as month/day and
 * 24-hour hour:minute, plus a localized message. For two message ids, a player who is neither
 * president nor subpresident sees only the first parameter, with a fixed placeholder in place of
 * the second. Every other player, and every other message id, gets all parameters.
 */
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTerritoryEventInfoPanel : NGUIPanelBase
    {
        #region 属性

        [SerializeField]
        [Tooltip("时间显示")]
        public UILabel m_uiTime;

        [SerializeField]
        [Tooltip("信息显示")]
        public UILabel m_uiEvent;

        #endregion

        #region 方法

        public void SetData(CDragonWarAuctionListInfo dragonWarAuctionListInfo)
        {
            // recordTime is in Unix seconds; GetTime turns it into local time before it is
            // formatted.
            m_uiTime.text = string.Format("{0:MM/dd HH:mm}", GetTime(dragonWarAuctionListInfo.recordTime));
            if (dragonWarAuctionListInfo.txtId == 90162265)
            {
                // Both checks false means an ordinary member, who gets the masked form of this
                // message.
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() == false && CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident() == false)
                {
                    // The masked form needs txtParamId to have at least one entry and drops all
                    // parameters after the first.
                    m_uiEvent.text = CTools.GetTextByStrID(90162265, dragonWarAuctionListInfo.txtParamId[0], "????");
                }
                else
                {
                    m_uiEvent.text = CTools.GetTextByStrID(dragonWarAuctionListInfo.txtId, dragonWarAuctionListInfo.txtParamId.ToArray());
                }
            }
            else if (dragonWarAuctionListInfo.txtId == 90162267)
            {
                // Same masking rule as above, for the second restricted message id.
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() == false && CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident() == false)
                {
                    m_uiEvent.text = CTools.GetTextByStrID(90162267, dragonWarAuctionListInfo.txtParamId[0], "????");
                }
                else
                {
                    m_uiEvent.text = CTools.GetTextByStrID(dragonWarAuctionListInfo.txtId, dragonWarAuctionListInfo.txtParamId.ToArray());
                }
            }
            else
            {
                // All other message ids are formatted with the full parameter list.
                m_uiEvent.text = CTools.GetTextByStrID(dragonWarAuctionListInfo.txtId, dragonWarAuctionListInfo.txtParamId.ToArray());
            }
        }

        public override void Init()
        {
            base.Init();

        }

        public override void Release()
        {

            base.Release();
        }

        /// <summary>
        /// Converts Unix seconds to local time: appending seven zeros multiplies by 10,000,000
        /// ticks per second, so 60 becomes 600000000 ticks, one minute after the epoch.
        /// </summary>
        public static DateTime GetTime(int timeStamp)
        {
            DateTime dateTimeStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); // UTC
            // Appending text keeps the sign, so -5 becomes -50000000 ticks, five seconds before
            // the epoch. Even int.MaxValue becomes 21474836470000000, which still fits in a long.
            long lTime = long.Parse(timeStamp + "0000000");
            TimeSpan toNow = new TimeSpan(lTime);
            // ToLocalTime converts from UTC using the device's time zone.
            return dateTimeStart.Add(toNow).ToLocalTime();
        }

        #endregion
    }
}
