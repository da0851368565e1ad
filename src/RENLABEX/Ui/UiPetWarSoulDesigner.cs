/*
 * Drives the pet war soul window: a scrolling pet list on the left, the selected pet's quality,
 * name, power and 3D model, and a table of soul hole panels on the right. Init stores the typed
 * logic. ShowFinished then wires the logic's callbacks, the PetLogic events and the button clicks.
 * When the logic reports a pet list update, the window picks the roots to show, selects the first
 * pet and fills the list. Selecting a pet rebuilds its model, a looping idle animation timer and
 * the right table, all tied to m_aSoulPetModel, which the event handlers match against. Release
 * unhooks the events and destroys the model and the panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Engine;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Each serialized button reference is null-checked in ShowFinished before its click handler is
    /// attached, so any button can be left unassigned in the inspector.
    /// </summary>
    public class UiPetWarSoulDesigner : NGUIDesignerBase
    {
        #region 界面绑定材料
        [SerializeField]
        [TooltipAttribute("有鬼宠根节点")]
        private GameObject m_uiHavePetRoot;
        [SerializeField]
        [TooltipAttribute("没有鬼宠根节点")]
        private GameObject m_uiNoPetRoot;


        [SerializeField]
        [TooltipAttribute("左侧宠物列表")]
        private RENLABEXListControl m_uiPetList;
        [SerializeField]
        [TooltipAttribute("宠物品质")]
        private UISprite m_uiPetQualityIcon;
        [SerializeField]
        [TooltipAttribute("宠物名字")]
        private UILabel m_uiPetName;
        [SerializeField]
        [Header("切换宠物的动画的开关")]
        private bool m_bPlayPetModelAnimation = true;
        [SerializeField]
        [TooltipAttribute("宠物模型的挂点")]
        private Transform m_uiPetModelPoint;
        [SerializeField]
        [TooltipAttribute("宠物战力")]
        private UILabel m_uiPetPower;
        [SerializeField]
        [TooltipAttribute("宠物战魂镶嵌列表")]
        private UITable m_uiPetWarSoulRightTable;

        [SerializeField]
        [TooltipAttribute("宠物的帮助按钮")]
        private GameObject m_uiBtnHelp;
        [SerializeField]
        [TooltipAttribute("战魂图鉴按钮")]
        private GameObject m_uiBtnTuJian;
        [SerializeField]
        [TooltipAttribute("战魂合成按钮")]
        private GameObject m_uiBtnCompound;
        [SerializeField]
        [TooltipAttribute("战魂背包按钮")]
        private GameObject m_uiBtnBackPack;
        /// <summary>
        /// RefreshCompoundBtn grays this sprite when the selected pet's template lists no souls.
        /// OnClickCompound uses the same arrPetSoul length test to decide whether to open the
        /// combine window.
        /// </summary>
        [SerializeField]
        [TooltipAttribute("合成按钮抽灰图片")]
        private RenlabexUISprite m_uiCompoundSprite;
        [SerializeField]
        [TooltipAttribute("打开已镶嵌战魂列表按钮")]
        private GameObject m_uiOpenXiangQianSoulListBtn;
        [SerializeField]
        [TooltipAttribute("图鉴按钮红点")]
        private GameObject m_uiFieldGuideBtnRedPoint;
        [SerializeField]
        [TooltipAttribute("背包按钮红点")]
        private GameObject m_uiBackPackBtnRedPoint;

        #endregion
        #region 数据
        /// <summary>
        /// Typed view of UiLogic, set in Init. The as-cast yields null for any other logic type,
        /// and Release then skips all of its cleanup.
        /// </summary>
        UiPetWarSoulLogic m_UiLogic;
        /// <summary>
        /// The currently selected pet. The power, level-up and hole-refresh handlers match incoming
        /// data against its petId, while SetUpObj compares list entries to it by reference to mark
        /// the selected cell.
        /// </summary>
        CPetWarSoulSpriteInfo m_aSoulPetModel;
        /// <summary>
        /// Live 3D model of the selected pet. AddPetModel recreates it and DestroyPetModel destroys
        /// it. The animation loop keeps re-arming only while this field is non-null.
        /// </summary>
        CSpriteModel m_aPetModel;
        string strEffectPath;

        /// <summary>
        /// One panel for each soul hole of the selected pet whose prefab loaded correctly.
        /// InitRightSoulProperty rebuilds it, and the event handlers search it by soul id or hole
        /// position.
        /// </summary>
        List<UiPetWarSoulXiangQianListModePanel> m_arrRightSoulXiangQianList;
        #endregion
        public override void Init()
        {
            m_UiLogic = this.UiLogic as UiPetWarSoulLogic;
            base.Init();
        }
   
        public override void ShowFinished()
        {
            base.ShowFinished();
            // The logic callbacks are assigned rather than added, so they replace earlier ones.
            // The PetLogic events below use += and are matched by -= in Release, so each
            // ShowFinished needs a Release or the handlers would run twice.
            m_UiLogic.OnSoulPetListUpdate = SetUpLeftPetList;
            m_UiLogic.OnRefreshPetSoulHole = RefreshPetSoulHoleView;
            m_UiLogic.MoudlePlay.PetLogic.EventUpdatePetSoulPower += UpdatePetSoulPower;
            m_UiLogic.MoudlePlay.PetLogic.EventPetSoulLevelUp += PetSoulLevelUp;
            m_UiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite += CompoundSoulRefreshRedPoint;
            m_UiLogic.MoudlePlay.PetLogic.EventDelegateWarSpriteBackResult += WarSpriteBackResult;

            if (m_uiBtnHelp != null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
            }
            if (m_uiBtnTuJian != null)
            {
                UIEventListener.Get(m_uiBtnTuJian).onClick = OnClickTuJian;
            }
            if (m_uiBtnCompound != null)
            {
                UIEventListener.Get(m_uiBtnCompound).onClick = OnClickCompound;
            }
            if (m_uiBtnBackPack != null)
            {
                UIEventListener.Get(m_uiBtnBackPack).onClick = OnClickBackPack;
            }
            if (m_uiOpenXiangQianSoulListBtn != null)
            {
                UIEventListener.Get(m_uiOpenXiangQianSoulListBtn).onClick = OnClickBuffView;
            }
        }
        /// <summary>
        /// The label is updated only when the event is for the selected pet. Power changes for
        /// other pets are picked up later, because SetUpSelectPetModel reads petSoulPower when that
        /// pet is selected.
        /// </summary>
        private void UpdatePetSoulPower(int petId, int power)
        {
            if (m_aSoulPetModel.petId == petId)
            {
                SetLabelText(m_uiPetPower, power.ToString());
            }
        }

        /// <summary>
        /// Writes the new level into the first right-table panel holding this soul id and redraws
        /// its description. The loop stops at the first match, so if two holes held the same
        /// soulSpriteId only the earlier one would change.
        /// </summary>
        private void PetSoulLevelUp(int soulId, int soulLevel)
        {
            UiPetWarSoulXiangQianListModePanel xqPanel = null;
            if (m_arrRightSoulXiangQianList != null)
            {
                for (int i = 0; i < m_arrRightSoulXiangQianList.Count; i++)
                {
                    xqPanel = m_arrRightSoulXiangQianList[i];
                    if (xqPanel != null && xqPanel.m_shInfo != null && xqPanel.m_shInfo.soulSpriteId == soulId)
                    {
                        xqPanel.m_shInfo.soulLevel = soulLevel;
                        xqPanel.RefreshSoulDesc();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 合成战魂刷新合成界面红点
        /// </summary>
        private void CompoundSoulRefreshRedPoint(int compoundSoulId)
        {
            // Refreshes the existing left cells in place instead of rebuilding them, so each cell
            // can show red point changes after a combine.
            InitPetList(true);

            UiPetWarSoulXiangQianListModePanel xqPanel = null;
            if (m_arrRightSoulXiangQianList != null)
            {
                for (int i = 0; i < m_arrRightSoulXiangQianList.Count; i++)
                {
                    xqPanel = m_arrRightSoulXiangQianList[i];
                    // Every LevelOpen hole panel gets its red point turned on, whichever soul was
                    // combined; compoundSoulId is never read.
                    if (xqPanel != null && xqPanel.m_shInfo != null && xqPanel.m_shInfo.PetSoulHoleOpenType == E_PetSoulHoleOpenType.LevelOpen)
                    {
                        xqPanel.OpenRedPoint(true);
                    }
                }
            }
        }
        /// <summary>
        /// 返还战魂，刷新红点
        /// </summary>
        /// <param name="backSoulId"></param>
        private void WarSpriteBackResult(int backSoulId)
        {
            // Only the left list is refreshed here; the right hole table keeps its current panels.
            InitPetList(true);
        }
        /// <summary>
        /// 帮助按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickHelp(GameObject go)
        {
            // Opens the shared explanation window with a fixed text id.
            m_UiLogic.MoudlePlay.UICommonExplainLogic.Open(95000144);
        }
        /// <summary>
        ///图鉴按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickTuJian(GameObject go)
        {
            m_UiLogic.MoudlePlay.PetLogic.UiPetWarSoulFieldGuideLogic.Open();
        }

        /// <summary>
        /// 战魂合成
        /// </summary>
        /// <param name="go"></param>
        private void OnClickCompound(GameObject go)
        {
            // Same test that leaves the compound sprite ungrayed in RefreshCompoundBtn, so a
            // grayed button does nothing when clicked.
            if (m_aSoulPetModel != null && m_aSoulPetModel.PetTempLate != null && m_aSoulPetModel.PetTempLate.arrPetSoul != null && m_aSoulPetModel.PetTempLate.arrPetSoul.Length > 0)
            {
                m_UiLogic.MoudlePlay.PetLogic.UiPetWarSoulCombineLogic.OpenByPetID(m_aSoulPetModel.petId);
            }
        }
        /// <summary>
        /// 战魂背包
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBackPack(GameObject go)
        {
            // The bag opens only once a pet with a template is selected, yet the selected pet is
            // not passed to it.
            if (m_aSoulPetModel != null && m_aSoulPetModel.PetTempLate != null)
            {
                m_UiLogic.MoudlePlay.PetLogic.UiPetWarSoulBackPackLogic.OpenBackPack();
            }
        }
        /// <summary>
        /// 镶嵌战魂列表buff
        /// </summary>
        /// <param name="go"></param>
        private void OnClickBuffView(GameObject go)
        {
            m_UiLogic.MoudlePlay.PetLogic.UiPetWarSoulBuffViewLogic.OpenAllBuffList();
        }

        #region 左侧宠物列表
        /// <summary>
        /// The logic calls this when its pet list changes. Selection and root visibility are
        /// settled before the list is sized, so SetUpObj can already highlight the newly selected
        /// pet.
        /// </summary>
        private void SetUpLeftPetList()
        {
            if (m_UiLogic != null)
            {
                InitPetParam();
                InitPetList();
            }
        }
        /// <summary>
        /// The cell setup callback is assigned again on every call. For example, bRefresh false
        /// (the first fill) gives RefreshCellCount(count, true, true), while bRefresh true gives
        /// RefreshCellCount(count, false, false) followed by Refresh(true). The event handlers use
        /// the second form.
        /// </summary>
        public void InitPetList(bool bRefresh = false) {
            if (m_uiPetList != null) {
                m_uiPetList.EventSetupObj = SetUpObj;
                m_uiPetList.RefreshCellCount(m_UiLogic.PetWarSoulSpriteInfoList.Count, !bRefresh, !bRefresh);
                if (bRefresh) {
                    m_uiPetList.Refresh(bRefresh);
                }
            }
        }

        /// <summary>
        /// 判断左侧列表界面是否展现
        /// </summary>
        private void InitPetParam()
        {
            // A non-empty list selects the first pet on every update and replaces any earlier
            // choice. A null or empty list shows the no-pet root, and passing null leaves the old
            // model and selection in place because SetUpSelectPetModel returns at once on null.
            if (m_UiLogic.PetWarSoulSpriteInfoList != null && m_UiLogic.PetWarSoulSpriteInfoList.Count > 0)
            {
                CommonDesigner.SetObjectVisable(m_uiHavePetRoot, true);
                CommonDesigner.SetObjectVisable(m_uiNoPetRoot, false);

                //默认展示第一只宠物
                SetUpSelectPetModel(m_UiLogic.PetWarSoulSpriteInfoList[0]);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiHavePetRoot, false);
                CommonDesigner.SetObjectVisable(m_uiNoPetRoot, true);

                SetUpSelectPetModel(null);
            }
        }
        /// <summary>
        /// Returns the cell for list index nIndex. A queued cell is reused when there is one;
        /// otherwise the prefab is created under the list. Returns null if creation fails or the
        /// prefab lacks the panel component. Any exception, such as an index past the list end, is
        /// logged with the index and list count, and the partial cell is removed.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject obj = null;
            try
            {

                if (m_uiPetList.CellQueue.Count > 0)
                {
                    obj = m_uiPetList.CellQueue.Dequeue();
                }
                else
                {
                    obj = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostWindow_PetListModel.prefab", m_uiPetList.transform);
                }
                if (obj == null)
                {
                    return null;
                }
                UiPetWarSoulListModelPanel aPanel = obj.GetComponent<UiPetWarSoulListModelPanel>();
                if (aPanel == null)
                {
                    this.UiLogic.RemovePanel(obj);
                    return null;
                }
                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();


                // OnClickPetModel is passed as the click callback, so clicking a cell drives
                // selection.
                aPanel.SetUp(m_UiLogic.PetWarSoulSpriteInfoList[nIndex], OnClickPetModel);

                // Reference comparison: only the exact object stored as the selection marks a cell
                // as selected.
                if (m_UiLogic.PetWarSoulSpriteInfoList[nIndex] == m_aSoulPetModel)
                {
                    aPanel.SetUpSelectToggleShow();
                }

                aPanel.transform.localPosition = Vector3.zero;
            }
            catch (Exception e)
            {
                Debug.LogError("  nIndex: " + nIndex + "  m_UiLogic.PetWarSoulSpriteInfoList.length:" + m_UiLogic.PetWarSoulSpriteInfoList.Count + "\n" + e);
                if (obj != null)
                {
                    this.UiLogic.RemovePanel(obj);
                    obj = null;
                }
            }
            return obj;
        }

        private void OnClickPetModel(CPetWarSoulSpriteInfo aSoulPetModel, UiPetWarSoulListModelPanel panel)
        {
            // Clicking the already selected pet, matched by petId, is ignored, so the model and
            // right table are not rebuilt.
            if (aSoulPetModel == null ||
                (m_aSoulPetModel != null && aSoulPetModel.petId == m_aSoulPetModel.petId))
            {
                return;
            }

            SetUpSelectPetModel(aSoulPetModel);
        }
        #endregion



        #region 选中的战魂宠物模型信息

        /// <summary>
        /// Null input returns before anything changes. Otherwise the pet is stored first. With no
        /// template, only a white quality icon is set, and the name, model, power and table stay
        /// from the previous pet. With a template, these are updated in order: quality, name,
        /// model, power, the right table, then the compound button.
        /// </summary>
        public void SetUpSelectPetModel(CPetWarSoulSpriteInfo aSoulPetModel)
        {
            if (aSoulPetModel == null)
            {
                return;
            }

            m_aSoulPetModel = aSoulPetModel;

            bool bEmpty = (aSoulPetModel == null) || (aSoulPetModel.PetTempLate == null);
            if (bEmpty)
            {
                this.SetPetQuality(m_uiPetQualityIcon, E_Quality.E_Quality_White, E_PetQualityState.QualityIcon);
                return;
            }
            this.SetPetQuality(m_uiPetQualityIcon, (E_Quality)aSoulPetModel.PetTempLate.nPetQuality, E_PetQualityState.QualityIcon);
            UpdateName();
            AddPetModel(aSoulPetModel);
            SetLabelText(m_uiPetPower, aSoulPetModel.petSoulPower.ToString());
            InitRightSoulProperty();

            RefreshCompoundBtn();
        }

        /// <summary>
        /// Gray unless the selected template has at least one arrPetSoul entry. For example, an
        /// array of length 0 grays the button and one of length 2 ungrays it.
        /// </summary>
        private void RefreshCompoundBtn() {
            if (m_uiCompoundSprite != null && m_aSoulPetModel.PetTempLate != null && m_aSoulPetModel.PetTempLate.arrPetSoul != null) {
                if (m_aSoulPetModel.PetTempLate.arrPetSoul.Length > 0) {
                    m_uiCompoundSprite.gray = false;
                }
                else {
                    m_uiCompoundSprite.gray = true;
                }
            }
            else {
                m_uiCompoundSprite.gray = true;
            }
        }
        /// <summary>
        /// The name text is formatted by the template's quality, so with no template the label is
        /// left untouched.
        /// </summary>
        public void UpdateName()
        {
            if (m_aSoulPetModel == null || m_aSoulPetModel.PetTempLate == null)
            {
                return;
            }
            if (m_uiPetName != null)
            {
                m_uiPetName.text = TxtData.GetItemNameFormatedByQuality(m_aSoulPetModel.PetTempLate.nPetQuality, m_aSoulPetModel.PetName);
            }
        }
        #region 模型 、模型动画、特效
        /// <summary>
        /// Tears down the previous model and its timer first. It then creates a persistent model
        /// from the SourceData entry keyed by nPetModelHight and attaches it under the model point.
        /// If no entry exists, no model is attached, but the animation timer still starts.
        /// </summary>
        private void AddPetModel(CPetWarSoulSpriteInfo aSoulPetModel)
        {
            if (m_uiPetModelPoint == null)
            {
                return;
            }

            DestroyPetModel();

            //记录模型的旋转
            if (m_uiPetModelPoint != null)
            {
                // Saved so that DestroyPetModel can restore the model point's rotation before the
                // next model is shown.
                aModelQuaternion = m_uiPetModelPoint.rotation;
            }

            m_aPetModel = new CSpriteModel(null);
            // OnModelFinish plays the template effects once the body has loaded, then unsubscribes
            // itself.
            m_aPetModel.EventOnModelFinish += OnModelFinish;
            m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Perpetual;

            SourceData aSourceData = null;
            if (SourceData.Dict.TryGetValue(aSoulPetModel.PetTempLate.nPetModelHight, out aSourceData) &&
                (aSourceData != null))
            {
                m_aPetModel.Create("PetModel", aSourceData.SourcePath, true, 20);
                BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, m_aPetModel, m_uiPetModelPoint);
            }

            #region 切换宠物的时候播放动画
            if (m_bPlayPetModelAnimation)
            {
                // objPlayPetAnimation is the owner key for the timer, and DestroyPetModel stops
                // every callback registered under it.
                TimeCallBack.BeginForNormalCallBack(objPlayPetAnimation, PetConfigData.Get().nPetPlayEffectTime, PlayPetAnimation);
            }
            #endregion
        }

        object objPlayPetAnimation = new object();
        /// <summary>
        /// Triggers Stand01 for random index 0 and Stand02 for index 1; any other index triggers
        /// nothing. Each run schedules the next after nPetPlayEffectTime while a model exists, so
        /// the loop lasts until DestroyPetModel stops the timer and clears the model.
        /// </summary>
        private void PlayPetAnimation(object iTarget)
        {
            //依靠随机数播放动作
            if (m_aPetModel != null && m_aPetModel.HaveBody)
            {
                string strName = null;
                PetPlayEffectRandom aRandom = PetConfigData.Get().aPlayFacerand;
                if (aRandom != null)
                {
                    int r = aRandom.GetPlayRandomValueIndex();
                    switch (r)
                    {
                        case 0:
                            {
                                strName = "Stand01";
                                break;
                            }
                        case 1:
                            {
                                strName = "Stand02";
                                break;
                            }
                    }
                }
                if (!string.IsNullOrEmpty(strName))
                {
                    m_aPetModel.AnimatorSetTrigger(strName);
                }
            }

            //循环播放动作
            // It re-arms while the body is still loading, too.
            if (m_aPetModel != null)
            {
                TimeCallBack.BeginForNormalCallBack(objPlayPetAnimation, PetConfigData.Get().nPetPlayEffectTime, PlayPetAnimation);
            }
        }

        /// <summary>
        /// The event may fire before the body exists. In that case the handler stays subscribed and
        /// acts on a later firing.
        /// </summary>
        private void OnModelFinish()
        {
            if (m_aPetModel != null && m_aPetModel.HaveBody)
            {
                m_aPetModel.EventOnModelFinish -= OnModelFinish;
                if (m_aSoulPetModel != null)
                {
                    PlayEffect(m_aSoulPetModel);
                }
            }
        }

        /// <summary>
        /// Adds each non-empty effect path from the template to m_aPetModel at the origin. It uses
        /// the current model, not one tied to aPetModel, so a live model must exist.
        /// </summary>
        public void PlayEffect(CPetWarSoulSpriteInfo aPetModel)
        {
            if (aPetModel != null && aPetModel.PetTempLate != null)
            {
                string[] effects = aPetModel.PetTempLate.arrPetModelHightEffectPath;
                if (effects != null)
                {
                    for (int i = 0; i < effects.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(effects[i]))
                        {
                            m_aPetModel.AddArtEffect(effects[i], 0, new Vector3(0f, 0f, 0f), false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rotation of the model point captured before each model is created. It stays identity
        /// until the first capture.
        /// </summary>
        Quaternion aModelQuaternion = Quaternion.identity;
        /// <summary>
        /// Order matters. The timer stops first so PlayPetAnimation cannot re-arm against a dying
        /// model. Then the selected pet's audio stops, the rotation is restored, and the finish
        /// event is cleared before Destroy so no OnModelFinish stays attached.
        /// </summary>
        private void DestroyPetModel()
        {
            TimeCallBack.StopAllSelf(objPlayPetAnimation);
            if (m_aSoulPetModel != null)
            {
                m_aSoulPetModel.StopPetAudio();
            }
            if (m_aPetModel != null)
            {
                if (m_uiPetModelPoint != null)
                {
                    //重新设置模型的旋转信息
                    m_uiPetModelPoint.rotation = aModelQuaternion;
                }
                if (!string.IsNullOrEmpty(strEffectPath))
                {
                    m_aPetModel.DelArtEffect(strEffectPath);
                    strEffectPath = null;
                }
                m_aPetModel.EventOnModelFinish = null;
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
        }
        #endregion

        #region 右侧已镶嵌的战魂列表
        /// <summary>
        /// Removes the old hole panels and builds one for each entry of the selected pet's
        /// petSoulHoleInfo. Entries whose prefab fails or lacks the panel component are skipped, so
        /// this list can be shorter than the hole list and the indices need not line up. Reposition
        /// runs once, after all panels are added.
        /// </summary>
        private void InitRightSoulProperty()
        {
            if (m_uiPetWarSoulRightTable != null)
            {
                ToolsForUI.ClearPanelList(ref m_arrRightSoulXiangQianList, this.UiLogic);

                m_arrRightSoulXiangQianList = new List<UiPetWarSoulXiangQianListModePanel>();
                {
                    GameObject panelObj = null;
                    UiPetWarSoulXiangQianListModePanel panelType = null;
                    List<CPetWarSoulHoleInfo> aItems = m_aSoulPetModel.petSoulHoleInfo;
                    for (int i = 0; i < aItems.Count; i++)
                    {
                        panelObj = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostWindow_GhostModel.prefab", m_uiPetWarSoulRightTable.transform);
                        if (panelObj == null)
                        {
                            continue;
                        }
                        panelType = panelObj.GetComponent<UiPetWarSoulXiangQianListModePanel>();
                        if (panelType == null)
                        {
                            this.UiLogic.RemovePanel(panelObj);
                            continue;
                        }
                        panelType.UiLogic = this.UiLogic;
                        panelType.SetUp(aItems[i]);

                        m_arrRightSoulXiangQianList.Add(panelType);
                    }
                    m_uiPetWarSoulRightTable.Reposition();
                }
            }
        }

        #endregion

        /// <summary>
        /// 刷新镶嵌孔位（关闭镶嵌窗口打开，关闭镶嵌窗口打开,升级宠物成功）
        /// 1、选中宠物刷新镶嵌孔位，2、左侧列表刷新(当前宠物的镶嵌孔位)
        /// </summary>
        /// <param name="isOpenLock">是否是光线炫耀效果</param>
        /// <param name="targetSoulHoleInfo"></param>
        private void RefreshPetSoulHoleView(bool isOpenLock, CPetWarSoulHoleInfo targetSoulHoleInfo)
        {
            // A null target returns before the panels, the selected pet or the left list are
            // touched.
            if (targetSoulHoleInfo == null)
            {
                return;
            }

            UiPetWarSoulXiangQianListModePanel xqPanel = null;
            if (m_arrRightSoulXiangQianList != null)
            {
                for (int i = 0; i < m_arrRightSoulXiangQianList.Count; i++)
                {
                    xqPanel = m_arrRightSoulXiangQianList[i];
                    // Holes match on both petId and soulPos. The matching panel gets the new info
                    // and, when isOpenLock is set, the unlock effect; every other panel is set up
                    // again from its own stored info.
                    if (xqPanel != null && xqPanel.m_shInfo != null && xqPanel.m_shInfo.petId == targetSoulHoleInfo.petId && xqPanel.m_shInfo.soulPos == targetSoulHoleInfo.soulPos)
                    {
                        xqPanel.SetUp(targetSoulHoleInfo);

                        if (isOpenLock)
                        {
                            xqPanel.SetPlayOpenLockEffect();
                        }
                    }
                    else
                    {
                        xqPanel.SetUp(xqPanel.m_shInfo);
                    }
                }
            }

            //刷新镶嵌孔位的时候，要更新宠物信息
            if (m_UiLogic.MoudlePlay.PetLogic.PetWarSoulSpriteInfoList != null)
            {
                for (int i = 0; i < m_UiLogic.MoudlePlay.PetLogic.PetWarSoulSpriteInfoList.Count; i++)
                {
                    // Swaps the stored selection for the logic list's current object with the same
                    // petId, so the reference test in SetUpObj highlights the right cell on the
                    // next refresh.
                    if (m_UiLogic.MoudlePlay.PetLogic.PetWarSoulSpriteInfoList[i].petId == m_aSoulPetModel.petId)
                    {
                        m_aSoulPetModel = m_UiLogic.MoudlePlay.PetLogic.PetWarSoulSpriteInfoList[i];
                        break;
                    }
                }
            }

            //刷新左侧的宠物列表
            InitPetList(true);
        }
        #endregion


        #region 释放资源
        /// <summary>
        /// Cleanup runs only when Init produced a typed logic. The events added in ShowFinished are
        /// removed, and OnSoulPetListUpdate is cleared so that a later list update does not call
        /// into this released window.
        /// </summary>
        public override void Release()
        {
            base.Release();

            if (m_UiLogic != null)
            {
                // The model is destroyed before the selection is dropped, because DestroyPetModel
                // stops the selected pet's audio through m_aSoulPetModel.
                DestroyPetModel();

                m_aSoulPetModel = null;

                ToolsForUI.ClearPanelList(ref m_arrRightSoulXiangQianList, this.UiLogic);

                m_UiLogic.OnSoulPetListUpdate = null;
                m_UiLogic.MoudlePlay.PetLogic.EventUpdatePetSoulPower -= UpdatePetSoulPower;
                m_UiLogic.MoudlePlay.PetLogic.EventPetSoulLevelUp -= PetSoulLevelUp;
                m_UiLogic.MoudlePlay.PetLogic.EventCombinePetWarSprite -= CompoundSoulRefreshRedPoint;
                m_UiLogic.MoudlePlay.PetLogic.EventDelegateWarSpriteBackResult -= WarSpriteBackResult;
                if (m_uiPetList != null)
                {
                    // Each cell held by the list control is handed to ReleaseListControl.
                    m_uiPetList.Release(ReleaseListControl);
                }
            }
        }
        #endregion


        /// <summary>
        /// Releases the cell's pet panel component when it has one, then removes the GameObject
        /// through the logic in either case.
        /// </summary>
        void ReleaseListControl(GameObject aObj)
        {
            UiPetWarSoulListModelPanel aPetPanel = aObj.GetComponent<UiPetWarSoulListModelPanel>();
            if (aPetPanel != null) {
                aPetPanel.Release();
            }
            m_UiLogic.RemovePanel(aObj);
        }
    }
}
