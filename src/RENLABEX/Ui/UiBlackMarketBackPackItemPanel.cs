/*
 * Fills one black-market backpack cell from an item. Init draws the icon, quality, count,
 * can't-sell and bind marks, antique appraisal text and equipment breakthrough level, and stores a
 * click callback that receives the item. OnClickMe runs from the button or from
 * BSelectMeBtSpriteId when the uid matches, and passes the stored item to that callback. Release
 * clears both the item and the callback.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

///////////////////////////////////////////////////////////////////
//
// purpose : 背包物品面板
//
///////////////////////////////////////////////////////////////////
namespace RENLABEX.Ui
{
    public class UiBlackMarketBackPackItemPanel : UiItemCommonPanelBase
    {
        #region SerializeField

        [SerializeField, Tooltip("不能出售标签")]
        private Transform m_trsCantSellMark;

        [SerializeField, Tooltip("绑定标签")]
        private Transform m_trsBindMark;

        [SerializeField, Tooltip("物品图标")]
        private UISprite m_aIcon;

        [SerializeField, Tooltip("品质图标")]
        private UISprite m_aQuality;

        [SerializeField, Tooltip("点击按钮")]
        private UIButton m_aClickBtn;

        [SerializeField, Tooltip("数量")]
        private UILabel m_aNum;

        //新增需求
        [Header("新增")]
 
        [SerializeField, Tooltip("真品赝品 的父挂点")]
        UnityEngine.GameObject m_uiSpriteRealOrFakeRoot;

        [SerializeField, Tooltip("真品赝品的文字")]
        UILabel m_uiLabelRealOrFakeText;

        [SerializeField, Tooltip("突破等级")]
        UILabel m_uiEquipBreakThroughLevel;
        #endregion

        #region Delegate
        public delegate void DelegateOnClickCell(CItemBaseInfo aItem);
        #endregion

       #region Method

        /// <summary>
        /// Init can run again on the same panel, and each mark is either set or cleared every time,
        /// so nothing from the previous item remains. The real/fake root is hidden first and shown
        /// again only for an appraised antique.
        /// </summary>
        public void Init(CItemBaseInfo aItem, DelegateOnClickCell eventClickCell)
        {
            base.Init();

            // 默认不显示
            if (m_uiSpriteRealOrFakeRoot != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);
            }

            m_aItem = aItem;
            EventClickCell = eventClickCell;
            if (aItem != null && aItem != null && aItem.aModelData != null)
            {
                //是否不能出售
                if (m_trsCantSellMark)
                {
                    // The mark is the inverse of ToolsForUI.CanSellInBlackMarket, so it is shown
                    // only when the item cannot be sold here.
                    m_trsCantSellMark.gameObject.SetActive(!ToolsForUI.CanSellInBlackMarket(aItem));
                }

                //是否绑定
                if (m_trsBindMark)
                {
                    m_trsBindMark.gameObject.SetActive(aItem.bIsBind);
                }

                SetIcon(m_aIcon, aItem.aModelData.icon);

                SetQualityIcon(m_aQuality, aItem.aModelData.quality);

                if (m_aClickBtn)
                {
                    // Assigning onClick replaces any earlier handler instead of adding one, so
                    // repeated Init calls do not fire the callback several times per tap.
                    UIEventListener.Get(m_aClickBtn.gameObject).onClick = OnClickMe;
                }

                if (m_aNum)
                {
                    // Only a CNormalItemInfo supplies a count; any other item kind gets an empty
                    // count label.
                    CNormalItemInfo aNoraml = aItem as CNormalItemInfo;

                    //若为材料
                    if (aNoraml != null)
                    {
                        m_aNum.text = aNoraml.nCount.ToString();
                    }
                    else
                    {
                        m_aNum.text = string.Empty;
                    }
                }

                // 古董物品 真 or 赝
                if (aItem.GetItemType() == ItemType.EItemType_ArT)
                {
                    CAntiqueItemInfo iAntique = aItem as CAntiqueItemInfo;

                    // The real/fake display needs appraisal info whose nComplateState equals
                    // AntiqueAppraisalState.Complate; an antique without finished appraisal keeps
                    // the root hidden.
                    bool isRealOrFake = iAntique.VislbleDegressInfo != null
                        && iAntique.VislbleDegressInfo.nComplateState == (int)AntiqueAppraisalState.Complate;

                    if (m_uiSpriteRealOrFakeRoot != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, isRealOrFake);
                    }
                    if (isRealOrFake && m_uiLabelRealOrFakeText != null)
                    {
                        // Picks one of two text IDs depending on whether nRealOrFake equals
                        // E_AntiqueIdentify.Real.
                        m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID(iAntique.nRealOrFake == (int)E_AntiqueIdentify.Real ?
                                                                            90098352 : 90098353);
                    }
                }

                // 装备突破等级
                CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
                if (aItem.GetItemType() == ItemType.Equip)
                {
                    CEquipItemInfo iEquip = aItem as CEquipItemInfo;

                    if (iEquip != null && m_uiEquipBreakThroughLevel != null)
                    {
                        // 有突破等级变化的 才显示
                        if (iEquip.nDevourLevel > 0)
                        {
                            m_uiEquipBreakThroughLevel.text = "+" + iEquip.nDevourLevel;

                            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, true);
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
                        }
                    }
                }
            }
            else
            {
                // With no item or no model data, every visual is blanked so the cell shows
                // nothing.
                if (m_trsCantSellMark)
                {
                    m_trsCantSellMark.gameObject.SetActive(false);
                }
                if (m_trsBindMark)
                {
                    m_trsBindMark.gameObject.SetActive(false);
                }
                if (m_aIcon)
                {
                    m_aIcon.spriteName = string.Empty;
                }
                if (m_aQuality)
                {
                    m_aQuality.spriteName = string.Empty;
                }
                if (m_aNum)
                {
                    m_aNum.text = string.Empty;
                }
                CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
            }
        }
        #endregion

        /// <summary>
        /// Compares the given id with the item's strUid. On a match it raises the click callback as
        /// a tap would and returns true; otherwise, including when the panel holds no item, it
        /// returns false.
        /// </summary>
        public bool BSelectMeBtSpriteId(string strItemSpriteId)
        {
            if (m_aItem == null)
            {
                return false;
            }

            if (m_aItem.strUid == strItemSpriteId)
            {
                OnClickMe(null);

                return true;
            }

            return false;
        }

        private void OnClickMe(GameObject go)
        {
            if (EventClickCell != null)
            {
                EventClickCell(m_aItem);

            }
        }



        #region Privates

        #region Datas
        private DelegateOnClickCell EventClickCell;
        private CItemBaseInfo m_aItem;
        #endregion

        #endregion

        /// <summary>
        /// Drops the item and callback before base cleanup so the panel no longer reaches the old
        /// item or its owner.
        /// </summary>
        public override void Release()
        {
            m_aItem = null;
            EventClickCell = null;
            base.Release();
        }

        
    }
}
