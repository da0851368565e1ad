/*
 * Shows the boss-refresh page of the celebration window. It downloads the activity picture from
 * the info's URL and creates a 3D model from the SourceData entry for ModelId. The model is
 * attached under the m_aBossModle anchor. The model created in SetUp is destroyed by ReleaseModel
 * both before a new one is created and on Release. The goto button opens the world-boss UI.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///  庆典界面Boss刷新挂点
    /// </summary>
    public class UiCelebrationBossRefreshPanel : UiCelebrationSubPanelBase
    {
        #region serializefiled
        [SerializeField, Tooltip("Boss模型挂点")]
        private Transform m_aBossModle;

        [SerializeField, Tooltip("活动大图")]
        private UITexture m_uiTexture;

        [SerializeField, Header("前往按钮")]
        public GameObject m_btnGoto;
        
        #endregion 
        #region Data Members
        /// <summary>
        /// Owned by this panel; created in SetUp and destroyed in ReleaseModel.
        /// </summary>
        CSpriteModel m_aSpriteModel;
        CLogicOperateActivity.CCelebrationBossRefreshInfo theCurInfo;
        #endregion


        #region Logic Functions
        public override void SetUp(UiFireworkCelebrationLogic aUiLogic)
        {
            theCurInfo = aUiLogic.FireworkCelebrationInfo.CelebrationBossRefreshInfo;
            base.SetUp(aUiLogic);
            if (m_aUiLogic == null)
            {
                BLog.E("UiFireworkCelebrationLogic is null!!!");
                return;
            }
           
            ToolsForUI.AddClickEvent(m_btnGoto, OnClickGotoBtn);
            
            // Destroying any earlier model first means a repeated SetUp replaces the model instead
            // of stacking a second one under the anchor.
            ReleaseModel();
            if (theCurInfo != null)
            {
                DownLoadTheTexture(m_uiTexture, theCurInfo.StrPicUrl);
            
                SourceData sourceData;
                // If ModelId has no SourceData entry, no model is created and the anchor stays
                // empty.
                if (SourceData.Dict.TryGetValue(theCurInfo.ModelId, out sourceData))
                {
                    m_aSpriteModel = new CSpriteModel(null);
                    m_aSpriteModel.ResourcePersistType = RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Scene;
                    m_aSpriteModel.Create(
                    "BossModel",//模型名称
                    sourceData.SourcePath,//模型资源路径
                    true,
                    0
                    );
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_aBossModle);
                }
            }

        }

        /// <summary>
        /// Returns 0 when SetUp has not supplied data, and logs the call.
        /// </summary>
        public override long GetActivityEndTime()
        {
            if(theCurInfo == null)
            {
                BLog.E("GetActivityEndTime Before CCelebrationBossRefreshInfo SetUp!");
                return 0;
            }
            return theCurInfo.ActivityEndTime;
        }

        private void ReleaseModel()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
        }

        private void OnClickGotoBtn(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_WorldBoss);
        }

        public override void Release()
        {
            ReleaseModel();
            theCurInfo = null;
            base.Release();
        }
        #endregion
    }
}
