/*
 * Drives the eight-door jewel window. Open loads the prefabs, hooks the 1671, 1673 and 1675 server
 * replies, and opens the main panel and tips views. Close undoes these steps and empties the
 * cached lists. InitLogic builds m_ltBagAllJewelPack from the jewel bag, and the select methods
 * move packs from it into m_selectedCells, capped by the owned count of the configured cost item.
 * SendCSwallowJewelsMsg1672 sends those picks grouped by model id, and its reply drops the
 * consumed packs from both lists. Each successful reply writes level, door or yin/yang data into
 * MoudlePlay.AstrotechLogic.AstrotechInfo before raising its finish event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAstrotechLogic : UiFrameViewLogic
	{
		/// <summary>
		/// Raw jewel cells returned by the swallow filter; LoadAllOwnSwallowItem replaces this list
		/// and builds the sorted pack list from it.
		/// </summary>
		List<CItemBaseCell> m_ltBagAllJewwl = new List<CItemBaseCell>();
		/// <summary>
		/// Candidate packs, grouped by type and sorted by level; the reference is replaced on each
		/// load, and packs consumed by a swallow reply are removed from it.
		/// </summary>
		List<CItemBasePack> m_ltBagAllJewelPack = new List<CItemBasePack>();
		/// <summary>
		/// Packs picked to swallow; the select methods set bSelect true on each pack they add, and
		/// ClearSelectCells or a swallow reply takes entries out again.
		/// </summary>
		readonly List<CItemBasePack> m_selectedCells = new List<CItemBasePack>();
		/// <summary>
		/// Holds door type values, not exp amounts: the 1673 handler adds the nType of each door
		/// whose level or exp changed in that reply.
		/// </summary>
		readonly List<int> m_ltDoorAddExp = new List<int>();
		/// <summary>
		/// Created on first use by OpenQuickItemOriginLogic; closed and dropped when the window
		/// closes.
		/// </summary>
		UiQuickItemOriginLogic m_aQuickItemOriginLogic;
		/// <summary>
		/// Filled only by LoadConfigData and emptied on Close.
		/// </summary>
		readonly List<JewelConfigData> m_ltJewelConfigData = new List<JewelConfigData>();
		/// <summary>
		/// Set by AnalyseParas when the first parameter is 1 and reset only in Close, so it lasts
		/// for one opening of the window.
		/// </summary>
		bool m_bDefaultOpenSwallowUI;
		/// <summary>
		/// 背包中吞噬道具
		/// </summary>
		public List<CItemBasePack> BagAllJewelPackList
		{
			get { return m_ltBagAllJewelPack; }
		}
		/// <summary>
		/// 用于显示记录吞噬物品
		/// </summary>
		public List<CItemBasePack> selectedCells
		{
			get { return m_selectedCells; }
		}

		/// <summary>
		/// 显示八门中的活力值
		/// </summary>
		public List<int> DoorAddExp
		{
			get { return m_ltDoorAddExp; }
		}
		
		/// <summary>
		/// 机关彩票吞噬品质数
		/// </summary>
		public List<JewelConfigData> JewelConfigDataList
		{
			get { return m_ltJewelConfigData; }
		}
		/// <summary>
		/// 默认开启吞噬界面，用于从系统开启窗口（此参数不一定 一直存在）
		/// </summary>
		public bool DefaultOpenSwallowUI
		{
			get { return m_bDefaultOpenSwallowUI; }
		}
		readonly CMoudlePlay m_iMoudlePlay;
		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}

		public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/ui_BaGua_MainWindow.prefab";
		public const string const_strLevelUpPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_LevleUpModel.prefab";
		public const string const_strReincarnationPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMain_ReincarnationModel.prefab";
		public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaMainGem_itemModel.prefab";
		public const string const_strConsumeItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";

        public UiAstrotechLogic(CMoudlePlay moudlePlay)
        {
			m_iMoudlePlay = moudlePlay;
        }
		public override E_UIForType UIType()
        {
            return E_UIForType.UI_Astrotech;
        }
        public override void Open()
        {
			AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
			AddNeedResources(const_strLevelUpPath, TUiResourceType.EPanel);
			AddNeedResources(const_strReincarnationPath, TUiResourceType.EPanel);
			AddNeedResources(const_strItemPath, TUiResourceType.EPanel);
			AddNeedResources(const_strConsumeItemPath, TUiResourceType.EPanel);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", TUiResourceType.EPanel);
			
			// Reply handlers are hooked before the window and its child views open, and Close
			// unhooks the same three handlers with the same ids.
			ATPackage.Instance.RegistResponseCallback<message.SAdvanceTwometersMsg1671>(1671, HandleSAdvanceTwometersMsg1671);
			ATPackage.Instance.RegistResponseCallback<message.SSwallowJewelsMsg1673>(1673, HandleSSwallowJewelsMsg1673);
			ATPackage.Instance.RegistResponseCallback<message.SSamsaraTwometersMsg1675>(1675, HandleSSamsaraTwometersMsg1675);

			base.Open();

			// The child views are opened first and given this object as parent afterwards.
			MoudlePlay.AstrotechLogic.UIAstrotechMainPanel.Open();

			MoudlePlay.AstrotechLogic.UIEightDoorTips.Open();

			MoudlePlay.AstrotechLogic.UIAstrotechMainPanel.SetParentLogic(this);
			MoudlePlay.AstrotechLogic.UIEightDoorTips.SetParentLogic(this);
		}
		public override void Close()
		{
			// Clearing the flag keeps a default-swallow request from carrying over to the next
			// opening.
			m_bDefaultOpenSwallowUI = false;
			MoudlePlay.AstrotechLogic.UIAstrotechMainPanel.Close();
			MoudlePlay.AstrotechLogic.UIEightDoorTips.Close();

			if (m_ltBagAllJewelPack != null)
			{
				m_ltBagAllJewelPack.Clear();
			}
			if (m_selectedCells != null)
			{
				m_selectedCells.Clear();
			}
			if (m_ltJewelConfigData != null)
			{
				m_ltJewelConfigData.Clear();
			}
			if (m_ltDoorAddExp != null)
			{
				m_ltDoorAddExp.Clear();
			}
			// Disposes the quick item origin view so a later open builds a new one.
			CloseQuickItemOriginLogic();
			ATPackage.Instance.UnregistResponseCallBack<message.SAdvanceTwometersMsg1671>(1671, HandleSAdvanceTwometersMsg1671);
			ATPackage.Instance.UnregistResponseCallBack<message.SSwallowJewelsMsg1673>(1673, HandleSSwallowJewelsMsg1673);
			ATPackage.Instance.UnregistResponseCallBack<message.SSamsaraTwometersMsg1675>(1675, HandleSSamsaraTwometersMsg1675);
			base.Close();
		}
		public override void InitLogic()
		{
			LoadAllOwnSwallowItem();
			base.InitLogic();
		}
		/// <summary>
		/// 解析参数
		/// </summary>
		/// <param name="nPara1"></param>
		/// <param name="nPara2"></param>
		public override void AnalyseParas(int nPara1, int nPara2)
		{
			base.AnalyseParas(nPara1, nPara2);
			// Any value other than 1 leaves the flag as it was; only Close clears it.
			if (nPara1 == 1)
			{
				//k默认打开吞噬界面
				m_bDefaultOpenSwallowUI = true;
			}
		}

		/// <summary>
		/// 获取单个吞噬物品的可吞噬值
		/// </summary>
		/// <param name="pack"></param>
		/// <returns></returns>
		public int GetOneJewelConsumeAnima(CItemBasePack pack)
		{
			// Reads para3 of the item's model data; ParseConsumePara gives the format.
			return ParseConsumePara(pack.iBaseCell.Meta.aModelData.para3);
		}

		/// <summary>
		/// 直到当前所选中物品之前能吞噬的总活力值
		/// 获取需要消耗物品数量
		/// </summary>
		/// <returns></returns>
		public int GetNeedConsumeAnima()
		{
			// Sums the value of every selected pack whose cell is set; an empty selection gives 0.
			int nAnima = 0;
			for (int i = 0; i < m_selectedCells.Count; i++)
			{
				if (m_selectedCells[i] != null && m_selectedCells[i].iBaseCell != null)
				{
					nAnima += ParseConsumePara(m_selectedCells[i].iBaseCell.Meta.aModelData.para3);
				}
			}

			return nAnima;
		}
		/// <summary>
		///  解析可吞噬参数，参数结构为  20:1
		/// </summary>
		/// <param name="strPara"></param>
		/// <returns></returns>
		int ParseConsumePara(string strPara)
		{
			// Splits on commas, then splits each entry on colons. It returns the number after the
			// first colon of the first entry whose second part parses, so "20:1" splits into "20"
			// and "1" and gives 1. An entry without a second part stops the search with the
			// current value. A failed parse resets the value to 0 and moves on, so "a:x,5:3" gives
			// 3, and an empty string gives 0.
			int jewelValue = 0;
			string[] parts = strPara.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			foreach (string p in parts)
			{
				string[] _parts = p.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

				if (_parts == null || _parts.Length < 2)
				{
					return jewelValue;
				}

				if (int.TryParse(_parts[1], out jewelValue))
				{
					break;
				}
			}

			return jewelValue;
		}
		/// <summary>
		/// 根据等级吞噬
		/// </summary>
		public void SelectSwallowItemWithLevel()
		{
			//读取表格，找到需要自动吞噬道具的等级
			SelectSwallowItemWithLevel(OdddoorConfigData.Get().nSelectJewel);
		}
		/// <summary>
		/// 根据等级吞噬
		/// </summary>
		void SelectSwallowItemWithLevel(int nSelectLevel)
		{
			// Stops with a notice when the current selection already reaches the owned count of
			// the cost item.
			int nNeedConsumeAnima = GetNeedConsumeAnima();
			int nOwnItemNum = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(OdddoorConfigData.Get().nCostType, true);
			if (nNeedConsumeAnima >= nOwnItemNum)
			{
				MoudlePlay.ShowNotice(90161712);
				return;
			}

			// Walks the bag in its sorted order, adding unselected packs at or below the level
			// until the next one would push the total past the owned count. It stops at that pack
			// rather than trying smaller ones. Example: owning 100 with 80 selected, a pack worth
			// 15 is added (95); a pack worth 10 would then make 105, so the loop returns.
			for (int i = 0; i < BagAllJewelPackList.Count; i++)
			{
				CItemBasePack _pack = BagAllJewelPackList[i];
				if (_pack != null && _pack.bSelect == false && _pack.iBaseCell != null && _pack.iBaseCell.Meta.aModelData.item_level <= nSelectLevel)
				{
					int nItemValue = GetOneJewelConsumeAnima(_pack);
					if (nNeedConsumeAnima +nItemValue > nOwnItemNum)
					{
						//达到要求停止添加
						return;
					}

					_pack.bSelect = true;
					nNeedConsumeAnima += nItemValue;
					m_selectedCells.Add(_pack);
				}
			}
		}
		/// <summary>
		/// 一键吞噬
		/// </summary>
		public void SelectAllSwallowItem()
		{
			// Same cap as the level variant but with no level filter, and it returns without a
			// notice when the cap is already reached.
			int nNeedConsumeAnima = GetNeedConsumeAnima();
			int nOwnItemNum = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(OdddoorConfigData.Get().nCostType, true);
			if (nNeedConsumeAnima >= nOwnItemNum)
			{
				return;
			}

			for (int i = 0; i < BagAllJewelPackList.Count; i++)
			{
				CItemBasePack _pack = BagAllJewelPackList[i];
				if (_pack.bSelect == false)
				{
					int nItemValue = GetOneJewelConsumeAnima(_pack);
					if (nNeedConsumeAnima + nItemValue > nOwnItemNum)
					{
						//达到要求停止添加
						return;
					}

					_pack.bSelect = true;
					nNeedConsumeAnima += nItemValue;
					m_selectedCells.Add(_pack);
				}
			}
		}
		/// <summary>
		/// 重置选择的吞噬物品
		/// </summary>
		public void ClearSelectCells()
		{
			// Resetting bSelect matters because both select methods skip packs whose flag is still
			// set.
			for (int i = 0; i < m_selectedCells.Count; i++)
			{
				m_selectedCells[i].bSelect = false;
			}
			m_selectedCells.Clear();
		}
		public void SendCAdvanceTwometersMsg1670()
		{
			message.CAdvanceTwometersMsg1670 msg = new message.CAdvanceTwometersMsg1670();
			// Requests one level above the current one; the reply handler writes whatever level
			// the server returns.
			msg.upToLevel = MoudlePlay.AstrotechLogic.AstrotechInfo.iBase.nLevel + 1;
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
		}
		void HandleSAdvanceTwometersMsg1671(message.SAdvanceTwometersMsg1671 msg)
		{
			// A failed result leaves all local data unchanged.
			if (msg.result)
			{
				// Local state is written before ReSetRedPosition and the finish event, so
				// listeners read the new level, doors and properties.
				MoudlePlay.AstrotechLogic.AstrotechInfo.iBase.nLevel = msg.upToLevel;
				foreach (var _doorinfo in msg.doors)
				{
					// Known doors are updated in place; unknown door types are added as new
					// DoorInfo entries.
					if (MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo.ContainsKey(_doorinfo.dType))
					{
						MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo[_doorinfo.dType].nLevel = _doorinfo.dLevel;
						MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo[_doorinfo.dType].nCurExp = _doorinfo.dExp;
					}
					else
					{
						MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo.Add(_doorinfo.dType, new DoorInfo(_doorinfo.dLevel, _doorinfo.dExp, _doorinfo.dType));
					}
				}
				//重新获取数据
				m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYinProp.Clear();
				// The yin and yang lists are rebuilt from the reply rather than merged, so
				// properties absent from the reply disappear.
				foreach (var _ltYinProp in msg.tInfo.yinProList)
				{
					m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYinProp.Add(new CAstrotechProp(_ltYinProp.propId, (int)_ltYinProp.propValue, _ltYinProp.propQuility));
				}
               
				m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYangProp.Clear();
				foreach (var _ltYangProp in msg.tInfo.yangProList)
				{
					m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYangProp.Add(new CAstrotechProp(_ltYangProp.propId, (int)_ltYangProp.propValue, _ltYangProp.propQuility));
				}
			   
				//刷新小红点
				MoudlePlay.AstrotechLogic.ReSetRedPosition();

				//发送进阶成功事件
				MoudlePlay.AstrotechLogic.RaiseAdvanceTwometersFinish();
			}
		}
		public void SendCSwallowJewelsMsg1672()
		{
			message.CSwallowJewelsMsg1672 msg = new message.CSwallowJewelsMsg1672();
            
            //统计扣除道具信息 去重复
            var tempdic = new Dictionary<int, int>();
            // Counts selected packs per model id, so picks with model ids 5, 5 and 7 become the
            // pairs 5:2 and 7:1 in msg.items.
            for (int i = 0; i < m_selectedCells.Count; ++i)
            {
                CItemBasePack _pack = m_selectedCells[i];
                if (!tempdic.ContainsKey(_pack.iBaseCell.Meta.nModelId))
                {
                    tempdic.Add(_pack.iBaseCell.Meta.nModelId, 1);
                }
                else
                {
                    tempdic[_pack.iBaseCell.Meta.nModelId]+=1;
                }
            }
            foreach (var tempv in tempdic)
            {
                var temp = new message.IntIntKeyVal();
                temp.key = tempv.Key;
                temp.value = tempv.Value;
                msg.items.Add(temp);
            }
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
		}
		void HandleSSwallowJewelsMsg1673(message.SSwallowJewelsMsg1673 msg)
		{
			if (msg.result)
			{
				List<CItemBasePack> items = new List<CItemBasePack>();
				//清理背包中保存的已经放入机关八卦的道具
				if (msg.items.Count > 0 && m_selectedCells.Count > 0)
				{
                    //需要与本地统计的吞噬道具对比 
                    for (int i=0;i <msg.items.Count;++i)
                    {
                        var _key = msg.items[i].key;
                        var _value =msg.items[i].value;
                        int  count = 0;
                        // For each returned model id and count, walks the selection backwards so
                        // RemoveAt does not shift unvisited entries, taking matching packs until
                        // the count is met. Example: a reply of 5:2 with selection [5a, 7, 5b, 5c]
                        // takes 5c and 5b and leaves [5a, 7].
                        for (int n=m_selectedCells.Count-1;n >= 0;--n)
                        {
                            CItemBasePack _pack = m_selectedCells[n];
                            if (_pack.iBaseCell.Meta.nModelId == _key)
                            {
                                count += 1;
                                items.Add(_pack);
                                m_selectedCells.RemoveAt(n);
                                if (count == _value)
                                {
                                    break;
                                }
                            }
                        }
                    }
					// The taken packs are also dropped from the candidate list; selected packs the
					// reply did not cover stay selected.
					for (int i = 0; i < items.Count; i++)
					{
						if (m_ltBagAllJewelPack.Contains(items[i]))
						{
							m_ltBagAllJewelPack.Remove(items[i]);
						}
					}
				}
                
				// Rebuilt on each successful reply with only the doors this reply changed; door
				// types not already known are skipped here, unlike in the advance reply.
				m_ltDoorAddExp.Clear();
				//保存机关八卦显示变动
				foreach (var _doorinfo in msg.doors)
				{
					if (MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo.ContainsKey(_doorinfo.dType))
					{
						DoorInfo _info = MoudlePlay.AstrotechLogic.AstrotechInfo.dicDoorInfo[_doorinfo.dType];
						if (_info.nLevel != _doorinfo.dLevel || _info.nCurExp != _doorinfo.dExp)
						{
							m_ltDoorAddExp.Add(_info.nType);
						}
						_info.nLevel = _doorinfo.dLevel;
						_info.nCurExp = _doorinfo.dExp;
					}
				}
				//刷新小红点
				MoudlePlay.AstrotechLogic.ReSetRedPosition();
				//发送吞噬成功事件
				MoudlePlay.AstrotechLogic.RaiseSwallowJewelFinish();

			}
		}
		void HandleSSamsaraTwometersMsg1675(message.SSamsaraTwometersMsg1675 msg)
		{
			// The request flag is cleared before the result is checked, so the reincarnation
			// window can send again after a failure as well as after a success.
			m_iMoudlePlay.AstrotechLogic.UIReincarnation.RequestReincarnation = false;
			if (msg.result)
			{
				// Properties are replaced first, then the server's locked id lists are passed on,
				// then the finish event fires.
				m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYinProp.Clear();
				foreach (var _ltYinProp in msg.yinProList)
				{
					m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYinProp.Add(new CAstrotechProp(_ltYinProp.propId, (int)_ltYinProp.propValue, _ltYinProp.propQuility));
				}

				m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYangProp.Clear();
				foreach (var _ltYangProp in msg.yangProList)
				{
					m_iMoudlePlay.AstrotechLogic.AstrotechInfo.iBase.ltYangProp.Add(new CAstrotechProp(_ltYangProp.propId, (int)_ltYangProp.propValue, _ltYangProp.propQuility));
				}
				//设置 孔数据
				m_iMoudlePlay.AstrotechLogic.RaiseUpdateAstrotechProp(msg.lockYinProList,msg.lockYangProList);
				//通知显示刚刷新的属性
				m_iMoudlePlay.AstrotechLogic.RaiseReincarnationFinish();
			}
		}
		/// <summary>
		/// 加载背包中的吞噬物品，将同类型的排到前面
		/// </summary>
		public void LoadAllOwnSwallowItem()
		{
			//先获取背包中所有物品
			CBagInfo _bagInfo = MoudlePlay.ItemLogic.GetBagByType((int)E_BagType.Jewel);
			// With no jewel bag or an empty one, both lists keep their previous contents.
			if (_bagInfo == null || _bagInfo.Items.Count <= 0)
			{
				return;
			}
			m_ltBagAllJewwl.Clear();
			m_ltBagAllJewwl = MoudlePlay.ItemLogic.GetItemsByFilterSplit(_bagInfo, CSwallowFilter.Instance);
			// A null filter result also leaves the pack list as it was.
			if (null == m_ltBagAllJewwl)
			{
				return;
			}
			List<CItemBasePack> ltItemSort = new List<CItemBasePack>();
			//分类型显示道具
			var ltItemType = from P in m_ltBagAllJewwl
							 group P by P.Meta.nType;
			// Groups keep the order in which each nType first appears in the bag, and each group
			// is sorted by item_level ascending. Bag order A3, B2, A1 (type and level) becomes A1,
			// A3, B2. Each cell gets a fresh CItemBasePack.
			foreach (var Item in ltItemType)
			{
				var collection = from P in Item orderby P.Meta.aModelData.item_level select P;
				foreach (CItemBaseCell itemBase in collection)
				{
					ltItemSort.Add(new CItemBasePack(itemBase));
				}
			}
			m_ltBagAllJewelPack.Clear();
			// The list object is replaced, not refilled, so a reference taken earlier from
			// BagAllJewelPackList still holds the old packs.
			m_ltBagAllJewelPack = ltItemSort;
		}
		/// <summary>
		/// 加载将配置数据
		/// </summary>
		private void LoadConfigData()
		{
			// Copies every non-null JewelConfigData from the data table into m_ltJewelConfigData
			// after clearing it.
			var _costItems = AData<JewelConfigData>.Dict.Values;
			IEnumerator<JewelConfigData> _enumerator = ((IEnumerable<JewelConfigData>)_costItems).GetEnumerator();
			if (_enumerator == null)
			{
				return;
			}
			m_ltJewelConfigData.Clear();
			while (_enumerator.MoveNext())
			{
				if (null == _enumerator.Current)
				{
					continue;
				}
				m_ltJewelConfigData.Add(_enumerator.Current);
			}
		}
		/// <summary>
		/// 快速获取道具功能入口
		/// </summary>
		/// <param name="trans"></param>
		/// <param name="nNum"></param>
		public void OpenQuickItemOriginLogic(Transform trans = null, int nNum = 1)
		{
			// Built once and reused; each call opens it for the configured nObtainItem with the
			// given anchor and count.
			if (m_aQuickItemOriginLogic == null)
			{
				m_aQuickItemOriginLogic = new UiQuickItemOriginLogic(m_iMoudlePlay);

			}
			m_aQuickItemOriginLogic.OpenByItemId(OdddoorConfigData.Get().nObtainItem,trans,nNum);
		}
		/// <summary>
		/// 快速分解
		/// </summary>
		public void OpenQuickDecomposeLogic()
		{
			// Hands the jewel bag type to the decompose logic as its setup parameter before
			// opening it.
			MoudlePlay.UiQuickDecomposeLogic.SetupParas(new object[] { (int)E_BagType.Jewel });
			MoudlePlay.UiQuickDecomposeLogic.Open();
		}
		void CloseQuickItemOriginLogic()
		{
			if (m_aQuickItemOriginLogic != null)
			{
				m_aQuickItemOriginLogic.Close();
				m_aQuickItemOriginLogic = null;
			}
		}
	}
}
