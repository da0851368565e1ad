/*
 * Drives a combine screen where two mount parts of the same model are merged. The right-hand info
 * panel reports list picks through OnSelectMountPartItem, which fills the first free material
 * slot, or frees it on deselect. SetAddProp then loads the combine config that limits and prices
 * property locks. Material panels report property toggles to LockMountProp, which keeps
 * m_ltLockProp, grays props at the limit and updates the gold fee. The combine button checks gold
 * and both slots, plays an effect, and after m_floNeedTime PlayCombineEffect sends the request.
 * Logic refresh events rebuild the list and reset all locks.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiMountCombineDesigner : NGUIDesignerBase
    {
        [Tooltip("锁定属性的条数"), SerializeField]
        public UILabel m_uiLabellockCount;
        [Tooltip("锁定属性所需钱数icon"), SerializeField]
        public RenlabexUISprite m_uiSpriteMoney;
        [Tooltip("锁定属性所需钱数"), SerializeField]
        public UILabel m_uilabelMoney;
        [Tooltip("合成按钮"), SerializeField]
        public UIButton m_uiButtonCombine;
        [Tooltip("右侧材料选择panel"), SerializeField]
        public UiMountCombineInfoPanel m_uiMountCombineInfoPanel;
        [Tooltip("两个材料数组"), SerializeField]
        private UiMountMaterialPanel[] m_arrMountCombineMaterials = new UiMountMaterialPanel[2];
        [Tooltip("特效播放时间"), SerializeField]
        public float m_floNeedTime = 1.4f;
        [Tooltip("特效effect"), SerializeField]
        private Transform m_traEffectRoot;
        private UiMountCombineLogic m_iUiLogic;
        /// <summary>
        /// These are the properties locked across both slots, compared by nPropId. The count picks
        /// the fee row and is checked against max_lock.
        /// </summary>
        private List<CEquipItemPropInfo> m_ltLockProp = new List<CEquipItemPropInfo>();
        /// <summary>
        /// These are the parts picked in the list, in pick order. OnSelectMountSort uses them to
        /// reselect and regray cells after a sort.
        /// </summary>
        private List<CMountPartItemInfo> m_ltMountPartSelectList = new List<CMountPartItemInfo>();
        /// <summary>
        /// This is the current lock fee in gold, shown on m_uilabelMoney and checked against the
        /// role's gold on combine.
        /// </summary>
        private int nMoney;
        /// <summary>
        /// The config comes from SetAddProp and supplies max_lock and arrMountLockCost. While it is
        /// null, LockMountProp, SetLockPropPrice and SetNoLockPropState do nothing beyond zeroing
        /// the fee.
        /// </summary>
        private MountCombineData aMoutnCombineData;
        /// <summary>
        /// This flag is passed by reference to both LoadUiEffect and RemoveUiEffect, so the two
        /// calls share its state.
        /// </summary>
        private bool m_bCombineEffectKey;
        private TimeCallBack.Timer m_uiPlayEffectTimer = new TimeCallBack.Timer();

        public override void Init()
        {
            this.m_iUiLogic = (UiMountCombineLogic) base.UiLogic;
            if (this.m_iUiLogic != null)
            {
                // These are unsubscribed in Release with fresh delegates, which works because
                // delegates compare by target and method.
                this.m_iUiLogic.EventRefreshMountPart += new UiMountCombineLogic.DelegateRefreshMountPart(this.RefreshMountPartInfo);
                this.m_iUiLogic.EventRefreshMountInfo += new UiMountCombineLogic.DelegateRefreshMountInfo(this.RefreshMountInfo);
            }
            if (this.m_uiButtonCombine != null)
            {
                UIEventListener.Get(this.m_uiButtonCombine.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickCombine);
            }
            if (this.m_uiMountCombineInfoPanel != null)
            {
                this.m_uiMountCombineInfoPanel.UiLogic = base.UiLogic;
                this.m_uiMountCombineInfoPanel.Init();
                this.m_uiMountCombineInfoPanel.EventSelectMountPartItem += new UiMountCombineInfoPanel.DelegateSelectMountPartItem(this.OnSelectMountPartItem);
                this.m_uiMountCombineInfoPanel.EventSelectMountPart += new UiMountCombineInfoPanel.DelegateSelectMountPart(this.OnSelectMountPart);
                this.m_uiMountCombineInfoPanel.EventSelectMountSort += new UiMountCombineInfoPanel.DelegateSelectMountSort(this.OnSelectMountSort);
            }
            if (this.m_arrMountCombineMaterials != null)
            {
                for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                {
                    if (this.m_arrMountCombineMaterials[i] != null)
                    {
                        this.m_arrMountCombineMaterials[i].UiLogic = base.UiLogic;
                        this.m_arrMountCombineMaterials[i].Init();
                        // This is a plain assignment, not +=, so each material panel has exactly
                        // this one property-toggle callback.
                        this.m_arrMountCombineMaterials[i].EventOnSelectProp = new UiMountMaterialPanel.DelegateOnSelectProp(this.LockMountProp);
                    }
                }
            }
            if (this.m_uiSpriteMoney != null)
            {
                base.SetIcon(this.m_uiSpriteMoney, AData<ItemBaseData>.Dict[50000002].icon, null, false);
            }
            if (this.m_uiLabellockCount != null)
            {
                // The lock-count text starts at 0 and uses the same format that SetLockPropPrice
                // rewrites later.
                this.m_uiLabellockCount.text = string.Format("[a3a6b9]" + CTools.GetTextByStrID(90095370) + "[-]", "[62bbff]" + 0 + "[-]");
            }
            if (this.m_uilabelMoney != null)
            {
                this.nMoney = 0;
                this.m_uilabelMoney.text = this.nMoney.ToString();
            }
            if (this.m_traEffectRoot != null)
            {
                this.m_traEffectRoot.gameObject.SetActive(false);
            }
            base.Init();
        }

        /// <summary>
        /// This is the callback for a property toggle on a material panel. It rejects a new lock
        /// once the count reaches max_lock, for example a third lock when max_lock is 2. It also
        /// rejects a prop id that is already locked, even one from the other slot. Otherwise it
        /// records or removes the lock, then refreshes the grayed state and the fee.
        /// </summary>
        private void LockMountProp(UiMountMaterialPanel MaterialPanel, UiMountPartPropItemPanel panel, bool IsSelect)
        {
            if ((panel != null) && (this.m_ltLockProp != null))
            {
                // The fee is reset first and recomputed at the end and on the limit return; without
                // combine data it stays 0.
                this.nMoney = 0;
                if (this.aMoutnCombineData == null)
                {
                    return;
                }
                // The limit check comes before the duplicate check, so at the limit every new
                // selection gets the limit notice.
                if (IsSelect && (this.m_ltLockProp.Count >= this.aMoutnCombineData.max_lock))
                {
                    this.m_iUiLogic.MoudlePlay.ShowNotice(90095371, 0);
                    panel.SetSelectToggle(false);
                    // The price is recomputed because nMoney was just zeroed. Without this, the
                    // label would still show the old fee while nMoney reads 0.
                    this.SetLockPropPrice();
                    return;
                }
                bool flag = false;
                for (int i = 0; i < this.m_ltLockProp.Count; i++)
                {
                    if (this.m_ltLockProp[i].nPropId == panel.aMountItemInfo.nPropId)
                    {
                        flag = true;
                        break;
                    }
                }
                if (IsSelect)
                {
                    if (flag)
                    {
                        this.m_iUiLogic.MoudlePlay.ShowNotice(90095372, 0);
                        panel.SetSelectToggle(false);
                    }
                    else
                    {
                        // RefreshLockProp adds the entry and tells the material panel to show the
                        // prop as locked.
                        this.RefreshLockProp(MaterialPanel, panel, IsSelect);
                    }
                }
                else if (panel.aMountItemInfo != null)
                {
                    MaterialPanel.CanclSelectProp(panel.aMountItemInfo.nPropId);
                    // The lock is removed by object reference, so only the same CEquipItemPropInfo
                    // instance that was stored is taken out.
                    this.m_ltLockProp.Remove(panel.aMountItemInfo);
                }
                this.SetNoLockPropState();
                this.SetLockPropPrice();
            }
        }

        /// <summary>
        /// The checks run in order: first gold, against bound plus unbound gold, and only then that
        /// both slots hold a part. The effect plays and the request is sent only after both pass.
        /// </summary>
        private void OnClickCombine(GameObject go)
        {
            if ((this.m_arrMountCombineMaterials != null) && (this.m_uiMountCombineInfoPanel != null))
            {
                if (this.nMoney > (this.m_iUiLogic.MoudlePlay.RoleInfo.Gold + this.m_iUiLogic.MoudlePlay.RoleInfo.NoBindGold))
                {
                    this.m_iUiLogic.MoudlePlay.ShowNotice(90090214, 0);
                    // The exchange or recharge window is opened with the full fee as the requested
                    // gold amount.
                    this.m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, this.nMoney, false);
                    return;
                }
                for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                {
                    if (this.m_arrMountCombineMaterials[i].aMountPartInfo == null)
                    {
                        this.m_iUiLogic.MoudlePlay.ShowNotice(90095368, 0);
                        return;
                    }
                }
                if (this.m_traEffectRoot != null)
                {
                    this.m_traEffectRoot.gameObject.SetActive(true);
                    base.LoadUiEffect(91101034, this.m_traEffectRoot, ref this.m_bCombineEffectKey);
                }
                // Stopping the timer first means a repeated click restarts the delay rather than
                // queueing a second send.
                TimeCallBack.StopAllSelf(this.m_uiPlayEffectTimer);
                TimeCallBack.BeginForNormalCallBack(this.m_uiPlayEffectTimer, this.m_floNeedTime, new TimeCallBack.DelegateNormalCallBack(this.PlayCombineEffect), TimeCallBack.E_Style.E_Style_Once);
            }
        }

        /// <summary>
        /// Handles a change of selection in the info panel. It empties both slots and drops all
        /// picks and locks, so no material from the previous selection carries over.
        /// </summary>
        private void OnSelectMountPart(bool bIsTrue = false)
        {
            if (this.m_arrMountCombineMaterials != null)
            {
                for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                {
                    this.m_arrMountCombineMaterials[i].ReleaseMaterial();
                }
            }
            this.m_ltMountPartSelectList.Clear();
            if (this.m_ltLockProp != null)
            {
                this.m_ltLockProp.Clear();
            }
            // With the lock list now empty, this sets the fee to 0 when combine data exists.
            this.SetLockPropPrice();
        }

        /// <summary>
        /// Toggles a list item into or out of the material slots. A pick is refused when any filled
        /// slot holds a part of a different nModelId, so both slots always share one model. A
        /// deselect frees every slot whose part has the same strUid.
        /// </summary>
        private void OnSelectMountPartItem(UiMountCombineItemPanel panel, CMountPartItemInfo aMountPartInfo, bool IsSelect = false)
        {
            if (aMountPartInfo != null)
            {
                panel.SetToggleSelect(IsSelect);
                if (this.m_arrMountCombineMaterials != null)
                {
                    if (IsSelect)
                    {
                        for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                        {
                            if ((this.m_arrMountCombineMaterials[i].aMountPartInfo != null) && (this.m_arrMountCombineMaterials[i].aMountPartInfo.nModelId != aMountPartInfo.nModelId))
                            {
                                this.m_iUiLogic.MoudlePlay.ShowNotice(90095369, 0);
                                panel.SetToggleSelect(false);
                                return;
                            }
                        }
                        // The part is added to the list only after every slot passes the model
                        // check.
                        this.m_ltMountPartSelectList.Add(aMountPartInfo);
                        // The part goes into the first slot that reports no content through
                        // m_bIsExist. Only one slot is filled per pick.
                        for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                        {
                            if (!this.m_arrMountCombineMaterials[i].m_bIsExist)
                            {
                                this.m_arrMountCombineMaterials[i].Setup(aMountPartInfo);
                                break;
                            }
                        }
                        // The combine config is reloaded from whichever slot now holds a part, so
                        // lock limits and costs follow the chosen model.
                        this.SetAddProp();
                    }
                    else
                    {
                        this.m_ltMountPartSelectList.Remove(aMountPartInfo);
                        // This runs before ReleaseMaterial because RemoveLockProp finds the slot
                        // through its aMountPartInfo, which the release clears.
                        this.RemoveLockProp(aMountPartInfo);
                        for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                        {
                            if ((this.m_arrMountCombineMaterials[i].aMountPartInfo != null) && (this.m_arrMountCombineMaterials[i].aMountPartInfo.strUid == aMountPartInfo.strUid))
                            {
                                this.m_arrMountCombineMaterials[i].ReleaseMaterial();
                            }
                        }
                    }
                    // Graying runs after the slots change, so it counts the slots' new fill state.
                    this.SetItemGray(aMountPartInfo, IsSelect);
                    this.SetLockPropPrice();
                }
            }
        }

        private void OnSelectMountSort()
        {
            if (this.m_uiMountCombineInfoPanel != null)
            {
                // A sort rebuilds the list cells, so the picked parts are passed back to be marked
                // selected again and then regrayed.
                this.m_uiMountCombineInfoPanel.RefreshSelectSort(this.m_ltMountPartSelectList);
                for (int i = 0; i < this.m_ltMountPartSelectList.Count; i++)
                {
                    this.SetItemGray(this.m_ltMountPartSelectList[i], true);
                }
            }
        }

        /// <summary>
        /// This is the once-style timer callback. It stops the timer, hides the effect, and sends
        /// both slots' parts, their equip flags, their property lists and the current combine data
        /// in one request.
        /// </summary>
        private void PlayCombineEffect(object iTarget)
        {
            TimeCallBack.StopAllSelf(this.m_uiPlayEffectTimer);
            if (this.m_traEffectRoot != null)
            {
                this.m_traEffectRoot.gameObject.SetActive(false);
            }
            if ((this.m_arrMountCombineMaterials[0] != null) && (this.m_arrMountCombineMaterials[1] != null))
            {
                this.m_iUiLogic.SendCombineMsg(this.m_arrMountCombineMaterials[0].aMountPartInfo, this.m_iUiLogic.IsEquip(this.m_arrMountCombineMaterials[0].aMountPartInfo), this.m_arrMountCombineMaterials[0].m_ltMountPartInfo, this.m_arrMountCombineMaterials[1].aMountPartInfo, this.m_iUiLogic.IsEquip(this.m_arrMountCombineMaterials[1].aMountPartInfo), this.m_arrMountCombineMaterials[1].m_ltMountPartInfo, this.aMoutnCombineData);
            }
        }

        /// <summary>
        /// If no entry with the same nPropId exists, it adds the panel's property; otherwise it
        /// removes the first entry with that nPropId. In both cases the material panel is told the
        /// new lock state. LockMountProp calls it only for selections.
        /// </summary>
        private void RefreshLockProp(UiMountMaterialPanel MaterialPanel, UiMountPartPropItemPanel panel, bool IsSelect)
        {
            if (((panel != null) && (panel.aMountItemInfo != null)) && (MaterialPanel != null))
            {
                if (IsSelect)
                {
                    bool flag = false;
                    for (int i = 0; i < this.m_ltLockProp.Count; i++)
                    {
                        if (this.m_ltLockProp[i].nPropId == panel.aMountItemInfo.nPropId)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        this.m_ltLockProp.Add(panel.aMountItemInfo);
                    }
                }
                else
                {
                    for (int i = 0; i < this.m_ltLockProp.Count; i++)
                    {
                        if (this.m_ltLockProp[i].nPropId == panel.aMountItemInfo.nPropId)
                        {
                            this.m_ltLockProp.Remove(this.m_ltLockProp[i]);
                            break;
                        }
                    }
                }
                MaterialPanel.SetMountPropLockInfo(panel, IsSelect);
            }
        }

        /// <summary>
        /// This is the handler for the logic's mount refresh. It resets everything with no part to
        /// reselect.
        /// </summary>
        private void RefreshMountInfo()
        {
            this.RefreshMountPartInfo(null);
        }

        /// <summary>
        /// This is the logic's refresh handler. It clears both slots' mount info and rebuilds the
        /// list. When a part is given, it reselects that part in the current hole nHoleId and marks
        /// its cell selected by strUid; otherwise it refreshes the hole with no part. Then the fee,
        /// the locks and the effect are reset.
        /// </summary>
        private void RefreshMountPartInfo(CMountPartItemInfo aMountPartInfo)
        {
            if (this.m_uiMountCombineInfoPanel != null)
            {
                if (this.m_arrMountCombineMaterials != null)
                {
                    for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                    {
                        this.m_arrMountCombineMaterials[i] .ReleaseMountInfo();
                    }
                }
                this.m_uiMountCombineInfoPanel.RemoveMountList();
                if (aMountPartInfo != null)
                {
                    this.m_uiMountCombineInfoPanel.OnClickSelectPart(this.m_uiMountCombineInfoPanel.nHoleId, aMountPartInfo, null);
                    if (this.m_uiMountCombineInfoPanel.ltMountCombinePanel != null)
                    {
                        for (int i = 0; i < this.m_uiMountCombineInfoPanel.ltMountCombinePanel.Count; i++)
                        {
                            if (((this.m_uiMountCombineInfoPanel.ltMountCombinePanel[i].aMountPartInfo != null) && (this.m_uiMountCombineInfoPanel.ltMountCombinePanel[i].aMountPartInfo.strUid == aMountPartInfo.strUid)) && (this.m_uiMountCombineInfoPanel.ltMountCombinePanel[i].aMountPartInfo.strUid == aMountPartInfo.strUid))
                            {
                                this.m_uiMountCombineInfoPanel.OnSelectMountPart(this.m_uiMountCombineInfoPanel.ltMountCombinePanel[i], aMountPartInfo, true);
                            }
                        }
                    }
                }
                else
                {
                    this.m_uiMountCombineInfoPanel.OnClickSelectPart(this.m_uiMountCombineInfoPanel.nHoleId, null, null);
                }
            }
            if (this.m_uilabelMoney != null)
            {
                // nMoney is reset only when the money label exists, because the reset sits inside
                // this check.
                this.nMoney = 0;
                this.m_uilabelMoney.text = this.nMoney.ToString();
            }
            if (this.m_ltLockProp != null)
            {
                this.m_ltLockProp.Clear();
            }
            if (this.m_traEffectRoot != null)
            {
                this.m_traEffectRoot.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Finds the slot holding the given part by strUid; if two match, the last is used. Then,
        /// for each property of that slot, it walks the lock list and removes entries with the same
        /// nPropId, so locks from the other slot stay.
        /// </summary>
        private void RemoveLockProp(CMountPartItemInfo aMountPartInfo)
        {
            if (aMountPartInfo != null)
            {
                UiMountMaterialPanel panel = null;
                if (this.m_arrMountCombineMaterials != null)
                {
                    for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                    {
                        if (((this.m_arrMountCombineMaterials[i].aMountPartInfo != null) && (this.m_arrMountCombineMaterials[i].aMountPartInfo.strUid == aMountPartInfo.strUid)) && (this.m_arrMountCombineMaterials[i].aMountPartInfo.strUid == aMountPartInfo.strUid))
                        {
                            panel = this.m_arrMountCombineMaterials[i];
                        }
                    }
                }
                if (((panel != null) && (this.m_ltLockProp != null)) && (((this.m_ltLockProp != null) && (this.m_ltLockProp.Count > 0)) && (panel.m_ltMountPartInfo != null)))
                {
                    for (int i = 0; i < panel.m_ltMountPartInfo.Count; i++)
                    {
                        for (int j = 0; j < this.m_ltLockProp.Count; j++)
                        {
                            if (this.m_ltLockProp[j].nPropId == panel.m_ltMountPartInfo[i].nPropId)
                            {
                                this.m_ltLockProp.Remove(this.m_ltLockProp[j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes from every event, removes the combine effect, releases the child panels and
        /// clears the state. The timer is stopped so PlayCombineEffect cannot fire after release.
        /// </summary>
        public override void Release()
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.EventRefreshMountPart -= new UiMountCombineLogic.DelegateRefreshMountPart(this.RefreshMountPartInfo);
                this.m_iUiLogic.EventRefreshMountInfo -= new UiMountCombineLogic.DelegateRefreshMountInfo(this.RefreshMountInfo);
            }
            if (this.m_traEffectRoot != null)
            {
                base.RemoveUiEffect(91101034, this.m_traEffectRoot, ref this.m_bCombineEffectKey);
            }
            if (this.m_uiMountCombineInfoPanel != null)
            {
                this.m_uiMountCombineInfoPanel.EventSelectMountPartItem -= new UiMountCombineInfoPanel.DelegateSelectMountPartItem(this.OnSelectMountPartItem);
                this.m_uiMountCombineInfoPanel.EventSelectMountPart -= new UiMountCombineInfoPanel.DelegateSelectMountPart(this.OnSelectMountPart);
                this.m_uiMountCombineInfoPanel.EventSelectMountSort -= new UiMountCombineInfoPanel.DelegateSelectMountSort(this.OnSelectMountSort);
                this.m_uiMountCombineInfoPanel.Release();
            }
            if (this.m_arrMountCombineMaterials != null)
            {
                for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                {
                    if (this.m_arrMountCombineMaterials[i] != null)
                    {
                        this.m_arrMountCombineMaterials[i].Release();
                    }
                }
            }
            this.nMoney = 0;
            if (this.m_ltLockProp != null)
            {
                this.m_ltLockProp.Clear();
            }
            if (this.m_ltMountPartSelectList != null)
            {
                this.m_ltMountPartSelectList.Clear();
            }
            TimeCallBack.StopAllSelf(this.m_uiPlayEffectTimer);
            base.Release();
        }

        /// <summary>
        /// Loads the combine config for the model in slot 0, or slot 1 if slot 0 is empty. The
        /// model's ItemBaseData para4 and the model id are passed to GetMountCombineInfo. When both
        /// slots are empty, aMoutnCombineData keeps its previous value.
        /// </summary>
        private void SetAddProp()
        {
            if (((this.m_arrMountCombineMaterials.Length == 2) && (this.m_arrMountCombineMaterials[0] != null)) && (this.m_arrMountCombineMaterials[1] != null))
            {
                CMountPartItemInfo aMountPartInfo = null;
                if (this.m_arrMountCombineMaterials[0].aMountPartInfo != null)
                {
                    aMountPartInfo = this.m_arrMountCombineMaterials[0].aMountPartInfo;
                }
                else if (this.m_arrMountCombineMaterials[1].aMountPartInfo != null)
                {
                    aMountPartInfo = this.m_arrMountCombineMaterials[1].aMountPartInfo;
                }
                if (aMountPartInfo != null)
                {
                    int nModelId = aMountPartInfo.nModelId;
                    ItemBaseData data = AData<ItemBaseData>.Dict[nModelId];
                    if (data != null)
                    {
                        this.aMoutnCombineData = this.m_iUiLogic.GetMountCombineInfo(data.para4, nModelId);
                    }
                }
            }
        }

        /// <summary>
        /// Counts filled slots to choose the list graying. With none, it passes model 0 and false.
        /// Otherwise it passes the part's nModelId and whether both slots are full; for example,
        /// one filled slot of model 7 gives (7, false) and two give (7, true).
        /// </summary>
        private void SetItemGray(CMountPartItemInfo aMountPartInfo, bool IsSelect)
        {
            bool flag = false;
            int nNum = 0;
            for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
            {
                if (this.m_arrMountCombineMaterials[i].aMountPartInfo != null)
                {
                    flag = true;
                    nNum++;
                }
            }
            // flag is false only when no slot was counted, so the inner nNum == 0 check always
            // holds here.
            if (!flag)
            {
                if (nNum == 0)
                {
                    this.m_uiMountCombineInfoPanel.SetCombineItemGray(0, false);
                }
            }
            else
            {
                this.m_uiMountCombineInfoPanel.SetCombineItemGray(aMountPartInfo.nModelId, nNum == 2);
            }
        }

        /// <summary>
        /// Updates the lock-count label and the fee, and needs the lock list, the money label and
        /// combine data. The fee is the nMoneyCost of the row whose nLockCount equals the lock
        /// count; for example, 2 locks and a row {2, 500} give 500. If several rows match, the last
        /// one wins.
        /// </summary>
        private void SetLockPropPrice()
        {
            if (((this.m_ltLockProp != null) && (this.m_uilabelMoney != null)) && (this.aMoutnCombineData != null))
            {
                if (this.m_uiLabellockCount != null)
                {
                    int nLockCount = 0;
                    if ((this.m_ltLockProp != null) && (this.m_ltLockProp.Count > 0))
                    {
                        nLockCount = this.m_ltLockProp.Count;
                    }
                    this.m_uiLabellockCount.text = string.Format("[a3a6b9]" + CTools.GetTextByStrID(90095370) + "[-]", "[62bbff]" + nLockCount + "[-]");
                }
                if (this.m_ltLockProp.Count > 0)
                {
                    if (this.m_uiMountCombineInfoPanel != null)
                    {
                        // When no row matches the count, nMoney keeps whatever value it held
                        // before this call.
                        for (int i = 0; i < this.aMoutnCombineData.arrMountLockCost.Length; i++)
                        {
                            if ((this.aMoutnCombineData.arrMountLockCost[i] != null) && (this.aMoutnCombineData.arrMountLockCost[i].nLockCount == this.m_ltLockProp.Count))
                            {
                                this.nMoney = this.aMoutnCombineData.arrMountLockCost[i].nMoneyCost;
                            }
                        }
                    }
                }
                else
                {
                    this.nMoney = 0;
                }
                this.m_uilabelMoney.text = this.nMoney.ToString();
            }
        }

        private void SetNoLockPropState()
        {
            if (((this.m_arrMountCombineMaterials != null) && (this.m_ltLockProp != null)) && (this.aMoutnCombineData != null))
            {
                // At or above max_lock, every material panel grays its properties so no further
                // lock can be chosen.
                bool flag = this.m_ltLockProp.Count >= this.aMoutnCombineData.max_lock;
                for (int i = 0; i < this.m_arrMountCombineMaterials.Length; i++)
                {
                    // The second test uses Unity's bool conversion on the component, which is
                    // false once its object is destroyed.
                    if ((this.m_arrMountCombineMaterials[i].ltMountPropItem != null) && this.m_arrMountCombineMaterials[i])
                    {
                        this.m_arrMountCombineMaterials[i].SetPropGray(flag);
                    }
                }
            }
        }
    }
}
