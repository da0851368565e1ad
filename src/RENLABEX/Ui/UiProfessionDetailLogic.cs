/*
 * Drives one profession detail tab with its production, collection and upgrade panels. InitLogic
 * subscribes to ProfessionLogic updates and registers a handler for response message 1256, and
 * Close removes both and discards the lazily created collection-map logic. On the first Open the
 * nine prefabs are requested; when the window is already showing, Open re-reads the profession id
 * and tab from Paras and raises the change and update callbacks so views refresh without
 * reloading. Upgrade and production requests are checked locally and then forwarded to
 * ProfessionLogic, and manufacture results are forwarded to OnProductResult as an item list.
 */
using System;
using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Ui
{
	public class UiProfessionDetailLogic : UiFrameViewLogic
	{

		private const string constStrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/ui_SecondJob_MajorMainWindow.prefab";

		public const string constStrProductPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/MajorMainWindow_Manufacture.prefab";
		public const string constStrCollectPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/MajorMainWindow_Collection.prefab";
		public const string constStrUpgradePanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/MajorMainWindow_Upgrade.prefab";
		public const string constStrProductFormulaPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/ManufactureWindow_FormulaModel.prefab";
		public const string constStrProductConsumePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
		public const string constStrUpgradeRewardPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/UpgradeWindow_RewardModel.prefab";
		public const string constStrUpgradeAttributePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/UpgradeWindow_AttributeModel.prefab";
		public const string constStrCollectItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/CollectionWindow_Model.prefab";

		private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

		/// <summary>
		/// Receives the result flag, the drop index and the produced items of one manufacture
		/// response.
		/// </summary>
		public delegate void DelegateOnProductResult(bool succeed, int dropIndex, List<UiGetMulit_ItemLogic.TheItemInfo> items);

		public System.Action OnFormulasUpdate;

		public System.Action OnProfessionInfoChanged;

		public UiProfessionDetailLogic.DelegateOnProductResult OnProductResult;

		/// <summary>
		/// Raised both when an already showing window is reopened and on every
		/// ProfessionLogic.OnProfessionUpdate.
		/// </summary>
		public System.Action OnProfessionInfoUpdate;

		public RENLABEX.Game.CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		/// <summary>
		/// Set only by AnalyseParas. GetFormulas and GetDefaultFormulas use it without a null
		/// check, so they need AnalyseParas to have run first.
		/// </summary>
		public RENLABEX.Game.ProfessionInfo professionInfo
		{
			get;
			private set;
		}

		/// <summary>
		/// Created on first use by ShowTransPanel; Close closes and discards it, so the next use
		/// builds a new one.
		/// </summary>
		private UiProfessionCollectMapLogic mapLogic
		{
			get
			{
				if (m_mapLogic == null)
				{
					m_mapLogic = new UiProfessionCollectMapLogic(MoudlePlay);
				}
				return m_mapLogic;
			}
		}

		public UiProfessionDetailLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
		{
			m_iMoudlePlay = iMoudlePlay;
		}

		/// <summary>
		/// Profession id given to AnalyseParas; production requests send this value, and it is
		/// reset to 0 on Close.
		/// </summary>
		private int professionId = 0;

		private UiProfessionCollectMapLogic m_mapLogic;

		public override void InitLogic()
		{
			MoudlePlay.ProfessionLogic.OnProfessionUpdate += OnProfessionUpdate;

			RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SSecondProfessionManufactureMsg1256>(1256, HandleSSecondProfessionManufactureMsg);

			base.InitLogic();
		}
		/// <summary>
		/// Copies each entry's item id, count and bind flag into TheItemInfo. An empty item list
		/// still reaches OnProductResult, as an empty list. Nothing happens when no handler is
		/// attached.
		/// </summary>
		private void HandleSSecondProfessionManufactureMsg(message.SSecondProfessionManufactureMsg1256 msg)
		{
			List<UiGetMulit_ItemLogic.TheItemInfo> list = new List<UiGetMulit_ItemLogic.TheItemInfo>();
			if (msg.itemList.Count > 0)
			{
				for (int i = 0; i < msg.itemList.Count; i++)
				{
					UiGetMulit_ItemLogic.TheItemInfo info = new UiGetMulit_ItemLogic.TheItemInfo();
					info.ItemID = msg.itemList[i].itemId;
					info.num = msg.itemList[i].num;
					info.isLock = msg.itemList[i].isbind;
					list.Add(info);
				}
			}

			if (OnProductResult != null) {
				OnProductResult (msg.result, msg.indexDropItem, list);
			}
		}

		/// <summary>
		/// Reads Paras[0] as the profession id and Paras[1] as the tab; a missing or non-int entry
		/// becomes 0. OnProfessionInfoChanged fires before OnProfessionInfoUpdate.
		/// </summary>
		public override void Open()
		{
			if (IsShowing)
			{
				int tempProfessionId = 0;
				int tempCurTab = 0;
				if (Paras != null)
				{
					if (Paras.Length >= 1 && Paras[0] is int)
					{
						tempProfessionId = (int)Paras[0];
					}
					if (Paras.Length >= 2 && Paras[1] is int)
					{
						tempCurTab = (int)Paras[1];
					}
				}
				AnalyseParas(tempProfessionId, tempCurTab);
				if (OnProfessionInfoChanged != null)
				{
					OnProfessionInfoChanged();
				}
				if (OnProfessionInfoUpdate != null)
				{
					OnProfessionInfoUpdate();
				}
			}
			else
			{
				AddNeedResources(constStrUiPath, BomberUiLogicBase.TUiResourceType.EUi, false);
				AddNeedResources(constStrProductPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
				AddNeedResources(constStrCollectPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
				AddNeedResources(constStrUpgradePanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
				AddNeedResources(constStrProductFormulaPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
				AddNeedResources(constStrProductConsumePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
				AddNeedResources(constStrUpgradeRewardPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
				AddNeedResources(constStrUpgradeAttributePath, BomberUiLogicBase.TUiResourceType.EPanel, false);
				AddNeedResources(constStrCollectItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);

				base.Open();
			}
		}
		/// <summary>
		/// Only nPara1 is used here; nPara2 is just passed on to the base.
		/// </summary>
		public override void AnalyseParas(int nPara1, int nPara2)
		{
			professionId = nPara1;
			professionInfo = MoudlePlay.ProfessionLogic.GetProfession(professionId);
			base.AnalyseParas(nPara1, nPara2);
		}

		/// <summary>
		/// Undoes both registrations made in InitLogic.
		/// </summary>
		public override void Close()
		{
			professionId = 0;
			if (m_mapLogic != null)
			{
				m_mapLogic.Close();
				m_mapLogic = null;
			}

			MoudlePlay.ProfessionLogic.OnProfessionUpdate -= OnProfessionUpdate;

			RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SSecondProfessionManufactureMsg1256>(1256, HandleSSecondProfessionManufactureMsg);
			base.Close();
		}

		private void OnProfessionUpdate()
		{
			if (OnProfessionInfoUpdate != null)
			{
				OnProfessionInfoUpdate();
			}
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}

		public RENLABEX.Game.ProfessionFormulaInfo[] GetFormulas()
		{
			return professionInfo.GetFormulas().ToArray();
		}
		public RENLABEX.Game.ProfessionFormulaInfo[] GetDefaultFormulas()
		{
			return professionInfo.GetDefaultFormulas().ToArray();
		}


		#region 升级
		/// <summary>
		/// Sends a single experience book.
		/// </summary>
		public void SendUpgrade()
		{
			if (professionInfo != null && CheckCanUpgrade())
			{
				MoudlePlay.ProfessionLogic.SendUpgradeMsg(professionInfo.professionId, professionInfo.Template.exp_book, 1);
			}
		}
		/// <summary>
		/// Sends the whole counted stock of the template's experience book, for example 7 when 7
		/// are counted. CheckCanUpgrade has already ensured there is at least one.
		/// </summary>
		public void SendOneKeyUpgrade()
		{
			if (professionInfo != null && CheckCanUpgrade())
			{
				int itemCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(professionInfo.Template.exp_book, true);

				MoudlePlay.ProfessionLogic.SendUpgradeMsg(professionInfo.professionId, professionInfo.Template.exp_book, itemCount);
			}
		}

		/// <summary>
		/// Checks run in order: level cap, remaining upgrade count, then book stock. The first
		/// failure shows its own notice and stops, so at most one notice appears.
		/// </summary>
		private bool CheckCanUpgrade()
		{
			if (professionInfo.Template.max_level <= professionInfo.level)
			{
				MoudlePlay.ShowNotice(90098463);
				return false;
			}
			if (professionInfo.canUpgradeCount <= 0)
			{
				MoudlePlay.ShowNotice(90098464);
				return false;
			}

			if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(professionInfo.Template.exp_book, true) <= 0)
			{
				MoudlePlay.ShowNotice(90098462);
				return false;
			}

			return true;
		}
		#endregion

		#region 生产
		/// <summary>
		/// Sends the professionId field set by AnalyseParas. The null check on professionInfo only
		/// blocks sending before any profession was found.
		/// </summary>
		public void SendProduction(int formulaId)
		{
			if (professionInfo != null)
			{
				MoudlePlay.ProfessionLogic.SendProductionMsg(professionId, formulaId);
			}
		}

		public void ShowTransPanel(RENLABEX.Game.ProfessionFormulaInfo formulaInfo)
		{
			mapLogic.Open(formulaInfo);
		}
		#endregion

	}
}
