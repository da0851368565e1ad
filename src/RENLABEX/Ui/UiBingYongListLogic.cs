/*
 * Tracks which mercenary entry is selected in the list panel and raises EventSelectedBingYongItem
 * when the selection changes. It also loads the panel's prefab on Open and passes unlock requests
 * to the unlock window.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using RENLABEX.Game;

    public class UiBingYongListLogic : BomberUiLogicBase
    {
        public const string strBingYongLeftModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongMainWindow_LeftModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        private int m_nCurIndex;

        public DelegateSelectedBingYongItem EventSelectedBingYongItem;

        public UiBingYongListLogic(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Resets the index to 0, so selecting entry 0 right after reopening raises no event.
        /// </summary>
        public override void Close()
        {
            this.m_nCurIndex = 0;
            base.Close();
        }

        public override void Open()
        {
            // Skips loading when the panel is already showing, so repeated Open calls change
            // nothing.
            if (!base.IsShowing)
            {
                this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongMainWindow_LeftModel.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
                base.Open();
            }
        }

        public void OpenUnLockBingYongUI(int bingYongId)
        {
            this.MoudlePlay.LogicBingYong.UiBingYongUnLockLogic.OpenUI(bingYongId);
        }

        /// <summary>
        /// Selecting the current index again does nothing; bDrag is only passed on to listeners.
        /// </summary>
        public void SelectedBingYong(int nIdx, bool bDrag = false)
        {
            if (this.m_nCurIndex != nIdx)
            {
                this.m_nCurIndex = nIdx;
                if (this.EventSelectedBingYongItem != null)
                {
                    this.EventSelectedBingYongItem(nIdx, bDrag);
                }
            }
        }

        public int CurIndex
        {
            get
            {
                return this.m_nCurIndex;
            }
            // Setting CurIndex directly changes the selection without raising the event.
            set
            {
                this.m_nCurIndex = value;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public delegate void DelegateSelectedBingYongItem(int nIdx, bool bDrag);
    }
}
