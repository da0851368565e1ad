/*
 * Runs the world boss result screen. It fills the top player's name, union, fight and damage
 * labels, loads a 3D model of that player (on a mount when one is set), and gives two
 * WorldBossFinishTypeModel tabs the same reward info for the player and union damage rankings.
 * ShowFinished does nothing of its own unless Init has already cast UiLogic to
 * UiWorldBossFinishLogic and subscribed to its rank refresh event. Toggle clicks from either tab
 * come back through OnCLickSelectToggle, which leaves exactly one tab visible, and drag requests
 * for more rows go to the logic's SendRankParam. Release destroys the models, releases both tabs
 * and removes the event subscription.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWorldBossFinishDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 伤害排名第一的玩家
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("第一名的名字")]
        private UILabel m_uiFirstPlayerName = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("第一名的工会名字")]
        private UILabel m_uiFirstPlayerUnionName = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("第一名的战力")]
        private UILabel m_uiFirstPlayerFight = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("第一名的输出")]
        private UILabel m_uiFirstPlayerDamage = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("第一名的模型挂点")]
        private UnityEngine.Transform m_uiFirstModelPoint = null;

        [Header("按钮")]
        /// <summary>
        /// 奖励
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("奖励按钮")]
        private UnityEngine.GameObject m_uiBtnWorldBossAward = null;

        /// <summary>
        /// 离开
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("离开")]
        private UnityEngine.GameObject m_uiBtnClose = null;

        [Header("个人伤害排行")]
        /// <summary>
        /// 个人伤害
        /// </summary>
        [UnityEngine.SerializeField]
        private WorldBossFinishTypeModel m_uiPlayerDamageRank = null;

        [Header("工会伤害排行")]
        /// <summary>
        /// 工会伤害
        /// </summary>
        [UnityEngine.SerializeField]
        private WorldBossFinishTypeModel m_uiUnionDamageRank = null;


        //辅助数据
        private UiWorldBossFinishLogic m_aUiLogic = null;

        //当前选中的排行榜类型
        private RENLABEX.Game.E_WorldBossRankType m_eSelectRankType;
        /// <summary>
        /// Mount model of the top player, created only when the mount id has a table entry with an
        /// HD model path; ReleaseModel destroys it.
        /// </summary>
        private CSpriteModel m_aCarSpriteModel;
        /// <summary>
        /// Character model of the top player, parented either directly to the model point or to the
        /// mount's solo attachment once the mount has loaded.
        /// </summary>
        private CSpriteModel m_aRoleSpriteModel;
        /// <summary>
        /// Mount table entry found in LoadModel; while it is set, the character plays a drive-stand
        /// animation for that mount type when it finishes loading.
        /// </summary>
        private MountBaseData MountData;
    
        #region NGUI基类
        /// <summary>
        /// The handler is added only when UiLogic really is a UiWorldBossFinishLogic, and Release
        /// removes the same handler, so the two must stay paired.
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiWorldBossFinishLogic;

            if(null != m_aUiLogic)
            {
                m_aUiLogic.EventRefreshWorldBossRank += RefreshWorldBossRank;
            }

            base.Init();
        }

        /// <summary>
        /// InitUi must bind both tabs before SetUpSelect fires the player tab's toggle callback,
        /// because that callback is what switches the visible ranking.
        /// </summary>
        public override void ShowFinished()
        {
            if (null != m_aUiLogic)
            {
                InitUi();
                InitFirstPlayer();
                InitBtn();

                if(null != m_uiPlayerDamageRank)
                {
                    m_uiPlayerDamageRank.SetUpSelect();
                }
            }

            base.ShowFinished();
        }
        #endregion


        /// <summary>
        /// 初始化界面
        /// </summary>
        private void InitUi()
        {
            if(null != m_uiPlayerDamageRank)
            {
                // Both tabs receive the same RewardInfo and each takes its own list and self entry
                // from it by the rank type passed here; a tab given null RewardInfo returns
                // without binding anything.
                m_uiPlayerDamageRank.SetUp(UiLogic, E_WorldBossRankType.E_Player, m_aUiLogic.RewardInfo, OnCLickSelectToggle, SendRankParam);
            }

            if(null != m_uiUnionDamageRank)
            {
                m_uiUnionDamageRank.SetUp(UiLogic, E_WorldBossRankType.E_Union, m_aUiLogic.RewardInfo, OnCLickSelectToggle, SendRankParam);
            }
        }

        /// <summary>
        /// 点击排行榜选择框
        /// </summary>
        /// <param name="eType"></param>
        private void OnCLickSelectToggle(RENLABEX.Game.E_WorldBossRankType eType)
        {
            // A click on the tab that is already selected is ignored; otherwise one panel is shown
            // and the other hidden, driven by the single selected type.
            if(m_eSelectRankType != eType)
            {
                m_eSelectRankType = eType;

                if (null != m_uiUnionDamageRank)
                {
                    m_uiUnionDamageRank.SetActive(m_eSelectRankType == E_WorldBossRankType.E_Union);
                }

                if (null != m_uiPlayerDamageRank)
                {
                    m_uiPlayerDamageRank.SetActive(m_eSelectRankType == E_WorldBossRankType.E_Player);
                }
            }
        }

        /// <summary>
        /// Passed to both tabs as their "get more" callback, so dragging either list asks the logic
        /// for more rows of that tab's type.
        /// </summary>
        private void SendRankParam(RENLABEX.Game.E_WorldBossRankType eType)
        {
            if(null != m_aUiLogic)
            {
                m_aUiLogic.SendRankParam(eType);
            }
        }

        /// <summary>
        /// 初始化第一个玩家的显示
        /// </summary>
        private void InitFirstPlayer()
        {
            // Every label is optional in the inspector, so each one is filled only when it is
            // assigned.
            if(null != m_uiFirstPlayerName)
            {
                m_uiFirstPlayerName.text = m_aUiLogic.RewardInfo.nFirstPlayerName;
            }

            if (null != m_uiFirstPlayerUnionName)
            {
                m_uiFirstPlayerUnionName.text = m_aUiLogic.RewardInfo.nFirstPlayerUnionName;
            }

            if (null != m_uiFirstPlayerFight)
            {
                m_uiFirstPlayerFight.text = m_aUiLogic.RewardInfo.nFirstPlayerFight.ToString();
            }

            if (null != m_uiFirstPlayerDamage)
            {
                // Damage is passed through CTools.ShowWPipecesOver for display, while fight above
                // is shown with plain ToString.
                m_uiFirstPlayerDamage.text = CTools.ShowWPipecesOver(m_aUiLogic.RewardInfo.nFirstPlayerDamage);
            }

            // The mount id decides whether LoadModel builds a mount with the player riding it, or
            // only the player.
            LoadModel(m_aUiLogic.RewardInfo.nFirstPlayerMount, m_uiFirstModelPoint);
        }

        /// <summary>
        /// 刷新BOSS排行
        /// </summary>
        /// <param name="eType"></param>
        private void RefreshWorldBossRank(RENLABEX.Game.E_WorldBossRankType eType)
        {
            // Only the tab that is currently selected is redrawn; a refresh event for the hidden
            // tab's type changes nothing here.
            if(m_eSelectRankType == eType)
            {
                switch (m_eSelectRankType)
                {
                    case E_WorldBossRankType.E_Player:

                        if(null != m_uiPlayerDamageRank)
                        {
                            m_uiPlayerDamageRank.RefreshListControl();
                        }
                        break;
                    case E_WorldBossRankType.E_Union:

                        if(null != m_uiUnionDamageRank)
                        {
                            m_uiUnionDamageRank.RefreshListControl();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        private void InitBtn()
        {
            // Assigning onClick replaces any earlier handler, so showing the window again does not
            // stack handlers.
            if(null != m_uiBtnWorldBossAward)
            {
                UIEventListener.Get(m_uiBtnWorldBossAward).onClick = OnCLickLookWorldBossAward;
            }

            if(null != m_uiBtnClose)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnCLickClose;
            }
        }

        /// <summary>
        /// 查看世界BOSS奖励
        /// </summary>
        /// <param name="go"></param>
        private void OnCLickLookWorldBossAward(GameObject go)
        {
            if(null != m_aUiLogic)
            {
                m_aUiLogic.OpenAwardDetails();
            }
        }

        /// <summary>
        /// 离开副本
        /// </summary>
        /// <param name="go"></param>
        private void OnCLickClose(GameObject go)
        {
            if(null != m_aUiLogic)
            {
                m_aUiLogic.OnClickLeader();
            }
        }

        #region NGUI基类

        /// <summary>
        /// Models are destroyed first, then each tab releases its list cells through UiLogic, and
        /// the refresh handler added in Init is removed before the base release.
        /// </summary>
        public override void Release()
        {
            ReleaseModel();

            if (null != m_uiPlayerDamageRank)
            {
                m_uiPlayerDamageRank.Release();
            }

            if (null != m_uiUnionDamageRank)
            {
                m_uiUnionDamageRank.Release();
            }

            if(null != m_aUiLogic)
            {
                m_aUiLogic.EventRefreshWorldBossRank -= RefreshWorldBossRank;
            }

            base.Release();
        }
        #endregion

        #region 玩家模型载入
        /// <summary>
        /// Null models are skipped and both references plus MountData are cleared, so it can be
        /// called repeatedly, as LoadModel does before building new models.
        /// </summary>
        private void ReleaseModel()
        {
            if (m_aRoleSpriteModel != null)
                m_aRoleSpriteModel.Destroy();

            m_aRoleSpriteModel = null;

            if (m_aCarSpriteModel != null)
                m_aCarSpriteModel.Destroy();

            m_aCarSpriteModel = null;
            MountData = null;
        }

        /// <summary>
        /// Example: mountId 0 skips the mount table and attaches the player model straight to the
        /// host. A nonzero id found with a modHD path scales the host to mod_ui_size times 70 on
        /// each axis (size 1.5 gives 105), loads the mount, and adds the player later in
        /// OnMountModelFinish. A nonzero id with no table entry or no modHD shows no model at all.
        /// </summary>
        private void LoadModel(int mountId,Transform m_uiModelHost)
        {
            if (m_uiModelHost == null || null == m_aUiLogic || null == m_aUiLogic.RewardInfo)
                return;

            ReleaseModel();
            
            
            if (mountId != 0)
            {
                LiteExtra.AData<MountBaseData>.Dict.TryGetValue(mountId, out MountData);

                if (m_uiModelHost != null && MountData != null && MountData.modHD != null)//使用高清模型
                {
                    m_uiModelHost.localScale = new Vector3(MountData.mod_ui_size * 70, MountData.mod_ui_size * 70, MountData.mod_ui_size * 70);

                    m_aCarSpriteModel = new CSpriteModel(null);
                    m_aCarSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Discard;
                    m_aCarSpriteModel.EventOnModelFinish += OnMountModelFinish;
                    m_aCarSpriteModel.Create("mount", MountData.modHD, false, 20);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aCarSpriteModel, m_uiModelHost, true);
                }
            }
            else
            {
                // OnlyRole is true here, so the player model itself is attached to the UI manager
                // as the shown 3D model.
                ShowRoleInfo( m_aUiLogic.RewardInfo.aFirstPlayerAvatar, m_uiModelHost, true);
            }

        }

        /// <summary>
        /// Runs once the mount has loaded. The player is fitted to the mount's solo attachment
        /// point with OnlyRole false, so it is not attached to the UI manager separately. A mount
        /// without that attachment shows no rider.
        /// </summary>
        private void OnMountModelFinish()
        {
            if (m_aUiLogic.RewardInfo != null)
            {
                Transform pMountHost = m_aCarSpriteModel.GetAttachment(TAttachmentType.TAM_SOLO);

                if (null != pMountHost)
                {
                    ShowRoleInfo(m_aUiLogic.RewardInfo.aFirstPlayerAvatar, pMountHost, false);
                }
            }
        }

        /// <summary>
        /// Builds the UI player model from the avatar, moves it onto the parent's layer and fits
        /// its root to the parent. Only when OnlyRole is set is it also registered with the UI
        /// manager as a standalone 3D model.
        /// </summary>
        public void ShowRoleInfo(CAvatar avatar, Transform parent,  bool OnlyRole)
        {
            m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI,
                avatar,
                null,
                -1,
                E_Sex.E_Sex_Boy,
                false);

            if (null != m_aRoleSpriteModel)
            {
                m_aRoleSpriteModel.EventOnModelFinish += OnRoleModelFinish;
                m_aRoleSpriteModel.ChangeLayer(parent.gameObject.layer);
                m_aRoleSpriteModel.RootFitTo(parent,true);
            }

            if (OnlyRole && m_aRoleSpriteModel != null)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(m_aUiLogic, m_aRoleSpriteModel, parent, true);
            }
        }

        /// <summary>
        /// With a mount, the animation name is "drivestand" plus the mount type as two digits, e.g.
        /// mountType 3 plays drivestand03. Without a mount no animation is chosen here, but the pet
        /// effect is still added.
        /// </summary>
        private void OnRoleModelFinish()
        {
            if (m_aUiLogic != null && MountData != null)
            {
                m_aRoleSpriteModel.AnimatorPlay("drivestand" + MountData.mountType.ToString("00"), 1f);
            }
            SetPetModel();
        }

        /// <summary>
        /// A pet id of 0 means there is no pet. The pet row's nPetModelHight is used as a key into
        /// the source table, and the path found there is added to the player model as an art effect
        /// at its origin. Any missing row skips the effect without error.
        /// </summary>
        private void SetPetModel()
        {
            if (m_aUiLogic.RewardInfo == null || m_aUiLogic.RewardInfo.nFirstPlayerPetId == 0)
            {
                return;
            }

            PetInfoData petInfo = null;
            LiteExtra.AData<PetInfoData>.Dict.TryGetValue(m_aUiLogic.RewardInfo.nFirstPlayerPetId, out petInfo);
            if (m_aRoleSpriteModel != null && petInfo != null)
            {
                SourceData sourceData = null;
                if (LiteExtra.AData<SourceData>.Dict.TryGetValue(petInfo.nPetModelHight, out sourceData))
                {
                    m_aRoleSpriteModel.AddArtEffect(sourceData.SourcePath, 0, Vector3.zero, false);
                }
            }
        }

        #endregion


    }
}
