/*
 * Base for each tab panel of the dragon-team details window. SetUpShow always makes the panel
 * visible, but it records the parent and calls the virtual SetUp only while bInit is false. The
 * base SetUp sets bInit and Release clears it, so the next show sets the panel up again. An
 * override that skips base.SetUp leaves bInit false, so SetUp would then run on every show. The
 * other virtuals are empty hooks for depth and red-point updates.
 */
namespace RENLABEX.Ui
{
    public class UiMyDragonTeamDetailsParentPanel : NGUIPanelBase
    {
        public int nUiPanelDepth;
        
        protected EMyDragonTeamDetails m_eDragonTeamDetails;
        protected bool bInit;

        protected NGUIPanelBase m_aParent;

        protected UiCommonRedPointPanel m_redPoint;
        
        public virtual void InitRedPoint(UIToggle aToggle)
        {
            // Only the first red-point component found is kept; later calls leave it as it is.
            if(aToggle != null && m_redPoint ==null)
            {
                m_redPoint = aToggle.GetComponent<UiCommonRedPointPanel>();
            }
        }

        public virtual void SetUp()
        {
            bInit = true;
        }

        public virtual void UpdateWindowDepth()
        {
            
        }

        public virtual void UpdateRedPoint()
        {
            
        }

        public void SetUpShow(NGUIPanelBase aParent)
        {
            CommonDesigner.SetObjectVisable(gameObject, true);
            if (!bInit)
            {
                m_aParent = aParent;
                SetUp();
            }
        }
        
        public override void Release()
        {
            bInit = false;
        }

        public  virtual EMyDragonTeamDetails GetEMyDragonTeamDetailsType()
        {
            return m_eDragonTeamDetails;
        }

        public void SetChildAttachHook(UnityEngine.Transform _ChildAttachHook)
        {
            mChildAttachHook = _ChildAttachHook;
        }
    }
}
