/*
 * Controls the window that changes one mercenary's equipment slot. OpenUI stores the mercenary,
 * slot sort and position type in a BingYongEquipListInfo, fills its list from the player's
 * equipment items, looks up the worn entry, and then opens the window. While the window is open it
 * listens for equip-change and list-refresh events from the mercenary logic, updates the shared
 * info and raises its own events for the view. Close detaches these handlers and releases the
 * info.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using RENLABEX.Game;
    using System;

    public class UiBingYongEquipListlLogic : BomberUiLogicBase
    {
        private BingYongEquipListInfo m_aBingYongEquipAllInfo;
        private CMoudlePlay m_iMoudlePlay;
        public const string strCurEquipPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_LeftModel.prefab";
        private const string strEquipWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_InlayWindow.prefab";

        public DelegateChangedCombineRedPoint EventChangedCombineRedPoint;

        public DelegateUpdateCurEquip EventUpdateCurEquip;

        public DelegateUpdateEquiplList EventUpdateEquiplList;

        public UiBingYongEquipListlLogic(CMoudlePlay MoudlePlay)
        {
            this.m_iMoudlePlay = MoudlePlay;
        }

        /// <summary>
        /// The info object is released and dropped; BingYongEquipAllInfo creates a new empty one on
        /// next access.
        /// </summary>
        public override void Close()
        {
            this.MoudlePlay.LogicBingYong.EventChangeBingYongEquipResult -= new CLogicBingYong.DelegateChangeBingYongEquipResult(this.OnChangeCurEquip);
            this.MoudlePlay.LogicBingYong.EventRefreshBingYongEquipList -= new Action(this.OnUpdateEquipList);
            this.BingYongEquipAllInfo.Relese();
            this.m_aBingYongEquipAllInfo = null;
            base.Close();
        }

        /// <summary>
        /// Needs OpenUI to have stored a mercenary; CurBingYong is null before that and after
        /// Close.
        /// </summary>
        public void DoSendCBingYongEquipWearMsg2507(int nItemID)
        {
            this.MoudlePlay.LogicBingYong.SendCBingYongEquipWearMsg2507(this.BingYongEquipAllInfo.CurBingYong.BingYongId, nItemID);
        }

        public void DoSendCCBingYongEquipOffMsg2515(int sort, int position)
        {
            this.MoudlePlay.LogicBingYong.SendCBingYongEquipOffMsg2515(this.BingYongEquipAllInfo.CurBingYong.BingYongId, sort, position);
        }

        /// <summary>
        /// The current equipment is updated only when a listener is attached to
        /// EventUpdateCurEquip. With no listener, a successful change leaves CurEquip as it was.
        /// </summary>
        private void OnChangeCurEquip(bool bResult, int EquipID)
        {
            if (bResult && (this.EventUpdateCurEquip != null))
            {
                this.BingYongEquipAllInfo.SetCurEquipData(EquipID);
                this.EventUpdateCurEquip();
            }
        }

        /// <summary>
        /// The list is rebuilt only when a view listener exists, and it is filtered by the slot
        /// sort and position already stored.
        /// </summary>
        private void OnUpdateEquipList()
        {
            if (this.EventUpdateEquiplList != null)
            {
                this.BingYongEquipAllInfo.SetAllBingYongEquipByQualityType(this.MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_BingYongEquip));
                this.EventUpdateEquiplList();
            }
        }

        public void OpenBingYongEquipCombine()
        {
            this.MoudlePlay.LogicBingYong.UiBingYongEquipCombineLogic.Open();
        }

        /// <summary>
        /// A null mercenary does nothing and the window stays closed. SetCurBingYong must come
        /// before the list fill, because the fill filters by the stored sort and type.
        /// </summary>
        public void OpenUI(BingYongMainInfo BingYong, int sort, int type)
        {
            if (BingYong != null)
            {
                this.BingYongEquipAllInfo.SetCurBingYong(BingYong, sort, type);
                this.BingYongEquipAllInfo.SetAllBingYongEquipByQualityType(this.MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_BingYongEquip));
                BingYongEquipData data = BingYong.GetBingYongEquipBySortAndType(sort, type);
                if (data != null)
                {
                    this.BingYongEquipAllInfo.SetCurEquipData(data.iId);
                }
                else
                {
                    // Passing 0 clears CurEquip unless the table holds an entry with id 0.
                    this.BingYongEquipAllInfo.SetCurEquipData(0);
                }
                this.Open();
            }
        }

        /// <summary>
        /// Subscribes on each call without removing earlier handlers, so each Open should be paired
        /// with one Close.
        /// </summary>
        public override void Open()
        {
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/ui_BingYong_InlayWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_BingYongWindow/BingYongInlayWindow_LeftModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            this.MoudlePlay.LogicBingYong.EventChangeBingYongEquipResult += new CLogicBingYong.DelegateChangeBingYongEquipResult(this.OnChangeCurEquip);
            this.MoudlePlay.LogicBingYong.EventRefreshBingYongEquipList += new Action(this.OnUpdateEquipList);
            base.Open();
        }

        /// <summary>
        /// Creates the info lazily, so this property never returns null.
        /// </summary>
        public BingYongEquipListInfo BingYongEquipAllInfo
        {
            get
            {
                if (this.m_aBingYongEquipAllInfo == null)
                {
                    this.m_aBingYongEquipAllInfo = new BingYongEquipListInfo();
                }
                return this.m_aBingYongEquipAllInfo;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public delegate void DelegateChangedCombineRedPoint();

        public delegate void DelegateUpdateCurEquip();

        public delegate void DelegateUpdateEquiplList();
    }
}
