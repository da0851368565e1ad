/*
 * Drives the upgrade screen for the card. Init hooks the help buttons, subscribes to the card
 * logic's level-up and power-refresh events, and hands the same UI logic to the upgrade and power
 * sub-panels before their own Init. ShowFinished finds the upgrade record for the current level
 * ID, spawns its 3D model, fills the upgrade panel and then refreshes the power label. Each
 * level-up event replaces the model with the new record's one. Release undoes this in reverse: it
 * stops auto-upgrade, destroys the model, unsubscribes and releases both sub-panels.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.UI
{
    public class UiNewMouthCardUpradeDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 强化Panel
        /// </summary>
        [SerializeField, Tooltip("强化Panel")]
        private UiNewMouthCardUpradePanel m_UpgradePanel;

        /// <summary>
        /// 战力
        /// </summary>
        [SerializeField, Tooltip("战力")]
        private UiNewMouthCardUpradePowerPanel m_uiPowerPanel;

        /// <summary>
        /// 助力按钮
        /// </summary>
        [SerializeField, Header("助力按钮")]
        private GameObject m_objHelpBtn;

        /// <summary>
        /// 帮助(问号)按钮
        /// </summary>
        [SerializeField, Header("帮助(问号)按钮")]
        private GameObject m_objHelp;

        /// <summary>
        /// 等级美术字
        /// </summary>
        [SerializeField, Tooltip("等级美术字")]
        private UILabel m_labLevel;

        /// <summary>
        /// 模型挂点
        /// </summary>
        [Header("模型挂点")]
        [SerializeField, Tooltip("模型挂点")]
        private Transform m_TransModelHost;

        /// <summary>
        /// Cast from base.UiLogic in Init. Release and the click handlers read it without
        /// re-casting, so Init must run before any of them.
        /// </summary>
        private UiNewMouthCardUpradeLogic m_Logic;

        /// <summary>
        /// Record for the level being shown. It is reset on every show and on release, so a stale
        /// record is never reused.
        /// </summary>
        private NewMouthCardUpgradeData UpgradeData;
        /// <summary>
        /// Only model instance this designer owns. SetModelData destroys the previous one before
        /// creating the next.
        /// </summary>
        private CSpriteModel m_aSpriteModel;

        public override void Init()
        {
            this.m_Logic = base.UiLogic as UiNewMouthCardUpradeLogic;
            ToolsForUI.AddClickEvent(this.m_objHelpBtn, this.OnClickCreateHelp);
            ToolsForUI.AddClickEvent(this.m_objHelp, this.OnClickHelp);

            // These handlers must be removed with the same delegates in Release. Otherwise the
            // card logic keeps calling into a released designer.
            this.m_Logic.MoudlePlay.LogicNewMouthCard.EventUpStepLevel += this.SetModelData;
            this.m_Logic.MoudlePlay.LogicNewMouthCard.EventRefreshPowerLab += this.SetPowerData;

            // Both sub-panels are optional. Each receives UiLogic before its Init, because their
            // Init methods cast it to the upgrade logic.
            if (this.m_UpgradePanel != null)
            {
                this.m_UpgradePanel.UiLogic = base.UiLogic;
                this.m_UpgradePanel.Init();
                CTools.SetActive(this.m_UpgradePanel.gameObject, true);
            }
            if (this.m_uiPowerPanel != null)
            {
                this.m_uiPowerPanel.UiLogic = base.UiLogic;
                this.m_uiPowerPanel.Init();
            }
            base.Init();
        }

        public override void Release()
        {
            this.UpgradeData = null;
            // Stops the repeating auto-upgrade timer before anything is torn down, so no further
            // upgrade requests fire after release.
            this.CloseAutoUpdate();
            this.ReleaseSpriteModel();
            this.m_Logic.MoudlePlay.LogicNewMouthCard.EventUpStepLevel -= this.SetModelData;
            this.m_Logic.MoudlePlay.LogicNewMouthCard.EventRefreshPowerLab -= this.SetPowerData;
            if (this.m_UpgradePanel != null)
            {
                this.m_UpgradePanel.Release();
                CTools.SetActive(this.m_UpgradePanel.gameObject, false);
            }
            if (this.m_uiPowerPanel != null)
            {
                this.m_uiPowerPanel.Release();
            }

            base.Release();
        }

        public override void ShowFinished()
        {
            this.UpgradeData = null;
            // If the current level ID has no record, no model is created and the upgrade panel is
            // left as it was, but power is still refreshed below.
            if (AData<NewMouthCardUpgradeData>.Dict.TryGetValue(m_Logic.CurLevelID, out UpgradeData))
            {
                SetModelData(UpgradeData);

                // The false argument hides the per-property gain values and draws the stars
                // without the upgrade effect.
                this.m_UpgradePanel.ShowPanel(UpgradeData);
                this.m_UpgradePanel.ShowItemUpgradePanel(false);
            }
            this.SetPowerData();
            base.ShowFinished();
        }

        private void SetPowerData()
        {
            if (this.m_uiPowerPanel != null)
            {
                this.m_uiPowerPanel.RefreshPower();
            }
        }

        /// <summary>
        /// Acts only while auto-upgrade is running. UnUpgrade clears the auto flag, stops the timer
        /// and resets the buttons; null is passed because no button triggered it.
        /// </summary>
        private void CloseAutoUpdate()
        {
            if (this.m_UpgradePanel != null && this.m_UpgradePanel.AutoState)
            {
                this.m_UpgradePanel.UnUpgrade(null);
            }
        }

        private void OnClickHelp(GameObject go)
        {
            if (this.m_Logic != null)
            {
                this.m_Logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.NewMouthCard);
            }
        }

        private void OnClickCreateHelp(GameObject go)
        {
            this.m_Logic.MoudlePlay.LogicNewMouthCard.UiNewMouthCardHelpOpenLogic.Open();
        }

        /// <summary>
        /// Called from ShowFinished and from each EventUpStepLevel, so every level-up rebuilds the
        /// model from the record's model path. The resource is kept with the Long persist type and
        /// attached under m_TransModelHost.
        /// </summary>
        public void SetModelData(NewMouthCardUpgradeData UpgradeData)
        {
            ReleaseSpriteModel();
            m_aSpriteModel = new CSpriteModel();
            m_aSpriteModel.ResourcePersistType = RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Long;

            m_aSpriteModel.Create("Upgrade3DModel", SourceData.GetSourcePath(UpgradeData.model));
            BomberUiManager.Instance.Attach3DSpriteModel(base.UiLogic, m_aSpriteModel, m_TransModelHost);
        }
        /// <summary>
        /// Safe to call repeatedly: the field is nulled after Destroy, so a second call does
        /// nothing.
        /// </summary>
        private void ReleaseSpriteModel()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
        }
    }
}
