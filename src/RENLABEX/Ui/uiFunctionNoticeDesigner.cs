/*
 * Panel designer that fills a notice panel from its logic object: title, description, background
 * texture, reward item widgets, and either a get button or a locked message. Init hands the logic
 * two refresh callbacks and refreshes at once; each refresh picks the level entry matching the
 * logic's InitLevel, rebuilds the right-side info and sets the level list's scroll bar. Reward
 * widgets are created through the logic and tracked in lists so that Release and every rebuild can
 * remove them. Update keeps the progress scroll view's clip offset in step with the level scroll
 * view while isCheckTheChange is set.
 */
#pragma warning disable 1591

namespace RENLABEX.Ui
{
	
	using RENLABEX.Game;
	using RENLABEX.Data;
	using UnityEngine;

	/// <summary>
	/// Init must run before any refresh, click or Release, because it sets m_Logic and creates the
	/// lists those paths use.
	/// </summary>
	[BomberUiPanelEditor]
	public class uiFunctionNoticeDesigner : NGUIDesignerBase
	{
		[SerializeField, Header("功能名称")]
		private UILabel theTitil_msg;
		[SerializeField, Header("功能描述")]
		private UILabel theFunctionDes;
		[SerializeField, Header("底图")]
		private UITexture theBackPng;
		[SerializeField, Header("领取按钮")]
		private GameObject theGetBtn;
		[SerializeField, Header("不可领取展示")]
		private UILabel theCanNotGetBtn;
		[SerializeField, Header("奖励物品们的Table")]
		private UITable rewardItems_table;
		[SerializeField, Header("等级奖励展示")]
		private UITable m_Level_table;
		[SerializeField, Header("等级展示UIScrollView")]
		private UIScrollView thelevel_scrollview;
		[SerializeField, Header("进度条底图")]
		private UISlider theProgress_show;
		[SerializeField, Header("当前等级特效展示")]
		private GameObject cur_level_effert;
		[SerializeField, Header("拖拽")]
		private UIDragScrollView m_drag;
		[SerializeField, Header("进度条显示")]
		private UIScrollView theProgress_scrollview;
		[SerializeField, Header("进度条的局部坐标")]
		private Vector3 theProgressLocalPos = new Vector3(-110, -1095, 0);
		[SerializeField, Header("进度条UIScrollView的局部坐标")]
		private Vector3 theProgress_Scrovillew_LocalPos = new Vector3(0, 0, 0);
		[Header("等级成长进度指示显示差值调整")]
		public float theChangeValue = 0.1f;
		public float ChangeValue;
		[Header("箭头对齐模板的位置调整差值")]
		private float theItemAlignAtValue = 0.5f;
		/// <summary>
		/// Tolerance used by Update; with errorValue 1 and theValueOfChange 20, any offset gap
		/// strictly between 19 and 21 is left alone.
		/// </summary>
		[Header("误差值调整")]
		public int errorValue = 1;

		private UiFunctionNoticeLogic m_Logic;

		/// <summary>
		/// Widgets made by AddTheRewardItem; ReleaseItem passes each to m_Logic.RemovePanel and
		/// then clears the list.
		/// </summary>
		private System.Collections.Generic.List<UiItemCommonPanel> allRewardItems;
		private System.Collections.Generic.List<UiLevelupShowInfoItemPanel> allLevelupShowItem;
		/// <summary>
		/// Per-level heights indexed by level minus one; RefreshTheDesgner divides the entry for
		/// InitLevel by allHeight.
		/// </summary>
		private System.Collections.Generic.List<float> theAllLevelHight = new System.Collections.Generic.List<float>();
		private float allHeight;
		private float theInitValue = 0.5f;

		// 当前的展示状态和特效状态------------
		private float theCurHeight, theInitHeight;
		private bool isNeedChange;
		/// <summary>
		/// Level entry last chosen by ClickTheLevelItem; SetTheRightInfo builds the locked message
		/// from it and skips that label while it is null.
		/// </summary>
		private LevelupData m_aLevelupData;
		/// <summary>
		/// Update only syncs the two scroll views while this is true; Init sets it to false.
		/// </summary>
		private bool isCheckTheChange;
		/// <summary>
		/// Target difference between the progress view's and the level view's clip offset y that
		/// Update maintains.
		/// </summary>
		private float theValueOfChange;
		//---------------------------------------

		// 等级成长时间
		private float time_change = 1f;
		/// <summary>
		/// Holds CurFunctionID as it was at the moment the get button was clicked.
		/// </summary>
		private int LastFunction;
		#region 初始化和销毁

		/// <summary>
		/// 初始化UI
		/// </summary>
		public override void Init()
		{
			this.isCheckTheChange = false;
			// Explicit cast, so a UiLogic of any other type throws InvalidCastException here.
			this.m_Logic = (UiFunctionNoticeLogic)this.UiLogic;
			this.allRewardItems = new System.Collections.Generic.List<UiItemCommonPanel>();
			this.allLevelupShowItem = new System.Collections.Generic.List<UiLevelupShowInfoItemPanel>();
			// Release sets both callbacks back to null, so the logic stops calling into this panel
			// once it is released.
			this.m_Logic.RefreshTheDesigenr = this.RefreshTheDesgner;
			this.m_Logic.RefreshTheDesigenr_fail = this.RefreshTheDesgner_fail;
			// Fills the panel once right away from the logic's current data.
			this.RefreshTheDesgner();
			if (this.theGetBtn != null)
			{
				// Assignment, not +=, so any earlier click handler on the button is replaced.
				UIEventListener.Get(theGetBtn).onClick = OnClickGetReward;
			}
			base.Init();
		}

		
		/// <summary>
		/// 展示成功之后的回调
		/// </summary>
		public override void ShowFinished()
		{
			base.ShowFinished();
		}

		/// <summary>
		/// 销毁调用
		/// </summary>
		public override void Release()
		{
			this.m_Logic.RefreshTheDesigenr = null;
			this.m_Logic.RefreshTheDesigenr_fail = null;
			this.ReleaseItem();
			OnReleaseTheLevelRewardItem();
			base.Release();
		}

		/// <summary>
		/// 设置面板上的东西信息
		/// </summary>
		private void SetTheDesigner()
		{
			this.SetTheRightInfo();
			this.InitTheLevelupReward();
		}

		private void SetTheRightInfo()
		{
			// Old reward widgets are removed first, so repeated calls, one per level click, don't
			// stack duplicates.
			this.ReleaseItem();
			this.SetUIlabel(this.theTitil_msg, this.m_Logic.TheData.theTitle_SourceID);
			this.SetUIlabel(this.theFunctionDes, this.m_Logic.TheData.theDetil);
			this.SetTexture(this.theBackPng, this.m_Logic.TheData.theBackSpriteSourceID, false);
			if (this.theGetBtn != null)
			{
				// Shown only in the RedButton state; every other state hides it.
				this.theGetBtn.SetActive(this.m_Logic.IsCanGet == UiMainWndLogic.FunctionState.RedButton);
			}
			if (this.theCanNotGetBtn != null && m_aLevelupData != null)
			{
				// A zero m_isSpecial_Level leaves the label text as it was, and only its
				// visibility is updated below.
				if (m_aLevelupData.m_isSpecial_Level != 0)
				{
					// Starts empty, so a missing button or text entry clears the label.
					string tempString = string.Empty;
					MeunButtonData buttonData;
					if (MeunButtonData.Dict.TryGetValue(m_aLevelupData.m_isSpecial_Level, out buttonData))
					{
						TxtData tempData;
						// Three cases by unlock requirement: level and task, level only, otherwise
						// the task's minimum level; e.g. open_level 30 with open_taskid 0 takes
						// the second branch and formats its template with 30.
						if (buttonData.open_level > 0 && buttonData.open_taskid != 0)
						{
							if (TaskTemplate.Dict.ContainsKey(buttonData.open_taskid) && TxtData.Dict.TryGetValue(90098139, out tempData))
							{
								tempString = string.Format(tempData.Txt, buttonData.open_level, TaskTemplate.Dict[buttonData.open_taskid].propData.namei18nTxt);
							}
						}
						else if (buttonData.open_level > 0)
						{
							if (TxtData.Dict.TryGetValue(90098140, out tempData))
							{
								tempString = string.Format(tempData.Txt, buttonData.open_level);
							}
						}
						else if (TaskTemplate.Dict.ContainsKey(buttonData.open_taskid) && TxtData.Dict.TryGetValue(90098138, out tempData))
						{
							// In this branch open_level is zero or less, so the number comes from
							// the task's level check instead.
							tempString = string.Format(tempData.Txt, TaskTemplate.Dict[buttonData.open_taskid].triggerCondData.levelCheckData.levelMin);
						}

					}

					this.theCanNotGetBtn.text = tempString;
				}
				// Set opposite to the get button, so whenever this block runs the two never show
				// together.
				this.theCanNotGetBtn.gameObject.SetActive(this.m_Logic.IsCanGet != UiMainWndLogic.FunctionState.RedButton);
			}
			this.InitTheReward();
			// Lays out the newly added reward widgets in the table.
			if (rewardItems_table != null)
			{
				rewardItems_table.Reposition();
			}
			if (this.rewardItems_table != null)
			{
				this.rewardItems_table.Reposition();
			}
		}

		private void InitTheReward()
		{
			// Missing logic, data or reward list yields no widgets, and null entries in Rewards
			// are skipped.
			if (this.m_Logic != null && this.m_Logic.TheData != null && this.m_Logic.TheData.Rewards != null)
			{
				for (int i = 0; i < this.m_Logic.TheData.Rewards.Count; i++)
				{
					if (this.m_Logic.TheData.Rewards[i] != null)
					{
						this.AddTheRewardItem(this.m_Logic.TheData.Rewards[i].ItemID, this.m_Logic.TheData.Rewards[i].nums);
					}
				}
			}
		}

		private void AddTheRewardItem(int itemdataID, int numbs)
		{
			// rewardItems_table must be assigned, since its transform is read here without a
			// check.
			GameObject go = this.m_Logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab", rewardItems_table.transform);
			if (go != null)
			{
				go.transform.localScale = Vector3.one;
				UiItemCommonPanel itemPanel = go.GetComponent<UiItemCommonPanel>();
				// A created object without UiItemCommonPanel is removed at once and not tracked.
				if (itemPanel == null)
				{
					this.m_Logic.RemovePanel(go);
					return;
				}

				itemPanel.UiLogic = this.m_Logic;
				itemPanel.Init();
				ItemBaseData itemData;
				// An unknown item id still keeps the widget, initialized but neither set up nor
				// clickable.
				if (ItemBaseData.Dict.TryGetValue(itemdataID, out itemData))
				{
					itemPanel.Setup(itemData, numbs, false, false);
					itemPanel.EventOnSelected = this.OpenItemDetial;
				}

				this.allRewardItems.Add(itemPanel);
			}
		}

		private void OpenItemDetial(UiItemCommonPanel panel)
		{
			CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(panel.ModelData, true, true, false, false, true, true, false);
		}

		private void ReleaseItem()
		{
			for (int i = 0; i < this.allRewardItems.Count; i++)
			{
				this.m_Logic.RemovePanel(this.allRewardItems[i].gameObject);
			}
			this.allRewardItems.Clear();
		}

		private void InitTheLevelupReward()
		{
		}

		private void AddTheLevelRewardItem(UiFunctionNoticeLogic.LevelShowInfo _theInfo)
		{
		}

		private void OnReleaseTheLevelRewardItem()
		{
			for (int i = 0; i < this.allLevelupShowItem.Count; i++)
			{
				// Each item is reverted before its panel is handed back to the logic.
				this.allLevelupShowItem[i].RevertItem();
				this.m_Logic.RemovePanel(this.allLevelupShowItem[i].gameObject);
			}
			allLevelupShowItem.Clear();
		}

		/// <summary>
		/// 点击了等级项事件
		/// </summary>
		/// <param name="_levelID">等级</param>
		private void ClickTheLevelItem(int _levelID)
		{
			// Linear scan for the first entry whose m_level equals the id; dictionary order
			// decides which entry wins if several match, and no match leaves the panel unchanged.
			var itor = LevelupData.Dict.GetEnumerator();
			while (itor.MoveNext())
			{
				if (itor.Current.Value.m_level == _levelID)
				{
					// Runs before m_aLevelupData is replaced and SetTheRightInfo reads the logic's
					// data and state.
					this.m_Logic.RefreshTheRightShow(itor.Current.Value.m_isSpecial_Level, _levelID);
					m_aLevelupData = itor.Current.Value;
					this.SetTheRightInfo();
					break;
				}
			}
		}
		#endregion

		#region 刷新界面的逻辑
		private void RefreshTheDesgner()
		{
			// 这里切换到该重新的等级
			this.ClickTheLevelItem(this.m_Logic.InitLevel);
			// Sets value to 1 - height / allHeight, e.g. 300 of 1200 gives 0.75; the loop only
			// finds index InitLevel - 1, so an out-of-range level leaves the bar alone, and a zero
			// allHeight gives an infinite or NaN value rather than an exception.
			if (this.thelevel_scrollview != null && this.thelevel_scrollview.verticalScrollBar != null)
			{
				for (int i = 0; i < theAllLevelHight.Count; i++)
				{
					if (i == this.m_Logic.InitLevel - 1)
					{
						this.thelevel_scrollview.verticalScrollBar.value = 1 - theAllLevelHight[i] / allHeight;
						break;
					}
				}
			}
		}
		private void RefreshTheDesgner_fail()
		{
			// Runs the normal refresh first, then overrides its result: the get button is hidden
			// and the label shows theNoticeMsg whatever the level.
			this.RefreshTheDesgner();
			if (this.theGetBtn != null)
			{
				this.theGetBtn.SetActive(false);
			}
			if (this.theCanNotGetBtn != null)
			{
				this.theCanNotGetBtn.text = this.m_Logic.TheData.theNoticeMsg;
				this.theCanNotGetBtn.gameObject.SetActive(true);
			}
		}
		/// <summary>
		/// 设置等级提升展示信息
		/// </summary>
		private void SetTheProgressShow()
		{
		}

		/// <summary>
		/// 设置uilable
		/// </summary>
		/// <param name="m_label">UILable指针</param>
		/// <param name="_msg">UILable信息</param>
		private void SetUIlabel(UILabel m_label, string _msg)
		{
			// A null label or null text does nothing, so null keeps the old text while an empty
			// string clears it.
			if (m_label != null)
			{
				if (_msg != null)
				{
					m_label.text = _msg;
				}
			}
		}

		[BomberUiMethodEditor]
		private void OnClickClose()
		{
			// Closes through the logic object, not through the designer.
			this.UiLogic.Close();
		}
		#endregion
		#region 点击事件
		[BomberUiMethodEditor]
		private void OnClickGetReward(GameObject go)
		{
			// Captures the current function id before asking the logic for the reward.
			LastFunction = m_Logic.CurFunctionID;
			this.m_Logic.GeTTheReward();
		}

		#endregion


		void Update()
		{
			if (isCheckTheChange && theProgress_scrollview != null && thelevel_scrollview != null)
			{
				// Resyncs only when the current gap between the two clip offsets' y values is at
				// least errorValue away from theValueOfChange.
				if (theValueOfChange + errorValue <= theProgress_scrollview.panel.clipOffset.y - thelevel_scrollview.panel.clipOffset.y
					|| theValueOfChange - errorValue >= theProgress_scrollview.panel.clipOffset.y - thelevel_scrollview.panel.clipOffset.y)
				{
					// Offset y and position y get opposite signs of the same value, the level
					// view's offset y plus theValueOfChange; both keep the progress view's current
					// offset x.
					Vector2 theV = new Vector2(theProgress_scrollview.panel.clipOffset.x, (thelevel_scrollview.panel.clipOffset.y + theValueOfChange));
					Vector2 theV2 = new Vector2(theProgress_scrollview.panel.clipOffset.x, -(thelevel_scrollview.panel.clipOffset.y + theValueOfChange));
					// Converted from Vector2, so local z becomes 0.
					Vector3 theLP = theV2;
					theProgress_scrollview.panel.clipOffset = theV;
					theProgress_scrollview.transform.localPosition = theLP;
				}
			}
		}
	}
}

#pragma warning restore 1591
