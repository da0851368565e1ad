/*
 * Shows the result window of a union-invade boss contest. It displays the MVP's name, union,
 * battle power and 3D model (either a mount carrying the role, or the role alone), a scrolling
 * ranking list, the viewer's own rank row, and award and exit buttons. Init wires the buttons and
 * gives the list control its scroll view and the SetupObj cell factory. ShowFinished calls
 * SetPage, which reads BossContendResultInfo from the logic, fills the labels, starts model
 * loading and refreshes the list. Model loading is a callback chain: mount finished, then role
 * placed on the rider point, then role finished, then animation and pet effect. The two
 * CSpriteModel fields and MountData are the state shared along that chain.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;
using RENLABEX.Game;
using System;

namespace RENLABEX.Ui
{
    /// <summary>
    /// View half of the MVP result window; all data comes from the paired
    /// UiUnionInvadeBossContendMvpWndLogic cast in Init.
    /// </summary>
    public class UiUnionInvadeBossContendMvpWndDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("列表Listcontrol")]
        private RENLABEXListControl m_uiListControl;

        [SerializeField, Header("列表ScrollView")]
        private UIScrollView m_uiScrollView;

        [SerializeField, Header("模型挂点（摩托车+人）")]
        private GameObject m_uiModelHost;

        [SerializeField, Header("MVP名字")]
        private UILabel m_uiMvpName;

        [SerializeField, Header("MVP的公会名字")]
        private UILabel m_uiMvpUnionName;

        [SerializeField, Header("MVP战斗力")]
        private UILabel m_uiMvpFightPoint;

        [SerializeField, Header("自己的排名")]
        private UiUnionInvadeRankListItem m_objSelfRankInfo;

        [SerializeField, Header("奖励按钮")]
        private GameObject m_ObjAwardBtn;

        [SerializeField, Header("离开按钮")]
        private GameObject m_ObjExitBtn;

        /// <summary>
        /// Rows of the ranking list; SetupObj indexes this list by cell index, so it must be the
        /// same list whose Count was passed to RefreshCellCount.
        /// </summary>
        private List<CUnionInvadeRankInfo> m_ltPlayerRankInfo;
        private UiUnionInvadeBossContendMvpWndLogic m_uiLogic;
        /// <summary>
        /// Mount model while one is loaded; ReleaseModels destroys it and removes its OnModelFinish
        /// handler.
        /// </summary>
        private CSpriteModel m_aCarSpriteModel;
        /// <summary>
        /// Role model, parented either to the mount's rider point or directly to the model host.
        /// </summary>
        private CSpriteModel m_aRoleSpriteModel;
        /// <summary>
        /// Set by LoadMountModel and cleared when the mount has no usable model; OnRoleModelFinish
        /// plays the riding animation only while this is non-null.
        /// </summary>
        private MountBaseData MountData;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionInvadeBossContendMvpWndLogic;

            ToolsForUI.AddClickEvent(m_ObjAwardBtn, OnClickAwardBtn);
            ToolsForUI.AddClickEvent(m_ObjExitBtn, OnClickExitBtn);

            if (m_uiListControl != null)
            {
                m_uiListControl.m_uiScrollView = m_uiScrollView;
                m_uiListControl.EventSetupObj = SetupObj;
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            // Page content is built here, when the window has finished showing, so it reads the
            // logic's result data at that moment.
            SetPage();
            base.ShowFinished();
        }

        public override void Release()
        {
            MountData = null;
            m_ltPlayerRankInfo = null;
            // Models are destroyed and their finish handlers removed before the list is released,
            // so a model that finishes loading later no longer calls back into this window.
            ReleaseModels();

            if (m_uiListControl != null)
            {
                m_uiListControl.Release(m_uiLogic);
            }

            if (m_objSelfRankInfo != null)
            {
                m_objSelfRankInfo.Release();
            }

            base.Release();
        }

        void SetPage()
        {
            // Leaving early here also keeps RefreshList from running, which dereferences
            // BossContendResultInfo without checking it.
            if (m_uiLogic.BossContendResultInfo == null)
            {
                return;
            }

            // The award button is shown only when there is at least one item award; a null or
            // empty list hides it.
            if (m_uiLogic.BossContendResultInfo.LtItemAward != null &&
                m_uiLogic.BossContendResultInfo.LtItemAward.Count > 0)
            {
                CTools.SetActive(m_ObjAwardBtn, true);
            }
            else
            {
                CTools.SetActive(m_ObjAwardBtn, false);
            }

            if (m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo != null)
            {
                SetLabelText(m_uiMvpName, m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.RoleName);
                SetLabelText(m_uiMvpUnionName, m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.UnionName);
                SetLabelText(m_uiMvpFightPoint, m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.BattlePower.ToString());

                // Old models are removed first so that a finish callback from a previous load
                // cannot attach a second role.
                ReleaseModels();
                // A mount id of 0 means no mount: the role alone is put on the host. Otherwise the
                // role is loaded later, in OnModelFinish, once the mount has built its rider
                // point, or alone at once when the mount has no model.
                if (m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.MountId != 0)
                {
                    LoadMountModel(m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.MountId);
                }
                else
                {
                    if (m_uiModelHost != null)
                    {
                        ShowRoleInfo(m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.Avatar, m_uiModelHost.transform, true);
                    }
                }
            }


            RefreshList();
        }

        /// <summary>
        /// RefreshCellCount makes the list control build its visible cells through SetupObj. The
        /// own-rank row is then looked up by the player's RoleId; it shows the no-data state when
        /// the list is null, when role info is missing, or when no row matches.
        /// </summary>
        void RefreshList()
        {
            m_ltPlayerRankInfo = m_uiLogic.BossContendResultInfo.LtAllInvadeInfos;

            if (m_ltPlayerRankInfo != null)
            {
                m_uiListControl.RefreshCellCount(m_ltPlayerRankInfo.Count, true, true);
            }

            if (m_objSelfRankInfo != null)
            {
                m_objSelfRankInfo.UiLogic = UiLogic;
                m_objSelfRankInfo.Init();

                if (m_ltPlayerRankInfo != null && m_uiLogic.MoudlePlay.RoleInfo != null)
                {
                    // Find returns the first row with a matching RoleId; later rows with the same
                    // id are ignored.
                    CUnionInvadeRankInfo info = m_ltPlayerRankInfo.Find(p => p.RoleId == m_uiLogic.MoudlePlay.RoleInfo.RoleId);
                    if (info == null)
                    {
                        m_objSelfRankInfo.SetSelfWithNoData();
                    }
                    else
                    {
                        m_objSelfRankInfo.SetData(info);
                    }

                }
                else
                {
                    m_objSelfRankInfo.SetSelfWithNoData();
                }

            }

        }

        /// <summary>
        /// Reuses a recycled cell from CellQueue when one is queued, otherwise loads the row prefab
        /// under the list control. A cell without UiUnionInvadeRankListItem is removed and null is
        /// returned. Reused cells are initialised again and get the data for _nIndex.
        /// </summary>
        GameObject SetupObj(int _nIndex)
        {
            GameObject go = null;

            if (m_uiListControl != null && m_uiListControl.CellQueue.Count > 0)
            {
                go = m_uiListControl.CellQueue.Dequeue();
            }

            if (go == null && m_uiListControl != null)
            {
                go = m_uiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/UnionIntrusionBossSettlement_listmodel.prefab", m_uiListControl.transform);
            }

            if (go != null)
            {
                UiUnionInvadeRankListItem panel = go.GetComponent<UiUnionInvadeRankListItem>();

                if (panel == null)
                {
                    m_uiLogic.RemovePanel(go);
                    return null;
                }

                panel.UiLogic = UiLogic;
                panel.Init();
                panel.SetData(m_ltPlayerRankInfo[_nIndex]);
            }

            return go;
        }

        /// <summary>
        /// Each model is destroyed, its handler removed and its field nulled, so calling this again
        /// does nothing.
        /// </summary>
        void ReleaseModels()
        {
            if (m_aCarSpriteModel != null)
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

        }

        /// <summary>
        /// TryGetValue leaves MountData null when the id is unknown. In that case, or when the
        /// mount has no HD model, the role is shown alone on the host instead.
        /// </summary>
        void LoadMountModel(int id)
        {
            AData<MountBaseData>.Dict.TryGetValue(id, out MountData);

            if (m_uiModelHost != null && MountData != null && MountData.modHD != null)
            {
                GameObject modelHost = m_uiModelHost;
                // The host is scaled evenly by mod_ui_size times 70; for example, mod_ui_size 0.5
                // gives a local scale of (35, 35, 35).
                modelHost.transform.localScale = new Vector3(MountData.mod_ui_size*70, MountData.mod_ui_size*70, MountData.mod_ui_size*70);
                 
                m_aCarSpriteModel = new CSpriteModel();
                m_aCarSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Session;
                m_aCarSpriteModel.EventOnModelFinish += OnModelFinish;
                m_aCarSpriteModel.Create("mount", MountData.modHD, false, 20);

                // Only the mount is attached to the host here; the role is added later by
                // OnModelFinish, under the mount's rider attachment.
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aCarSpriteModel, modelHost.transform, true);
            }
            else if (m_uiModelHost != null)
            {
                // Cleared so that OnRoleModelFinish does not play a riding animation for a role
                // shown without a mount.
                MountData = null;
                ShowRoleInfo(m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.Avatar, m_uiModelHost.transform, true);
            }
        }

        /// <summary>
        /// Places the role on the mount's rider attachment with OnlyRole false, so the role follows
        /// the mount and is not attached to the UI manager separately. When the mount has no rider
        /// attachment, no role is shown.
        /// </summary>
        void OnModelFinish()
        {
            if (m_uiLogic.BossContendResultInfo != null)
            {
                Transform tran = m_aCarSpriteModel.GetAttachment(TAttachmentType.TAT_RIDER);

                if (tran != null)
                {
                    ShowRoleInfo(m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.Avatar, tran, false);
                }

            }

        }

        /// <summary>
        /// The loaded model is stored in m_aRoleSpriteModel within the condition. It gets the
        /// parent's layer and is fitted to the parent before its finish handler runs. When OnlyRole
        /// is true, the role is also attached to the UI manager itself, which is the path used when
        /// there is no mount.
        /// </summary>
        public void ShowRoleInfo(CAvatar avatar, Transform parent, bool OnlyRole)
        {

            if ((m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, avatar, null, -1, E_Sex.E_Sex_Boy, false)) != null)
            {
                m_aRoleSpriteModel.EventOnModelFinish += OnRoleModelFinish;
                m_aRoleSpriteModel.ChangeLayer(parent.gameObject.layer);
                m_aRoleSpriteModel.RootFitTo(parent, true);
            }

            if (OnlyRole && m_aRoleSpriteModel != null)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(m_uiLogic, m_aRoleSpriteModel, parent, true);
            }
        }

        /// <summary>
        /// On the mount path the animation name is "drivestand" plus the two-digit mount type; for
        /// example, mountType 3 gives "drivestand03". The pet effect is applied on both paths.
        /// </summary>
        void OnRoleModelFinish()
        {
            if (m_uiLogic != null && MountData != null)
            {
                m_aRoleSpriteModel.AnimatorPlay("drivestand" + MountData.mountType.ToString("00"));
            }

            SetPetModel();
        }

        /// <summary>
        /// A GpModelId of 0 means no pet. Otherwise the pet data is looked up, then the source
        /// entry keyed by its nPetModelHight, and that source path is added to the role as an art
        /// effect. Nothing is added if either lookup misses.
        /// </summary>
        void SetPetModel()
        {
            if (m_uiLogic.BossContendResultInfo == null || m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo == null)
            {
                return;
            }

            if (m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.GpModelId == 0)
            {
                return;
            }

            PetInfoData petdata = null;
            AData<PetInfoData>.Dict.TryGetValue(m_uiLogic.BossContendResultInfo.MvpCRoleShowInfo.GpModelId, out petdata);

            if (m_aRoleSpriteModel != null && petdata != null)
            {
                SourceData sourcedata = null;
                if (AData<SourceData>.Dict.TryGetValue(petdata.nPetModelHight, out sourcedata))
                {
                    m_aRoleSpriteModel.AddArtEffect(sourcedata.SourcePath);
                }
            }
        }

        private void OnClickExitBtn(GameObject go)
        {
            m_uiLogic.Exit();
        }

        private void OnClickAwardBtn(GameObject go)
        {
            //打开奖励界面
            m_uiLogic.OpenMulitItemWnd();
        }


    }

}
