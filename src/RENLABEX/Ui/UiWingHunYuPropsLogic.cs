/*
 * Shows the attribute tips window for one soul feather. Open(info) stores an activated info and
 * then runs the parameterless Open, which loads the window prefab and the attribute row prefab.
 * Views read the stored info through aSoulFeatherInfo, and Close clears it.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWingHunYuPropsLogic : BomberUiLogicBase
    {
        #region UI命令

        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/ui_BeiShi_HunYuAttributeTipsWindow.prefab";
        public const string const_strPropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiAttributeTipsWindow_AttributeModel.prefab";

        /// <summary>
        /// Null whenever the window is closed; it is set only between Open(info) and Close.
        /// </summary>
        public CSoulFeatherInfo aSoulFeatherInfo { get { return m_soulFeatherInfo; } }
        private CSoulFeatherInfo m_soulFeatherInfo;

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPropPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            m_soulFeatherInfo = null;
            base.Close();
        }

        public void Open(CSoulFeatherInfo info)
        {
            // Any open tips window is closed first, so an inactive or null info leaves the window
            // closed.
            if (IsShowing)
            {
                Close();
            }
            // Tips open only for an activated soul feather.
            if (info != null && info.bActivateState)
            {
                // Stored before Open so the info is already there when the window builds its rows.
                this.m_soulFeatherInfo = info;
                Open();
            }            
        }
        #endregion
    }
}
