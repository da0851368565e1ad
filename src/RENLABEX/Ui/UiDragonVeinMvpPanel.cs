/*
 * Fills one player card (head icon, combat power, name, MVP stat and title, honor sprite) from the
 * CDragonRoleInfo passed to Setup, and can add a 3D model at an anchor. The owner sets UiLogic,
 * then calls Init, Setup and SetLoadModel in that order. The loaded model is the one resource this
 * panel owns: each reload and Release destroy it, and SetModelActive only hides or shows it.
 */
using RENLABEX.Data;
using RENLABEX.DataTemplate;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 动态加载的的资源要手动Destroy
    /// </summary>
    public class UiDragonVeinMvpPanel : NGUIPanelBase
    {
        #region View

        /// <summary>
        /// Only the match MVP slot has this anchor, so only that slot loads a 3D model.
        /// </summary>
        [SerializeField, Tooltip("MVP模型挂点,只有全场MVP有")]
        public Melratra3dTo2dModelCullInfo m_info3dTo2dInfo;

        [SerializeField, Tooltip("头像icon")]
        private RenlabexUISprite m_renlabexUiSpriteHeadIcon;

        [SerializeField, Tooltip("战力")]
        private UILabel m_uiLabelGs;

        [SerializeField, Tooltip("玩家名称")]
        private UILabel m_uiLabelPlayerName;

        [SerializeField, Tooltip("玩家头衔")]
        private UISprite m_aPlayerTitleSprite;

        [SerializeField, Tooltip("底部信息节点")]
        private GameObject m_objBottomRoot;

        //---------------------------------------MVP相关------------------------------------------
        [Header("MVP相关")]
        [SerializeField, Tooltip("战斗称号")]
        private UILabel m_uiMvpTitleLabel;

        [SerializeField, Tooltip("mvp描述数值")]
        private UILabel m_uiLabelMvpDescCount;

        #endregion

        #region Data

        /// <summary>
        /// Filled by the cast in Init; it is null when UiLogic is unset or of another type.
        /// </summary>
        private UiDragonVeinMvpLogic m_aUiLogic;
        /// <summary>
        /// Both SetUi and SetLoadModel read this role, so Setup must run before SetLoadModel or no
        /// model is loaded.
        /// </summary>
        private CDragonRoleInfo m_aDragonRoleInfo;
        /// <summary>
        /// Owned by this panel and destroyed before each reload and in Release, so no more than one
        /// model is live per panel.
        /// </summary>
        private CSpriteModel m_aSpriteModel;
        public E_DragonVeinMvpType MvpType { get; set; }

        #endregion

        #region Method

        public override void Init()
        {
            base.Init();
            // The cast reads UiLogic, so UiLogic has to be assigned before Init is called.
            m_aUiLogic = UiLogic as UiDragonVeinMvpLogic;
        }

        public override void Release()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
            }
            // Clearing the reference makes a second Release, or a later SetModelActive, do
            // nothing.
            m_aSpriteModel = null;
            base.Release();
        }

        public void Setup(CDragonRoleInfo aDragonRoleInfo)
        {
            // Passing null stores null: SetUi then returns early and leaves the old labels, but a
            // following SetLoadModel destroys the old model and loads none.
            m_aDragonRoleInfo = aDragonRoleInfo;
            SetUi();
        }

        private void SetUi()
        {
            if (m_aDragonRoleInfo == null)
            {
                return;
            }
            if (m_renlabexUiSpriteHeadIcon != null)
            {
                // A career missing from RoleBase leaves the head icon as it was.
                if (AData<RoleBase>.Dict.ContainsKey(m_aDragonRoleInfo.Career))
                {
                    SetIcon(m_renlabexUiSpriteHeadIcon, AData<RoleBase>.Dict[m_aDragonRoleInfo.Career].GetHeadIconBySex(m_aDragonRoleInfo.Sex), null);
                }
            }
            if (m_uiLabelGs != null)
            {
                // Combat power is written as a plain integer with no grouping or unit.
                m_uiLabelGs.text = m_aDragonRoleInfo.Compower.ToString();
            }
            if (m_uiLabelPlayerName != null)
            {
                m_uiLabelPlayerName.text = m_aDragonRoleInfo.Name;
            }
            // The default case, the whole-match MVP, shows Point and keeps string ID 0 for the
            // title.
            int LocalMvpCount = 0;
            int strMvpTitle = 0;
            // The role's own MvpType picks the counter and its title string; for example, an
            // E_AssistKill role with HelpKillNum 5 shows "5" with the assist title.
            switch (m_aDragonRoleInfo.MvpType)
            {
                case E_DragonVeinMvpType.E_Kill:
                    LocalMvpCount = m_aDragonRoleInfo.KillNum;
                    strMvpTitle = 90098430;
                    break;
                case E_DragonVeinMvpType.E_ConKill:
                    LocalMvpCount = m_aDragonRoleInfo.ContKillNum;
                    strMvpTitle = 90098431;
                    break;
                case E_DragonVeinMvpType.E_AssistKill:
                    LocalMvpCount = m_aDragonRoleInfo.HelpKillNum;
                    strMvpTitle = 90098432;
                    break;
                default:
                    LocalMvpCount = m_aDragonRoleInfo.Point;
                    break;
            }
            if(null != m_uiLabelMvpDescCount)
            {
                m_uiLabelMvpDescCount.text = LocalMvpCount.ToString();
            }
            if (m_uiMvpTitleLabel != null)
            {
                m_uiMvpTitleLabel.text = CTools.GetTextByStrID(strMvpTitle);

            }

            if (null != m_aPlayerTitleSprite)
            {
                // Shown first so the sprite is visible whenever the lookup below succeeds, even if
                // an earlier role had hidden it.
                m_aPlayerTitleSprite.FastSetActive(true);
                // The title sprite is switched on first and hidden again when no honor icon
                // matches this rank level and career.
                if (!SetHonorIconByID(m_aPlayerTitleSprite, m_aDragonRoleInfo.powerRankLevel,m_aDragonRoleInfo.Career))
                {
                    m_aPlayerTitleSprite.FastSetActive(false);
                }
                
            }
        }


        /// <summary>
        /// Any earlier model is destroyed before the early return, so a panel with no anchor or
        /// role ends up with no model.
        /// </summary>
        public void SetLoadModel()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            if (null == m_info3dTo2dInfo || m_aDragonRoleInfo == null)
            {
                return;
            }
            // A null result leaves m_aSpriteModel null, so nothing is placed and later Release or
            // SetModelActive calls skip it.
            m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI, m_aDragonRoleInfo.Avatar, null);
            if (m_aSpriteModel != null)
            {
                // The model is put on layer 12 before it is handed to the 3D-to-2D camera.
                m_aSpriteModel.ChangeLayer(12);
                // The anchor's world position, Y offset and scale decide where the 3D-to-2D camera
                // draws the model and how large it is.
                Melratra3dTo2dModelCullCamera.Instance.Show3dTo2dModel(m_info3dTo2dInfo.f2dModelPosY, m_info3dTo2dInfo.f2dModelScale, m_aSpriteModel.ObjRoot, m_info3dTo2dInfo.transform.position);
            }
        }

        public void SetModelActive(bool bIsActive)
        {
            if (m_aSpriteModel != null)
            {
                // Only visibility changes; the model stays loaded, and the self panel turns it off
                // while the ranking list is open.
                m_aSpriteModel.Visible = bIsActive;
            }
        }

        #endregion

        #region Event

        #endregion
    }
}
