/*
 * Keeps three balance labels, for gold, jade and silver, in step with the play module passed to
 * Init. Init subscribes to two module events, wires the tap handlers and fills the labels at once.
 * A coin-change event then rewrites one label from the new amount, while a GS change re-reads all
 * balances from RoleInfo. Each Init needs one matching Release, because a second Init subscribes
 * both handlers again and Release removes only one of each.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;

/// <summary>
/// 货币UI，MM设计专用
/// </summary>
[BomberUiPanelEditor]
internal class UiCurrencyDesigner : NGUIPanelBase
{
    /// <summary>
    /// Null after Release, which makes the gold and silver tap handlers do nothing.
    /// </summary>
    CMoudlePlay m_iMoudlePlay;

    [SerializeField]
    UILabel m_aSilverNum = null;
    [SerializeField]
    UILabel m_aGoldNum = null;
    [SerializeField]
    UILabel m_aJadeNum = null;
    [SerializeField]
    GameObject m_objSilver = null;
    [SerializeField]
    GameObject m_objGold = null;
    [SerializeField]
    GameObject m_objJade = null;

    E_CoinType type;

    /// <summary>
    /// Init must get a non-null module: FreshResourceNumber reads m_iMoudlePlay without a null
    /// check.
    /// </summary>
    public void Init(CMoudlePlay moudlePlay)
    {
        Init();

        m_iMoudlePlay = moudlePlay;
        if (null != m_iMoudlePlay)
        {
            // A change to the GS value re-reads all three balances, not only the one that changed.
            m_iMoudlePlay.RoleInfo.EventRefreshGsValue += RefreshGsValue;
            m_iMoudlePlay.EventCoinNumChanged += RefreshCoinChanged;
        }

        if (m_objGold)
        {
            // The gold and silver taps both open the exchange screen, each with a different
            // exchange type. The jade tap only logs.
            UIEventListener.Get(m_objGold).onClick = OnClickGold;
        }
        if (m_objSilver)
        {
            UIEventListener.Get(m_objSilver).onClick = OnClickSilver;
        }
        if (m_objJade)
        {
            UIEventListener.Get(m_objJade).onClick = OnClickJade;
        }

        // Fills the labels from the current balances, since the subscribed events only report
        // later changes.
        FreshResourceNumber();
    }

    public override void Release()
    {
        // Mirrors the check in Init, so Release on a panel set up with a null module, or a second
        // Release, only calls the base.
        if (null != m_iMoudlePlay)
        {
            m_iMoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshGsValue;
            m_iMoudlePlay.EventCoinNumChanged -= RefreshCoinChanged;
            m_iMoudlePlay = null;
        }
        base.Release();
    }
    //货币点击逻辑
    private void OnClickJade(GameObject go)
    {
        Debug.Log("点击古玉");
    }
    private void OnClickSilver(GameObject go)
    {
        // Checking all three links means a tap after Release, or before the item logic exists, is
        // ignored.
        if (m_iMoudlePlay != null &&
            m_iMoudlePlay.ItemLogic != null &&
            m_iMoudlePlay.ItemLogic.ExchangeCoidLogic != null)
        {
            m_iMoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(
                UiExchangeCoinsLogic.E_ExchangeType.SilverExchange);
        }
    }
    private void OnClickGold(GameObject go)
    {
        if (m_iMoudlePlay != null &&
            m_iMoudlePlay.ItemLogic != null &&
            m_iMoudlePlay.ItemLogic.ExchangeCoidLogic != null)
        {
            m_iMoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(
                UiExchangeCoinsLogic.E_ExchangeType.E_ExchangeType_Arrears);
        }
    }

    /// <summary>
    /// 刷新GS
    /// </summary>
    private void RefreshGsValue(int nOldValue, int nNowGsValue)
    {
        FreshResourceNumber();
    }

    /// <summary>
    /// 刷新玩家的资源数量
    /// </summary>
    public void FreshResourceNumber()
    {
        // Each label is skipped on its own when unassigned, so a layout may show any subset of the
        // three balances.
        if (m_aGoldNum != null)
        {
            m_aGoldNum.text = m_iMoudlePlay.RoleInfo.Gold.ToString();
        }
        if (m_aJadeNum != null)
        {
            m_aJadeNum.text = m_iMoudlePlay.RoleInfo.Jade.ToString();
        }
        if (m_aSilverNum != null)
        {
            m_aSilverNum.text = m_iMoudlePlay.RoleInfo.Silver.ToString();
        }
    }

    /// <summary>
    /// Only gold, jade and silver have labels here; all other coin types are ignored.
    /// </summary>
    void RefreshCoinChanged(E_CoinType eCoinType, int nOldNum, int nNowNum)
    {
        switch (eCoinType)
        {
            case E_CoinType.E_CoinType_Gold:

                if (m_aGoldNum != null)
                {
                    // Uses the amount carried by the event rather than re-reading RoleInfo, so
                    // only the changed label is touched.
                    m_aGoldNum.text = nNowNum.ToString();
                }
                break;

            case E_CoinType.Jade:

                if (m_aJadeNum != null)
                {
                    m_aJadeNum.text = nNowNum.ToString();
                }
                break;

            case E_CoinType.Silver:

                if (m_aSilverNum != null)
                {
                    m_aSilverNum.text = nNowNum.ToString();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The body is empty, so calling this method changes no state.
    /// </summary>
    [BomberUiMethodEditor]
    void AddResource()
    {
    }
}
