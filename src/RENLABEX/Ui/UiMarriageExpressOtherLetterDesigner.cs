/*
 * Runs a two-step ring-and-letter window. First the player picks one of two rings, taken from
 * ShopData by fixed ids, and buys it through quick-buy if they don't own it. Then an opening
 * effect plays, and 1.3 s later the letter panel opens, where OK sends the typed text and the
 * chosen ring's good_id through mLogic. selectitem is the shared choice: ClickSelectBtn sets it,
 * and the effect, letter and send steps read it. Init subscribes to item-update and express-result
 * events and Release removes them; a successful result plays the fly effect and closes the window
 * 1.5 s later.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 打开我喜欢的信界面UI.
	/// </summary>
	public class UiMarriageExpressOtherLetterDesigner : NGUIDesignerBase
	{
		#region Method

		#region 选戒指

		/// <summary>
		/// Ring-selection stage root: shown by Init, hidden by GoNextWriteLetter.
		/// </summary>
		[SerializeField]
		[Header("选戒指的根节点")]
		private GameObject SelectRingRoot;

		[SerializeField]
		[Header("关闭按钮")]
		private GameObject CloseBtn;

		[SerializeField]
		[Header("戒指描述")]
		private UILabel SelectRingDesLabel;

		[SerializeField]
		[Header("左边没有的加号")]
		private RenlabexUISprite LeftEmpty;

		[SerializeField]
		[Header("左边物品")]
		private UiCommonSmallItemPanel LeftItem;

		[SerializeField]
		[Header("左边货币节点")]
		private GameObject LeftBuyObj;

		[SerializeField]
		[Header("左边已有展示")]
		private GameObject LeftHaveObj;

		[SerializeField]
		[Header("左边价钱")]
		private UILabel LeftCostNum;

		[SerializeField]
		[Header("左边货币icon")]
		private RenlabexUISprite LeftCostIcon;

		[SerializeField]
		[Header("右边没有的加号")]
		private RenlabexUISprite RightEmpty;

		[SerializeField]
		[Header("右边物品")]
		private UiCommonSmallItemPanel RightItem;

		[SerializeField]
		[Header("右边价钱")]
		private UILabel RightCostNum;

		[SerializeField]
		[Header("右边货币icon")]
		private RenlabexUISprite RightCostIcon;

		[SerializeField]
		[Header("右边货币节点")]
		private GameObject RightBuyObj;

		[SerializeField]
		[Header("右边已有展示")]
		private GameObject RightHaveObj;

		[SerializeField]
		[Header("聊天按钮")]
		private GameObject ChatBtn;

		[SerializeField]
		[Header("选择戒指后的提示")]
		private UILabel RingDes;

		[SerializeField]
		[Header("选定戒指")]
		private GameObject SelectOk;

		#endregion

		#region 写信

		/// <summary>
		/// Letter stage root: hidden by Init, shown by OpenLetter, hidden again when the express
		/// result succeeds.
		/// </summary>
		[SerializeField]
		[Header("写信的根节点")]
		private GameObject WriteLetterRoot;

		/// <summary>
		/// Plays when moving to the letter stage; its loaded event lets OnEffectLoaded put the
		/// chosen ring's icon into it.
		/// </summary>
		[SerializeField]
		[Header("开启特效")]
		private UiEffectLoadPanel OpenEffect;

		[SerializeField]
		[Header("输入框")]
		private UIInput UserInput;

		[SerializeField]
		[Header("输入框铅笔特效")]
		private UiEffectLoadPanel InputTipEffect;

		[SerializeField]
		[Header("确定")]
		private GameObject OkBtn;

		[SerializeField]
		[Header("取消")]
		private GameObject CancelBtn;

		[SerializeField]
		[Header("信封飞走特效")]
		private UiEffectLoadPanel LetterFlyEffect;

		[SerializeField]
		[Header("对方的名字")]
		private UILabel RoleName;

		[SerializeField]
		[Header("新上的戒指icon")]
		private RenlabexUISprite SelectIcon;

		#endregion

		private UiMarriageExpressOtherLetterLogic mLogic;
		private const int lowShopId = 70000918;
		private const int highShopId = 70000917;
		/// <summary>
		/// Stays null when its shop id has no entry in the ShopData table.
		/// </summary>
		private ShopData lowRing;
		private ShopData hightRing;

		#region BGM

		private const int BGMId = 91901605;

		#endregion

		/// <summary>
		/// Mirrors Init: removes the same event handlers and hands music back to World.PlayBGM
		/// after the BGM that Init started.
		/// </summary>
		public override void Release()
		{
			if (OpenEffect != null)
			{
				OpenEffect.EventOnEffectLoadedNotify -= OnEffectLoaded;
				this.OpenEffect.SetActive(false);
			}
			if (LetterFlyEffect != null)
			{
				LetterFlyEffect.SetActive(false);
			}
			// Stops a pending OpenLetter if the window closes within 1.3 s of confirming a ring,
			// so the letter panel is not shown on a released window.
			CancelInvoke("OpenLetter");
			CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -=
				RefreshRing;
			CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventExpressResultNotify -=
				RecieveExpressResult;
			CGameMaster.Instance.MoudlePlay.World.PlayBGM();
			base.Release();
		}

		public override void Init()
		{
			base.Init();
			// Both mLogic and the base UiLogic are used below; mLogic is null if the logic is
			// another type.
			mLogic = UiLogic as UiMarriageExpressOtherLetterLogic;
			ToolsForUI.AddClickEvent(this.OkBtn, ClickOkBtn);
			ToolsForUI.AddClickEvent(this.CancelBtn, ClickCancelBtn);
			ToolsForUI.AddClickEvent(this.CloseBtn, ClickClose);
			ToolsForUI.AddClickEvent(this.SelectOk, ClickSelectBtn);
			ToolsForUI.AddClickEvent(this.ChatBtn, ClickChatBtn);
			ToolsForUI.FastSetActive(SelectRingRoot, true);
			ToolsForUI.FastSetActive(WriteLetterRoot, false);
			CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial +=
				RefreshRing;
			CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.EventExpressResultNotify +=
				RecieveExpressResult;

			// Both ring entries must be loaded before SetUpSelectRingUI, which reads their good_id
			// and price.
			if (AData<ShopData>.Dict.ContainsKey(lowShopId))
			{
				lowRing = AData<ShopData>.Dict[lowShopId];
			}

			if (AData<ShopData>.Dict.ContainsKey(highShopId))
			{
				hightRing = AData<ShopData>.Dict[highShopId];
			}
			SetUpSelectRingUI();
			CGameMaster.Instance.AudioPlay.Play(BGMId,
				CLogicAudioPlay.AudioType.BGM, null);
		}

		/// <summary>
		/// Item-update handler: it reads ownership again and changes the three ownership widgets on
		/// each side only when the updated item is one of the two rings. For example, after
		/// quick-buying the high ring, RightEmpty and RightBuyObj hide and RightHaveObj shows.
		/// </summary>
		private void RefreshRing(int _itemid)
		{
			// A ring with no shop entry keeps id 0 here.
			int lowItemId = 0;
			int highItemId = 0;
			if (lowRing != null)
			{
				lowItemId = lowRing.good_id;
			}

			if (hightRing != null)
			{
				highItemId = hightRing.good_id;
			}
			bool bLowExist =
				CGameMaster.Instance.MoudlePlay.ItemLogic.
					HaveItem(lowItemId);
			bool bHightExist =
				CGameMaster.Instance.MoudlePlay.ItemLogic.
					HaveItem(highItemId);
			if (_itemid == lowItemId || _itemid == highItemId)
			{
				ToolsForUI.FastSetActive(this.LeftEmpty, !bLowExist);
				ToolsForUI.FastSetActive(this.RightEmpty, !bHightExist);
				ToolsForUI.FastSetActive(this.LeftBuyObj, !bLowExist);
				ToolsForUI.FastSetActive(this.RightBuyObj, !bHightExist);
				ToolsForUI.FastSetActive(this.LeftHaveObj, bLowExist);
				ToolsForUI.FastSetActive(this.RightHaveObj, bHightExist);
			}
		}

		#region 选戒指

		/// <summary>
		/// 设置选戒指的UI.
		/// </summary>
		private void SetUpSelectRingUI()
		{
			SetLabelText(SelectRingDesLabel, 90161776);

			bool bLowExist =
				CGameMaster.Instance.MoudlePlay.ItemLogic.
					HaveItem(lowRing.good_id);
			bool bHightExist =
				CGameMaster.Instance.MoudlePlay.ItemLogic.
					HaveItem(hightRing.good_id);
			// Each side fills its item panel and price, then shows either the empty/buy widgets or
			// the owned widget, depending on whether the player has the item.
			if (lowRing != null)
			{
				if (AData<ItemBaseData>.Dict.ContainsKey(lowRing.good_id))
				{
					if (LeftItem != null)
					{
						this.LeftItem.UiLogic = this.UiLogic;
						LeftItem.SetData(AData<ItemBaseData>.
						                        Dict[lowRing.good_id]);
						SetLabelText(this.LeftItem.m_LabelName,
						             AData<ItemBaseData>.Dict[lowRing.good_id].
						                                 name);
					}
				}

				ToolsForUI.FastSetActive(this.LeftEmpty, !bLowExist);
				SetLabelText(LeftCostNum, lowRing.price.ToString());
				ToolsForUI.FastSetActive(this.LeftBuyObj, !bLowExist);
				ToolsForUI.FastSetActive(this.LeftHaveObj, bLowExist);
			}
			if (hightRing != null)
			{
				if (AData<ItemBaseData>.Dict.ContainsKey(hightRing.good_id))
				{
					if (RightItem != null)
					{
						this.RightItem.UiLogic = this.UiLogic;
						RightItem.SetData(AData<ItemBaseData>.
						                         Dict[hightRing.good_id]);
						SetLabelText(this.RightItem.m_LabelName,
						             AData<ItemBaseData>.
						                                 Dict[hightRing.good_id].
						                                 name);
						RightItem.SetTag(null);
					}
				}

				ToolsForUI.FastSetActive(this.RightEmpty, !bHightExist);
				SetLabelText(RightCostNum, hightRing.price.ToString());
				ToolsForUI.FastSetActive(this.RightHaveObj, bHightExist);
				ToolsForUI.FastSetActive(this.RightBuyObj, !bHightExist);
			}

			// The high ring starts selected, and ClickRightRing(null) shows its description so the
			// text matches that default.
			UIToggle toggle = RightItem.GetComponent<UIToggle>();
			if (toggle != null)
			{
				toggle.value = true;
			}

			// Clicking either ring item replaces RingDes with that ring's item description.
			ToolsForUI.AddClickEvent(RightItem, ClickRightRing);
			ToolsForUI.AddClickEvent(LeftItem, ClickLeftRing);
			ClickRightRing(null);
		}

		private void ClickRightRing(GameObject go)
		{
			if (AData<ItemBaseData>.Dict.ContainsKey(hightRing.good_id))
			{
				SetLabelText(RingDes, AData<ItemBaseData>.Dict[hightRing.good_id].desc);
			}
		}

		private void ClickLeftRing(GameObject go)
		{
			if (AData<ItemBaseData>.Dict.ContainsKey(lowRing.good_id))
			{
				SetLabelText(RingDes, AData<ItemBaseData>.Dict[lowRing.good_id].desc);
			}
		}

		#endregion

		#region 写信

		/// <summary>
		/// Sends the input text (empty when there is no input field) with the chosen ring's
		/// good_id; the window stays open until RecieveExpressResult reports success.
		/// </summary>
		private void ClickOkBtn(GameObject go)
		{
			if (mLogic != null)
			{
				var content = string.Empty;
				if (UserInput != null)
				{
					content = UserInput.value;
				}

				mLogic.SendLetter(content, selectitem.good_id);
			}
		}

		/// <summary>
		/// Called by name through Invoke, so renaming it breaks the delayed close.
		/// </summary>
		private void TimeClose()
		{
			mLogic.Close();
		}

		private void ClickCancelBtn(GameObject go)
		{
			this.UiLogic.Close();
		}

		#endregion

		private void ClickClose(GameObject go)
		{
			this.UiLogic.Close();
		}

		/// <summary>
		/// The ring chosen on confirm; it is reset on each confirm and read by the effect, letter
		/// and send steps.
		/// </summary>
		private ShopData selectitem = null;
		/// <summary>
		/// Reads the toggles, checking the high ring before the low one; with neither on, it shows
		/// a notice and stays on selection. An owned ring goes straight to the letter stage;
		/// otherwise quick-buy opens for one LoveRing item.
		/// </summary>
		private void ClickSelectBtn(GameObject go)
		{
			selectitem = null;
			UIToggle highToggle = RightItem.GetComponent<UIToggle>();
			if (highToggle != null && highToggle.value)
			{
				selectitem = hightRing;
			}

			if (selectitem == null)
			{
				UIToggle lowToggle = LeftItem.GetComponent<UIToggle>();
				if (lowToggle != null && lowToggle.value)
				{
					selectitem = lowRing;
				}
			}

			if (selectitem == null)
			{
				mLogic.MarriageLogic.m_iMoudlePlay.ShowNotice(90161577, 0);
				return;
			}
			
			if (!mLogic.MarriageLogic.m_iMoudlePlay.ItemLogic.HaveItem(selectitem.good_id))
			{
				// The letter stage starts from this delegate, so it opens only when the quick-buy
				// window calls it.
				UiQuickBuyItemLogic.DelegateBuyFinsh delegateBuyFinsh =
					delegate
					{
						GoNextWriteLetter();
					};

				mLogic.MarriageLogic.m_iMoudlePlay.M_uiQuickBuyItemLogic.Open(
					selectitem.good_id, 1,
					UiQuickBuyItemLogic.EQuickBuyItemType.LoveRing,
					delegateBuyFinsh);
			}
			else
			{
				GoNextWriteLetter();
			}
		}

		/// <summary>
		/// OnEffectLoaded is subscribed before the effect is activated, so a notification raised
		/// during activation still reaches it. OpenLetter is scheduled by name, 1.3 s later.
		/// </summary>
		private void GoNextWriteLetter()
		{
			ToolsForUI.FastSetActive(SelectRingRoot, false);
			if (OpenEffect != null)
			{
				OpenEffect.EventOnEffectLoadedNotify += OnEffectLoaded;
				this.OpenEffect.SetActive(true);
			}

			Invoke("OpenLetter", 1.3f);
		}

		/// <summary>
		/// Finds the effect prefab's UiMarriageSelectRingEffectPanel and sets its ring icon to the
		/// chosen item's icon.
		/// </summary>
		private void OnEffectLoaded()
		{
			if (OpenEffect != null)
			{
				var effect =
					OpenEffect.gameObject.
					           GetComponentInChildren<
						           UiMarriageSelectRingEffectPanel>();
				if (effect != null)
				{
					if (selectitem != null && selectitem != null
					    && AData<ItemBaseData>.Dict.ContainsKey(
					       		selectitem.good_id))
					{
						SetSpriteIcon(effect.RingIcon,
						              AData<ItemBaseData>.Dict[
						              	selectitem.good_id].icon);
					}
				}
			}
		}

		/// <summary>
		/// Shows the letter panel with the chosen ring icon and the other player's name from
		/// mLogic.SName. It prefills the input with localized text and hooks selection so the
		/// pencil effect hides on focus.
		/// </summary>
		private void OpenLetter()
		{
			ToolsForUI.FastSetActive(WriteLetterRoot, true);
			if (selectitem != null && AData<ItemBaseData>.Dict.ContainsKey(selectitem.good_id))
			{
				SetSpriteIcon(SelectIcon, AData<ItemBaseData>.Dict[selectitem.good_id].icon);
			}

			SetLabelText(RoleName, mLogic.SName);
			if (UserInput != null)
			{
				UserInput.value = CTools.GetTextByStrID(90161557);
				UIEventListener.Get(UserInput.gameObject).onSelect = OnInputSelect;
			}

			if (InputTipEffect != null)
			{
				InputTipEffect.SetActive(true);
			}
		}

		/// <summary>
		/// Hides the pencil hint the first time the input gains focus; losing focus does not show
		/// it again.
		/// </summary>
		private void OnInputSelect(GameObject go, bool _bSelect)
		{
			if (InputTipEffect != null && _bSelect)
			{
				InputTipEffect.SetActive(false);
			}
		}

		private void ClickChatBtn(GameObject go)
		{
			mLogic.OpenChatWindow();
		}

		/// <summary>
		/// A failed result changes nothing on screen; on success, the open effect gives way to the
		/// fly effect and the letter panel hides.
		/// </summary>
		private void RecieveExpressResult(int _roleid, bool _bOK)
		{
			if (_bOK)
			{
				if (OpenEffect != null)
				{
					this.OpenEffect.SetActive(false);
				}
				if (LetterFlyEffect != null)
				{
					this.LetterFlyEffect.SetActive(true);
				}
				ToolsForUI.FastSetActive(WriteLetterRoot, false);
				// Called by name, like OpenLetter; CancelInvoke in Release covers only OpenLetter.
				Invoke("TimeClose", 1.5f);
			}
		}

		#endregion
	}
}
