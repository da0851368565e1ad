/*
 * Displays one reward item cell: quality frame, icon, a name formatted by quality, a count and an
 * optional effect. Clicking the box opens the item comparison view for the last stored item. The
 * SetData overloads chain from item id to item data. The count overload calls the plain overload
 * first because that one hides the count label.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    #region UiTreasureOneKeyRewardItemPanel

    public class UiTreasureOneKeyRewardItemPanel : NGUIPanelBase
    {
        [SerializeField][Tooltip("物品背景框")]
        public UISprite m_aSpriteQuality;

        [SerializeField][Tooltip("物品图标")]
        public RenlabexUISprite m_aSpriteIcon;

        [SerializeField][Tooltip("物品数量")]
        public UILabel m_LabelNumber;

        [SerializeField]
        [Tooltip("物品名字")]
        public UILabel m_LabelName;

        [SerializeField]
        [Tooltip("特效")]
        UiEffectLoadPanel m_iEffect;

        [SerializeField]
        [Tooltip("点击道具")]
        private GameObject m_goBox;

        ItemBaseData m_aItemData;

        /// <summary>
        /// base.Init runs first. The effect is initialised but kept hidden until ShowEffect turns
        /// it on.
        /// </summary>
        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_goBox, OnClick);
            if (m_iEffect != null)
            {
                m_iEffect.UiLogic = UiLogic;
                m_iEffect.Init();
                m_iEffect.SetActive(false);
            }
        }

        public override void Release()
        {
            if (m_iEffect != null)
            {
                m_iEffect.RemoveUiEffect();
                m_iEffect.Release();
            }
            // Passing null replaces the click handler added in Init.
            ToolsForUI.AddClickEvent(m_goBox, null);
            base.Release();
        }


        public void ShowEffect(bool active)
        {
            if (m_iEffect != null)
            {
                m_iEffect.SetActive(active);
            }
        }

        /// <summary>
        /// An id missing from the item table passes null on. Icon, frame and name then keep their
        /// earlier values, while the count label is still written.
        /// </summary>
        public void SetData(int nItemId, int nNumber)
        {
            ItemBaseData aItemBaseData = null;
            AData<ItemBaseData>.Dict.TryGetValue(nItemId, out aItemBaseData);

            SetData(aItemBaseData, nNumber);
        }

        public void SetData(ItemBaseData aItemData, int nNumber)
        {
            SetData(aItemData);
            if (m_LabelNumber != null)
            {
                m_LabelNumber.gameObject.SetActive(true);
                // A count of zero or less leaves the label active with empty text.
                if (nNumber > 0)
                    m_LabelNumber.text = ToolsForUI.GetOverCount(nNumber);
                else
                    m_LabelNumber.text = string.Empty;
            }
        }

        public void SetData(ItemBaseData aItemData)
        {
            if (aItemData == null)
                return;
            m_aItemData = aItemData;
            if (m_aSpriteIcon != null)
            {
                SetIcon(m_aSpriteIcon, m_aItemData.icon, null);
            }
            if (m_aSpriteQuality != null)
            {
                SetQualityIcon(m_aSpriteQuality, m_aItemData.quality);
            }
            if (m_LabelNumber != null)
            {
                m_LabelNumber.gameObject.SetActive(false);
            }

            if (m_LabelName != null)
            {
                string itemName = m_aItemData.name;
                m_LabelName.text = TxtData.GetItemNameFormatedByQuality(aItemData.quality , itemName);
            }
        }
        
        /// <summary>
        /// Does nothing until a SetData call has stored item data.
        /// </summary>
        void OnClick(GameObject go)
        {
            if (m_aItemData != null)
            {
                CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemData(
                    m_aItemData, false);
            }
        }
    }

    #endregion
}
