/*
 * Drives one tab button of a menu from a CFramePara: Setup fills the title labels and icon
 * sprites, chooses the notification source for the dot, and puts the toggle into a numbered group.
 * Init wires the toggle's click to Set(true), which checks the toggle and then raises EventClick
 * with the parameter stored by Setup. SetToggleValue changes only the toggle, so code can sync
 * selection without raising the event. The module, the parameter and the dot panel are kept
 * between calls. Release clears the parameter and the dot.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Menu tab button showing a title, icons and a notification dot. A click selects the toggle
    /// and raises EventClick with the parameter given to Setup.
    /// </summary>
    public class UiFrameBtnPanel : NGUIPanelBase
    {
        /// <summary>
        /// Invoked only from Set(true), with m_objPara as its argument. When it is null, clicks
        /// still check the toggle but notify no one.
        /// </summary>
        public UiFrameBtnPanel.DelegateClick EventClick;
        public UIToggle m_uiToggle;
        public UISprite m_uiSpriteIcon;
        public UILabel m_uiLabelName;
        public UILabel m_uiLabelNameSelect;
        public RenlabexUISprite m_uiSpriteName;
        public RenlabexUISprite m_uiSpriteNameSelect;
        /// <summary>
        /// Stored by Setup and handed to the dot panel's Init. It must be assigned before
        /// SetRedPoint runs, or the dot would be set up with the previous module.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Holds whatever SetComRedPointType last found on the toggle, so Release can release the
        /// same dot panel. It stays null until a Setup call finds the component.
        /// </summary>
        private UiCommonRedPointPanel m_aRedPointPanel;
        /// <summary>
        /// Passed to EventClick listeners unchanged. A Setup call without objPara sets it to null,
        /// and Release also sets it to null, so later clicks pass null until Setup runs again.
        /// </summary>
        private object m_objPara;

        public override void Init()
        {
            // The base setup runs before the click handler is attached.
            base.Init();
            // Without an assigned toggle no handler is attached, so clicks never reach Set and
            // EventClick is only raised by calling Set(true) from code.
            if (m_uiToggle != null)
                ToolsForUI.AddClickEvent(m_uiToggle.gameObject, OnClickToggle);
        }

        /// <summary>
        /// Goes through Set so a click both checks the toggle and raises EventClick.
        /// </summary>
        private void OnClickToggle(GameObject go)
        {
            Set(true);
        }

        /// <summary>
        /// The toggle is unchecked and the dot panel released before base.Release runs.
        /// </summary>
        public override void Release()
        {
            m_objPara = null;
            // The toggle is unchecked directly rather than through Set(false). Set(false) would
            // also leave EventClick alone, so both paths only change the toggle.
            if (m_uiToggle != null)
                m_uiToggle.Set(false);
            if (m_aRedPointPanel != null)
                m_aRedPointPanel.Release(true);
            base.Release();
        }

        /// <summary>
        /// Does nothing if either argument is null, and in that case keeps the previous module and
        /// parameter.
        /// </summary>
        public void Setup(CMoudlePlay aMoudlePlay, CFramePara aFramePara, object objPara = null, int nToggleGroup = 0)
        {
            if (aFramePara == null)
                return;
            if (aMoudlePlay == null)
                return;
            // Setup only gets this far with both arguments non-null, so the module and parameter
            // are replaced together.
            m_iMoudlePlay = aMoudlePlay;
            m_objPara = objPara;
            // The normal and the selected label receive the same title, so the text matches
            // whichever label the toggle state shows.
            if (m_uiLabelName != null)
                m_uiLabelName.text = aFramePara.nTitleId;
            // The name sprites use separate icon ids for the normal and the selected state, while
            // the plain icon uses nIconId.
            if (m_uiSpriteName != null)
                SetIcon(m_uiSpriteName, aFramePara.nFrameIconId);
            if (m_uiLabelNameSelect != null)
                m_uiLabelNameSelect.text = aFramePara.nTitleId;
            if (m_uiSpriteNameSelect != null)
                SetIcon(m_uiSpriteNameSelect, aFramePara.nFrameSelectIconId);
            if (m_uiSpriteIcon != null)
                SetIcon(m_uiSpriteIcon, aFramePara.nIconId);
            // Called after m_iMoudlePlay is assigned, because SetComRedPointType passes that field
            // on to the dot panel.
            SetRedPoint(aFramePara);
            // The offset of 1000 keeps these groups apart from other toggle groups. Buttons set up
            // with the same nToggleGroup become mutually exclusive.
            if (m_uiToggle != null)
                m_uiToggle.group = nToggleGroup + 1000;
        }

        /// <summary>
        /// Maps the frame's UI type to the notification source for its dot. Unlisted types fall to
        /// default, which turns the dot off.
        /// </summary>
        private void SetRedPoint(CFramePara aFramePara)
        {
            // Every branch makes exactly one SetComRedPointType call. Each Setup therefore either
            // re-initialises the dot for the new type or turns it off, and no dot carries over
            // from an earlier frame.
            switch (aFramePara.eUiType)
            {
                case E_UIForType.Learning_Card:
                    SetComRedPointType(RedPointFunctionType.kEvent_Robot_Page);
                    break;
                case E_UIForType.Canteen:
                    SetComRedPointType(RedPointFunctionType.kEvent_Office_Restaurant);
                    break;
                case E_UIForType.Lottery1:
                    SetComRedPointType(RedPointFunctionType.kEvent_Office_TwistEgg);
                    break;
                case E_UIForType.Shop_Gold:
                    SetComRedPointType(RedPointFunctionType.kEvent_Store_FreeCommend);
                    break;
                case E_UIForType.Lottery2:
                    SetComRedPointType(RedPointFunctionType.kEvent_Office_GoldEgg);
                    break;
                case E_UIForType.Shop_Peak:
                    SetComRedPointType(RedPointFunctionType.kEvent_Store_ArenaCommend);
                    break;
                case E_UIForType.PVP_Arean:
                    SetComRedPointType(RedPointFunctionType.kEvent_Arena_Open);
                    break;
                case E_UIForType.PVP_Peak:
                    SetComRedPointType(RedPointFunctionType.kEvent_Arena_Peak);
                    break;
                case E_UIForType.PVP_CampBattle:
                    SetComRedPointType(RedPointFunctionType.kEvent_Arena_Love);
                    break;
                case E_UIForType.Card_Canteen:
                    SetComRedPointType(RedPointFunctionType.Bind_Card_Canteen_Red_Point);
                    break;
                case E_UIForType.Guild_River:
                    SetComRedPointType(RedPointFunctionType.kEvent_Guild_River);
                    break;
                case E_UIForType.Guild_GroupWar:
                    SetComRedPointType(RedPointFunctionType.kEvent_Guild_GroupWar);
                    break;
                case E_UIForType.Guild_Skill:
                    SetComRedPointType(RedPointFunctionType.kEvent_Guild_Skill);
                    break;
                case E_UIForType.Guild_Paradise:
                    SetComRedPointType(RedPointFunctionType.kEvent_Guild_Paradise);
                    break;
                case E_UIForType.Guild_Science:
                    SetComRedPointType(RedPointFunctionType.kEvent_Guild_Science);
                    break;
                case E_UIForType.MainIntance_ScenarioSelect:
                    SetComRedPointType(RedPointFunctionType.kEvent_Instance_Scenario);
                    break;
                case E_UIForType.Instance_Rookie:
                    SetComRedPointType(RedPointFunctionType.kEvent_Instance_Novice);
                    break;
                // Where the default label sits among the cases makes no difference. It is only
                // taken when no case matches, so types listed after it still get their own source.
                default:
                    SetComRedPointType(RedPointFunctionType.None);
                    break;
                case E_UIForType.Ui_Activity:
                    SetComRedPointType(RedPointFunctionType.kEvent_License_Activity);
                    break;
                case E_UIForType.PVP_Paradise:
                    SetComRedPointType(RedPointFunctionType.kEvent_Arena_Paradise);
                    break;
                case E_UIForType.Activity_Treasure:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_Treasure);
                    break;
                case E_UIForType.Activity_Exchange:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_Exchange);
                    break;
                case E_UIForType.Activity_OpenServer:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_OpenServer);
                    break;
                case E_UIForType.Activity_TreasureHunt:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_TreasureHunt);
                    break;
                case E_UIForType.Activity_TreasureHuntNormal:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_TreasureHuntNormal);
                    break;
                case E_UIForType.Ui_Welfare:
                    SetComRedPointType(RedPointFunctionType.kEvent_Signin);
                    break;
                case E_UIForType.MailSystem:
                    SetComRedPointType(RedPointFunctionType.kEvent_Post);
                    break;
                case E_UIForType.Vip:
                    SetComRedPointType(RedPointFunctionType.kEvent_Vip);
                    break;
                case E_UIForType.Activity_TreasureHuntSuper:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_TreasureHuntSuper);
                    break;
                case E_UIForType.Activity_DemonTower:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_DemonTower);
                    break;
                case E_UIForType.Activity_GuildGroupWar:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_GuildGroupWar);
                    break;
                case E_UIForType.UiMagicAirship:
                    SetComRedPointType(RedPointFunctionType.kSpaceship_BuildBtn);
                    break;
                case E_UIForType.Guild_Panel:
                    SetComRedPointType(RedPointFunctionType.kEvent_Guild_Panel);
                    break;
                case E_UIForType.SevenCompetition:
                    SetComRedPointType(RedPointFunctionType.kEvent_SevenCompetition);
                    break;
                case E_UIForType.Activity_SevenLogin:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_SevenLogin);
                    break;
                case E_UIForType.Activity_NewConsume:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_NewConsume);
                    break;
                case E_UIForType.Activity_Acitvity7007:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_7007);
                    break;
                case E_UIForType.UiMoonList:
                    SetComRedPointType(RedPointFunctionType.kSpaceship_Moon);
                    break;
                case E_UIForType.Activity_Gift:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_Gift);
                    break;
                case E_UIForType.VipPower:
                    SetComRedPointType(RedPointFunctionType.kEvent_VipPower);
                    break;
                case E_UIForType.ActivityComprehensive_Carnival:
                    SetComRedPointType(RedPointFunctionType.kEvent_Activity_Carnival);
                    break;
                case E_UIForType.NumberMatch:
                    SetComRedPointType(RedPointFunctionType.Activity_Number_Comparison);
                    break;
                case E_UIForType.Personal:
                    SetComRedPointType(RedPointFunctionType.kEvent_Person);
                    break;
            }
        }

        /// <summary>
        /// The dot panel is looked up on the toggle's object each call. Without a toggle or that
        /// component, nothing changes and m_aRedPointPanel may stay null.
        /// </summary>
        private void SetComRedPointType(RedPointFunctionType aType)
        {
            if (m_uiToggle != null)
            {
                // The component is fetched again on every call, and the field is overwritten even
                // when the result is null.
                m_aRedPointPanel = m_uiToggle.GetComponent<UiCommonRedPointPanel>();
                if (m_aRedPointPanel != null)
                {
                    // None only hides the dot and does not call Init, so the panel keeps whatever
                    // source it was last given.
                    if (aType == RedPointFunctionType.None)
                        m_aRedPointPanel.RedPointStateChange(false);
                    else
                        m_aRedPointPanel.Init(m_iMoudlePlay, aType);
                }
            }
        }

        /// <summary>
        /// Selecting raises EventClick. Deselecting only changes the toggle.
        /// </summary>
        public void Set(bool bSet)
        {
            // The toggle changes before the event fires, so listeners already see the new
            // selection.
            if (m_uiToggle != null)
                m_uiToggle.Set(bSet);
            // Set(true) always raises EventClick, even when the toggle was already on, so clicking
            // the tab that is already selected raises it again. This also happens when m_uiToggle
            // is null.
            if (bSet)
            {
                // Listeners may receive null when Setup was given no objPara or Release has run.
                if (EventClick != null)
                    EventClick(m_objPara);
            }
        }

        /// <summary>
        /// Changes the toggle without raising EventClick, for syncing state from code.
        /// </summary>
        public void SetToggleValue(bool bSet)
        {
            // Because this skips EventClick, setting a toggle from code cannot start a loop of
            // click handlers.
            if (m_uiToggle != null)
                m_uiToggle.Set(bSet);
        }

        /// <summary>
        /// Listeners get back the object passed to Setup and must cast it to the type they expect.
        /// </summary>
        public delegate void DelegateClick(object objPara);
    }
}
