/*
 * Abstract base for the boards shown inside the welfare window. Init stores the logic in both
 * m_iLogic and the inherited UiLogic and records the type later read through WelfareType, all
 * before base Init runs. SetRootActive shows or hides m_trsRoot and does nothing when no root is
 * assigned; Refresh and RefreshPanelDepth are empty hooks for subclasses.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using UnityEngine;

    public abstract class UiWelfareBoardBase : NGUIPanelBase
    {
        public UiWelfareLogic m_iLogic;
        private E_WelfareEnmu m_signType;
        public Transform m_trsRoot;

        protected UiWelfareBoardBase()
        {
        }

        public virtual void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
        {
            this.m_iLogic = iLogic;
            base.UiLogic = iLogic;
            this.m_signType = type;
            base.Init();
        }

        public void SetRootActive(bool bActive)
        {
            if (this.m_trsRoot != null)
            {
                this.m_trsRoot.gameObject.SetActive(bActive);
            }
        }

        public virtual void Refresh()
        {
        }

        public virtual void RefreshPanelDepth(int _depth)
        {
        }

        public E_WelfareEnmu WelfareType
        {
            get
            {
                return this.m_signType;
            }
        }
    }
}
