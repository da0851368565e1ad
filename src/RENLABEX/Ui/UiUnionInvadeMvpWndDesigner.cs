/*
 * Shows the union invasion results window. On open it picks win or loss art and result text from
 * the player's side, shows the MVP's name, union, power and model, and fills a ranked list of
 * attackers or defenders. Init wires the buttons, both toggles and the list control's cell
 * factory. ShowFinished then runs SetPage, which reads InvadeResultInfo and BattleInfo from the
 * window logic, and toggle changes rebuild the list and the player's own rank row. The MVP model
 * loads in stages: the mount first, then the role fitted to the mount's attach point, then the
 * riding animation and pet effect once the role finishes.
 */
using Bomber;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInvadeMvpWndDesigner : NGUIDesignerBase
    {
        //============================================编辑器公开参数，具体设定请在NGUIDesignerEditor.cs脚本进行编辑！！！

        [SerializeField]
        [Header("胜利失败")]
        private UITexture m_uiVictoryTexture = null;

        [SerializeField]
        [Header("胜利失败底图")]
        private UITexture m_uiVictoryBgTexture = null;

        [SerializeField]
        [Header("入侵排行")]
        public UIToggle invadeToggle = null;

        [SerializeField]
        [Header("防守排行")]
        public UIToggle defendToggle = null;

        [SerializeField]
        [Header("排行类型（击杀数或伤害值）")]
        private UILabel m_uiRankType = null;

        [SerializeField]
        [Header("ScrollView")]
        private UIScrollView m_uiScrollView = null;

        [SerializeField]
        [Header("列表Listcontrol")]
        private RENLABEXListControl m_uiListControl = null;

        [SerializeField]
        [Header("模型挂点（摩托车+人）")]
        private GameObject m_uiModelHost = null;

        [SerializeField]
        [Header("只有人模型挂点")]
        private GameObject m_uiRoleModelHost = null;

        [SerializeField]
        [Header("MVP名字")]
        private UILabel m_uiMvpName = null;

        [SerializeField]
        [Header("MVP的公会名字")]
        private UILabel m_uiMvpUnionName = null;

        [SerializeField]
        [Header("MVP战斗力")]
        private UILabel m_uiMvpFightPoint = null;

        [SerializeField]
        [Header("自己的排名")]
        private UiUnionInvadeRankListItem m_objSelfRankInfo = null;

        [SerializeField]
        [Header("奖励按钮")]
        private GameObject m_ObjAwardBtn = null;

        [SerializeField]
        [Header("离开按钮")]
        private GameObject m_ObjExitBtn = null;

        [SerializeField]
        [Header("离开倒计时")]
        private UILabel m_uiLeaveLabel = null;

        [SerializeField]
        [Header("本次活动结果Label")]
        private UILabel m_uiResultLabel = null;
        //============================================ Member.

        private List<CUnionInvadeRankInfo> m_ltPlayerRankInfo;
        /// <summary>
        /// Cast from UiLogic in Init; every method below reads battle and result data through it,
        /// so Init must run before ShowFinished or any toggle event.
        /// </summary>
        private UiUnionInvadeMvpWndLogic m_uiLogic;

        private CSpriteModel m_aCarSpriteModel = null;     // 座驾模型
        private CSpriteModel m_aRoleSpriteModel = null;    // 角色模型
        /// <summary>
        /// Set by LoadMountModel, and cleared when the role is shown without a mount or on Release;
        /// OnRoleModelFinish plays the riding idle only while it is non-null.
        /// </summary>
        private MountBaseData MountData;

        //============================================Methods from BomberUiPanel.

        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionInvadeMvpWndLogic;

            ToolsForUI.AddClickEvent(m_ObjAwardBtn, OnClickAwardBtn);
            ToolsForUI.AddClickEvent(m_ObjExitBtn, OnClickExitBtn);

                      
            if (this.invadeToggle != null)
            {
                // Removing before adding keeps a single handler on each toggle if Init runs again
                // on the same panel.
                EventDelegate.Remove(this.invadeToggle.onChange, OnToggleChange);
                EventDelegate.Add(invadeToggle.onChange, OnToggleChange);
            }

            if (this.defendToggle != null)
            {
                EventDelegate.Remove(this.defendToggle.onChange, OnToggleChange);
                EventDelegate.Add(this.defendToggle.onChange, OnToggleChange);
            }
            
            if (m_uiListControl != null)
            {
                // The list control scrolls this view and asks SetupObj for each cell it needs, so
                // RefreshList depends on this wiring being in place.
                m_uiListControl.m_uiScrollView = m_uiScrollView;
                m_uiListControl.EventSetupObj = SetupObj;
               
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            SetPage();
        
            base.ShowFinished();
        }

        public override void Release()
        {
            if (this.invadeToggle != null)
            {
                EventDelegate.Remove(this.invadeToggle.onChange, OnToggleChange);
            }

            if (this.defendToggle != null)
            {
                EventDelegate.Remove(this.defendToggle.onChange, OnToggleChange);
            }
            MountData = null;
            this.m_ltPlayerRankInfo = null;
            // Models are destroyed and their finish handlers detached, so no model callback
            // reaches this panel after release.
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

        //============================================Funcs.

        private void SetPage()
        {
            // Without a result nothing is set, so the award button, art, labels and list stay as
            // they are in the prefab.
            if (m_uiLogic.InvadeResultInfo == null)
            {
                
                return;
            }

            if (m_uiLeaveLabel != null)
            {
                CTools.SetActive(m_uiLeaveLabel.gameObject, false); // 倒计时 现在和联盟宣战结算界面的版式保持一致了
            }

            // The award button is shown only for at least one item award; a null list and an empty
            // list both hide it.
            if ((m_uiLogic.InvadeResultInfo.LtItemAward != null) && (m_uiLogic.InvadeResultInfo.LtItemAward.Count > 0))
            {
                CTools.SetActive(m_ObjAwardBtn, true);
            }
            else
            {
                CTools.SetActive(m_ObjAwardBtn, false);
            }

            int nAssetId; // 胜利图片
            // The background starts as the win image and is swapped only for a defender loss, so
            // attackers always get the default background and one fixed headline image.
            int nBgAssetId = 91204198; // 胜利底图
            int nResltId;

            // 守 方
            if (m_uiLogic.BattleInfo.eUnionInvadeSide == E_UnionInvadeSide.E_DEFENCE_UNION_SIDE)
            {
                if (m_uiLogic.InvadeResultInfo.IsDefendWin)
                {
                    nAssetId = 91204200; // 胜利
                }
                else
                {
                    nAssetId = 91204202; // 失败
                    nBgAssetId = 91204199;
                }

                nResltId = 90052929;
            }

                // 攻 方
            else
            {
                nAssetId = 91204201;
                nResltId = 90052928;
            }
            SetTexture(m_uiVictoryTexture, nAssetId);
            SetTexture(m_uiVictoryBgTexture, nBgAssetId);
            // The result text id is chosen by side above and takes InvadeMoneyPercent as its
            // format argument.
            SetLabelText(m_uiResultLabel, CTools.GetTextByStrID(nResltId, m_uiLogic.InvadeResultInfo.InvadeMoneyPercent));

            if (m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo != null)
            {
                SetLabelText(m_uiMvpName, m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.RoleName);
                SetLabelText(m_uiMvpUnionName, m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.UnionName);
                SetLabelText(m_uiMvpFightPoint, m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.BattlePower.ToString());

                // Old models are released first so repeated SetPage calls do not stack models on
                // the hosts.
                ReleaseModels();
                // A non-zero MountId takes the mount path; with zero the role alone goes onto the
                // role-only host, and only if that host exists.
                if (m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.MountId != 0)
                {
                    // 摩托车
                    LoadMountModel(m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.MountId);
                }
                else if (m_uiRoleModelHost != null)
                {
                    // 只有人
                    ShowRoleInfo(m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.Avatar, m_uiRoleModelHost.transform, true);
                }
            }

            // 两个 Toggle
            if (m_uiLogic.BattleInfo.eUnionInvadeSide == E_UnionInvadeSide.E_ATTACK_UNION_SIDE)
            {
                // The toggle for the player's own side is switched on; the explicit RefreshList
                // below fills the list even when that toggle was already on.
                if (invadeToggle != null)
                {
                    invadeToggle.Set(true);
                }
            }
            else
            {
                if (defendToggle != null)
                {
                    defendToggle.Set(true);
                }
            }

            // 默认刷新入侵方列表
            RefreshList();
        }

        private void OnToggleChange()
        {
            RefreshList();
        }

        // 刷新列表
        private void RefreshList()
        {
            // Both toggles are needed to decide which list to show; if either is missing, the list
            // and self row are left unchanged.
            if ((invadeToggle == null) || (defendToggle == null))
            {
                return;
            }

            // 入侵
            if (invadeToggle.value == true)
            {
                m_ltPlayerRankInfo = m_uiLogic.InvadeResultInfo.LtAllInvadeInfos;
                SetLabelText(m_uiRankType, 90161393); //联盟入侵玩家
            }

                // 防守 
            else if (defendToggle.value == true)
            {
                m_ltPlayerRankInfo = m_uiLogic.InvadeResultInfo.LtAllGuardInfos;
                SetLabelText(m_uiRankType, 90161394); //联盟防守玩家
            }

            if (m_ltPlayerRankInfo != null)
            {
                // RefreshCellCount sizes the list to the entry count, and the control then asks
                // SetupObj for cells by index, so the count must match m_ltPlayerRankInfo.
                m_uiListControl.RefreshCellCount(m_ltPlayerRankInfo.Count, true, true);
            }

            // 自己的排名
            if (m_objSelfRankInfo != null)
            {
                // The self row shows the player's own entry only when the shown list belongs to
                // the player's side; for the other side it shows placeholders.
                if (GetIsShowSelfSide())
                {
                    if ((m_ltPlayerRankInfo != null) && (m_uiLogic.MoudlePlay.RoleInfo != null))
                    {
                        // Entries are matched by RoleId; a player missing from the list, or with
                        // no role info, gets the no-data row.
                        var item = m_ltPlayerRankInfo.Find(p => p.RoleId == m_uiLogic.MoudlePlay.RoleInfo.RoleId);
                        if (item == null)
                        {
                            m_objSelfRankInfo.SetSelfWithNoData();
                        }
                        else
                        {
                            m_objSelfRankInfo.SetData(item, false);
                        }
                    }
                    else
                    {
                        m_objSelfRankInfo.SetSelfWithNoData();
                    }
                }
                else
                {
                    // 空
                    m_objSelfRankInfo.SetAllHashTags();
                }
            }
        }

        /// <summary>
        /// Cell factory registered in Init. It reuses a queued cell when one exists, otherwise it
        /// builds one from the prefab under the list control, then binds the entry at _nIndex. A
        /// cell without UiUnionInvadeRankListItem is removed and null is returned.
        /// </summary>
        private GameObject SetupObj(int _nIndex)
        {
            GameObject objCell = null;

            //  从回收站捡
            if ((m_uiListControl != null) && (m_uiListControl.CellQueue.Count > 0))
            {
                objCell = m_uiListControl.CellQueue.Dequeue();
            }

            //  没有  new 
            if ((objCell == null) && (m_uiListControl != null))
            {
                objCell = m_uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/unionIntrusionSettlement_listmodel.prefab", m_uiListControl.transform);
            }

            if (objCell != null)
            {
                UiUnionInvadeRankListItem itemLogic = objCell.GetComponent<UiUnionInvadeRankListItem>();
                if (itemLogic == null)
                {
                    m_uiLogic.RemovePanel(objCell);
                    return null;
                }

                // Reused and new cells alike are re-initialised with this panel's logic before
                // their data is set, so a recycled cell shows the new entry.
                itemLogic.UiLogic = UiLogic;
                itemLogic.Init();

                itemLogic.SetData(this.m_ltPlayerRankInfo[_nIndex], false);
            }

            return objCell;
        }

        /// <summary>
        /// Compares the shown list with the player's side. For example, an attacker with the invade
        /// toggle on gives true == true, so true, while a defender on the same toggle gives true ==
        /// false, so false. Without the invade toggle it returns false.
        /// </summary>
        private bool GetIsShowSelfSide()
        {
            if (invadeToggle == null)
            {
                return false;
            }

            // ture 显示入侵  false 显示防守
            bool isInvadeTog = invadeToggle.value;
            // ture 攻方  false 守方
            bool isMyGroup = (m_uiLogic.BattleInfo.eUnionInvadeSide == E_UnionInvadeSide.E_ATTACK_UNION_SIDE);

            bool ret = isInvadeTog == isMyGroup;
            return ret;
        }
        
        /// <summary>
        /// Destroys each model that is present, detaches its finish handler and nulls the field, so
        /// later loads start from empty fields.
        /// </summary>
        private void ReleaseModels()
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
        /// Loads the mount model; the role is added in OnModelFinish once the mount is ready.
        /// Without a mount model the role goes alone onto the role-only host.
        /// </summary>
        private void LoadMountModel(int id)
        {
            // 座驾
            AData<MountBaseData>.Dict.TryGetValue(id, out MountData);
            // The mount path needs a host, mount data for the id and a model path. If any is
            // missing it falls back to the role alone and clears MountData, so no riding animation
            // is played.
            if ((m_uiModelHost != null) && (MountData != null) && (MountData.modHD != null))
            {
                GameObject go = m_uiModelHost;
                // The host is scaled evenly to the configured UI size times 70; a size of 1.5
                // gives 105 on each axis.
                go.transform.localScale = new Vector3(MountData.mod_ui_size * 70, MountData.mod_ui_size * 70, MountData.mod_ui_size * 70);
                m_aCarSpriteModel = new CSpriteModel();
                m_aCarSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.INSTANCE;
                // The finish handler is added before Create, so the role is loaded onto the mount
                // once the mount is ready.
                m_aCarSpriteModel.EventOnModelFinish += OnModelFinish;
                m_aCarSpriteModel.Create("mount", MountData.modHD);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aCarSpriteModel, go.transform, true);
            }
            else if (m_uiRoleModelHost != null)
            {
                MountData = null;
                ShowRoleInfo(m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.Avatar, m_uiRoleModelHost.transform, true);
            }
        }

        /// <summary>
        /// Runs when the mount model is ready: the role model is fitted to the mount's first attach
        /// point, and no role is shown if that point is absent.
        /// </summary>
        private void OnModelFinish()
        {

            // 加载人模型
            if (m_uiLogic.InvadeResultInfo != null)
            {
                Transform ts = m_aCarSpriteModel.GetAttachment(TAttachmentType.const_mount_0);
                if (ts != null)
                {
                    ShowRoleInfo(m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.Avatar, ts, false);
                }
            }
        }

        public void ShowRoleInfo(CAvatar avatar, Transform parent, bool OnlyRole)
        {
            // The field is overwritten without releasing an earlier model; SetPage calls
            // ReleaseModels before any load path reaches here.
            m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, avatar, null, -1, E_Sex.E_Sex_Girl);
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.EventOnModelFinish += OnRoleModelFinish;
                m_aRoleSpriteModel.ChangeLayer(parent.gameObject.layer);
                m_aRoleSpriteModel.RootFitTo(parent, true);
            }
            
            // Only a standalone role is attached through the UI manager; on a mount the role is
            // only fitted to the mount's attach point.
            if (OnlyRole && m_aRoleSpriteModel != null)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(m_uiLogic, m_aRoleSpriteModel, parent, true);
            }
        }

        /// <summary>
        /// Once the role is ready it plays the riding idle, but only when a mount is loaded. The
        /// clip name ends in the mount type as two digits, so type 3 gives drivestand03. The pet
        /// effect is added in both cases.
        /// </summary>
        void OnRoleModelFinish()
        {
            if ((m_uiLogic != null) && (MountData != null))
            {
                m_aRoleSpriteModel.AnimatorPlay("drivestand" + MountData.mountType.ToString("00"), 1f); //播放摩托车 ui  待机动画  
            }
            SetPetModel();
        }

        /// <summary>
        /// Adds the MVP's pet as an art effect on the role model. GpModelId looks up the pet data,
        /// and its nPetModelHight id looks up the source path. A zero id, missing data or a missing
        /// role model adds nothing.
        /// </summary>
        void SetPetModel()
        {
            if ((m_uiLogic.InvadeResultInfo == null) || (m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo == null) || (m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.GpModelId == 0))
            {
               return ;
            }
            PetInfoData dataInfo = null;
            AData<PetInfoData>.Dict.TryGetValue(m_uiLogic.InvadeResultInfo.MvpCRoleShowInfo.GpModelId, out dataInfo);
            if ((m_aRoleSpriteModel != null) && (dataInfo != null))
            {
                SourceData sourDataInfo = null;
                AData<SourceData>.Dict.TryGetValue(dataInfo.nPetModelHight, out sourDataInfo);
                if (sourDataInfo != null)
                {
                    m_aRoleSpriteModel.AddArtEffect(sourDataInfo.SourcePath, 0, Vector3.zero);
                }
                
            }
        }
       
        // 离开按钮响应
        private void OnClickExitBtn(GameObject go)
        {
            m_uiLogic.Exit();
        }

        // 奖励按钮相应
        private void OnClickAwardBtn(GameObject go)
        {
            m_uiLogic.OpenMulitItemWnd();
        }
    }
}
