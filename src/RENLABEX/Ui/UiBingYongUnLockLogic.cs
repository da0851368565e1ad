/*
 * Controls the mercenary unlock window. OpenUI stores the mercenary id and opens the window.
 * CurBingYongData then loads that mercenary's base record from the table on first read and keeps
 * it until Close. OnClickToUnLock checks the cost items against the player's holdings and sends
 * the unlock request only if every cost is covered. CloseWindow closes the window when given a
 * true result.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;

    public class UiBingYongUnLockLogic : BomberUiLogicBase
    {
        private CLogicBingYong m_aLogicBingYong;
        private CMoudlePlay m_iMoudlePlay;
        private BingYongBaseData m_aCurBingYongData;
        /// <summary>
        /// Id of the mercenary shown; 0 after Close.
        /// </summary>
        private int m_nCurBingYongID;
        private const string strBingYong_UnlockWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_UnlockWindow.prefab";
        public const string strBingYong_UnLockProp = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab";
        public const string strBingYong_UnlockSmall = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";

        public UiBingYongUnLockLogic(CMoudlePlay cMoudlePlay)
        {
            this.m_iMoudlePlay = cMoudlePlay;
        }

        /// <summary>
        /// A false result leaves the window open.
        /// </summary>
        public void CloseWindow(bool result)
        {
            if (result)
            {
                this.Close();
            }
        }

        public override void Close()
        {
            this.m_nCurBingYongID = 0;
            this.m_aCurBingYongData = null;
            base.Close();
        }

        /// <summary>
        /// Each cost entry is compared with the held count on its own. The first shortfall shows a
        /// notice and returns without sending; for example, needing 10 of an item while holding 7
        /// blocks the request. With no record for the id, nothing happens.
        /// </summary>
        public void OnClickToUnLock()
        {
            if (this.CurBingYongData != null)
            {
                ItemNeed[] costItemNeed = this.CurBingYongData.CostItemNeed;
                for (int i = 0; i < costItemNeed.Length; i++)
                {
                    if (costItemNeed[i].nNumber > this.MoudlePlay.ItemLogic.GetItemCount(costItemNeed[i].nItemDataID, false))
                    {
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162104), 0, true, false);
                        return;
                    }
                }
                this.LogicBingYong.SendCBingYongUnlockMsg2503(this.m_nCurBingYongID);
            }
        }

        public override void Open()
        {
            // Reopening while shown closes first, so stale data is cleared. The id set before
            // the reopen is kept across that Close.
            if (base.IsShowing)
            {
                int nBingYongID = this.m_nCurBingYongID;
                this.Close();
                this.m_nCurBingYongID = nBingYongID;
            }
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_UnlockWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongDetailsWindow_PropertyModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        public void OpenUI(int nBingYongID)
        {
            this.m_nCurBingYongID = nBingYongID;
            this.Open();
        }

        /// <summary>
        /// Cached after the first lookup that finds a record; if the lookup leaves the field null,
        /// it is tried again on the next read.
        /// </summary>
        public BingYongBaseData CurBingYongData
        {
            get
            {
                if (this.m_aCurBingYongData == null)
                {
                    AData<BingYongBaseData>.Dict.TryGetValue(this.m_nCurBingYongID, out this.m_aCurBingYongData);
                }
                return this.m_aCurBingYongData;
            }
        }

        /// <summary>
        /// Taken from the global game master on first access, not from the module passed to the
        /// constructor, and cached after that.
        /// </summary>
        public CLogicBingYong LogicBingYong
        {
            get
            {
                if (this.m_aLogicBingYong == null)
                {
                    this.m_aLogicBingYong = CGameMaster.Instance.MoudlePlay.LogicBingYong;
                }
                return this.m_aLogicBingYong;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }
    }
}
