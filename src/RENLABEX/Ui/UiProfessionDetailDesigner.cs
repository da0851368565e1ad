/*
 * Runs a profession detail window: an info panel plus one of three right-side pages (production,
 * collect or upgrade), loaded from prefabs under rightHook the first time each is shown and then
 * reused. Init subscribes to the logic's events. A profession change resets the window to the make
 * page, an info update refreshes the info panel and the toggle titles, and product results or used
 * exp items refresh only the experience display. Only one page is visible at a time, because each
 * Show method hides the other two first. Release must undo every subscription Init made and tear
 * down whichever pages were loaded.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui{
	public class UiProfessionDetailDesigner : NGUIDesignerBase{

		[SerializeField,Tooltip("详情")]
		private UiProfessionInfoPanel infoPanel;
		[SerializeField,Tooltip("右侧挂点")]
		private Transform rightHook;
		[SerializeField, Tooltip("制造/采集按钮标题")]
		private UILabel[] makeToggleTitles;
		[SerializeField,Tooltip("升级按钮")]
		private UIToggle upgradeToggle;
		[SerializeField,Tooltip("制造/采集按钮")]
		private UIToggle makeToggle;
		[Header("事件挂点")]
		[SerializeField,Tooltip("升级按钮点击事件")]
		private GameObject upgradeBtn;
		[SerializeField,Tooltip("制造/采集按钮点击事件")]
		private GameObject makeBtn;

		private UiProfessionProductionPanel productionPanel;
		private UiProfessionUpgradePanel upgradePanel;

		private UiProfessionCollectPanel collectPanel;

		bool isUpgradePanel;

		private UiProfessionDetailLogic m_logic;
		public override void Init ()
		{
			// Init needs UiLogic to be a UiProfessionDetailLogic; any other type makes the cast
			// yield null, and the subscriptions below then throw.
			m_logic = UiLogic as UiProfessionDetailLogic;
			m_logic.OnProfessionInfoChanged += ResetPanel;
			m_logic.OnProfessionInfoUpdate += UpdatePanel;
			m_logic.MoudlePlay.ProfessionLogic.OnExpItemUsed += OnExpItemUsed;
			m_logic.OnProductResult += OnProductResult;
			// The page fields are only assigned by LoadPanel, so these branches run only if a page
			// already exists when Init is called.
			if(productionPanel != null){
				productionPanel.Init();
			}

			if(upgradePanel != null){
				upgradePanel.Init();
			}

			if(collectPanel != null){
				collectPanel.Init();
			}

			if(infoPanel != null){
				// The info panel shares this window's logic object, and it must be assigned before
				// infoPanel.Init runs.
				infoPanel.UiLogic = UiLogic;
				infoPanel.Init();
			}

			// upgradeBtn and makeBtn are used without null checks, so both must be set in the
			// inspector.
			upgradeBtn.AddClickEvent(OnClickUpgrade);
			makeBtn.AddClickEvent(OnClickMake);
			base.Init ();
		}

		/// <summary>
		/// Success, drop index and items are ignored here; a production result only changes the
		/// experience shown.
		/// </summary>
		void OnProductResult(bool succeed,int dropIndex,List<UiGetMulit_ItemLogic.TheItemInfo> items){
			if(infoPanel != null){
				infoPanel.UpdateExp();
			}
		}

		void OnExpItemUsed(){
			if(infoPanel != null){
				infoPanel.UpdateExp();
			}
		}


		/// <summary>
		/// A profession change hides every page and returns to the make page, so an open upgrade
		/// page does not survive the switch.
		/// </summary>
		void ResetPanel(){
			if(infoPanel != null){
				infoPanel.Reset();
			}

			if(productionPanel != null){
				productionPanel.Hide();
			}
			if(upgradePanel != null){
				upgradePanel.Hide();
			}
			if(collectPanel != null){
				collectPanel.Hide();
			}

			ShowProductionOrCollectPage();

		}

		void UpdatePanel(){
			if(infoPanel != null){
				infoPanel.SetItem(m_logic.professionInfo);
			}

			if(makeToggleTitles != null){
				for(int i = 0;i < makeToggleTitles.Length;i ++){
					if(makeToggleTitles[i] != null){
						// Template.type 1 picks the first text ID and any other type picks the
						// second, matching the collect-versus-production choice in
						// ShowProductionOrCollectPage. This line reads professionInfo without the
						// null check used there.
						makeToggleTitles[i].text = m_logic.professionInfo.Template.type == 1?CTools.GetTextByStrID(90098542):CTools.GetTextByStrID(90098543);
					}
				}

			}
		}

		public override void ShowFinished ()
		{
			// Reset hides everything and opens the make page, Update fills the info and titles,
			// and the make page is then shown again with its toggle on.
			ResetPanel();
			UpdatePanel();
			ShowProductionOrCollectPage();
			base.ShowFinished ();
		}

		public override void Release ()
		{
			// These are the same four handlers Init added, so a released window gets no further
			// logic events.
			m_logic.OnProfessionInfoChanged -= ResetPanel;
			m_logic.OnProfessionInfoUpdate -= UpdatePanel;
			m_logic.MoudlePlay.ProfessionLogic.OnExpItemUsed -= OnExpItemUsed;
			m_logic.OnProductResult -= OnProductResult;
			// Each loaded page is released, removed from the logic, and has its UIPanels
			// unregistered to mirror LoadPanel's AddUIPanel. The field is then nulled so a later
			// show loads a fresh copy.
			if(productionPanel != null){
				productionPanel.Release();
				UiLogic.RemovePanel(productionPanel.gameObject);
				RemoveUIPanel(productionPanel.m_arrUIPanel);
				productionPanel = null;
			}

			if(upgradePanel != null){
				upgradePanel.Release();
				UiLogic.RemovePanel(upgradePanel.gameObject);
				RemoveUIPanel(upgradePanel.m_arrUIPanel);
				upgradePanel = null;
			}

			if(collectPanel != null){
				collectPanel.Release();
				UiLogic.RemovePanel(collectPanel.gameObject);
				RemoveUIPanel(collectPanel.m_arrUIPanel);
				collectPanel = null;
			}


			base.Release ();
		}

		void ShowProductionOrCollectPage(){
			isUpgradePanel = false;
			// With no profession info, no page is shown, but the make toggle below is still
			// switched on.
			if(m_logic.professionInfo != null){
				if(m_logic.professionInfo.Template.type == 1){
					ShowCollectPanel();
				}else{
					ShowProductionPanel();
				}
			}
			if(makeToggle != null){
				makeToggle.Set(true);
			}
		}

		void ShowProductionPanel(){
			if(upgradePanel != null){
				upgradePanel.Hide();
			}

			if(collectPanel != null){
				collectPanel.Hide();
			}

			if(productionPanel == null){
				// The prefab must carry a UiProfessionProductionPanel; otherwise LoadPanel returns
				// null and Show throws.
				productionPanel = LoadPanel<UiProfessionProductionPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/MajorMainWindow_Manufacture.prefab",rightHook);
			}
			productionPanel.Show();
		}


		void ShowCollectPanel(){
			if(upgradePanel != null){
				upgradePanel.Hide();
			}

			if(productionPanel != null){
				productionPanel.Hide();
			}
				 
			if(collectPanel == null){
				collectPanel = LoadPanel<UiProfessionCollectPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/MajorMainWindow_Collection.prefab",rightHook);
			}
			collectPanel.Show();
		}
			
		void ShowUpgradePanel(){
			isUpgradePanel = true;
			if(collectPanel != null){
				collectPanel.Hide();
			}
			if(productionPanel != null){
				productionPanel.Hide();
			}

			if(upgradePanel == null){
				upgradePanel = LoadPanel<UiProfessionUpgradePanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/MajorMainWindow_Upgrade.prefab",rightHook);
			}
			upgradePanel.Show();
			// Turning the upgrade toggle on mirrors how ShowProductionOrCollectPage turns the make
			// toggle on.
			if(upgradeToggle != null){
				upgradeToggle.Set(true);
			}
		}


		void OnClickMake(GameObject go){
			ShowProductionOrCollectPage();
		}
			

		void OnClickUpgrade(GameObject go){
			ShowUpgradePanel();
		}

		/// <summary>
		/// Loads the prefab under hook through the logic and finds T on its root. It registers T's
		/// UIPanels with this window so Release can remove them. If T is missing it returns null
		/// and registers nothing.
		/// </summary>
		T LoadPanel<T>(string path,Transform hook) where T : NGUIDesignerBase{
			var go = UiLogic.AddPanelWithPathAndLoacalData(path,hook);
			var panel = go.GetComponent(typeof(T)) as T;
			if(panel != null){
				AddUIPanel(panel.m_arrUIPanel);
			}
			return panel;
		}


	}

}
