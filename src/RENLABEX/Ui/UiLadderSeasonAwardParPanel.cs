/*
 * Base for the season reward tab panels: SetUp stores the window logic for subclasses, and
 * UpdateShow is an empty hook that the owning window calls whenever a tab becomes visible.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiLadderSeasonAwardParPanel : NGUIPanelBase
    {
        public UiLadderSeasonInfoWindowLogic m_aUiLogic;

        public virtual void SetUp(UiLadderSeasonInfoWindowLogic aUiLogic)
        {
            m_aUiLogic = aUiLogic;
        }

        public virtual void UpdateShow()
        {
            
        }

    }
} 
