/*
 * Drives the phone and express gift-box windows through a request and a reply with the server.
 * Open(sellInfo) stores the sell info, registers the reply handler and sends the gift id. The
 * window itself opens only from OnRecievePhoneSellData, once the reply confirms the gift. The
 * reply's phone type must match the stored SellInfo, and the reply fills either SellInfo (express)
 * or the module's PhoneSellInfo (phone) with static data, the recharge id and a countdown. Close
 * drops SellInfo and the reply handler, so each display needs a fresh Open(sellInfo).
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    public class UiPhoneSellGiftBoxLogic : BomberUiLogicBase
    {
        const string str_constPhoneWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PhoneWindow/ui_Phone_DeliveryWindow.prefab";
        const string str_constExpressWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PhoneWindow/ui_Phone_MailDeliveryWindow.prefab";

        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public CMoudlePlay MoudlePlay { get; private set; }
        public int RechargeId { get; private set; }

        /// <summary>
        /// Derived from SellInfo, falling back to Phone when no sell info is held, so after Close
        /// it reads Phone.
        /// </summary>
        public SellType SellType
        {
            get
            {
                if (SellInfo != null)
                {
                    return SellInfo.sellType;
                }
                return SellType.Phone;
            }
        }
        public CMoudlePlay.CPhoneSellInfo SellInfo { get; private set; }

        public UiPhoneSellGiftBoxLogic(CMoudlePlay iMoudlePlay)
        {
            MoudlePlay = iMoudlePlay;
        }

        public override void Close()
        {
            SellInfo = null;
            ATPackage.Instance.UnregistResponseCallBack<SOpenPhoneSellMsg1685>((int)ProtocolId.Server.SOpenPhoneSellMsg1685, OnRecievePhoneSellData);
            base.Close();
        }

        /// <summary>
        /// The window prefab follows SellType, so SellInfo must be set before this runs. The shared
        /// item panel is loaded for both kinds.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }
            if (SellType == SellType.Phone)
            {
                AddNeedResources(str_constPhoneWindowPath, TUiResourceType.EUi);
            }
            else
            {
                AddNeedResources(str_constExpressWindowPath, TUiResourceType.EUi);
            }
            AddNeedResources(const_strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        public void Open(CMoudlePlay.CPhoneSellInfo sellInfo)
        {
            if (sellInfo == null)
            {
                LiteCommon.BLog.E(this, "LEO:sellInfo = null!");
                return;
            }
            if (IsShowing)
            {
                LiteCommon.BLog.E(this, "LEO:电话礼包界面重复打开");
                return;
            }
            SellInfo = sellInfo;
            ATPackage.Instance.UnregistResponseCallBack<SOpenPhoneSellMsg1685>((int)ProtocolId.Server.SOpenPhoneSellMsg1685, OnRecievePhoneSellData);
            // Registered before the request is sent, so the handler is in place when the reply
            // arrives.
            ATPackage.Instance.RegistResponseCallback<SOpenPhoneSellMsg1685>((int)ProtocolId.Server.SOpenPhoneSellMsg1685, OnRecievePhoneSellData);
            COpenPhoneSellMsg1684 tHangintMsg = new COpenPhoneSellMsg1684();
            tHangintMsg.phoneSellGiftId = SellInfo.nPhoneSellGiftBoxId;
            ATPackage.Instance.SendToServer(tHangintMsg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Requests the gift held in the module's PhoneSellInfo and leaves SellInfo untouched. The
        /// reply handler therefore closes the window unless SellInfo was set by an earlier
        /// Open(sellInfo).
        /// </summary>
        public void Open(int nTemplateId)
        {
            ATPackage.Instance.RegistResponseCallback<SOpenPhoneSellMsg1685>((int)ProtocolId.Server.SOpenPhoneSellMsg1685, OnRecievePhoneSellData);
            if (MoudlePlay.PhoneSellInfo != null)
            {
                COpenPhoneSellMsg1684 tHangintMsg = new COpenPhoneSellMsg1684();
                tHangintMsg.phoneSellGiftId = MoudlePlay.PhoneSellInfo.nPhoneSellGiftBoxId;
                ATPackage.Instance.SendToServer(tHangintMsg, MoudlePlay.Master.NetGame);
            }
            else
            {
                LiteCommon.BLog.E(this, "RKT:当前电话礼包为kong");
            }
        }

        /// <summary>
        /// Handles the server reply for the requested gift box and opens the window only after the
        /// reply passes the checks below.
        /// </summary>
        void OnRecievePhoneSellData(SOpenPhoneSellMsg1685 _msg)
        {
            // A missing gift clears both the phone and the express sell state on the module and
            // notifies both listeners with false, whichever type was requested.
            if (!_msg.exist)
            {
                MoudlePlay.ReleasePhoneSell();
                MoudlePlay.PhoneSellInfo = null;
                MoudlePlay.ReleaseExpressSell();
                if (MoudlePlay.EventChangePhoneSellState != null)
                {
                    MoudlePlay.EventChangePhoneSellState(false);
                }
                if (MoudlePlay.EventChangeExpressSellState != null)
                {
                    MoudlePlay.EventChangeExpressSellState(false);
                }
                Close();
                return;
            }
            // With no gameData the reply counts as Phone, so an express window then fails the type
            // check below and closes.
            var type = SellType.Phone;
            if (_msg.gameData != null)
            {
                type = (SellType)_msg.gameData.phoneType;
            }
            // For example, if SellInfo.sellType is Express but the reply's phoneType maps to
            // Phone, the types differ and the window closes without opening.
            if (SellInfo == null || type != SellType)
            {
                LiteCommon.BLog.E(this, "LEO:没有电话礼包数据或界面与返回消息类型不对应SOpenPhoneSellMsg1685 ");
                Close();
                return;
            }
            if (SellType == SellType.Express)
            {
                if (_msg.gameData != null)
                {
                    if (SellInfo.nPhoneSellGiftBoxId != _msg.gameData.id)
                    {
                        LiteCommon.BLog.E(this, "RKT:两个电话礼包id不一致");
                        // The server's id wins: the stored id is overwritten, so later requests
                        // use it.
                        SellInfo.nPhoneSellGiftBoxId = _msg.gameData.id;
                    }
                    // The true flag marks express data; the phone branch passes false.
                    SellInfo.PhoneSellStaticData = new RENLABEX.Data.CNewPhoneSellGiftData(_msg.gameData, _msg.topicIndex, true);
                    RechargeId = _msg.gameData.rechargeId;
                    // Only the first reply seeds the countdown from SelfRemainTime. Later replies
                    // for the same sell info keep the countdown that is already running.
                    if (!SellInfo.bOpenedPhone)
                    {
                        SellInfo.nCountDownMS = SellInfo.SelfRemainTime;
                        SellInfo.bOpenedPhone = true;
                    }
                    MoudlePlay.StartUpdateExpressSellCountDown();
                    Open();
                }
                else
                {
                    LiteCommon.BLog.E(this, "RKT:消息里的结构为null");
                    Close();
                }
                return;
            }
            else
            {
                // The phone branch fills the module's PhoneSellInfo rather than SellInfo, so it
                // needs both to be set: SellInfo for the type check above and PhoneSellInfo here.
                if (MoudlePlay.PhoneSellInfo == null)
                {
                    LiteCommon.BLog.E(this, "RKT:没有电话礼包");
                    Close();
                    return;
                }
                if (_msg.gameData != null)
                {
                    if (MoudlePlay.PhoneSellInfo.nPhoneSellGiftBoxId != _msg.gameData.id)
                    {
                        LiteCommon.BLog.E(this, "RKT:两个电话礼包id不一致");
                        MoudlePlay.PhoneSellInfo.nPhoneSellGiftBoxId = _msg.gameData.id;
                    }
                    MoudlePlay.PhoneSellInfo.PhoneSellStaticData = new RENLABEX.Data.CNewPhoneSellGiftData(_msg.gameData, _msg.topicIndex, false);
                    RechargeId = _msg.gameData.rechargeId;
                    if (!MoudlePlay.PhoneSellInfo.bOpenedPhone)
                    {
                        MoudlePlay.PhoneSellInfo.nCountDownMS = MoudlePlay.PhoneSellInfo.SelfRemainTime;
                        MoudlePlay.PhoneSellInfo.bOpenedPhone = true;
                    }
                    MoudlePlay.StartUpdatePhoneSellCountDown();
                    Open();
                }
                else
                {
                    LiteCommon.BLog.E(this, "RKT:消息里的结构为null");
                    Close();
                }
            }
        }
    }
}
