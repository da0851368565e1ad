/*
 * Opens the snowman main window, loading its main prefab and the small currency icon prefab as a
 * panel; Close only forwards to the base.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiSnowManMainLogic : BomberUiLogicBase
    {
        const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SnowManWindow/ui_SnowManWindow.prefab";
        public const string str_ItemPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiSnowManMainLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // An open window is closed before the prefabs are registered again, so Open always
            // starts on a closed window.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_strMainDesigner, TUiResourceType.EUi);
            AddNeedResources(str_ItemPanleItem, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
