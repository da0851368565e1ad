/*
 * Shows one result slot of a combine: the item's icon, quality frame and count, or a placeholder
 * when the slot is empty. ShowResultCertainlyItem and ShowResultRandomItem pick entry i from their
 * arrays, store the item for the tips window, and pass its count to SetupItemInfo, which scales
 * currency-type counts by a standard value derived from the role's weight. AddClickEvent must come
 * first, because both the tips window and the currency path read the module it stores. The result
 * effect is loaded on its first play and removed in Release.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Ui combine result item panel.合成结果列表预制
    /// </summary>
    [BomberUiPanelEditor]
    public class UiCombineResultItemPanel : UiItemCommonPanelBase
    {
        public UISprite m_uiItemQuality;
        public UISprite m_uiItemIcon;
        public UISprite m_uiItemdefault;
        public UILabel m_uiItemCount;
        public Transform m_traCobmineResultEffect;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect, which share it as state for the
        /// effect on m_traCobmineResultEffect.
        /// </summary>
        private bool ResultEffectKey = false;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Item that the tips window opens; only the ShowResult methods set it.
        /// </summary>
        private ItemBaseData m_aItemDada;
        private BomberUiLogicBase m_iLogic;
        private Transform m_transRoot;

        /// <summary>
        /// Item last drawn by SetupItemInfo, exposed through CombineItemData.
        /// </summary>
        private ItemBaseData m_aCombineItemData;
        public ItemBaseData CombineItemData
        {
            get { return m_aCombineItemData; }
        }
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                // The cast stores the same object back and only checks that it is a
                // UiCombineLogic.
                UiLogic = (UiCombineLogic)UiLogic;
            }

            if (m_traCobmineResultEffect != null)
            {
                m_traCobmineResultEffect.gameObject.SetActive(false);
            }


        }

        private void OnClickEventListener()
        {
            UIEventListener.Get(this.gameObject).onClick = OnSelectMe;
        }

        private void OnSelectMe(GameObject go)
        {
            if (m_iMoudlePlay != null && m_aItemDada != null)
            {
                // Uses the module's shared tips logic and the root passed to AddClickEvent.
                m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(m_aItemDada, m_iLogic, m_transRoot, false, false, false, false, 1);
            }
        }

        public void AddClickEvent(CMoudlePlay iMoudlePlay, BomberUiLogicBase iLogic,
            Transform transRoot, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI)
        {
            m_iLogic = iLogic;
            m_iMoudlePlay = iMoudlePlay;
            m_transRoot = transRoot;

        }

        public void SetupItemInfo(ItemBaseData aItemDada, int nItemCount)
        {
            if (aItemDada != null)
            {
                m_aCombineItemData = aItemDada;

                m_uiItemdefault.gameObject.SetActive(false);
                m_uiItemIcon.gameObject.SetActive(true);
                m_uiItemCount.gameObject.SetActive(true);

                if (m_uiItemIcon != null && m_uiItemQuality != null && m_uiItemCount != null)
                {
                    SetIcon(m_uiItemIcon, aItemDada.icon.SourcePath);
                    SetQualityIcon(m_uiItemQuality, aItemDada.quality);

                   
                    // A currency item shows its count multiplied by the standard value for para2's
                    // type at the role's weight; int.Parse throws if para2 is not a number.
                    // Example: a standard value of 50 with a count of 2 shows 100, while a value
                    // of 0 falls back to the raw count 2.
                    if (aItemDada.type == (int)EItemType.E_CurrencyNum)
                    {
                        int nWeight = this.m_iMoudlePlay.RoleInfo.nWeight;
                        int nstandType = int.Parse(aItemDada.para2);
                        int nAddValue = m_iMoudlePlay.GetStandardTypeInfo(E_WeightOrLevel.Weight, nWeight, (E_StandardType)nstandType);
                        if (nAddValue != 0)
                        {
                            m_uiItemCount.text = (nAddValue * nItemCount).ToString();
                        }
                        else
                        {
                            m_uiItemCount.text = nItemCount.ToString();
                        }
                    }
                    else
                    {
                        m_uiItemCount.text = nItemCount.ToString();
                    }
                }
            }
        }

        public void ShowResultCertainlyItem(int i, CombineItemData aItemData, CombineItemData.CombineItemInfo[] arrCombineInfo)
        {
            if (aItemData != null && arrCombineInfo != null)
            {
                // Entry i of arrCombineInfo supplies both the item id and the count; the click
                // listener is registered even when the data is null.
                m_aItemDada = ItemBaseData.Dict[arrCombineInfo[i].nItemId];
                SetupItemInfo(m_aItemDada, arrCombineInfo[i].nItemCount);
            }
            OnClickEventListener();
        }

        public void ShowResultRandomItem(int i, CombineItemData aItemData, CombineItemData.CombineItemsInfo[] arrCombineInfos)
        {
            // Only the entry itself is null-checked, so arrCombineInfos must be non-null and long
            // enough for i.
            if (aItemData != null && arrCombineInfos[i] != null)
            {
                m_aItemDada = ItemBaseData.Dict[arrCombineInfos[i].nItemId];
                SetupItemInfo(m_aItemDada, arrCombineInfos[i].nItemCount);
            }
            OnClickEventListener();
        }


        public void PlayCombineResultEffect(bool bIsPlay)
        {
            if (m_traCobmineResultEffect != null)
            {
                if (bIsPlay)
                {
                    // The effect is loaded only when playing; hiding just deactivates the mount
                    // point and keeps the effect until Release.
                    LoadUiEffect(91101173, m_traCobmineResultEffect,ref ResultEffectKey);
                }
                m_traCobmineResultEffect.gameObject.SetActive(bIsPlay);
            }
        }

        public override void Release()
        {
            if (m_traCobmineResultEffect!=null)
             {
                // Uses the same id and key as the load, so the loaded effect is removed before the
                // base release.
                RemoveUiEffect(91101173,m_traCobmineResultEffect,ref ResultEffectKey);
            }
            base.Release();
        }

        public void ShowDefaultItem()
        {
            m_uiItemdefault.gameObject.SetActive(true);
            m_uiItemIcon.gameObject.SetActive(false);
            // Quality 1 gives the placeholder frame; clearing onClick keeps an empty slot from
            // opening tips.
            SetQualityIcon(m_uiItemQuality, 1);
            m_uiItemCount.gameObject.SetActive(false);

            UIEventListener.Get(this.gameObject).onClick = null;
        }
    }
}
