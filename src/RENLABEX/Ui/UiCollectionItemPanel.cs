/*
 * Draws one collectible item cell. SetData dims uncollected items to 30% alpha for any type. For
 * Relic entries it also looks up the item's base data by collection_id to set the icon and quality
 * frame, and it shows a completion effect only when the item is collected. Clicking a Relic cell
 * opens item tips through a UiItemTipsLogic that is created on the first click and reused
 * afterward. Release resets the cached item and type and frees the effect.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiCollectionItemPanel : NGUIPanelBase
    {

        //--透明度--
        [SerializeField]
        [Header("透明度")]
        public Transform m_uiAlphaRoot;

        //--物品品质框--
        [SerializeField]
        [Tooltip("物品品质框")]
        public UISprite m_itemQuality;

        //--物品icon--
        [SerializeField]
        [Header("物品icon")]
        RenlabexUISprite m_uiSpriteAntiqueIcon;

        //--点击按钮--
        [SerializeField]
        [Header("点击按钮")]
        public GameObject clickBtn;

        //--收集全特效--
        [SerializeField]
        [Header("收集全特效")]
        public Transform effect;

        //点击事件
        public Action<CCollectionItem> EventClickCollectionItem;

        /// <summary>
        /// Holds the item and type from the last accepted SetData; ClickCollectionItem reads both
        /// to decide what to open.
        /// </summary>
        CCollectionItem m_itemData;

        Collection_Type m_cType;


        /// <summary>
        /// Created on the first Relic click and kept for later clicks on this cell.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic;

        public override void Init()
        {
            ToolsForUI.AddClickEvent(clickBtn, ClickCollectionItem);
            CommonDesigner.SetObjectVisable(effect, false);
            base.Init();
        }

        public void SetData(CCollectionItem data, Collection_Type type)
        {
            // Entries without CollectionData are ignored entirely, and the previously cached item
            // stays in place.
            if (data == null || data.CollectionData == null)
            {
                return;
            }

            m_itemData = data;
            m_cType = type;

            if (m_uiAlphaRoot != null)
            {
                // Collected items draw fully opaque and uncollected ones at 0.3; this applies to
                // every collection type, unlike the icon and effect below.
                m_uiAlphaRoot.GetComponent<UIWidget>().alpha = data.IsCollected ? 1f : 0.3f;
            }

            // Only Relic entries get an icon, quality frame and effect; other types keep whatever
            // those widgets showed before.
            if (type == Collection_Type.Relic)
            {
                ItemBaseData itemData = null;
                AData<ItemBaseData>.Dict.TryGetValue(data.CollectionData.collection_id, out itemData);

                // An id missing from the item table stops here, after the alpha has already been
                // applied.
                if (itemData == null)
                {
                    return;
                }

                SetIcon(m_uiSpriteAntiqueIcon, itemData.icon, null);
                SetEquipItemQuality(m_itemQuality, itemData.quality);





                CommonDesigner.SetObjectVisable(effect, data.IsCollected);
                // Collected relics load and restart the effect. Uncollected ones hide it and
                // release the loaded effect, so a recycled cell doesn't carry an earlier item's
                // effect.
                if (data.IsCollected)
                {
                    // 设置特效
                    SetEffect(91101933);



                }
                else
                {
                    //释放特效
                    ReleaseEffect();
                }
            }

        }

        public void ClickCollectionItem(GameObject go)
        {
            // Only Relic cells respond to clicks.
            if (m_cType == Collection_Type.Relic)
            {
                ItemBaseData itemData = null;

                if (AData<ItemBaseData>.Dict.TryGetValue(m_itemData.CollectionData.collection_id, out itemData))
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }

                    if (itemData != null)
                    {
                        // Opens tips for the relic's base item under this panel's UiLogic, with
                        // all four trailing flags passed as false.
                        m_aItemTipsLogic.OpenWithItemData(itemData, UiLogic, null, false, false, false, false);
                    }
                }
            }
        }

        //设置特效
        public void SetEffect(int effectId)
        {
            CommonDesigner.SetObjectVisable(effect, true);
            if (effect != null && effect.GetComponent<UiEffectLoadPanel>() != null)
            {
                UiEffectLoadPanel eft = effect.GetComponent<UiEffectLoadPanel>();
                // The effect id is assigned before the off/on toggle, so the restart plays the
                // newly set effect.
                eft.SetEffectIdAndParent(effectId, null, true);
                eft.SetActive(false);
                eft.SetActive(true);
            }
        }

        //释放当前子界面的特效
        public void ReleaseEffect()
        {
            CommonDesigner.SetObjectVisable(effect, false);
            if (effect != null && effect.GetComponent<UiEffectLoadPanel>() != null)
            {
                effect.GetComponent<UiEffectLoadPanel>().Release();
            }
        }

        public override void Release()
        {
            m_itemData = null;
            // Resetting the type means ClickCollectionItem, which acts only on Relic, does nothing
            // until SetData runs again.
            m_cType = Collection_Type.None;
            ReleaseEffect();
            base.Release();
        }

    }
}
