/*
 * Shows one day's gift bundle in the seven-day activity and sends the buy and claim requests for
 * it. SetData looks the gift up in AData<DailyTargetData>.Dict, caches its id, day and price, and
 * sets the state widgets and icons. It also builds one item panel per gift_bag entry under
 * ItemTable. SetGiftState maps the server state to widgets: -1 not open, 0 buyable, 1 claimable, 2
 * claimed. Both click handlers read the fields cached by SetData, so SetData must succeed first.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using message;
using RENLABEX.Net;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiSevenDayGiftPanel : NGUIPanelBase
	{
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("标题图")]
		private RenlabexUISprite TitleSprite;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("宣传图")]
		private UITexture AdvTexture;		
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("物品table")]
		private UITable ItemTable;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("购买状态显示根节点")]
		private UnityEngine.GameObject BuyNumRoot;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("原价数量")]
		private UILabel OriginNum;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("现价数量")]
		private UILabel CurNum;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("购买")]
		private UnityEngine.GameObject BuyBtn;
		
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("领取次数label")]
		private UILabel GetCountLabel;
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("领取")]
		private UnityEngine.GameObject GetBtn;

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("今日已领取")]
		private UnityEngine.GameObject DoneObj;

		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("全部领取完")]
		private UnityEngine.GameObject AllGetObj;
		
		[UnityEngine.SerializeField]
		[UnityEngine.HeaderAttribute("未开启提示")]
		private UILabel NotOpenTip;


		/// <summary>
		/// Item panels created by AddPanelList in SetData and cleared in Release.
		/// </summary>
		private List<UiSevenDayGiftItemPanel> lt_Item;

		/// <summary>
		/// nBuyPrice, nID and nDay stay 0 until SetData finds the gift id; the click handlers send
		/// or compare these cached values.
		/// </summary>
		private int nBuyPrice;

		private int nID;
		private int nDay;
		public override void Release()
		{
			ToolsForUI.ClearPanelList<UiSevenDayGiftItemPanel>(ref lt_Item, this.UiLogic);
			base.Release();
		}

		/// <summary>
		/// When the id is not in the table, it only logs, and the fields and widgets keep whatever
		/// an earlier call set.
		/// </summary>
		public void SetData(CLogicOperateActivity.CTargetGiftInfo _info)
		{
			if (AData<DailyTargetData>.Dict.ContainsKey(_info.nID))
			{
				DailyTargetData data = AData<DailyTargetData>.Dict[_info.nID];
				nBuyPrice = data.nGiftBuyPrice;

				nID = _info.nID;
				nDay = data.nDay;

				SetGiftState(_info.nState, _info.nGetLeftDays, data);


				// Index 0 is the title sprite and index 1 the promotional texture; a one-element
				// array sets only the sprite.
				if (data.nGiftIconSource != null)
				{
					if (data.nGiftIconSource.Length > 0)
					{
						SetIcon(TitleSprite, data.nGiftIconSource[0]);
					}
					if (data.nGiftIconSource.Length > 1)
					{
						SetTexture(AdvTexture, data.nGiftIconSource[1]);
					}
				}

				// Called once per created panel with its index into gift_bag. The description id
				// falls back to 0 when arrGiftAwardDesId is null or shorter; for example, three
				// gifts and two description ids give the third item 0.
				NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiSevenDayGiftItemPanel> callBack = (_panel, _index) =>
				{
					if (_panel != null)
					{
						var pair = data.gift_bag[_index];

						int nDes = 0;
						if (data.arrGiftAwardDesId != null && data.arrGiftAwardDesId.Length > _index)
						{
							nDes = data.arrGiftAwardDesId[_index];
						}
						
						_panel.SetData(pair.Key, pair.Value,nDes);
					}
				};


				ToolsForUI.AddPanelList<UiSevenDayGiftItemPanel>(ref lt_Item, this.UiLogic, data.gift_bag.Length
				                                                 , "Assets/Source_UI/UISource/Source_Prefab/package_ui_OperateWindow/Operate_SevenDayWindow_GiftModel.prefab"
				                                                 , ItemTable.transform, callBack);
				// Reposition runs after the panels are added so the table lays out the new
				// children.
				if (ItemTable != null)
				{
					ItemTable.Reposition();
				}
			}
			else
			{
				LiteCommon.BLog.E(this, "KLP:不存在的礼包id：" + _info.nID);
			}
		}

		/// <summary>
		/// BuyNumRoot stays visible for both -1 and 0, so prices show before the gift opens. In
		/// state 2, _lefttimes picks the badge: 3 shows DoneObj, and 0 or less shows AllGetObj.
		/// </summary>
		public void SetGiftState(int _state,int _lefttimes,DailyTargetData _data)
		{
			if (NotOpenTip != null)
			{
				CTools.SetActive(NotOpenTip.gameObject, _state == -1);
			}
			
			CTools.SetActive(BuyNumRoot, _state == -1 || _state == 0);
			CTools.SetActive(BuyBtn, _state == 0);

			if (GetCountLabel != null)
			{
				CTools.SetActive(GetCountLabel.gameObject, _state == 1 || _state == 2);
			}
			CTools.SetActive(GetBtn, _state == 1);
			CTools.SetActive(DoneObj,_state == 2 && _lefttimes > 0);
			CTools.SetActive(AllGetObj, _state == 2 && _lefttimes <= 0);

			if (_state == -1)
			{
				//未开启
				if (NotOpenTip != null)
				{
					NotOpenTip.text = CTools.GetTextByStrID(90099278, _data.nDay);
				}
				//原价/现价
				if (OriginNum != null)
				{
					OriginNum.text = _data.nGiftOriginalPrice.ToString();
				}
				if (CurNum != null)
				{
					CurNum.text = _data.nGiftBuyPrice.ToString();
				}
			}
			else if (_state == 0)
			{
				//可购买
				if (OriginNum != null)
				{
					OriginNum.text = _data.nGiftOriginalPrice.ToString();
				}
				if (CurNum != null)
				{
					CurNum.text = _data.nGiftBuyPrice.ToString();
				}
				
				// The buy handler is attached only in state 0, the one state where BuyBtn is
				// visible.
				ToolsForUI.AddClickEvent(BuyBtn, OnClickBuy);
			}
			else if (_state == 1)
			{
				//可领取
				ToolsForUI.AddClickEvent(GetBtn, OnClickGet);

				if (GetCountLabel != null)
				{
					//剩余xx/xx天领取
					GetCountLabel.text = CTools.GetTextByStrID(90099437, _lefttimes, _data.nGiftGetDays);
				}
			}
			else if(_state == 2)
			{
				//已领取
				if (GetCountLabel != null)
				{
					GetCountLabel.text = CTools.GetTextByStrID(90099437, _lefttimes, _data.nGiftGetDays);
				}
			}
		}

		/// <summary>
		/// Compares the Gold_ShangCheng balance with the cached price. For example, with a price of
		/// 300 and a balance of 250, it shows a notice, opens exchange or recharge for 300, and
		/// sends nothing.
		/// </summary>
		void OnClickBuy(GameObject go)
		{
			//检验钱够不够，
			var value = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold_ShangCheng);
			if (value< nBuyPrice)
			{
				CGameMaster.Instance.MoudlePlay.ShowNotice(90090252);
				CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold_ShangCheng, nBuyPrice);
				return;
			}

			// The purchase message is sent only from this callback, passed as the second button
			// callback; the first gets null.
			UiMessageBoxLogic.DelegateBtnCallBack callBack = () =>
			{
				var msg = new CBuySevenGoalGiftPackageMsg1389();
				msg.day = nDay;
				msg.id = nID;
				ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
			};

			UiMessageBoxLogic logic = new UiMessageBoxLogic();
			logic.OpenForLeftAndRightBtn(
				CTools.GetTextByStrID(90096008),
				CTools.GetTextByStrID(90099279, nBuyPrice),
				CTools.GetTextByStrID(90090047),
				CTools.GetTextByStrID(90090046),
				null, callBack,true,false);
		}

		/// <summary>
		/// Type 0 marks a gift claim; the main panel's RefreshSingleState also routes _type 0
		/// updates to this panel.
		/// </summary>
		void OnClickGet(GameObject go)
		{
			var msg = new CTakeSvenGoalAwardMsg1387();
			msg.day = nDay;
			msg.type = 0;
			msg.id = nID;
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
		}
	}
}
