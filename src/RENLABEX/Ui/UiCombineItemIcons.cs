/*
 * Displays one combine-material slot: the material's icon, quality frame, a count label built from
 * the required amount and the bag amount, a corner tag, and an add button that appears when the
 * bag holds too few. A parent calls Init, then Setup or SetupAddInfo with combine data, and
 * AddClickEvent to supply the module and logic that clicks need for the item tips window. Setup
 * stores the required amount so that RefreshMaterial can later recompute the label and gray state
 * from a fresh bag count. A null combine data switches the slot to its placeholder look.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiCombineItemIcons : NGUIPanelBase
    {
        #region components
        [Tooltip("物品图标")]
        public RenlabexUISprite m_UiSpriteIcon;

        [Tooltip("物品数量")]
        public UILabel m_uiLabelCount;

        [Tooltip("物品背景")]
        public UISprite m_uiSpriteQuality;

        public Transform m_uiCombineSmallItem;
        public UISprite m_uiSpriteDefault;
        
        [Tooltip("特效挂点")]
        public Transform m_traCombineItemEffect;

        [Tooltip("物品添加  + ")]
        public GameObject m_UiAddBtn;

        [SerializeField]
        [Tooltip("物品TAG标识")]
        private UISprite m_uiSpriteTag = null;
        #endregion

        #region data
        /// <summary>
        /// Bag count last read for aItemDada; OnSelectMaterial and RefreshMaterial rewrite it.
        /// </summary>
        private int nBagCount;
        /// <summary>
        /// Set only through AddClickEvent; OnSelectMe opens no tips while this is null.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Item shown in this slot, or null for a placeholder; the parent panel matches slots by
        /// its iId when refreshing.
        /// </summary>
        public ItemBaseData aItemDada;
        private BomberUiLogicBase m_iLogic;
        private UiCombineLogic m_uiCombineLogic;
        /// <summary>
        /// Required amount from the last OnSelectMaterial call; RefreshMaterial compares fresh bag
        /// counts against it.
        /// </summary>
        private int m_nNeedCount;
        #endregion

        public override void Init()
        {
            if (m_traCombineItemEffect != null)
            {
                m_traCombineItemEffect.gameObject.SetActive(false);
            }

            // Casting a null UiLogic yields null, in which case OnSelectMaterial leaves the count
            // label and add button untouched.
            m_uiCombineLogic = (UiCombineLogic)UiLogic;
            base.Init();
        }

        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
            {
                return;
            }

            // A missing item or a corner_icon_id of zero or less hides the tag instead of loading
            // an icon.
            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
                return;
            }

            CTools.SetActive(m_uiSpriteTag.gameObject, true);
            SetIcon(m_uiSpriteTag, item.corner_icon_id);
        }

        public void Setup(int i, CombineItemData m_aCombineData)
        {
            if (m_aCombineData != null)
            {
                // Entry i of ltCombineItemInfo picks the material; icon and quality are drawn
                // first, then the counts, which also store the required amount that
                // RefreshMaterial uses later.
                aItemDada = ItemBaseData.Dict[m_aCombineData.ltCombineItemInfo[i].nItemId];
                SelectSpeicalMatrial(aItemDada);
                OnSelectMaterial(i, m_aCombineData, aItemDada, m_aCombineData.ltCombineItemInfo);

                OnClickEventListener();
            }
            else
            {
                aItemDada = null;
                ShowDefaultItem();
            }
        }

        private void OnClickEventListener()
        {
            if (m_uiSpriteQuality != null)
            {
                // Assignment replaces any earlier handler, so repeated Setup calls leave exactly
                // one; the slot itself only becomes clickable when a quality sprite is assigned.
                UIEventListener.Get(this.gameObject).onClick = OnSelectMe;
            }

            if (m_UiAddBtn != null)
            {
                UIEventListener.Get(m_UiAddBtn).onClick = OnClickQuickBuy;
            }
        }

        void OnClickQuickBuy(GameObject go)
        {
            // The add button opens the same item tips as clicking the slot; the GameObject
            // argument is not read, so null is passed.
            OnSelectMe(null);
        }

        private void OnSelectMe(GameObject go)
        {
            // Nothing opens until AddClickEvent has supplied the module and a Setup call has
            // chosen an item; a new tips logic is built on each click.
            if (m_iMoudlePlay != null && aItemDada != null)
            {
                UiItemTipsLogic aItemTipsLogic = new UiItemTipsLogic(m_iMoudlePlay);
                aItemTipsLogic.OpenWithItemData(aItemDada, m_iLogic, null, false, false, true, false, 1);
            }
        }

        /// <summary>
        /// Only the logic and the module are kept; transRoot and eLevel are not used here.
        /// </summary>
        public void AddClickEvent(CMoudlePlay iMoudlePlay, BomberUiLogicBase iLogic,
            Transform transRoot, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI)
        {
            m_iLogic = iLogic;
            m_iMoudlePlay = iMoudlePlay;
        }

        public void SetupAddInfo(CombineItemData m_aCombineData)
        {
            if (m_aCombineData != null)
            {
                // Only the first entry of ltCombintAddInfo is shown in this slot.
                aItemDada = ItemBaseData.Dict[m_aCombineData.ltCombintAddInfo[0].nItemId];

                SelectSpeicalMatrial(aItemDada);

                OnSelectMaterial(0, m_aCombineData, aItemDada, m_aCombineData.ltCombintAddInfo);
            }
            else
            {
                aItemDada = null;
                ShowDefaultItem();
            }

            // Runs in both branches, so even after ShowDefaultItem cleared the slot's click
            // handler it is assigned again; OnSelectMe then does nothing because aItemDada is
            // null.
            OnClickEventListener();
        }

        private void SelectSpeicalMatrial(ItemBaseData aItemDada)
        {
            if (m_UiSpriteIcon != null)
            {
                CommonDesigner.SetObjectVisable(m_UiSpriteIcon.gameObject, true);
            }

            if (m_uiSpriteDefault != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteDefault.gameObject, false);
            }

            // aItemDada must be non-null here; both callers look it up before calling.
            SetIcon(m_UiSpriteIcon, aItemDada.icon.SourcePath);
            SetQualityIcon(m_uiSpriteQuality, aItemDada.quality);
        }

        private void OnSelectMaterial(int i, CombineItemData m_aCombineData, ItemBaseData aItemData,
            CombineItemData.CombineItemInfo[] ltcombineItemInfo)
        {

            if (m_uiCombineLogic != null)
            {
                nBagCount = m_uiCombineLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemData.iId);
                m_nNeedCount = ltcombineItemInfo[i].nItemCount;

                m_uiLabelCount.text = ToolsForUI.GetItemCount(m_nNeedCount, nBagCount);
                // Example: need 3 and bag 1 gives bRed true, so the icon turns gray and the add
                // button shows; with a bag of 3 both revert.
                bool bRed = nBagCount < m_nNeedCount;
                if (m_UiSpriteIcon != null)
                {
                    m_UiSpriteIcon.gray = bRed;
                }

                CommonDesigner.SetObjectVisable(m_UiAddBtn, bRed);
            }
        }

        #region  PlayEffect
        public void PlayAddMaterialEffect(bool bIsPlayEffect)
        {
            if (m_traCombineItemEffect != null)
            {
                // Shows or hides the effect mount point that Init hid.
                m_traCombineItemEffect.gameObject.SetActive(bIsPlayEffect);
            }
        }
        #endregion

        #region 显示默认物品图标

        public void ShowDefaultItem()
        {
            if (m_UiSpriteIcon != null)
            {
                m_UiSpriteIcon.gameObject.SetActive(false);
            }

            if (m_uiSpriteDefault != null)
            {
                m_uiSpriteDefault.gameObject.SetActive(true);
            }

            if (m_uiSpriteQuality != null)
            {
                // Quality 1 gives the frame used for the empty placeholder.
                SetQualityIcon(m_uiSpriteQuality, 1);
            }

            if (m_uiLabelCount != null)
            {
                m_uiLabelCount.text = "0/0";
            }

            if (m_uiSpriteQuality != null)
            {
                // Cleared under the same condition OnClickEventListener uses to assign it, so a
                // placeholder slot does not open tips.
                UIEventListener.Get(this.gameObject).onClick = null;
            }
        }
        #endregion

        #region Refresh
        public void RefreshMaterial(int nItemId)
        {
            // m_uiCombineLogic is not null-checked here, so Init must have cast a UiCombineLogic;
            // m_nNeedCount still holds the amount from the last Setup.
            nBagCount = m_uiCombineLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true);
            m_uiLabelCount.text = ToolsForUI.GetItemCount(m_nNeedCount, nBagCount);

            if (m_UiSpriteIcon != null)
            {
                m_UiSpriteIcon.gray = m_nNeedCount > nBagCount;
            }

            CommonDesigner.SetObjectVisable(m_UiAddBtn, m_nNeedCount > nBagCount);
        }
        #endregion

        public override void Release()
        {
            base.Release();
        }
    }
}
