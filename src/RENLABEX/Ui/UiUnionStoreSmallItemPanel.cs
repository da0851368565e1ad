// 文件名（File Name）：        UiUnionStoreSmallItemPanel.cs

using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Cell showing one item in the union store: icon, quality frame, bind mark, count and an
    /// antique real-or-fake label. Clicks are reported through the callback passed to Setup.
    /// </summary>
    public class UiUnionStoreSmallItemPanel : UiItemCommonPanelBase
    {
        public delegate void DelegateOnClickCell(CItemBaseInfo aItem);

        [SerializeField]
        [Tooltip("绑定标签")]
        private Transform m_trsBindMark;
        [SerializeField]
        [Tooltip("物品图标")]
        private UISprite m_aIcon;

        [SerializeField]
        [Tooltip("品质图标")]
        private UISprite m_aQuality;

        [SerializeField]
        [Tooltip("点击按钮")]
        private UIButton m_aClickBtn;

        [SerializeField]
        [Tooltip("数量")]
        private UILabel m_aNum;

        [SerializeField]
        [Tooltip("选中")]
        private UIToggle m_uiToggleSelect;

        [SerializeField]
        [Tooltip("真品赝品 的父挂点")]
        [Header("新增")]
        private GameObject m_uiSpriteRealOrFakeRoot;
        [SerializeField]
        [Tooltip("真品赝品的文字")]
        private UILabel m_uiLabelRealOrFakeText;

        private DelegateOnClickCell EventClickCell;

        private CItemBaseInfo m_aItem;

        /// <summary>
        /// Unchecks the toggle and hides the real-or-fake root first, so a reused cell does not
        /// keep the previous item's state. With a null item or null model data, only these resets
        /// and the stored references apply.
        /// </summary>
        public void Setup(CItemBaseInfo aItem, DelegateOnClickCell eventClickCell)
        {
            if (m_uiToggleSelect != null)
            {
                m_uiToggleSelect.Set(false);
            }
            if (m_uiSpriteRealOrFakeRoot != null)
            {
                CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);
            }

            m_aItem = aItem;
            EventClickCell = eventClickCell;
            if (aItem != null && aItem != null && aItem.aModelData != null)
            {
                if (m_trsBindMark)
                    m_trsBindMark.gameObject.SetActive(aItem.bIsBind);

                SetIcon(m_aIcon, aItem.aModelData.icon);

                SetQualityIcon(m_aQuality, aItem.aModelData.quality);

                if (m_aClickBtn)
                {
                    // Replaces the button's click handler rather than adding one, so repeated
                    // Setup calls leave a single handler.
                    UIEventListener.Get(m_aClickBtn.gameObject).onClick = OnClickMe;
                }
                if (m_aNum)
                {
                    // Only normal items show a count. Other item types get empty text.
                    CNormalItemInfo aNormalItem = aItem as CNormalItemInfo;
                    if (aNormalItem != null)
                    {
                        m_aNum.text = aNormalItem.nCount.ToString();
                    }
                    else
                    {
                        m_aNum.text = string.Empty;
                    }
                }

                if (aItem.GetItemType() == ItemType.Item_Type_Antique)
                {
                    CAntiqueItemInfo mAntiqueItemInfo = aItem as CAntiqueItemInfo;
                    // The label shows only once the antique's appraisal state equals
                    // OUTPUT_RESULT. The text then picks the real or the fake string by
                    // nRealOrFake.
                    bool isVisble = mAntiqueItemInfo.VislbleDegressInfo != null &&
                                     (mAntiqueItemInfo.VislbleDegressInfo.nComplateState == (int)ITEM_ANTIQUE_STATE.OUTPUT_RESULT);
                    if (m_uiSpriteRealOrFakeRoot != null)
                    {
                        CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, isVisble);
                    }
                    if (isVisble && m_uiLabelRealOrFakeText != null)
                    {
                        m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID(mAntiqueItemInfo.nRealOrFake == (int)ANTIQUE_QUALITY_TYPE.REAL ? PublicConst.AntiqueRealText : PublicConst.AntiqueFakeText);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the toggle and raises the click callback, as a user click would.
        /// </summary>
        public void SelectMe()
        {
            if (m_uiToggleSelect != null)
            {
                m_uiToggleSelect.value = true;
            }
            OnClickMe(null);
        }

        private void OnClickMe(GameObject go)
        {
            if (EventClickCell != null)
            {
                EventClickCell(m_aItem);
            }
        }

        public override void Release()
        {
            // Drops the item and the callback so the released cell holds no reference to its last
            // owner.
            m_aItem = null;
            EventClickCell = null;
            base.Release();
        }
    }
}
