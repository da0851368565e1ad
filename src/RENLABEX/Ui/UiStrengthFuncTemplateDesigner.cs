/*
 * Runs a strengthening screen for one function template. When shown, it reads the function info
 * and builds the title art, one panel per component slot, the skill and property rows and a
 * combat-power label, then selects the first component. Selecting a component fills a next-level
 * property preview and an action area with buttons, a slider or a notice, plus the items the
 * action consumes. Upgrade and advance clicks check item counts and send a request. The reply
 * comes through RefreshStrengthenAction, which Init subscribes to and Release unsubscribes from,
 * and HandleStrengthReturn then patches each section instead of rebuilding the screen. Init must
 * run before ShowFinished, because it fetches the function info that every other method reads.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using DFuncTemplateStrengthenData = LiteExtra.AData<RENLABEX.Data.FuncTemplateStrengthenData>;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// The logic class supplies the template ids and prefab paths. This designer creates the child
    /// panels, keeps them in the lists below and clears them in Release.
    /// </summary>
    public class UiStrengthFuncTemplateDesigner : NGUIDesignerBase {
        [Header("主题")]
        [SerializeField]
        [Header("主题名")]
        private UILabel m_lbTitle = null;
        [SerializeField]
        [Header("2D展示texture")]
        private UITexture m_stxTitle = null;
        [SerializeField]
        [Header("3D模型挂点")]
        private Transform m_trsTitle = null;
        [SerializeField]
        [Header("主题特效挂点")]
        private GameObject m_goTitleEffectAttachment = null;

        /// <summary>
        /// Slots are filled in order with the ids from arrModuleIdGroup, and filling stops when
        /// either runs out. Extra slots stay empty and extra ids get no panel.
        /// </summary>
        [Header("强化组件挂点列表")]
        [SerializeField]
        [Header("强化组件挂点")]
        private List<GameObject> m_ltObjCompAttachement = null;

        [Header("消耗")]
        [SerializeField]
        [Header("消耗物品Table")]
        private UITable m_tbConsume = null;
        [SerializeField]
        [Header("升级按钮")]
        private GameObject m_goUpgrade = null;
        [SerializeField]
        [Header("升阶按钮")]
        private GameObject m_goProcess = null;
        [SerializeField]
        [Header("升阶进度条")]
        private UISlider m_UpGradeSlider = null;
        [SerializeField]
        [Header("未解锁或满级显示文本")]
        private UILabel m_lbNotice = null;

        [Header("属性和技能")]
        [SerializeField]
        [Header("组件名字")]
        private UILabel m_lbCompName = null;
        [SerializeField]
        [Header("属性和技能信息table")]
        private UITable m_tbProperties = null;
        [SerializeField]
        [Header("属性ScrollView")]
        private UIScrollView m_proScrollView = null;
        [SerializeField]
        [Header("技能容器")]
        private GameObject m_goSkillContainer = null;
        [SerializeField]
        [Header("技能table")]
        private UITable m_tbSkills = null;

        [Header("战力")]
        [SerializeField]
        [Header("战力")]
        private UILabel m_lbFights = null;

        [SerializeField]
        [Header("帮助按钮")]
        private GameObject m_objHelpBtn = null;

        [SerializeField]
        [Header("强化进阶特效")]
        private Transform m_strengthEffect = null;
        /// <summary>
        /// Cast of UiLogic made in Init. It provides the system and function template ids and the
        /// prefab paths for component, property, skill and consume rows.
        /// </summary>
        private UiStrengthFuncTemplateLogic m_uiLogic = null;
        /// <summary>
        /// Fetched once in Init and read by every show and refresh method afterwards.
        /// </summary>
        private CTemplateStrengthenFunctionInfo m_infoFunction = null;
        /// <summary>
        /// 3D title model. It is destroyed in ReleaseTilteInfo before any replacement is created,
        /// so at most one exists at a time.
        /// </summary>
        private CSpriteModel m_aModel = null;
        private List<UiStrengthCompPanel> m_ltStrengthCompPanel = null;
        private List<UiFuncTemplateSkillModelPanel> m_ltSkillPanel = null;
        /// <summary>
        /// Each row keeps CurVal, the value already awarded, and AddVal, the gain at the selected
        /// component's next level. Rows are matched by PropId.
        /// </summary>
        private List<UiFuncTemplatePropertyModelPanel> m_ltPropPanel = null;
        private List<UiCommonSmallItemPanel> m_ltConsumeItemPanel = null;

        /// <summary>
        /// Sum of all component levels at the last title draw. The upgrade refresh compares against
        /// it so the title only reloads when the sum changes.
        /// </summary>
        private int m_nCompTotalLv = 0;
        /// <summary>
        /// Running combat-power value, kept as a float. ShowFightsInfo sets it from all awarded
        /// properties and each successful upgrade adds to it, so fractions are not lost between
        /// increments even though the label shows an integer.
        /// </summary>
        private float m_fTotalFights = 0;
        /// <summary>
        /// Paths of the art currently shown. An equal path skips reloading, and ReleaseTilteInfo
        /// empties both to force the next load.
        /// </summary>
        private string m_strShowing2DPath = string.Empty;
        private string m_strShowing3DPath = string.Empty;
        /// <summary>
        /// 0 means nothing is selected. OnClickComp ignores a click on the id stored here, so
        /// resetting to 0 lets the next selection go through.
        /// </summary>
        private int m_nSelectedCompId = 0;  // 当前被选中的组件id

        #region BomberUI
        /// <summary>
        /// Null until Init has fetched the info.
        /// </summary>
        public CTemplateStrengthenFunctionInfo StrengthenFunctionInfo {
            get { return m_infoFunction; }
        }
        /// <summary>
        /// Casts the logic, wires the buttons and the reply event, fetches the function info and
        /// starts the upgrade effect hidden. Nothing is drawn here.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_uiLogic = (UiStrengthFuncTemplateLogic)UiLogic;
            // Without the logic there are no template ids to look up, so setup stops before the
            // buttons and the event are wired.
            if (null == m_uiLogic) {
                BLog.E("Init uiStrengthFuncTemplateLogic fail!!!");
                return;
            }
            InitDelegate();
            // Looked up by system and function template id. The cast expects the strengthen kind
            // of function info.
            m_infoFunction = (CTemplateStrengthenFunctionInfo)CGameMaster.Instance.MoudlePlay.LogicTemplateSys.GetFuncInfoById(m_uiLogic.SystemTemplateID, m_uiLogic.FuncTemplateID);
            ToolsForUI.AddClickEvent(m_objHelpBtn, OnClickHelpBtn);
            // The effect starts hidden and released, so the first successful advance plays it from
            // a clean state.
            if (null != m_strengthEffect) {
                CommonDesigner.SetObjectVisable(m_strengthEffect, false);
                if (null != m_strengthEffect.GetComponent<UiEffectLoadPanel>()) {
                    m_strengthEffect.GetComponent<UiEffectLoadPanel>().Release();
                }
            }
        }
        /// <summary>
        /// Both buttons lead to the same request, because OnClickProcess forwards to
        /// OnClickUpgrade. The event subscription must be paired with ReleaseDelegate, or the event
        /// keeps holding this designer's handler after release.
        /// </summary>
        private void InitDelegate() {
            if (null != m_goUpgrade) {
                UIEventListener.Get(m_goUpgrade).onClick = OnClickUpgrade;
            }
            if (null != m_goProcess) {
                UIEventListener.Get(m_goProcess).onClick = OnClickProcess;
            }
            CGameMaster.Instance.MoudlePlay.LogicTemplateSys.RefreshStrengthenAction += HandleStrengthReturn;
        }
        /// <summary>
        /// Builds the whole screen on each show, using the info fetched in Init.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (null == m_infoFunction) {
                BLog.E("fetch strengthen function info error with sysId: " + m_uiLogic.SystemTemplateID
                    + " functionId: " + m_uiLogic.FuncTemplateID);
                return;
            }
            // With no component ids there is nothing to select, and ShowDetailInfo reads the first
            // id, so the build is skipped.
            if (m_infoFunction.FunctionData == null ||
                m_infoFunction.FunctionData.arrModuleIdGroup == null ||
                m_infoFunction.FunctionData.arrModuleIdGroup.Length <= 0) {
                return;
            }
            ShowDetailInfo();
        }
        /// <summary>
        /// The order matters. Awarded property rows and the skill container must exist before
        /// OnClickComp adds preview rows and moves the container. Component panels must exist
        /// before the first one can be marked selected.
        /// </summary>
        private void ShowDetailInfo() {
            ShowTitleInfo();
            ShowCompInfo();
            ShowSkillInfo();
            ShowPropertiesInfo();
            ShowFightsInfo();
            // m_nSelectedCompId is 0 at this point, so this first selection is not ignored unless
            // the first id is itself 0.
            OnClickComp(m_infoFunction.FunctionData.arrModuleIdGroup[0]);
        }
        private void ShowTitleInfo() {
            int nTotalLv = m_infoFunction.GetAllComponentTotalLv();
            DoShowTitleInfo(nTotalLv);
            // Stored after drawing because DoShowTitleInfo may call ReleaseTilteInfo, which sets
            // this field to 0.
            m_nCompTotalLv = nTotalLv;
        }
        /// <summary>
        /// Picks title art for a total level. A 2D texture is used if the data gives a path,
        /// otherwise a 3D model, and at total level 0 with neither it previews the level-1 model. A
        /// path equal to the one already shown is not reloaded.
        /// </summary>
        private void DoShowTitleInfo(int nTotalLv) {
            string strTitle = m_infoFunction.FunctionData.GetTopicName(nTotalLv);
            string str2DPath = m_infoFunction.FunctionData.GetTopic2DPath(nTotalLv);
            string str3DPath = m_infoFunction.FunctionData.GetTopic3DPath(nTotalLv);
            if (null != m_lbTitle) {
                m_lbTitle.text = strTitle;
            }
            // When both paths are set, 2D wins. The 3D branch runs only when the 2D path is empty.
            if (!string.IsNullOrEmpty(str2DPath)) {
                if (null != m_stxTitle && m_strShowing2DPath != str2DPath) {
                    ReleaseTilteInfo();
                    m_strShowing2DPath = str2DPath;
                    SetTexture(m_stxTitle, str2DPath, false);
                }
            } else if (!string.IsNullOrEmpty(str3DPath)) {
                if (null != m_trsTitle && m_strShowing3DPath != str3DPath) {
                    ReleaseTilteInfo();
                    m_strShowing3DPath = str3DPath;
                    // The model is created with no owning sprite and uses the UIPanel persist
                    // type. The UI manager then attaches it under m_trsTitle.
                    m_aModel = new CSpriteModel((CSprite)null);
                    m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.UIPanel;
                    m_aModel.Create("StrengthTitle3DModel", str3DPath, true);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_trsTitle, true);
                }
            } else if (string.IsNullOrEmpty(str3DPath) && nTotalLv == 0 && null != m_trsTitle) {
                ReleaseTilteInfo();
                str3DPath = m_infoFunction.FunctionData.GetTopic3DPath(nTotalLv + 1);
                if (!string.IsNullOrEmpty(str3DPath)) {
                    m_strShowing3DPath = str3DPath;
                    m_aModel = new CSpriteModel((CSprite)null);
                    m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.UIPanel;
                    m_aModel.Create("StrengthTitle3DModel", str3DPath, true);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_trsTitle, true);
                }
            }
        }
        /// <summary>
        /// The total is recomputed across all components, so the id argument is not read. For
        /// example, totals of 7 before and 7 after skip the redraw, while 7 then 8 redraws.
        /// </summary>
        private void RefreshTitleInfoByUpgrade(int _nUpgradeCompId) {
            int nTotalLv = m_infoFunction.GetAllComponentTotalLv();
            if (m_nCompTotalLv == nTotalLv) {
                return;
            }
            DoShowTitleInfo(nTotalLv);
            // Set after drawing for the same reason as in ShowTitleInfo: the release inside
            // DoShowTitleInfo zeroes it.
            m_nCompTotalLv = nTotalLv;
        }
        /// <summary>
        /// Creates one component panel per slot from the logic's prefab path, pairing slot index
        /// with id index. Panels start unselected. A failed load leaves that slot empty, and a
        /// prefab without the panel script is removed again.
        /// </summary>
        private void ShowCompInfo() {
            if (null == m_ltObjCompAttachement || m_ltObjCompAttachement.Count <= 0) {
                BLog.E("strengthFuncTemplate ui comp attachment is null!");
                return;
            }
            GameObject objComp = null;
            UiStrengthCompPanel panelComp = null;
            string strModelPath = m_uiLogic.strCompModelPath;
            for (int index = 0;
                    index < m_ltObjCompAttachement.Count
                    && index < m_infoFunction.FunctionData.arrModuleIdGroup.Length;
                    ++index) {
                objComp = UiLogic.AddPanelWithPath(strModelPath, m_ltObjCompAttachement[index].transform);
                if (null == objComp) {
                    continue;
                }
                panelComp = objComp.GetComponent<UiStrengthCompPanel>();
                if (null == panelComp) {
                    UiLogic.RemovePanel(objComp);
                    continue;
                }
                panelComp.SetUp(this, m_infoFunction.FunctionData.arrModuleIdGroup[index], false);
                // Each panel is reset to the slot's origin at unit scale so it sits exactly on its
                // slot.
                panelComp.transform.localPosition = Vector3.zero;
                panelComp.transform.localScale = Vector3.one;
                if (null == m_ltStrengthCompPanel) {
                    m_ltStrengthCompPanel = new List<UiStrengthCompPanel>();
                }
                m_ltStrengthCompPanel.Add(panelComp);
            }
        }
        /// <summary>
        /// Opens the shared explanation window with this function's help id.
        /// </summary>
        private void OnClickHelpBtn(GameObject go) {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(m_infoFunction.FunctionData.helpId);
        }
        /// <summary>
        /// Only the upgraded component's panel is set up again, keeping its selection state. Panels
        /// that are still locked re-check their lock after the upgrade, and unlocked panels that
        /// were not upgraded are left as they are.
        /// </summary>
        private void RefreshCompInfoByUpgrade(int _nUpgradeCompId) {
            if (null == m_ltStrengthCompPanel) {
                return;
            }
            for (int index = 0; index < m_ltStrengthCompPanel.Count; ++index) {
                UiStrengthCompPanel panelComp = m_ltStrengthCompPanel[index];
                if (null == panelComp) {
                    continue;
                }
                if (panelComp.CompId == _nUpgradeCompId) {
                    panelComp.SetUp(this, _nUpgradeCompId, _nUpgradeCompId == m_nSelectedCompId);
                } else if (panelComp.BeLock) {
                    panelComp.BeLock = m_infoFunction.IsCompLock(panelComp.CompId);
                }
            }
        }
        /// <summary>
        /// Adds one row per function skill in the order GetAllSkills returns. A skill in the
        /// awarded list is shown unlocked and any other locked, so a null awarded list locks every
        /// row. For example, skills [11, 12, 13] with awarded [12] give locked, unlocked, locked.
        /// </summary>
        private void ShowSkillInfo() {
            if (null == m_tbSkills) {
                BLog.E("there is no skill table control in the ui!!!");
                return;
            }
            List<int> ltSkillIds = m_infoFunction.GetAllSkills();
            if (null == ltSkillIds) {
                BLog.E("get strength template function skills error!!!");
                return;
            }
            List<int> ltSkillIdsAwarded = m_infoFunction.GetAllSkillsAwarded();
            bool bFlag = false;
            for (int index = 0; index < ltSkillIds.Count; ++index) {
                bFlag = false;
                if (null != ltSkillIdsAwarded) {
                    for (int index2 = 0; index2 < ltSkillIdsAwarded.Count; ++index2) {
                        if (ltSkillIds[index] == ltSkillIdsAwarded[index2]) {
                            bFlag = true;
                            AddSingleSkillModel(ltSkillIds[index], false);
                            break;
                        }
                    }
                }
                if (!bFlag) {
                    AddSingleSkillModel(ltSkillIds[index], true);
                }
            }
            // Laid out once after all rows are added.
            m_tbSkills.Reposition();
        }
        /// <summary>
        /// This only unlocks rows: rows that are already unlocked are skipped, and no row is added
        /// or locked, so the set of rows stays the one ShowSkillInfo built.
        /// </summary>
        private void RefreshSkillInfoByUpgrade(int _nUpgradeCompId) {
            if (null == m_ltSkillPanel) {
                return;
            }
            List<int> ltSkillIdsAwarded = m_infoFunction.GetAllSkillsAwarded();
            if (null == ltSkillIdsAwarded) {
                return;
            }
            for (int index = 0; index < m_ltSkillPanel.Count; ++index) {
                if (!m_ltSkillPanel[index].BLock) {
                    continue;
                }
                for (int index2 = 0; index2 < ltSkillIdsAwarded.Count; ++index2) {
                    if (m_ltSkillPanel[index].SkillId == ltSkillIdsAwarded[index2]) {
                        m_ltSkillPanel[index].BLock = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds one row per awarded property, with its value truncated to int and a preview gain of
        /// 0. Preview gains are filled in later by RefreshPropertyInfo.
        /// </summary>
        private void ShowPropertiesInfo() {
            if (null == m_tbProperties) {
                return;
            }
            Dictionary<int, float> dicPropAwarded = m_infoFunction.GetAllPropertiesAwarded();
            foreach (var item in dicPropAwarded) {
                AddSinglePropModel(item.Key, (int)item.Value, 0);
            }
            if (null != m_goSkillContainer) {
                // Detaching and reattaching makes the container the last child again, after the
                // newly added property rows.
                m_goSkillContainer.transform.parent = null;
                m_goSkillContainer.transform.parent = m_tbProperties.transform;
            }
            // Lays out the rows, then resets the scroll view so the new content is shown from its
            // start.
            m_tbProperties.Reposition();
            if (null != m_proScrollView) {
                m_proScrollView.ResetPosition();
            }
        }
        /// <summary>
        /// Adds the upgraded component's property list for its new level to the matching rows'
        /// CurVal and flashes them, treating the list as an increment. Properties not yet shown get
        /// a new row with the effect. Values are truncated before adding, so 12.7 adds 12.
        /// </summary>
        private void RefreshPropertiesInfoByUpgrade(int _nUpgradeCompId) {
            FuncTemplateStrengthenData fundataStrength = null;
            // A component id missing from the static table logs an error and leaves the rows
            // unchanged.
            DFuncTemplateStrengthenData.Dict.TryGetValue(_nUpgradeCompId, out fundataStrength);
            if (null == fundataStrength) {
                BLog.E("get funcTemplateStrengthData fail, with id: " + _nUpgradeCompId);
                return;
            }
            if (!m_infoFunction.DicComponentInfo.ContainsKey(_nUpgradeCompId)) {
                BLog.E("get funcTemplateStrengthInfo fail, with id: " + _nUpgradeCompId);
                return;
            }
            List<IdAndFloatValue> ltProps = fundataStrength.GetProperties(m_infoFunction.DicComponentInfo[_nUpgradeCompId].Level);
            if (null == ltProps || ltProps.Count <= 0) {
                return;
            }
            if (null == m_ltPropPanel) {
                m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
            }
            bool bFlag = false;
            for (int index = 0; index < ltProps.Count; ++index) {
                bFlag = false;
                // There is no break, so if several rows share a PropId, each one receives the
                // value.
                for (int index2 = 0; index2 < m_ltPropPanel.Count; ++index2) {
                    if (m_ltPropPanel[index2].PropId == ltProps[index].nID) {
                        bFlag = true;
                        m_ltPropPanel[index2].CurVal += (int)ltProps[index].fValue;
                        m_ltPropPanel[index2].ShowEffect(true);
                    }
                }
                if (!bFlag) {
                    AddSinglePropModel(ltProps[index].nID, (int)ltProps[index].fValue, 0, true);
                }
            }
        }
        /// <summary>
        /// Scores all awarded properties for the player's career and shows the result truncated to
        /// an integer.
        /// </summary>
        private void ShowFightsInfo() {
            if (null != m_lbFights) {
                Dictionary<int, float> dicPropAwarded = m_infoFunction.GetAllPropertiesAwarded();
                m_fTotalFights = CTools.GetGsValueByProperty(
                    dicPropAwarded, CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
                m_lbFights.text = ((int)m_fTotalFights).ToString("D");
            }
        }
        /// <summary>
        /// Merges the new level's properties by id and adds their combat-power score to the running
        /// total instead of rescoring everything. For example, [(1, 5), (1, 3), (2, 2)] becomes {1:
        /// 8, 2: 2} before scoring.
        /// </summary>
        private void RefreshFightsInfoByUpgrade(int _nUpgradeCompId) {
            FuncTemplateStrengthenData fundataStrength = null;
            DFuncTemplateStrengthenData.Dict.TryGetValue(_nUpgradeCompId, out fundataStrength);
            if (null == fundataStrength) {
                BLog.E("get funcTemplateStrengthData fail, with id: " + _nUpgradeCompId);
                return;
            }
            if (!m_infoFunction.DicComponentInfo.ContainsKey(_nUpgradeCompId)) {
                BLog.E("get funcTemplateStrengthInfo fail, with id: " + _nUpgradeCompId);
                return;
            }
            List<IdAndFloatValue> ltProps = fundataStrength.GetProperties(m_infoFunction.DicComponentInfo[_nUpgradeCompId].Level);
            if (null != ltProps && ltProps.Count >= 0) {
                Dictionary<int, float> dicTemp = new Dictionary<int, float>();
                for (int index = 0; index < ltProps.Count; ++index) {
                    if (dicTemp.ContainsKey(ltProps[index].nID)) {
                        dicTemp[ltProps[index].nID] += ltProps[index].fValue;
                    } else {
                        dicTemp[ltProps[index].nID] = ltProps[index].fValue;
                    }
                }
                float fTempFights = CTools.GetGsValueByProperty(
                    dicTemp, CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
                m_fTotalFights += fTempFights;
                if (null != m_lbFights) {
                    m_lbFights.text = ((int)m_fTotalFights).ToString("D");
                }
            }
        }
        /// <summary>
        /// The effect panel is switched off and then on each time, so every call goes through
        /// activation again.
        /// </summary>
        private void PlayUpgradeEffect() {
            if (null != m_strengthEffect) {
                CommonDesigner.SetObjectVisable(m_strengthEffect, true);
                UiEffectLoadPanel effectPanel = m_strengthEffect.GetComponent<UiEffectLoadPanel>();
                if (null != effectPanel) {
                    effectPanel.SetActive(false);
                    effectPanel.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Hides the effect and releases its loaded panel, as Init does.
        /// </summary>
        private void ReleaseUpgradeEffect() {
            if (null != m_strengthEffect) {
                CommonDesigner.SetObjectVisable(m_strengthEffect, false);
                if (null != m_strengthEffect.GetComponent<UiEffectLoadPanel>()) {
                    m_strengthEffect.GetComponent<UiEffectLoadPanel>().Release();
                }
            }
        }
        /// <summary>
        /// Empties the cached paths and the level so the next draw reloads, destroys the 3D model
        /// and drops the texture. Callers that still need m_nCompTotalLv set it again afterwards.
        /// </summary>
        private void ReleaseTilteInfo() {
            m_nCompTotalLv = 0;
            m_strShowing2DPath = string.Empty;
            m_strShowing3DPath = string.Empty;
            if (null != m_aModel) {
                m_aModel.Destroy();
                m_aModel = null;
            }
            if (null != m_stxTitle) {
                m_stxTitle.mainTexture = null;
            }
        }
        private void ReleaseCompInfo() {
            // Resetting to 0 means any real id counts as a new selection next time.
            m_nSelectedCompId = 0;
            if (null != UiLogic) {
                ToolsForUI.ClearPanelList<UiStrengthCompPanel>(ref m_ltStrengthCompPanel, UiLogic);
            }
        }
        private void ReleasePropertiesInfo() {
            if (null != m_lbCompName) {
                m_lbCompName.text = string.Empty;
            }
            if (null != UiLogic) {
                ToolsForUI.ClearPanelList<UiFuncTemplatePropertyModelPanel>(ref m_ltPropPanel, UiLogic);
            }
        }
        /// <summary>
        /// Called at the start of every selection refresh, so consume rows and the notice never
        /// carry over from the previous component.
        /// </summary>
        private void ReleaseConsumeInfo() {
            if (null != m_lbNotice) {
                m_lbNotice.text = string.Empty;
                m_lbNotice.gameObject.SetActive(false);
            }
            if (null != UiLogic) {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltConsumeItemPanel, UiLogic);
            }
        }
        private void ReleaseSkillInfo() {
            if (null != UiLogic) {
                ToolsForUI.ClearPanelList<UiFuncTemplateSkillModelPanel>(ref m_ltSkillPanel, UiLogic);
            }
        }
        private void ReleaseFightsInfo() {
            m_fTotalFights = 0;
            if (null != m_lbFights) {
                m_lbFights.text = string.Empty;
            }
        }
        /// <summary>
        /// Undoes InitDelegate. Removing the handler stops later replies from reaching this
        /// designer.
        /// </summary>
        private void ReleaseDelegate() {
            if (null != m_goUpgrade) {
                UIEventListener.Get(m_goUpgrade).onClick = null;
            }
            if (null != m_goProcess) {
                UIEventListener.Get(m_goProcess).onClick = null;
            }
            CGameMaster.Instance.MoudlePlay.LogicTemplateSys.RefreshStrengthenAction -= HandleStrengthReturn;
        }

        #endregion
        /// <summary>
        /// Creates a property row under m_tbProperties with its current value and preview gain and
        /// adds it to m_ltPropPanel. Callers reposition the table themselves. m_tbProperties must
        /// be set. Load failures log an error and add nothing.
        /// </summary>
        private void AddSinglePropModel(int _nPropId, int _nVal, int _nAddVal, bool _bShowEffect = false) {
            GameObject objTemp = null;
            string strModelPath = m_uiLogic.strPropModelPath;
            UiFuncTemplatePropertyModelPanel panel = null;
            objTemp = UiLogic.AddPanelWithPath(strModelPath, m_tbProperties.transform);
            if (null == objTemp) {
                BLog.E("load propModel fail with path: " + strModelPath);
                return;
            }
            panel = objTemp.GetComponent<UiFuncTemplatePropertyModelPanel>();
            if (null == panel) {
                BLog.E("load propModel panel fail with path: " + strModelPath);
                UiLogic.RemovePanel(objTemp);
                return;
            }
            panel.SetUp(_nPropId, _nVal, _nAddVal);
            panel.transform.localPosition = Vector3.zero;
            panel.transform.localScale = Vector3.one;
            if (_bShowEffect) {
                panel.ShowEffect(true);
            }
            if (null == m_ltPropPanel) {
                m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
            }
            m_ltPropPanel.Add(panel);
        }
        /// <summary>
        /// Creates a skill row under m_tbSkills, locked or unlocked, and adds it to m_ltSkillPanel.
        /// Callers reposition the table, and a load failure adds nothing.
        /// </summary>
        private void AddSingleSkillModel(int _nSkillId, bool bLock) {
            GameObject objTemp = null;
            string strModelPath = m_uiLogic.strSkillModelPath;
            UiFuncTemplateSkillModelPanel panel = null;
            objTemp = UiLogic.AddPanelWithPath(strModelPath, m_tbSkills.transform);
            if (null == objTemp) {
                BLog.E("load skillModel fail with path: " + strModelPath);
                return;
            }
            panel = objTemp.GetComponent<UiFuncTemplateSkillModelPanel>();
            if (null == panel) {
                BLog.E("load propModel panel fail with path: " + strModelPath);
                UiLogic.RemovePanel(objTemp);
                return;
            }
            panel.SetUp(_nSkillId, bLock);
            panel.transform.localScale = Vector3.one;
            panel.transform.localPosition = Vector3.zero;
            if (null == m_ltSkillPanel) {
                m_ltSkillPanel = new List<UiFuncTemplateSkillModelPanel>();
            }
            m_ltSkillPanel.Add(panel);
        }
        /// <summary>
        /// Ignores a click on the id that is already selected. Otherwise it marks only the matching
        /// panel as selected and rebuilds the property preview and the action area. ShowDetailInfo
        /// also calls it for the initial selection.
        /// </summary>
        public void OnClickComp(int _nCompId) {
            if (_nCompId == m_nSelectedCompId) {
                return;
            }
            if (null != m_ltStrengthCompPanel) {
                for (int index = 0; index < m_ltStrengthCompPanel.Count; ++index) {
                    if (m_ltStrengthCompPanel[index].CompId == _nCompId) {
                        m_ltStrengthCompPanel[index].BeSelected = true;
                    } else {
                        m_ltStrengthCompPanel[index].BeSelected = false;
                    }
                }
            }
            RefreshSelectedComp(_nCompId);
        }
        /// <summary>
        /// The stored id is updated only after both refreshes. Both refreshes take the id as an
        /// argument and do not read this field.
        /// </summary>
        private void RefreshSelectedComp(int _nCompId) {
            RefreshPropertyInfo(_nCompId);
            RefreshUpgradeOrProcessInfo(_nCompId);
            m_nSelectedCompId = _nCompId;
        }
        /// <summary>
        /// Shows what the selected component gains at its next level. Every row's AddVal is zeroed,
        /// then each property in GetProperties(Level + 1) adds to matching rows or creates a row
        /// with CurVal 0. Rows with neither a value nor a gain are removed. For example, prop 5 at
        /// 100 with a next-level gain of 20 shows +20.
        /// </summary>
        private void RefreshPropertyInfo(int _nCompId) {
            CTemplateStrengthenComponent infoStrengthenComp = null;
            // set component name
            if (null != m_infoFunction.DicComponentInfo &&
                    m_infoFunction.DicComponentInfo.ContainsKey(_nCompId)) {
                infoStrengthenComp = m_infoFunction.DicComponentInfo[_nCompId];
                if (null != infoStrengthenComp && null != infoStrengthenComp.Data) {
                    if (null != m_lbCompName) {
                        SetLabelText(m_lbCompName, infoStrengthenComp.Data.nName);
                    }
                } else {
                    BLog.E("cant find comp in dynamic data with id: " + _nCompId);
                }
            }
            // refresh props table
            if (null == m_tbProperties) {
                BLog.E("cant find m_tbProperties in strength function template ui!!!");
                return;
            }
            // Zeroing first stops gains from the previously selected component from piling up.
            if (null != m_ltPropPanel) {
                for (int index = 0; index < m_ltPropPanel.Count; ++index) {
                    m_ltPropPanel[index].AddVal = 0;
                }
            }
            List<IdAndFloatValue> ltProps = null;
            if (null != infoStrengthenComp && null != infoStrengthenComp.Data) {
                // Level + 1 gives the next-level preview. A null or empty list returns below,
                // after AddVal has already been zeroed.
                ltProps = infoStrengthenComp.Data.GetProperties(infoStrengthenComp.Level + 1);
            }
            if (null == ltProps || ltProps.Count <= 0) {
                return;
            }
            IdAndFloatValue itemProp = null;
            for (int index = 0; index < ltProps.Count; ++index) {
                bool bFlag = false;
                itemProp = ltProps[index];
                if (null != m_ltPropPanel) {
                    for (int index2 = 0; index2 < m_ltPropPanel.Count; ++index2) {
                        UiFuncTemplatePropertyModelPanel panel = m_ltPropPanel[index2];
                        if (panel.PropId == itemProp.nID) {
                            bFlag = true;
                            panel.AddVal += (int)itemProp.fValue;
                        }
                    }
                }
                if (!bFlag) {
                    AddSinglePropModel(itemProp.nID, 0, (int)itemProp.fValue);
                }
            }
            // Rows to prune are collected first and removed afterwards, because removing inside
            // the index loop would skip elements.
            if (null != m_ltPropPanel) {
                List<UiFuncTemplatePropertyModelPanel> ltTempPanels = null;
                for (int index = 0; index < m_ltPropPanel.Count; ++index) {
                    if (m_ltPropPanel[index].CurVal <= 0 && m_ltPropPanel[index].AddVal <= 0) {
                        if (null == ltTempPanels) {
                            ltTempPanels = new List<UiFuncTemplatePropertyModelPanel>();
                        }
                        ltTempPanels.Add(m_ltPropPanel[index]);
                    }
                }
                if (null != ltTempPanels) {
                    for (int index = 0; index < ltTempPanels.Count; ++index) {
                        m_ltPropPanel.Remove(ltTempPanels[index]);
                    }
                    // The pruned rows are destroyed through the logic once they are out of
                    // m_ltPropPanel.
                    ToolsForUI.ClearPanelList(ref ltTempPanels, UiLogic);
                }
            }
            if (null != m_goSkillContainer) {
                m_goSkillContainer.transform.parent = null;
                m_goSkillContainer.transform.parent = m_tbProperties.transform;
            }
            if (null != m_tbProperties) {
                m_tbProperties.Reposition();
            }
            if (null != m_proScrollView) {
                m_proScrollView.ResetPosition();
            }
        }
        /// <summary>
        /// Sets the action area for a component. A locked component shows its unlock notice.
        /// Otherwise IsLvNeedAdvance for the next level picks the upgrade button (0), the advance
        /// button with the fail-count slider (1), or the full-level notice (-1). For 0 and 1 it
        /// then lists the items consumed at the current level.
        /// </summary>
        private void RefreshUpgradeOrProcessInfo(int _nCompId) {
            ReleaseConsumeInfo();
            if (!m_infoFunction.DicComponentInfo.ContainsKey(_nCompId)) {
                BLog.E("cant find strength comp dynamic data with compId: " + _nCompId);
                return;
            }
            CTemplateStrengthenComponent infoStrengthComp = m_infoFunction.DicComponentInfo[_nCompId];
            if (null == infoStrengthComp || null == infoStrengthComp.Data) {
                BLog.E("cant strength comp data is null with compId: " + _nCompId);
                return;
            }
            // The lock check comes first, so a locked component never shows buttons, whatever its
            // level state.
            bool bLock = m_infoFunction.IsCompLock(_nCompId);
            if (bLock) {
                if (null != m_goUpgrade) {
                    m_goUpgrade.SetActive(false);
                }
                if (null != m_goProcess) {
                    m_goProcess.SetActive(false);
                }
                if (null != m_UpGradeSlider) {
                    m_UpGradeSlider.gameObject.SetActive(false);
                }
                if (null != m_lbNotice) {
                    m_lbNotice.gameObject.SetActive(true);
                    SetLabelText(m_lbNotice, infoStrengthComp.Data.nUnlockNoticeId);
                }
                return;
            }
            int nBtnModel = infoStrengthComp.Data.IsLvNeedAdvance(infoStrengthComp.Level + 1);
            switch (nBtnModel) {
            // upgrade
            case 0:
                if (null != m_goUpgrade) {
                    m_goUpgrade.SetActive(true);
                }
                if (null != m_goProcess) {
                    m_goProcess.SetActive(false);
                }
                if (null != m_UpGradeSlider) {
                    m_UpGradeSlider.gameObject.SetActive(false);
                }
                if (null != m_lbNotice) {
                    m_lbNotice.gameObject.SetActive(false);
                }
                break;
            // process
            case 1:
                if (null != m_goUpgrade) {
                    m_goUpgrade.SetActive(false);
                }
                if (null != m_goProcess) {
                    m_goProcess.SetActive(true);
                }
                if (null != m_UpGradeSlider) {
                    m_UpGradeSlider.gameObject.SetActive(true);
                    // The divisor is raised to at least the current fail count, so the bar never
                    // goes past 1. For example, 5 fails against a table max of 4 gives 5/5, and 2
                    // fails against 4 gives 0.5. If both values are 0, the bar shows 0.
                    int nMaxFailNum = Mathf.Max(infoStrengthComp.FaileNum, infoStrengthComp.Data.GetMaxFailNum(infoStrengthComp.Level + 1));
                    m_UpGradeSlider.value = nMaxFailNum > 0 ? (float)infoStrengthComp.FaileNum / nMaxFailNum : 0f;
                }
                if (null != m_lbNotice) {
                    m_lbNotice.gameObject.SetActive(false);
                }
                break;
            // full
            case -1:
                if (null != m_goUpgrade) {
                    m_goUpgrade.SetActive(false);
                }
                if (null != m_goProcess) {
                    m_goProcess.SetActive(false);
                }
                if (null != m_UpGradeSlider) {
                    m_UpGradeSlider.gameObject.SetActive(false);
                }
                if (null != m_lbNotice) {
                    m_lbNotice.gameObject.SetActive(true);
                    SetLabelText(m_lbNotice, 90090498); // 提示语写死，越界
                }
                break;
            }
            // At full level there is no consume list to show.
            if (nBtnModel == -1) {
                return;
            }
            if (null == m_tbConsume) {
                BLog.E("there is no tbConsume control in ui!!!");
                return;
            }
            // The consume list is looked up with the current level, while the button mode used
            // Level + 1.
            List<ItemNeed> ltConsume = infoStrengthComp.Data.GetUpgradeOrAdvanceConsume(infoStrengthComp.Level);
            if (null == ltConsume || ltConsume.Count <= 0) {
                BLog.E("there is no consume : " + _nCompId);
                return;
            }
            for (int index = 0; index < ltConsume.Count; ++index) {
                ItemNeed itemConsume = ltConsume[index];
                GameObject objTemp = null;
                UiCommonSmallItemPanel panel = null;
                string strModelPath = m_uiLogic.strConsumeItemModelPath;
                objTemp = UiLogic.AddPanelWithPath(strModelPath, m_tbConsume.transform);
                if (null == objTemp) {
                    continue;
                }
                panel = objTemp.GetComponent<UiCommonSmallItemPanel>();
                if (null == panel) {
                    UiLogic.RemovePanel(objTemp);
                    continue;
                }
                ItemBaseData itemBaseData = null;
                // A missing item definition logs an error but keeps the row, without item data.
                AData<ItemBaseData>.Dict.TryGetValue(itemConsume.nItemDataID, out itemBaseData);
                if (null != itemBaseData) {
                    panel.UiLogic = UiLogic;
                    panel.Init();
                    panel.SetItemData(itemBaseData, itemConsume.nNumber, true);
                } else {
                    BLog.E("cant find item data with id:" + itemConsume.nItemDataID);
                }
                panel.transform.localPosition = Vector3.zero;
                panel.transform.localScale = Vector3.one;
                if (null == m_ltConsumeItemPanel) {
                    m_ltConsumeItemPanel = new List<UiCommonSmallItemPanel>();
                }
                m_ltConsumeItemPanel.Add(panel);
                // The table is repositioned after each add, and the last call lays out every row.
                m_tbConsume.Reposition();
            }
        }
        /// <summary>
        /// Checks that the player holds each required item count, using GetItemCountIgnoreBind,
        /// before sending the request for the selected component. The first short item shows a
        /// notice and stops. The screen itself changes only when HandleStrengthReturn receives the
        /// reply.
        /// </summary>
        private void OnClickUpgrade(GameObject _obj) {
            if (!m_infoFunction.DicComponentInfo.ContainsKey(m_nSelectedCompId)) {
                BLog.E("cant find strength comp dynamic data with compId: " + m_nSelectedCompId);
                return;
            }
            CTemplateStrengthenComponent infoStrengthenComp = m_infoFunction.DicComponentInfo[m_nSelectedCompId];
            List<ItemNeed> ltConsume = infoStrengthenComp.Data.GetUpgradeOrAdvanceConsume(infoStrengthenComp.Level);
            if (null != ltConsume) {
                for (int index = 0; index < ltConsume.Count; ++index) {
                    ItemNeed itemTemp = ltConsume[index];
                    if (null != itemTemp) {
                        int nCount = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemTemp.nItemDataID, true);
                        if (nCount < itemTemp.nNumber) {
                            CGameMaster.Instance.UICommonNotice.ShowNotice(90090148, 0, true, false);
                            return;
                        }
                    }
                }
            }
            CGameMaster.Instance.MoudlePlay.LogicTemplateSys.ReuqestTempStrengthenOrGradeMsg(m_uiLogic.SystemTemplateID, m_uiLogic.FuncTemplateID, m_nSelectedCompId);
        }
        /// <summary>
        /// Advance uses the same path as upgrade: the same item check and the same request for the
        /// selected component.
        /// </summary>
        private void OnClickProcess(GameObject _obj) {
            OnClickUpgrade(_obj);
        }
        /// <summary>
        /// Handles replies for any component on this screen. On success each section is patched in
        /// turn: component panels, title, skills, combat power and property values. The action area
        /// is rebuilt only when the reply is for the selected component. On failure only the
        /// selected component's area is re-read, which refreshes values such as the slider's fail
        /// count.
        /// </summary>
        private void HandleStrengthReturn(bool _bResult, message.TempletStrengthenInfo _CompInfo) {
            if (null == _CompInfo) {
                return;
            }
            if (_bResult) {
                RefreshCompInfoByUpgrade(_CompInfo.moduleId);
                RefreshTitleInfoByUpgrade(_CompInfo.moduleId);
                RefreshSkillInfoByUpgrade(_CompInfo.moduleId);
                RefreshFightsInfoByUpgrade(_CompInfo.moduleId);
                // Property values are patched before RefreshSelectedComp so the preview is
                // computed from the updated CurVal values.
                RefreshPropertiesInfoByUpgrade(_CompInfo.moduleId);
                if (_CompInfo.moduleId == m_nSelectedCompId) {
                    RefreshSelectedComp(_CompInfo.moduleId);
                }
                CTemplateStrengthenComponent infoStrengthComp = m_infoFunction.DicComponentInfo[_CompInfo.moduleId];
                // Uses the current Level, not Level + 1, so this checks whether the level just
                // reached needed an advance. Mode 1 means this success was an advance, which plays
                // the effect.
                int nBtnModel = infoStrengthComp.Data.IsLvNeedAdvance(infoStrengthComp.Level);
                if (nBtnModel == 1) {
                    // 播放进阶成功特效
                    PlayUpgradeEffect();
                }
            } else {
                if (_CompInfo.moduleId == m_nSelectedCompId) {
                    RefreshSelectedComp(_CompInfo.moduleId);
                }
            }
        }
        /// <summary>
        /// Unsubscribes first so no further reply reaches the designer while its panels are
        /// cleared. It then frees every section and finally calls the base release.
        /// </summary>
        public override void Release()
        {
            ReleaseDelegate();
            ReleaseCompInfo();
            ReleaseSkillInfo();
            ReleaseTilteInfo();
            ReleaseFightsInfo();
            ReleaseConsumeInfo();
            ReleasePropertiesInfo();
            ReleaseUpgradeEffect();
            base.Release();
        }
    }
}
