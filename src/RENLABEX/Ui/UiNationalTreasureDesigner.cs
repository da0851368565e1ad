/*
 * Drives the 3D side of a treasure panel. Once the panel has shown, it loads a cabinet model, then
 * spawns one pooled model for each valid entry in the play module's local treasure list and
 * parents each model to a cabinet mount point. The panel logic uses the events and delegates wired
 * in Init to select a treasure, pull it out for a close look, put it back, play animation states
 * and show a five-element inlay effect. m_ltTreasureModelIndexInfo links list positions to loaded
 * transforms and animators, and m_nCurSelecteTreasureIndex indexes into it. Release and
 * ReleaseTreasureContainer undo the wiring and return the pooled models and resources.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteCommon;
using LiteCommon.Package;
using LiteExtra;
using PathologicalGames;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiNationalTreasureDesigner : NGUIDesignerBase
    {
        [HeaderAttribute("新增宝藏的隐藏挂点index")]
        public int nHidePosIndex = 10;
        [SerializeField]
        [Tooltip("模型挂点")]
        private Transform m_trsModRoot;
        [SerializeField]
        [Tooltip("宝藏镶嵌界面五行特效")]
        private UiEffectLoadPanel m_uiEffectTreasureInlay;
        //系统宝藏库数据
        private List<CTreasureModelIndexInfo> m_ltTreasureModelIndexInfo = new List<CTreasureModelIndexInfo>();
        /// <summary>
        /// Cabinet model; its HostModel carries the container component once loading finishes.
        /// </summary>
        private CSpriteModel m_aSpriteModelContainer;

        private UiNationalTreasureLogic m_iLogic;
        /// <summary>
        /// Treasure currently pulled out of the cabinet for checking. It is null while the cabinet
        /// view is shown, and CheckTreasureInfo compares against it so that checking the same
        /// treasure again does nothing.
        /// </summary>
        private CTreasureModelIndexInfo m_iCurTreasureInfo = null;
        /// <summary>
        /// Stays null until OnTreasureContainerLoaded runs, so code that reparents into its
        /// attachments checks it first or logs and stops.
        /// </summary>
        private UiNationalTreasureCompTreasureContainerModel m_compTreasureContainer = null;
        /// <summary>
        /// Created on the first check and reused afterwards; it holds the checked treasure apart
        /// from the cabinet.
        /// </summary>
        private CSpriteModel m_iSpriteModelCurShowTreasure = null;
        /// <summary>
        /// A position in m_ltTreasureModelIndexInfo, not a treasure's nIndex. The value -1 means
        /// nothing is selected and makes TreasurePlayAni return early.
        /// </summary>
        private int m_nCurSelecteTreasureIndex = -1;

        #region "Logic Event Handler"
        /// <summary>
        /// The logic is taken from base.UiLogic only when it exists; without it no events fire and
        /// the delegates stay unset.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (null != base.UiLogic)
            {
                m_iLogic = (UiNationalTreasureLogic)base.UiLogic;
                m_iLogic.EventCheckNationalTreasure += CheckTreasureInfo;
                m_iLogic.EventSelectedNationalTreasureItem += ChangeToTreasuer;
                m_iLogic.delegateBackToContainer = BackToContainer;
                m_iLogic.delegateTreasurePlayAni = CurTreasurePlayAni;
                m_iLogic.delegateTreasureShowInlayEffect = ShowTreasureInlayEffect;
            }
        }

        /// <summary>
        /// Unhooks the logic before freeing effects and models so no callback reaches a
        /// half-released panel; base.Release runs last.
        /// </summary>
        public override void Release()
        {
            if (null != m_iLogic)
            {
                m_iLogic.EventCheckNationalTreasure -= CheckTreasureInfo;
                m_iLogic.EventSelectedNationalTreasureItem -= ChangeToTreasuer;
                m_iLogic.delegateBackToContainer = null;
                m_iLogic.delegateTreasurePlayAni = null;
                m_iLogic.delegateTreasureShowInlayEffect = null;
                m_iLogic = null;
            }
            ReleaseInlayEffect();
            ReleaseTreasureContainer();
            base.Release();
        }
        /// <summary>
        /// The cabinet is loaded only after the panel finishes showing, and before the logic opens
        /// its details view.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            LoadTreasureContainer();
            if (null != m_iLogic)
            {
                m_iLogic.OpenDetailsUI();
            }
        }
        #endregion
        //加载装宝藏的柜子
        void LoadTreasureContainer()
        {
            // Without a model root nothing is loaded, so no treasure models follow either.
            if (null == m_trsModRoot)
            {
                return;
            }
            // Clears any earlier cabinet, treasure records and pooled models so a second show
            // starts from an empty list.
            ReleaseTreasureContainer();
            if (null != m_aSpriteModelContainer)
            {
                m_aSpriteModelContainer.Destroy();
                m_aSpriteModelContainer = null;
            }
            // The rotation is reset so the cabinet faces the same way on every load.
            m_trsModRoot.transform.eulerAngles = new Vector3(0, 0, 0);
            m_aSpriteModelContainer = new CSpriteModel();
            m_aSpriteModelContainer.ResourcePersistType = ResourceManager.E_ResourcePersistType.Finish;
            // Subscribed before Create so the finish callback is not missed; that callback fetches
            // the container component and starts the treasure loads.
            m_aSpriteModelContainer.EventOnModelFinish += OnTreasureContainerLoaded;
            SourceData cSourceData = null;
            // The cabinet's source entry uses a fixed id. If the entry is absent, the error is
            // logged and no treasures load, because they are started from the finish callback.
            AData<SourceData>.Dict.TryGetValue(91101629, out cSourceData);
            if (null == cSourceData)
            {
                BLog.E("load sourcedata fail with id: " + 91101629);
                return;
            }
            m_aSpriteModelContainer.Create("AppraisaModel", cSourceData.SourcePath);
            if (null != m_aSpriteModelContainer)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModelContainer, m_trsModRoot);
            }
        }
        /// <summary>
        /// Runs when the cabinet model finishes loading. It must find the container component on
        /// the host model before treasures can be attached; otherwise it logs and stops.
        /// </summary>
        private void OnTreasureContainerLoaded()
        {
            if (null == m_aSpriteModelContainer || null == m_aSpriteModelContainer.HostModel)
            {
                return;
            }
            m_compTreasureContainer = m_aSpriteModelContainer.HostModel.GetComponent<UiNationalTreasureCompTreasureContainerModel>();
            if (null == m_compTreasureContainer)
            {
                BLog.E("get UiNationalTreasureCompTreasureContainerModel faile!!! ");
                return;
            }
            // The container is initialised with the logic before any treasure load starts, so its
            // attachments are ready when models arrive.
            m_compTreasureContainer.Init(m_iLogic);
            // 加载全部宝藏
            AttachAllTreasureToContainer();
        }
        /// <summary>
        /// Skips entries whose nModel is not positive or whose source path is missing. Each
        /// record's nIndex keeps its position in the source list, so gaps can appear: if entries 0,
        /// 2 and 3 are valid, list positions 0, 1 and 2 hold nIndex 0, 2 and 3.
        /// </summary>
        void AttachAllTreasureToContainer()
        {
            List<NationalTreasureData> ltNationalTreasureData = m_iLogic.MoudlePlay.NationalTreasureLogic.LtNationalTreasureLocal;
            if (null == ltNationalTreasureData)
            {
                BLog.E("there is no treasure data!!!");
                return;
            }
            m_ltTreasureModelIndexInfo.Clear();
            for (int i = 0; i < ltNationalTreasureData.Count; i++)
            {
                if (null == ltNationalTreasureData[i] || ltNationalTreasureData[i].nModel <= 0)
                {
                    BLog.E("treasuer data is null or model is null!!!");
                    continue;
                }
                SourceData cSourceData = null;
                AData<SourceData>.Dict.TryGetValue(ltNationalTreasureData[i].nModel, out cSourceData);
                if (null == cSourceData || string.IsNullOrEmpty(cSourceData.SourcePath))
                {
                    BLog.E("treasuer data is null or model is null or sourcePath is empty!!!");
                    continue;
                }
                {
                    // The record is added before the load is requested so OnTreasureModelLoaded
                    // can match it by path when the callback fires.
                    CTreasureModelIndexInfo infoItem = new CTreasureModelIndexInfo();
                    infoItem.nIndex = i;
                    infoItem.ani = null;
                    infoItem.transModel = null;
                    infoItem.strModelPath = cSourceData.SourcePath;
                    m_ltTreasureModelIndexInfo.Add(infoItem);
                }
                RENLABEX.Engine.ResourceManager.Instance.LoadResource(cSourceData.SourcePath, ResourceManager.E_ResourcePersistType.Finish, OnTreasureModelLoaded);
            }
        }
        //宝藏模型加载完成
        void OnTreasureModelLoaded(string strPath, UnityEngine.Object kObject)
        {
            // Each callback spawns one instance from the pool for the loaded path.
            Transform modelTransform = RENLABEX.Engine.ResourceManager.Instance.GetPooled(strPath, ResourceManager.E_ResourceTag.Temporary, default(Vector3), default(Quaternion));
            if (null == modelTransform)
            {
                BLog.E("spawn treasure fail from pool!!!");
                return;
            }
            // If the panel has closed or lost its logic during loading, the instance goes straight
            // back to the pool and the resource is released, so nothing stays parented to a closed
            // panel.
            if (null == base.UiLogic || !base.UiLogic.IsShowing)
            {
                RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Temporary, modelTransform);
                RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(strPath);
                return;
            }
            for (int i = 0; i < m_ltTreasureModelIndexInfo.Count; i++)
            {
                // Records with the same path are filled in list order. The first record without a
                // transform takes this instance, so two treasures that share a model each take the
                // instance from a separate callback.
                if (strPath == m_ltTreasureModelIndexInfo[i].strModelPath)
                {
                    if (null != m_ltTreasureModelIndexInfo[i].transModel)
                    {
                        continue;
                    }
                    CTreasureModelIndexInfo info = m_ltTreasureModelIndexInfo[i];
                    info.transModel = modelTransform;
                    info.ani = modelTransform.GetComponentInChildren<Animator>();
                    if (null == m_compTreasureContainer)
                    {
                        BLog.E("treasure index over containerAttachment Length or attachment is null!!!");
                        return;
                    }
                    // GetTransPosIndex sends treasures with nIndex 10 or above, or past the
                    // attachment count, to the hidden mount point.
                    modelTransform.parent = m_compTreasureContainer.m_ltTreasureAttachement[GetTransPosIndex(info.nIndex)];
                    // The local transform is reset so the model sits exactly on its mount point,
                    // whatever the pool left on it.
                    modelTransform.localScale = Vector3.one;
                    modelTransform.localPosition = Vector3.zero;
                    modelTransform.localEulerAngles = Vector3.zero;
                    return;
                }
            }
        }
        /// <summary>
        /// Selects a treasure from the list. The old selection returns to idle first, because
        /// m_nCurSelecteTreasureIndex still points at it when that call is made.
        /// </summary>
        void ChangeToTreasuer(int nTreasureIndex)        
        {
            CurTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState.eTreasureIdle);
            if (null == m_compTreasureContainer)
            {
                BLog.E("there is no treauserContainerComp!!");
                // Without the container component, the logic is told the selection animation has
                // finished so its flow is not left waiting.
                if (null != m_iLogic)
                {
                    m_iLogic.SelectedNationalTreasureAniPlayFinish();
                }
                return;
            }
            // FindIndex gives the list position whose record matches the treasure's nIndex, or -1
            // if none matches, which then turns animation calls into no-ops.
            m_nCurSelecteTreasureIndex = m_ltTreasureModelIndexInfo.FindIndex(x => x.nIndex == nTreasureIndex);
            CGameMaster.Instance.AudioPlay.Play(91901609, CLogicAudioPlay.AudioType.UI);
            m_compTreasureContainer.ChangeToTreasure(nTreasureIndex);
        }                         

        /// <summary>
        /// Pulls one treasure out of the cabinet for a close look; the previously checked treasure
        /// goes back to its mount point first.
        /// </summary>
        void CheckTreasureInfo(int nTreasureIndex)
        {
            if (null != m_iCurTreasureInfo)
            {
                if (m_iCurTreasureInfo.nIndex == nTreasureIndex)
                {
                    return;
                }
                if (null != m_iCurTreasureInfo.transModel)
                {
                    m_iCurTreasureInfo.transModel.parent = m_compTreasureContainer.m_ltTreasureAttachement[GetTransPosIndex(m_iCurTreasureInfo.nIndex)];
                    m_iCurTreasureInfo.transModel.localScale = Vector3.one;
                    m_iCurTreasureInfo.transModel.localPosition = Vector3.zero;
                    m_iCurTreasureInfo.transModel.localEulerAngles = Vector3.zero;
                }
                else
                {
                    BLog.E("CheckTreasureInfo error: transform is null with path: " + m_iCurTreasureInfo.strModelPath);
                }
            }
            m_iCurTreasureInfo = null;
            // Idle is played before the index is updated, so it reaches the previously selected
            // treasure; it also removes any inlay effect.
            CurTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState.eTreasureIdle);
            for (int i = 0; i < m_ltTreasureModelIndexInfo.Count; i++)
            {
                if (nTreasureIndex == m_ltTreasureModelIndexInfo[i].nIndex)
                {
                    m_nCurSelecteTreasureIndex = i;
                    m_iCurTreasureInfo = m_ltTreasureModelIndexInfo[i];
                    if (null == m_iSpriteModelCurShowTreasure)
                    {
                        m_iSpriteModelCurShowTreasure = new CSpriteModel();
                        m_iSpriteModelCurShowTreasure.Create("curShowTreasure");
                    }
                    if (null != m_iCurTreasureInfo.transModel)
                    {
                        m_iCurTreasureInfo.transModel.parent = m_iSpriteModelCurShowTreasure.TransRoot;
                        m_iCurTreasureInfo.transModel.localPosition = Vector3.zero;
                        m_iCurTreasureInfo.transModel.localScale = Vector3.one;
                        m_iCurTreasureInfo.transModel.localEulerAngles = Vector3.zero;
                        BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_iSpriteModelCurShowTreasure, m_trsModRoot);
                    }
                    else
                    {
                        BLog.E("CheckTreasureInfo error: transform is null with path: " + m_iCurTreasureInfo.strModelPath);
                    }
                    // The cabinet is detached, moved to z 9999 and deactivated so only the checked
                    // treasure is visible; BackToContainer reactivates it and attaches it again.
                    m_aSpriteModelContainer.TransRoot.parent = null;
                    m_aSpriteModelContainer.TransRoot.position = new Vector3(0, 0, 9999);
                    m_aSpriteModelContainer.TransRoot.gameObject.SetActive(false);
                    // The checking animation starts on the newly selected treasure, after the
                    // index has been updated.
                    CurTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState.eTreasureChecking);
                    return;
                }
            }
            BLog.E("cant find treasure with index: " + nTreasureIndex);
        }
        /// <summary>
        /// Undoes CheckTreasureInfo. The checked treasure goes back to its mount point, the cabinet
        /// is reactivated and attached under the model root again, and the inlay effect is removed.
        /// </summary>
        void BackToContainer()
        {
            if((m_iCurTreasureInfo != null )&& null != m_iCurTreasureInfo.transModel)
            {
                m_iCurTreasureInfo.transModel.parent = m_compTreasureContainer.m_ltTreasureAttachement[GetTransPosIndex(m_iCurTreasureInfo.nIndex)];
                m_iCurTreasureInfo.transModel.localScale = Vector3.one;
                m_iCurTreasureInfo.transModel.localPosition = Vector3.zero;
                m_iCurTreasureInfo.transModel.localEulerAngles = Vector3.zero;
            }
            m_iCurTreasureInfo = null;
            if (null != m_aSpriteModelContainer)
            {
                m_aSpriteModelContainer.TransRoot.gameObject.SetActive(true);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModelContainer, m_trsModRoot);
            }
            ReleaseInlayEffect();
        }
        /// <summary>
        /// Plays the state on the selected treasure. Any state other than inlay also removes the
        /// inlay effect, so the effect stays only while inlay is the last state played.
        /// </summary>
        void CurTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState eState)
        {
            TreasurePlayAni(m_nCurSelecteTreasureIndex, eState);
            if (eState != UiNationalTreasureLogic.ETreasureAniState.eTreasureInlay)
            {
                ReleaseInlayEffect();
            }
        }
        /// <summary>
        /// Out-of-range indices, including -1, do nothing. For the close-to-container state the
        /// models are rearranged before the clip plays. A missing animator is logged. Each handled
        /// state maps to one clip name, and states not in the switch play nothing.
        /// </summary>
        void TreasurePlayAni(int nTreasureIndex ,UiNationalTreasureLogic.ETreasureAniState eState)
        {
            if (nTreasureIndex < 0 || nTreasureIndex >= m_ltTreasureModelIndexInfo.Count)
            {
                return;
            }
            if (eState == UiNationalTreasureLogic.ETreasureAniState.eTreasureCloseToContainer)
            {
                ResetTreasureTransParent(nTreasureIndex);
            }
            CTreasureModelIndexInfo info = m_ltTreasureModelIndexInfo[nTreasureIndex];
            if (null == info.ani)
            {
                BLog.E("TreasurePlayAni error: select index ani is null.");
                return;
            }
            switch (eState)
            {
                case UiNationalTreasureLogic.ETreasureAniState.eTreasureIdle:
                    info.ani.Play("container_idle");
                    break;
                case UiNationalTreasureLogic.ETreasureAniState.eTreasureCloseToContainer:
                    info.ani.Play("container_closeto");
                    break;
                case UiNationalTreasureLogic.ETreasureAniState.eTreasureChecking:
                    info.ani.Play("check");
                    break;
                case UiNationalTreasureLogic.ETreasureAniState.eTreasureKeyEngrave:
                    info.ani.Play("strength");
                    break;
                case UiNationalTreasureLogic.ETreasureAniState.eTreasureInlay:
                    info.ani.Play("inlay");
                    break;
                case UiNationalTreasureLogic.ETreasureAniState.eTreasureChart:
                    info.ani.Play("chart_idle");
                    break;
            }
        }

        /// <summary>
        /// Resets the selection and releases the container component. It then returns each record's
        /// pooled transform and releases and unloads its path, destroys the show holder, empties
        /// the list and destroys the cabinet. LoadTreasureContainer calls it first, so a reload
        /// does not pile old models on top of new ones.
        /// </summary>
        void ReleaseTreasureContainer()
        {
            m_iCurTreasureInfo = null;
            m_nCurSelecteTreasureIndex = -1;
            if (null != m_compTreasureContainer)
            {
                m_compTreasureContainer.Release();
                m_compTreasureContainer = null;
            }            
            for (int i = 0; i < m_ltTreasureModelIndexInfo.Count; i++)
            {
                if (null == m_ltTreasureModelIndexInfo[i])
                {
                    continue;
                }
                m_ltTreasureModelIndexInfo[i].ani = null;
                if (null != m_ltTreasureModelIndexInfo[i].transModel)
                {
                    RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Temporary, m_ltTreasureModelIndexInfo[i].transModel);
                    m_ltTreasureModelIndexInfo[i].transModel = null;
                }
                // Release and unload run for every record, including records whose model never
                // arrived.
                RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(m_ltTreasureModelIndexInfo[i].strModelPath);
                RENLABEX.Engine.ResourceManager.Instance.UnLoadResource(m_ltTreasureModelIndexInfo[i].strModelPath);
            }
            if (null != m_iSpriteModelCurShowTreasure)
            {
                m_iSpriteModelCurShowTreasure.Destroy();
                m_iSpriteModelCurShowTreasure = null;
            }
            m_ltTreasureModelIndexInfo.Clear();
            if (null != m_aSpriteModelContainer)
            {
                m_aSpriteModelContainer.Destroy();
                m_aSpriteModelContainer.EventOnModelFinish -= OnTreasureContainerLoaded;
                m_aSpriteModelContainer = null;
            }
        }

        /// <summary>
        /// Looks up the five-element type in the floor effects of NationalTreasureConfigData. A
        /// missing type, or an effect id of zero or below, is logged and shows nothing.
        /// </summary>
        void ShowTreasureInlayEffect(int nFiveElementType)
        {
            if (null == m_uiEffectTreasureInlay)
            {
                BLog.E("EffectTreasureInlay attachment is null!");
                return;
            }
            if (NationalTreasureConfigData.Get().dicFiveElementsFloorEffects.ContainsKey(nFiveElementType))
            {
                int nEffectId = NationalTreasureConfigData.Get().dicFiveElementsFloorEffects[nFiveElementType];
                if(nEffectId <= 0)
                {
                    BLog.E("nFiveElementType`s effect id is null with type: " + nFiveElementType); 
                    return;
                }
                // The load handler is hooked before the effect id is set so that it can initialise
                // the effect's component with the logic when loading completes; ReleaseInlayEffect
                // unhooks it.
                m_uiEffectTreasureInlay.EventOnEffectLoadedNotifyPara += OnTreasureInlayEffectLoaded;
                m_uiEffectTreasureInlay.SetEffectIdAndParent(nEffectId , null , true);
            }
            else
            {
                BLog.E("can`t find FiveElementsFloorEffects data with type: " + nFiveElementType);
            }
        }

        void OnTreasureInlayEffectLoaded(Transform trans)
        {
            if(null == trans)
            {
                BLog.E("load treasure inlay effect is null!!!");
                return;
            }
            // Passing true includes inactive children, so the component is found even on a
            // disabled object inside the effect.
            UiNationalTreasureCompTreasureInlayEffect compInlayEffectScript = trans.GetComponentInChildren<UiNationalTreasureCompTreasureInlayEffect>(true);
            if(null == compInlayEffectScript)
            {
                BLog.E("can`t find UiNationalTreasureCompTreasureInlayEffect script!");
                return;
            }
            compInlayEffectScript.Init(m_iLogic);
        }
        /// <summary>
        /// Unhooks the load handler and removes the effect. It is called from Release,
        /// BackToContainer and every non-inlay animation state.
        /// </summary>
        void ReleaseInlayEffect()
        {
            if(null != m_uiEffectTreasureInlay)
            {
                m_uiEffectTreasureInlay.EventOnEffectLoadedNotifyPara -= OnTreasureInlayEffectLoaded;
                m_uiEffectTreasureInlay.RemoveUiEffect();
            }
        }
        /// <summary>
        /// Lays out all loaded models for the close-to-container state. The treasure at list
        /// position nTreasureIndex moves to the logic's nContanierPosIndex mount point. Other
        /// treasures with nIndex 10 or above, or whose own slot equals that mount point, go to
        /// nHidePosIndex so they do not overlap the moved treasure; the rest stay at their nIndex
        /// slot. Example: with nContanierPosIndex 3 and list position 0 selected, that treasure
        /// goes to slot 3, the one with nIndex 3 goes to slot 10 by default, and nIndex 5 stays at
        /// slot 5.
        /// </summary>
        void ResetTreasureTransParent(int nTreasureIndex)
        {
            if (null == m_compTreasureContainer || null == m_compTreasureContainer.m_ltTreasureAttachement)
            {
                return;
            }
            for (int i = 0, imax = m_ltTreasureModelIndexInfo.Count; i < imax; ++i)
            {
                CTreasureModelIndexInfo info = m_ltTreasureModelIndexInfo[i];
                if (null == info)
                {
                    continue;
                }
                var transTemp = info.transModel;
                if (null == transTemp)
                {
                    continue;
                }
                int nPosIndex = info.nIndex;
                if (nTreasureIndex == i)
                {
                    nPosIndex = m_iLogic.nContanierPosIndex;
                }
                else if (info.nIndex >= 10 || nPosIndex == m_iLogic.nContanierPosIndex)
                {                    
                    nPosIndex = nHidePosIndex;
                }
                transTemp.parent = m_compTreasureContainer.m_ltTreasureAttachement[nPosIndex];
                transTemp.localScale = Vector3.one;
                transTemp.localPosition = Vector3.zero;
                transTemp.localEulerAngles = Vector3.zero;
            }
        }
        //获取宝藏在容器内显示的挂点 若大于10则返回隐藏挂点
        public int GetTransPosIndex(int nTreasureIndex)
        {
            // Returns 0 until the container and its attachments exist. Example with 8 attachments:
            // nIndex 5 gives 5, while nIndex 9 (past the count) and nIndex 12 (10 or above) both
            // give nHidePosIndex. Callers index the attachment list with the result, so
            // nHidePosIndex must be a valid attachment index.
            if (null == m_compTreasureContainer || null == m_compTreasureContainer.m_ltTreasureAttachement)
            {
                return 0;
            }
            int attachmentMaxCount = m_compTreasureContainer.m_ltTreasureAttachement.Count;
            if (nTreasureIndex >= 10 || nTreasureIndex >= attachmentMaxCount)
            {
                return nHidePosIndex;
            }
            else
            {
                return nTreasureIndex;
            }
        }
        /// <summary>
        /// Links a treasure's position in the logic's local list (nIndex) to its model path, which
        /// OnTreasureModelLoaded matches on. It also holds the spawned transform and animator, both
        /// null until the model arrives.
        /// </summary>
        private class CTreasureModelIndexInfo
        {
            public int nIndex;
            public string strModelPath;
            public Transform transModel;
            public Animator ani;
        }
    }
}
