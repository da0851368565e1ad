/*
 * Shows the Lianhua section of the wing function view from a WingFunctionLianhuaModel: whether it
 * is open, the lock cost, one property row per Model.Propertys entry and one cost item per
 * Model.LianhuaCosts entry. Setup rebuilds all of this after each model setup and each OnUpdate.
 * The lock-cost label is also refreshed on every coin change, through a play-module event that
 * Init subscribes and Release unsubscribes. The button calls XilianWing on the UiWingLogic, and an
 * XilianResult notification plays an effect on each unlocked property row.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiWingFunctionLianhuaPanel : UiDataModelBasePanel<UiWingLogic.WingFunctionLianhuaModel>
	{
		[SerializeField]
		[Header("炼化消耗Table")]
		private UITable m_tableCost;

		[SerializeField]
		[Tooltip("属性列表")]
		private UITable m_tablePropertys;

		[SerializeField]
		[Tooltip("锁定消耗Icon")]
		private UISprite m_spriteLockCost;

		[SerializeField]
		[Tooltip("锁定消耗")]
		private UILabel m_labelLockCost;

		[SerializeField]
		[Tooltip("炼化按钮")]
		private GameObject m_objLianhua;

		[SerializeField]
		[Header("炼化消耗根节点（包含锁定消耗）")]
		private GameObject m_objCostRoot;

		[SerializeField]
		[Header("为解锁根节点")]
		private GameObject m_objUnActiveRoot;

		[SerializeField]
		[Tooltip("解锁等级提示")]
		private UILabel m_labelUnlock;
		private List<UiWingLianhuaPropPanel> m_ltPropertys;
		private List<UiCommonSmallItemPanel> m_ltCosts;

		private void OnEnable()
		{
			if ((bool)m_tablePropertys)
			{
				m_tablePropertys.Reposition();
			}
			if ((bool)m_tableCost)
			{
				m_tableCost.Reposition();
			}
		}

		public override void Init()
		{
			base.Init();
			ToolsForUI.AddClickEvent(m_objLianhua, OnClickLianhua);
			CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += new System.Action<E_CoinType, int, int>(OnCoinChange);
		}

		protected override void AfterModelSetup()
		{
			base.AfterModelSetup();
			Setup();
		}

		public override void Release()
		{
			// Releases each cost item and property row through its remove callback before
			// unsubscribing from coin changes.
			ToolsForUI.ClearPanelList(ref m_ltCosts, UiLogic, OnRemoveOneItem);
			ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic, OnRemoveOneProp);
			CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= new System.Action<E_CoinType, int, int>(OnCoinChange);
			base.Release();
		}

		private void OnClickLianhua(GameObject go)
		{
			(UiLogic as UiWingLogic).XilianWing();
		}

		protected override void OnUpdate(params object[] pars)
		{
			base.OnUpdate(pars);
			Setup();
		}

		protected override void OnCustomNotify(int notifyId, params object[] pars)
		{
			base.OnCustomNotify(notifyId, pars);
			// Row i is matched to Model.Propertys[i], so the model must have at least as many
			// properties as there are rows; locked rows get no effect.
			if ((UiWingLogic.WingFunctionLianhuaModel.E_CustomNotify)notifyId == UiWingLogic.WingFunctionLianhuaModel.E_CustomNotify.XilianResult && m_ltPropertys != null)
			{
				for (int i = 0; i < m_ltPropertys.Count; i++)
				{
					if (!Model.Propertys[i].Lock)
					{
						bool bSpecialEffect = false;
						WingsLianhuaData wingsLianhuaData = null;
						// Rows with no WingsLianhuaData entry, or with a quality below purple, get
						// the plain effect.
						if (AData<WingsLianhuaData>.Dict.TryGetValue(Model.Propertys[i].LianhuaPropertyId, out wingsLianhuaData) && (E_Quality)wingsLianhuaData.rebuild_attribute_quality >= E_Quality.E_Quality_Purple)
						{
							bSpecialEffect = true;
						}
						m_ltPropertys[i].XiLianEffect(bSpecialEffect);
					}
				}
			}
		}

		private void SetupLockCost()
		{
			if (m_labelLockCost != null && Model != null && Model.LockCost != null && CGameMaster.Instance.MoudlePlay.ItemLogic != null)
			{
				int itemCountIgnoreBind = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(Model.LockCost.nItemDataID, true);
				// The count is compared with the required number: owning 3 of a required 5 picks
				// the second color tag, and owning 5 or more picks the first.
				if (itemCountIgnoreBind >= Model.LockCost.nNumber)
				{
					m_labelLockCost.text = $"[4ace69]{Model.LockCost.nNumber}[-]";
				}
				else
				{
					m_labelLockCost.text = $"[fe4366]{Model.LockCost.nNumber}[-]";
				}
			}
		}

		private void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
		{
			SetupLockCost();
		}

		private void Setup()
		{
			// When open, the cost root and lock cost are shown; when closed, the unlock hint shows
			// Model.OpenLevel filled into text 90094266.
			if (Model.Open)
			{
				if ((bool)m_objCostRoot)
				{
					m_objCostRoot.SetActive(true);
				}
				if ((bool)m_objUnActiveRoot)
				{
					m_objUnActiveRoot.SetActive(false);
				}
				if ((bool)m_spriteLockCost)
				{
					// Reads Model.LockCost.aItemData directly, so an open model needs LockCost and
					// its item data set.
					SetIcon(m_spriteLockCost, Model.LockCost.aItemData.icon);
				}
				SetupLockCost();
				SetupLockCost();
			}
			else
			{
				if ((bool)m_objCostRoot)
				{
					m_objCostRoot.SetActive(false);
				}
				if ((bool)m_objUnActiveRoot)
				{
					m_objUnActiveRoot.SetActive(true);
				}
				if ((bool)m_labelUnlock)
				{
					m_labelUnlock.text = CTools.GetTextByStrID(90094266, Model.OpenLevel);
				}
			}
			if (m_tablePropertys != null)
			{
				// Property rows are rebuilt to Model.Propertys.Count on every Setup, whether the
				// section is open or not.
				ToolsForUI.AddPanelList(ref m_ltPropertys, UiLogic, Model.Propertys.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiMainWindow_RightXL_PrepertyModel.prefab", m_tablePropertys.transform, OnSetupProp);
				m_tablePropertys.Reposition();
			}
			// Without LianhuaCosts, the cost table is left as it is.
			if (m_tableCost != null && Model.LianhuaCosts != null)
			{
				ToolsForUI.AddPanelList(ref m_ltCosts, UiLogic, Model.LianhuaCosts.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", m_tableCost.transform, OnSetupOneItem);
				m_tableCost.Reposition();
			}
		}

		private void OnSetupProp(UiWingLianhuaPropPanel aPanel, int nIndex)
		{
			aPanel.UiLogic = UiLogic;
			aPanel.Init();
			// The arrow is hidden only for a property whose OpenLevel is 0 or less while the
			// section is open: OpenLevel 0 with Open true hides it, and OpenLevel 5 shows it.
			bool bHideArrow = Model.Propertys[nIndex].OpenLevel <= 0 && Model.Open;
			aPanel.Setup(Model.Propertys[nIndex], nIndex, bHideArrow);
		}

		private void OnRemoveOneProp(UiWingLianhuaPropPanel aPanel, int nIndex)
		{
			aPanel.Release();
		}

		private void OnSetupOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
		{
			aPanel.UiLogic = UiLogic;
			aPanel.Init();
			aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic, null, bEnableTips: false, BomberUiLogicBase.E_UIWindow_Level.Tips);
			// A cost whose item id is not in ItemBaseData keeps its panel but receives no item
			// data.
			if (AData<ItemBaseData>.Dict.TryGetValue(Model.LianhuaCosts[nIndex].nItemDataID, out ItemBaseData value))
			{
				aPanel.SetItemData(value, Model.LianhuaCosts[nIndex].nNumber, bUseCurrencyIcon: true, null);
			}
		}

		private void OnRemoveOneItem(UiCommonSmallItemPanel aPanel, int nIndex)
		{
			aPanel.Release();
		}
	}
}
