/*
 * A display slot that shows one CSoloWarBattleRoleInfo as a server name, a role name, a rank
 * object and a 3D role model under a host transform. SetData stores the record and fills the
 * labels, or blanks them when the record is null. It then shows the rank object only when a record
 * exists and calls ShowRoleInfo to rebuild the model. ShowRoleInfo destroys the current model
 * before loading a new one, so the slot holds at most one model, and ClearModel and Release
 * destroy it too. The two name labels are written without null checks, so both must be assigned in
 * the Inspector.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiSoloWarRankShowItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 排名和显示控制
        /// </summary>
        [SerializeField]
        [Tooltip("排名")]
        private GameObject m_lab_Rank;
        /// <summary>
        /// 服务器名
        /// </summary>
        [SerializeField]
        [Tooltip("服务器名")]
        private UILabel m_lab_ServerName;
        /// <summary>
        /// 角色名
        /// </summary>
        [SerializeField]
        [Tooltip("角色名")]
        private UILabel m_lab_RoleName;
        [Header("模型挂点")]
        /// <summary>
        /// 挂点
        /// </summary>
        [SerializeField]
        [Tooltip("模型挂点")]
        private Transform m_TransModelHost;
        /// <summary>
        /// 逻辑层
        /// </summary>
        private UiSoloWarRankLogic m_iLogic;
        /// <summary>
        /// 传入的数据
        /// </summary>
        private CSoloWarBattleRoleInfo nInfo;
        /// <summary>
        /// 缓存一个数据
        /// </summary>
        private int nRank;
        /// <summary>
        /// 模型
        /// </summary>
        private CSpriteModel m_aRoleSpriteModel = null;
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iLogic = m_iLogic;
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            base.Release();
            ReleaseSpriteModel();
            nInfo = null;
            m_iLogic = null;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_info"></param>
        public void SetData(CSoloWarBattleRoleInfo _info)
        {
            nInfo = _info;
            if(nInfo != null)
            {
                nRank = nInfo.m_nRank;
                // These writes assume both labels are assigned; a missing one throws
                // NullReferenceException.
                m_lab_ServerName.text = nInfo.m_ServerName;
                m_lab_RoleName.text = nInfo.m_RoleName;
            }
            else
            {
                nRank = 0;
                m_lab_ServerName.text = string.Empty;
                m_lab_RoleName.text = string.Empty;
            }
            // The rank object is visible only while a record is set.
            ToolsForUI.FastSetActive(m_lab_Rank, nInfo != null);
            // This runs on every SetData call, so a null record also removes the previous model.
            ShowRoleInfo();
        }
        /// <summary>
        /// 清除
        /// </summary>
        public void ClearModel()
        {
            ReleaseSpriteModel();
        }

        /// <summary>
        /// 加载模型
        /// </summary>
        public void ShowRoleInfo()
        {
            ReleaseSpriteModel();

            if ((nInfo != null) && (m_TransModelHost != null))
            {

                // The model is built from the record's avatar data and moved onto the host's
                // layer. It is then fitted to the host and registered with the UI manager under
                // this panel's UiLogic.
                m_aRoleSpriteModel = (CSpriteModel)CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, nInfo.m_Avatar, null);
                m_aRoleSpriteModel.ChangeLayer(m_TransModelHost.gameObject.layer);
                m_aRoleSpriteModel.RootFitTo(m_TransModelHost, true);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aRoleSpriteModel, m_TransModelHost);
            }
        }
        /// <summary>
        /// 释放模型
        /// </summary>
        private void ReleaseSpriteModel()
        {
            // The null check plus reset lets this be called repeatedly; after the first call,
            // later calls do nothing.
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.Destroy();
                m_aRoleSpriteModel = null;
            }
        }
    }
}
