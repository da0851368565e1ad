/*
 * Fills one row of a red packet record list from a UiOutInRecPacketRecordInfo. SetData stores the
 * record, then writes the date, time of day, amount, currency icon and a fixed name text into
 * whichever serialized widgets are assigned. The date and the time both start from the record's
 * time plus 28800, so the two labels come from the same shifted value. Init, Release and
 * ShowFinished only call the base class.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UIRedBagRecordListModelPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("日期")]
        private UILabel m_uiDate;

        [SerializeField]
        [Header("时间")]
        private UILabel m_uiTime;

        [SerializeField]
        [Header("玩家名字")]
        private UILabel m_uiPlayerName;

        [SerializeField]
        [Header("钱币图标")]
        private RenlabexUISprite m_uiMoneyIcon;

        [SerializeField]
        [Header("钱数")]
        private UILabel m_uiMoneyNember;

        /// <summary>
        /// Last record passed to SetData. It is kept even when null, and in that case SetData
        /// returns before touching any widget.
        /// </summary>
        UiOutInRecPacketRecordInfo m_aUiOutInRecPacketRecordInfo;

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="aUiOutInRecPacketRecordInfo"></param>
        public void SetData(UiOutInRecPacketRecordInfo aUiOutInRecPacketRecordInfo)
        {
            m_aUiOutInRecPacketRecordInfo = aUiOutInRecPacketRecordInfo;
            if(m_aUiOutInRecPacketRecordInfo == null)
            {
                return;
            }

            if(m_uiDate != null)
            {
                m_uiDate.text = CTools.GetBJNowRealTime(m_aUiOutInRecPacketRecordInfo.time + 28800);
            }

            if (m_uiTime != null)
            {
                // The shifted time modulo 86400 keeps only the position within a day, and the
                // result is multiplied by 1000 before formatting; e.g. time 100000 gives 128800 %
                // 86400 = 42400, which is passed as 42400000.
                m_uiTime.text = CTools.Get00TimeFormat(((m_aUiOutInRecPacketRecordInfo.time + 28800) % 86400) * 1000);
            }

            if(m_uiMoneyNember != null)
            {
                m_uiMoneyNember.text = m_aUiOutInRecPacketRecordInfo.money.ToString();
            }

            // The icon is set only when moneyType is a key in the ItemBaseData table; otherwise
            // the sprite keeps whatever it showed before.
            if (m_uiMoneyIcon != null && AData<ItemBaseData>.Dict.ContainsKey(m_aUiOutInRecPacketRecordInfo.moneyType))
            {
                SetIcon(m_uiMoneyIcon, AData<ItemBaseData>.Dict[m_aUiOutInRecPacketRecordInfo.moneyType].icon, null, false);
            }

            // Out records get one fixed text and every other type gets the other, so any
            // unrecognised type falls into the second branch.
            if (m_aUiOutInRecPacketRecordInfo.type == (int)RedPacketRecordType.Out)
            {
                m_uiPlayerName.text = CTools.GetTextByStrID(90097092);
            }
            else
            {
                m_uiPlayerName.text = CTools.GetTextByStrID(90097093);
            }
        }

        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
    }
}
