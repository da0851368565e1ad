/*
 * One cell in the suit table. SetData stores the item and sets its alpha, icon and quality frame
 * from the item's base data; PlayNewEffect makes it opaque and restarts its activation effect;
 * Release drops the data and releases the effect. The designer calls Init before SetData and reads
 * m_itemData to find the cell for a highlighted item.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    // 成功收集一件装备的面板
    public class UiQuickEquipCollectPanel : NGUIPanelBase
    {
        #region NGUI 编辑界面配置字段 ,起始位置
        /// <summary>
        /// 透明度
        /// </summary>
        [SerializeField]
        [Header("透明度")]
        public Transform m_uiAlphaRoot = null;
        /// <summary>
        /// 品质框
        /// </summary>
        [SerializeField]
        [Header("物品品质框")]
        private UISprite m_uiQualityBox = null;

        /// <summary>
        /// 物品 icon
        /// </summary>
        [SerializeField]
        [Header("收藏物品icon信息")]
        private RenlabexUISprite m_uiIcon = null;

        /// <summary>
        /// 激活特效
        /// </summary>
        [SerializeField]
        [Header("激活特效")]
        public Transform m_uiEffect = null;
        #endregion NGUI 编辑界面配置字段 ,结束位置
        /// <summary>
        /// Set by SetData; the designer compares its ItemId to choose the panel to highlight.
        /// Cleared in Release.
        /// </summary>
        public CCollectionItem m_itemData;

        #region Start/Finish 生命周期

        public override void Init()
        {
            // The effect starts hidden, so it shows only after PlayNewEffect.
            CommonDesigner.SetObjectVisable(m_uiEffect, false);
            // 基类调用
            base.Init();
        }

        /// <summary>
        /// Invalid data returns early and keeps the previous m_itemData. Translucent forces alpha
        /// 0.3; otherwise alpha is 1 for collected items and 0.3 for uncollected ones.
        /// </summary>
        public void SetData(CCollectionItem data, bool isTranslucent = false)
        {
            if(data == null || data.CollectionData == null)
                return;

            m_itemData = data;
            if (isTranslucent)
            {
                m_uiAlphaRoot.GetComponent<UIWidget>().alpha = 0.3f;
            }
            else
            {
                m_uiAlphaRoot.GetComponent<UIWidget>().alpha = data.IsCollected ? 1f : 0.3f;
            }
            ItemBaseData itemData = null;
            AData<ItemBaseData>.Dict.TryGetValue(data.CollectionData.collection_id, out itemData);
            // With no base data, alpha is already set but icon and quality frame keep whatever
            // they showed before.
            if (null == itemData)
            {
                return;
            }
            SetIcon(m_uiIcon, itemData.icon);
            SetQualityIcon(m_uiQualityBox, itemData.quality);
        }

        /// <summary>
        /// 特效播放
        /// </summary>
        public void PlayNewEffect()
        {
            if (null != m_uiAlphaRoot)
            {
                m_uiAlphaRoot.GetComponent<UIWidget>().alpha = 1f;
            }

            CommonDesigner.SetObjectVisable(m_uiEffect, true);
            if (null != m_uiEffect && null != m_uiEffect.GetComponent<UiEffectLoadPanel>())
            {
                UiEffectLoadPanel effect = m_uiEffect.GetComponent<UiEffectLoadPanel>();
                // Switching the effect off and on again restarts it when the same cell is
                // highlighted again.
                effect.SetActive(false);
                effect.SetActive(true);
            }
        }

        public void ReleaseEffect()
        {
            CommonDesigner.SetObjectVisable(m_uiEffect, false);
            if (null != m_uiEffect && null != m_uiEffect.GetComponent<UiEffectLoadPanel>())
            {
                UiEffectLoadPanel effect = m_uiEffect.GetComponent<UiEffectLoadPanel>();
                effect.Release();
            }
        }

        public override void Release()
        {
            this.m_itemData = null;
            ReleaseEffect();
            base.Release();
        }

        #endregion
    }
}
