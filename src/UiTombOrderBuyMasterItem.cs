/*
 * Shows one master upgrade recharge option with its original and discounted money values and
 * starts payment when its buy button is clicked. Init stores the option and the recharge type,
 * which the tomb order buy panel passes as 3. The click handler calls ChargePay through the game
 * master with the option's rechargeId, the OrderDirect recharge type and that stored type.
 */
using UnityEngine;

public class UiTombOrderBuyMasterItem : RENLABEX.Ui.NGUIPanelBase
{
    /// <summary>
    /// 普通版货币图标
    /// </summary>
    public UILabel oriMoneyIcon;
    /// <summary>
    /// 原始价格
    /// </summary>
    public UILabel oriMoneyValue;
    /// <summary>
    /// 折扣后货币图标
    /// </summary>
    public UILabel moneyIcon;
    /// <summary>
    /// 折扣后货币数量
    /// </summary>
    public UILabel moneyValue;

    /// <summary>
    /// 购买按钮
    /// </summary>
    [SerializeField]
    [Tooltip("购买大师按钮")]
    private GameObject m_ObjBuyBtn;

    private RENLABEX.Ui.UiWelfareLogic m_iLogic;

    public RENLABEX.Game.TombOrderInfo.TombOrderUpgradeRechargeInfo itemInfo;

    private int RechargeType = 3;
    /// <summary>
    /// 初始化充值选项面板
    /// </summary>
    //充值信息item
    public void Init(RENLABEX.Game.TombOrderInfo.TombOrderUpgradeRechargeInfo info, int rechargeType)
    {
        m_iLogic = UiLogic as RENLABEX.Ui.UiWelfareLogic;

        itemInfo = info;
        RechargeType = rechargeType;
        if (oriMoneyIcon != null)
        {
        }
        oriMoneyValue.text = info.oriMoney + "";

        if (moneyIcon != null)
        {
        }
        moneyValue.text = info.money + "";
		ToolsForUI.AddClickEvent(m_ObjBuyBtn, OnClick);
        base.Init();
    }

    void OnClick(GameObject go)
    {
		RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ChargePay(itemInfo.rechargeId, 0, E_RechargeType.OrderDirect, RechargeType, 0);
    }
}
