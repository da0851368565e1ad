/*
 * Drives the marriage-equipment upgrade window, with every refresh reading the selected equipment
 * through m_iLogic.GetEquipInfoByEquipId(curSelectEquipId). Init subscribes to the logic object's
 * red-point, selection and box-update events, and Release removes them. ShowFinished copies the
 * logic's selected id, then ShowUiInfo redraws the icon, stage and level labels, list, stars, cost
 * rows, buttons, title and properties, and CheckCurStatus sets the two red points. The views
 * branch on whether the equipment is full, on BLockEquip, on the GradeUp step or on the LevelUp
 * step, and costs and properties come from the next MarryEquipStrengthenData entry. The strengthen
 * and advance buttons send one request, with a true flag for one-key, and a box update for the
 * selected id redraws and plays the star and grade effects.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Panel designer whose refresh methods all key off curSelectEquipId; m_iLogic must be a
	/// UiMarriageEquipLogic, since ShowFinished and most other methods dereference it without a
	/// null check.
	/// </summary>
	public class UiMarriageEquipDesigner : NGUIDesignerBase
	{
		[SerializeField][Tooltip("左侧显示内容总挂点")]private GameObject leftRoot;
		[SerializeField][Tooltip("无装备时显示的界面")]private GameObject emptyEquipObj;
		[SerializeField][Tooltip("装备列表挂点Table")]private UITable m_uiMarriageEquipListTable;
		[SerializeField][Tooltip("装备列表滚动区域")]private UIScrollView equipItemScroll;
		[SerializeField][Tooltip("装备槽图标")]private UISprite equipCellIcon;
		[SerializeField][Tooltip("装备槽品框")]private UISprite equipCellQuality;
		[SerializeField][Tooltip("装备星级")]private UiEquipStarPanel equipCellStars;
		/// <summary>
		/// Star objects indexed by strengthen level minus one; ShowStar walks positions up to 9 and
		/// ShowLevelUpEff indexes by level, so at least ten entries are needed.
		/// </summary>
		[SerializeField][Header("星星列表")]private GameObject[] arrStar = new GameObject[10];
		[SerializeField][Tooltip("装备框段数文本")]private UILabel equipCellStage;	
		[SerializeField][Tooltip("装备框星数文本")]private UILabel equipCellLevel;

		[Header("属性显示部分")]
		[SerializeField][Tooltip("所有属性Table")]private UITable propTable;
		[SerializeField][Tooltip("强化达到装备上限提示")]private UILabel equipCanntStrongLabel;		

		[Header("消耗道具和按钮显示")]
		[SerializeField][Header("强化按钮")]private GameObject strongthenBtn;
		[SerializeField][Header("一键强化按钮")]private GameObject oneKeyStrongthenBtn;
		[SerializeField][Header("进阶按钮")]private GameObject advanceBtn;
		[SerializeField][Header("关闭")]private GameObject closeBtn;
		[SerializeField][Tooltip("等级不足不能强化的提示文字")]private UILabel levelNotEnoughLabel;
		[SerializeField][Tooltip("消耗物品Table")]private UITable consumeItemsTable;
		[SerializeField][Tooltip("升级标题")]private UILabel uiTitileLabel;
		[SerializeField][Tooltip("满阶段属性")]private GameObject uiMaxPropObj;
		[Header("红点")]
		[SerializeField][Header("强化红点")]private GameObject uiRedPointStrengthObj;
		[SerializeField][Header("进阶红点")]private GameObject uiRedPointAdvanceObj;
		[SerializeField][Tooltip("等级已满显示的对象")]private GameObject levelIsTopObj;
		[SerializeField][Tooltip("等级未满显示的对象")]private GameObject levelIsNotTopObj;
		
		[Header("特效")]
		[SerializeField][Tooltip("升星特效")]private UiEffectLoadPanel starUpEffObj;
		[SerializeField][Tooltip("拖尾特效")]private UiEffectLoadPanel starTailEffObj;
		[SerializeField][Tooltip("升级特效")]private UiEffectLoadPanel levelUpEffObj;
		[SerializeField][Tooltip("升阶特效")]private UiEffectLoadPanel gradeUpEffObj;
		[SerializeField][Tooltip("升星补间")]private TweenPosition starUpTweenPos;
		
		/// <summary>
		/// Typed view of UiLogic set in Init; when the cast gives null, Init skips the event hookup
		/// but still builds the cost pool and click handlers.
		/// </summary>
		private UiMarriageEquipLogic m_iLogic;
		/// <summary>
		/// Id of the equipment shown on the right; reset to 0 in Release and taken from
		/// m_iLogic.SelectEquipId in ShowFinished or from the EventSelectEquipId argument.
		/// </summary>
		private int curSelectEquipId = 0;
		/// <summary>
		/// List rows rebuilt by ShowListItem; OnMarryEquipBoxUpdate and ReSetRedPoint walk these
		/// rows to forward effects and red-point refreshes.
		/// </summary>
		private List<UiMarriageEquipItemPanel> m_ltMarriageEquipItem;
		/// <summary>
		/// Pool of cost rows created in Init; ShowItem clears and resizes it so item costs take the
		/// first slots and money costs follow.
		/// </summary>
		private DynamicTable<UIConsumeItemPanel> consumeList;
		private List<UiMarriageEquipStrengthenPropPanel> m_ltPropertyItemPanel;

		/// <summary>
		/// Key object for TimeCallBack, letting ShowLevelUpEff stop a pending effect release before
		/// scheduling a new one.
		/// </summary>
		private object effectTimeObj = new object();
		
		/// <summary>
		/// Events are hooked before the cost pool and click handlers are built; the pool calls
		/// OnConsumeItemInited for each row it creates, so every cost row forwards clicks to
		/// OnClickConsume.
		/// </summary>
		public override void Init()
		{
			base.Init();
			m_iLogic = UiLogic as UiMarriageEquipLogic;
			if(m_iLogic != null)
			{
				m_iLogic.EventRedPoint += ReSetRedPoint;
				m_iLogic.EventSelectEquipId += OnSelectEquipId;
				m_iLogic.MarriageLogic.EventMarryEquipBoxUpdate += OnMarryEquipBoxUpdate;
			}
				
			consumeList = new DynamicTable<UIConsumeItemPanel>(m_iLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarryEquipWindowaterial_Model.prefab", consumeItemsTable.transform, OnConsumeItemInited, false);
			
			ToolsForUI.AddClickEvent(strongthenBtn, OnClickStrengthBtn);
			ToolsForUI.AddClickEvent(oneKeyStrongthenBtn, OnClickOneKeyStrengthenBtn);
			ToolsForUI.AddClickEvent(advanceBtn, OnClickAdvanceBtn);
			ToolsForUI.AddClickEvent(closeBtn, OnClickCloseBtn);
		}
		
		/// <summary>
		/// Undoes Init: drops the cost pool, releases the four effect loaders, unsubscribes the
		/// three events and clears property rows, then zeroes the selection so the next
		/// ShowFinished reads it again.
		/// </summary>
		public override void Release()
		{			
			if(consumeList != null)
			{
				consumeList.Clear();
				consumeList = null;
			}
			if(starUpEffObj != null)
			{
				starUpEffObj.Release();
			}
			if(starTailEffObj != null)
			{
				starTailEffObj.Release();
			}
			if(levelUpEffObj != null)
			{
				levelUpEffObj.Release();
			}
			if(gradeUpEffObj != null)
			{
				gradeUpEffObj.Release();
			}

			if(m_iLogic != null)
			{
				m_iLogic.EventRedPoint -= ReSetRedPoint;
				m_iLogic.EventSelectEquipId -= OnSelectEquipId;
				m_iLogic.MarriageLogic.EventMarryEquipBoxUpdate -= OnMarryEquipBoxUpdate;
				ToolsForUI.ClearPanelList<UiMarriageEquipStrengthenPropPanel>(ref m_ltPropertyItemPanel , m_iLogic);
			}
			curSelectEquipId = 0;
			base.Release();
		}
		
		/// <summary>
		/// The selection is copied before the redraw, so every Show method reads the id currently
		/// held by the logic object.
		/// </summary>
		public override void ShowFinished ()
		{
			curSelectEquipId = m_iLogic.SelectEquipId;
			base.ShowFinished ();
			ShowUiInfo();
			CheckCurStatus();
		}

		private void ShowUiInfo()
		{
			ShowIcon();
			ShowGradeAndLevel();
			ShowEquipInfo();
		}
		
		private void ShowIcon()
		{
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null && _info.CMarryEquipBoxData != null)
			{
				if(equipCellIcon != null)
				{
					SetIcon(equipCellIcon, _info.CMarryEquipBoxData.icon);
				}
				if(equipCellQuality != null)
				{
					SetQualityIcon(equipCellQuality, _info.CMarryEquipBoxData.quality);
				}
			}
		}
		
		/// <summary>
		/// Stage and level labels come from the strengthen data: lv id 0 shows 0段 and 0级, the
		/// GradeUp step fixes the level at 10级, and in LevelUp a grade above 1 at level 1 shows
		/// level 0, so grade 3 level 1 reads 3段 0级 while grade 1 level 4 reads 1段 4级.
		/// </summary>
		private void ShowGradeAndLevel()
		{
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null)
			{
				if(_info.MarryEquipLvId == 0)
				{
					if(equipCellStage != null)
					{
						equipCellStage.text = "0段";
					}
					if(equipCellLevel != null)
					{
						equipCellLevel.text = "0级";
					}
				}else if(_info.CMarryEqupStrengthenData != null)
				{
					if(_info.GetCurMarryEquipType() == MarryEquipUpType.GradeUp)
					{
						if(equipCellStage != null)
						{
							equipCellStage.text = _info.CMarryEqupStrengthenData.grade_id + "段";
						}
						if(equipCellLevel != null)
						{
							equipCellLevel.text = "10级";
						}
					}else
					{
						if(_info.CMarryEqupStrengthenData.grade_id > 1 && _info.CMarryEqupStrengthenData.level == 1)
						{
							if(equipCellStage != null)
							{
								equipCellStage.text = _info.CMarryEqupStrengthenData.grade_id + "段";
							}
							if(equipCellLevel != null)
							{
								equipCellLevel.text = "0级";
							}
						}else
						{
							if(equipCellStage != null)
							{
								equipCellStage.text = _info.CMarryEqupStrengthenData.grade_id + "段";
							}
							if(equipCellLevel != null)
							{
								equipCellLevel.text = _info.CMarryEqupStrengthenData.level + "级";
							}
						}						
					}
				}
			}
		}
		
		/// <summary>
		/// Redraws everything that depends on the selection except the icon and labels;
		/// OnMarryEquipBoxUpdate pairs it with ShowGradeAndLevel but not ShowIcon.
		/// </summary>
		private void ShowEquipInfo()
		{
			ShowListItem();
			ShowStar();
			ShowItem();
			ShowButton();
			ShowTitle();
			ShowProperty();
		}
		
		/// <summary>
		/// 显示玩家可使用的装备列表
		/// </summary>
		private void ShowListItem()
		{
			if(m_uiMarriageEquipListTable == null)
				return;
			
			// Old rows are destroyed before new ones are added, so repeated calls do not duplicate
			// entries.
			RemoveMarriageEquipList();
			
			UiMarriageEquipItemPanel panel = null;
			
			if(m_ltMarriageEquipItem == null)
			{
				m_ltMarriageEquipItem = new List<UiMarriageEquipItemPanel>();
			}
			
			if(m_iLogic.ltCMarryEquipInfo != null && m_iLogic.ltCMarryEquipInfo.Count > 0)
			{
				for(int i = 0 ; i< m_iLogic.ltCMarryEquipInfo.Count; i++)
				{
					// One row per entry of ltCMarryEquipInfo in list order, each wired to
					// OnClickMarryEquipItem for selection.
					var go = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarryEquipWindow_ListModel.prefab", m_uiMarriageEquipListTable.transform);
					if(go != null)
					{
						go.transform.localPosition = Vector3.zero;
						panel = go.GetComponent<UiMarriageEquipItemPanel>();
						if(panel != null)
						{
							panel.UiLogic = UiLogic;
							panel.Init();
							panel.SetUp(m_iLogic.ltCMarryEquipInfo[i],OnClickMarryEquipItem);
							m_ltMarriageEquipItem.Add(panel);
						}
					}else
					{
						Destroy(go);
					}
				}
			}
			// Reposition lays out the new rows and ResetPosition scrolls back to the start, so the
			// list returns to the top on every redraw.
			m_uiMarriageEquipListTable.Reposition();
			if(equipItemScroll != null)
			{
				equipItemScroll.ResetPosition();
			}
		}
		
		/// <summary>
		/// Hides every star, then shows the first GetStrengthenStars ones; with 4 stars, entries 0
		/// to 3 are shown and 4 to 9 stay hidden.
		/// </summary>
		private void ShowStar()
		{
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			for(int i = 0; i < arrStar.Length ; i++)
			{
				CommonDesigner.SetObjectVisable( arrStar[i], false);
			}
			if(arrStar != null && _info != null)
			{
				for( int i = 0; i < _info.GetStrengthenStars (); i++)
				{
					CommonDesigner.SetObjectVisable(arrStar[i], true);
				}
				
				for( int i = _info.GetStrengthenStars ();i < 10 ; i++)
				{
					CommonDesigner.SetObjectVisable(arrStar[i], false);
				}
			}
		}
		
		/// <summary>
		/// Cost rows come from the current strengthen data's grade lists in the GradeUp step;
		/// otherwise they come from the next level's data, reached through the box's equip_levle
		/// when MarryEquipLvId is 0 or through GetNextEquipLevelId.
		/// </summary>
		private void ShowItem()
		{
			if(consumeItemsTable != null)
			{
				consumeItemsTable.Reposition();
			}
			
			// Clearing first leaves the table empty when no info or no matching next-level data is
			// found.
			consumeList.Clear();
			
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null)
			{
				if(_info.GetCurMarryEquipType() == MarryEquipUpType.GradeUp)
				{
					if(_info.CMarryEqupStrengthenData != null)
					{
						int consumeCount = 0;
						consumeCount += _info.CMarryEqupStrengthenData.ltGrade_cost_item.Count;
						consumeCount += _info.CMarryEqupStrengthenData.ltGrade_cost_money.Count;
						
						// Size is item count plus money count; with 2 items and 1 money cost,
						// items fill slots 0 and 1 and the money row goes to slot 2.
						consumeList.Resize(consumeCount, true);
						
						for(int i = 0; i < _info.CMarryEqupStrengthenData.ltGrade_cost_item.Count ; i++)
						{
							int haveNum = 0;
							int needNum = _info.CMarryEqupStrengthenData.ltGrade_cost_item[i].nValue;
							int equipId = _info.CMarryEqupStrengthenData.ltGrade_cost_item[i].nID;
							
							// Owned count is shown beside the required nValue, and the id is
							// passed to the row so a click can report which cost to obtain.
							haveNum = m_iLogic.MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(equipId, true);
							
							consumeList[i].SetItems(equipId, haveNum, needNum);
						}
						
						for(int i = 0; i < _info.CMarryEqupStrengthenData.ltGrade_cost_money.Count ; i++)
						{
							int haveNum = 0;
							int needNum = _info.CMarryEqupStrengthenData.ltGrade_cost_money[i].nValue;
							int equipId = _info.CMarryEqupStrengthenData.ltGrade_cost_money[i].nID;
							// Money rows are offset past the item rows so the two loops never
							// write the same slot.
							int idx = i + _info.CMarryEqupStrengthenData.ltGrade_cost_item.Count;
							
							haveNum = m_iLogic.MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(equipId, true);
							
							consumeList[idx].SetItems(equipId, haveNum, needNum);
						}
					}
				}else
				{
					int nextEquipLvId = 0;
					if(_info.MarryEquipLvId == 0)
					{
						MarryEquipBoxData data = null;
						if( AData<MarryEquipBoxData>.Dict.TryGetValue(curSelectEquipId, out data))
						{
							nextEquipLvId = data.equip_levle;
						}
					}else
					{
						nextEquipLvId = _info.GetNextEquipLevelId();
					}
					MarryEquipStrengthenData nextData = null;
					// When nextEquipLvId has no entry, including 0 after a failed box lookup, no
					// cost rows are shown.
					if(AData<MarryEquipStrengthenData>.Dict.TryGetValue(nextEquipLvId, out nextData))
					{
						int consumeCount = 0;
						consumeCount += nextData.ltCost_item.Count;
						consumeCount += nextData.ltCost_money.Count;
						
						consumeList.Resize(consumeCount, true);
						
						for(int i = 0; i < nextData.ltCost_item.Count ; i++)
						{
							int haveNum = 0;
							int needNum = nextData.ltCost_item[i].nValue;
							int equipId = nextData.ltCost_item[i].nID;
							
							haveNum = m_iLogic.MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(equipId, true);
							
							consumeList[i].SetItems(equipId, haveNum, needNum);
						}
						
						for(int i = 0; i < nextData.ltCost_money.Count ; i++)
						{
							int haveNum = 0;
							int needNum = nextData.ltCost_money[i].nValue;
							int equipId = nextData.ltCost_money[i].nID;
							int idx = i + nextData.ltCost_item.Count;
							
							haveNum = m_iLogic.MarriageLogic.m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(equipId, true);
							
							consumeList[idx].SetItems(equipId, haveNum, needNum);
						}
					}
				}
			}
			if(consumeItemsTable != null)
			{
				consumeItemsTable.Reposition();
			}
		}
		
		/// <summary>
		/// Picks one of four states in order: full, BLockEquip returning false, GradeUp, then
		/// ordinary LevelUp. The full state only swaps levelIsTopObj and levelIsNotTopObj and
		/// leaves the three buttons and the hint label as they were.
		/// </summary>
		private void ShowButton()
		{
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null)
			{
				//满级状态
				if(_info.BIsFull())
				{
					CommonDesigner.SetObjectVisable(levelIsTopObj, true);
					CommonDesigner.SetObjectVisable(levelIsNotTopObj, false);
				}
				//装备封印
				else if(!m_iLogic.BLockEquip(curSelectEquipId))
				{
					CommonDesigner.SetObjectVisable(levelIsTopObj, false);
					CommonDesigner.SetObjectVisable(levelIsNotTopObj, true);
					
					CommonDesigner.SetObjectVisable(strongthenBtn, false);
					CommonDesigner.SetObjectVisable(oneKeyStrongthenBtn, false);
					CommonDesigner.SetObjectVisable(advanceBtn, false);
					if(levelNotEnoughLabel != null)
					{
						int blockId =0;
						int level=0;
						int lovelValue = 0;
						// The returned box id, level and value fill text 90200897 with that box's
						// name; the hint only appears when the box id exists in MarryEquipBoxData.
						m_iLogic.GetLockEquipInfo(curSelectEquipId,out blockId,out level,out lovelValue);
						
						MarryEquipBoxData data = null;
						if(AData<MarryEquipBoxData>.Dict.TryGetValue(blockId, out data))
						{
							string equipName = CTools.GetTextByStrID(data.name);
							levelNotEnoughLabel.text = CTools.GetTextByStrID(90200897, equipName, level, lovelValue); 
							CommonDesigner.SetObjectVisable(levelNotEnoughLabel, true);
						}
					}
				}
				//进阶状态
				else if(_info.GetCurMarryEquipType() == MarryEquipUpType.GradeUp)
				{
					// Favor is read from the friend entry whose RoleId matches MyMate.nRoleId;
					// with no such friend it stays 0, so any positive requirement hides the
					// advance button.
					FriendInfo friend = m_iLogic.MarriageLogic.m_iMoudlePlay.SocialLogic.FriendList.Find( p => p.RoleId == m_iLogic.MarriageLogic.MyMate.nRoleId);
					int loveValue = 0;
					if(friend != null)
					{
						loveValue = friend.nFavor;
					}
					int needLovValue = m_iLogic.GetGradeLoveValue(curSelectEquipId);

					// Needing 500 with 300 held shows text 90200899 with 300 and 500 and hides all
					// three buttons; holding 500 or more shows only the advance button.
					if(needLovValue > loveValue)
					{
						CommonDesigner.SetObjectVisable(levelIsTopObj, false);
						CommonDesigner.SetObjectVisable(levelIsNotTopObj, true);
							
						CommonDesigner.SetObjectVisable(strongthenBtn, false);
						CommonDesigner.SetObjectVisable(oneKeyStrongthenBtn, false);
						CommonDesigner.SetObjectVisable(advanceBtn, false);
						if(levelNotEnoughLabel != null)
						{
							levelNotEnoughLabel.text = CTools.GetTextByStrID(90200899, loveValue, needLovValue); 
							CommonDesigner.SetObjectVisable(levelNotEnoughLabel, true);
						}
					}else
					{
						CommonDesigner.SetObjectVisable(levelIsTopObj, false);
						CommonDesigner.SetObjectVisable(levelIsNotTopObj, true);
							
						CommonDesigner.SetObjectVisable(strongthenBtn, false);
						CommonDesigner.SetObjectVisable(oneKeyStrongthenBtn, false);
						CommonDesigner.SetObjectVisable(advanceBtn, true);
						CommonDesigner.SetObjectVisable(levelNotEnoughLabel, false);
					}
				}
				//未满级但也未被封印状态
				else
				{
					CommonDesigner.SetObjectVisable(levelIsTopObj, false);
					CommonDesigner.SetObjectVisable(levelIsNotTopObj, true);
					CTools.SetActive(strongthenBtn, true);
					CTools.SetActive(oneKeyStrongthenBtn, true);
					CTools.SetActive(advanceBtn, false);
					CommonDesigner.SetObjectVisable(levelNotEnoughLabel, false);
				}
			}
		}
		
		/// <summary>
		/// Leaves the title unchanged when no info is found; the text id depends only on whether
		/// the step is GradeUp.
		/// </summary>
		private void ShowTitle()
		{
			if(uiTitileLabel != null)
			{
				MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
				if(_info != null)
				{
					if(_info.GetCurMarryEquipType() == MarryEquipUpType.GradeUp)
					{
						uiTitileLabel.text = CTools.GetTextByStrID(90200895);
					}else
					{
						uiTitileLabel.text = CTools.GetTextByStrID(90200894);
					}
				}
			}
		}
		
		/// <summary>
		/// Full equipment shows its current grade or level properties with no next value; otherwise
		/// each row pairs a current entry with the entry at the same index of the next list.
		/// </summary>
		private void ShowProperty()
		{
			ToolsForUI.ClearPanelList(ref m_ltPropertyItemPanel , m_iLogic);
			
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info == null)
			{
				CTools.SetActive(uiMaxPropObj, false);
				return;
			}else if(_info != null)
			{
				CTools.SetActive(uiMaxPropObj, _info.BIsFull());
			}
			
			if(_info.BIsFull())
			{
				if(propTable != null)
				{
					List<IdAndIntValue> propList = new List<IdAndIntValue>();
					
					if(_info.GetCurMarryEquipType() == MarryEquipUpType.GradeUp)
					{
						// Full equipment must carry strengthen data, since it is read here without
						// a check.
						propList = _info.CMarryEqupStrengthenData.ltGrade_prop;
					}else
					{
						propList = _info.CMarryEqupStrengthenData.ltProp;
					}
					
					if(propList != null && propList.Count > 0)
					{
						int count = propList.Count;
						ToolsForUI.AddPanelList(ref m_ltPropertyItemPanel , m_iLogic,count,"Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarryEquipWindow_PropertyList.prefab", propTable.transform, (item, idx) =>
						{
							item.UiLogic = m_iLogic;
							item.Init();
							item.SetProp(propList[idx], null);
						});
					}
				}
			}else
			{
				int nextEquipLvId = 0;
				if(_info.MarryEquipLvId == 0)
				{
					MarryEquipBoxData data = null;
					if( AData<MarryEquipBoxData>.Dict.TryGetValue(curSelectEquipId, out data))
					{
						nextEquipLvId = data.equip_levle;
					}
				}else
				{
					nextEquipLvId = _info.GetNextEquipLevelId();
				}
				MarryEquipStrengthenData nextData = null;
				if(AData<MarryEquipStrengthenData>.Dict.TryGetValue(nextEquipLvId, out nextData))
				{
					List<IdAndIntValue> propList = new List<IdAndIntValue>();
					List<IdAndIntValue> nextPropList = new List<IdAndIntValue>();
					// In GradeUp, current values are the grade properties and next values are the
					// next level's properties.
					if(_info.GetCurMarryEquipType() == MarryEquipUpType.GradeUp)
					{
						propList = _info.CMarryEqupStrengthenData.ltGrade_prop;
						nextPropList = nextData.ltProp;
					}else
					{
						nextPropList = nextData.ltProp;
						// At level 10 in the LevelUp step the next column shows the current grade
						// properties instead of the next entry's properties.
						if(_info.CMarryEqupStrengthenData != null && _info.CMarryEqupStrengthenData.level == 10)
						{
							nextPropList = _info.CMarryEqupStrengthenData.ltGrade_prop;
						}
						// With no level held, the current column is built from zeros under the
						// next list's ids, so next entries ids 5 and 7 with values 20 and 10 show
						// current values 0 and 0 beside them.
						if(_info.MarryEquipLvId == 0)
						{
							if(nextPropList.Count > 0)
							{
								for(int i = 0 ; i <nextPropList.Count; i ++)
								{
									IdAndIntValue idAndValue = new IdAndIntValue { nID = nextPropList[i].nID, nValue = 0};
									propList.Add(idAndValue);
								}
							}
						}else
						{
							propList =  _info.CMarryEqupStrengthenData.ltProp;
						}
					}
					// Rows index both lists by position, so nextPropList must be at least as long
					// as propList.
					if(propList != null && propList.Count > 0)
					{
						int count = propList.Count;
						ToolsForUI.AddPanelList(ref m_ltPropertyItemPanel , m_iLogic,count,"Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarryEquipWindow_PropertyList.prefab", propTable.transform, (item, idx) =>
						{
							item.UiLogic = m_iLogic;
							item.Init();
							item.SetProp(propList[idx], nextPropList[idx]);
						});
					}
				}
			}
			if(propTable != null)
			{
				propTable.Reposition();
			}
		}
		
		private void RemoveMarriageEquipList()
		{
			if(m_iLogic != null && m_ltMarriageEquipItem != null)
			{
				ToolsForUI.ClearPanelList(ref m_ltMarriageEquipItem, m_iLogic);
			}
		}
		
		/// <summary>
		/// Handler for EventRedPoint: refreshes the two red points and the cost rows, then asks
		/// every list row to recompute its own red point.
		/// </summary>
		private void ReSetRedPoint()
		{
			CheckCurStatus();
			ShowItem();
			
			if(m_ltMarriageEquipItem != null && m_ltMarriageEquipItem.Count > 0)
			{
				for(int i = 0 ; i < m_ltMarriageEquipItem.Count; i++)
				{
					m_ltMarriageEquipItem[i].ReSetRedPoint();
				}
			}
		}
			
		/// <summary>
		/// Updates for other boxes are ignored. For the selected one it redraws, plays the level-up
		/// effect, and adds the grade effect when the new data sits at level 10 in the LevelUp
		/// step.
		/// </summary>
		private void OnMarryEquipBoxUpdate(int equipId)
		{
			if(curSelectEquipId == equipId)
			{
				ShowGradeAndLevel();
				ShowEquipInfo();
	
				//升级播放星特效
				MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
				if(_info != null)
				{
					ShowLevelUpEff();
				}
				//升阶时播放进阶特效
				if(_info != null && _info.CMarryEqupStrengthenData != null && _info.GetCurMarryEquipType() == MarryEquipUpType.LevelUp)
				{
					if(_info.CMarryEqupStrengthenData.level == 10)
					{
						ShowGradeUp();
					}
				}
				// Runs after ShowEquipInfo has rebuilt the rows, so the effect and score refresh
				// reach the fresh row objects.
				for(int i = 0; i < m_ltMarriageEquipItem.Count; i++)
				{
					m_ltMarriageEquipItem[i].PlayEffect(curSelectEquipId);
				}
				
				for(int i = 0; i < m_ltMarriageEquipItem.Count; i++)
				{
					m_ltMarriageEquipItem[i].ShowGsValue();
				}
			}
		}
		
		/// <summary>
		/// Same redraw as ShowFinished using the event's id, plus a cost-table reposition.
		/// </summary>
		private void OnSelectEquipId(int equipId)
		{
			curSelectEquipId = equipId;
			ShowUiInfo();
			CheckCurStatus();
			consumeItemsTable.Reposition();
		}
		
		private void OnConsumeItemInited(UIConsumeItemPanel item)
		{
			item.OnClickEvent += OnClickConsume;
		}
		
		/// <summary>
		/// CanLevelUpOrGradeUp is checked before sending; a failed check shows notice 90200898 and
		/// sends nothing. This button passes false where the one-key button passes true.
		/// </summary>
		private void OnClickStrengthBtn(GameObject go)
		{
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null)
			{
				if(m_iLogic.CanLevelUpOrGradeUp(_info))
				{
					m_iLogic.MarriageLogic.SendMarryEuqipBoxStrengthen2617(curSelectEquipId,false);
				}else
				{
					m_iLogic.MarriageLogic.m_iMoudlePlay.ShowNotice(90200898, 0);
					return;
				}
			}
		}
		
		private void OnClickOneKeyStrengthenBtn(GameObject go)
		{
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null)
			{
				if(m_iLogic.CanLevelUpOrGradeUp(_info))
				{
					m_iLogic.MarriageLogic.SendMarryEuqipBoxStrengthen2617(curSelectEquipId,true);
				}else
				{
					m_iLogic.MarriageLogic.m_iMoudlePlay.ShowNotice(90200898, 0);
					return;
				}
			}
		}
		
		/// <summary>
		/// Sends the same request and flag as the strengthen button; only the failure notice
		/// differs.
		/// </summary>
		private void OnClickAdvanceBtn(GameObject go)
		{
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null)
			{
				//进阶
				if(m_iLogic.CanLevelUpOrGradeUp(_info))
				{
					m_iLogic.MarriageLogic.SendMarryEuqipBoxStrengthen2617(curSelectEquipId,false);
				}else
				{
					//亲密度不足
					m_iLogic.MarriageLogic.m_iMoudlePlay.ShowNotice(90200900, 0);
					return;
				}
			}
		}
		
		private void OnClickCloseBtn(GameObject go)
		{
			m_iLogic.MarriageLogic.MarriageEquipLogic.Close();
		}
		
		/// <summary>
		/// Selection changes through the logic object rather than by setting curSelectEquipId here;
		/// a null panel ignores the click.
		/// </summary>
		private void OnClickMarryEquipItem(MarryEquipInfo equipInfo, UiMarriageEquipItemPanel aPanel)
		{
			if(aPanel != null)
			{
				m_iLogic.ChangeSelectEquipId(equipInfo.MarryEquipId);
				aPanel.SetToggle();
			}
		}
		
		/// <summary>
		/// Forwards the clicked cost id and quick-buy count to the logic object.
		/// </summary>
		private void OnClickConsume(int itemId, int _quickbuynum)
		{
			m_iLogic.ToGetCostItem(itemId, _quickbuynum);
		}
		
		private void ShowStarEff()
		{
			if (starUpEffObj != null)
			{
				starUpEffObj.SetActive(true);
			}
		}
		
		private void ShowStarTailEff()
		{
			if(starTailEffObj != null)
			{
				starTailEffObj.SetActive(true);
			}
		}
		
		/// <summary>
		/// Plays the level-up effect, then flies a star to the slot of the current level, so level
		/// 3 targets arrStar[2]. Level 0 or missing data skips the flight, and level 10 in the
		/// LevelUp step returns after the level-up effect only.
		/// </summary>
		private void ShowLevelUpEff()
		{
			if(levelUpEffObj != null)
			{
				levelUpEffObj.SetActive(true);
			}
			
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null && _info.CMarryEqupStrengthenData != null && _info.CMarryEqupStrengthenData.level > 0)
			{
				int idx = _info.CMarryEqupStrengthenData.level;
				if(_info.GetCurMarryEquipType() == MarryEquipUpType.LevelUp && idx == 10)
				{
					return;
				}
				GameObject go = arrStar[idx - 1];
				if(starUpTweenPos != null)
				{
					starUpTweenPos.ResetToBeginning();
					starUpTweenPos.to = go.transform.localPosition;
					starUpTweenPos.PlayForward();
					
					ShowStarEff();
					ShowStarTailEff();
					
					// Stopping earlier callbacks first keeps one pending release, fired 0.4
					// seconds after the latest start, which releases the star and trail effects.
					TimeCallBack.StopAllSelf(effectTimeObj);
					TimeCallBack.DelegateNormalCallBack callback = delegate(object obj)
					{
						if(starUpEffObj != null)
						{
							starUpEffObj.Release();
						}
						if(starTailEffObj != null)
						{
							starTailEffObj.Release();
						}
					};
					TimeCallBack.BeginForNormalCallBack(effectTimeObj,0.4f,callback);
				}
			}
		}
		
		private void ShowGradeUp()
		{
			if(gradeUpEffObj != null)
			{
				gradeUpEffObj.SetActive(true);
			}
		}
		
		/// <summary>
		/// Both red points are cleared, then at most one is lit when CanLevelUpOrGradeUp passes:
		/// advance in the GradeUp step, strengthen otherwise.
		/// </summary>
		private void CheckCurStatus()
		{
			CTools.SetActive(uiRedPointStrengthObj,false);
			CTools.SetActive(uiRedPointAdvanceObj,false);
			
			MarryEquipInfo _info = m_iLogic.GetEquipInfoByEquipId(curSelectEquipId);
			if(_info != null && m_iLogic.CanLevelUpOrGradeUp(_info))
			{
				if(_info.GetCurMarryEquipType() == MarryEquipUpType.GradeUp)
				{
					CTools.SetActive(uiRedPointAdvanceObj,true);
				}else
				{
					CTools.SetActive(uiRedPointStrengthObj,true);
				}
			}
		}
	}
}
