/*
 * Opens the identify-tips window by queuing its prefab before the base Open. It keeps the module
 * it was built with for the view to read.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAppraisalTispLogic : UiFrameViewLogic
    {
        private const string const_strAllAppraisalTipsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_IdentifyTipsWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;

        private UiAppraisalTispLogic m_uiAppraisalTispLogic = null;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiAppraisalTispLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Lazily creates a second, separate instance of this same class with the same module,
        /// caches it and returns it on every later access.
        /// </summary>
        public UiAppraisalTispLogic AppraisalTispLogic
        {
            get
            {
                if (m_uiAppraisalTispLogic == null)
                {
                    m_uiAppraisalTispLogic = new UiAppraisalTispLogic(m_iMoudlePlay);
                }
                return m_uiAppraisalTispLogic;
            }
        }

        public override void Open()
        {
            AddNeedResources(const_strAllAppraisalTipsPath, BomberUiLogicBase.TUiResourceType.EUi);
            base.Open();
        }
    }
}
