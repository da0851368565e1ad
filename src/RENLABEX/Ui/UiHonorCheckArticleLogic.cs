/*
 * Shows the details of one honor article type and relays its upgrade. Open(eType) closes any
 * showing instance, stores the type and rebuilds the parameter models; Open then queues the
 * prefabs and subscribes to honor level updates. Close clears the models and the type and
 * unsubscribes. An upgrade records the current GS value before sending its request, so
 * OpenPropertyChanggeLogic can later show the old value against the current one.
 * HonorCheckArticleModel copies one level's data from any of three honor data kinds, and
 * HonorArticeleCondition resolves each condition's template and text on demand.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiHonorCheckArticleLogic : BomberUiLogicBase
	{
		public delegate void DelegateHonorUpLevel();

		private CMoudlePlay m_iMoudlePlay;

		private HonorCheckArticleModel m_aParamHonorArticleModel;

		private HonorCheckArticleModel m_aNextParamHonorArticleModel;

		public DelegateHonorUpLevel EventHonorUpLevel;

		private EHonorArticleType m_eHonorArticleType = EHonorArticleType.None;

		/// <summary>
		/// GS value captured in OnClickArticleUpLevel; it stays 0 until the first upgrade click and
		/// is shown as the old value in the GS change window.
		/// </summary>
		private int nGsValue;

		private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/ui_HonorTitle_SkilllWindow.prefab";

		public const string strHonorPropertyDetailsPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab";

		public const string strHonorDeblockingConditionPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_ConditionModel.prefab";

		public const string strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";

		public HonorCheckArticleModel HonorArticleParamModel
		{
			get
			{
				return m_aParamHonorArticleModel;
			}
		}

		public HonorCheckArticleModel NextHonorArticleParamModel
		{
			get
			{
				return m_aNextParamHonorArticleModel;
			}
		}

		public CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		public EHonorArticleType eHonorArticleType => m_eHonorArticleType;

		/// <summary>
		/// Not cached; each read goes through the honor logic's current model.
		/// </summary>
		public HonorModel aHonorModel => MoudlePlay.HonorLogic.HonorParamModel;

		public UiHonorCheckArticleLogic(CMoudlePlay MoudlePlay)
		{
			m_iMoudlePlay = MoudlePlay;
		}

		/// <summary>
		/// Does nothing while no parameter model is set, so callers go through
		/// Open(EHonorArticleType), which builds the model first. This also means the event
		/// subscription is never added without a model.
		/// </summary>
		public override void Open()
		{
			if (m_aParamHonorArticleModel == null)
			{
				return;
			}
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/ui_HonorTitle_SkilllWindow.prefab", TUiResourceType.EUi);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab", TUiResourceType.EPanel);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_ConditionModel.prefab", TUiResourceType.EPanel);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", TUiResourceType.EPanel);
			MoudlePlay.HonorLogic.EventUpdateHonorLevel += UpdateHonorLevel;
			base.Open();
		}

		public override void Close()
		{
			m_aParamHonorArticleModel = null;
			m_aNextParamHonorArticleModel = null;
			m_eHonorArticleType = EHonorArticleType.None;
			MoudlePlay.HonorLogic.EventUpdateHonorLevel -= UpdateHonorLevel;
			base.Close();
		}

		/// <summary>
		/// Closing first when already showing runs Close's unsubscribe before Open subscribes
		/// again, so UpdateHonorLevel is not attached twice.
		/// </summary>
		public void Open(EHonorArticleType eType)
		{
			if (IsShowing)
			{
				Close();
			}
			m_eHonorArticleType = eType;
			InitParamHonorArticleModel();
			Open();
		}

		/// <summary>
		/// The callback is added to the property window's EventClose only when a model and the item
		/// logic exist. The GS change window opens in either case and compares nGsValue with the
		/// role's current GS.
		/// </summary>
		public void OpenPropertyChanggeLogic(DelegateClose callback = null)
		{
			if (HonorArticleParamModel != null && m_iMoudlePlay.ItemLogic != null)
			{
				MoudlePlay.ItemLogic.PropertyChanggeLogic.Open(HonorArticleParamModel.arrPromotionProperty);
				MoudlePlay.ItemLogic.PropertyChanggeLogic.EventClose += callback;
			}
			MoudlePlay.UiGsChangeLogic.OldBattleValue = nGsValue;
			MoudlePlay.UiGsChangeLogic.CurBattleValue = MoudlePlay.RoleInfo.GsValue;
			MoudlePlay.UiGsChangeLogic.Open();
		}

		/// <summary>
		/// Setting EventClose to null drops every handler added by OpenPropertyChanggeLogic, not
		/// just the last one.
		/// </summary>
		public void ClosePropertyChanggeLogic()
		{
			if (MoudlePlay.ItemLogic.PropertyChanggeLogic.IsShowing)
			{
				MoudlePlay.ItemLogic.PropertyChanggeLogic.Close();
				MoudlePlay.ItemLogic.PropertyChanggeLogic.EventClose = null;
			}
			if (MoudlePlay.UiGsChangeLogic.IsShowing)
			{
				MoudlePlay.UiGsChangeLogic.Close();
			}
		}

		private void InitParamHonorArticleModel()
		{
		}

		/// <summary>
		/// GS is captured before the request so the change window can compare it with the value
		/// after the upgrade.
		/// </summary>
		public void OnClickArticleUpLevel()
		{
			nGsValue = MoudlePlay.RoleInfo.GsValue;
			MoudlePlay.HonorLogic.SendRankUpLevel(m_eHonorArticleType);
		}

		public void OnClickGoWindow(MenuOpenWndSerialInfo goInfo)
		{
			MoudlePlay.OpenUiForType(goInfo.eToUiType, goInfo.nPara1, goInfo.nPara2);
		}

		public void OnClickEnergy(Transform traPoint)
		{
			MoudlePlay.UiCurrencyTipLogic.ShowMiniWindow(CTools.GetTextByStrID(90060905), E_CurrencyTipShowType.ClickShowTime, traPoint, 3);
		}

		/// <summary>
		/// Ignores updates for other article types. Both models are dropped and rebuilt; if no
		/// model results, the window closes, otherwise EventHonorUpLevel lets the view redraw.
		/// </summary>
		private void UpdateHonorLevel(EHonorArticleType eType)
		{
			if (eType != m_eHonorArticleType)
			{
				return;
			}
			m_aParamHonorArticleModel = null;
			m_aNextParamHonorArticleModel = null;
			InitParamHonorArticleModel();
			if (m_aParamHonorArticleModel == null)
			{
				Close();
			}
			else if (EventHonorUpLevel != null)
			{
				EventHonorUpLevel();
			}
		}

		public override E_UIForType UIType()
		{
			return E_UIForType.UI_HonorChearticle;
		}
	}
	/// <summary>
	/// Snapshot of one honor level, built from amulet, geomantic or compass data with the same
	/// field mapping in all three constructors.
	/// </summary>
	public class HonorCheckArticleModel
	{
		public int nId;

		public int nName;

		public int nLevel;

		public int nIcon;

		public int nDepict;

		public List<HonorArticeleCondition> aCondition;

		public ItemNeed[] arrNeedItem;

		public ItemNeed[] nPromotionProperty;

		public ItemNeed[] arrPromotionProperty;

		public int nNeedHonorLevel;

		/// <summary>
		/// Conditions are built only when bUnFinsh is true; otherwise aCondition stays null.
		/// </summary>
		public HonorCheckArticleModel(HonorAmuletData aData, bool bUnFinsh = false)
		{
			nId = aData.iId;
			nName = aData.nName;
			nLevel = aData.nLevel;
			nIcon = aData.nIcon;
			nDepict = aData.nDepict;
			InitCondition(aData.arrCondition, bUnFinsh);
			arrNeedItem = aData.arrNeedItem;
			// nPromotionProperty comes from the data type's static lookup by level, while
			// arrPromotionProperty is the data's own nPromotionProperty array;
			// OpenPropertyChanggeLogic shows the latter.
			nPromotionProperty = HonorAmuletData.GetArrPromotionProperty(aData.nLevel);
			arrPromotionProperty = aData.nPromotionProperty;
			nNeedHonorLevel = aData.nNeedHonorLevel;
		}

		public HonorCheckArticleModel(HonorGeomanticData aData, bool bUnFinsh = false)
		{
			nId = aData.iId;
			nName = aData.nName;
			nLevel = aData.nLevel;
			nIcon = aData.nIcon;
			nDepict = aData.nDepict;
			InitCondition(aData.arrCondition, bUnFinsh);
			arrNeedItem = aData.arrNeedItem;
			nPromotionProperty = HonorGeomanticData.GetArrPromotionProperty(aData.nLevel);
			arrPromotionProperty = aData.nPromotionProperty;
			nNeedHonorLevel = aData.nNeedHonorLevel;
		}

		public HonorCheckArticleModel(HonorCompassData aData, bool bUnFinsh = false)
		{
			nId = aData.iId;
			nName = aData.nName;
			nLevel = aData.nLevel;
			nIcon = aData.nIcon;
			nDepict = aData.nDepict;
			InitCondition(aData.arrCondition, bUnFinsh);
			arrNeedItem = aData.arrNeedItem;
			nPromotionProperty = HonorCompassData.GetArrPromotionProperty(aData.nLevel);
			arrPromotionProperty = aData.nPromotionProperty;
			nNeedHonorLevel = aData.nNeedHonorLevel;
		}

		/// <summary>
		/// Builds nothing unless bUnfinsh is set and the list is non-null. An existing list is
		/// cleared and reused, and null entries are skipped, so aCondition can be shorter than the
		/// source list.
		/// </summary>
		private void InitCondition(List<HonorOpenConditionInfoModel> arrSerialInfo, bool bUnfinsh)
		{
			if (bUnfinsh && arrSerialInfo != null)
			{
				if (aCondition != null)
				{
					aCondition.Clear();
				}
				else
				{
					aCondition = new List<HonorArticeleCondition>();
				}
				HonorArticeleCondition item = null;
				for (int i = 0; i < arrSerialInfo.Count; i++)
				{
					if (arrSerialInfo[i] != null)
					{
						item = new HonorArticeleCondition(arrSerialInfo[i]);
						aCondition.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Returns the amount in the first entry whose item id is the energy currency id, or 0 when
		/// the array is null or has no such entry.
		/// </summary>
		public int GetNeedEnergyNum()
		{
			int currencyId = CTools.GetCurrencyId(E_CoinType.Energy);
			if (arrNeedItem == null)
			{
				return 0;
			}
			for (int i = 0; i < arrNeedItem.Length; i++)
			{
				if (arrNeedItem[i].nItemDataID == currencyId)
				{
					return arrNeedItem[i].nNumber;
				}
			}
			return 0;
		}
	}
	/// <summary>
	/// Wraps one condition; its template is looked up by the condition's target UI type on first
	/// use.
	/// </summary>
	public class HonorArticeleCondition
	{
		public HonorOpenConditionInfoModel aGoInfo;

		private HonorEnumData aData;

		/// <summary>
		/// The lookup key is eToUiType cast to int. A failed lookup leaves aData null, so each
		/// later read tries again.
		/// </summary>
		public HonorEnumData TempLate
		{
			get
			{
				if (aData == null && aGoInfo != null)
				{
					LiteExtra.AData<HonorEnumData>.Dict.TryGetValue((int)aGoInfo.eToUiType, out aData);
				}
				return aData;
			}
		}

		public HonorArticeleCondition(HonorOpenConditionInfoModel info)
		{
			aGoInfo = info;
		}

		/// <summary>
		/// Completion is decided by the honor logic's red point check for this condition.
		/// </summary>
		public bool IsFinsh()
		{
			return CGameMaster.Instance.MoudlePlay.HonorLogic.BArticleRedPoint(aGoInfo);
		}

		/// <summary>
		/// Returns an empty string when no template is found.
		/// </summary>
		public string GetConditionDepict()
		{
			if (TempLate == null)
			{
				return "";
			}
			return TempLate.GetDepict(aGoInfo);
		}
	}
}
