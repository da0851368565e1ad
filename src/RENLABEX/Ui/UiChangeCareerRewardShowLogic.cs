/*
 * Holds the inputs of the transfer treasure-box reward window. Open with arguments stores the
 * meridian data, a flag and an index, then calls the plain Open, which registers the window prefab
 * and a small item prefab as a panel before base.Open. Close clears all three values before
 * base.Close, so reading them afterwards gives null, false and 0.
 */
using System;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.UI;

namespace RENLABEX.Ui
{
    public class UiChangeCareerRewardShowLogic : BomberUiLogicBase
    {
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferTreasureBoxRewardWindow.prefab";

        public const string const_StrItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        private CRoleMeridians m_roleMeridians;
        private bool isOpen;
        private int index;

        public bool IsOpen
        {
            get
            {
                return isOpen;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
        }

        public CRoleMeridians RoleMeridians
        {
            get { return m_roleMeridians; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiChangeCareerRewardShowLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// The values are stored before Open, so they are already set when base.Open runs.
        /// </summary>
        public void Open(CRoleMeridians roleMeridians, bool open, int nIndex)
        {
            m_roleMeridians = roleMeridians;
            this.isOpen = open;
            this.index = nIndex;
            Open();
        }
        
        public override void Open()
        {

            AddNeedResources(const_StrPath, TUiResourceType.EUi);

            AddNeedResources(const_StrItemPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            m_roleMeridians = null;
            isOpen = false;
            index = 0;
            base.Close();
        }


    }
}
