/*
 * Base for the child panels that the main dragon-vein window swaps in for each state. Init stores
 * the window logic twice, in the typed m_iLogic field and in the inherited UiLogic. It then
 * records the state and only afterwards runs the base Init.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public abstract class UiDragonVeinModuleBase : NGUIPanelBase
    {
        protected UiDragonVeinModuleBase()
        {
        }

        public UiUnionDragonVeinMainWndLogic m_iLogic;
        private E_DragonVeinStateEnum m_EDragonVeinState;

        public E_DragonVeinStateEnum CurrDragonVeinState
        {
            get { return m_EDragonVeinState; }
        }

        public virtual void Init(UiUnionDragonVeinMainWndLogic logic, E_DragonVeinStateEnum type)
        {
            m_iLogic = logic;
            UiLogic = logic;
            m_EDragonVeinState = type;
            base.Init();
        }

        public virtual void ShowFinished()
        {
            base.ShowFinished();
        }

        public virtual void Release()
        {
            base.Release();
        }

    }
}
