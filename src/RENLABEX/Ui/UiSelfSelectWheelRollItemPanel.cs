/*
 * Displays one slot of a self-select wheel: its reward item or a placeholder, a type icon and
 * label, selected and unselected overlays, and three effects. SetData binds a
 * CSelectWheelRollItemInfo and resets the overlays and effects to hidden. SetCurSelectShow then
 * marks the slot as selected when its nSelectType matches the chosen type, and SetRotateEffect
 * switches the pointer effect as the wheel turns. SetData must come before the other public
 * methods, because they read RollItemInfo without a null check.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSelfSelectWheelRollItemPanel : NGUIPanelBase
    {
        public CSelectWheelRollItemInfo RollItemInfo { get; private set; }

        public override void Init()
        {
            base.Init();
            if (this.m_uiItem != null)
            {
                this.m_uiItem.UiLogic = this.UiLogic;
                this.m_uiItem.Init();
            }
        }

        /// <summary>
        /// Clears the bound info and the pointer state and releases every effect, so a pooled panel
        /// starts from scratch when it is bound again.
        /// </summary>
        public override void Release()
        {
            this.RollItemInfo = null;
            this.m_fCenterAngle = 0f;
            this.m_bIsActive = false;
            if (this.m_uiItem != null)
            {
                this.m_uiItem.Release();
            }
            if (this.m_uiSelectEffect != null)
            {
                this.m_uiSelectEffect.Release();
            }
            if (this.m_uiEffectGot != null)
            {
                this.m_uiEffectGot.Release();
            }
            if (this.m_uiEffectPoint != null)
            {
                this.m_uiEffectPoint.Release();
            }
            base.Release();
        }

        public void SetData(CSelectWheelRollItemInfo info)
        {
            this.RollItemInfo = info;
            this.RefreshItemPanelShow();
            // An nPosIconId of 0 means the slot has no type icon, so the sprite is hidden instead.
            if (this.RollItemInfo.nPosIconId != 0)
            {
                ToolsForUI.FastSetActive(this.m_uiSprite, true);
                base.SetIcon(this.m_uiSprite, this.RollItemInfo.nPosIconId, null, false);
            }
            else
            {
                ToolsForUI.FastSetActive(this.m_uiSprite, false);
            }
            if (this.m_uiLabelType != null)
            {
                this.m_uiLabelType.text = CTools.GetTextByStrID(this.RollItemInfo.nPosTxtId, new object[0]);
            }
            // Both overlays start hidden, and only SetCurSelectShow turns one of them on.
            CommonDesigner.SetObjectVisable(this.m_uiSelect, false);
            CommonDesigner.SetObjectVisable(this.m_uiNotSelect, false);
            if (this.m_uiSelectEffect != null)
            {
                // The selection effect is given its id and then deactivated straight away, so it
                // only appears once SetCurSelectShow reports a match.
                this.m_uiSelectEffect.SetEffectIdAndParent(this.RollItemInfo.nPosSelectSpecial, null, false);
            }
            if (this.m_uiSelectEffect != null)
            {
                this.m_uiSelectEffect.SetActive(false);
            }
            if (this.m_uiEffectPoint != null)
            {
                this.m_uiEffectPoint.SetActive(false);
            }
            if (this.m_uiEffectGot != null)
            {
                this.m_uiEffectGot.SetActive(false);
            }
        }

        /// <summary>
        /// Shows either the item or the placeholder, depending on whether aItemInfoShow is null. It
        /// is called from SetData and SetCurSelectShow, so the item's data and click handler are
        /// reapplied on each of those calls.
        /// </summary>
        public void RefreshItemPanelShow()
        {
            CommonDesigner.SetObjectVisable(this.m_uiNoItem, this.RollItemInfo.aItemInfoShow == null);
            CommonDesigner.SetObjectVisable(this.m_uiItem, this.RollItemInfo.aItemInfoShow != null);
            if (this.m_uiItem != null && this.RollItemInfo.aItemInfoShow != null)
            {
                this.m_uiItem.SetData(this.RollItemInfo.aItemInfoShow.aItemData, this.RollItemInfo.aItemInfoShow.nNumber, false, false);
                this.m_uiItem.AddClickEvent(CGameMaster.Instance.MoudlePlay, this.UiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.ui_Window_Common);
            }
        }

        public void SetCurSelectShow(CSelectWheelSelectType selectInfo)
        {
            // Exactly one of the two overlays is visible after this call, and the selection effect
            // follows the selected one.
            bool flag = selectInfo.nSelectType == this.RollItemInfo.nSelectType;
            CommonDesigner.SetObjectVisable(this.m_uiSelect, flag);
            CommonDesigner.SetObjectVisable(this.m_uiNotSelect, !flag);
            if (this.m_uiSelectEffect != null)
            {
                this.m_uiSelectEffect.SetActive(flag);
            }
            this.RefreshItemPanelShow();
        }

        /// <summary>
        /// The pointer effect is on while the wheel angle lies strictly within fDeltaRotateZ of
        /// m_fCenterAngle. With m_fCenterAngle 0 and a delta of 15, an angle of 10 gives a gap of
        /// 10 and the effect is on, while an angle of -20 gives a gap of 20 and it is off. The
        /// effect is changed only when this state flips, so the method can be called every frame.
        /// </summary>
        public void SetRotateEffect(float fCurRotateZ, float fDeltaRotateZ)
        {
            bool flag = Mathf.Abs(this.m_fCenterAngle - fCurRotateZ) < fDeltaRotateZ;
            if (this.m_bIsActive != flag)
            {
                this.m_bIsActive = flag;
                if (this.m_uiEffectPoint != null)
                {
                    this.m_uiEffectPoint.SetActive(this.m_bIsActive);
                }
            }
        }

        /// <summary>
        /// m_bIsActive is not updated here, so SetRotateEffect turns the effect off only when its
        /// own computed state changes.
        /// </summary>
        public void PlayPointEffect()
        {
            if (this.m_uiEffectPoint != null)
            {
                this.m_uiEffectPoint.SetActive(true);
            }
        }

        public void PlayGotEffect(bool bIsActive)
        {
            if (this.m_uiEffectGot != null)
            {
                this.m_uiEffectGot.SetActive(bIsActive);
            }
        }

        [SerializeField]
        [Header("奖励物品")]
        private UiCommonSmallItemPanel m_uiItem;

        [SerializeField]
        [Header("奖励物品类型(极品背景)")]
        private UISprite m_uiSprite;

        [SerializeField]
        [Header("奖励物品类型(极品文字)")]
        private UILabel m_uiLabelType;

        [SerializeField]
        [Header("更换奖励时显示-选中")]
        private GameObject m_uiSelect;

        [SerializeField]
        [Header("更换奖励时显示-选中特效")]
        private UiEffectLoadPanel m_uiSelectEffect;

        [SerializeField]
        [Header("更换奖励时显示-遮罩")]
        private GameObject m_uiNotSelect;

        [SerializeField]
        [Header("无道具时显示-加号")]
        private GameObject m_uiNoItem;

        [SerializeField]
        [Header("轮盘指向特效")]
        private UiEffectLoadPanel m_uiEffectPoint;

        [SerializeField]
        [Header("轮盘获得特效")]
        private UiEffectLoadPanel m_uiEffectGot;

        private float m_fCenterAngle;

        /// <summary>
        /// The last on/off state SetRotateEffect applied to m_uiEffectPoint.
        /// </summary>
        private bool m_bIsActive;
    }
}
