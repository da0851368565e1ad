/*
 * Shows one stored red packet as a row. Its type name, amount, currency icon and message come from
 * the RedTemplateData entry for the packet's ModelId, and a countdown label updates every frame.
 * SetData stores the packet and fills the static labels. Update reads that stored packet and the
 * server clock through the main window logic, so Init, which casts the logic, must run before the
 * first frame with data. Clicking the send button hands the stored packet to the red-bag logic's
 * ManualSysRedPacket.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiRedBagStorageModelPanel : NGUIPanelBase
    {
        private UiRedBagMainWindowLogic m_iLogic;
        /// <summary>
        /// Null until SetData is called; Update and RedEnvelopes both use the packet passed last.
        /// </summary>
        private WarehouseRedBag m_aWarehouseRedBag;
        [SerializeField, Header("红包类型名字")]
        private UILabel m_uiRedBagType;
        [SerializeField, Header("红包个数")]
        private UILabel m_uiRedBagNember;
        [Header("钱币图标"), SerializeField]
        private RenlabexUISprite m_uiMoneyIcon;
        [SerializeField, Header("红包留言")]
        private UILabel m_uiLeaveMessage;
        [SerializeField, Header("倒计时")]
        private UILabel m_uiCountdown;
        [SerializeField, Header("发红包")]
        private GameObject m_uiRedEnvelopes;

        public override void Init()
        {
            base.Init();
            this.m_iLogic = (UiRedBagMainWindowLogic) base.UiLogic;
            if (this.m_uiRedEnvelopes != null)
            {
                UIEventListener.Get(this.m_uiRedEnvelopes).onClick = new UIEventListener.VoidDelegate(this.RedEnvelopes);
            }
        }

        /// <summary>
        /// Sends the packet passed last to SetData through the main window's red-bag logic.
        /// </summary>
        private void RedEnvelopes(GameObject go)
        {
            this.m_iLogic.MoudlePlay.LogicRedBag.ManualSysRedPacket(this.m_aWarehouseRedBag);
        }

        /// <summary>
        /// Maps a packet type to its display name from TxtData. Each of the three named types has
        /// its own text ID and falls back to a message containing that ID when the entry is
        /// missing. RedBag_Wait and any other value give one fixed fallback string.
        /// </summary>
        public string RedBagNameSmall(RedBagType m_Type)
        {
            switch (m_Type)
            {
                case RedBagType.RedBag_Wait:
                    return "类型不对大兄弟";

                case RedBagType.RedBag_Voice:
                    if (AData<TxtData>.Dict.ContainsKey(90095984))
                    {
                        return AData<TxtData>.Dict[90095984].Txt;
                    }
                    return "90095984ID不对大兄弟";

                case RedBagType.RedBag_Word:
                    if (AData<TxtData>.Dict.ContainsKey(90096053))
                    {
                        return AData<TxtData>.Dict[90096053].Txt;
                    }
                    return "90096053ID不对大兄弟";

                case RedBagType.RedBag_Expression:
                    if (AData<TxtData>.Dict.ContainsKey(90096054))
                    {
                        return AData<TxtData>.Dict[90096054].Txt;
                    }
                    return "90096054ID不对大兄弟";
            }
            return "类型不对大兄弟";
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetData(WarehouseRedBag aWarehouseRedBag)
        {
            this.m_aWarehouseRedBag = aWarehouseRedBag;
            if (this.m_aWarehouseRedBag != null)
            {
                // ModelId keys the template table; when no template matches, the error is logged
                // and every label keeps its previous text.
                int redBagId = aWarehouseRedBag.ModelId;
                RedTemplateData data = null;
                if (AData<RedTemplateData>.Dict.TryGetValue(redBagId, out data))
                {
                    if (this.m_uiRedBagNember != null)
                    {
                        this.m_uiRedBagNember.text = data.price_number.ToString();
                    }
                    if (this.m_uiRedBagType != null)
                    {
                        // red_type is stored as a number in the template and cast to RedBagType
                        // here.
                        this.m_uiRedBagType.text = this.RedBagNameSmall((RedBagType) data.red_type);
                    }
                    // sent_red is an item ID whose icon is shown; the icon is left unchanged if
                    // the item is not in ItemBaseData.
                    if ((this.m_uiMoneyIcon != null) && AData<ItemBaseData>.Dict.ContainsKey(data.sent_red))
                    {
                        this.SetIcon(this.m_uiMoneyIcon, AData<ItemBaseData>.Dict[data.sent_red].icon, null, false);
                    }
                    if ((this.m_uiLeaveMessage != null) && AData<TxtData>.Dict.ContainsKey(data.achievement_txt))
                    {
                        this.m_uiLeaveMessage.text = AData<TxtData>.Dict[data.achievement_txt].Txt;
                    }
                }
                else
                {
                    Debug.LogError("没有这个模版" + redBagId);
                }
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        /// <summary>
        /// Runs every frame, but only while both a packet and a countdown label are set.
        /// </summary>
        private void Update()
        {
            if ((this.m_aWarehouseRedBag != null) && (this.m_uiCountdown != null))
            {
                // SurplusTime is multiplied by 1000 and the server time in milliseconds is
                // subtracted, so it acts as an end time in seconds. For example, SurplusTime 100
                // at server time 30000 ms leaves 70000 ms.
                long remainingMs = (this.m_aWarehouseRedBag.SurplusTime * 0x3e8L) - this.m_iLogic.MoudlePlay.Master.CurServerTimeMS;
                // At or below 60000 ms, including times already passed, the label shows fixed text
                // instead of a countdown. The TxtData entry is used if present, otherwise CTools
                // text for another ID.
                if (remainingMs <= 0xea60L)
                {
                    if (AData<TxtData>.Dict.ContainsKey(90097078))
                    {
                        this.m_uiCountdown.text = AData<TxtData>.Dict[90097078].Txt;
                        return;
                    }
                    this.m_uiCountdown.text = CTools.GetTextByStrID(90098409);
                    return;
                }
                // Above the threshold, such as the 70000 ms example, the remaining milliseconds
                // are cast to int and formatted by CTools.Get00_00TimeFormat.
                this.m_uiCountdown.text = CTools.Get00_00TimeFormat((int) remainingMs);
            }
        }
    }
}
