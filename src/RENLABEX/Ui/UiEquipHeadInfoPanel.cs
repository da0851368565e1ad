/*
 * Shows an equipment header. SetupData forwards the item to the head info panel, writes its GS
 * value to the label unless isRefresh is set, and sets stars from the strengthen level and the
 * upgrade cap. With isRefresh the label is left for RefreshGsValue. RefreshGsValue animates the
 * label from the old value to the new one with a duration argument of 1, interpolating and
 * truncating to int: halfway from 100 to 200 shows 150.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Ui
{
    [Serializable()]
    public class UiEquipHeadInfoPanel
    {
        public UiItemHeadInfoPanel m_aItemHeadInfoPanel;
        [SerializeField]
        public UILabel m_uiLabelGS;
        [SerializeField]
        public UiEquipStarPanel m_uiEquipStar;
        private BomberUiLogicBase m_iUiLogic;
        private CEquipItemInfo m_AEquipItemInfo = null;

        public UiEquipHeadInfoPanel(BomberUiLogicBase iLogic)
        {
            m_iUiLogic = iLogic;
        }

        public void SetupData(BomberUiLogicBase iLogic, CMoudlePlay aMoudlePlay, CEquipItemInfo aEquipItemInfo, bool isRefresh = false)
        {
            // When the info or its model data is missing, nothing is updated and the previous item
            // is kept.
            if (aEquipItemInfo == null || aEquipItemInfo.aModelData == null)
            {
                return;            
            }

            m_AEquipItemInfo = aEquipItemInfo;
            if (m_aItemHeadInfoPanel != null)
            {
                m_aItemHeadInfoPanel.UiLogic = iLogic;
                m_aItemHeadInfoPanel.Setup(aMoudlePlay, aEquipItemInfo);
            }
            if (m_uiLabelGS != null && !isRefresh)
            {
                FreshNumber();
            }
            // Stars are set only when the model data carries equip data.
            if (m_uiEquipStar != null && aEquipItemInfo.aModelData.equip!=null)
            {
                m_uiEquipStar.SetStar(aEquipItemInfo.nStrengthenLevel, aEquipItemInfo.aModelData.equip.upgrade_max_level);
            }
        }

        public void RefreshGsValue(int nOldValue,int nNowGsValue)
        {
            // Any running animation on the label is stopped first, so two animations never write
            // the same text.
            TimeCallBack.StopAllSelf(m_uiLabelGS);
            ///回调函数
            TimeCallBack.DelegateFactorCallBack callBack = (obj, fFactor)=>
            {
                m_uiLabelGS.text = ((int)Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
            };
            ///播放
            TimeCallBack.BeginForFactorCallBack(m_uiLabelGS, 1, callBack);
        }

        private void FreshNumber()
        {
            m_uiLabelGS.text = m_AEquipItemInfo.nGSValue.ToString();
        }
    }
}
