/*
 * Manages the reincarnation window's lock choices and the property rows it shows. Open subscribes
 * UpdateProp to AstrotechLogic.EventUpdateAstrotechProp and copies the current yin and yang
 * properties into rows. LockProp edits two lists of locked property ids and reports through
 * EventRefreshLock whether the lock count has reached one less than the property total.
 * SendCSamsaraTwometersMsg1674 sends the locks once per pending request, guarded by
 * RequestReincarnation, which the 1675 reply handler in UiAstrotechLogic clears. UpdateProp
 * rebuilds the rows from updated properties, marking the locked ones, and raises EventRefreshProp.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 专门用于控制
	/// </summary>
	public class UiReincarnationLogic : BomberUiLogicBase
	{
		/// <summary>
		/// True from sending a 1674 request until the reply handler or Close clears it; while it is
		/// true, further sends are ignored.
		/// </summary>
		bool m_bRequestReincarnation;

		/// <summary>
		/// One display row; bNew and nLocked are set only by UpdateProp, so rows built on Open have
		/// both false.
		/// </summary>
		public class CReincarnationShowInfo
		{
			public CAstrotechProp aAsProp;//数据
			public bool bNew;//是否新
			public bool nLocked;//是否锁定
		}
		public bool RequestReincarnation
		{
			set { m_bRequestReincarnation = value; }
			get { return m_bRequestReincarnation; }
		}
		public CMoudlePlay m_aMoudlePlay;
		public CLogicAstrotech AstrotechLogic
		{
			get { return m_aMoudlePlay.AstrotechLogic; }
		}

		public delegate void DelegateRefreshLock(bool bInvalid);
		public DelegateRefreshLock EventRefreshLock;

		public delegate void DelegateRefreshProp();
		public DelegateRefreshProp EventRefreshProp;

		/// <summary>
		/// Property ids the player has locked, one list per side; CheckLock keeps each id at most
		/// once.
		/// </summary>
		List<int> m_ltLockYinProp = new List<int>();
		List<int> m_ltLockYangProp = new List<int>();

		List<CReincarnationShowInfo> m_ltYinPropTemp = new List<CReincarnationShowInfo>();
		List<CReincarnationShowInfo> m_ltYangPropTemp = new List<CReincarnationShowInfo>();
		public List<CReincarnationShowInfo> LtYinPropTemp
		{
			get
			{
				return m_ltYinPropTemp;
			}
		}
		public List<CReincarnationShowInfo> LtYangPropTemp
		{
			get
			{
				return m_ltYangPropTemp;
			}
		}
		public const string const_StrMainWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/ui_BaGua_RebornWindow.prefab";
		public const string const_StrPropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/BaGuaReborn_LockModel.prefab";
		public UiReincarnationLogic(CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay = aMoudlePlay;
		}
		public override void Open()
		{
			AddNeedResources(const_StrMainWndPath, TUiResourceType.EUi);
			AddNeedResources(const_StrPropPath, TUiResourceType.EPanel);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", TUiResourceType.EPanel);

            if (AstrotechLogic != null)
			{
				// The subscription is made only when AstrotechLogic exists, and Close removes it
				// under the same check.
				AstrotechLogic.EventUpdateAstrotechProp += this.UpdateProp;

				MakePropInfoTemp();
			}

			base.Open();
		}
		public override void DesignerLoadFinish()
		{
			base.DesignerLoadFinish();
		}
		public override void Close()
		{
			m_bRequestReincarnation = false;
			EventRefreshLock = null;
			// Emptying the lock lists and rows makes the next Open start with nothing locked.
			m_ltLockYinProp.Clear();
			m_ltLockYangProp.Clear();

			m_ltYinPropTemp.Clear();
			m_ltYangPropTemp.Clear();

			if (AstrotechLogic != null)
			{
				AstrotechLogic.EventUpdateAstrotechProp -= this.UpdateProp;
			}

			base.Close();
		}

		/// <summary>
		/// As the code maps them, Gold opens the exchange-or-recharge view with the Silver coin
		/// type, and LuckyPointLimited opens it with the Gold coin type. Any other id opens the
		/// item tips for its ItemBaseData, and an id missing from the table does nothing.
		/// </summary>
		public void ToGetCostItem(int itemId, int _quickbuynum = 1)
		{
			if (itemId == (int)E_DiamondType.Gold)
			{
				//打开兑换或充值界面
				if (m_aMoudlePlay != null)
				{
					m_aMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, _quickbuynum);
				}
			}
			else if(itemId == (int)E_DiamondType.LuckyPointLimited)
			{
				//打开兑换或充值界面
				if (m_aMoudlePlay != null)
				{
					m_aMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, _quickbuynum);
				}
			}
			else
			{
				ItemBaseData data = null;
				if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out data) == true)
				{
					m_aMoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(data, this, null, false, false, true, false, _quickbuynum);
				}
			}
		}


		/// <summary>
		/// 获取当前过滤的数量
		/// </summary>
		/// <returns></returns>
		public int GetLockNum()
		{
			// Total of locked ids across both sides.
			int nLocked = 0;
			if (m_ltLockYangProp != null)
			{
				nLocked += m_ltLockYangProp.Count;
			}
			if (m_ltLockYinProp != null)
			{
				nLocked += m_ltLockYinProp.Count;
			}

			return nLocked;
		}
		public void LockProp(CAstrotechProp aProp, bool bYin, bool bLock)
		{
			// Locking an id that is already locked, or unlocking one that is not locked, changes
			// nothing, but the lock state is still reported afterwards.
			if (bLock)
			{
				if (bYin)
				{
					CheckLock(m_ltLockYinProp, aProp);
				}
				else
				{
					CheckLock(m_ltLockYangProp, aProp);
				}
			}
			else
			{
				if (bYin)
				{
					CheckUnLock(m_ltLockYinProp, aProp);
				}
				else
				{
					CheckUnLock(m_ltLockYangProp, aProp);
				}
			}

			RefreshLockState();
		}
		void RefreshLockState()
		{
			// True once the locked count plus one reaches the property total, so at most one
			// property would stay unlocked. With 3 yin and 3 yang properties, 5 locks give 6 >= 6
			// (true) and 4 locks give 5 (false).
			bool bInvalid = (m_ltLockYinProp.Count + m_ltLockYangProp.Count + 1 >= (AstrotechLogic.AstrotechInfo.iBase.ltYangProp.Count + AstrotechLogic.AstrotechInfo.iBase.ltYinProp.Count));
			if (EventRefreshLock != null)
			{
				EventRefreshLock(bInvalid);
			}
		}
		void CheckLock(List<int> ltLockProp, CAstrotechProp aProp)
		{
			for (int i = 0; i < ltLockProp.Count; i++)
			{
				if (ltLockProp[i] == aProp.nPropID)
				{
					return;
				}
			}

			ltLockProp.Add(aProp.nPropID);
		}
		void CheckUnLock(List<int> ltLockProp, CAstrotechProp aProp)
		{
			for (int i = 0; i < ltLockProp.Count; i++)
			{
				if (ltLockProp[i] == aProp.nPropID)
				{
                    // Removes only the first match, which suffices because CheckLock never stores
                    // duplicates.
                    ltLockProp.RemoveAt(i);
					return;
				}
			}
		}
		public void SendCSamsaraTwometersMsg1674()
		{
			// A second call made before the reply clears the flag is dropped.
			if (m_bRequestReincarnation)
			{
				return;
			}

			m_bRequestReincarnation = true;

			message.CSamsaraTwometersMsg1674 msg = new message.CSamsaraTwometersMsg1674();
			for (int i = 0; i < m_ltLockYinProp.Count; i++)
			{
				msg.lockYinProList.Add(m_ltLockYinProp[i]);
			}
			for (int i = 0; i < m_ltLockYangProp.Count; i++)
			{
				msg.lockYangProList.Add(m_ltLockYangProp[i]);
			}
			ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
		}

		void MakePropInfoTemp()
		{
			// Rebuilds both row lists from the current properties, leaving both flags at their
			// defaults.
			m_ltYinPropTemp.Clear();
			for (int i = 0; i < AstrotechLogic.AstrotechInfo.iBase.ltYinProp.Count; i++)
			{
				CReincarnationShowInfo aShowInfo = new CReincarnationShowInfo();
				aShowInfo.aAsProp = AstrotechLogic.AstrotechInfo.iBase.ltYinProp[i];
				m_ltYinPropTemp.Add(aShowInfo);
			}

			m_ltYangPropTemp.Clear();
			for (int i = 0; i < AstrotechLogic.AstrotechInfo.iBase.ltYangProp.Count; i++)
			{
				CReincarnationShowInfo aShowInfo = new CReincarnationShowInfo();
				aShowInfo.aAsProp = AstrotechLogic.AstrotechInfo.iBase.ltYangProp[i];
				m_ltYangPropTemp.Add(aShowInfo);
			}
		}
		void UpdateProp(List<int> ltYinPropIdLock, List<int> ltYangPropIdLock)
		{
			if (AstrotechLogic != null)
			{
				m_ltYinPropTemp.Clear();
				m_ltYangPropTemp.Clear();
				for (int i = 0; i < AstrotechLogic.AstrotechInfo.iBase.ltYinProp.Count; i++)
				{
					CReincarnationShowInfo aShowInfo = new CReincarnationShowInfo();
					aShowInfo.aAsProp = AstrotechLogic.AstrotechInfo.iBase.ltYinProp[i];
					// A property counts as locked when its id is in the list passed with the
					// update; every unlocked property is flagged new.
					aShowInfo.nLocked = ltYinPropIdLock.Contains(aShowInfo.aAsProp.nPropID);
					aShowInfo.bNew = aShowInfo.nLocked ? false:true;
					m_ltYinPropTemp.Add(aShowInfo);
				}

				for (int i = 0; i < AstrotechLogic.AstrotechInfo.iBase.ltYangProp.Count; i++)
				{
					CReincarnationShowInfo aShowInfo = new CReincarnationShowInfo();
					aShowInfo.aAsProp = AstrotechLogic.AstrotechInfo.iBase.ltYangProp[i];
					aShowInfo.nLocked = ltYangPropIdLock.Contains(aShowInfo.aAsProp.nPropID);
					aShowInfo.bNew = aShowInfo.nLocked ? false : true;
					m_ltYangPropTemp.Add(aShowInfo);
				}
			}
			// Listeners redraw only after both row lists are rebuilt, and the lock state is then
			// re-evaluated against the new property counts.
			if (EventRefreshProp != null)
			{
				EventRefreshProp();
			}
		   
			
			RefreshLockState();
		}
	}

}
