/*
 * Fills one row of a red-packet participant list with the participant's name, the amount as text,
 * a marker for the optimal entry, an optional money icon and a channel privilege sprite. SetData
 * holds all the logic, while Init, Release and ShowFinished only defer to the base panel.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRedBagListModelPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("玩家名字")]
        private UILabel m_uiPlayerName = null;
        [SerializeField]
        [Header("最佳总挂点")]
        private GameObject m_uiOptimalTotal = null;
        [SerializeField]
        [Header("钱币图标")]
        private RenlabexUISprite m_uiMoneyIcon = null;
        [SerializeField]
        [Header("红包总钱数")]
        private UILabel m_uiMoneyNember = null;
        [SerializeField]
        [Header("渠道红包图片")]
        private UISprite m_uiChannelIcon = null;

        public UiRedBagListModelPanel()
            :base()
        {
        }

        public override void Init()
        {
            base.Init();
        }

        //设置数据
        public void SetData(CRedPacketParticipantsInfo RedPacketParticipant, SourceData moneyIcon)
        {
            // A null participant leaves every widget as it was, including the optimal marker and
            // the amount.
            if (RedPacketParticipant == null)
            { return; }

            if (m_uiPlayerName != null)
            { m_uiPlayerName.text = RedPacketParticipant.PartName; }

            // The money icon is replaced only when both the sprite and the icon source exist;
            // otherwise it keeps what it showed before.
            if (m_uiMoneyIcon != null && moneyIcon != null)
            {
                SetIcon(m_uiMoneyIcon, moneyIcon);
            }

            // Whenever the play module reports Cpl_Red privilege data, the channel sprite is shown
            // with its icon taken from param1, and otherwise it is hidden, so each SetData call
            // matches the current privilege state.
            ChannelPrivilegesData channelPrivilegesData = CGameMaster.Instance.MoudlePlay.GetChannelPrivilegesData(ChannelPrivilegesType.Cpl_Red);
            if (channelPrivilegesData != null)
            {                
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(true);
                    SetIcon(m_uiChannelIcon, channelPrivilegesData.param1);
                }
            }
            else
            {               
                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(false);
                }
            }

            if (m_uiOptimalTotal != null)
            { m_uiOptimalTotal.SetActive(RedPacketParticipant.bIsOptimal); }
            
            if (m_uiMoneyNember != null)
            { m_uiMoneyNember.text = RedPacketParticipant.Money.ToString(); }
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
