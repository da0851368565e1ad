/*
 * Represents one row of the exchange-box list. SetItemData stores the logic and the box, then
 * shows either the exchanged marker or the exchange button, depending on whether the box id is in
 * ltHaveGotBoxId. It colours the point requirement green when CurScore meets it and red otherwise,
 * and fills the reward slots from the box's item list. Clicking exchange shows a notice if the
 * score is too low; otherwise it sends a claim message carrying the box id to the server.
 */
using UnityEngine;
using message;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteExtra;
namespace RENLABEX.Ui
{
	public class UiOperateCommonExchangeBoxItemPanel : NGUIPanelBase 
	{
		[UnityEngine.SerializeField]
		[UnityEngine.Header("兑换")]
		private UnityEngine.GameObject ExchangeBtn;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("已兑换")]
		private UnityEngine.GameObject HaveGet;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("积分条件")]
		private UILabel ScoreLimit;
		[UnityEngine.SerializeField]
		[UnityEngine.Header("奖励物品")]
		private UiCommonSmallItemPanel[] arrItem;
			
		private UiOperateCommonExchangeBoxLogic CommonExchangeLogic;
		private CNewLuckWheelBoxData BoxInfo;

		/// <summary>
		/// Colour used for the requirement when CurScore reaches it.
		/// </summary>
		private Color OldColor = Color.green;

		public void SetItemData(UiOperateCommonExchangeBoxLogic _logic , CNewLuckWheelBoxData _data,int myScore)
		{
			UiLogic = _logic;
			CommonExchangeLogic = _logic;
			BoxInfo = _data;
			bool isHave = CommonExchangeLogic.ltHaveGotBoxId.Contains(_data.nId);
			ToolsForUI.FastSetActive(HaveGet, isHave);
			ToolsForUI.FastSetActive(ExchangeBtn, !isHave);
			if (ScoreLimit != null)
			{
				// Compares against the logic's CurScore, not the myScore argument.
				if(BoxInfo.trigger_integral <= CommonExchangeLogic.CurScore)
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
				for (int i = 0; i < arrItem.Length; ++i)
				{
					if (arrItem[i] != null)
					{
						// Slots beyond the box's item count are hidden; a slot whose item id is
						// not in the item table stays visible but is not filled.
						if (i < BoxInfo.ltItems.Count)
						{
							ToolsForUI.FastSetActive(arrItem[i].gameObject, true);
							if (AData<ItemBaseData>.Dict.ContainsKey(BoxInfo.ltItems[i].nID))
							{
								arrItem[i].UiLogic = UiLogic;
								ItemBaseData aItemBaseData = AData<ItemBaseData>.Dict[BoxInfo.ltItems[i].nID];
								arrItem[i].SetData(aItemBaseData, BoxInfo.ltItems[i].nValue,false, false);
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

		private void OnClickExchange(GameObject go)
		{
			// Rechecked against the current score at click time, independent of the colour drawn
			// earlier.
			if (this.BoxInfo.trigger_integral > this.CommonExchangeLogic.CurScore)
			{
				CommonExchangeLogic.LogicOperate.moudlePlay.ShowNotice(90161206);
				return ;
			}
			CReceiveEggPointReward20018 _msg = new CReceiveEggPointReward20018();
			_msg.reward = BoxInfo.nId;
			// Nothing in the row changes here; the exchanged state only updates when SetItemData
			// runs again.
			ATPackage.Instance.SendToServer(_msg, CommonExchangeLogic.LogicOperate.moudlePlay.Master.NetGame);
		}
        
	}
}
