/*
 * Shows the cost of one currency in a label, marked by whether the role owns enough, and keeps it
 * current. Init subscribes to the coin-change event and Release unsubscribes. Setup stores the
 * cost and redraws, and later changes of the chosen coin type redraw again.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX;
using RENLABEX.Game;

/// <summary>
/// 货币label
/// </summary>
public class UiCurrencyLabelPanel : NGUIPanelBase
{
    [SerializeField]
    E_CoinType CurrencyType = E_CoinType.E_CoinType_Gold;

    public enum E_CurrencyShowType
    {
        无,
        仅消耗,
        消耗和拥有,//	格式：消耗/拥有
    }

    [SerializeField]
    E_CurrencyShowType CurrencyShowType = E_CurrencyShowType.仅消耗;

    [SerializeField]
    UILabel m_uiLabelCurrencyNum;

    /// <summary>
    /// Cost set by Setup; it is 0 until then.
    /// </summary>
    int m_nCost;    

    public override void Init()
    {
        base.Init();
        CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += OnCurrencyChange;
    }

    public override void Release()
    {
        CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= OnCurrencyChange;
        base.Release();
    }

    void OnCurrencyChange(E_CoinType coinType, int lastValue, int newValue)
    {
        // Changes to other coin types are ignored.
        if (coinType != CurrencyType)
        {
            return;
        }

        _Setup();
    }

    void _Setup()
    {
        int nNum = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(this.CurrencyType, true);
        bool bIsEnough = false;
        // Owning exactly the cost counts as enough: cost 100 with 100 owned is enough, with 99
        // owned it is not.
        if (nNum >= m_nCost)
        {
            bIsEnough = true;
        }
        // 仅消耗 shows only the cost. 消耗和拥有 appends "/owned", so cost 100 with 80 owned gives the
        // marked "100" followed by "/80". 无 leaves the label untouched.
        if (CurrencyShowType == E_CurrencyShowType.仅消耗)
        {
            m_uiLabelCurrencyNum.text = ToolsForUI.GetTextByPlus(m_nCost.ToString(), bIsEnough);
        }else if(CurrencyShowType == E_CurrencyShowType.消耗和拥有){
            string showText = ToolsForUI.GetTextByPlus(m_nCost.ToString(), bIsEnough) + "/" + nNum;
            m_uiLabelCurrencyNum.text = showText;
        }
        
    }

    /// <summary>
    /// Does not redraw; Setup must follow to show the new type.
    /// </summary>
    public void SetCurrencyType(E_CoinType type)
    {
        CurrencyType = type;
    }

    /// <summary>
    /// nCost:消耗数
    /// </summary>
	public void Setup(int nCost)
    {
        m_nCost = nCost;
        _Setup();
    }
}
