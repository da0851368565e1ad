/*
 * Drives a devour-and-upgrade screen for one template function. ShowFinished reads the function
 * info from the logic object and fills in several areas: title art, the devour experience bar, a
 * table of property rows with a skill section, the upgrade or consume area, and a power value.
 * Init subscribes DevourSuccessCallback to the template system's RefreshDevourAction event, so
 * each devour or upgrade result redraws only the affected areas and updates existing property rows
 * by PropId. Panels made through UiLogic.AddPanelWithPath are tracked in lists, so Release can
 * hand them back, unsubscribe and destroy the 3D model. Init must run first, because it sets
 * m_uiLogic, which every later method dereferences.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Serializable, so a quality value and its toggle can be paired as one entry in the Unity
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class QualityCheckBoxItem 
    {
        public E_Quality m_eQualityType;
        public UIToggle m_uiToggleCheck;
    }

    /// <summary>
    /// View half of the devour screen. The serialized fields are widgets bound in the prefab, and
    /// most are null-checked before use, so a prefab may leave them empty. The unserialized fields
    /// below are built at runtime.
    /// </summary>
    public class UiDevourFuncTemplateDesigner : NGUIDesignerBase
    {
        [Header("基础")]
        [SerializeField]
        [Header("主题名")]
        UILabel m_lbTitle;
        [SerializeField]
        [Header("2D展示挂点")]
        UITexture m_2DTexture;
        [SerializeField]
        [Header("3D模型挂点")]
        Transform m_3DModelRoot;
        [SerializeField]
        [Header("进阶特效挂点")]
        GameObject m_goUpgradeEffectAttachment;
        [SerializeField]
        [Header("吞噬进度条")]
        UISlider m_DevourSlider;

        [SerializeField]
        [Header("吞噬进度数值")]
        UILabel m_DevourProgressLabel;

        [SerializeField]
        [Header("吞噬特效挂点")]
        GameObject m_goDevourEffectAttachment;

        [Header("属性")]
        [SerializeField]
        [Header("属性标题")]
        UILabel m_PropTitle;
        [SerializeField]
        [Header("属性ScrollView")]
        UIScrollView m_ScrollView;
        [SerializeField]
        [Header("属性Table")]
        UITable m_tbPropAward;

        [Header("消耗")]
        [SerializeField]
        [Header("进阶按钮相关root点")]
        GameObject m_objUpGradeRoot;
        [SerializeField]
        [Header("消耗物品Table")]
        UITable m_tbConsume;
        [SerializeField]
        [Header("升阶按钮")]
        GameObject m_objUpgradeBtn;
        [SerializeField]
        [Header("升阶进度条")]
        UISlider m_UpGradeSlider;
        [SerializeField]
        [Header("吞噬时相关root点")]
        GameObject m_objInlayRoot;
        [SerializeField]
        [Header("吞噬按钮")]
        GameObject m_objDevourBtn;
        [SerializeField]
        [Header("已达到最大等级")]
        GameObject m_objMaxLevelObj;
        [Header("其他")]

        [SerializeField]
        [Header("战力")]
        UILabel m_labelGs;

        [SerializeField]
        [Header("帮助按钮")]
        GameObject m_objHelpBtn; 


        /// <summary>
        /// Set by casting UiLogic in Init. If UiLogic is another type this is null, and the
        /// subscription on the next line of Init throws.
        /// </summary>
        UiDevourFuncTemplateLogic m_uiLogic;
        /// <summary>
        /// Captured in ShowFinished. DevourSuccessCallback ignores its info argument and reads this
        /// field, while other methods read m_uiLogic.TempDevourFunctionInfo directly, so both need
        /// to be the same object for a consistent display.
        /// </summary>
        CTemplateDevourFunctionInfo m_infoFunction;
        /// <summary>
        /// The 3D title model currently attached, if any. ReleaseTilteInfo destroys it and sets it
        /// back to null.
        /// </summary>
        CSpriteModel m_aModel = null;
        /// <summary>
        /// Property row panels, matched to details by a linear search on PropId. Created lazily by
        /// whichever add method runs first.
        /// </summary>
        List<UiFuncTemplatePropertyModelPanel> m_ltPropPanel;
        /// <summary>
        /// Root of the skill section inside m_tbPropAward. It is unparented while property rows are
        /// added and then reparented, which makes it the table's last child again, after the new
        /// rows.
        /// </summary>
        GameObject m_objSkillRoot;
        /// <summary>
        /// Skill icon panels built in ShowPropertiesInfo. They are looked up by SkillId to update
        /// lock state after an upgrade succeeds.
        /// </summary>
        List<UiFuncTemplateSkillModelPanel> m_ltSkillModelPanel;
        /// <summary>
        /// Consume item panels for the upgrade cost. They are cleared and rebuilt each time
        /// InitUpGradeInfo shows the upgrade layout.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltInlayConsumeItemPanel;

        public override void Init()
        {
            base.Init();
            m_uiLogic = UiLogic as UiDevourFuncTemplateLogic;
            // Release removes this handler. Without that, the event would keep calling into a
            // released designer.
            m_uiLogic.m_iMoudlePlay.LogicTemplateSys.RefreshDevourAction += DevourSuccessCallback;
            ToolsForUI.AddClickEvent(m_objUpgradeBtn, OnClickUpgradeBtn);
            ToolsForUI.AddClickEvent(m_objHelpBtn, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(m_objDevourBtn, OnClickOpenSelectDevourItemPanel);

            // Both effect roots start hidden, so the false-then-true toggle in
            // DevourSuccessCallback is what shows them.
            CTools.SetActive(m_goUpgradeEffectAttachment, false);
            CTools.SetActive(m_goDevourEffectAttachment, false);

        }

        //初始化显示
        public override void ShowFinished()
        {
            // Assigned before base.ShowFinished and the Show calls, because they all depend on it.
            // ShowPropertiesInfo always adds rows, so showing again without Release would
            // duplicate the property and skill panels.
            m_infoFunction = m_uiLogic.TempDevourFunctionInfo;
            base.ShowFinished();
            ShowTitleInfo();
            ShowCompInfo();
            ShowPropertiesInfo();
            InitUpGradeInfo();
            InitUpGradeSlider();


            ShowFightsInfo();
        }

        /// <summary>
        /// Chooses title art from the total level of all components. A non-empty 2D path wins over
        /// a 3D path. When both are empty and the level is 0, the 3D path for level 1 is used as a
        /// preview. When both are empty at a higher level, the current art is left as it is.
        /// </summary>
        void ShowTitleInfo()
        {
            int lv = m_infoFunction.GetAllComponentTotalLv();
            string title = m_infoFunction.FunctionData.GetTopicName(lv);
            string sprite2D = m_infoFunction.FunctionData.GetTopic2DPath(lv);
            string model3D = m_infoFunction.FunctionData.GetTopic3DPath(lv);
            if (m_lbTitle != null)
            {
                m_lbTitle.text = title;
            }
            if (!string.IsNullOrEmpty(sprite2D))
            {
                // Destroys any 3D model before showing the 2D texture, so the two are never shown
                // together.
                ReleaseTilteInfo();
                if(m_2DTexture != null)
                {
                    SetTexture(m_2DTexture, sprite2D);
                }
            }
            else if (!string.IsNullOrEmpty(model3D))
            {
                if (m_3DModelRoot != null)
                {
                    // Destroys the previous model before creating a new one, so only one model is
                    // attached at a time.
                    if (m_aModel != null)
                    {
                        ReleaseTilteInfo();
                    }
                    m_aModel = new CSpriteModel();
                    m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.FORCED;
                    m_aModel.Create("Devour3DModel", model3D, true);
                    // Attaches the new model under m_3DModelRoot through the UI manager, tied to
                    // this screen's UiLogic.
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_3DModelRoot);
                }
            }else if(string.IsNullOrEmpty(model3D) && lv == 0)
            {
                if (m_3DModelRoot != null)
                {
                    ReleaseTilteInfo();
                    // Example: with no art configured for level 0, the level-1 3D path is
                    // requested instead. If that path is also empty, no model is created and the
                    // old one has already been released.
                    model3D = m_infoFunction.FunctionData.GetTopic3DPath(lv+1);
                    if (!string.IsNullOrEmpty(model3D))
                    {
                        m_aModel = new CSpriteModel();
                        m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.FORCED;
                        m_aModel.Create("StrengthTitle3DModel", model3D, true);
                        BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_3DModelRoot);
                    }
                }
            }
            
        }

        /// <summary>
        /// Shows devour experience as a bar ratio and as a "current/max" label. If the devour
        /// component is missing, it logs an error and leaves both widgets unchanged.
        /// </summary>
        void ShowCompInfo()
        {
            CTempletDevourComponent DevourComp = m_uiLogic.TempDevourFunctionInfo.TempletDevourComp;
            if(DevourComp == null)
            {
                BLog.E("Devour Comp is Null");
                return;
            }
            if(m_DevourSlider != null)
            {
                // Multiplying by 1.0f makes the division floating-point, so Exp 30 and max 120
                // give 0.25 rather than 0.
                m_DevourSlider.value = DevourComp.Exp * 1.0f / DevourComp.GetMaxExp();
            }
            if(m_DevourProgressLabel != null)
            {
                m_DevourProgressLabel.text = string.Format("{0}/{1}", DevourComp.Exp, DevourComp.GetMaxExp());
            }
        }

        void OnClickOpenSelectDevourItemPanel(GameObject go)
        {
            m_uiLogic.OpenSelectPanel();
        }

        /// <summary>
        /// isUpgrade separates an upgrade attempt from a devour, and result is read only for
        /// upgrades. A successful upgrade redraws every area and refreshes skill locks. A failed
        /// upgrade only advances the fail-count bar. A devour updates exp and power, and switches
        /// to the upgrade layout only once CanUpGrade reports true.
        /// </summary>
        void DevourSuccessCallback(bool isUpgrade, bool result,CTemplateDevourFunctionInfo _cTemplateDevourFunctionInfo)
        {
            if (isUpgrade)
            {
                if (result)
                {
                    // Turning the effect off and then on re-enables it, even if it is still active
                    // from an earlier result.
                    CTools.SetActive(m_goUpgradeEffectAttachment, false);
                    CTools.SetActive(m_goUpgradeEffectAttachment, true);
                    ShowTitleInfo();
                    ShowCompInfo();
                    RefreshPropertiesInfoByUpgrade(true);
                    InitUpGradeInfo();
                    InitUpGradeSlider();
                    ShowFightsInfo();
                }
                else
                {
                    if (m_UpGradeSlider != null)
                    {
                        // The bar shows failed attempts against the allowed maximum, for example
                        // FailNum 2 with MaxFailNum 5 gives 0.4.
                        m_UpGradeSlider.value = m_infoFunction.TempletDevourComp.FailNum * 1.0f / m_infoFunction.TempletDevourComp.DevourData.MaxFailNum;
                    }
                }
            }
            else
            {
                CTools.SetActive(m_goDevourEffectAttachment, false);
                CTools.SetActive(m_goDevourEffectAttachment, true);
                ShowCompInfo();
                ShowFightsInfo();
                if (m_uiLogic.TempDevourFunctionInfo.CanUpGrade())
                {
                    InitUpGradeInfo();
                    InitUpGradeSlider();
                    // Passes false, so skill lock states are not touched after a devour, only
                    // after a successful upgrade.
                    RefreshPropertiesInfoByUpgrade(false);
                }       
            }
        }

//吞噬或升阶成功后，刷新属性相关信息
        void RefreshPropertiesInfoByUpgrade(bool bRefreshSkill = false)
        {
            List<TempPropDetail> ltAllDetails = m_uiLogic.GetAlreadyHadPropDetailsList();
            for(int i = 0; i < ltAllDetails.Count; i++)
            {
                bool bHadThisModel = false;
                if(m_ltPropPanel != null)
                {
                    for(int j = 0; j < m_ltPropPanel.Count; j++)
                    {
                        if(m_ltPropPanel[j].PropId == ltAllDetails[i].PropId)
                        {
                            bHadThisModel = true;
                            // A higher value flashes the row and resets the shown change. For
                            // example, CurVal 100 with AddVal 20, and a detail of PropValue 120
                            // with ChangeValue 0, becomes CurVal 120 with AddVal 0, so the next
                            // check changes nothing.
                            if(ltAllDetails[i].PropValue > m_ltPropPanel[j].CurVal)
                            {
                                m_ltPropPanel[j].ShowEffect(true);
                                m_ltPropPanel[j].AddVal = 0;
                                // Casting to int truncates fractional property values for display.
                                m_ltPropPanel[j].CurVal = (int)ltAllDetails[i].PropValue;
                            }
                            // Handles a change in the pending bonus even when the total did not
                            // rise. ChangeValue 15 against AddVal 0 sets AddVal to 15 and
                            // refreshes CurVal.
                            if((int)ltAllDetails[i].ChangeValue != m_ltPropPanel[j].AddVal) //如果增加属性的值变了
                            {
                                m_ltPropPanel[j].AddVal = (int)ltAllDetails[i].ChangeValue;
                                m_ltPropPanel[j].CurVal = (int)ltAllDetails[i].PropValue;
                            }
                            break;
                        }
                    }
                }

                if (!bHadThisModel)
                {
                    if (m_objSkillRoot != null)
                    {
                        // Unparents the skill section so the new row is added ahead of it, and
                        // reparenting then puts the section back at the end.
                        m_objSkillRoot.transform.parent = null;
                    }

                    AddSinglePropertiesInfo(ltAllDetails[i], true);

                    if (m_objSkillRoot != null)
                    {
                        m_objSkillRoot.transform.parent = m_tbPropAward.transform;
                        m_objSkillRoot.transform.localScale = Vector3.one;
                        m_objSkillRoot.transform.localPosition = Vector3.zero;
                    }
                    // Repositions after every new row, so the table layout stays current inside
                    // the loop.
                    m_tbPropAward.Reposition();
                }
            }

            if (!bRefreshSkill)
            {
                return;
            }
            if (m_ltSkillModelPanel == null)
            {
                return;
            }
            // A true value means the skill is unlocked, so the lock flag is its negation. Every
            // icon with a matching SkillId is updated, not just the first.
            Dictionary<int, bool> dictSkillState = m_uiLogic.GetSkillAwardState();
            Dictionary<int, bool>.Enumerator sEnumerator = dictSkillState.GetEnumerator();
            while (sEnumerator.MoveNext())
            {
                int iSkillID = sEnumerator.Current.Key;
                bool bLock = !sEnumerator.Current.Value;
                for(int i = 0; i < m_ltSkillModelPanel.Count; i++)
                {
                    if(m_ltSkillModelPanel[i].SkillId == iSkillID)
                    {
                        m_ltSkillModelPanel[i].BLock = bLock;
                    }
                }
            }

        }

        /// <summary>
        /// Creates one property row under m_tbPropAward and records it in m_ltPropPanel. If the
        /// prefab lacks the row component, the object is removed and nothing is recorded.
        /// bShowEffect flashes rows that appear after an upgrade.
        /// </summary>
        void AddSinglePropertiesInfo(TempPropDetail _PropDetail, bool bShowEffect = false)
        {
            GameObject goPropModel = null;
            UiFuncTemplatePropertyModelPanel curPropModel = null;

            goPropModel = UiLogic.AddPanelWithPath(m_uiLogic.strPropAwardPath, m_tbPropAward.transform);
            if (goPropModel == null)
            {
                return;
            }
            curPropModel = goPropModel.GetComponent<UiFuncTemplatePropertyModelPanel>();
            if (curPropModel == null)
            {
                UiLogic.RemovePanel(goPropModel);
                return;
            }
            curPropModel.SetUp(_PropDetail);
            curPropModel.transform.localPosition = Vector3.zero;
            curPropModel.transform.localScale = Vector3.one;
            if (bShowEffect)
            {
                curPropModel.ShowEffect(true);
            }
            if (m_ltPropPanel == null)
            {
                m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
            }
            m_ltPropPanel.Add(curPropModel);
        }

        /// <summary>
        /// First build: one row per property already held, then the skill section with one icon per
        /// entry in the skill award dictionary. The property rows come first, so the skill section
        /// ends up after them in the table.
        /// </summary>
        private void ShowPropertiesInfo()
        {
            if (m_tbPropAward == null)
            {
                return;
            }
            List<TempPropDetail> ltAllDetails = m_uiLogic.GetAlreadyHadPropDetailsList();
            for (int i = 0; i < ltAllDetails.Count; i++)
            {
                AddSinglePropertiesInfo(ltAllDetails[i]);
            }
            m_objSkillRoot = UiLogic.AddPanelWithPath(m_uiLogic.strSkillTitlePath, m_tbPropAward.transform);
            if (m_objSkillRoot == null)
            {
                UiLogic.RemovePanel(m_objSkillRoot);
            }
            else
            {
                m_objSkillRoot.transform.localPosition = Vector3.zero;
                m_objSkillRoot.transform.localScale = Vector3.one;

                // The skill icons go into the child table named "Table" inside the skill section
                // prefab.
                UITable tbSkillParent = m_objSkillRoot.transform.Find("Table").GetComponent<UITable>();
                if (tbSkillParent != null)
                {
                    Dictionary<int, bool> dictSkillState = m_uiLogic.GetSkillAwardState();
                    if(dictSkillState != null)
                    {
                        Dictionary<int, bool>.Enumerator sEnumerator = dictSkillState.GetEnumerator();
                        while (sEnumerator.MoveNext())
                        {
                            GameObject goSkill = UiLogic.AddPanelWithPath(m_uiLogic.strSkillIconPath, tbSkillParent.transform);
                            if (goSkill == null)
                            {
                                continue;
                            }
                            UiFuncTemplateSkillModelPanel skillModel = goSkill.GetComponent<UiFuncTemplateSkillModelPanel>();

                            if (skillModel == null)
                            {
                                UiLogic.RemovePanel(goSkill);
                            }
                            else
                            {
                                skillModel.UiLogic = UiLogic;
                                skillModel.Init();
                                // The lock flag is the negation of the dictionary value, matching
                                // RefreshPropertiesInfoByUpgrade.
                                skillModel.SetUp(sEnumerator.Current.Key, !sEnumerator.Current.Value);
                                skillModel.transform.localPosition = Vector3.zero;
                                skillModel.transform.localScale = Vector3.one;
                                if(m_ltSkillModelPanel == null)
                                {
                                    m_ltSkillModelPanel = new List<UiFuncTemplateSkillModelPanel>();
                                }
                                m_ltSkillModelPanel.Add(skillModel);
                            }
                        }

                        // The skill section is shown only when at least one icon panel was
                        // created, so an empty dictionary or failed panel loads hide it.
                        if(m_ltSkillModelPanel != null && m_ltSkillModelPanel.Count > 0)
                        {
                            CommonDesigner.SetObjectVisable(m_objSkillRoot, true);
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_objSkillRoot, false);
                        }
                    }
                    // The inner skill table is laid out before the outer property table, so the
                    // outer layout runs after the icons are in place.
                    tbSkillParent.Reposition();
                }
            }
            m_tbPropAward.Reposition();
            if(m_ScrollView != null)
            {
                // Scrolls the property list back to its start after the content changes.
                m_ScrollView.ResetPosition();
            }

        }

//刷新属性变化
        public void RefreshPorpChange(List<TempPropDetail> propDetailList)
        {
            if (m_tbPropAward == null)
            {
                return;
            }
            if(m_objSkillRoot != null)
            {
                m_objSkillRoot.transform.parent = null;
            }
            if(m_ltPropPanel == null)
            {
                m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
            }
            for(int i = 0; i < m_ltPropPanel.Count; i++)
            {
                // Clearing AddVal first means a row absent from propDetailList keeps only its
                // current value. A row with CurVal 0 and AddVal 5 that is not in the list drops to
                // AddVal 0 and is then removed.
                m_ltPropPanel[i].AddVal = 0;
            }
            for(int i = 0; i < propDetailList.Count; i++)
            {
                bool bHadThis = false;
                for(int j = 0; j < m_ltPropPanel.Count; j++)
                {
                    if(propDetailList[i].PropId == m_ltPropPanel[j].PropId)
                    {
                        bHadThis = true;
                        // No break here, so every row sharing this PropId is set up with the same
                        // detail.
                        m_ltPropPanel[j].SetUp(propDetailList[i]);
                    }
                }
                if (!bHadThis)
                {
                    AddPropModel(propDetailList[i]);
                }
            }
            if (m_ltPropPanel != null)
            {
                // Rows to remove are collected first and removed afterwards, so m_ltPropPanel is
                // not changed while it is being iterated.
                List<UiFuncTemplatePropertyModelPanel> ltToRemove = null;
                for (int i = 0; i < m_ltPropPanel.Count; i++)
                {
                    if (m_ltPropPanel[i] != null && m_ltPropPanel[i].CurVal <= 0 && m_ltPropPanel[i].AddVal <= 0)
                    {
                        if (ltToRemove == null)
                        {
                            ltToRemove = new List<UiFuncTemplatePropertyModelPanel>();
                        }
                        ltToRemove.Add(m_ltPropPanel[i]);
                    }
                }
                if (ltToRemove != null)
                {
                    for (int i = 0; i < ltToRemove.Count; i++)
                    {
                        m_ltPropPanel.Remove(ltToRemove[i]);
                    }
                    // Hands the removed rows back through UiLogic. They were already taken out of
                    // m_ltPropPanel above.
                    ToolsForUI.ClearPanelList<UiFuncTemplatePropertyModelPanel>(ref ltToRemove, UiLogic);
                }
            }
            // Reparents the skill section after any rows added above, keeping it last in the
            // table.
            if(m_objSkillRoot != null)
            {
                m_objSkillRoot.transform.parent = m_tbPropAward.transform;
                m_objSkillRoot.transform.localScale = Vector3.one;
                m_objSkillRoot.transform.localPosition = Vector3.zero;
            }
            m_tbPropAward.Reposition();
            if (m_ScrollView != null)
            {
                m_ScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Same creation steps as AddSinglePropertiesInfo, but never shows the row effect. Used by
        /// RefreshPorpChange for properties with no row yet.
        /// </summary>
        private void AddPropModel(TempPropDetail propInfo)
        {
            GameObject goPropModel = null;
            UiFuncTemplatePropertyModelPanel curPropModel = null;

            goPropModel = UiLogic.AddPanelWithPath(m_uiLogic.strPropAwardPath, m_tbPropAward.transform);
            if (goPropModel == null)
            {
                return;
            }
            curPropModel = goPropModel.GetComponent<UiFuncTemplatePropertyModelPanel>();
            if (curPropModel == null)
            {
                UiLogic.RemovePanel(goPropModel);
                return;
            }
            curPropModel.SetUp(propInfo);
            curPropModel.transform.localPosition = Vector3.zero;
            curPropModel.transform.localScale = Vector3.one;

            if(m_ltPropPanel == null)
            {
                m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
            }
            m_ltPropPanel.Add(curPropModel);
        }

        private void ShowFightsInfo()
        {
            if(m_labelGs != null)
            {
                // The value is truncated to int and formatted as plain digits, so 12345.7 shows as
                // "12345".
                m_labelGs.text = ((int)m_uiLogic.GetGsValue()).ToString("D");
            }
        }

        /// <summary>
        /// 初始化升阶滑动条
        /// </summary>
        void InitUpGradeSlider()
        {
            // The label text is picked by whether the component can upgrade. The fail-count bar is
            // updated only in the upgrade case and otherwise keeps its last value.
            CTempletDevourComponent DevourComp = m_uiLogic.TempDevourFunctionInfo.TempletDevourComp;
            if (DevourComp.IsCanUpGrade())
            {
                if (m_UpGradeSlider != null)
                {
                    m_UpGradeSlider.value = m_infoFunction.TempletDevourComp.FailNum * 1.0f / m_infoFunction.TempletDevourComp.DevourData.MaxFailNum;
                }
                if (m_PropTitle != null)
                {
                    m_PropTitle.text = CTools.GetTextByStrID(90171930);
                }
            }   
            else
            {
                if (m_PropTitle != null)
                {
                    m_PropTitle.text = CTools.GetTextByStrID(90171929);
                }
            }    
        }


        /// <summary>
        /// Hides the max-level, upgrade and devour roots, then shows one of them. Max level is
        /// checked first, so a maxed component never shows the upgrade layout, even if IsCanUpGrade
        /// would be true.
        /// </summary>
        void InitUpGradeInfo()
        {
            CTools.SetActive(m_objUpGradeRoot, false);
            CTools.SetActive(m_objMaxLevelObj, false);
            CTools.SetActive(m_objInlayRoot, false);
            CTempletDevourComponent DevourComp = m_uiLogic.TempDevourFunctionInfo.TempletDevourComp;
            if(DevourComp.IsMaxLevel())
            {
                CTools.SetActive(m_objMaxLevelObj, true); 
                return;
            }
            else if (DevourComp.IsCanUpGrade())
            {
                CTools.SetActive(m_objUpGradeRoot, true);
                CTools.SetActive(m_objUpgradeBtn, true);
                
                if (m_tbConsume != null)
                {
                    // Old consume panels are cleared before rebuilding, so calling this after
                    // every result does not stack duplicates.
                    ReleaseUpGradeConsume();
                    for(int i = 0; i < DevourComp.DevourData.ltConsume.Count; i++)
                    {
                        GameObject goItemConsume = null;
                        UiCommonSmallItemPanel curItemConsume = null;
                        goItemConsume = UiLogic.AddPanelWithPath(m_uiLogic.strItemConsumePath, m_tbConsume.transform);
                        if(goItemConsume == null)
                        {
                            continue;
                        }
                        curItemConsume = goItemConsume.GetComponent<UiCommonSmallItemPanel>();
                        if(curItemConsume == null)
                        {
                            UiLogic.RemovePanel(goItemConsume); 
                        }
                        else
                        {
                            RENLABEX.Data.ItemBaseData _baseData = null;
                            // TryGetValue leaves _baseData null for an unknown item id. The panel
                            // is then logged, positioned and tracked without item data.
                            RENLABEX.Data.ItemBaseData.Dict.TryGetValue(DevourComp.DevourData.ltConsume[i].nID, out _baseData);
                            if (_baseData != null)
                            {
                                curItemConsume.UiLogic = UiLogic;
                                curItemConsume.Init();
                                curItemConsume.AddClickEvent(m_uiLogic.m_iMoudlePlay, UiLogic);
                                curItemConsume.SetItemData(_baseData, DevourComp.DevourData.ltConsume[i].nValue, true);
                            }
                            else
                            {
                                BLog.E("itembase not Contion id ：" + DevourComp.DevourData.ltConsume[i].nID);
                            }
                            curItemConsume.transform.localPosition = Vector3.zero;
                            curItemConsume.transform.localScale = Vector3.one;
                            if (m_ltInlayConsumeItemPanel == null)
                            {
                                m_ltInlayConsumeItemPanel = new List<UiCommonSmallItemPanel>();
                            }
                            m_ltInlayConsumeItemPanel.Add(curItemConsume);
                        }
                    }
                    m_tbConsume.Reposition();
                }
            }
            else
            {
                CTools.SetActive(m_objInlayRoot, true);
                // The devour layout shows no upgrade cost, so any consume panels from an earlier
                // upgrade layout are returned.
                ReleaseUpGradeConsume();
            }

        }
        void OnClickUpgradeBtn(GameObject go)
        {
            // Only sends the request. Nothing on screen changes here until a result reaches
            // DevourSuccessCallback through the subscribed event.
            m_uiLogic.RequestDevourUpGrade();
        }

        void OnClickHelpBtn(GameObject go)
        {
            // Opens the shared explanation panel with the help id configured on the function data.
            m_uiLogic.m_iMoudlePlay.UICommonExplainLogic.Open(m_infoFunction.FunctionData.helpId);
        }

        public void ReleaseUpGradeConsume()
        {
            // Passes the field by ref, so the helper can replace the list field itself as well as
            // return its panels.
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltInlayConsumeItemPanel, UiLogic);
        }

        /// <summary>
        /// Returns skill icons, property rows and the skill section root through UiLogic. It does
        /// nothing when UiLogic is null. The icons are cleared before their parent root is removed.
        /// </summary>
        void RemovePropInfo()
        {
            if (UiLogic == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList<UiFuncTemplateSkillModelPanel>(ref m_ltSkillModelPanel, UiLogic);
            ToolsForUI.ClearPanelList<UiFuncTemplatePropertyModelPanel>(ref m_ltPropPanel, UiLogic);
            UiLogic.RemovePanel(m_objSkillRoot);
        }

        void ReleaseTilteInfo()
        {
            // Setting the field to null after Destroy makes repeated calls do nothing, which
            // matters because ShowTitleInfo and Release both call this.
            if (m_aModel != null)
            {
                m_aModel.Destroy();
                m_aModel = null;
            }
        }

        /// <summary>
        /// Undoes Init and ShowFinished: hides the effects, unsubscribes the event handler,
        /// destroys the title model and returns all tracked panels. base.Release runs last, after
        /// the helpers that still call into UiLogic.
        /// </summary>
        public override void Release()
        {
            CTools.SetActive(m_goUpgradeEffectAttachment, false);
            CTools.SetActive(m_goDevourEffectAttachment, false);
            m_uiLogic.m_iMoudlePlay.LogicTemplateSys.RefreshDevourAction -= DevourSuccessCallback;
            ReleaseTilteInfo();
            RemovePropInfo();
            ReleaseUpGradeConsume();
            base.Release();
        }

    }
}
