/*
 * Shows one level recharge option of the tomb order, with its level and money written into both a
 * normal and a high label set, and reports a selection to whoever set OnClick. Init stores the
 * option, fills both label sets with the same values and routes toggle clicks to OnClickBtn.
 * SetData selects the item as if it had been clicked. A selection turns the toggle on and passes
 * the option's rechargeId and level to OnClick, and does nothing while OnClick is unset.
 */
using UnityEngine;
using RENLABEX.Game;
using System;

public class UiTombOrderBuyLevelItem : RENLABEX.Ui.NGUIPanelBase
{
    /// <summary>
    /// 普通版货币图标
    /// </summary>
    public UILabel moneyIcon;
    /// <summary>
    /// 普通版货币数量
    /// </summary>
    public UILabel moneyValue;

    /// <summary>
    /// 高级版货币图标
    /// </summary>
    public UILabel moneyIconHigh;
    /// <summary>
    /// 高级版货币数量
    /// </summary>
    public UILabel moneyValueHigh;
    
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel level;
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel levelHigh;

    public UIToggle toggle;

    public Action<int, int> OnClick;

    private RENLABEX.Ui.UiWelfareLogic m_iLogic;

    public TombOrderInfo.TombOrderLevelRechargeInfo itemInfo;

    /// <summary>
    /// 初始化充值选项面板
    /// </summary>
    //充值信息item
    public void Init(TombOrderInfo.TombOrderLevelRechargeInfo info)
    {
        m_iLogic = UiLogic as RENLABEX.Ui.UiWelfareLogic;

        itemInfo = info;

        if (level != null && levelHigh != null)
        {
            level.text = CTools.GetTextByStrID(90178007, info.level);
            levelHigh.text = CTools.GetTextByStrID(90178007, info.level);
        }
        if (moneyIcon != null)
        {
        }
        moneyValue.text = info.money + "";
        moneyValueHigh.text = info.money + "";
        ToolsForUI.AddClickEvent(toggle, OnClickBtn);
        base.Init();
    }


    public void SetData(bool info)
    {
        OnClickBtn(null);
    }

    public void OnClickBtn(GameObject go)
    {
        if (OnClick != null)
        {
            toggle.Set(true);
            OnClick(itemInfo.rechargeId, itemInfo.level);
        }
    }
}
