/*
 * Drives a pop-up that offers one item for quick use, with a use button, a close button, a count
 * label and an optional auto-equip countdown. ShowFinished and the logic's item-change event both
 * feed Setup, which redraws the panel and starts a 30-second timer. When that timer expires, or
 * when the item is used up or closed, the put-away tweens play and a 1-second timer asks
 * UiQuickUseLogic to drop this item's entry. All of these waits share m_uiDelayTimer, and every
 * start is preceded by StopAllSelf, so at most one callback is pending. For authenticated
 * equipment, Update counts down each frame and calls DoUseItem at zero if auto-equip is still
 * allowed.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using System;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiQuickUseDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("物品按钮描述")]
        private UILabel m_uiItemBtnLabel;
        [SerializeField, Tooltip("物品数量文本")]
        private UILabel m_uiItemNum;
        [SerializeField, Tooltip("物品使用按钮")]
        private UIButton m_uiItemButton;
        [SerializeField, Tooltip("关闭按钮")]
        private UIButton m_uiCloseButton;
        [SerializeField, Tooltip("鉴定按钮")]
        private UIButton m_uiAppraisalButton;
        public UiCommonSmallItemPanel m_uiQuickItemPanel;
        [Header("优化 08/07/2017"), Tooltip("title名称"), SerializeField]
        private UILabel m_uiLabelTitleName;
        [SerializeField, Tooltip("titleSprite")]
        private UISprite m_uiSpriteTitle;
        [SerializeField, Tooltip("item底图")]
        private UISprite m_uiSpriteItemBg;
        [SerializeField, Tooltip("按钮底图")]
        private UISprite m_uiSpriteBtnBg;
        [SerializeField, Header("收起动画")]
        private UITweener m_uiPutAway;
        [SerializeField, Header("弹出动画")]
        private UITweener m_uiPopUp;
        [Header("优化 15/05/2019"), SerializeField, Tooltip("提升箭头")]
        private UISprite m_uiImproveArrow;
        [SerializeField, Tooltip("装备自动穿戴倒计时文字")]
        private UILabel m_uiCountDownText;
        /// <summary>
        /// Every UITweener on the put-away object, gathered in Init so the whole dismissal
        /// animation can be reset and played as one group.
        /// </summary>
        private UITweener[] m_uiArrPutAway;
        /// <summary>
        /// Every UITweener on the pop-up object, gathered in Init and replayed from the start by
        /// each Setup.
        /// </summary>
        private UITweener[] m_uiArrPopUp;
        private UiQuickUseLogic m_uiQuickUseLogic;
        private RENLABEX.Game.CItemBaseInfo m_aItemInfo;
        /// <summary>
        /// Count still on offer; DoUseItem subtracts the logic's ItemCount from it after each use
        /// and dismisses the panel when it reaches zero.
        /// </summary>
        private int itemNum;
        /// <summary>
        /// Single timer reused for the 30-second idle dismissal and the 1-second removal after the
        /// put-away tween, so starting one cancels the other.
        /// </summary>
        private TimeCallBack.Timer m_uiDelayTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Set by Setup only for authenticated equipment when auto-equip is allowed, and cleared on
        /// close, expiry, a new Setup and Release.
        /// </summary>
        private bool bStartCountdown;
        /// <summary>
        /// Whole seconds left before auto-equip, taken from the game config's itemchange_time and
        /// lowered by one on each tick in Update.
        /// </summary>
        private float totalTimeDis;
        /// <summary>
        /// Time left until the next one-second tick; a fresh countdown starts with it at zero, so
        /// the first tick happens on the first frame.
        /// </summary>
        private float intervalTime;

        private void DoUseItem()
        {
            // Cancels the pending idle or removal callback so it cannot remove the item while it
            // is being used.
            TimeCallBack.StopAllSelf(this.m_uiDelayTimer);
            if (this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic != null)
            {
                // Counts the item's model in the bag without regard to binding; zero or less means
                // it has already gone, so the panel only tweens away and removes itself after a
                // second.
                int itemCountIgnoreBind = this.m_uiQuickUseLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(this.m_aItemInfo.nModelId, true);
                if (itemCountIgnoreBind <= 0)
                {
                    TimeCallBack.BeginForNormalCallBack(this.m_uiDelayTimer, 1f, new TimeCallBack.DelegateNormalCallBack(this.NormalCallBack), TimeCallBack.E_Style.Normal);
                    if (this.m_uiArrPutAway != null)
                    {
                        for (int k = 0; k < this.m_uiArrPutAway.Length; k++)
                        {
                            this.m_uiArrPutAway[k].PlayForward();
                        }
                    }
                    return;
                }
                if ((this.m_aItemInfo is RENLABEX.Game.CEquipItemInfo) && (this.m_aItemInfo != null))
                {
                    RENLABEX.Game.CEquipItemInfo item = this.m_aItemInfo as RENLABEX.Game.CEquipItemInfo;
                    // Unauthenticated equipment cannot be equipped directly; the compare window is
                    // opened and, once it finishes opening, the item tips panel runs CheckupItem.
                    if (item.eAuthenticateType == RENLABEX.Game.AuthenticateType.NO_AUTH)
                    {
                        RENLABEX.Game.CMoudlePlay moudlePlay = this.m_uiQuickUseLogic.MoudlePlay;
                        CEquipItemInfo aItem = (CEquipItemInfo) this.m_aItemInfo;
                        // Each open-finish handler clears itself before acting so it runs once;
                        // the captured moudlePlay and aItem keep the call tied to the item that
                        // was clicked.
                        BomberUiLogicBase.DelegateOpenFinish e = delegate
                        {
                            if (moudlePlay.ItemCompareDiffBackgroundLogic != null)
                            {
                                moudlePlay.ItemCompareDiffBackgroundLogic.EventOpenFinish = null;
                                UiItemTipsLogic itemTipsLogic = moudlePlay.ItemCompareDiffBackgroundLogic.GetItemTipsLogic(aItem);
                                // If the tips panel has not finished loading, the check is
                                // deferred to that panel's own open-finish event.
                                if ((itemTipsLogic != null) && itemTipsLogic.bLoadFinsh)
                                {
                                    itemTipsLogic.CheckupItem(aItem);
                                }
                                else if (itemTipsLogic != null)
                                {
                                    BomberUiLogicBase.DelegateOpenFinish finish2 = delegate
                                    {
                                        itemTipsLogic.EventOpenFinish = null;
                                        itemTipsLogic.CheckupItem(aItem);
                                    };
                                    itemTipsLogic.EventOpenFinish = finish2;
                                }
                            }
                        };
                        this.m_uiQuickUseLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.EventOpenFinish = e;
                        this.m_uiQuickUseLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(item, true, false, false, true, true, true, false);
                    }
                    else
                    {
                        this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic.EquipItem((RENLABEX.Game.CEquipItemInfo) this.m_aItemInfo);
                    }
                }
                else if ((this.m_aItemInfo is RENLABEX.Game.CNormalItemInfo) && (this.m_aItemInfo != null))
                {
                    // Normal items are used in the quantity the logic holds, which is also the
                    // amount subtracted from itemNum below.
                    this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic.UseItem((RENLABEX.Game.CNormalItemInfo) this.m_aItemInfo, this.m_uiQuickUseLogic.ItemCount);
                }
                else if ((this.m_aItemInfo is RENLABEX.Game.CAntiqueItemInfo) && (this.m_aItemInfo != null))
                {
                    RENLABEX.Game.CAntiqueItemInfo aAntiqueInfo = this.m_aItemInfo as RENLABEX.Game.CAntiqueItemInfo;
                    this.m_uiQuickUseLogic.OpenANntiqueAppraisal(aAntiqueInfo);
                }
                // Runs after every branch; with itemNum 3 and ItemCount 1 the panel redraws
                // showing 2, while with itemNum 1 it drops to 0 and dismisses.
                this.itemNum -= this.m_uiQuickUseLogic.ItemCount;
                if (this.itemNum <= 0)
                {
                    if (this.m_uiArrPutAway != null)
                    {
                        for (int j = 0; j < this.m_uiArrPutAway.Length; j++)
                        {
                            // Resetting first lets the put-away tween play again in full even if
                            // it had already run.
                            this.m_uiArrPutAway[j].ResetToBeginning();
                            this.m_uiArrPutAway[j].PlayForward();
                        }
                    }
                    TimeCallBack.BeginForNormalCallBack(this.m_uiDelayTimer, 1f, new TimeCallBack.DelegateNormalCallBack(this.NormalCallBack), TimeCallBack.E_Style.Normal);
                }
                else
                {
                    // Setup replays the pop-up tween and redraws with the remaining count; it does
                    // not start the delay timer again.
                    this.Setup(this.m_aItemInfo, this.itemNum);
                }
            }
        }

        /// <summary>
        /// Maps an item type to the icon source id for the item background; equipment picks between
        /// two ids by IsInComplete, which Setup sets for unauthenticated equipment, and any other
        /// type returns 0, which Setup treats as no background.
        /// </summary>
        private int GetItemBgSourceId(ItemType eItemType, bool IsInComplete = false)
        {
            int num = 0;
            switch (eItemType)
            {
                case ItemType.ANTIQUE_COMPLETE:
                    return 91203104;

                case ItemType.Equip:
                    return (!IsInComplete ? 91203106 : 91203107);

                case ItemType.Antique:
                    return 91203105;
            }
            return num;
        }

        public override void Init()
        {
            base.Init();
            if (base.UiLogic != null)
            {
                // The cast yields null if the owning logic is not a UiQuickUseLogic.
                this.m_uiQuickUseLogic = base.UiLogic as UiQuickUseLogic;
                if (this.m_uiQuickItemPanel != null)
                {
                    this.m_uiQuickItemPanel.UiLogic = base.UiLogic;
                    this.m_uiQuickItemPanel.Init();
                }
            }
            UiQuickUseLogic logic1 = this.m_uiQuickUseLogic;
            // Subscribes to item changes; Release removes the same handler, so Init and Release
            // must be paired.
            logic1.EventItemInfoChange = (UiQuickUseLogic.DelegateItemInfoChange) Delegate.Combine(logic1.EventItemInfoChange, new UiQuickUseLogic.DelegateItemInfoChange(this.OnItemInfoChange));
            if (this.m_uiPopUp != null)
            {
                this.m_uiArrPopUp = this.m_uiPopUp.GetComponents<UITweener>();
                if (this.m_uiArrPopUp != null)
                {
                    // Tweens are reset and disabled so nothing animates until Setup plays the
                    // pop-up or a dismissal plays the put-away.
                    for (int i = 0; i < this.m_uiArrPopUp.Length; i++)
                    {
                        this.m_uiArrPopUp[i].ResetToBeginning();
                        this.m_uiArrPopUp[i].enabled = false;
                    }
                }
                // Sets the animated object back to full scale after the reset, so the panel starts
                // visible at normal size.
                this.m_uiPopUp.gameObject.transform.localScale = Vector3.one;
            }
            if (this.m_uiPutAway != null)
            {
                this.m_uiArrPutAway = this.m_uiPutAway.GetComponents<UITweener>();
                if (this.m_uiArrPutAway != null)
                {
                    for (int j = 0; j < this.m_uiArrPutAway.Length; j++)
                    {
                        this.m_uiArrPutAway[j].ResetToBeginning();
                        this.m_uiArrPutAway[j].enabled = false;
                    }
                }
                this.m_uiPutAway.gameObject.transform.localScale = Vector3.one;
            }
            if (this.m_uiCloseButton != null)
            {
                UIEventListener.Get(this.m_uiCloseButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickCloseBtn);
            }
            if (this.m_uiItemButton != null)
            {
                UIEventListener.Get(this.m_uiItemButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItemBtn);
            }
            if (this.m_uiAppraisalButton != null)
            {
                // The appraisal button shares the use handler, so it runs DoUseItem too; it is
                // hidden at the end of Init and is not shown again in this class.
                UIEventListener.Get(this.m_uiAppraisalButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItemBtn);
            }
            if (this.m_uiQuickItemPanel != null)
            {
                UIEventListener.Get(this.m_uiQuickItemPanel.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickItemIcon);
            }
            if (this.m_uiAppraisalButton != null)
            {
                this.m_uiAppraisalButton.gameObject.SetActive(false);
            }
        }

        public void OnClickCloseBtn(GameObject go)
        {
            TimeCallBack.StopAllSelf(this.m_uiDelayTimer);
            // Clearing the countdown stops Update from auto-equipping while the panel closes.
            this.bStartCountdown = false;
            if (this.m_uiArrPutAway != null)
            {
                for (int i = 0; i < this.m_uiArrPutAway.Length; i++)
                {
                    this.m_uiArrPutAway[i].PlayForward();
                }
            }
            TimeCallBack.BeginForNormalCallBack(this.m_uiDelayTimer, 1f, new TimeCallBack.DelegateNormalCallBack(this.NormalCallBack), TimeCallBack.E_Style.Normal);
        }

        public void OnClickItemBtn(GameObject go)
        {
            this.DoUseItem();
        }

        public void OnClickItemIcon(GameObject go)
        {
            // Equipment and antiques open the bag's detail dialog, complete antiques open the
            // compare window directly, and other item types do nothing; each case returns early
            // while the compare window is already showing.
            if (this.m_aItemInfo.GetItemType() == RENLABEX.Game.ItemType.Equip)
            {
                if (this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic != null)
                {
                    if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing)
                    {
                        return;
                    }
                    this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic.OpenDetialDialog(this.m_aItemInfo);
                }
            }
            else if (this.m_aItemInfo.GetItemType() == RENLABEX.Game.ItemType.Antique)
            {
                if (this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic != null)
                {
                    if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing)
                    {
                        return;
                    }
                    this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic.OpenDetialDialog(this.m_aItemInfo);
                }
            }
            else if ((this.m_aItemInfo.GetItemType() == RENLABEX.Game.ItemType.ANTIQUE_COMPLETE) && (this.m_uiQuickUseLogic.MoudlePlay.UIBagLogic != null))
            {
                if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.IsShowing)
                {
                    return;
                }
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(this.m_aItemInfo, true, false, false, false, true, true, false);
            }
        }

        /// <summary>
        /// Final step of every dismissal, run one second after the put-away tween starts; the null
        /// check covers a callback arriving after Release.
        /// </summary>
        private void NormalCallBack(object iTarget)
        {
            TimeCallBack.StopAllSelf(this.m_uiDelayTimer);
            if (this.m_uiQuickUseLogic != null)
            {
                this.m_uiQuickUseLogic.RemoveQuickInfo(this.m_aItemInfo);
            }
        }

        private void OnItemInfoChange(RENLABEX.Game.CItemBaseInfo info, int count)
        {
            // Each new item, or a change to the current one, redraws the panel and restarts the
            // full 30-second idle wait.
            this.Setup(info, count);
            TimeCallBack.StopAllSelf(this.m_uiDelayTimer);
            TimeCallBack.BeginForNormalCallBack(this.m_uiDelayTimer, 30f, new TimeCallBack.DelegateNormalCallBack(this.RemoveTableItemQuickInfo), TimeCallBack.E_Style.Normal);
        }

        public override void Release()
        {
            if (this.m_uiQuickItemPanel != null)
            {
                this.m_uiQuickItemPanel.Release();
            }
            if (this.m_uiCloseButton != null)
            {
                UIEventListener.Get(this.m_uiCloseButton.gameObject).onClick = null;
            }
            if (this.m_uiItemButton != null)
            {
                UIEventListener.Get(this.m_uiItemButton.gameObject).onClick = null;
            }
            if (this.m_uiAppraisalButton != null)
            {
                UIEventListener.Get(this.m_uiAppraisalButton.gameObject).onClick = null;
            }
            if (this.m_uiQuickItemPanel != null)
            {
                UIEventListener.Get(this.m_uiQuickItemPanel.gameObject).onClick = null;
            }
            TimeCallBack.StopAllSelf(this.m_uiDelayTimer);
            UiQuickUseLogic logic1 = this.m_uiQuickUseLogic;
            // Delegate.Remove needs the logic reference, so the unsubscribe comes before the field
            // is set to null.
            logic1.EventItemInfoChange = (UiQuickUseLogic.DelegateItemInfoChange) Delegate.Remove(logic1.EventItemInfoChange, new UiQuickUseLogic.DelegateItemInfoChange(this.OnItemInfoChange));
            this.m_uiQuickUseLogic = null;
            // Clearing the countdown keeps Update from calling DoUseItem once the logic is gone.
            this.ReleaseCountDownStatus();
            base.Release();
        }

        /// <summary>
        /// Called when the 30-second wait ends: schedules removal for one second later and plays
        /// the put-away tween meanwhile; unlike DoUseItem, the tweens are not reset first.
        /// </summary>
        private void RemoveTableItemQuickInfo(object iTarget)
        {
            TimeCallBack.StopAllSelf(this.m_uiDelayTimer);
            TimeCallBack.BeginForNormalCallBack(this.m_uiDelayTimer, 1f, new TimeCallBack.DelegateNormalCallBack(this.NormalCallBack), TimeCallBack.E_Style.Normal);
            if (this.m_uiArrPutAway != null)
            {
                for (int i = 0; i < this.m_uiArrPutAway.Length; i++)
                {
                    this.m_uiArrPutAway[i].PlayForward();
                }
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The first draw comes from the item and count the logic already holds, since the
            // change event may have fired before this panel subscribed.
            this.OnItemInfoChange(this.m_uiQuickUseLogic.ItemInfo, this.m_uiQuickUseLogic.ItemCount);
        }

        public void Setup(RENLABEX.Game.CItemBaseInfo aItemInfo, int count)
        {
            bool IsInComplete = false;
            if (this.m_uiArrPopUp != null)
            {
                // Both tween groups are reset and disabled before the pop-up plays, so a panel in
                // the middle of dismissal pops back up for the new data.
                for (int j = 0; j < this.m_uiArrPopUp.Length; j++)
                {
                    this.m_uiArrPopUp[j].ResetToBeginning();
                    this.m_uiArrPopUp[j].enabled = false;
                }
            }
            if (this.m_uiArrPutAway != null)
            {
                for (int k = 0; k < this.m_uiArrPutAway.Length; k++)
                {
                    this.m_uiArrPutAway[k].ResetToBeginning();
                    this.m_uiArrPutAway[k].enabled = false;
                }
            }
            if (this.m_uiArrPopUp != null)
            {
                for (int i = 0; i < this.m_uiArrPopUp.Length; i++)
                {
                    this.m_uiArrPopUp[i].PlayForward();
                }
            }
            this.m_aItemInfo = aItemInfo;
            // With a null item only the count label below is updated, using the itemNum kept from
            // before.
            if (this.m_aItemInfo != null)
            {
                this.itemNum = count;
                if (this.m_uiQuickItemPanel != null)
                {
                    string dressUpName = string.Empty;
                    // Only antiques pass a name to the small item panel; other items pass an empty
                    // string.
                    if (aItemInfo is RENLABEX.Game.CAntiqueItemInfo)
                    {
                        RENLABEX.Game.CAntiqueItemInfo info1 = aItemInfo as RENLABEX.Game.CAntiqueItemInfo;
                        if (info1 != null)
                        {
                            dressUpName = info1.GetName();
                        }
                    }
                    this.m_uiQuickItemPanel.SetupData(aItemInfo.aModelData, dressUpName);
                    this.m_uiQuickItemPanel.AddClickEvent(this.m_uiQuickUseLogic.MoudlePlay, this.m_uiQuickUseLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.Tips);
                }
                if (this.m_uiItemButton != null)
                {
                    this.m_uiItemButton.gameObject.SetActive(true);
                }
                if (this.m_uiSpriteItemBg != null)
                {
                    this.m_uiSpriteItemBg.gameObject.SetActive(false);
                }
                if (this.m_uiSpriteBtnBg != null)
                {
                    // Sets the default button background; unauthenticated equipment and antiques
                    // then overwrite it with another icon.
                    base.SetIcon(this.m_uiSpriteBtnBg, 91203067, null, false);
                }
                CommonDesigner.SetObjectVisable(this.m_uiImproveArrow, false);
                CommonDesigner.SetObjectVisable(this.m_uiCountDownText, false);
                this.bStartCountdown = false;
                // Despite its name, textByStrID is used as the icon id for the title sprite, while
                // num3 is the text id for the title label; both stay 0 when no item branch below
                // runs.
                int textByStrID = 0;
                int num3 = 0;
                if ((this.m_uiItemBtnLabel != null) && (aItemInfo.aModelData != null))
                {
                    if ((this.m_aItemInfo is CEquipItemInfo) && (this.m_aItemInfo != null))
                    {
                        CEquipItemInfo info2 = this.m_aItemInfo as CEquipItemInfo;
                        if (info2.eAuthenticateType == AuthenticateType.NO_AUTH)
                        {
                            this.m_uiItemBtnLabel.text = CTools.GetTextByStrID(90097127);
                            if (this.m_uiSpriteBtnBg != null)
                            {
                                this.m_uiSpriteBtnBg.spriteName = string.Empty;
                                base.SetIcon(this.m_uiSpriteBtnBg, 91203068, null, false);
                            }
                            textByStrID = 91203103;
                            num3 = 90097126;
                            IsInComplete = true;
                        }
                        else
                        {
                            textByStrID = 91203102;
                            num3 = 90097124;
                            this.m_uiItemBtnLabel.text = CTools.GetTextByStrID(90097128);
                            if (this.m_uiItemButton != null)
                            {
                                this.m_uiItemButton.gameObject.SetActive(true);
                            }
                            // The countdown starts only for authenticated equipment, and the
                            // improve arrow and countdown text are shown only in that case.
                            if (this.IsAutoEquipment)
                            {
                                this.bStartCountdown = true;
                                this.totalTimeDis = RENLABEX.Data.GameConfigData.Get().itemchange_time;
                                CommonDesigner.SetObjectVisable(this.m_uiImproveArrow, true);
                                CommonDesigner.SetObjectVisable(this.m_uiCountDownText, true);
                            }
                        }
                    }
                    else if ((this.m_aItemInfo is CNormalItemInfo) && (this.m_aItemInfo != null))
                    {
                        textByStrID = 91203101;
                        num3 = 90097125;
                        this.m_uiItemBtnLabel.text = CTools.GetTextByStrID(90097129);
                        if (this.m_uiItemButton != null)
                        {
                            this.m_uiItemButton.gameObject.SetActive(true);
                        }
                    }
                    else if ((this.m_aItemInfo is CAntiqueItemInfo) && (this.m_aItemInfo != null))
                    {
                        textByStrID = 91203100;
                        num3 = 90097123;
                        this.m_uiItemBtnLabel.text = CTools.GetTextByStrID(90097130);
                        if (this.m_uiSpriteBtnBg != null)
                        {
                            this.m_uiSpriteBtnBg.spriteName = string.Empty;
                            base.SetIcon(this.m_uiSpriteBtnBg, 91203068, null, false);
                        }
                    }
                }
                if (this.m_uiSpriteItemBg != null)
                {
                    int itemBgSourceId = this.GetItemBgSourceId(this.m_aItemInfo.GetItemType(), IsInComplete);
                    // A zero id leaves the item background hidden, as it was set a few lines
                    // above.
                    if (itemBgSourceId != 0)
                    {
                        this.m_uiSpriteItemBg.gameObject.SetActive(true);
                        base.SetIcon(this.m_uiSpriteItemBg, itemBgSourceId, null, false);
                    }
                }
                if (this.m_uiLabelTitleName != null)
                {
                    this.m_uiLabelTitleName.text = CTools.GetTextByStrID(num3);
                }
                if (this.m_uiSpriteTitle != null)
                {
                    base.SetIcon(this.m_uiSpriteTitle, textByStrID, null, false);
                }
            }
            if (this.m_uiItemNum != null)
            {
                // Counts of one or less show no number; a count of 3 shows "3".
                this.m_uiItemNum.text = (this.itemNum <= 1) ? string.Empty : this.itemNum.ToString();
            }
        }

        private void Update()
        {
            if (this.bStartCountdown)
            {
                // At zero the auto-equip permission is checked again, so if a decompose or devour
                // window opened during the countdown, the label is only cleared.
                if (this.totalTimeDis <= 0f)
                {
                    this.bStartCountdown = false;
                    base.SetLabelText(this.m_uiCountDownText, string.Empty);
                    if (this.IsAutoEquipment)
                    {
                        this.DoUseItem();
                    }
                }
                else
                {
                    this.intervalTime -= Time.deltaTime;
                    if (this.intervalTime <= 0f)
                    {
                        // Adding one second instead of resetting carries any overshoot into the
                        // next tick; with itemchange_time 5 the label shows 4 on the first frame,
                        // then 3, 2, 1 and 0 one second apart, and the next frame uses the item.
                        this.intervalTime += 1f;
                        this.totalTimeDis -= 1f;
                        base.SetLabelText(this.m_uiCountDownText, CTools.GetTextByStrID(90200400, new object[] { this.totalTimeDis }));
                    }
                }
            }
        }

        /// <summary>
        /// True when the logic or its module is missing, and otherwise only when neither the
        /// quick-decompose window is showing in EQUIP_AUTO_BAG mode nor the devour select window is
        /// showing; a null LogicTemplateSys counts as that window not showing.
        /// </summary>
        private bool IsAutoEquipment
        {
            get
            {
                return (((this.m_uiQuickUseLogic == null) || (this.m_uiQuickUseLogic.MoudlePlay == null)) || ((((this.m_uiQuickUseLogic.MoudlePlay.UiQuickDecomposeLogic == null) || !this.m_uiQuickUseLogic.MoudlePlay.UiQuickDecomposeLogic.IsShowing) || (this.m_uiQuickUseLogic.MoudlePlay.UiQuickDecomposeLogic.EDecomposeType != E_DecomposeType.EQUIP_AUTO_BAG)) && ((this.m_uiQuickUseLogic.MoudlePlay.LogicTemplateSys == null) || !this.m_uiQuickUseLogic.MoudlePlay.LogicTemplateSys.UiFunctionDevourSelectWndLogic.IsShowing)));
            }
        }

        private void ReleaseCountDownStatus()
        {
            this.bStartCountdown = false;
            this.totalTimeDis = 0f;
            this.intervalTime = 0f;
        }
    }
}
