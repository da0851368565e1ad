/*
 * Shows the result window after a union battle: a win or loss image, both unions' names and
 * scores, the player's own rank row and the MVP's name, battle power and 3D model. It also shows
 * an enemy-to-own head count and a scrollable player ranking. ShowFinished copies the battle data
 * and own rank from the window logic, and SetPage fills every widget from that data. With a mount,
 * the MVP model is built as a chain: LoadMountModel loads the mount, OnModelFinish seats the role
 * on it, OnRoleModelFinish plays the drive pose and SetPetModel adds the pet effect; without a
 * mount the role is shown alone. The switch button toggles the list between all players and the
 * own union.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using UnityEngine;
    using ResourceManager = RENLABEX.Engine.ResourceManager;
    using LiteExtra;

    public class UiUnionWarMvpWndDesigner : NGUIDesignerBase
    {
        [Header("对阵展示")]
        [SerializeField]
        [Tooltip("胜利失败图")]
        private UITexture m_uiVictoryTexture;

        [SerializeField]
        [Tooltip("自己公会名")]
        private UILabel m_uiSelfUnionName;

        [SerializeField]
        [Tooltip("自己分数")]
        private UILabel m_uiSelfScore;

        [SerializeField]
        [Tooltip("敌方公会名")]
        private UILabel m_uiEnemyUnionName;

        [SerializeField]
        [Tooltip("敌方分数")]
        private UILabel m_uiEnemyScore;

        [SerializeField]
        [Tooltip("ScrollView")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("列表Listcontrol")]
        private RENLABEXListControl m_uiListControl;

        [SerializeField]
        [Tooltip("模型挂点（大车+人）")]
        private GameObject m_uiBigCarModelHost;

        [SerializeField]
        [Tooltip("模型挂点（摩托车+人）")]
        private GameObject m_uiModelHost;

        [SerializeField]
        [Tooltip("只有人模型挂点")]
        private GameObject m_uiRoleModelHost;

        [SerializeField]
        [Tooltip("MVP名字")]
        private UILabel m_uiMvpName;

        [SerializeField]
        [Tooltip("MVP战斗力")]
        private UILabel m_uiMvpFightPoint;

        [SerializeField]
        [Tooltip("奖励按钮")]
        private GameObject m_ObjAwardBtn;

        [SerializeField]
        [Tooltip("离开按钮")]
        private GameObject m_ObjExitBtn;

        [SerializeField]
        [Tooltip("置顶按钮")]
        private GameObject m_objGotoTop;

        [SerializeField]
        [Tooltip("切换按钮")]
        private GameObject m_objSwitchover;

        [SerializeField]
        [Tooltip("自己的排名")]
        private UiUnionWarDetailRankListItemPanel m_objSelfRankInfo;

        [SerializeField]
        [Tooltip("人数对比")]
        private UILabel m_uiNumberOfPeople;

        /// <summary>
        /// Which ranking the list shows; Init starts it at All and the switch button flips it.
        /// </summary>
        private ShowListType m_aShowListType;

        private UiUnionWarMVPWndLogic m_uiLogic;

        private UnionBattleEndInfo m_aUnionBattleEndInfo;

        private CUnionWarBattleInfo m_aBattleInfo;

        /// <summary>
        /// Rank within the player's own union, filled through the out parameter in ShowFinished and
        /// shown in the own row while the list shows only the own union.
        /// </summary>
        private int m_nSelfRankInMyUnion;

        private CUnionWarPlayerRankInfo m_aSelfRankInfo;

        private System.Collections.Generic.List<CUnionWarPlayerRankInfo> m_ltPlayerRankInfo;

        private CSpriteModel m_aCarSpriteModel;

        private CSpriteModel m_aRoleSpriteModel;

        private CSpriteModel m_aPetSpriteModel;

        /// <summary>
        /// Mount table entry of the MVP; SetPage clears it and LoadMountModel fills it, so
        /// OnRoleModelFinish can tell a mounted MVP from an unmounted one.
        /// </summary>
        private MountBaseData MountData;

        public override void Init()
        {
            m_uiLogic = UiLogic as UiUnionWarMVPWndLogic;

            if (m_uiLogic == null)
            {
                // Without the expected logic type, no button handler, list callback or base
                // initialisation is set up.
                return;
            }
            m_aShowListType = ShowListType.All;
            ToolsForUI.AddClickEvent(m_ObjAwardBtn, OnClickAwardBtn);
            ToolsForUI.AddClickEvent(m_ObjExitBtn, OnClickExitBtn);
            ToolsForUI.AddClickEvent(m_objGotoTop, OnClickGotoTopBtn);
            ToolsForUI.AddClickEvent(m_objSwitchover, OnClickSwitchoverBtn);

            if (m_uiListControl != null)
            {
                // The list control gets the scroll view and SetupObj as its row builder; the
                // handler is added with "+=" and removed again in Release.
                m_uiListControl.m_uiScrollView = m_uiScrollView;
                m_uiListControl.EventSetupObj += SetupObj;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            m_aUnionBattleEndInfo = m_uiLogic.BattleEndInfo;
            m_aBattleInfo = m_uiLogic.BattleInfo;
            m_aSelfRankInfo = m_uiLogic.GetSelfRankInfo(out m_nSelfRankInMyUnion);
            this.SetPage();
            base.ShowFinished();
        }
        private void ExitPage(object itarget)
        {
            // Stops the timed callbacks registered for this designer before the logic exits.
            TimeCallBack.StopAllSelf(this);
            m_uiLogic.Exit();
        }
        public override void Release()
        {
            m_aUnionBattleEndInfo = null;
            m_aBattleInfo = null;
            m_aSelfRankInfo = null;
            m_nSelfRankInMyUnion = 0;            

            if (m_uiListControl != null)
            {
                m_uiListControl.EventSetupObj -= SetupObj;
                // Every list object goes through OnReleaseList, which releases its row panel and
                // removes the object.
                m_uiListControl.Release(this.OnReleaseList);
            }

            if (m_objSelfRankInfo != null)
            {
                m_objSelfRankInfo.Release();
            }
            // Both models are destroyed and their finish handlers detached; the references are
            // cleared so the next show builds new models.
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
            base.Release();
        }

        private void OnReleaseList(GameObject aObj)
        {
            var item = aObj.GetComponent<UiUnionWarDetailRankListItemPanel>();
            if (item != null)
            {
                item.Release();
            }
            this.UiLogic.RemovePanel(aObj);
        }

        private GameObject SetupObj(int nIndex)
        {
            // nIndex is a zero-based index into the list that RefreshList selected.
            var aRankInfo = m_ltPlayerRankInfo[nIndex];
            GameObject aItem = null;
            if (m_uiListControl != null)
            {
                if (m_uiListControl.CellQueue.Count > 0)
                {
                    aItem = m_uiListControl.CellQueue.Dequeue();
                }
            }
            if (aItem == null)
            {
                aItem = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldSettlement_listmodel.prefab", m_uiListControl.transform);
            }
            if (aItem != null)
            {
                UiUnionWarDetailRankListItemPanel item = aItem.GetComponent<UiUnionWarDetailRankListItemPanel>();
                if (item != null)
                {
                    item.UiLogic = this.UiLogic;
                    item.Init();
                    // The shown rank is the position plus one, so index 0 is rank 1; list rows
                    // pass false, while the own row in SetPage passes true.
                    item.SetUp(aRankInfo, m_aBattleInfo.SelfUnionId, nIndex + 1, false);
                }
            }
            return aItem;
        }

        public void SetPage()
        {
            // Nothing is filled when either battle record is missing.
            if (m_aBattleInfo == null || m_aUnionBattleEndInfo == null)
            {
                return;
            }
            if (m_uiVictoryTexture != null)
            {
                // The battle counts as won when the winner's union id equals the own union id, and
                // that choice picks one of two texture ids.
                bool isWin = m_aUnionBattleEndInfo.WinUnionId == m_aBattleInfo.SelfUnionId;
                this.SetTexture(m_uiVictoryTexture, isWin ? 91203739 : 91203740);
            }
            if (m_uiSelfUnionName != null)
            {
                m_uiSelfUnionName.text = m_aBattleInfo.OwnerUnionName;
            }

            if (m_uiSelfScore != null)
            {
                m_uiSelfScore.text = m_aBattleInfo.OwnerBattlePoint.ToString();
            }

            if (m_uiEnemyUnionName != null)
            {
                m_uiEnemyUnionName.text = m_aBattleInfo.EnemyUnionName;
            }

            if (m_uiEnemyScore != null)
            {
                m_uiEnemyScore.text = m_aBattleInfo.EnemyBattlePoint.ToString();
            }

            if (m_objSelfRankInfo != null)
            {
                m_objSelfRankInfo.Init();
                m_objSelfRankInfo.SetUp(m_aSelfRankInfo, m_aBattleInfo.SelfUnionId, m_aSelfRankInfo.Rank, true);
            }

            // Cleared first, so a mount from an earlier show cannot trigger the drive animation
            // for an MVP without a mount.
            MountData = null;
            if (m_aUnionBattleEndInfo.MvpInfo != null)
            {
                if (m_uiMvpName != null)
                {
                    m_uiMvpName.text = m_aUnionBattleEndInfo.MvpInfo.Name;
                }

                if (m_uiMvpFightPoint != null)
                {
                    m_uiMvpFightPoint.text = m_aUnionBattleEndInfo.MvpInfo.NBattlePower.ToString();
                }
                // A mount id of 0 means no mount, so the role goes alone into the role host and,
                // because OnlyRole is true, is attached there directly.
                if (m_aUnionBattleEndInfo.MvpInfo.CurrMountId != 0)
                {
                    this.LoadMountModel(m_aUnionBattleEndInfo.MvpInfo.CurrMountId);
                }
                else
                {
                    this.ShowRoleInfo(m_aUnionBattleEndInfo.MvpInfo.Avatar, m_uiRoleModelHost.transform, true);
                }
            }
            if (m_uiNumberOfPeople != null)
            {
                int count = m_aUnionBattleEndInfo.LtAllRankList.Count;
                int count1 = m_aUnionBattleEndInfo.LtOwnerRankList.Count;
                // The enemy count is all players minus own players, enemy first: for example, 30
                // players with 12 in the own union give "18/12".
                m_uiNumberOfPeople.text = string.Format("敌我：{0}/{1}", count - count1, count1);              
            }
            this.RefreshList();
        }
        public void RefreshList()
        {
            if (m_aShowListType == ShowListType.All)
                m_ltPlayerRankInfo = m_aUnionBattleEndInfo.LtAllRankList;
            else
                m_ltPlayerRankInfo = m_aUnionBattleEndInfo.LtOwnerRankList;
            // The cell count is set for the chosen list before Refresh redraws it.
            m_uiListControl.RefreshCellCount(m_ltPlayerRankInfo.Count, true, true);
            m_uiListControl.Refresh();
        }


        //加载坐骑
        private void LoadMountModel(int id)
        {
            // For an id missing from the mount table, MountData stays null and neither the mount
            // nor its rider is shown, since the rider is only loaded from OnModelFinish.
            AData<MountBaseData>.Dict.TryGetValue(id, out MountData);
            if (this.m_uiModelHost != null && this.MountData != null && this.MountData.modHD != null)
            {
                GameObject aCarHost = m_uiModelHost;
                // The host is scaled uniformly by the mount's UI size times 70, for example 1.5
                // gives 105 on every axis.
                aCarHost.transform.localScale = new Vector3(MountData.mod_ui_size * 70f, MountData.mod_ui_size * 70f, MountData.mod_ui_size * 70f);

                m_aCarSpriteModel = new CSpriteModel();
                m_aCarSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Temp;
                // The handler is added before Create, so a finish raised during creation is still
                // received.
                m_aCarSpriteModel.EventOnModelFinish += OnModelFinish;
                m_aCarSpriteModel.Create("mount", MountData.modHD);
                BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, m_aCarSpriteModel, aCarHost.transform, true);
            }
        }


        private void OnModelFinish()
        {
            if (m_aUnionBattleEndInfo.MvpInfo != null)
            {
                // Once the mount is ready, the rider is fitted to its sit-pose attachment; the
                // foot mark id is zeroed on the MVP's own avatar object before the role loads.
                Transform host = m_aCarSpriteModel.GetAttachment(TAttachmentType.TAT_sitpose);
                m_aUnionBattleEndInfo.MvpInfo.Avatar.aFootMarkId = 0;
                this.ShowRoleInfo(m_aUnionBattleEndInfo.MvpInfo.Avatar, host);
            }
        }
        public void ShowRoleInfo(CAvatar avatar, Transform parent, bool OnlyRole = false)
        {
            // The role model takes its parent's layer and is fitted to the parent; only for
            // OnlyRole is it attached through the UI manager, because a rider already hangs from
            // the mount's attachment.
            this.m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, avatar, null);
            if (this.m_aRoleSpriteModel != null)
            {
                this.m_aRoleSpriteModel.EventOnModelFinish += this.OnRoleModelFinish;
                m_aRoleSpriteModel.ChangeLayer(parent.gameObject.layer);
                this.m_aRoleSpriteModel.RootFitTo(parent);
            }

            if (OnlyRole && this.m_aRoleSpriteModel != null)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(this.m_uiLogic, this.m_aRoleSpriteModel, parent, true);
            }
        }

        private void OnRoleModelFinish()
        {
            if (this.m_uiLogic != null && MountData != null)
            {
                // The pose name pads the mount type to two digits, for example type 3 gives
                // "drivestand03"; an unmounted role gets no animation call here.
                this.m_aRoleSpriteModel.AnimatorPlay("drivestand" + MountData.mountType.ToString("00"));
            }
            this.SetPetModel();
        }
        private void SetPetModel()
        {
            // A pet id of 0 means no pet; otherwise the pet entry leads to a source entry through
            // nPetModelHight, and a failed lookup at either step adds no effect.
            if (m_aUnionBattleEndInfo.MvpInfo.GhostPetModelId == 0)
            {
                return;
            }
            PetInfoData petItem = null;
            AData<PetInfoData>.Dict.TryGetValue(m_aUnionBattleEndInfo.MvpInfo.GhostPetModelId, out petItem);
            if (this.m_aRoleSpriteModel != null && petItem != null)
            {
                SourceData petSource_H = null;

                if (AData<SourceData>.Dict.TryGetValue(petItem.nPetModelHight, out petSource_H))
                {
                    this.m_aRoleSpriteModel.AddArtEffect(petSource_H.SourcePath, 0, Vector3.zero, false);
                }
            }

        }

        private void OnClickSwitchoverBtn(GameObject go)
        {
            // With the own-union list the own row shows the rank within the own union; switching
            // back to all players shows the overall rank.
            if (m_aShowListType == ShowListType.All)
            {
                m_aShowListType = ShowListType.Self;
                if (m_objSelfRankInfo != null)
                {
                    m_objSelfRankInfo.SetSelfRank(m_nSelfRankInMyUnion);
                }
            }
            else
            {
                m_aShowListType = ShowListType.All;
                if (m_objSelfRankInfo != null)
                {
                    m_objSelfRankInfo.SetSelfRank(m_aSelfRankInfo.Rank);
                }
            }
            this.RefreshList();
        }
        private void OnClickGotoTopBtn(GameObject go)
        {
            // Only Refresh is called; the cell count is not changed.
            if (m_uiListControl != null)
                m_uiListControl.Refresh();
        }
        private void OnClickExitBtn(GameObject go)
        {
            m_uiLogic.Exit();
        }
        private void OnClickAwardBtn(GameObject go)
        {
            m_uiLogic.OpenMulitItemWnd();
        }
    }
}
