/*
 * Drives the antique info tooltip. Init casts UiLogic to UiAntiqueInfoTipLogic, shows or hides the
 * appraisal and release buttons from its flags, and subscribes their click handlers. Release
 * removes those handlers. ShowFinished fills the icon, name, price and info panel from the logic's
 * AntiqueItemInfo. Each button click goes to the logic's AppraisalAntique or ReleaseAntique.
 */
using UnityEngine;
using LiteExtra;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAntiqueInfoTipDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UISprite m_aAntiqueIcon;

        [SerializeField]
        private UILabel m_aAntiqueName;

        [SerializeField]
        private UILabel m_aAntiqueValuaLabel;


        [SerializeField]
        private UiAntiqueInfoPanel m_aAntiqueInfoPanel;

        [SerializeField]
        private GameObject m_aAppraisalBtn;//鉴定按钮
        [SerializeField]
        private GameObject m_aReleaseBtn;//遗弃按钮

        private UiAntiqueInfoTipLogic m_iUiLogic;
        public override void Init()
        {
            base.Init();

            // UiLogic must be a UiAntiqueInfoTipLogic. Otherwise this cast yields null, and
            // reading the visibility flags below throws whenever a button is assigned.
            m_iUiLogic = UiLogic as UiAntiqueInfoTipLogic;

            if (m_aAppraisalBtn != null)
            {
                m_aAppraisalBtn.SetActive(m_iUiLogic.AppraisalButtonVisible);
            }

            if (m_aReleaseBtn != null)
            {
                m_aReleaseBtn.SetActive(m_iUiLogic.ReleaseButtonVisible);
            }

            if (null != m_aAppraisalBtn)
            {
                // Handlers are added with +=, so Release must remove them. Otherwise, running Init
                // again would fire each click twice.
                UIEventListener.Get(m_aAppraisalBtn).onClick += this.OnClickAppraisalBtn;
            }

            if (null != m_aReleaseBtn)
            {
                UIEventListener.Get(m_aReleaseBtn).onClick += this.OnClickReleaseBtn;
            }
        }

        /// <summary>
        /// Unsubscribes before base.Release, mirroring the order in Init.
        /// </summary>
        public override void Release()
        {
            if (null != m_aAppraisalBtn)
            {
                UIEventListener.Get(m_aAppraisalBtn).onClick -= this.OnClickAppraisalBtn;
            }

            if (null != m_aReleaseBtn)
            {
                UIEventListener.Get(m_aReleaseBtn).onClick -= this.OnClickReleaseBtn;
            }

            base.Release();
        }


        /// <summary>
        /// 显示完毕时调用
        /// </summary>
        public override void ShowFinished()
        {
            // If the item, its model data or its base data is missing, nothing is refreshed, so
            // the widgets keep their earlier content.
            if (null == m_iUiLogic.AntiqueItemInfo || null == m_iUiLogic.AntiqueItemInfo.aModelData || null == m_iUiLogic.AntiqueItemInfo.AntiqueBaseData)
            {
                return;
            }

            CAntiqueItemInfo aInfo = m_iUiLogic.AntiqueItemInfo;


            if (null != m_aAntiqueIcon)
            {
                SetIcon(m_aAntiqueIcon, aInfo.aModelData.icon);
            }

            if (null != m_aAntiqueName)
            {
                // A null model name falls back to the item's own GetName.
                if (null == aInfo.aModelData.name)
                {
                    m_aAntiqueName.text = aInfo.GetName();
                }
                else
                {
                    m_aAntiqueName.text = aInfo.aModelData.name;
                }
            }

            if (null != m_aAntiqueValuaLabel)
            {
                // The price comes from the play module's antique logic for this item, not from the
                // model data.
                m_aAntiqueValuaLabel.text = m_iUiLogic.MoudlePlay.LogicAntique.GetAntiquePrice(aInfo).ToString();
            }

            if (null != m_aAntiqueInfoPanel)
            {
                // The panel receives the same logic before Init, so that it is available when the
                // panel initialises.
                m_aAntiqueInfoPanel.UiLogic = m_iUiLogic;
                m_aAntiqueInfoPanel.Init(aInfo, null, false);
            }
        }

        private void OnClickAppraisalBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.AppraisalAntique();
            }
        }

        private void OnClickReleaseBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.ReleaseAntique();
            }
        }
    }
}
