/*
 * Window designer that declares inspector references for a reward table, a sell-tip label and two
 * buttons. Its Init only runs the base initialization.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;

public class UiMedalGetNewDesigner : NGUIDesignerBase 
{
    [SerializeField, Header("获得的物品table")]
    UITable mItemTable;

    [SerializeField, Header("自动出售的提示")]
    UILabel mSellTipLabel;

    [SerializeField, Header("领取按钮")]
    GameObject mGetBtn;

    [SerializeField, Header("再开一次")]
    GameObject mOpenAgain;

    public override void Init()
    {
        base.Init();
    }
}
