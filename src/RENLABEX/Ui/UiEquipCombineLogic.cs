/*
 * Drives an equipment stat re-roll window. On open it gathers qualifying equipment into a sorted
 * list, selects the first item, and builds a model of that item's added stats, each of which the
 * player can lock; the number of locks picks the cost from config. CombineCommand checks the
 * request and leads through confirmation boxes, then either sends a single rebuild request or
 * starts a repeating timer that keeps sending them. Each server result comes back through
 * OnEquipRebuild, which refreshes the stats while keeping locks and re-arms the send flag. Close
 * removes the two event handlers added in Open and resets both models.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using LiteCommon;
    using message;
    using System;
    using System.Collections.Generic;

    public class UiEquipCombineLogic : UiFrameViewLogic
    {
        /// <summary>
        /// Created only on the first Open and then reused; each holds this logic, so list clicks
        /// and lock toggles call back into it.
        /// </summary>
        private SelectCommand _selectCommand;
        private SwapPropLockCommand _swapPropLockCommand;
        /// <summary>
        /// Both models live as long as this logic; Close resets them rather than replacing them, so
        /// the same instances serve every opening.
        /// </summary>
        private EquipCombineListModel _equipListModel = new EquipCombineListModel();
        private CombineEquipModel _combineModel = new CombineEquipModel();
        private CombineCommand _combineCommand = new CombineCommand();
        private const string const_strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/ui_Equip_RefineLingWindow.prefab";
        public const string const_strPropertyPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_RefineLingWindow_propertyModel.prefab";
        public const string const_strEquipPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_RefineLingWindow_equipModel.prefab";
        public const int heroEquipLv = 11;

        /// <summary>
        /// Clears the send flag and then stops one-key mode; SetStartOneKey(false) also stops the
        /// repeating send timer, so no further request goes out.
        /// </summary>
        public void CancelOneKey()
        {
            this.CurCombineEquipModel.SetS2CSend(false);
            this.CurCombineEquipModel.SetStartOneKey(false);
        }

        public override void Close()
        {
            // A freshly built delegate removes the handler because C# delegates compare equal by
            // target and method; both subscriptions made in Open are undone here.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= new Action<E_CoinType, int, int>(this.OnCoinChange);
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventEquipRebuildResult -= new CLogicItem.DelegateEquipRebuildResult(this.OnEquipRebuild);
            // Resetting the combine model stops its repeating send timer, so one-key sending does
            // not go on after the window closes.
            this._equipListModel.Reset();
            this._combineModel.Reset();
            base.Close();
        }

        public void Combine()
        {
            this._equipListModel.GetSelected();
        }

        public override void Open()
        {
            if (this._selectCommand == null)
            {
                this._selectCommand = new SelectCommand(this);
            }
            if (this._swapPropLockCommand == null)
            {
                this._swapPropLockCommand = new SwapPropLockCommand(this);
            }
            // The list model filters and sorts all equipment; the first entry is selected only
            // when at least one item qualifies, because Select indexes the list directly.
            CItemBaseCell[] allEquip = CGameMaster.Instance.MoudlePlay.ItemLogic.GetAllEquip();
            this._equipListModel.Make(allEquip);
            if ((this._equipListModel.Equips != null) && (this._equipListModel.Equips.Count > 0))
            {
                this.Select(0);
            }
            // Commands are bound after Select, each on slot 0 of its model.
            this._equipListModel.BindCommand(0, this._selectCommand);
            this._combineModel.BindCommand(0, this._combineCommand);
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventEquipRebuildResult += new CLogicItem.DelegateEquipRebuildResult(this.OnEquipRebuild);
            base.AddNeedResources(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/ui_Equip_RefineLingWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.AddNeedResources(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_RefineLingWindow_propertyModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_RefineLingWindow_equipModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += new Action<E_CoinType, int, int>(this.OnCoinChange);
            base.Open();
        }

        private void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
        {
            // Any coin change, whatever its type or amounts, raises custom code 3, the value of
            // UpdateCoin in MSG_CODE.
            this._combineModel.CustomNotify(3, new object[0]);
        }

        private void OnEquipRebuild(CEquipItemInfo equip)
        {
            // Runs for every rebuild result. The in-flight state is cleared first; only a result
            // for the item currently shown refreshes its stats and sets the send flag again, which
            // lets the next one-key timer tick send another request. A result for another item
            // leaves the flag false, so the timer sends nothing until it is set again.
            this._combineModel.SetCombineState(false);
            this._combineModel.SetS2CSend(false);
            if (CTools.Assert((equip != null) && (this._combineModel.Equip != null), "Equip is null!!!") && (equip.strUid == this._combineModel.Equip.strUid))
            {
                // UpdateProp may stop one-key mode when a free stat reaches the target; setting
                // S2CSend afterwards then has no effect, because the timer is already stopped.
                this._combineModel.UpdateProp(this._swapPropLockCommand);
                this._combineModel.SetRefineOnce(false);
                this._combineModel.SetS2CSend(true);
            }
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            // After a reconnect the window is not rebuilt; the parent logic is closed instead.
            base.ParentLogic.Close();
        }

        public void Select(int nIdx)
        {
            this._equipListModel.ChangeSelect(nIdx);
            CEquipItemInfo selected = this._equipListModel.GetSelected();
            // Rebuilding the combine model gives the new item fresh, unlocked stat wrappers and
            // the cost for zero locks; any running one-key loop is stopped, and code 5
            // (StopOneKey) is raised.
            this._combineModel.Make(selected, this._swapPropLockCommand);
            this._combineModel.SetStartOneKey(false);
            this._combineModel.CustomNotify(5, new object[0]);
        }

        public void SetCombineState(bool bCombine)
        {
            this._combineModel.SetCombineState(bCombine);
        }

        public EquipCombineListModel CurEquipListModel
        {
            get
            {
                return this._equipListModel;
            }
        }

        public CombineEquipModel CurCombineEquipModel
        {
            get
            {
                return this._combineModel;
            }
        }

        public class CombineCommand : Command
        {
            public override void Excute(DataModel model, params object[] pars)
            {
                // A new tips window logic is made on each run; it is opened only when one-key mode
                // needs a target quality.
                UiEquipCombineTipsLogic logic = new UiEquipCombineTipsLogic(CGameMaster.Instance.MoudlePlay);
                CombineEquipModel combineModel = model as CombineEquipModel;
                // Refuses while a request awaits its result; SendReq1575 sets Combining and
                // OnEquipRebuild clears it.
                if (combineModel.Combining)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90161733, 0);
                }
                else if (combineModel.Equip == null)
                {
                    BLog.E("");
                }
                else
                {
                    // At least one stat must stay unlocked. An item with no added stats has an
                    // empty Props array, so 0 >= 0 refuses it here too.
                    PropertyCanLock[] props = combineModel.Props;
                    int nLockCount = 0;
                    for (int j = 0; j < props.Length; j++)
                    {
                        if (props[j].Lock)
                        {
                            nLockCount++;
                        }
                    }
                    if (nLockCount >= props.Length)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90161615, 0);
                    }
                    else
                    {
                        // Runs once the high-quality warning is accepted, or directly when no
                        // warning is needed. It closes any message box still showing and leads on
                        // to action with a quality.
                        UiMessageBoxLogic.DelegateBtnCallBack callBack = delegate {
                            if (CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.IsShowing)
                            {
                                CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.Close();
                            }
                            // Single mode sends one request at once and raises code 0 (Combine);
                            // one-key mode starts the repeating timer and raises code 4
                            // (StartOneKey). The quality is stored so UpdateProp can stop one-key
                            // sending when an unlocked stat reaches it.
                            Action<E_Quality> action = delegate (E_Quality quality) {
                                if (combineModel.BRefineOnce)
                                {
                                    combineModel.ReqOnceRefine();
                                    combineModel.SetQuality(quality);
                                    combineModel.CustomNotify(0, new object[0]);
                                }
                                else
                                {
                                    combineModel.SetStartOneKey(true);
                                    combineModel.SetQuality(quality);
                                    combineModel.CustomNotify(4, new object[0]);
                                }
                            };
                            // In single mode no target is asked for and E_Quality_None goes
                            // straight to action; in one-key mode the tips window opens and calls
                            // action with the player's choice. Nothing happens while that window
                            // is already showing.
                            UiMessageBoxLogic.DelegateBtnCallBack dl2 = delegate {
                                if ((logic != null) && !logic.IsShowing)
                                {
                                    if (combineModel.BRefineOnce)
                                    {
                                        action(E_Quality.E_Quality_None);
                                    }
                                    else
                                    {
                                        logic.Open(action, combineModel.Equip);
                                    }
                                }
                            };
                            // A second warning appears if any unlocked stat has a refining value
                            // above zero; one button closes it and the other runs dl2. The first
                            // such stat is enough, hence the return.
                            for (int i = 0; i < combineModel.Props.Length; i++)
                            {
                                if ((combineModel.Props[i].Prop.nPropRefining > 0) && !combineModel.Props[i].Lock)
                                {
                                    // Opened through the frame timer with zero frames rather than
                                    // directly, after the shared message box was closed just
                                    // above.
                                    TimeCallBack.BeginForHowManyFramesAfterCallBack(this, 0, iTarget => CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90096008), CTools.GetTextByStrID(90161734), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), delegate {
                                        CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.Close();
                                    }, dl2, true, false));
                                    return;
                                }
                            }
                            dl2();
                        };
                        // Items whose model quality is below 7 pass this check only in single
                        // mode.
                        if ((combineModel.Equip.aModelData.quality < 7) && !combineModel.BRefineOnce)
                        {
                            CGameMaster.Instance.MoudlePlay.ShowNotice(90201152, 0);
                        }
                        else
                        {
                            // Any unlocked stat with quality 5 or more brings up a warning box
                            // first; one button closes it and the other runs callBack. Without
                            // such a stat callBack runs directly.
                            for (int m = 0; m < combineModel.Props.Length; m++)
                            {
                                if ((combineModel.Props[m].Prop.nPropQuility >= 5) && !combineModel.Props[m].Lock)
                                {
                                    CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID(90096008), CTools.GetTextByStrID(90161729), CTools.GetTextByStrID(90090047), CTools.GetTextByStrID(90090046), delegate {
                                        CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.Close();
                                    }, callBack, true, false);
                                    return;
                                }
                            }
                            callBack();
                        }
                    }
                }
            }
        }

        public class CombineEquipModel : DataModel
        {
            private CEquipItemInfo _equip;
            private ItemNeed _material;
            private ItemNeed _currency;
            private UiEquipCombineLogic.PropertyCanLock[] _props;
            private int _lockNumber;
            private bool _startOneKey;
            private bool _bS2CSend;
            /// <summary>
            /// Selects single-request mode in CombineCommand; it is cleared after a matching result
            /// or a failed cost check.
            /// </summary>
            private bool _bRefineOnce;
            /// <summary>
            /// Target quality chosen for one-key mode, compared with each unlocked stat's
            /// nPropQuility in UpdateProp.
            /// </summary>
            private E_Quality needEQuality;
            private bool _bCombining;
            /// <summary>
            /// Key object for TimeCallBack, so StopAllSelf cancels only this model's timer.
            /// </summary>
            private object m_TimeDownObj = new object();

            public void SetS2CSend(bool bS2CSend)
            {
                this._bS2CSend = bS2CSend;
            }

            public void SetStartOneKey(bool bStartOneKey)
            {
                // Turning on arms the send flag and registers RepeatedSend every 0.7 in repeat
                // style under m_TimeDownObj, so the first request goes out on the first tick;
                // turning off clears the flag and stops every timer on that key.
                this._startOneKey = bStartOneKey;
                if (this.StartOneKey)
                {
                    this.SetS2CSend(true);
                    TimeCallBack.BeginForNormalCallBack(this.m_TimeDownObj, 0.7f, new TimeCallBack.DelegateNormalCallBack(this.RepeatedSend), TimeCallBack.E_Style.E_Style_Repeat);
                }
                else
                {
                    this.SetS2CSend(false);
                    TimeCallBack.StopAllSelf(this.m_TimeDownObj);
                }
            }

            public void SetRefineOnce(bool refineOnce)
            {
                this._bRefineOnce = refineOnce;
            }

            public void ReqOnceRefine()
            {
                // The flag is set before sending; SendReq1575 clears it again if the cost check
                // fails.
                this.SetS2CSend(true);
                this.SendReq1575();
            }

            /// <summary>
            /// A timer tick sends only while S2CSend is true. Each send clears it until the server
            /// answers and OnEquipRebuild sets it again, so at most one request is in flight.
            /// </summary>
            private void RepeatedSend(object iTarget)
            {
                if (this._bS2CSend)
                {
                    this.SetS2CSend(false);
                    this.SendReq1575();
                }
            }

            /// <summary>
            /// Creates fresh lock wrappers, so every stat starts unlocked. If the equipment has no
            /// added stats, _props becomes an empty array.
            /// </summary>
            public void Make(CEquipItemInfo equip, UiEquipCombineLogic.SwapPropLockCommand swapPropLockCommand)
            {
                this._equip = equip;
                if ((this._equip.ltPropAdd != null) && (this._equip.ltPropAdd.Count > 0))
                {
                    this._props = new UiEquipCombineLogic.PropertyCanLock[this._equip.ltPropAdd.Count];
                    for (int i = 0; i < this._equip.ltPropAdd.Count; i++)
                    {
                        this._props[i] = new UiEquipCombineLogic.PropertyCanLock();
                        this._props[i].Prop = this._equip.ltPropAdd[i];
                        this._props[i].BindCommand(0, swapPropLockCommand);
                    }
                }
                else
                {
                    this._props = new UiEquipCombineLogic.PropertyCanLock[0];
                }
                this._UpdateMaterialAndCurrency();
                base.ChangeNotify(new object[0]);
            }

            private PropertyCanLock GetPropByIndex(int nIndex)
            {
                // Returns null when there are no wrappers yet or the index is past the end;
                // UpdateProp treats null as a slot that needs a new wrapper.
                if (this._props == null)
                {
                    return null;
                }
                if (nIndex < this._props.Length)
                {
                    return this._props[nIndex];
                }
                return null;
            }

            private int GetLockCount()
            {
                // A null _props, which UpdateProp leaves for an item without added stats, counts
                // as zero locks.
                int nLockCount = 0;
                if (this._props != null)
                {
                    for (int i = 0; i < this._props.Length; i++)
                    {
                        if (this._props[i].Lock)
                        {
                            nLockCount++;
                        }
                    }
                }
                return nLockCount;
            }

            public override void Reset()
            {
                base.Reset();
                // Stops the repeating send timer and clears Combining, so a reopened window is not
                // blocked by a request left pending.
                TimeCallBack.StopAllSelf(this.m_TimeDownObj);
                this._bCombining = false;
            }

            private void SendReq1575()
            {
                // Checks the currency first, then the material, using GetItemCountIgnoreBind.
                // Either shortfall shows a notice, ends one-key mode, raises code 5 only when not
                // in single mode, and clears single mode.
                if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(this.Currency.nItemDataID, true) < this.Currency.nNumber)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90094272, 0);
                    this.SetStartOneKey(false);
                    this.SetS2CSend(false);
                    if (!this._bRefineOnce)
                    {
                        this.CustomNotify(5, new object[0]);
                    }
                    this.SetRefineOnce(false);
                }
                else if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(this.Material.nItemDataID, true) < this.Material.nNumber)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90090652, 0);
                    this.SetStartOneKey(false);
                    this.SetS2CSend(false);
                    if (!this._bRefineOnce)
                    {
                        this.CustomNotify(5, new object[0]);
                    }
                    this.SetRefineOnce(false);
                }
                else
                {
                    // Sends the equipment id and the positions of locked stats: locks on stats 0
                    // and 2 of three send indexes 0 and 2.
                    CSpiritualEquipRebuildMsg1575 msg = new CSpiritualEquipRebuildMsg1575();
                    if (this._equip != null)
                    {
                        msg.equipId = this._equip.strUid;
                        for (int i = 0; i < this.Props.Length; i++)
                        {
                            if (this.Props[i].Lock)
                            {
                                msg.lockedPropIndexes.Add(i);
                            }
                        }
                        ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
                        // Combining blocks CombineCommand until OnEquipRebuild clears it; without
                        // an equipment nothing is sent and Combining is left as it was.
                        this.SetCombineState(true);
                    }
                }
            }

            public void SetCombineState(bool bCombine)
            {
                this._bCombining = bCombine;
            }

            public void SetQuality(E_Quality quality)
            {
                this.needEQuality = quality;
            }

            private void _UpdateMaterialAndCurrency()
            {
                // The lock count indexes both config cost tables: with 2 locks, entry [2] of
                // refine_consume_item and of refine_consume is used; if a table has only 2
                // entries, index 2 is past its end and that cost becomes null.
                this._lockNumber = this.GetLockCount();
                if (this._lockNumber < GameConfigData.Get().refine_consume_item.Length)
                {
                    this._material = GameConfigData.Get().refine_consume_item[this._lockNumber];
                }
                else
                {
                    this._material = null;
                }
                if (this._lockNumber < GameConfigData.Get().refine_consume.Length)
                {
                    this._currency = GameConfigData.Get().refine_consume[this._lockNumber];
                }
                else
                {
                    this._currency = null;
                }
            }

            public void UpdateMaterialAndCurrency()
            {
                // Used after a lock toggle; recomputes both costs and raises code 2
                // (MatAndCurrencyChange).
                this._UpdateMaterialAndCurrency();
                base.CustomNotify(2, new object[0]);
            }

            public void UpdateProp(CEquipItemInfo equip, UiEquipCombineLogic.SwapPropLockCommand command)
            {
                // Replaces the equipment first, then rebuilds the wrappers against it.
                this._equip = equip;
                this.UpdateProp(command);
            }

            public void UpdateProp(UiEquipCombineLogic.SwapPropLockCommand command)
            {
                // Reuses wrappers by position, so locks survive a rebuild, and makes new ones only
                // for extra stats. When the list shrinks and takes a lock with it, the last
                // unlocked wrappers are locked until the old count returns: 4 stats locked at 0
                // and 3 become 3 stats with only 0 locked, so stat 2 is locked, giving 2 again.
                // Costs are not recalculated here, so keeping the count keeps them in step.
                int nOldLockCount = this.GetLockCount();
                if ((this._equip.ltPropAdd == null) || (this._equip.ltPropAdd.Count == 0))
                {
                    // Without added stats _props becomes null here, unlike the empty array Make
                    // uses, and the lock states are dropped.
                    this._props = null;
                }
                else
                {
                    UiEquipCombineLogic.PropertyCanLock[] lockArray = new UiEquipCombineLogic.PropertyCanLock[this._equip.ltPropAdd.Count];
                    for (int i = 0; i < this._equip.ltPropAdd.Count; i++)
                    {
                        lockArray[i] = this.GetPropByIndex(i);
                        if (lockArray[i] == null)
                        {
                            lockArray[i] = new UiEquipCombineLogic.PropertyCanLock();
                            lockArray[i].BindCommand(0, command);
                        }
                        lockArray[i].Prop = this._equip.ltPropAdd[i];
                    }
                    this._props = lockArray;
                    int nNewLockCount = this.GetLockCount();
                    if (nNewLockCount < nOldLockCount)
                    {
                        int nToLockCount = nOldLockCount - nNewLockCount;
                        for (int j = this._props.Length - 1; j >= 0; j--)
                        {
                            if (!this._props[j].Lock)
                            {
                                this._props[j].Lock = true;
                                nToLockCount--;
                            }
                            if (nToLockCount <= 0)
                            {
                                break;
                            }
                        }
                    }
                    // Raises a general change, then code 1 (CombineSuccess).
                    base.ChangeNotify(new object[0]);
                    base.CustomNotify(1, new object[0]);
                    // Ends one-key mode when any unlocked stat has reached the stored target
                    // quality; each matching stat repeats the stop and raises code 5 again.
                    for (int k = 0; k < this._props.Length; k++)
                    {
                        if (!this._props[k].Lock && (this._props[k].Prop.nPropQuility >= ((int) this.needEQuality)))
                        {
                            this.SetStartOneKey(false);
                            this.SetS2CSend(false);
                            base.CustomNotify(5, new object[0]);
                        }
                    }
                }
            }

            public bool BRefineOnce
            {
                get
                {
                    return this._bRefineOnce;
                }
            }

            public bool BS2CSend
            {
                get
                {
                    return this._bS2CSend;
                }
            }

            public bool Combining
            {
                get
                {
                    return this._bCombining;
                }
            }

            public CEquipItemInfo Equip
            {
                get
                {
                    return this._equip;
                }
            }

            public int LockNumber
            {
                get
                {
                    return this._lockNumber;
                }
            }

            public ItemNeed Material
            {
                get
                {
                    return this._material;
                }
            }

            public UiEquipCombineLogic.PropertyCanLock[] Props
            {
                get
                {
                    return this._props;
                }
            }

            public bool StartOneKey
            {
                get
                {
                    return this._startOneKey;
                }
            }

            public ItemNeed Currency
            {
                get
                {
                    return this._currency;
                }
            }

            public enum MSG_CODE
            {
                Combine,
                CombineSuccess,
                MatAndCurrencyChange,
                UpdateCoin,
                StartOneKey,
                StopOneKey
            }
        }

        public class EquipCombineListModel : DataModel
        {
            private int _selectIndex;
            private List<CEquipItemInfo> _equips = new List<CEquipItemInfo>();

            public void ChangeSelect(int nIndex)
            {
                // Stores the index without checking it and raises code 1 (SelectChange);
                // GetSelected indexes the list with it directly.
                this._selectIndex = nIndex;
                base.CustomNotify(1, new object[0]);
            }

            public CEquipItemInfo GetSelected()
            {
                return this._equips[this._selectIndex];
            }

            public void Make(CItemBaseCell[] equipCells)
            {
                // Cleared first, so repeated calls do not pile up; a null or empty input leaves
                // the list empty.
                this._equips.Clear();
                if ((equipCells != null) && (equipCells.Length != 0))
                {
                    for (int i = 0; i < equipCells.Length; i++)
                    {
                        CEquipItemInfo meta = equipCells[i].Meta as CEquipItemInfo;
                        // Keeps only items whose meta is equipment info with model data, that are
                        // fully authenticated, of quality 4 or more, and of a series other than 2
                        // or 3.
                        if (((((meta != null) && (meta.aModelData != null)) && ((meta.eAuthenticateType == AuthenticateType.Complete) && (meta.aModelData.quality >= 4))) && (meta.aModelData.equip.series != 2)) && (meta.aModelData.equip.series != 3))
                        {
                            this._equips.Add(meta);
                        }
                    }
                }
                this._equips.Sort(new Comparison<CEquipItemInfo>(this.SortEquip));
            }

            public override void Reset()
            {
                base.Reset();
                this._equips.Clear();
            }

            /// <summary>
            /// Equipped items come before unequipped ones; within each group higher quality comes
            /// first, and equal quality falls back to ascending iId. An equipped quality 5 item
            /// precedes an unequipped quality 7 one, and two unequipped quality 6 items with ids 12
            /// and 30 stay in that order.
            /// </summary>
            private int SortEquip(CEquipItemInfo x, CEquipItemInfo y)
            {
                if (x.bIsEquiped && y.bIsEquiped)
                {
                    if (x.aModelData.quality == y.aModelData.quality)
                    {
                        return (x.aModelData.iId - y.aModelData.iId);
                    }
                    if (x.aModelData.quality > y.aModelData.quality)
                    {
                        return -1;
                    }
                    return 1;
                }
                if (x.bIsEquiped)
                {
                    return -1;
                }
                if (y.bIsEquiped)
                {
                    return 1;
                }
                if (x.aModelData.quality == y.aModelData.quality)
                {
                    return (x.aModelData.iId - y.aModelData.iId);
                }
                if (x.aModelData.quality > y.aModelData.quality)
                {
                    return -1;
                }
                return 1;
            }

            public int SelectIndex
            {
                get
                {
                    return this._selectIndex;
                }
            }

            public List<CEquipItemInfo> Equips
            {
                get
                {
                    return this._equips;
                }
            }

            public enum MSG_CODE
            {
                Select,
                SelectChange
            }
        }

        /// <summary>
        /// Pairs one added stat with its lock flag; each setter raises a change notification on the
        /// wrapper.
        /// </summary>
        public class PropertyCanLock : DataModel
        {
            private CEquipItemPropInfo _prop;
            private bool _lock;

            public CEquipItemPropInfo Prop
            {
                get
                {
                    return this._prop;
                }
                set
                {
                    this._prop = value;
                    base.ChangeNotify(new object[0]);
                }
            }

            public bool Lock
            {
                get
                {
                    return this._lock;
                }
                set
                {
                    this._lock = value;
                    base.ChangeNotify(new object[0]);
                }
            }

            public enum MSG_CODE
            {
                SwapLock
            }
        }

        public class SelectCommand : Command
        {
            private UiEquipCombineLogic _logic;

            public SelectCommand(UiEquipCombineLogic logic)
            {
                this._logic = logic;
            }

            public override void Excute(DataModel model, params object[] pars)
            {
                // Expects exactly one argument, the list index boxed as an int for the cast; any
                // other argument count fails the assertion check and nothing is selected.
                if (CTools.Assert((pars != null) && (pars.Length == 1), "Paramater error!!!"))
                {
                    this._logic.Select((int) pars[0]);
                }
            }
        }

        public class SwapPropLockCommand : Command
        {
            private UiEquipCombineLogic _logic;

            public SwapPropLockCommand(UiEquipCombineLogic logic)
            {
                this._logic = logic;
            }

            public override void Excute(DataModel model, params object[] pars)
            {
                // Locking is refused when it would leave no stat free: with 3 stats and 2 already
                // locked, 2 >= 3 - 1 brings up the notice. Unlocking is always allowed. After a
                // toggle the cost is re-read for the new lock count.
                PropertyCanLock lock1 = model as PropertyCanLock;
                if (lock1 != null)
                {
                    if (!lock1.Lock)
                    {
                        PropertyCanLock[] props = this._logic.CurCombineEquipModel.Props;
                        int nLockCount = 0;
                        for (int j = 0; j < props.Length; j++)
                        {
                            if (props[j].Lock)
                            {
                                nLockCount++;
                            }
                        }
                        if (nLockCount >= (props.Length - 1))
                        {
                            CGameMaster.Instance.MoudlePlay.ShowNotice(90161615, 0);
                            return;
                        }
                    }
                    if (lock1 != null)
                    {
                        lock1.Lock = !lock1.Lock;
                    }
                    this._logic.CurCombineEquipModel.UpdateMaterialAndCurrency();
                }
            }
        }
    }
}
