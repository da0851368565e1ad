/*
 * Keeps the treasure ID for the property window and queues that window plus its property panel
 * prefab before the base UI logic opens it. Callers use Open(int) so the ID is stored before the
 * window opens.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNationalTreasurePropsLogic : BomberUiLogicBase
    {
        #region Constants
        private const string m_strProprtyWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_PropertyWindow.prefab";
        /// <summary>
        /// Public so the window can use the same path for each property entry panel it builds.
        /// </summary>
        public const string m_strPropertyModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab";
        #endregion

        #region Functions
        public int TreasureID
        {
            get { return m_nTreasureID; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion

        #region Fields
        private int m_nTreasureID;
        private CMoudlePlay m_iMoudlePlay;
        #endregion

        #region Constructor
        public UiNationalTreasurePropsLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }
        #endregion

        #region Open Close Init
        /// <summary>
        /// Sets the ID before opening, so TreasureID holds the new value when the window reads it.
        /// </summary>
        public void Open(int nTreasureID)
        {
            m_nTreasureID = nTreasureID;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(m_strProprtyWindow, TUiResourceType.EUi);
            AddNeedResources(m_strPropertyModel, TUiResourceType.EPanel);
            base.Open();
        }
        #endregion
    }
}
