/*
 * Hosts the coin exchange window. After the window is shown it loads the gold or the silver
 * exchange sub-panel into its anchor, depending on the logic's ExchangeType, and sets the help
 * button and black backdrop to show and hide the help panel. When the logic raises
 * EventUpdateChangeCoin, the current sub-panel is removed and the matching one is loaded again.
 * Init subscribes and Release unsubscribes, so Init must run before ShowFinished for anything to
 * load.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiExchangeCoinsDesigner : NGUIDesignerBase {

		public UiExchangeCoinsLogic m_iLogic;
    
		[SerializeField, Tooltip("兑换银币挂点")]
		private Transform m_trsExSilverPanel;
		
		[SerializeField, Tooltip("兑换金币挂点")]
		private Transform m_trsGoldPanel;
		
		[SerializeField, Tooltip("兑换说明挂点")]
		private Transform m_trsHelpPanel;
    
		[SerializeField, Tooltip("兑换说明黑背景")]
		private GameObject m_trsBlackBack;
		
		[SerializeField, Tooltip("帮助按钮")]
		private UIButton m_uiBtnHelp;
    
		private UiExchangeGoldPanel m_aGoldPanel;
		private UiExchangeJadePanel m_aJadePanel;

		public override void Init()
		{
            base.Init();
            // If the logic is of another type, m_iLogic is null and InitUi does nothing.
            m_iLogic = UiLogic as UiExchangeCoinsLogic;
            if (m_iLogic != null)
            {
				m_iLogic.EventUpdateChangeCoin += UpdateExchaneCoin;
            }
		}
        
		void UpdateExchaneCoin()
        {
            // Removing first means the old sub-panel never stays next to the newly loaded one.
            ResleaseUi();
            InitUi();
        }

		public override void Release()
        {
            // Sub-panels are removed before m_iLogic is cleared, because ResleaseUi needs the
            // logic to remove them.
            ResleaseUi();
			if (m_iLogic != null)
            {
				m_iLogic.EventUpdateChangeCoin -= UpdateExchaneCoin;
                m_iLogic = null;
            }
            base.Release();
		}

		public override void ShowFinished()
		{
			base.ShowFinished();
			InitUi();
		}

		private void InitUi()
		{
			if (m_iLogic != null)
			{
				switch (m_iLogic.ExchangeType)
				{
				    case UiExchangeCoinsLogic.E_ExchangeType.GoldExchange:
				    {
							// The clone's scale is set to one after it is added under the gold
							// anchor.
							GameObject tempPrefabClone = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/goldcoin_module.prefab", m_trsGoldPanel);
							tempPrefabClone.transform.localScale = Vector3.one;
							m_aGoldPanel = tempPrefabClone.GetComponent<UiExchangeGoldPanel>();
							
							// A prefab without the expected component is removed again, and InitUi
							// returns before the help wiring below.
							if (m_aGoldPanel == null)
							{
								m_iLogic.RemovePanel(tempPrefabClone);
								return;
							}
							m_aGoldPanel.UiLogic = m_iLogic;
							m_aGoldPanel.Init();
				    }
				        break;
				    case UiExchangeCoinsLogic.E_ExchangeType.SilverExchange:
				    {
							
							GameObject tempPrefabClone = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DuiHuanWindow/silvercoin_module.prefab", m_trsExSilverPanel);
							tempPrefabClone.transform.localScale = Vector3.one;
							m_aJadePanel = tempPrefabClone.GetComponent<UiExchangeJadePanel>();
							
							if (m_aJadePanel == null)
							{
								m_iLogic.RemovePanel(tempPrefabClone);
								return;
							} 
							
							m_aJadePanel.UiLogic = m_iLogic;
							m_aJadePanel.Init();
				    }
				        break;
				}
                
				// The help panel starts hidden every time the sub-panel is loaded.
				if (m_trsHelpPanel)
				{
					m_trsHelpPanel.gameObject.SetActive(false);
				}
				if (m_uiBtnHelp)
				{
					// Assigning onClick replaces any earlier handler, so repeated InitUi calls do
					// not add extra handlers.
					UIEventListener.Get(m_uiBtnHelp.gameObject).onClick = OnClickHelp;
				}
				if (m_trsBlackBack)
				{
					UIEventListener.Get(m_trsBlackBack.gameObject).onClick = OnClickBack;
				}
			}
		}
        
		void OnClickBack(GameObject go)
		{
			if (m_trsHelpPanel)
			{
				m_trsHelpPanel.gameObject.SetActive(false);
			}
		}	
        
		/// <summary>
		/// Clears each reference after removing it, so a later call skips panels that are already
		/// gone; without a logic nothing is removed.
		/// </summary>
		void ResleaseUi()
		{
			if (m_iLogic != null)
			{
				//释放金币页面
				if (m_aGoldPanel != null)
				{
					m_iLogic.RemovePanel(m_aGoldPanel.gameObject);
					m_aGoldPanel = null;
				}

				//释放兑换玉头盔页面
				if (m_aJadePanel != null)
				{
					m_iLogic.RemovePanel(m_aJadePanel.gameObject);
					m_aJadePanel = null;
				}
			}
		}
        
		void OnClickHelp(GameObject go)
		{
			if (m_trsHelpPanel)
			{
				m_trsHelpPanel.gameObject.SetActive(true);
			}
		}
	}

}
