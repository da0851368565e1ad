/*
 * Backs the FaQi main window. It tracks the selected FaQi item (held by CLogicFaQi), that item's
 * sorted skill ids and the selected skill record, and forwards strengthen and skill-up requests to
 * CLogicFaQi. Open queues the window and panel prefabs, subscribes to item material updates and
 * selects the first FaQi in the list. Close clears the skill state and unsubscribes. The view
 * listens on the public Action events, which this class raises when the selection, materials or
 * panels change.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiFaQiMainLogic: BomberUiLogicBase
	{
        #region 数据区
        private RENLABEX.Game.CLogicFaQi m_LogicFaQi;
        /// <summary>界面路径</summary>
        public const string str_FaQiMainDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/ui_Instrument_MainWindow.prefab";
        public const string str_FaQiUpStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_StrengthenStarModel.prefab";
		public const string str_FaQiUpPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_StrengthenModel.prefab";
		public const string str_FaQiUpSkillPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_SkillModel.prefab";
		public const string str_FaQiItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_LeftListModel.prefab";
		public const string str_SmallItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
		/// <summary>
		/// Created on first use by SkillList and set to null by Close, so each opening rebuilds it.
		/// </summary>
		List<int> m_skillList;
        #endregion
        #region 自定义数据
        public System.Action EventOpenSkillPanel;
		public System.Action EventOpenItemPanel;
		public System.Action<int> EventSelecteFaQiItem;
		public System.Action<int> EventUpdateGoosItem;
		public System.Action EventCloseAutoUpdate;
        public System.Action EventRefreshFaQiRedTip;
        #endregion
        #region 属性
        public RENLABEX.Game.CLogicFaQi LogicFaQi{get{ return m_LogicFaQi;}}
		//当前的法器信息
		public FaQiItemInfo CurSelectFaQiItem { get { return m_LogicFaQi.CurFaQiItem; } }
		//战力的值
		public float FaQiValue {get{return LogicFaQi.GetPowerValue();}}
		FaQiSkillData m_CurSelectFaQiSkill;
		//法器技能
		public FaQiSkillData CurSelectFaQiSkill{get{return m_CurSelectFaQiSkill;}private set{m_CurSelectFaQiSkill = value;}}
		//当前技能的列表
		public List<int> SkillList { get { if (m_skillList == null) { m_skillList = new List<int>(); } return m_skillList; } }
        #endregion
        #region 核心
		public UiFaQiMainLogic(RENLABEX.Game.CLogicFaQi _iMoudle)
        {
            m_LogicFaQi = _iMoudle;
        }

        /// <summary>
        /// 按文本ID取文本
        /// </summary>
        public string GetText(int nTxtId)
        {
            return CTools.GetTextByStrID(nTxtId);
        }

        public override void Close()
        {
			if (m_skillList != null) {
				m_skillList.Clear ();
				m_skillList = null;
			}
			CurSelectFaQiSkill = null;
			FaQiUpdateData = null;
			LogicFaQi.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateGoodItems;
            base.Close();
        }

        public override void Open()
        {
            // Reopening while shown runs Close first. That clears the skill state and unsubscribes
            // before resources are queued again.
            if (IsShowing)
                Close();
            AddNeedResources(str_FaQiMainDesignerPath, TUiResourceType.EUi,  false);
			AddNeedResources(str_FaQiUpStarPath,TUiResourceType.EPanel, false);
			AddNeedResources(str_FaQiUpPropPath,TUiResourceType.EPanel, false);
			AddNeedResources(str_FaQiUpSkillPath,TUiResourceType.EPanel, false);
			AddNeedResources(str_FaQiItemPath,TUiResourceType.EPanel, false);
			AddNeedResources(str_SmallItemPath,TUiResourceType.EPanel, false);
			// This handler is added on every Open and removed in Close, so it is attached at
			// most once.
			LogicFaQi.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateGoodItems;
			LogicFaQi.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateGoodItems;
			LogicFaQi.ReSetRedPoint ();
			// Selecting the first entry sets the logic's current item and rebuilds the skill list.
			// Index stays -1, so EventSelecteFaQiItem is not raised.
			if (LogicFaQi.FaQimainInfo.FaQiAllList.Count >0) {
				SetSelectCurFaQi (LogicFaQi.FaQimainInfo.FaQiAllList [0].m_faqiID);
			}
			// SetSelectCurFaQi may have set a skill through SetCurFaQiSkill(0). This resets it, so
			// the window opens with no skill selected.
			CurSelectFaQiSkill = null;
			FaQiUpdateData = null;
            base.Open();
        }

		/// <summary>
		/// On a material change, the view gets the item id first, then the logic's skill-list event
		/// fires. The red tip refreshes only while shown, and the red point is reset last.
		/// </summary>
		void UpdateGoodItems(int nItemId) {
			if (EventUpdateGoosItem != null)
				EventUpdateGoosItem (nItemId);
			if (LogicFaQi.EventFaQiSkillList != null) {
				LogicFaQi.EventFaQiSkillList ();
			}
		    RefreshFaQiListRedTip();
			LogicFaQi.ReSetRedPoint ();
		}


		/// <summary>
		/// 获取当前物品的技能等级
		/// </summary>
		public int GetCurItemCurSkillLevel (int skillID)
		{
			// Gives the stored level for that skill. Gives 0 when no item is selected or the item
			// lacks the skill.
			if (LogicFaQi.CurFaQiItem != null && LogicFaQi.CurFaQiItem.m_faqiSkills.ContainsKey (skillID)) {
				return LogicFaQi.CurFaQiItem.m_faqiSkills [skillID];
			}
			return 0;
		}
			

		/// <summary>
		/// 设置选择
		/// </summary>
		public void SetSelectCurFaQi(int id,int Index = -1)
		{
			// The logic's current item must be set first, because SetCurSkillList reads it through
			// CurSelectFaQiItem.
			LogicFaQi.SetCurSelectItem (id);
			SetCurSkillList ();
			// Looks up skill id 0 in the skill table. If there is no such entry, the selected
			// skill becomes null.
			SetCurFaQiSkill (0);
			if (EventSelecteFaQiItem!= null && Index != -1)
				EventSelecteFaQiItem (Index);
		}

		/// <summary> 设置技能列表 </summary>
		public void SetCurSkillList() {
			if (CurSelectFaQiItem != null) {
				// With no item selected, the list keeps its previous contents.
				SkillList.Clear ();
				foreach (var item in CurSelectFaQiItem.m_faqiSkills) {
					SkillList.Add (item.Key);
				}
				// Ascending skill id, the same order as the default int comparison.
				SkillList.Sort (FaQiSkillSort);
			}
		}
		
		/// <summary>
		/// 法器技能排序
		/// </summary>
		public int FaQiSkillSort(int a,int b){
			if (a > b)
				return 1;
			if (a < b)
				return -1;
			return 0;
		}

		/// <summary> 设置当前的技能 </summary>
		public void SetCurFaQiSkill(int skillID)
		{
			FaQiSkillData Data = null;
			// When found, the skill panel event fires before the logic's skill-list event. When
			// not found, the selection is cleared and no event fires.
			if (LiteExtra.AData<FaQiSkillData>.Dict.TryGetValue(skillID, out Data))
			{
				CurSelectFaQiSkill = Data;
				if(EventOpenSkillPanel!=null)
					EventOpenSkillPanel();
				if(LogicFaQi.EventFaQiSkillList!=null)
				{
					LogicFaQi.EventFaQiSkillList();
					return;
				}

			}
			else
			{
				CurSelectFaQiSkill = null;
			}
		}

		/// <summary> 发送法器强化消息 </summary>
		public void SendUpdateMsg(int FaQi)
		{
			LogicFaQi.SendCStrengthenSacrificeMsg2638(FaQi);
		}


		/// <summary> 发送法器技能提升 </summary>
		public void SendSkillUpMsg(int FaQiID,int skillID)
		{
			LogicFaQi.SendCSkillLeveUpMsg2640(FaQiID,skillID);
		}


		/// <summary> 打开属性面板 </summary>
		public void OpenAllPropertyPanel()
		{
			LogicFaQi.UiFaQiShowPropLogic.Open();
			if(EventCloseAutoUpdate!=null)
				EventCloseAutoUpdate ();
		}

		public bool IsFullLevel(FaQiItemInfo info)
		{
			if (info == null)
				return true;
			// The item is not full only when the level table maps the next level to this item's
			// id. Example: at level 4 with id 7, it is full unless dic_AllFaQiLevelData[5] == 7. A
			// null item counts as full.
			int nextLevel = info.m_faqiLevel + 1;
			if(LogicFaQi.dic_AllFaQiLevelData.ContainsKey (nextLevel) && LogicFaQi.dic_AllFaQiLevelData [nextLevel] == info.m_faqiID){
				return false;
			}
			return true;
		}

		/// <summary>
		/// Filled by CheckEnough from the upgrade table, keyed by the current level. Open and Close
		/// reset it.
		/// </summary>
		FaQiEquipUpgradeData FaQiUpdateData;
		//验证还可以继续强化
		public bool CheckEnough()
		{
			// False with no selection. True when the current level has no upgrade record.
			// Otherwise true only if every need is met: needing 30 of an item and holding 29
			// returns false.
			if (CurSelectFaQiItem != null) {
				//获取下一等级的法器
				if (LiteExtra.AData<FaQiEquipUpgradeData>.Dict.TryGetValue(CurSelectFaQiItem.m_faqiLevel,out FaQiUpdateData)){
					for (int i = 0; i < FaQiUpdateData.lt_UpNeed.Count; i++) {
						if (LogicFaQi.MoudlePlay.ItemLogic.GetItemCountIgnoreBind (FaQiUpdateData.lt_UpNeed [i].nID, true) < FaQiUpdateData.lt_UpNeed [i].nValue) {
                            return false;
						}
					}
				}
				return true;
			}
			return false;
		}


		public void CloseSkillPanel()
		{
			if(EventOpenItemPanel!=null)
				EventOpenItemPanel();
		}
        #endregion

        public void RefreshFaQiListRedTip()
        {
            // Material updates that arrive while the window is not showing do not reach the view.
            if(IsShowing == false)
                return;
            if(EventRefreshFaQiRedTip!=null)
                EventRefreshFaQiRedTip();
        }
    }
}
