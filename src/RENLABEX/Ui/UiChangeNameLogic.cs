/*
 * Opens the rename window for either a role name or a union name and reports which card item that
 * rename needs. Callers pass the kind as an int through Open(int), which stores it before loading
 * the window prefab and a common small-item panel; Close sets it back to None.
 */
using RENLABEX.Game;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiChangeNameLogic : BomberUiLogicBase
    {
        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChangeNameWindow/ui_ChangeNameWindow.prefab";
        public const string const_strCommonSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public EChangeNameType eChangeNameType { get; private set; }

        public void Open(int _type)
        {
            eChangeNameType = (EChangeNameType)_type;
            Open();
        }
        void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(const_strCommonSmallItem, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// Returns a fixed card item id for the current rename kind, and 0 for None or any other
        /// kind, which is what it reports once the window has closed.
        /// </summary>
        public int ChangeNameNeedCardId
        {
            get
            {
                if (eChangeNameType == EChangeNameType.RoleName)
                    return 50000079;
                if (eChangeNameType == EChangeNameType.UnionName)
                    return 50000202;
                return 0;
            }
        }

        public override void Close()
        {
            eChangeNameType = EChangeNameType.None;
            base.Close();
        }
    }
}
