/*
 * Opens a union record notice window: Open closes any showing instance, registers the single
 * notice prefab and hands off to the base class, while Close adds nothing beyond the base
 * behaviour. No state besides the module reference is kept.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiNewUnionWarDragonRefreshNoticeLogic : BomberUiLogicBase
    {
        const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonNoticeWindow/commonNoticeWindow_CopyInfo_UnionRecord.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiNewUnionWarDragonRefreshNoticeLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
                Close();
            AddNeedResources(strMainPath, TUiResourceType.EUi, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
