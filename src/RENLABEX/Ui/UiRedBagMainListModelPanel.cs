/*
 * Drives one row of the main claim list for a red packet. SetData copies the packet's texts into
 * the labels, shows the available or the finished group by state, and swaps the type name for a
 * channel sprite when Cpl_Red privilege data exists. The stored packet is what the row's button
 * acts on: finished packets open a viewer through LogicRedBag, and others are grabbed, or opened
 * first when they are command packets still in the Unseal state. Init must run before SetData,
 * because it supplies the window logic both methods use.
 */
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiRedBagMainListModelPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("没领完红包总挂点")]
        private GameObject m_uiAvailable = null;
        [SerializeField]
        [Header("已经领完红包总挂点")]
        private GameObject m_uiNotAvailable = null;
        [SerializeField]
        [Header("没领完红包类型名字")]
        private UILabel m_uiRedBagType = null;
        [SerializeField]
        [Header("没领完玩家名字")]
        private UILabel m_uiPlayerName = null;
        [SerializeField]
        [Header("没领完激活红包原因")]
        private UILabel m_uiLeaveMessage = null;
        [SerializeField]
        [Header("已经领完玩家名字")]
        private UILabel m_uiNotPlayerName = null;
        [SerializeField]
        [Header("已经领完激活红包原因")]
        private UILabel m_uiNotLeaveMessage = null;
        [SerializeField]
        [Header("渠道红包图片")]
        private UISprite m_uiChannelIcon = null;
        [SerializeField]
        [Header("已领光或者已领取")]
        private UILabel m_uiPolishedOrReceived = null;
        [SerializeField]
        [Header("红包总按钮")]
        private GameObject m_uiRedBagButton = null;
        //内部数据
        private CRedBag  m_aCRedBag = null;

        /// <summary>
        /// Set in Init by casting UiLogic, so UiLogic must be assigned before Init; a logic of
        /// another type makes the cast throw.
        /// </summary>
        private UiRedBagMainWindowLogic m_iLogic = null;

        public UiRedBagMainListModelPanel()
            :base()
        {
        }

        public override void Init()
        {
            base.Init();
            m_iLogic = (UiRedBagMainWindowLogic)UiLogic;
            if (m_uiRedBagButton != null)
            {
                // Assigning onClick replaces any earlier handler, so calling Init again on the
                // same cell does not stack clicks.
                UIEventListener.Get(m_uiRedBagButton).onClick = RedBagButton;
            }
        }

        private void RedBagButton(GameObject go)
        {
            // A click before SetData has stored a packet does nothing.
            if (m_aCRedBag == null) { return; }

            //打开红包按钮
            if (m_aCRedBag.RedBagOutInfo.eRedBagState == RedBagState.empty || m_aCRedBag.RedBagOutInfo.eRedBagState == RedBagState.Close)
            {
                // Inside this branch the state is empty or Close, so the second argument is true
                // only for a Close envelope.
                m_iLogic.MoudlePlay.LogicRedBag.LookOneRedBag(m_aCRedBag, m_aCRedBag.RedBagOutInfo.eRedBagState != RedBagState.empty, true);
            }
            else if (m_aCRedBag.RedBagOutInfo.IsCommandRedbag)
            {
                // For a command packet, Unseal routes to CommandRedbagLogic.Open, and any other
                // state that is not empty or Close, Unknow included, falls to GrabRedPacket.
                if (m_aCRedBag.RedBagOutInfo.eRedBagState == RedBagState.Unseal)
                {
                    m_iLogic.MoudlePlay.LogicRedBag.CommandRedbagLogic.Open(m_aCRedBag.RedBagOutInfo.RedPacketId);
                }
                else 
                {
                    m_iLogic.MoudlePlay.LogicRedBag.GrabRedPacket(m_aCRedBag.RedBagOutInfo.RedPacketId);
                }                
            }
            else
            m_iLogic.MoudlePlay.LogicRedBag.GrabRedPacket(m_aCRedBag.RedBagOutInfo.RedPacketId);
        }


        public void SetData(CRedBag aCRedBag)
        {
            // aCRedBag is dereferenced without a check, so it must not be null; the reference is
            // kept for RedBagButton.
            m_aCRedBag = aCRedBag;

            if (m_uiRedBagType != null)
            { m_uiRedBagType.text = aCRedBag.RedBagOutInfo.RedBagNameSmall; }
            // Both name labels and both note labels are filled whatever the state, so whichever
            // group the switch shows already has its text.
            if (m_uiPlayerName != null)
            { m_uiPlayerName.text = aCRedBag.RedBagOutInfo.OwnerName; }
            if (m_uiNotPlayerName != null)
            { m_uiNotPlayerName.text = aCRedBag.RedBagOutInfo.OwnerName; }
            if (m_uiLeaveMessage != null)
            { m_uiLeaveMessage.text = aCRedBag.RedBagOutInfo.RedPacketNote; }
            if (m_uiNotLeaveMessage != null)
            { m_uiNotLeaveMessage.text = aCRedBag.RedBagOutInfo.RedPacketNote; }

            switch (aCRedBag.RedBagOutInfo.eRedBagState)
            {
                // Unknow and unlisted states leave both groups as they were, so a cell that showed
                // another packet before keeps that visibility.
                case RedBagState.Unknow:
                    break;
                case RedBagState.Unseal:
                    if (m_uiAvailable != null)
                    { m_uiAvailable.SetActive(true); }
                    if (m_uiNotAvailable != null)
                    { m_uiNotAvailable.SetActive(false); }
                    break;
                case RedBagState.Close:
                    // Close and empty share the finished group and differ only in the localized
                    // string id written to the status label; Unseal never sets that label because
                    // its group is hidden.
                    if (m_uiAvailable != null)
                    { m_uiAvailable.SetActive(false); }
                    if (m_uiNotAvailable != null)
                    { m_uiNotAvailable.SetActive(true); } 
                    if (m_uiPolishedOrReceived != null)
                    { m_uiPolishedOrReceived.text = CTools.GetTextByStrID(90097090); }
                    break;
                case RedBagState.empty:
                    if (m_uiAvailable != null)
                    { m_uiAvailable.SetActive(false); }
                    if (m_uiNotAvailable != null)
                    { m_uiNotAvailable.SetActive(true); }
                    if (m_uiPolishedOrReceived != null)
                    { m_uiPolishedOrReceived.text = CTools.GetTextByStrID(90097091); }
                    break;
                default:
                    break;
            }

            // The privilege lookup goes through m_iLogic, so Init must have run first. With
            // privilege data the channel sprite replaces the type name; otherwise the type name
            // shows and the sprite hides.
            ChannelPrivilegesData channelPrivilegesData = m_iLogic.MoudlePlay.GetChannelPrivilegesData(ChannelPrivilegesType.Cpl_Red);

            if (channelPrivilegesData != null)
            {
                //先隐藏资源显示渠道特权资源
                if (m_uiRedBagType != null)
                { m_uiRedBagType.gameObject.SetActive(false); }

                if (m_uiChannelIcon != null)
                {
                    m_uiChannelIcon.gameObject.SetActive(true);
                    SetIcon(m_uiChannelIcon, channelPrivilegesData.param1);
                }
            }
            else
            {
                if (m_uiRedBagType != null)
                { m_uiRedBagType.gameObject.SetActive(true); }

                if (m_uiChannelIcon != null)
                { m_uiChannelIcon.gameObject.SetActive(false); }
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
