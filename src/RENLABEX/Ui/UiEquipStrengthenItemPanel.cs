/*
 * Shows one equipment cell in the strengthen list: icon, quality frame, background, tier tag,
 * strengthen stage and stars, a selection toggle, a red point and an effect. SetItem stores the
 * cell and refreshes the visuals. ShowFinished applies the stored selection and the visuals again
 * and starts the effect panel. OnClickItem carries the BomberUiMethodEditor mark and passes the
 * cell to OnClickEvent. Release removes the click handler and releases the effect panel.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiEquipStrengthenItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 强化物品点击事件
        /// </summary>
        public System.Action<RENLABEX.Game.CEquipItemCell> OnClickEvent = null;

        [SerializeField,
            Tooltip("部位名称")]
        private UILabel partName;

        [SerializeField,
            Tooltip("选中框")]
        private UIToggle selectedObj;

        [SerializeField,
            Tooltip("强化等级")]
        private UILabel strengthenLevel;

        [SerializeField,
            Tooltip("物品图标")]
        private UISprite itemIcon;

        [SerializeField,
            Tooltip("物品品质框")]
        private UISprite qualityIcon;

        [SerializeField,
            Tooltip("空对象")]
        private GameObject emptyIcon;

        [SerializeField,
            Tooltip("背景图片")]
        private UISprite background;

        [SerializeField, Header("强化特效")]
        public UiEffectLoadPanel m_uiEffectLoadPanel;

        [SerializeField, Header("装备等阶标签Tag")]
        public RenlabexUISprite m_sprEquipTag;

        public RENLABEX.Game.CEquipItemCell cellInfo { get; private set; }

        /// <summary>
        /// Kept here as well as on the toggle, so ShowFinished can set the toggle from it once the
        /// panel is shown.
        /// </summary>
        public bool IsSelected { get; private set; }

        /// <summary>
        /// Looked up on the first SetItem and then cached; if the object has no
        /// UiCommonRedPointPanel it stays null and the lookup is tried again on each SetItem.
        /// </summary>
        private UiCommonRedPointPanel aRedPoint = null;

        public void SetItem(RENLABEX.Game.CEquipItemCell cellInfo)
        {
            this.cellInfo = cellInfo;

            UpdateItemInfo();

            if (null == aRedPoint)
            {
                aRedPoint = gameObject.GetComponent<UiCommonRedPointPanel>();
            }
            if (null != aRedPoint)
            {
                aRedPoint.RedPointStateChange(cellInfo.m_bStrengThenRedPoint);
            }
        }

        public override void ShowFinished()
        {
            if (selectedObj != null)
                selectedObj.Set(IsSelected);

            UpdateItemInfo();

            if (m_uiEffectLoadPanel != null)
            {
                m_uiEffectLoadPanel.UiLogic = UiLogic;
                m_uiEffectLoadPanel.Init();
            }

            base.ShowFinished();
        }

        /// <summary>
        /// Does nothing until SetItem has supplied a cell. A cell with Meta shows its icon, tier
        /// tag and quality frames. A cell without Meta hides the icon, shows the empty marker and
        /// uses quality 1 for the frame and background. The strengthen text is set in both cases.
        /// </summary>
        private void UpdateItemInfo()
        {
            if (cellInfo == null)
                return;

            if (cellInfo.Meta != null)
            {
                if (itemIcon != null)
                {
                    itemIcon.gameObject.SetActive(true);
                    SetIcon(itemIcon, cellInfo.Meta.aModelData.icon);
                    // The tier tag is updated only when itemIcon is assigned.
                    SetEquipTag(m_sprEquipTag, cellInfo.Meta.aModelData);
                }

                if (qualityIcon != null)
                    SetQualityIcon(qualityIcon, cellInfo.Meta.aModelData.quality);

                if (background != null)
                    SetQualityBgIcon(background, cellInfo.Meta.aModelData.quality);

                if (emptyIcon != null)
                {
                    emptyIcon.SetActive(false);
                }
            }
            else
            {
                if (itemIcon != null)
                {
                    itemIcon.gameObject.SetActive(false);
                }

                if (qualityIcon != null)
                    SetQualityIcon(qualityIcon, 1);

                if (background != null)
                    SetQualityBgIcon(background, 1);

                if (emptyIcon != null)
                {
                    emptyIcon.SetActive(true);
                }
            }

            if (strengthenLevel != null)
            {
                // Text id 90095183 gets two arguments, stage first and stars second; each is
                // turned into a string by joining it to string.Empty.
                strengthenLevel.text =
                    CTools.GetTextByStrID(
                        90095183,
                        new object[] { string.Empty + cellInfo.GetStrengthenStage(), string.Empty + cellInfo.GetStrengthenStars() }
                        );
            }
        }

        /// <summary>
        /// Stores the flag and updates the toggle right away if there is one.
        /// </summary>
        public void SetSelected(bool isSelected)
        {
            IsSelected = isSelected;
            if (selectedObj != null)
                selectedObj.Set(IsSelected);
        }

        public void PlayEffect()
        {
            if (m_uiEffectLoadPanel)
            {
                m_uiEffectLoadPanel.SetActive(true);
            }
        }

        [BomberUiMethodEditor]
        private void OnClickItem()
        {
            if (OnClickEvent != null)
            {
                OnClickEvent(cellInfo);
            }
        }

        public override void Release()
        {
            // The handler is cleared first, so a click during or after release does not reach the
            // old owner.
            OnClickEvent = null;

            if (m_uiEffectLoadPanel != null)
            {
                m_uiEffectLoadPanel.SetActive(false);
                m_uiEffectLoadPanel.Release();
            }

            base.Release();
        }
    }
}
