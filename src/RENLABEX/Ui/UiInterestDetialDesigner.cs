/*
 * Fills the detail window for the interest whose id the attached UiInterestDetialLogic holds.
 * Setup looks up that interest's InterestData row, sets its icons, picture and texts, and then
 * spawns panel lists for function buttons, upgrade buttons, property bonuses and per-level
 * description rows under their tables. Each spawned panel is kept in one of four lists, and
 * ClearAll empties them before every rebuild and on Release, so repeated Setup calls replace
 * panels instead of stacking them. Init must run first because it casts UiLogic into m_aUiLogic.
 * Setup runs again after an upgrade-success event and after each pre/next click, which move the
 * logic to another interest.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 功能说明：副职业的详情界面
    /// </summary>
    public class UiInterestDetialDesigner : NGUIDesignerBase
    {
        [Tooltip("副职业图标")]
        public UISprite m_uiSpriteInterestIcon;

        [Tooltip("副职业名字图标")]
        public UISprite m_uiSpruteInterestName;

        [Tooltip("副职业大图")]
        public UITexture m_uiTextureInterestPic;

        [Tooltip("副职业战力值")]
        public UILabel m_uiLabelGs;

        [Tooltip("副职业描述")]
        public UILabel m_uiLabelDesc;

        [Tooltip("副职业RP描述")]
        public UILabel m_uiLabelRpDesc;

        [Tooltip("副职业属性加成")]
        public UITable m_uiTablePropAdds;

        [Tooltip("等级相关")]
        public UiInterestLevelPanel m_aUiInterestLevelPanel;

        [Tooltip("左侧升级按钮组")]
        public UITable m_uiTableUpgradeBtnGroup;

        [Tooltip("右侧功能按钮组")]
        public UITable m_uiTableFunctionBtnGroup;

        [Tooltip("副职业等级称号")]
        public UIScrollView m_uiScrollViewLevelName;

        [Tooltip("副职业等级称号")]
        public UITable m_uiTableLevelName;
        /// <summary>
        /// Holds the level description rows made by SetupLevelDesc. It is created with the object,
        /// so it is not null when the first rows are added; ClearLevelDescPanelList empties it.
        /// </summary>
        System.Collections.Generic.List<UiInterestLevelDescPanel> m_ltLevelDescPanels = new System.Collections.Generic.List<UiInterestLevelDescPanel>();

        [Tooltip("前一个按钮")]
        public UIButton m_uiButtonPre;

        [Tooltip("下一个按钮")]
        public UIButton m_uiButtonNext;

        public override void Init()
        {
            base.Init();


            // If UiLogic is not a UiInterestDetialLogic, the cast gives null and Init does nothing
            // beyond the base setup: no content, and no handlers on the pre/next buttons.
            m_aUiLogic = UiLogic as UiInterestDetialLogic;
            if (m_aUiLogic != null)
            {
                // This is a plain assignment, so it replaces any handler already stored on the
                // logic instead of adding another one.
                m_aUiLogic.EventInterestUpgradeSuccess = OnUpgradeSuccess;
                Setup();

                bool havePre = false;
                bool haveNext = false;
                // Only the first visibility of the two buttons comes from here; OnClickPre and
                // OnClickNext update it after that.
                m_aUiLogic.HavePreAndNext(out havePre, out haveNext);
                if (m_uiButtonPre != null)
                {
                    AddClickEvent(m_uiButtonPre.gameObject, OnClickPre);
                    m_uiButtonPre.gameObject.SetActive(havePre);
                }

                if (m_uiButtonNext != null)
                {
                    AddClickEvent(m_uiButtonNext.gameObject, OnClickNext);
                    m_uiButtonNext.gameObject.SetActive(haveNext);
                }
            }
        }

        public override void Release()
        {
            // Child panels are released and removed before the base teardown runs.
            ClearAll();
            base.Release();
        }

        /// <summary>
        /// Rebuilds the whole window from the logic's current interest id and IntersetInfo. Static
        /// fields are overwritten, and every generated list is rebuilt from scratch.
        /// </summary>
        public void Setup()
        {
            // Clearing comes first so a rebuild replaces the old rows. If the lookup below fails,
            // the lists stay empty.
            ClearAll();
            if (m_aUiLogic != null)
            {
                int nInterestId = m_aUiLogic.IntersetId;

                RENLABEX.Data.InterestData aInterestData = null;
                // A missing or null InterestData row returns early. The icons, picture and labels
                // then keep whatever the previous interest set, and only the panel lists are
                // empty.
                if (RENLABEX.Data.InterestData.Dict.TryGetValue(RENLABEX.Data.InterestData.GetKeyByInterestId(nInterestId), out aInterestData) == false || aInterestData == null)
                {
                    return;
                }

                if (m_uiSpriteInterestIcon != null)
                {
                    SetIcon(m_uiSpriteInterestIcon, aInterestData.icon);
                }

                if (m_uiSpruteInterestName != null)
                {
                    SetIcon(m_uiSpruteInterestName, aInterestData.name_icon);
                }

                // A null picture leaves the texture as it was, instead of clearing it.
                if (m_uiTextureInterestPic != null && aInterestData.picture != null)
                {
                    SetTexture(m_uiTextureInterestPic, aInterestData.picture);
                }

                if (m_uiLabelDesc != null)
                {
                    // des goes through CTools.GetTextByTxtData, while rpdes below is shown as a
                    // raw string.
                    m_uiLabelDesc.text = aInterestData.des != null? CTools.GetTextByTxtData(aInterestData.des) : string.Empty;
                }

                if (m_uiLabelRpDesc != null)
                {
                    m_uiLabelRpDesc.text = aInterestData.rpdes != null ? aInterestData.rpdes : string.Empty;
                }

                //功能按钮
                if (m_uiTableFunctionBtnGroup != null)
                {
                    RENLABEX.Data.FunctionBtnInfo[] aryFuncBtnGroup = aInterestData.GetFuncBtnList();
                    if (aryFuncBtnGroup != null && 0 < aryFuncBtnGroup.Length)
                    {
                        // One panel is requested per button entry. The delegate runs per index and
                        // reads the captured aryFuncBtnGroup, so the index maps straight into that
                        // array.
                        ToolsForUI.AddPanelList<UiFuncBtnPanel>(ref m_ltFuncBtnGroup, UiLogic, aryFuncBtnGroup.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/DetailsWindow_skill.prefab", m_uiTableFunctionBtnGroup.transform, delegate (UiFuncBtnPanel aPanel, int nIndex)
                        {
                            if (aPanel != null && aryFuncBtnGroup[nIndex] != null)
                            {
                                aPanel.UiLogic = UiLogic;
                                aPanel.Init();

                                RENLABEX.Data.TxtData aTxtData=null;
                                // A missing text or background entry does not stop the button; it
                                // becomes an empty string in the Setup call below.
                                RENLABEX.Data.TxtData.Dict.TryGetValue(aryFuncBtnGroup[nIndex].nBtnTxtID, out aTxtData);

                                RENLABEX.Data.SourceData aSourceData=null;
                                RENLABEX.Data.SourceData.Dict.TryGetValue(aryFuncBtnGroup[nIndex].nBtnBackgroundSourceID, out aSourceData);


                                aPanel.Setup(m_aUiLogic.MoudlePlay, aryFuncBtnGroup[nIndex].eToUiType, aryFuncBtnGroup[nIndex].nPara1, aryFuncBtnGroup[nIndex].nPara2, aTxtData!=null ? aTxtData.Txt : string.Empty, aSourceData!=null ? aSourceData.SourcePath : string.Empty);
                            }
                        });

                        // Reposition runs after the children are added so the table lays out the
                        // new buttons.
                        m_uiTableFunctionBtnGroup.Reposition();
                    }
                }

                //升级按钮
                if (m_uiTableUpgradeBtnGroup != null)
                {
                    RENLABEX.Data.UpLevelButtonInfo[] aryUpgradeBtnGroup = aInterestData.GetUpgradeBtnList();
                    if (aryUpgradeBtnGroup != null && 0 < aryUpgradeBtnGroup.Length)
                    {
                        ToolsForUI.AddPanelList<UiFuncBtnPanel>(ref m_ltUpgradeBtnGroup, UiLogic, aryUpgradeBtnGroup.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/DetailsWindow_button.prefab", m_uiTableUpgradeBtnGroup.transform,
                            delegate (UiFuncBtnPanel aPanel, int nIndex)
                        {
                            if (aPanel != null && aryUpgradeBtnGroup[nIndex] != null)
                            {
                                aPanel.UiLogic = UiLogic;
                                aPanel.Init();
                                // Upgrade buttons take their caption from aBtnTxt and always pass
                                // an empty background path, unlike the function buttons.
                                aPanel.Setup(m_aUiLogic.MoudlePlay, aryUpgradeBtnGroup[nIndex].eToUiType, aryUpgradeBtnGroup[nIndex].nPara1, aryUpgradeBtnGroup[nIndex].nPara2, aryUpgradeBtnGroup[nIndex].aBtnTxt != null ? aryUpgradeBtnGroup[nIndex].aBtnTxt.Txt : string.Empty, string.Empty);
                            }
                        });

                        m_uiTableUpgradeBtnGroup.Reposition();
                    }
                }
                int nLevel = 0;
                // Property bonuses and the power value are shown only when the logic has an
                // IntersetInfo. Without one, the property table stays empty after ClearAll and the
                // power label shows 0.
                if (m_aUiLogic.IntersetInfo != null)
                {
                    nLevel = m_aUiLogic.IntersetInfo.nLevel;

                    //四个属性
                    if (m_uiTablePropAdds != null)
                    {
                        RENLABEX.Data.IdAndIntValue[] aryPropAddInfo = m_aUiLogic.GetCurPropAddCount();
                        if (aryPropAddInfo != null)
                        {
                            ToolsForUI.AddPanelList<UiPropPanel>(ref m_ltProps, UiLogic, aryPropAddInfo.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/attribute.prefab", m_uiTablePropAdds.transform, delegate (UiPropPanel aPanel, int nIndex)
                            {
                                // The index is checked against the array, so a panel beyond its
                                // length is left unset.
                                if (aPanel != null && nIndex < aryPropAddInfo.Length)
                                {
                                    aPanel.UiLogic = UiLogic;
                                    aPanel.Init();
                                    aPanel.Setup(aryPropAddInfo[nIndex], m_aUiLogic.MoudlePlay);
                                }
                            });

                            if (m_uiTablePropAdds != null)
                            {
                                m_uiTablePropAdds.Reposition();
                            }
                        }
                    }

                    if (m_uiLabelGs != null)
                    {
                        m_uiLabelGs.text = m_aUiLogic.IntersetInfo.nCurPower.ToString();
                    }
                }
                else
                {
                    if (m_uiLabelGs != null)
                    {
                        m_uiLabelGs.text = "0";
                    }
                }

                //升级相关
                if (m_aUiInterestLevelPanel != null)
                {
                    // IntersetInfo is passed through even when it is null. OnClickFullLevel is the
                    // callback the level panel receives.
                    m_aUiInterestLevelPanel.Setup(aInterestData, m_aUiLogic.IntersetInfo, m_aUiLogic.MoudlePlay, OnClickFullLevel);
                }

                //副职业等级列表
                RENLABEX.Data.InterestLevelData[] arrLevelDataGroup = RENLABEX.Data.InterestLevelData.GetLevelDataAryByIntersetId(m_aUiLogic.IntersetId);
                // A null level array leaves the list empty, but the table and scroll view are
                // still repositioned below.
                if (arrLevelDataGroup != null)
                {
                    RENLABEX.Data.InterestLevelData aLevelData = null;
                    // With no IntersetInfo the current level stays 0, so every level above 0 is
                    // built as locked.
                    int nCurLevel = 0;
                    if (m_aUiLogic.IntersetInfo != null)
                    {
                        nCurLevel = m_aUiLogic.IntersetInfo.nLevel;
                    }
                    for (int i = 0; i < arrLevelDataGroup.Length; i++)
                    {
                        aLevelData = arrLevelDataGroup[i];
                        bool bLock = false;
                        // A row is locked only when its level is above the current one. For
                        // example, at current level 3, a level 4 row uses the locked prefab and a
                        // level 3 row uses the unlocked one.
                        if (aLevelData.level > nCurLevel)
                        {
                            bLock = true;
                        }

                        if (aLevelData != null && aLevelData.arrDesID != null)
                        {
                            // Each description id becomes its own row with index j. A level with
                            // three ids makes three rows, and all three share that level's lock
                            // state.
                            for (int j = 0; j < aLevelData.arrDesID.Length; j++)
                            {
                                SetupLevelDesc(aLevelData, j, bLock);
                            }
                        }
                    }
                }
                if (m_uiTableLevelName != null)
                {
                    // Runs once after all rows exist, so the table is laid out a single time per
                    // rebuild.
                    m_uiTableLevelName.Reposition();
                }

                if (m_uiScrollViewLevelName != null)
                {
                    // Moves the scroll view back to its start position, because the content has
                    // just been replaced.
                    m_uiScrollViewLevelName.ResetPosition();
                }
            }
        }

        /// <summary>
        /// The id argument is not used; the whole window is rebuilt for the logic's current
        /// interest.
        /// </summary>
        void OnUpgradeSuccess(int nInterestId)
        {
            Setup();
        }

        /// <summary>
        /// The info argument is not used; the request goes to the logic's OpenAdvLogic.
        /// </summary>
        void OnClickFullLevel(RENLABEX.Game.CInterestInfo aIterestInfo)
        {
            m_aUiLogic.OpenAdvLogic();
        }



        void ClearPropPanelList()
        {
            // OnReleaseOnePropPanel is the per-panel callback, so each property panel gets
            // Release.
            ToolsForUI.ClearPanelList<UiPropPanel>(ref m_ltProps, UiLogic, OnReleaseOnePropPanel);
        }

        void OnReleaseOnePropPanel(UiPropPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        void OnReleasePanel(UiFuncBtnPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.Release();
            }
        }

        void ClearFuncBtnGroup()
        {
            // The function and upgrade lists share OnReleasePanel, because both hold
            // UiFuncBtnPanel.
            ToolsForUI.ClearPanelList<UiFuncBtnPanel>(ref m_ltFuncBtnGroup, UiLogic, OnReleasePanel);
        }

        void ClearUpgradeBtnGroup()
        {
            ToolsForUI.ClearPanelList<UiFuncBtnPanel>(ref m_ltUpgradeBtnGroup, UiLogic, OnReleasePanel);
        }

        /// <summary>
        /// Each row is released first and then its GameObject is removed through UiLogic. Null
        /// entries are skipped, and the list is emptied last so it can be refilled.
        /// </summary>
        void ClearLevelDescPanelList()
        {
            if (m_ltLevelDescPanels == null)
            {
                return;
            }
            for (int i = 0; i < m_ltLevelDescPanels.Count; i++)
            {
                if (m_ltLevelDescPanels[i] != null)
                {
                    m_ltLevelDescPanels[i].Release();
                    UiLogic.RemovePanel(m_ltLevelDescPanels[i].gameObject);
                }
            }
            m_ltLevelDescPanels.Clear();
        }

        /// <summary>
        /// Picks the prefab by bLock and adds the row under the level table. Without that table
        /// nothing is created.
        /// </summary>
        void SetupLevelDesc(RENLABEX.Data.InterestLevelData aInterestLevelData, int nIdx, bool bLock)
        {
            if (m_uiTableLevelName == null)
            {
                return;
            }
            GameObject aObjPanel = null;
            if (bLock)
            {
                aObjPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/unlock_low.prefab", m_uiTableLevelName.transform);
            }
            else
            {
                aObjPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/unlock_high.prefab", m_uiTableLevelName.transform);
            }
            if (aObjPanel == null)
            {
                return;
            }
            UiInterestLevelDescPanel aPanel = aObjPanel.GetComponent<UiInterestLevelDescPanel>();
            // An object without the row component is destroyed and not tracked, so no half-set row
            // remains under the table.
            if (aPanel == null)
            {
                Object.Destroy(aObjPanel);
                return;
            }
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // The click handler is set after Init and before Setup, so it is in place before the
            // row's data is filled in.
            aPanel.EventClickGoto = OnClickGoto;
            aPanel.Setup(aInterestLevelData, nIdx);

            // Only rows that got a component are added here, and ClearLevelDescPanelList will
            // later release them.
            m_ltLevelDescPanels.Add(aPanel);

        }

        /// <summary>
        /// Handles a row click. The lock is worked out again from the level at click time, not
        /// taken from when the row was built.
        /// </summary>
        void OnClickGoto(RENLABEX.Data.InterestLevelData aInterestLevelData, int nIdx)
        {
            int nCurLevel = 0;
            if (m_aUiLogic.IntersetInfo != null)
            {
                nCurLevel = m_aUiLogic.IntersetInfo.nLevel;
            }
            bool bLock = false;
            if (aInterestLevelData.level > nCurLevel)
            {
                bLock = true;
            }
            string strInterestName = string.Empty;
            if (m_aUiLogic.IntersetInfo != null && 
                m_aUiLogic.IntersetInfo.TemplateData!=null && 
                m_aUiLogic.IntersetInfo.TemplateData.name != null)
            {
                strInterestName = m_aUiLogic.IntersetInfo.TemplateData.name;
            }

            int nLevel = aInterestLevelData.level;
            // Nothing happens unless the level has a goto entry at nIdx, the same check the row
            // uses to show its goto marker.
            if (aInterestLevelData.arrGoParaBtn != null && aInterestLevelData.arrGoParaBtn.Length > nIdx)
            {
                if (bLock)
                {
                    // For example, row level 5 with current level 3 shows a notice built from the
                    // interest name and level 5 instead of opening anything.
                    m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90090895, strInterestName, nLevel));
                }
                else
                {
                    // An unlocked row opens the UI type named in the entry at the same index as
                    // the clicked description.
                    RENLABEX.Data.GoParaButtonInfo aPara = aInterestLevelData.arrGoParaBtn[nIdx];
                    m_aUiLogic.MoudlePlay.OpenUiForType(aPara.eToUiType, aPara.nPara1, aPara.nPara2);
                }
            }
        }

        void ClearAll()
        {
            // Empties all four generated lists; each helper handles its own list.
            ClearPropPanelList();
            ClearUpgradeBtnGroup();
            ClearFuncBtnGroup();
            ClearLevelDescPanelList();
        }

        void OnClickNext(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                // Next returns whether yet another interest follows. The pre button is shown
                // because the logic has just moved forward.
                bool haveNext = m_aUiLogic.Next();
                if (m_uiButtonNext != null)
                {
                    m_uiButtonNext.gameObject.SetActive(haveNext);
                }
                if (m_uiButtonPre != null)
                {
                    m_uiButtonPre.gameObject.SetActive(true);
                }

                Setup();
            }
        }

        void OnClickPre(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                // Mirrors OnClickNext: Pre tells whether the pre button stays, and next is shown
                // because there is now a later interest.
                bool havePre = m_aUiLogic.Pre();
                if (m_uiButtonPre != null)
                {
                    m_uiButtonPre.gameObject.SetActive(havePre);
                }
                if (m_uiButtonNext != null)
                {
                    m_uiButtonNext.gameObject.SetActive(true);
                }

                Setup();
            }
        }

        UiInterestDetialLogic m_aUiLogic;
        /// <summary>
        /// These three lists start null and are passed by ref to ToolsForUI's add and clear
        /// helpers.
        /// </summary>
        System.Collections.Generic.List<UiPropPanel> m_ltProps;

        System.Collections.Generic.List<UiFuncBtnPanel> m_ltFuncBtnGroup;
        System.Collections.Generic.List<UiFuncBtnPanel> m_ltUpgradeBtnGroup;
    }
}
