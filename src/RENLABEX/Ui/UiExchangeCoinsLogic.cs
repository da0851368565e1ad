/*
 * Runs the coin exchange window, which converts gold to silver, jade to gold and jade to silver.
 * OpenWithExchangeType works out how much jade or gold is needed to cover an amount. If the player
 * cannot pay for it, the method closes the window, shows a notice and opens the pay UI instead.
 * InitLogic registers for the server's remaining-count reply and for coin changes, then sends the
 * count request. Close removes both handlers, so the two calls have to stay paired. The view
 * learns of results through EventRemainNumChange, EventExchangeCoin and EventUpdateChangeCoin.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using LiteNet;
    using message;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiExchangeCoinsLogic : BomberUiLogicBase
    {
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/ui_duihuanwindow.prefab";
        public const string strUiJadePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/silvercoin_module.prefab";
        public const string strUiGoldPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/goldcoin_module.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public DelegateRemainNumChange EventRemainNumChange;
        public DelegateExchangeCoin EventExchangeCoin;
        /// <summary>
        /// Jade cost worked out by OpenWithExchangeType. Whenever that method sets it, the value is
        /// at least 1. Close sets it back to 0.
        /// </summary>
        private int m_NeedJadeNum;
        /// <summary>
        /// Gold cost, set only in the SilverExchange branch of OpenWithExchangeType and never reset
        /// by Close, so it keeps the last computed value.
        /// </summary>
        private int m_NeedGoldNum;
        /// <summary>
        /// This count and the two below come from the server reply handled in OnReceiveCoinRemain.
        /// Each stays 0 until that reply arrives.
        /// </summary>
        private int m_nGoldExchangeSilverRemain;
        private int m_nJadeExchangeGoldRemain;
        private int m_nJadeExchangeSilverRemain;
        /// <summary>
        /// Chosen by OpenWithExchangeType and switched to GoldExchange by ExchangeGoldToSilver when
        /// the player is short of gold.
        /// </summary>
        private E_ExchangeType m_eExchangeType;
        public DelegateUpdateChangeCoin EventUpdateChangeCoin;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public int GoldExchangeSilverRemain
        {
            get
            {
                return this.m_nGoldExchangeSilverRemain;
            }
        }

        public int JadeExchangeGoldRemain
        {
            get
            {
                return this.m_nJadeExchangeGoldRemain;
            }
        }

        public int JadeExchangeSilverRemain
        {
            get
            {
                return this.m_nJadeExchangeSilverRemain;
            }
        }

        public int GoldNum
        {
            get
            {
                // Bound and unbound gold are added together, so both kinds count toward a
                // gold-to-silver exchange.
                return (this.m_iMoudlePlay.RoleInfo.Gold + this.m_iMoudlePlay.RoleInfo.NoBindGold);
            }
        }

        public int JadeNum
        {
            get
            {
                return this.m_iMoudlePlay.RoleInfo.Jade;
            }
        }

        public int NeedJadeNum
        {
            get
            {
                return this.m_NeedJadeNum;
            }
        }

        public int NeedGoldNum
        {
            get
            {
                return this.m_NeedGoldNum;
            }
        }

        public E_ExchangeType ExchangeType
        {
            get
            {
                return this.m_eExchangeType;
            }
        }

        public UiExchangeCoinsLogic(CMoudlePlay iMoudle)
        {
            this.m_iMoudlePlay = iMoudle;
        }

        public override void Open()
        {
            // A window that is already showing is closed first, which removes its server and
            // coin-change handlers before the resources are queued again.
            if (base.IsShowing)
            {
                this.Close();
            }
            // One EUi main window plus two EPanel modules, one for gold and one for silver. The
            // literal paths match strUiPath, strUiGoldPath and strUiJadePath.
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/ui_duihuanwindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/goldcoin_module.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/silvercoin_module.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        public void OpenWithExchangeType(E_ExchangeType eType, int _goldnum = 0)
        {
            this.m_eExchangeType = eType;
            if (eType == E_ExchangeType.GoldExchange)
            {
                // Rounds up so the jade is enough to cover the whole amount. Example: _goldnum 250
                // with guyutogold_ratio 100 gives 2.5, which becomes 3 jade.
                this.m_NeedJadeNum = Mathf.CeilToInt(((float) _goldnum) / ((float) GameConfigData.Get().guyutogold_ratio));
                // A zero or negative _goldnum gives 0 or less, which is forced up to 1 so the cost
                // is never free.
                if (this.m_NeedJadeNum <= 0)
                {
                    this.m_NeedJadeNum = 1;
                }
                // The shortfall path closes the window and opens the pay UI instead, then returns
                // without calling Open.
                if (this.m_NeedJadeNum > this.m_iMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true))
                {
                    this.Close();
                    this.m_iMoudlePlay.ShowNotice(90098398, 0);
                    this.m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Pay, 0, 0, "", new object[0]);
                    return;
                }
            }
            // When eType was GoldExchange and passed the check above, this branch is skipped and
            // control goes straight to Open.
            if (eType == E_ExchangeType.SilverExchange)
            {
                int currencyNum = this.m_iMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold, true);
                int jadeNum = this.m_iMoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Jade, true);
                // Both costs are worked out from the same _goldnum, each with its own ratio.
                // Example: 250 with goldtosilver_ratio 100 needs 3 gold, and with
                // guyutosilver_ratio 1000 it needs 1 jade.
                this.m_NeedGoldNum = Mathf.CeilToInt(((float) _goldnum) / ((float) GameConfigData.Get().goldtosilver_ratio));
                this.m_NeedJadeNum = Mathf.CeilToInt(((float) _goldnum) / ((float) GameConfigData.Get().guyutosilver_ratio));
                this.m_NeedGoldNum = Mathf.Max(1, this.m_NeedGoldNum);
                this.m_NeedJadeNum = Mathf.Max(1, this.m_NeedJadeNum);
                // Blocked only when neither currency is enough; having enough gold or enough jade
                // is sufficient to open the window.
                if ((this.m_NeedJadeNum > jadeNum) && (this.m_NeedGoldNum > currencyNum))
                {
                    this.Close();
                    this.m_iMoudlePlay.ShowNotice(90098398, 0);
                    this.m_iMoudlePlay.OpenUiForType(E_UIForType.UI_Pay, 0, 0, "", new object[0]);
                    return;
                }
            }
            // Any other E_ExchangeType value skips both checks and opens the window directly.
            this.Open();
        }

        public override void Close()
        {
            // Uses the same message id and handler as the registration in InitLogic, so the
            // callback it added is the one removed here.
            ATPackage.Instance.UnregistResponseCallBack<SDayCoinChangeLastNumMsg188>(0xbc, new Action<SDayCoinChangeLastNumMsg188>(this.OnReceiveCoinRemain));
            this.m_iMoudlePlay.EventCoinNumChanged -= new Action<E_CoinType, int, int>(this.OnSilverChanged);
            // Only the jade cost is cleared; m_NeedGoldNum and the remaining counts keep their
            // last values.
            this.m_NeedJadeNum = 0;
            base.Close();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // The reply handler is registered before the request is sent on the next lines, so the
            // answer cannot arrive while nothing is listening.
            ATPackage.Instance.RegistResponseCallback<SDayCoinChangeLastNumMsg188>(0xbc, new Action<SDayCoinChangeLastNumMsg188>(this.OnReceiveCoinRemain));
            this.m_iMoudlePlay.EventCoinNumChanged += new Action<E_CoinType, int, int>(this.OnSilverChanged);
            ATPackage.Instance.SendToServer(new CRequestDayCoinChangeNumMsg187(), this.m_iMoudlePlay.Master.NetGame, null);
        }

        private void OnReceiveCoinRemain(SDayCoinChangeLastNumMsg188 _GameData)
        {
            // All three counts are replaced together before the single notification, so listeners
            // always read a consistent set.
            this.m_nGoldExchangeSilverRemain = _GameData.goldChangeSilverLastNum;
            this.m_nJadeExchangeGoldRemain = _GameData.jadeChangeGlodDayLastNum;
            this.m_nJadeExchangeSilverRemain = _GameData.jadeChangeSilverDayLastNum;
            if (this.EventRemainNumChange != null)
            {
                this.EventRemainNumChange();
            }
        }

        /// <summary>
        /// lastValue is the old amount and newValue the new one. Only increases are reported, as the gain.
        /// </summary>
        private void OnSilverChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            // The handler fires for any coin type, not only silver. Decreases and unchanged values
            // raise nothing.
            if (newValue > lastValue)
            {
                if (this.EventExchangeCoin != null)
                {
                    this.EventExchangeCoin(coinType, newValue - lastValue);
                }
            }
        }

        /// <summary>
        /// The change type code used by the callers here is 1 for gold to silver, 2 for jade to
        /// silver and 3 for jade to gold. The amount is sent as given, with no local check.
        /// </summary>
        private void _ExchangeCoin(int nType, int nNum)
        {
            CChangeCoinByTypeMsg186 msg = new CChangeCoinByTypeMsg186
            {
                changeType = nType,
                changeNum = nNum
            };
            LiteClientEvent.OnSend cb = delegate (object sender, LiteClientEvent.EventArgsPackage e) {
                if (nType == 1)
                {
                    Debug.Log(1);
                }
            };
            ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame, cb);
        }

        /// <summary>
        /// Preview of the silver to expect; no range check is applied. Example: 5 gold with
        /// goldtosilver_ratio 100 gives 500.
        /// </summary>
        public int ExchangeGoldToSilverResult(int nGoldNum)
        {
            return (nGoldNum * GameConfigData.Get().goldtosilver_ratio);
        }

        public void ExchangeGoldToSilver(int nNum)
        {
            // The check uses GoldNum, which counts bound and unbound gold together. When the
            // player is short, it also switches the window to GoldExchange and raises
            // EventUpdateChangeCoin so the view can redraw for that type.
            if (this.GoldNum < nNum)
            {
                this.m_iMoudlePlay.ShowNotice(90090214, 0);
                this.m_eExchangeType = E_ExchangeType.GoldExchange;
                if (this.EventUpdateChangeCoin != null)
                {
                    this.EventUpdateChangeCoin();
                }
            }
            else
            {
                this._ExchangeCoin(1, nNum);
            }
        }

        public void ExchangeJadeToGold(int nNum)
        {
            // A jade shortfall only shows the notice; unlike the gold path, it does not change the
            // exchange type or raise an event.
            if (this.JadeNum < nNum)
            {
                this.m_iMoudlePlay.ShowNotice(90090252, 0);
            }
            else
            {
                this._ExchangeCoin(3, nNum);
            }
        }

        /// <summary>
        /// Example: 4 jade with guyutogold_ratio 50 gives 200 gold.
        /// </summary>
        public int ExchangeJadeToGoldResult(int nJadeNum)
        {
            return (nJadeNum * GameConfigData.Get().guyutogold_ratio);
        }

        public void ExchangeJadeToSilver(int nNum)
        {
            if (this.JadeNum < nNum)
            {
                this.m_iMoudlePlay.ShowNotice(90090252, 0);
            }
            else
            {
                this._ExchangeCoin(2, nNum);
            }
        }

        public int ExchangeJadeToSilverResult(int nJadeNum)
        {
            // Example: 4 jade with guyutosilver_ratio 1000 gives 4000 silver.
            return (nJadeNum * GameConfigData.Get().guyutosilver_ratio);
        }

        public delegate void DelegateExchangeCoin(E_CoinType eType, int nNum);

        public delegate void DelegateRemainNumChange();

        public delegate void DelegateUpdateChangeCoin();

        /// <summary>
        /// The logic in this class tests only GoldExchange (0) and SilverExchange (1). Every other
        /// member is only declared here.
        /// </summary>
        public enum E_ExchangeType
        {
            GoldExchange,
            SilverExchange,
            E_ExchangeType_Silver = 2,
            E_ExchangeType_Arrears = 3,
            SilverToGold_Bag = 4,
            BindGoldToGold = 5,
            gold = 6,
            ET_BIND_GOLD = 7,
            eExchangeType_Sliver = 8,
            eExchangeType_BindGold = 9,
            SilverToGift = 10,
            SilverCoin = 11,
            GoldIngot = 12,
            eSilverExchange = 13,
            eGoldExchange = 14,
            Coin = 15,
            Money = 16,
            Bind2Coin = 17,
            Gold2BindGold = 18,
            Exchange_Silver = 19,
            Exchange_Bind = 20,
            BindCoinExchange = 21,
            GoldItemExchange = 22,
            Buy_Silver = 23,
            Buy_Gold = 24,
        }
    }
}
