/*
 * Shows the current union war season's reward items and a pet model. SetUp asks the play module
 * for the current season id and looks up its config. For each of two item tables it destroys the
 * panels from an earlier call, creates one small-item prefab per reward id, initializes it and
 * lays the table out again. UpdateShow loads the season's award pet under the model mount point,
 * and Hide and Release destroy it; Release also clears both item lists. The pet's art effects are
 * added only once the model reports it has finished loading, and their paths are kept so the same
 * effects can be removed before the model is destroyed.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;

namespace Assets.Scripts.UI.UiUnion.UnionWar
{
    public class UiUnionWarParticipationAwardPanel : UiUnionWarSeasonAwardParPanel
    {
        [SerializeField]
        [Tooltip("模型挂点")]
        private Transform m_uiPetModelPoint;

        [SerializeField]
        [Tooltip("段位奖励table挂点")]
        private UITable m_uiAwardTable;

        [SerializeField]
        [Tooltip("滑动条")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("季前赛奖励table挂点")]
        private UITable m_uiPreseasonAwardTable;

        private List<GameObject> m_ltGameAwardPanel;
        private List<GameObject> m_ltPreseasonAwardPanel;
        /// <summary>
        /// Rotation of the mount point, captured just before a model is attached and put back when
        /// that model is destroyed.
        /// </summary>
        Quaternion aModelQuaternion = Quaternion.identity;

        private CSpriteModel m_aPetModel;
        
        /// <summary>
        /// Stays null on the first SetUp if the season id is missing from the config; then no items
        /// are built and LoadModel does nothing.
        /// </summary>
        private UnionWarSeasonConfigData curSeason;

        /// <summary>
        /// The effect paths last passed to AddArtEffect, kept so DestroyPetModel removes exactly
        /// those effects; cleared back to null once they are removed.
        /// </summary>
        private string[] arrEffectPath;

        /// <summary>
        /// Pet whose effects OnModelFinish plays; it is assigned after AddPetModel returns.
        /// </summary>
        private PetInfoData m_aPetData;

        public override void SetUp(UiUnionWarSeasonRewardLogic aUiLogic)
        {
            base.SetUp(aUiLogic);

            int season = 0;
            int stage = 0;
            m_aUiLogic.m_iMoudlePlay.LogicUnionWar.GetCurUnionWarSesaonID(ref season,ref stage);

            // If the id is absent, curSeason is not reset and keeps whatever an earlier SetUp
            // stored.
            if (AData<UnionWarSeasonConfigData>.Dict.ContainsKey(season))
            {
                this.curSeason = AData<UnionWarSeasonConfigData>.Dict[season];
            }

            if(this.m_uiAwardTable!=null&& this.curSeason!=null) {
                int[] awardList = this.curSeason.unionReward_Preseason;
                if(awardList!=null) {

                    GameObject goPanelMedal;
                    UiCommonSmallItemPanel uiCommonSmallItemPanel;

                    // Removes the panels of any previous SetUp, so calling SetUp again replaces
                    // the items instead of stacking them.
                    ToolsForUI.ClearObjList(ref m_ltGameAwardPanel,m_aUiLogic);

                    m_ltGameAwardPanel = new List<GameObject>();
                    // One panel per reward id; an empty array leaves the table empty, but
                    // Reposition below still runs.
                    for(int ii = 0, max = awardList.Length; ii < max; ii++) {
                        goPanelMedal = this.m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",this.m_uiAwardTable.transform);
                        if(goPanelMedal!=null) {
                            uiCommonSmallItemPanel = goPanelMedal.GetComponent<UiCommonSmallItemPanel>();
                            if(uiCommonSmallItemPanel != null) {
                                uiCommonSmallItemPanel.gameObject.SetActive(true);

                                // The logic is assigned before Init and SetupData, so the panel
                                // already has it when it is initialized and filled.
                                uiCommonSmallItemPanel.UiLogic = this.m_aUiLogic;
                                uiCommonSmallItemPanel.Init();

                                uiCommonSmallItemPanel.SetupData(awardList[ii]);

                                uiCommonSmallItemPanel.AddClickEvent(this.m_aUiLogic.m_iMoudlePlay,this.m_aUiLogic);
                            }

                            // The object is tracked even when it lacks the component, so
                            // ClearObjList still removes it later.
                            m_ltGameAwardPanel.Add(goPanelMedal);
                        }
                    }
                }
                // Lays out the children added above; it runs whenever the table and season exist,
                // even if the reward array was null.
                this.m_uiAwardTable.Reposition();
            }

            // Same build as above, for the preseason table and its own panel list.
            if(this.m_uiPreseasonAwardTable != null && this.curSeason != null) {
                int[] awardList = this.curSeason.unionReward_Preseason;
                if(awardList != null) {

                    GameObject goPanelMedal;
                    UiCommonSmallItemPanel uiCommonSmallItemPanel;

                    ToolsForUI.ClearObjList(ref m_ltPreseasonAwardPanel,m_aUiLogic);

                    m_ltPreseasonAwardPanel = new List<GameObject>();
                    for(int ii = 0, max = awardList.Length; ii < max; ii++) {
                        goPanelMedal = this.m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab",this.m_uiPreseasonAwardTable.transform);
                        if(goPanelMedal != null) {
                            uiCommonSmallItemPanel = goPanelMedal.GetComponent<UiCommonSmallItemPanel>();
                            if(uiCommonSmallItemPanel != null) {
                                uiCommonSmallItemPanel.gameObject.SetActive(true);

                                uiCommonSmallItemPanel.UiLogic = this.m_aUiLogic;
                                uiCommonSmallItemPanel.Init();

                                uiCommonSmallItemPanel.SetupData(awardList[ii]);

                                uiCommonSmallItemPanel.AddClickEvent(this.m_aUiLogic.m_iMoudlePlay,this.m_aUiLogic);
                            }

                            m_ltPreseasonAwardPanel.Add(goPanelMedal);
                        }
                    }
                }

                this.m_uiPreseasonAwardTable.Reposition();
            }
        }

        public override void UpdateShow()
        {
            base.UpdateShow();
            // LoadModel runs on every UpdateShow; AddPetModel destroys any existing model first,
            // so repeated calls replace the pet rather than add another.
            LoadModel();
        }
        public override void Hide()
        {
            ReleaseModel();
            base.Hide();
        }

        public override void Release()
        {
            // The model goes first, then both item lists, before the base release.
            ReleaseModel();

            ToolsForUI.ClearObjList(ref m_ltGameAwardPanel,m_aUiLogic);
            ToolsForUI.ClearObjList(ref m_ltPreseasonAwardPanel,m_aUiLogic);

            base.Release();
        }


        private void LoadModel()
        {
            if (this.curSeason == null)
                return;

            // An unknown awardPetId leaves no model shown and m_aPetData unchanged.
            if(AData<PetInfoData>.Dict.TryGetValue(curSeason.awardPetId,out var data))
            {
                AddPetModel(data);
                this.m_aPetData = data;
            }
        }
        private void ReleaseModel()
        {
            DestroyPetModel();
        }

        private void DestroyPetModel()
        {
            if(m_aPetModel != null) {
                if(m_uiPetModelPoint != null) {
                    // Restores the rotation saved in AddPetModel.
                    m_uiPetModelPoint.rotation = aModelQuaternion;
                }
                if(arrEffectPath != null) {
                    for(var ii = 0; ii < arrEffectPath.Length; ii++) {
                        // Effects are removed from the model before the model itself is destroyed.
                        m_aPetModel.DelArtEffect(arrEffectPath[ii]);
                    }
                    arrEffectPath = null;
                }
                // Drops the load handler so a late finish event cannot reach a destroyed model.
                m_aPetModel.EventOnModelFinish = null;
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
        }

        private void AddPetModel(PetInfoData aPetInfoData)
        {
            if(m_uiPetModelPoint == null)
                return;

            DestroyPetModel();

            if(m_uiPetModelPoint != null) {
                // Saves the current rotation so DestroyPetModel can put it back.
                aModelQuaternion = m_uiPetModelPoint.rotation;
            }

            m_aPetModel = new CSpriteModel(null);

            m_aPetModel.EventOnModelFinish += OnModelFinish;

            m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Temporary;

            SourceData aSourceData;

            // The model prefab comes from the SourceData entry keyed by nPetModelHight; without
            // one, the CSpriteModel exists but is never created or attached.
            if(AData<SourceData>.Dict.TryGetValue(aPetInfoData.nPetModelHight, out aSourceData)
                && aSourceData!=null) {
                m_aPetModel.Create("PetModel",aSourceData.SourcePath,true,20);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic,m_aPetModel,m_uiPetModelPoint,true);
            }
        }

        private void OnModelFinish()
        {
            // The handler unsubscribes only once the model has a body, so an earlier finish event
            // leaves it subscribed for a later one.
            if(m_aPetModel != null && m_aPetModel.HaveBody) {
                m_aPetModel.EventOnModelFinish -= OnModelFinish;
                if(m_aPetData != null) {
                    PlayEffect(m_aPetData);
                }
            }
        }

        /// <summary>
        /// Stores the effect array even when it is null and skips null or empty paths; m_aPetModel
        /// must already exist, as it does when OnModelFinish calls this.
        /// </summary>
        public void PlayEffect(PetInfoData aPetModel)
        {
            if(aPetModel != null) {
                string[] tmpEffectPath = aPetModel.arrPetModelHightEffectPath;
                arrEffectPath = tmpEffectPath;
                if(tmpEffectPath != null) {
                    for(var ii = 0; ii < tmpEffectPath.Length; ii++) {
                        if(!string.IsNullOrEmpty(tmpEffectPath[ii])) {
                            m_aPetModel.AddArtEffect(tmpEffectPath[ii],0,Vector3.zero,false);
                        }
                    }
                }
            }
        }
    }
}
