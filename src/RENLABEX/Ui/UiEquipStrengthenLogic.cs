/*
 * Drives the equipment strengthening window. It tracks the selected equipped item, eight material
 * slots and the materials used last, and turns button actions into server requests. InitLogic
 * registers the response handlers, builds the equipment lists, picks the starting item and asks
 * the server for the last-used materials. Close stops any playback, applies a half-played result
 * and unregisters everything. Strengthen results write new levels into the equipment cells: while
 * the window shows they raise events for the view, and when it is hidden they go straight into the
 * equipped array.
 */
using LiteCommon.Coroutine;
using System.Collections;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
	public class UiEquipStrengthenLogic : UiFrameViewLogic
	{
		public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_StrengthenWindow/ui_Equipment_StrengthenWindow.prefab";

		public const string strConsumePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_StrengthenWindow/equipmentstrengthenmaterial_Model.prefab";

		/// <summary>
		/// Current material slot index, -1 when unset; FindEmptySlot treats negatives as 0 and
		/// moves it to the next free slot, and ChooseEquip resets it.
		/// </summary>
		private int m_nCurrIndex = -1;

		private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

		public delegate void DelegateStrongthenSuccess(bool bSuccess, RENLABEX.Game.CEquipItemCell aEquip);

		public delegate void DelegateOneKeyStrongthenSuccess(bool bSuccess, RENLABEX.Game.CEquipItemCell aEquip);

		public delegate void DelegateChooseEquip();

		public delegate void DelegateChooseItem();

		public delegate void DelegateUseLastItems();

		public delegate void DelegateFreshEquip();

		public delegate void DelegateMatStateChanged(bool bIsOpen);

		public DelegateStrongthenSuccess EventStrongthenSuccess;

		public DelegateOneKeyStrongthenSuccess EventOneKeyStrongthenSuccess;

		public DelegateChooseEquip EventChooseEquip;

		public DelegateChooseItem EventChooseItem;

		public DelegateUseLastItems EventUseLastItems;

		public DelegateFreshEquip EventFreshEquip;

		public DelegateMatStateChanged EventMatStateChanged;

		private RENLABEX.Game.CEquipItemCell m_aCurrSelectEquip;

		/// <summary>
		/// Eight material slots, with null for an empty one. Every creation site builds a
		/// CNormalItemInfo array, so by array covariance a stored element must be a CNormalItemInfo
		/// or the store throws.
		/// </summary>
		private RENLABEX.Game.CItemBaseInfo[] m_arrMaterialList;

		private List<RENLABEX.Data.ItemBaseData> m_ltLastUsedMaterial;

		/// <summary>
		/// Holds the Meta of each non-null equipped cell, so its indexes drift from m_arrEquipCells
		/// once a null cell occurs.
		/// </summary>
		private List<RENLABEX.Game.CEquipItemInfo> m_arrEquipList;

		private List<RENLABEX.Game.CEquipItemCell> m_arrEquipCells;

		/// <summary>
		/// True while the one-key playback coroutine runs; OneKeyStrongthenEquip sends nothing
		/// while it is set.
		/// </summary>
		private bool m_bDoingOnekeyStrongthen;

		/// <summary>
		/// The one-key result being played back, kept so Close or ReconnectRefresh can apply all
		/// its levels if the coroutine is stopped early.
		/// </summary>
		private message.SEquipAutoStrengthPartResultMsg2444 m_cacheMsg;

		private UnityEngine.Coroutine m_aCoroutine;

		public RENLABEX.Game.CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		public int CurrIndex
		{
			get
			{
				return m_nCurrIndex;
			}
			set
			{
				m_nCurrIndex = value;
			}
		}

		public UiEquipStrengthenLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
		{
			m_iMoudlePlay = iMoudlePlay;
		}

		public override void Open()
		{
			AddNeedResources(strUiPath, BomberUiLogicBase.TUiResourceType.EUi);
			AddNeedResources(strConsumePanelPath, BomberUiLogicBase.TUiResourceType.EPanel);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/Equipment_RefiningWindow_equipmentModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel);
			base.Open();
		}

		public override void InitLogic()
		{
			base.InitLogic();
			// Clears one-key state so a reopened window starts with no playback pending.
			m_bDoingOnekeyStrongthen = false;
			m_cacheMsg = null;
			m_nCurrIndex = -1;
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SEquipUpgradeResultMsg179>(179, OnReceiveStrongthenSuccess);
			FreshEquipList();
			// A valid int in Paras[0] selects that index of m_arrEquipCells, and an out-of-range
			// int leaves the previous selection; without such a parameter the first cell with a
			// Meta is chosen.
			if (Paras != null && Paras.Length >= 1 && Paras[0] is int)
			{
				int num = (int)Paras[0];
				if (m_arrEquipCells != null && num >= 0 && num < m_arrEquipCells.Count)
				{
					m_aCurrSelectEquip = m_arrEquipCells[num];
				}
			}
			else
			{
				for (int i = 0; i < m_arrEquipCells.Count; i++)
				{
					if (m_arrEquipCells[i] != null && m_arrEquipCells[i].Meta != null)
					{
						m_aCurrSelectEquip = m_arrEquipCells[i];
						break;
					}
				}
			}
			m_iMoudlePlay.ItemLogic.EventUpdateEquip += OnFreshEquip;
			// The 182 handler is registered before request 181 is sent so the reply listing the
			// last-used materials is caught.
			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SLastUpgradeItemsListMsg182>(182, OnReceiveMessage);
			// Each opening starts with eight empty material slots.
			m_arrMaterialList = new RENLABEX.Game.CNormalItemInfo[8];
			RENLABEX.Net.ATPackage.Instance.SendToServer(new message.CRequestLastUpgradeItemsMsg181(), m_iMoudlePlay.Master.NetGame);
		}

		public override void ReconnectRefresh()
		{
			base.ReconnectRefresh();
			// Stops playback and applies the cached one-key result at once, so its levels are not
			// lost across the reconnect.
			if (m_aCoroutine != null)
			{
				LiteCommon.Coroutine.CoroutineManager.Instance.StopCoroutine(m_aCoroutine);
				m_aCoroutine = null;
			}
			m_bDoingOnekeyStrongthen = false;
			if (m_cacheMsg != null)
			{
				DoOneKeyStrengthenClosedUi(m_cacheMsg);
				m_cacheMsg = null;
			}
		}

		private void OpenCombine()
		{
			m_iMoudlePlay.OpenUiForType(E_UIForType.UI_InterestCombine, 3);
		}

		private void OnMaterialStateChanged(bool nIsOpen)
		{
			if (EventMatStateChanged != null)
			{
				EventMatStateChanged(nIsOpen);
			}
		}

		private void OnReceiveMessage(message.SLastUpgradeItemsListMsg182 _GameData)
		{
			// Rebuilds the list from the reply's item ids, skipping ids missing from the item
			// table; a null id list leaves it empty.
			if (m_ltLastUsedMaterial == null)
			{
				m_ltLastUsedMaterial = new List<RENLABEX.Data.ItemBaseData>();
			}
			m_ltLastUsedMaterial.Clear();
			if (_GameData.itemId != null)
			{
				for (int i = 0; i < _GameData.itemId.Count; i++)
				{
					if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(_GameData.itemId[i]))
					{
						m_ltLastUsedMaterial.Add(LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[_GameData.itemId[i]]);
					}
				}
			}
		}

		private void OnFreshEquip(RENLABEX.Game.E_EquipPropUpdateType eEquipPropUpdateType)
		{
			FreshEquipList();
			if (EventFreshEquip != null)
			{
				EventFreshEquip();
			}
		}

		private void FreshEquipList()
		{
			// m_arrEquipCells copies the array with its null entries, while m_arrEquipList takes
			// only the Meta of non-null cells, cast with as, so a non-equip Meta adds null.
			RENLABEX.Game.CEquipItemCell[] allEquiped = m_iMoudlePlay.ItemLogic.GetAllEquiped();
			m_arrEquipCells = new List<RENLABEX.Game.CEquipItemCell>(allEquiped);
			m_arrEquipList = new List<RENLABEX.Game.CEquipItemInfo>();
			if (allEquiped != null)
			{
				for (int i = 0; i < allEquiped.Length; i++)
				{
					if (allEquiped[i] != null)
					{
						m_arrEquipList.Add(allEquiped[i].Meta as RENLABEX.Game.CEquipItemInfo);
					}
				}
			}
		}

		public override void Close()
		{
			// Stops playback first, then applies any half-played one-key result before the
			// handlers are removed, so no level change is dropped.
			if (m_aCoroutine != null)
			{
				LiteCommon.Coroutine.CoroutineManager.Instance.StopCoroutine(m_aCoroutine);
				m_aCoroutine = null;
			}
			if (m_cacheMsg != null)
			{
				DoOneKeyStrengthenClosedUi(m_cacheMsg);
				m_cacheMsg = null;
			}
			m_bDoingOnekeyStrongthen = false;
			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SEquipUpgradeResultMsg179>(179, OnReceiveStrongthenSuccess);
			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SLastUpgradeItemsListMsg182>(182, OnReceiveMessage);
			if (m_iMoudlePlay != null)
			{
				m_iMoudlePlay.ItemLogic.EventUpdateEquip -= OnFreshEquip;
			}
			// After this, GetFinalMaterialInfoList and GetFinalMaterialList need InitLogic,
			// AddMaterial or FindEmptySlot to recreate the array first.
			m_arrMaterialList = null;
			base.Close();
		}

		public void AddMaterial(int nIndex, RENLABEX.Game.CNormalItemInfo aInfo)
		{
			// Creates the eight slots lazily; an index outside 0 to 7 is ignored and an occupied
			// slot is overwritten.
			if (m_arrMaterialList == null)
			{
				m_arrMaterialList = new RENLABEX.Game.CNormalItemInfo[8];
			}
			if (nIndex >= 0 && nIndex < m_arrMaterialList.Length)
			{
				m_arrMaterialList[nIndex] = aInfo;
			}
		}

		public void RemoveMaterial(int nIndex)
		{
			if (m_arrMaterialList == null)
			{
				return;
			}
			if (nIndex >= 0 && nIndex < m_arrMaterialList.Length)
			{
				m_arrMaterialList[nIndex] = null;
			}
		}

		public void ChooseEquip(RENLABEX.Game.CEquipItemCell aEquip)
		{
			m_aCurrSelectEquip = aEquip;
			// Resets the slot index so the next chosen material starts searching from slot 0.
			m_nCurrIndex = -1;
			if (EventChooseEquip != null)
			{
				EventChooseEquip();
			}
		}

		public void ToGetCostItem(int itemId, int _quickbuynum = 0)
		{
			// The first id opens the silver exchange and the second the gold one, both with the
			// quick-buy count; any other id opens an item tip only when it is found in the item
			// table.
			if (itemId == 50000001)
			{
				if (m_iMoudlePlay != null)
				{
					m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, _quickbuynum);
				}
				return;
			}
			if (itemId == 50000002)
			{
				if (m_iMoudlePlay != null)
				{
					m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, _quickbuynum);
				}
				return;
			}
			RENLABEX.Data.ItemBaseData value = null;
			if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(itemId, out value))
			{
				MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(value, this, null, false, false, true, false, _quickbuynum);
			}
		}

		public void StrongthenEquip()
		{
			if (TestCanStrongthen())
			{
				// Nothing is sent for position 0; the callback given to SendToServer only writes a
				// log line.
				int position = CurrEquip.position;
				if (position != 0)
				{
					message.CStrengthenEquipPosMsg727 cStrengthenEquipPosMsg = new message.CStrengthenEquipPosMsg727();
					cStrengthenEquipPosMsg.pos = position;
					RENLABEX.Net.ATPackage.Instance.SendToServer(cStrengthenEquipPosMsg, m_iMoudlePlay.Master.NetGame, StrengthenCallBack);
				}
			}
		}

		public void OneKeyStrongthenEquip()
		{
			// The request carries no fields; while a previous one-key result is still playing, the
			// call is dropped.
			if (!m_bDoingOnekeyStrongthen)
			{
				message.CEquipAutoStrengthPartMsg2443 cEquipAutoStrengthPartMsg = new message.CEquipAutoStrengthPartMsg2443();
				RENLABEX.Net.ATPackage.Instance.SendToServer(cEquipAutoStrengthPartMsg, m_iMoudlePlay.Master.NetGame);
			}
		}

		public bool TestCanStrongthen()
		{
			if (m_aCurrSelectEquip == null)
			{
				return false;
			}
			// Fails with a notice once the level reaches the item's upgrade_max_level; this needs
			// a non-null Meta on the selected cell.
			if (m_aCurrSelectEquip.strengthenLevel >= m_aCurrSelectEquip.Meta.aModelData.equip.upgrade_max_level)
			{
				m_iMoudlePlay.ShowNotice(90095006);
				return false;
			}
			return true;
		}

		public bool TestCanItemNum()
		{
			// Compares the owned count of each model id, from GetItemCountIgnoreBind with its flag
			// set, with how many slots hold that id; with no filled slot it returns true.
			List<FinalMaterialInfo> finalMaterialInfoList = GetFinalMaterialInfoList();
			for (int i = 0; i < finalMaterialInfoList.Count; i++)
			{
				if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(finalMaterialInfoList[i].id, true) < finalMaterialInfoList[i].num)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Groups filled slots by nModelId with a count each, in first-seen order; for example,
		/// slots holding A, B, A give [A:2, B:1], since num reaches list.Count only when the id is
		/// new.
		/// </summary>
		private List<FinalMaterialInfo> GetFinalMaterialInfoList()
		{
			List<FinalMaterialInfo> list = new List<FinalMaterialInfo>();
			for (int i = 0; i < m_arrMaterialList.Length; i++)
			{
				if (m_arrMaterialList[i] == null)
				{
					continue;
				}
				int num = 0;
				for (int j = 0; j < list.Count; j++)
				{
					if (m_arrMaterialList[i].nModelId == list[j].id)
					{
						list[j].num++;
						break;
					}
					num++;
				}
				if (num >= list.Count)
				{
					list.Add(new FinalMaterialInfo(m_arrMaterialList[i].nModelId, 1));
				}
			}
			return list;
		}

		private List<int> GetFinalMaterialList()
		{
			List<int> list = new List<int>();
			for (int i = 0; i < m_arrMaterialList.Length; i++)
			{
				if (m_arrMaterialList[i] != null)
				{
					list.Add(m_arrMaterialList[i].nModelId);
				}
			}
			return list;
		}

		private void StrengthenCallBack(object sender, LiteNet.LiteClientEvent.EventArgsPackage e)
		{
			LiteCommon.BLog.E("返回强化成功消息");
		}

		private void OnReceiveStrongthenSuccess(message.SEquipUpgradeResultMsg179 aGameData)
		{
		}

		public void OnReceiveStrengthenPosSuccess(message.SStrengthenEquipPosResultMsg728 aGameData)
		{
			// When hidden, the new level is written straight into the equipped array, which also
			// refreshes the red points.
			if (!IsShowing)
			{
				DoStrengthenClosedUi(aGameData);
				return;
			}
			else if (EventStrongthenSuccess != null)
			{
				// Only with a listener does the shown window rebuild its lists and update the
				// matching cell, making it the selection before raising the event.
				FreshEquipList();
				// The loop runs over the cell list, which also holds null entries.
				for (int i = 0; i < m_arrEquipCells.Count; i++)
				{
					RENLABEX.Game.CEquipItemCell cEquipItemCell = m_arrEquipCells[i];
					if (cEquipItemCell != null && cEquipItemCell.position == aGameData.pos)
					{
						m_aCurrSelectEquip = cEquipItemCell;
						m_aCurrSelectEquip.strengthenLevel = aGameData.newLevel;
						EventStrongthenSuccess(aGameData.result, m_arrEquipCells[i]);
						if (MoudlePlay.HonorLogic != null)
						{
							MoudlePlay.HonorLogic.UpdateHonorRedPoint(RENLABEX.Data.EHonorArticleConditionType.EquipLevel);
						}
						break;
					}
				}
			}
			MoudlePlay.ItemLogic.SetStrengThenRedPoint();
		}

		public void OnReceiveOneKeyStrengthenPosSuccess(message.SEquipAutoStrengthPartResultMsg2444 aGameData)
		{
			// A shown window plays the result back over time; a hidden one applies every level at
			// once.
			if (IsShowing)
			{
				m_aCoroutine = LiteCommon.Coroutine.CoroutineManager.Instance.StartCoroutine(CorDoOneKeyStrengthenPosSuccess(aGameData));
			}
			else
			{
				DoOneKeyStrengthenClosedUi(aGameData);
			}
		}

		private IEnumerator CorDoOneKeyStrengthenPosSuccess(message.SEquipAutoStrengthPartResultMsg2444 aGameData)
		{
			// Flag and cache are set first so Close and ReconnectRefresh know a result is
			// mid-playback.
			m_bDoingOnekeyStrongthen = true;
			m_cacheMsg = aGameData;
			if (EventOneKeyStrongthenSuccess != null)
			{
				if (aGameData.updatePos.Count > 0)
				{
					FreshEquipList();
					foreach (message.PosLevel info in aGameData.updatePos)
					{
						// The cell count is read once per position, and matching cells are updated
						// one by one with a 0.2 s pause after each.
						for (int nEquipCount = m_arrEquipCells.Count, i = 0; i < nEquipCount; i++)
						{
							RENLABEX.Game.CEquipItemCell cEquipItemCell = m_arrEquipCells[i];
							if (cEquipItemCell != null && cEquipItemCell.position == info.pos)
							{
								m_aCurrSelectEquip = cEquipItemCell;
								m_aCurrSelectEquip.strengthenLevel = info.level;
								EventOneKeyStrongthenSuccess(true, m_arrEquipCells[i]);
								yield return new UnityEngine.WaitForSeconds(0.2f);
							}
						}
					}
					if (MoudlePlay.HonorLogic != null)
					{
						MoudlePlay.HonorLogic.UpdateHonorRedPoint(RENLABEX.Data.EHonorArticleConditionType.EquipLevel);
					}
					MoudlePlay.ItemLogic.SetStrengThenRedPoint();
				}
				else
				{
					// An empty position list only shows a notice.
					MoudlePlay.ShowNotice(90175382);
				}
			}
			// This wait keeps one-key requests blocked; with three positions the flag clears about
			// 1.1 s after start (three 0.2 s pauses plus 0.5 s). Without a listener only this wait
			// runs.
			yield return new UnityEngine.WaitForSeconds(0.5f);
			m_bDoingOnekeyStrongthen = false;
			m_cacheMsg = null;
		}

		public void DoOneKeyStrengthenClosedUi(message.SEquipAutoStrengthPartResultMsg2444 aGameData)
		{
			// A null or empty position list changes nothing and refreshes no red point; otherwise
			// each position updates the first equipped cell with that position.
			if (aGameData.updatePos != null && aGameData.updatePos.Count > 0)
			{
				RENLABEX.Game.CEquipItemCell[] equipeds = MoudlePlay.ItemLogic.Equipeds;
				for (int i = 0; i < aGameData.updatePos.Count; i++)
				{
					for (int j = 0; j < equipeds.Length; j++)
					{
						if (equipeds[j].position == aGameData.updatePos[i].pos)
						{
							equipeds[j].strengthenLevel = aGameData.updatePos[i].level;
							break;
						}
					}
				}
				if (MoudlePlay.HonorLogic != null)
				{
					MoudlePlay.HonorLogic.UpdateHonorRedPoint(RENLABEX.Data.EHonorArticleConditionType.EquipLevel);
				}
				MoudlePlay.ItemLogic.SetStrengThenRedPoint();
			}
		}

		public void DoStrengthenClosedUi(message.SStrengthenEquipPosResultMsg728 aGameData)
		{
			// Updates the first equipped cell whose position matches and always refreshes the
			// honor and strengthen red points, even when none matched.
			RENLABEX.Game.CEquipItemCell[] equipeds = MoudlePlay.ItemLogic.Equipeds;
			for (int i = 0; i < equipeds.Length; i++)
			{
				if (equipeds[i].position == aGameData.pos)
				{
					equipeds[i].strengthenLevel = aGameData.newLevel;
					break;
				}
			}
			if (MoudlePlay.HonorLogic != null)
			{
				MoudlePlay.HonorLogic.UpdateHonorRedPoint(RENLABEX.Data.EHonorArticleConditionType.EquipLevel);
			}
			MoudlePlay.ItemLogic.SetStrengThenRedPoint();
		}

		public RENLABEX.Game.CEquipItemCell CurrEquip
		{
			get
			{
				return m_aCurrSelectEquip;
			}
		}

		public RENLABEX.Game.CItemBaseInfo[] ItemMaterialList
		{
			get
			{
				return m_arrMaterialList;
			}
		}

		public float SuccessPercent
		{
			get
			{
				return -1f;
			}
		}

		public int Cost
		{
			get
			{
				return -1;
			}
		}

		public List<RENLABEX.Data.ItemBaseData> LastUsedMaterial
		{
			get
			{
				return m_ltLastUsedMaterial;
			}
		}

		public List<RENLABEX.Game.CEquipItemInfo> EquipList
		{
			get
			{
				return m_arrEquipList;
			}
		}

		public List<RENLABEX.Game.CEquipItemCell> CellList
		{
			get
			{
				return m_arrEquipCells;
			}
		}

		/// <summary>
		/// Sort order: equipped items first, then eType and subtype ascending, quality descending,
		/// model id ascending, and unbound before bound; items equal on all of these compare as 0.
		/// </summary>
		public class CompareStrongthenEquip : IComparer<RENLABEX.Game.CEquipItemInfo>
		{
			public static CompareStrongthenEquip Instance = new CompareStrongthenEquip();

			public int Compare(RENLABEX.Game.CEquipItemInfo x, RENLABEX.Game.CEquipItemInfo y)
			{
				int num = 0;
				if (x == y)
				{
					return num;
				}
				if (x.bIsEquiped != y.bIsEquiped)
				{
					if (!x.bIsEquiped)
					{
						return 1;
					}
					return -1;
				}
				num = x.eType.CompareTo(y.eType);
				if (num != 0)
				{
					return num;
				}
				num = x.aModelData.subtype.CompareTo(y.aModelData.subtype);
				if (num != 0)
				{
					return num;
				}
				// Arguments are swapped here so higher quality sorts first.
				num = y.aModelData.quality.CompareTo(x.aModelData.quality);
				if (num != 0)
				{
					return num;
				}
				num = x.nModelId.CompareTo(y.nModelId);
				if (num != 0)
				{
					return num;
				}
				if (x.bIsBind != y.bIsBind)
				{
					if (!x.bIsBind)
					{
						return -1;
					}
					return 1;
				}
				return num;
			}
		}

		private class FinalMaterialInfo
		{
			public int id;

			public int num;

			public FinalMaterialInfo(int _id, int _num)
			{
				id = _id;
				num = _num;
			}
		}

		private bool OnChooseItem(RENLABEX.Game.CItemBaseInfo aItem)
		{
			// Puts the item in the free slot found, then searches again so m_nCurrIndex points at
			// the next free slot for the following pick. When all eight are full, a notice is
			// shown and false returned.
			if (FindEmptySlot())
			{
				m_arrMaterialList[m_nCurrIndex] = aItem;
				FindEmptySlot();
				if (EventChooseItem != null)
				{
					EventChooseItem();
				}
				return true;
			}
			m_iMoudlePlay.ShowNotice(90090195);
			return false;
		}

		private void OnAddLastItem(List<RENLABEX.Game.CItemBaseInfo> lastItem)
		{
			// Empties every material slot, then raises EventUseLastItems for the listeners.
			if (m_arrMaterialList != null)
			{
				for (int i = 0; i < m_arrMaterialList.Length; i++)
				{
					if (m_arrMaterialList[i] != null)
					{
						m_arrMaterialList[i] = null;
					}
				}
			}
			if (EventUseLastItems != null)
			{
				EventUseLastItems();
			}
		}

		/// <summary>
		/// Scans from m_nCurrIndex, wrapping past slot 7, for the first null slot and moves the
		/// index there. For example, with index 6 and slots 6 and 7 filled, num ends at 2 and the
		/// index becomes 0. When all slots are full it returns false and leaves the index
		/// unchanged.
		/// </summary>
		private bool FindEmptySlot()
		{
			int num;
			if (m_arrMaterialList == null)
			{
				m_arrMaterialList = new RENLABEX.Game.CNormalItemInfo[8];
			}
			num = 0;
			if (m_nCurrIndex < 0)
			{
				m_nCurrIndex = 0;
			}
			if ((m_nCurrIndex + num) % m_arrMaterialList.Length < m_arrMaterialList.Length)
			{
				for (; m_arrMaterialList[(m_nCurrIndex + num) % m_arrMaterialList.Length] != null; num++)
				{
					if (num >= m_arrMaterialList.Length)
					{
						return false;
					}
				}
				m_nCurrIndex = (m_nCurrIndex + num) % m_arrMaterialList.Length;
			}
			return true;
		}

		public override bool VerifyOpen()
		{
			if (MoudlePlay == null)
			{
				return false;
			}
			if (MoudlePlay != null && MoudlePlay.ItemLogic != null)
			{
				// Opens only if some equip's Meta is a CEquipItemInfo with at least one ltPropAdd
				// entry; otherwise a notice is shown, also when ItemLogic is null.
				RENLABEX.Game.CItemBaseCell[] allEquip = MoudlePlay.ItemLogic.GetAllEquip();
				RENLABEX.Game.CItemBaseInfo cItemBaseInfo = null;
				for (int i = 0; i < allEquip.Length; i++)
				{
					cItemBaseInfo = allEquip[i].Meta;
					if (cItemBaseInfo != null)
					{
						RENLABEX.Game.CEquipItemInfo cEquipItemInfo = cItemBaseInfo as RENLABEX.Game.CEquipItemInfo;
						if (cEquipItemInfo.ltPropAdd != null && cEquipItemInfo.ltPropAdd.Count > 0)
						{
							return true;
						}
					}
				}
			}
			MoudlePlay.ShowNotice(90090211);
			return false;
		}

		public override E_UIForType UIType()
		{
			return E_UIForType.UI_Strengthen;
		}
	}
}
