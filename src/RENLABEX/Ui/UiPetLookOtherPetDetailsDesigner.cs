/*
 * Shows a pet taken from UiPetLookOtherPetDetailsLogic.aSelectPetModel with an info header and two
 * tab panels, without paging, debris or compound controls. Init reads the pet from the logic once;
 * ShowFinished sets up the three panels with that pet, passing true as the second SetUp argument
 * to both tab panels, then wires the three buttons and picks the starting tab. Release frees the
 * panels; no event subscriptions exist to undo. The tab switch works as in the own-pet screen, but
 * with no table repositioning.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetLookOtherPetDetailsDesigner:NGUIDesignerBase
    {
        [TooltipAttribute("宠物信息"), SerializeField] UiPetDetailsInfoPanel m_uiPetDetailsInfoPanel = null;

        [Header("开关")]
        [TooltipAttribute("基础属性的页签"), SerializeField] UiPetBasicsPropertyPanel m_uiBasicePropertyPanel = null;

        [TooltipAttribute("资质潜能的页签"), SerializeField] UiPetAptitudePotencyPanel m_uiAptitudePotencyPanel = null;

        [Header("按钮")]
        [TooltipAttribute("基础属性的按钮"), SerializeField] UIToggle m_uiBtnBasics = null;
        [TooltipAttribute("资质潜能的按钮"), SerializeField] UIToggle m_uiBtnComplete = null;
        [TooltipAttribute("关闭按钮"), SerializeField] GameObject m_uiBtnClose = null;


        /// <summary>
        /// Assigned only in Init and only when the logic cast succeeds, so it stays null otherwise.
        /// The three panels built in ShowFinished all receive this same reference.
        /// </summary>
        public CPetModel m_aSelectPet;
        UiPetLookOtherPetDetailsLogic m_aUiLogic;

        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetLookOtherPetDetailsLogic;
            if (null != m_aUiLogic)
            {
                // The pet is read once here; a later change to the logic's aSelectPetModel is not
                // picked up until Init runs again.
                m_aSelectPet = m_aUiLogic.aSelectPetModel;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            // All setup depends on the logic cast from Init, so with the wrong logic type only the
            // base step runs.
            if (null != m_aUiLogic)
            {
                if (null != m_uiPetDetailsInfoPanel)
                {
                    m_uiPetDetailsInfoPanel.UiLogic = UiLogic;
                    m_uiPetDetailsInfoPanel.Init();
                    // The header receives UiLogic before Init and then SetUp, the same order used
                    // for both tab panels below.
                    m_uiPetDetailsInfoPanel.SetUp(m_aSelectPet, E_HelpExplain.Pet, false);
                }

                if (null != m_uiBasicePropertyPanel)
                {
                    // Both tab panels are made visible while they are set up, and the tab calls
                    // below hide one of them.
                    CommonDesigner.SetObjectVisable(m_uiBasicePropertyPanel.gameObject, true);
                    m_uiBasicePropertyPanel.UiLogic = UiLogic;
                    m_uiBasicePropertyPanel.Init();
                    m_uiBasicePropertyPanel.SetUp(m_aSelectPet, true);
                }
                if (null != m_uiAptitudePotencyPanel)
                {
                    CommonDesigner.SetObjectVisable(m_uiAptitudePotencyPanel.gameObject, true);
                    m_uiAptitudePotencyPanel.UiLogic = UiLogic;
                    m_uiAptitudePotencyPanel.Init();
                    m_uiAptitudePotencyPanel.SetUp(m_aSelectPet, true);
                }
                // Wires the buttons before choosing the tab, so the handlers are in place as soon
                // as the view is visible.
                InitBtn();
                // Opens on the growth potential tab, as the own-pet screen does, or on the basics tab without a template.
                OnClickBasice(null);
                OnClickComplete(null);
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            if (null != m_uiBasicePropertyPanel)
            {
                m_uiBasicePropertyPanel.Release();
            }

            if (null != m_uiAptitudePotencyPanel)
            {
                m_uiAptitudePotencyPanel.Release();
            }

            if (null != m_uiPetDetailsInfoPanel)
            {
                m_uiPetDetailsInfoPanel.Release();
            }
            base.Release();
        }

        /// <summary>
        /// Assigns onClick rather than adding to it, so wiring again replaces earlier handlers.
        /// </summary>
        void InitBtn()
        {
            if (null != m_uiBtnBasics)
            {
                UIEventListener.Get(m_uiBtnBasics.gameObject).onClick = OnClickBasice;
            }
            if (null != m_uiBtnComplete)
            {
                UIEventListener.Get(m_uiBtnComplete.gameObject).onClick = OnClickComplete;
            }
 
            if (null != m_uiBtnClose)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }
        }

        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        void OnClickComplete(GameObject go)
        {
            // Without a template this tab cannot be entered and the basic tab stays visible.
            if (null == m_aSelectPet || null == m_aSelectPet.PetTempLate)
            {
                return;
            }
            if (null != m_uiBtnComplete)
            {
                m_uiBtnComplete.Set(true);
            }
            // Only visibility changes here; unlike the own-pet screen, no table repositioning
            // follows.
            SetUpShowTag(false);
        }

        void OnClickBasice(GameObject go)
        {
            if (null != m_uiBtnBasics)
            {
                m_uiBtnBasics.Set(true);
            }
            SetUpShowTag(true);
        }

        /// <summary>
        /// True shows only the basic panel and false shows only the growth panel; each panel is
        /// skipped if it is not assigned.
        /// </summary>
        void SetUpShowTag(bool bBasice)
        {
            if (null != m_uiBasicePropertyPanel)
            {
                CommonDesigner.SetObjectVisable(m_uiBasicePropertyPanel.gameObject, bBasice);
            }
            if (null != m_uiAptitudePotencyPanel)
            {
                CommonDesigner.SetObjectVisable(m_uiAptitudePotencyPanel.gameObject, (!bBasice));
            }
        }
    }
}
