/*
 * Opens a download notice window from a single prefab. It carries a CUpdateAppInfo, set by the
 * caller, with three picture strings and an app update address for the view to read. Close drops
 * that info and then calls the base close.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;

using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UiUpdateToNewAppLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NoticeWindow/ui_NoticeDownloadWindow.prefab";

        public CUpdateAppInfo mUpdateInfo;

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            if (mUpdateInfo != null)
            {
                mUpdateInfo = null;
            }

            base.Close();
        }


        public class CUpdateAppInfo
        {
            public string Pic1;
            public string Pic2;
            public string Pic3;
            public string UpdateAppUrl;
        }
    }
}
