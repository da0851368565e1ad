/*
 * Opens the super inverted bucket master tips window from the welfare screens, loading its prefab
 * and the small common item prefab as a panel; Close only forwards to the base.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSuperTombOrderBuyLogic : BomberUiLogicBase
    {
		public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_SuperInvertedBucket_Master_Tips.prefab";
        private const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiSuperTombOrderBuyLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // An open window is closed first, so the prefabs are registered on a closed window.
            if (IsShowing) { Close(); }
			
            AddNeedResources(strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close() 
		{
            base.Close ();
		}
	}
}
