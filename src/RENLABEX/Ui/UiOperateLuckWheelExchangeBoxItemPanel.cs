/*
 * Shows one row of the exchange-box list and handles its exchange click. SetItemData stores the
 * logic and box data. It shows either the claimed marker or the exchange button, depending on
 * whether the box id is in ltHaveGotBoxId, and colours the score requirement. It then fills as
 * many reward slots as the box has items. Clicking exchange checks the score again and sends a
 * CReceiveLuckDrawReward1547 request carrying the box id.
 */
using UnityEngine;
using LiteNet;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiOperateLuckWheelExchangeBoxItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("兑换")]
        GameObject ExchangeBtn;
        [SerializeField, Header("已兑换")]
        GameObject HaveGet;
        [SerializeField, Header("积分条件")]
        UILabel ScoreLimit;
        [SerializeField, Header("奖励物品")]
        UiCommonSmallItemPanel[] arrItem;

        UiOperateLuckWheelExchangeBoxLogic LuckExchangeLogic;
        CNewLuckWheelBoxData BoxInfo;

        /// <summary>
        /// The colour for a requirement the player already meets. Color.red marks one not yet met.
        /// </summary>
        Color OldColor = Color.green;

        public void SetItemData(UiOperateLuckWheelExchangeBoxLogic _logic, CNewLuckWheelBoxData _data, int myScore)
        {
            UiLogic = _logic;
            LuckExchangeLogic = _logic;
            BoxInfo = _data;

            // A claimed box shows the claimed marker and hides the exchange button; an unclaimed
            // box does the reverse.
            bool bGet = LuckExchangeLogic.ltHaveGotBoxId.Contains(_data.nId);
            ToolsForUI.FastSetActive(HaveGet, bGet);
            ToolsForUI.FastSetActive(ExchangeBtn, !bGet);   

            if (ScoreLimit != null)
            {
                // An equal score counts as enough: a requirement of 100 with a score of 100 turns
                // green.
                if (BoxInfo.trigger_integral <= LuckExchangeLogic.MyLuckWheelScore)
                {
                    ScoreLimit.color = OldColor;
                }
                else
                {
                    ScoreLimit.color = Color.red;
                }
                ScoreLimit.text = BoxInfo.trigger_integral.ToString();
            }

            ToolsForUI.AddClickEvent(ExchangeBtn, OnClickExchange);

            if (arrItem != null)
            {
                for (int i = 0; i < arrItem.Length; i++)
                {
                    if (arrItem[i] != null)
                    {
                        // Slots past the reward count are hidden. With 4 slots and 2 rewards,
                        // slots 0 and 1 are shown and slots 2 and 3 are hidden. A shown slot whose
                        // item id is not in the item table keeps whatever it showed before.
                        if (i < BoxInfo.ltItems.Count)
                        {
                            ToolsForUI.FastSetActive(arrItem[i].gameObject, true);

                            if (AData<ItemBaseData>.Dict.ContainsKey(BoxInfo.ltItems[i].nID))
                            {
                                arrItem[i].UiLogic = UiLogic;
                                var iteminfo = AData<ItemBaseData>.Dict[BoxInfo.ltItems[i].nID];
                                arrItem[i].SetData(iteminfo, BoxInfo.ltItems[i].nValue);
                            }
                        }
                        else
                        {
                            ToolsForUI.FastSetActive(arrItem[i].gameObject, false);
                        }
                    }
                }
            }
        }

        void OnClickExchange(GameObject go)
        {
            // A score below the requirement shows notice 90161206 and sends nothing.
            if (BoxInfo.trigger_integral > LuckExchangeLogic.MyLuckWheelScore)
            {
                LuckExchangeLogic.LogicOperate.moudlePlay.ShowNotice(90161206);
                return;
            }

            message.CReceiveLuckDrawReward1547 req = new message.CReceiveLuckDrawReward1547();
            req.reward = BoxInfo.nId;
            ATPackage.Instance.SendToServer(req, LuckExchangeLogic.LogicOperate.moudlePlay.Master.NetGame, null);
        }
    }
}
