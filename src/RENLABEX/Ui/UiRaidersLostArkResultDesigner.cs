/*
 * Drives the RaidersLostArk result screen from the logic's CurMsgInfo. The first rank entry fills
 * the MVP union, name and power labels, the full rankInfo feeds a recycled list, and the entry
 * matching the local player's RoleId fills the self-rank panel. The MVP model is built as a chain:
 * with a nonzero firstMountId the mount loads first and its finish callback seats the role at the
 * PlayerOnMount attachment, otherwise the role is attached alone. The role's finish callback plays
 * a mount pose and adds the ghost pet effect, and Release unsubscribes, releases list cells and
 * panels, and destroys both models.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// @skinDesigner UiRaidersLostArkResultDesigner 期盼夺宝结算界面
    /// </summary>
    public class UiRaidersLostArkResultDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("离开按钮")]
        GameObject m_uiLeaveBtn;

        [SerializeField]
        [Header("查看按钮")]
        GameObject m_uiLookOverBtn;

        [SerializeField]
        [Header("工会名字")]
        UILabel m_uiUnionNameLabel;

        [SerializeField]
        [Header("玩家名字")]
        UILabel m_uiPlayerNameLabel;

        [SerializeField]
        [Header("战力")]
        UILabel m_uiPowerLabel;

        [SerializeField]
        [Header("排名ScrollView")]
        UIScrollView m_uiRankScrollView;

        [SerializeField]
        [Header("排名GCDList")]
        RENLABEXListControl m_uiRankListControl;

        [SerializeField]
        [Tooltip("自己的排行")]
        UiRaidersLostArkResultItemPanel m_uiSelfRank;

        [SerializeField]
        [Tooltip("模型挂点")]
        GameObject m_uiRoleModelAttach;

        UiRaidersLostArkResultLogic m_iLogic;
        // @skinDesigner start : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.
        message.SRaidersLostArkRewardMsg2635 curMsgInfo;

        /// <summary>
        /// Mount model, created only when the MVP has a mount; its finish callback loads the rider.
        /// </summary>
        CSpriteModel m_aCarSpriteModel;

        /// <summary>
        /// Role model, either seated on the mount or attached to the display point by itself.
        /// </summary>
        CSpriteModel m_aRoleSpriteModel;

        /// <summary>
        /// Set by LoadMountModel and null when no mount was found or loaded; OnRoleModelFinish
        /// plays a mount pose only when it is set.
        /// </summary>
        RENLABEX.Data.MountBaseData MountData;

        /// <summary>
        /// Rank entries indexed by SetupObj; assigned from curMsgInfo before the list is refreshed.
        /// </summary>
        List<message.RaidersLostArkRank> m_ltRaidersLostArkRank;
        // @skinDesigner end : 请将设计师代码填写于此区域，ReleaseDesigner时将保留此区域代码.

        public override void Init()
        {
            m_iLogic = UiLogic as UiRaidersLostArkResultLogic;
            ToolsForUI.AddClickEvent(m_uiLeaveBtn, OnClickLeave);
            ToolsForUI.AddClickEvent(m_uiLookOverBtn, OnClickLookOver);
            if (m_uiRankListControl != null)
            {
                // The list control needs the scroll view and the SetupObj callback before
                // ShowRankInfo asks it for cells.
                m_uiRankListControl.m_uiScrollView = m_uiRankScrollView;
                m_uiRankListControl.EventSetupObj += SetupObj;
            }
            base.Init();
        }

        public override void Release()
        {
            curMsgInfo = null;
            if(m_uiRankListControl != null)
            {
                m_uiRankListControl.EventSetupObj -= SetupObj;
                // Passes OnReleaseList so the cells' item panels are released and removed from the
                // logic.
                m_uiRankListControl.Release(OnReleaseList);
            }
            if(m_uiSelfRank != null)
            {
                m_uiSelfRank.Release();
            }
            if(m_aCarSpriteModel != null)
            {
                m_aCarSpriteModel.Destroy();
                m_aCarSpriteModel.EventOnModelFinish -= OnModelFinish;
                m_aCarSpriteModel = null;
            }
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.Destroy();
                m_aRoleSpriteModel.EventOnModelFinish -= OnRoleModelFinish;
                m_aRoleSpriteModel = null;
            }
            base.Release();
        }

        /// <summary>
        /// UI界面显示资源加载结束后被调用
        /// </summary>
        public override void ShowFinished()
        {
            // Copied first because all three Show methods read curMsgInfo.
            curMsgInfo = m_iLogic.CurMsgInfo;
            ShowMVPModelInfo();
            ShowRankInfo();
            ShowMySelfRank();
            base.ShowFinished();
        }
        #region
        void OnReleaseList(GameObject aObj)
        {
            var itemPanel = aObj.GetComponent<UiRaidersLostArkResultItemPanel>();
            if(itemPanel != null)
            {
                itemPanel.Release();
            }
            m_iLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// Builds the cell for rank index nIndex. It reuses a queued cell when one is available,
        /// otherwise it loads the list-item prefab under the list control, then gives the item
        /// panel the logic, initialises it and fills it with that rank entry.
        /// </summary>
        GameObject SetupObj(int nIndex)
        {
            var data = m_ltRaidersLostArkRank[nIndex];

            GameObject obj = null;
            if (m_uiRankListControl != null && m_uiRankListControl.CellQueue.Count > 0)
            {
                obj = m_uiRankListControl.CellQueue.Dequeue();
            }
            if (obj == null)
            {
                obj = m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/Treasure_Settlement_ListModel.prefab", m_uiRankListControl.transform);
            }
           

            if (obj != null)
            {
                var itemPanel = obj.GetComponent<UiRaidersLostArkResultItemPanel>();
                if (itemPanel != null)
                {
                    itemPanel.UiLogic = UiLogic;
                    itemPanel.Init();
                    itemPanel.SetUp(data);
                }
            }
           
            return obj;
        }

        void ShowMVPModelInfo()
        {
            // Each label is filled from rankInfo[0], the MVP, only when the label exists and the
            // rank list is non-empty.
            if (m_uiUnionNameLabel != null && curMsgInfo != null && curMsgInfo.rankInfo != null && curMsgInfo.rankInfo.Count > 0)
            {
                m_uiUnionNameLabel.text = curMsgInfo.rankInfo[0].unionName;
            }

            if (m_uiPlayerNameLabel != null && curMsgInfo != null && curMsgInfo.rankInfo != null && curMsgInfo.rankInfo.Count > 0)
            {
                m_uiPlayerNameLabel.text = curMsgInfo.rankInfo[0].roleName;
            }

            if (m_uiPowerLabel != null && curMsgInfo != null && curMsgInfo.rankInfo != null && curMsgInfo.rankInfo.Count > 0)
            {
                m_uiPowerLabel.text = curMsgInfo.rankInfo[0].battlePower.ToString();
            }

            // A nonzero mount id takes the mount route, where the role is loaded later in
            // OnModelFinish; zero builds the avatar from firstAvatar and attaches the role alone.
            if (curMsgInfo.firstMountId != 0)
            {
                LoadMountModel(curMsgInfo.firstMountId);
            }
            else
            {
                CAvatar aAvatar = new CAvatar();
                aAvatar.GetAvatarListByMessage(curMsgInfo.firstAvatar);
                ShowRoleInfo(aAvatar, m_uiRoleModelAttach.transform, true);
            }
        }

        void ShowRankInfo()
        {
            m_ltRaidersLostArkRank = curMsgInfo.rankInfo;
            // The cell count equals the rank count; m_ltRaidersLostArkRank is assigned first so
            // SetupObj indexes the same list.
            m_uiRankListControl.RefreshCellCount(curMsgInfo.rankInfo.Count, true, true);
            m_uiRankListControl.Refresh(true);
        }

        void ShowMySelfRank()
        {
            if (m_uiSelfRank != null)
            {
                // If the local player is not in rankInfo, the self-rank panel is left untouched.
                var info = curMsgInfo.rankInfo.Find(p => p.roleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId);
                if (info != null)
                {
                    m_uiSelfRank.Init();
                    m_uiSelfRank.SetUp(info);
                }
            }
        }
        #endregion
        /// <summary>
        /// 加载坐骑模型
        /// </summary>
        void LoadMountModel(int id)
        {
            // A missing id leaves MountData null, which skips the mount model and later the mount
            // pose.
            AData<MountBaseData>.Dict.TryGetValue(id, out MountData);

            if (m_uiRoleModelAttach != null && MountData != null && MountData.modHD != null)
            {
                var obj = m_uiRoleModelAttach;
                
                // Uniform scale of mod_ui_size times 70, for example a size of 0.5 gives 35 on
                // each axis.
                obj.transform.localScale = new Vector3(MountData.mod_ui_size * 70, MountData.mod_ui_size * 70, MountData.mod_ui_size * 70);
                //坐骑
                m_aCarSpriteModel = new CSpriteModel(null);
                m_aCarSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.PersistNoCollect;
                // OnModelFinish seats the rider once the mount is ready; Release removes this
                // handler.
                m_aCarSpriteModel.EventOnModelFinish += OnModelFinish;
                m_aCarSpriteModel.Create("mount", MountData.modHD, false, 20);
                //模型添加到容器中display
                BomberUiManager.Instance.Attach3DSpriteModel(m_iLogic, m_aCarSpriteModel, obj.transform, true);
            }
        }

        void OnModelFinish()
        {
            // The rider hangs from the mount's PlayerOnMount attachment, and its foot mark id is
            // cleared before it loads.
            Transform attach = m_aCarSpriteModel.GetAttachment(TAttachmentType.PlayerOnMount);

            CAvatar aAvatar = new CAvatar();
            aAvatar.GetAvatarListByMessage(curMsgInfo.firstAvatar);
            aAvatar.aFootMarkId = 0;
            ShowRoleInfo(aAvatar, attach);
        }

        /// <summary>
        /// Loads the UI role model for the avatar, matches its layer to the parent and fits it to
        /// the parent. Only with OnlyRole is it also attached to the UI display itself; a rider
        /// sits under the mount, which was attached in LoadMountModel.
        /// </summary>
        void ShowRoleInfo(CAvatar avatar, Transform parent, bool OnlyRole = false)
        {
            m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI
                      , avatar
                      , null);

            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.EventOnModelFinish += OnRoleModelFinish;
                m_aRoleSpriteModel.ChangeLayer(parent.gameObject.layer);
                m_aRoleSpriteModel.RootFitTo(parent, true);
            }
            //仅显示人物，强制添加到ui展示模型上
            if (OnlyRole && m_aRoleSpriteModel != null)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(m_iLogic, m_aRoleSpriteModel, parent, true);
            }
        }

        void OnRoleModelFinish()
        {
            if (m_iLogic != null && MountData != null)
            {
                // The pose name is "drivestand" plus mountType as two digits, for example
                // mountType 3 gives "drivestand03".
                m_aRoleSpriteModel.AnimatorPlay("drivestand"+ MountData.mountType.ToString("00"), 1f);
            }

            // The pet effect is added after the role loads, whether or not there is a mount.
            SetPetModel();
        }

        void SetPetModel()
        {
            // An id of 0 means no pet effect.
            if (curMsgInfo.firstghostPetModelId == 0)
                return;

            PetInfoData iPetData = null;
            if(AData<PetInfoData>.Dict.TryGetValue(curMsgInfo.firstghostPetModelId,out iPetData) && m_aRoleSpriteModel != null)
            {
                SourceData iSourceData = null;
                // The pet data's nPetModelHight is the key into SourceData, and that entry's
                // SourcePath is added to the role as an art effect at zero offset.
                if (AData<SourceData>.Dict.TryGetValue(iPetData.nPetModelHight, out iSourceData))
                {
                    m_aRoleSpriteModel.AddArtEffect(iSourceData.SourcePath, 0, Vector3.zero, false);
                }
            }
        }
        #region 按钮回调
        void OnClickLeave(GameObject go)
        {
            // Leaving sends the quit-instance message instead of closing the screen directly.
            m_iLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }

        void OnClickLookOver(GameObject go)
        {
            m_iLogic.OpenItemWnd();
        }
        #endregion
    }
}
