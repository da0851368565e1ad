/*
 * Shows the detail view of one title: its name text or icon, quality background, stars, property
 * bonuses, upgrade costs, how it is obtained, its remaining time, and the use, release and upgrade
 * buttons. Init casts the generic UiLogic to UiTitleMainLogic, and nearly every later path goes
 * through that field. Setup takes either an owned CRoleTitleInfo or bare TitleData. It clears the
 * child panels spawned last time, rebuilds the property and cost rows from the table data, and
 * then settles which buttons are visible. For an owned title it hands off to SetTitleInfo, which
 * starts a repeating countdown against the server clock. Release removes the child panels, stops
 * that timer and drops the logic and event references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using Array = System.Array;
using String = System.String;
using Random = UnityEngine.Random;

/// <summary>
/// Spawned property and cost rows are kept in two lists, so they can be removed through the logic
/// object before each rebuild and again on Release.
/// </summary>
public class UiTitleDetailPanel : NGUIPanelBase {

    #region entry points

	#region construct

	#endregion

	#region destruction

	#endregion

	#region lifecycle calls

    /// <summary>
    /// Must run before Setup and the refresh methods, which dereference m_iUiLogic. If UiLogic is
    /// null the field stays null. The explicit cast throws InvalidCastException if UiLogic is any
    /// other logic type.
    /// </summary>
    public override void Init() {

        if (UiLogic != null) {
            m_iUiLogic = (UiTitleMainLogic) UiLogic;
        }

        base.Init();
    }


    /// <summary>
    /// Stores the owned record and shows remaining seconds as nLastTime minus the server time
    /// truncated to int. For example, nLastTime 1000 at server time 940 shows a formatted 60 and
    /// starts the RefreshTime countdown. A null record changes nothing, neither the label nor the
    /// buttons.
    /// </summary>
    public void SetTitleInfo(CRoleTitleInfo aTitleInfo) {

       if(aTitleInfo != null) {
           m_aTitleInfo = aTitleInfo;
           if(m_uiLabelTitleTime != null) {
                int a = aTitleInfo.nLastTime - (int) CGameMaster.Instance.MoudlePlay.Master.CurServerTime;

                // Zero or less means the time is already used up, so a fixed text is shown and no
                // timer is started.
                if(a <= 0) {
                    CTools.SetActive(m_uiLabelTitleTime.gameObject, true);
                    m_uiLabelTitleTime.text = CTools.GetTextByStrID(90095900);
                }
                else {
                    CTools.SetActive(m_uiLabelTitleTime.gameObject, true);
                    // The value is wrapped in NGUI colour markup. The timer is stopped before it
                    // is restarted, so repeated calls do not stack several repeating callbacks on
                    // the shared timer object.
                    m_uiLabelTitleTime.text = "[fe4366]" + CTools.Get00_00TimeFormatBySeconds(a) + "[-]";
                    TimeCallBack.StopAllSelf(m_uiLastTimer);
                    TimeCallBack.BeginForNormalCallBack(m_uiLastTimer,1,RefreshTime,TimeCallBack.E_Style.E_Style_Repeat);
                }
            }
            RefreshTitleState(aTitleInfo.nTitleId);
            // The red point is requested only while IsShowPoint is 0.
            SetRedPoint(aTitleInfo.IsShowPoint == 0);
       }
   }
    /// <summary>
    /// Hides the optional parts so Setup starts from a blank state; each title type then turns back
    /// on only what it needs.
    /// </summary>
    void SetTitleDefault() {
        
        if(m_uiLabelShowType1 != null) {
            m_uiLabelShowType1.gameObject.SetActive(false);
        }

        if (m_traNotOwnedRoot != null)
        {
            m_traNotOwnedRoot.gameObject.SetActive(false);
        }

        if (m_uiSpriteTitle != null) {
            m_uiSpriteTitle.gameObject.SetActive(false);
        }

        if(m_uiLabelNoConsum != null) {
            m_uiLabelNoConsum.gameObject.SetActive(false);
        }

        SetBtnGray(false);
     
        SetRedPoint(false);

    }
    /// <summary>
    /// Timer callback that recomputes the remaining seconds on each tick. With no stored record the
    /// value stays 0, so the label shows a formatted zero.
    /// </summary>
    private void RefreshTime(object iTarget) {

        int a = 0;

        if(m_aTitleInfo != null) {
            a = m_aTitleInfo.nLastTime - (int) m_iUiLogic.MoudlePlay.Master.CurServerTime; 
        }
        
        // Unlike SetTitleInfo, zero still renders as a countdown here. For example, at nLastTime
        // 500 and server time 500 it shows 0, and the next tick at 501 gives -1 and switches to
        // the expiry text.
        if(a >= 0) {
            m_uiLabelTitleTime.text = "[fe4366]" + CTools.Get00_00TimeFormatBySeconds(a) + "[-]";
        }
        else {

            if(m_uiLabelTitleTime != null) {

                // A title_time of -1 picks a different text from every other value; Setup and
                // SetTitleTime make the same split.
                if(m_aTitleInfo.aTitleData.title_time != -1) { 
                    m_uiLabelTitleTime.text = CTools.GetTextByStrID(90095899);
                }
                else {
                    m_uiLabelTitleTime.text = CTools.GetTextByStrID(90095900);
                }
                
            }

            // Stopping here ends the repeat, so the expiry text is written only once.
            TimeCallBack.StopAllSelf(m_uiLastTimer);

        }
    }
    /// <summary>
    /// Sets Use and Release from two facts. It checks whether the role's equipped TitleId equals
    /// nTitleId, and whether MoudlePlay.UITitleMainLogic has a record for it. For example, with
    /// TitleId 7: id 7 hides Use and shows Release, an owned id 8 shows Use only, and an unowned id
    /// 8 hides both. It returns without changes when that logic is null.
    /// </summary>
    public void RefreshTitleState(int nTitleId) {

        if(m_iUiLogic.MoudlePlay.UITitleMainLogic == null) {
            return;
        }

        bool useTitleIsThis = nTitleId == m_iUiLogic.MoudlePlay.RoleInfo.TitleId;

        bool isOwnedTitle = m_iUiLogic.MoudlePlay.UITitleMainLogic.GetTitleInfoById(nTitleId) != null;

        if(m_uiBtnUse != null) {
            m_uiBtnUse.gameObject.SetActive(!useTitleIsThis && isOwnedTitle);
        }

        if (m_uiBtnRelease != null) {
            m_uiBtnRelease.gameObject.SetActive(useTitleIsThis);
        }

        if(m_uiUseReleaseUpLevelTalbe != null) {
            // Re-lays out the button table so hidden buttons leave no gap.
            m_uiUseReleaseUpLevelTalbe.Reposition();
        }


       
    }
    /// <summary>
    /// Main entry point; Init must have run first. When aTitleInfo is given, its table data wins
    /// over aData, and aData is used only when there is no owned record. IsGray is forwarded to the
    /// property rows. When both arguments are null, only the defaults, cleared stars and hidden
    /// grey stars are applied.
    /// </summary>
    public void Setup(CRoleTitleInfo aTitleInfo, bool IsGray = true, TitleData aData = null) {

        // The handlers read m_aRoleTitleInfo at click time. That field is only overwritten when
        // aTitleInfo is non-null, so a Setup with only aData leaves the previous owned record in
        // place for these buttons.
        ToolsForUI.AddClickEvent(m_uiBtnUse, SendEquipTittleMsg);
        ToolsForUI.AddClickEvent(m_uiBtnRelease, SendReleaseTittleMsg);
        ToolsForUI.AddClickEvent(m_uiBtnUpLevel, SendTittleUpgradeMsg);

        if(m_uiLabelNoProp != null) {
            m_uiLabelNoProp.gameObject.SetActive(false);
        }
        

        SetTitleDefault();
        TitleData titleData = aTitleInfo != null ? aTitleInfo.aTitleData : aData;

        if (aTitleInfo != null)
        {
            m_aRoleTitleInfo = aTitleInfo;
            // Lights the stars whose index is below TittleLv; for example, level 3 with five star
            // objects lights indices 0 to 2.
            StarShow(aTitleInfo.TittleLv);
        }
        else{
            StarShow(0);
        }

        // The grey star row shows only when strengthen is 1, and is hidden when there is no data
        // at all.
        if(titleData != null && titleData.strengthen == 1) {
           GrayStarShow(true);
        }
        else {
           GrayStarShow(false);
        }

        if (titleData != null) {

            // title_type1 picks the display. Type 1 shows coloured text from title_performance.
            // Type 2 shows the title_performance icon. Type 3 shows the record's own name label
            // plus the icon. Any other value shows neither, because SetTitleDefault hid both.
            if(titleData.title_type1 == 1) {
                CTools.SetActive(m_uiSpriteTitle.gameObject, false);

                if(m_uiLabelShowType1 != null) {
                    m_uiLabelShowType1.gameObject.SetActive(true);
                    int a = titleData.title_performance;
                    m_uiLabelShowType1.text = ToolsForUI.GetTitleFormatedByQuality(
                                                        titleData.title_color, CTools.GetTextByStrID(a));
                }
                

            }
            else if (titleData.title_type1 == 2 ) {
                if (m_uiSpriteTitle != null) {
                    m_uiSpriteTitle.gameObject.SetActive(true);
                    int a = titleData.title_performance;
                    SetIcon(m_uiSpriteTitle, a);
                }
            }
            else if (titleData.title_type1 == 3) {
                // Type 3 needs an owned record. Without one the panel releases itself and skips
                // the rest of Setup, which also clears m_iUiLogic, so Init must run again before
                // the panel is reused.
                if (aTitleInfo == null)
                {
                    Release();
                    return;
                }

                if (m_uiLabelShowType1 != null)
                {
                    m_uiLabelShowType1.gameObject.SetActive(true);
                    m_uiLabelShowType1.text = aTitleInfo.GetRoleTitleName(CRoleTitleInfo.RoleTitleShowType.LABEL);
                }

               

                if(m_uiSpriteTitle != null) {
                    m_uiSpriteTitle.gameObject.SetActive(true);
                     
                    int a = titleData.title_performance;
                    // The icon's visibility follows the value SetIcon returns, so the label stays
                    // alone when the icon cannot be set.
                    CommonDesigner.SetObjectVisable(m_uiSpriteTitle.gameObject, SetIcon(m_uiSpriteTitle, a));
                   
                }
            }

            if(m_uiSpriteQualityBg != null) {
                // Quality values outside 1 to 5 map to icon id 0.
                SetIcon(m_uiSpriteQualityBg, SetTitleQualityBg(titleData.title_color));
            }

            if(m_uiLabelTitleName != null) {
                // title_name holds a numeric string id. int.Parse throws FormatException on
                // anything else.
                m_uiLabelTitleName.text = ToolsForUI.GetTitleFormatedByQuality(titleData.title_color, 
                                                    CTools.GetTextByStrID(int.Parse(titleData.title_name)));
            }


            // Rows from the previous Setup are removed first, so calling Setup again does not pile
            // up duplicate rows.
            ToolsForUI.ClearPanelList(ref m_ltPropItemPanel, m_iUiLogic);
            ToolsForUI.ClearPanelList(ref m_ltConsumItemPanel, m_iUiLogic);


            // The whole property section is skipped unless both the table and its empty-state
            // label are assigned.
            if (m_uiTableAddProperty != null && m_uiLabelNoProp != null) {

                // A title_addition equal to the string "-1" shows the no-property text instead of
                // rows. The same check also gates the cost section.
                if(titleData != null && titleData.title_addition == "-1") {
                    m_uiLabelNoProp.gameObject.SetActive(true);
                    m_uiLabelNoProp.text = CTools.GetTextByStrID(90095901);
                }
                else if (aTitleInfo != null) {
              
                   // At level 0 the base addition list is paired with the level 1 properties, so
                   // each row shows the gain from upgrading. Without level 1 data it falls back to
                   // the base list with no gain.
                   if (aTitleInfo.TittleLv == 0) {
                        List<IdAndFloatValue> ltNextLvl = aTitleInfo.aTitleData.GetProperties(aTitleInfo.TittleLv + 1);

                        if (ltNextLvl != null) {
                            if (aTitleInfo.aTitleData.arrTitleAddition != null && aTitleInfo.aTitleData.TittleAdditionList != null) {
                                // Rows are built only when both arrTitleAddition and
                                // TittleAdditionList exist, but the empty label is hidden either
                                // way.
                                SetTitleProp(aTitleInfo.aTitleData.TittleAdditionList, ltNextLvl, IsGray);
                            }
                            m_uiLabelNoProp.gameObject.SetActive(false);
                        }
                        else {
                            SetTitleProp(titleData.TittleAdditionList);
                        }
                        
                    }
                    else {
                        
                        List<IdAndFloatValue> ltCurLvProp =   aTitleInfo.aTitleData.GetProperties(aTitleInfo.TittleLv);

                        if (ltCurLvProp != null && aTitleInfo.aTitleData.DicLvProperties != null) {
                           
                            // For example, five level entries at level 5 count as full level.
                            // Passing null as the next list puts SetTitleProp in its single-list
                            // mode, which shows current values with a gain of 0.
                            if (aTitleInfo.aTitleData.DicLvProperties.Count == aTitleInfo.TittleLv) { //满级
                                SetTitleProp(ltCurLvProp, null, IsGray);
                            }
                            else {
                                // Below full level, the current and next level lists are paired.
                                // If the next level has no data, no rows are built.
                                List<IdAndFloatValue> ltNextLvProp = aTitleInfo.aTitleData.GetProperties(aTitleInfo.TittleLv + 1);
                                
                                if (ltNextLvProp != null) {
                                    SetTitleProp(ltCurLvProp, ltNextLvProp, IsGray) ;
                                }
                            }
             
                        }
                        else {
                            if(aTitleInfo.TittleLv == 0 && ltCurLvProp == null) { //默认的第零级别且为空
                                SetTitleProp(titleData.TittleAdditionList,null,false);
                            }
                            
                        }
                        
                    }
                   
                }
                else {
                    // A title that is not owned shows its base addition list with no gain.
                    m_uiLabelNoProp.gameObject.SetActive(false);
                    SetTitleProp(titleData.TittleAdditionList,null,false);
                }
            }

            // Only the full-level branch sets this flag; it later forces the upgrade button
            // hidden.
            bool  bMaxLv = false;

            if(m_uiTableItemConsum != null && m_uiLabelNoConsum != null) {
                
                m_uiTableItemConsum.gameObject.SetActive(true);

                if(titleData != null && titleData.title_addition == "-1") {
                    m_uiBtnUpLevel.gameObject.SetActive(false);
                    m_uiLabelNoConsum.gameObject.SetActive(true);
                    m_uiLabelNoConsum.text = CTools.GetTextByStrID(90095901);
                }
                else if(aTitleInfo != null) {

                    // At level 0 the cost shown is that of level 1. A null or empty cost hides the
                    // cost table and shows a message instead.
                    if(aTitleInfo.TittleLv == 0) {
                        List<ItemNeed> ltNextLvlConsumaData = aTitleInfo.aTitleData.GetUpgradeOrAdvanceConsume(aTitleInfo.TittleLv + 1);
                        if(ltNextLvlConsumaData != null && ltNextLvlConsumaData.Count > 0) {
                           
                            if(aTitleInfo.aTitleData.TittleAdditionList != null) {                                
                                SetTitleUpLevelConsum(ltNextLvlConsumaData);
                            }
                            m_uiLabelNoConsum.gameObject.SetActive(false);
                        }
                        else {
                            m_uiTableItemConsum.gameObject.SetActive(false);
                            m_uiLabelNoConsum.gameObject.SetActive(true);
                            m_uiLabelNoConsum.text = CTools.GetTextByStrID(90175059);
                        }
                    }
                    else {
                        // Above level 0, the cost of reaching TittleLv + 1 is shown. When that
                        // cost is null and DicLvConsumNeed.Count equals TittleLv, it is full
                        // level; for example, four cost entries at level 4.
                        List<ItemNeed> ltCurLvlConsumaData = aTitleInfo.aTitleData.GetUpgradeOrAdvanceConsume(aTitleInfo.TittleLv + 1);
                        if (ltCurLvlConsumaData != null && aTitleInfo.aTitleData.DicLvConsumNeed != null)
                        {
                            SetTitleUpLevelConsum(ltCurLvlConsumaData);
                        }
                        else {
                            if (aTitleInfo.aTitleData.DicLvConsumNeed.Count == aTitleInfo.TittleLv)
                            { //满级
                                m_uiLabelNoConsum.gameObject.SetActive(true);
                                m_uiLabelNoConsum.text =  CTools.GetTextByStrID(90175062);
                                bMaxLv = true;
                            }  
                        }
                    }
                   
                }
                else {
                    // No owned record, so the cost table is hidden. The label text may still be
                    // overwritten further down when the logic has no record for this title.
                    m_uiLabelNoConsum.gameObject.SetActive(true);
                    m_uiTableItemConsum.gameObject.SetActive(false);
                }

               
            }

            if(m_uiLabelTitleGetTerm !=null) {
                // title_condition is also a numeric string id that goes through int.Parse.
                int a = int.Parse(titleData.title_condition);
                m_uiLabelTitleGetTerm.text = CTools.GetTextByStrID(a);
            }
            
            
            // First pass at upgrade button visibility: always shown at level 0, otherwise only
            // when a cost exists for the current level. The checks further down override this.
            if(aTitleInfo != null) {
                if(aTitleInfo.TittleLv == 0) {
                     m_uiBtnUpLevel.gameObject.SetActive(true);
                }
                else {

                    List<ItemNeed> ltItemNeedUpgrade = aTitleInfo.aTitleData.GetUpgradeOrAdvanceConsume(aTitleInfo.TittleLv);

                    if (ltItemNeedUpgrade != null)
                    {
                        m_uiBtnUpLevel.gameObject.SetActive(true);
                    }
                    else {
                        m_uiBtnUpLevel.gameObject.SetActive(false);
                    }
                }
            }
            else if(m_uiLabelNoConsum != null) {
                m_uiLabelNoConsum.gameObject.SetActive(false);
            }


                                   

            // The quality background is set again, here without the null check above.
            SetIcon(m_uiSpriteQualityBg, SetTitleQualityBg(titleData.title_color));

            //设置穿戴状态
            FrefreTitleState(titleData);

            // Lays out the button table again after FrefreTitleState has toggled the buttons.
            if(m_uiUseReleaseUpLevelTalbe != null) {
                m_uiUseReleaseUpLevelTalbe.Reposition();
            }

            // Final upgrade button state: hidden when the title has neither upgrade properties nor
            // consume data, or when full level was detected. This replaces the earlier pass.
            if((string.IsNullOrEmpty(titleData.strUpgradeProperty) && string.IsNullOrEmpty(titleData.strConsume))
                || bMaxLv ) {
                CTools.SetActive(m_uiBtnUpLevel.gameObject, false);
            }
            else {
                 CTools.SetActive(m_uiBtnUpLevel.gameObject, true);
            }

            

            // Ownership is checked through m_iUiLogic by table id. When it is owned, SetTitleInfo
            // starts the countdown, but only if an owned record was passed in, since SetTitleInfo
            // ignores null.
            if(m_iUiLogic.GetTitleInfoById(titleData.iId) != null) {
                SetTitleInfo(aTitleInfo);
            }
            else {

                // Stops any countdown left from a previously shown title, so its ticks stop
                // overwriting this label.
                TimeCallBack.StopAllSelf(m_uiLastTimer);
                
                 if (titleData.title_time != -1)
                 {
                     if (m_uiLabelTitleTime != null) {
                         m_uiLabelTitleTime.text = CTools.GetTextByStrID(90095899);
                     }
                     
                 }
                 else if(titleData.title_time == -1) {
                     if (m_uiLabelTitleTime != null) {
                         m_uiLabelTitleTime.text = CTools.GetTextByStrID(90095900);
                     }

                 }

                // A title that is not owned replaces the cost message with a fixed text and always
                // hides the upgrade button.
                if(m_uiLabelNoConsum != null) {
                    CTools.SetActive(m_uiLabelNoConsum.gameObject, true);
                    m_uiLabelNoConsum.text = CTools.GetTextByStrID(90092305);
                }

                CTools.SetActive(m_uiBtnUpLevel.gameObject, false);
                
            }
        }

    }
    /// <summary>
    /// Builds property rows in two modes. With both lists non-empty, rows pair by index and show
    /// the current value and the gain; for example, current 100 and next 150 give SetUpInfo(id,
    /// 100, 50). With only the current list, each row shows its value with gain 0. A null or empty
    /// current list builds nothing.
    /// </summary>
    private void SetTitleProp (List<IdAndFloatValue> ltCurrLvProp = null,
                                                        List<IdAndFloatValue> ltNextLvProp = null, bool IsGray = false)
   {
   
        if (ltCurrLvProp != null && ltCurrLvProp.Count > 0 && ltNextLvProp != null && ltNextLvProp.Count > 0)
        {
       
            if (m_ltPropItemPanel == null)
            {
                m_ltPropItemPanel = new List<UiNewTittlePropItemPanel>();
            }

            // Pairing is by index, so lists of different lengths build no rows at all.
            if(ltCurrLvProp.Count != ltNextLvProp.Count) {
                return;
            }

            for(int i =0; i< ltCurrLvProp.Count; i++) {

                // A null current entry skips that index in both lists, which keeps the pairs
                // aligned.
                if(ltCurrLvProp[i] != null) {

                    IdAndFloatValue aCurrLvPropData = ltCurrLvProp[i];
                    IdAndFloatValue aNextLvPropData = ltNextLvProp[i];

                    string resPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_PropModel.prefab";
                    GameObject go = m_iUiLogic.AddPanelWithPath(resPath,
                                                                   m_uiTableAddProperty.transform);
                    if(go == null) {continue;}

                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;

                    var panel = go.GetComponent<UiNewTittlePropItemPanel>();
                   
                    // A loaded prefab without the row component is removed again so it is not left
                    // orphaned under the table.
                    if(panel == null) { 
                        m_iUiLogic.RemovePanel(go);
                        continue;
                    }

                    PropertyData propDataCurLv = null;
                    // A property id missing from PropertyData.Dict leaves the row uninitialised,
                    // but it is still added to the list so it is cleared with the rest.
                    PropertyData.Dict.TryGetValue(aCurrLvPropData.nID, out propDataCurLv);

                    if(propDataCurLv != null) {   
                         PropertyData propDataNextLv = null;
                         PropertyData.Dict.TryGetValue(aNextLvPropData.nID, out propDataNextLv);

                         if(propDataNextLv != null) {
                             panel.UiLogic = m_iUiLogic;
                             panel.Init();
                             panel.SetUpInfo(propDataCurLv.iId, 
                                                            aCurrLvPropData.fValue, 
                                                            aNextLvPropData.fValue- aCurrLvPropData.fValue);
                         }
                    }

                    m_ltPropItemPanel.Add(panel);
                         
                }

                // Re-laid out after each row, so the last pass arranges them all.
                m_uiTableAddProperty.Reposition();
                
            }

            return;
        
        }
        else if (ltCurrLvProp != null && ltCurrLvProp.Count > 0)
        {
            
            if (m_ltPropItemPanel == null)
            {
                m_ltPropItemPanel = new List<UiNewTittlePropItemPanel>();
            }

            for (int i = 0; i < ltCurrLvProp.Count; i++)
            {
                if (ltCurrLvProp[i] != null)
                {

                    IdAndFloatValue aCurrLvPropData = ltCurrLvProp[i];
                   

                    string resPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_PropModel.prefab";
                    GameObject go = m_iUiLogic.AddPanelWithPath(resPath, m_uiTableAddProperty.transform);
                    if (go == null) { continue; }

                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;

                    var panel = go.GetComponent<UiNewTittlePropItemPanel>();

                    if (panel == null)
                    {
                        m_iUiLogic.RemovePanel(go);
                        continue;
                    }

                    PropertyData propDataCurLv = null;
                    PropertyData.Dict.TryGetValue(aCurrLvPropData.nID, out propDataCurLv);

                    if (propDataCurLv != null)
                    {
                        panel.UiLogic = m_iUiLogic;
                        panel.Init();
                        panel.SetUpInfo(aCurrLvPropData.nID,
                                                            aCurrLvPropData.fValue,0);
                        
                    }

                    m_ltPropItemPanel.Add(panel);

                }

                m_uiTableAddProperty.Reposition();

            }
        }
    }
    /// <summary>
    /// Spawns one small item panel per required item, showing its nNumber, under the cost table. It
    /// is tracked in m_ltConsumItemPanel so Setup and Release can clear it. A null or empty list
    /// does nothing, and an item id missing from ItemBaseData.Dict leaves that panel uninitialised
    /// but still tracked.
    /// </summary>
    void SetTitleUpLevelConsum(List<ItemNeed> ltItemNeed = null)
    {
        if(ltItemNeed != null && ltItemNeed.Count > 0) {

            if(m_ltConsumItemPanel == null) {
                m_ltConsumItemPanel = new List<UiCommonSmallItemPanel>();
            }

            for(int i = 0; i< ltItemNeed.Count; i++) {
                
                if(ltItemNeed[i] != null) {

                    ItemNeed aItemNeed = ltItemNeed[i];
                     
                    string resPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
                    
                    GameObject go = m_iUiLogic.AddPanelWithPath(resPath,
                                                                   m_uiTableItemConsum.transform);

                    if(go == null) { continue; }
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;

                    UiCommonSmallItemPanel panel = go.GetComponent<UiCommonSmallItemPanel>();

                    if(panel == null) { 
                        m_iUiLogic.RemovePanel(go);   
                        continue;
                    }

                    ItemBaseData itemData = null;
                    ItemBaseData.Dict.TryGetValue(aItemNeed.nItemDataID, out itemData);

                    if(itemData != null) {

                        panel.UiLogic = m_iUiLogic;
                        panel.Init();
                        panel.SetItemData(itemData, aItemNeed.nNumber, true,null);
                    }
                    
                    m_ltConsumItemPanel.Add(panel);
                    m_uiTableItemConsum.Reposition();
                    
                }

            }
        }
    }
    /// <summary>
    /// Sends the check message only for an owned title whose IsShowPoint is 0, the same state in
    /// which SetTitleInfo asks for the red point.
    /// </summary>
    private void OnClickTitle(GameObject go) {

       if(m_aTitleData != null) {

            TitleData data = m_aTitleData;
            CRoleTitleInfo info =  m_iUiLogic.GetTitleInfoById(data.iId);

                if (info != null && info.IsShowPoint == 0) { 
                    m_iUiLogic.SendCheckMsg(info.nTitleId);
            }
        }
    }
    public void SetRedPoint(bool IsTrue)
    {
    }
   
    /// <summary>
    /// Shows a title's fixed duration from table data rather than a live countdown. A title_time of
    /// -1 gives the fixed text; otherwise the value is multiplied by 1000 before formatting, so
    /// 3600 is passed as 3600000.
    /// </summary>
    public void SetTitleTime(TitleData aTitleData) {
        if (aTitleData != null)
        {
            if(m_uiLabelTitleTime != null) {

                if(aTitleData.title_time == -1) {
                    
                    m_uiLabelTitleTime.text = CTools.GetTextByStrID(90095900);
                }
                else {
                    m_uiLabelTitleTime.text = CTools.Get00TimeFormat(aTitleData.title_time * 1000);
                }
            }
            
        }

        
    } 
    /// <summary>
    /// Needs both the Use and Release buttons assigned and non-null data. An owned title (IsExist)
    /// shows Release if it is the equipped one and Use if it is not. A title that is not owned
    /// hides all three buttons.
    /// </summary>
    public void FrefreTitleState(TitleData titleData) {

        if(m_uiBtnUse != null && m_uiBtnRelease != null && titleData != null) {

            SetBtnGray(false);

            if (m_iUiLogic.IsExist(titleData.iId))
            {
                if (titleData.iId == m_iUiLogic.MoudlePlay.RoleInfo.TitleId)
                {
                    m_uiBtnUse.gameObject.SetActive(false);
                    m_uiBtnRelease.gameObject.SetActive(true);
                }
                else
                {
                    m_uiBtnUse.gameObject.SetActive(true);
                    m_uiBtnRelease.gameObject.SetActive(false);
                }
            }
            else
            {
                SetBtnGray(true);
                m_uiBtnUse.gameObject.SetActive(false);
                m_uiBtnRelease.gameObject.SetActive(false);
                m_uiBtnUpLevel.gameObject.SetActive(false);
            }
        }
    
    }
    private void SetBtnGray(bool bIsTrue) {
    }

    /// <summary>
    /// Array-based variant that spawns a different row prefab through
    /// AddPanelWithPathAndLoacalData. Each non-null entry shows its nPropValue with a gain of 0. It
    /// does nothing without data, logic or table.
    /// </summary>
    private void SetTitleProp (TitleProperty[] arrTitleAddition, bool IsGray = false) {

        if(arrTitleAddition != null && m_iUiLogic != null && m_uiTableAddProperty != null) {


            if (m_ltPropItemPanel == null)
            {
                m_ltPropItemPanel = new List<UiNewTittlePropItemPanel>();
            }

            for(int i =0; i< arrTitleAddition.Length; i++) {

                if(arrTitleAddition[i] != null) {

                   UiNewTittlePropItemPanel propItem = null;
                    GameObject go = 
                          m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel3.prefab", m_uiTableAddProperty.transform);
                       
                    if(go != null) {
                        propItem = go.GetComponent<UiNewTittlePropItemPanel>();

                        if(m_uiTableAddProperty != null) {
                            propItem.UiLogic = m_iUiLogic;
                            propItem.Init();

                            PropertyData propData = null;
                            PropertyData.Dict.TryGetValue(arrTitleAddition[i].nPropId, out propData);

                            if(propData != null) {
                                propItem.SetUpInfo(arrTitleAddition[i].nPropId, arrTitleAddition[i].nPropValue, 0);
                            }
                            m_ltPropItemPanel.Add(propItem);
                        }
                    }
                }
            }
            m_uiTableAddProperty.Reposition();
        }
    }

    /// <summary>
    /// Index order decides which stars light. A starLv of 0 or below hides every star, and a value
    /// above the list count lights them all.
    /// </summary>
    private void StarShow(int starLv) {

        if(m_uiStarList == null) {
            return;
        }

        for (int i=0; i< m_uiStarList.Count; i++) {

            if(m_uiStarList[i] != null) {

                if (i < starLv)
                {
                    CTools.SetActive(m_uiStarList[i], true);
                }
                else
                {
                    CTools.SetActive(m_uiStarList[i], false);
                }

            }

        }
    }
    /// <summary>
    /// Shows or hides every grey star together; null entries are skipped.
    /// </summary>
    private void GrayStarShow(bool isShow) {
        if(m_uiGrayStarList != null) {

            for(int i= 0 ; i< m_uiGrayStarList.Count; i++) {
                if(m_uiGrayStarList[i] != null) {
                    CTools.SetActive(m_uiGrayStarList[i], isShow);
                }
            }
        }
    }
    /// <summary>
    /// Removes the tracked property rows and, if set, the m_objCurTitle panel through the logic
    /// object.
    /// </summary>
    private void RemovePropItem() {

        if(m_ltPropItemPanel != null) {
          ToolsForUI.ClearPanelList(ref m_ltPropItemPanel, m_iUiLogic);
        }

        if(m_objCurTitle != null) {
            m_iUiLogic.RemovePanel(m_objCurTitle);
            m_objCurTitle = null;
        }
    }
    /// <summary>
    /// Runs the OnClickTitle check first, then tells EventTitleState listeners that this title is
    /// being used.
    /// </summary>
    private void UseTitle(GameObject go) {
        if(m_aTitleData != null) {
            OnClickTitle(null);
            if(EventTitleState != null) {
                EventTitleState(E_TitleType.USE, m_aTitleData.iId);
            }
        }
    }

    /// <summary>
    /// Raises the release event only when title data and a listener both exist.
    /// </summary>
    private void ReleaseTitle(GameObject go) {
        if(m_aTitleData != null && EventTitleState != null) {
            EventTitleState(E_TitleType.Release, m_aTitleData.iId);
        }
    }

    /// <summary>
    /// Maps quality 1 to 5 onto five consecutive icon ids, and returns 0 for any other value.
    /// </summary>
    private int SetTitleQualityBg(int nQuality) {
        int nRetIconId = 0;

        switch(nQuality) {
            case 1: {
                nRetIconId = 91202915;
                break;
            }
            case 2: {
                nRetIconId = 91202916;
                break;
            }
            case 3: {
                nRetIconId = 91202917;
                break;
            }
            case 4: {
                nRetIconId = 91202918;
                break;
            }
            case 5: {
                nRetIconId = 91202919;
                break;
            }
        }
        
        return nRetIconId;
    }
    /// <summary>
    /// The equip, release and upgrade requests all use the owned record kept by Setup, and do
    /// nothing before such a record exists.
    /// </summary>
    private void SendEquipTittleMsg(GameObject go) {

        if(m_iUiLogic != null && m_aRoleTitleInfo != null) {  
            m_iUiLogic.SendTitleEquipMsg(E_TitleType.USE, m_aRoleTitleInfo.nTitleId);
        }
    }

    private void SendReleaseTittleMsg(GameObject go) {
        if(m_iUiLogic != null && m_aRoleTitleInfo != null) {
            m_iUiLogic.SendTitleEquipMsg(E_TitleType.Release, m_aRoleTitleInfo.nTitleId);
        }
    }

    private void SendTittleUpgradeMsg(GameObject go) {
        if(m_iUiLogic != null && m_aRoleTitleInfo != null) {
            m_iUiLogic.ReqSendUpDateTittleLeveMsg(m_aRoleTitleInfo.nTitleId);
        }
    }
    /// <summary>
    /// Removes the spawned panels, stops the countdown and clears the listeners before the base
    /// release. After this, Init must run again before Setup, because m_iUiLogic is null.
    /// </summary>
    public override void Release() {

        RemovePropItem();
        
        ToolsForUI.ClearPanelList(ref m_ltPropItemPanel, m_iUiLogic); 
        ToolsForUI.ClearPanelList(ref m_ltConsumItemPanel, m_iUiLogic); 

        // The timer is stopped before m_iUiLogic is cleared. RefreshTime reads the server time
        // through it, so a tick after that point would dereference null.
        TimeCallBack.StopAllSelf(m_uiLastTimer);
        EventTitleState = null;

        if(m_iUiLogic != null) {
            m_iUiLogic = null;
        }

        base.Release();
    }
	#endregion

	#region logic algorithms

	#endregion

	#region callback methods

	/// <summary>
	/// Signature of EventTitleState, raised by UseTitle and ReleaseTitle with the action and the
	/// title id.
	/// </summary>
	public delegate void DelegateUpdateTitleState( E_TitleType type, int nTitleId);

	#endregion

	#region operation methods

	#endregion

	#region system methods

	#endregion

    #endregion entry points


    #region inspector
    [SerializeField][Tooltip("称号名称")]private UILabel m_uiLabelTitleName;
    [SerializeField][Tooltip("type1称号显示文字")]private UILabel m_uiLabelShowType1;
    [SerializeField][Tooltip("称号sprite")]private RenlabexUISprite m_uiSpriteTitle;
    [SerializeField][Tooltip("称号品质底图")]private RenlabexUISprite m_uiSpriteQualityBg;
    /// <summary>
    /// Lit by index from 0, so the inspector order is the star order.
    /// </summary>
    [SerializeField][Tooltip("星级")]private List<GameObject> m_uiStarList;
    [SerializeField][Tooltip("灰星级")]private List<GameObject> m_uiGrayStarList;
   
    
    
    [SerializeField][Tooltip("此称号加成属性table")]private UITable m_uiTableAddProperty;
    [SerializeField][Tooltip("没有属性时显示文字")]private UILabel m_uiLabelNoProp;
    [SerializeField][Tooltip("物品消耗")]private UITable m_uiTableItemConsum;
    /// <summary>
    /// Shared by several messages (no property, level 1 cost missing, full level, not owned); the
    /// last branch in Setup to write it wins.
    /// </summary>
    [SerializeField][Tooltip("满级或不能升级时显示")]private UILabel m_uiLabelNoConsum;
    [SerializeField][Tooltip("称号获取条件")]private UILabel m_uiLabelTitleGetTerm;
    /// <summary>
    /// Written by SetTitleInfo, RefreshTime, Setup and SetTitleTime; the countdown keeps
    /// overwriting it until the timer stops.
    /// </summary>
    [SerializeField][Tooltip("称号时效")]private UILabel m_uiLabelTitleTime;


    [SerializeField][Tooltip("穿戴按钮")]private UIButton m_uiBtnUse;
    [SerializeField][Tooltip("卸下按钮")]private UIButton m_uiBtnRelease;
    [SerializeField][Tooltip("升级")]private UIButton m_uiBtnUpLevel;
    /// <summary>
    /// Re-laid out whenever the button visibility changes.
    /// </summary>
    [SerializeField][Tooltip("Table")]private UITable m_uiUseReleaseUpLevelTalbe;


    /// <summary>
    /// In the shown code it is only ever hidden, by SetTitleDefault.
    /// </summary>
    [SerializeField][Tooltip("未拥有底图")]private GameObject m_traNotOwnedRoot;
   
    #endregion

    #region property

    /// <summary>
    /// Read-only access to m_aTitleData.
    /// </summary>
    public TitleData aTitleData {
        get { return m_aTitleData;}
    }

    #endregion

    #region interface

    #endregion

    #region internal

    #endregion

   
    /// <summary>
    /// Public listener field; Release sets it to null.
    /// </summary>
    public DelegateUpdateTitleState EventTitleState;
    /// <summary>
    /// Read by OnClickTitle, UseTitle, ReleaseTitle and the aTitleData property.
    /// </summary>
    private TitleData m_aTitleData;
    /// <summary>
    /// Set by Init from UiLogic and cleared by Release.
    /// </summary>
    private UiTitleMainLogic m_iUiLogic;
    /// <summary>
    /// Record whose nLastTime the countdown uses; only SetTitleInfo sets it.
    /// </summary>
    private CRoleTitleInfo m_aTitleInfo; 
    private GameObject m_objCurTitle = null;

    /// <summary>
    /// One timer object reused for every countdown; StopAllSelf on it cancels whichever countdown
    /// is running.
    /// </summary>
    private TimeCallBack.Timer m_uiLastTimer = new TimeCallBack.Timer();
    


    /// <summary>
    /// Created on first use; ClearPanelList removes these rows through the logic object.
    /// </summary>
    private List<UiNewTittlePropItemPanel> m_ltPropItemPanel;
    private List<UiCommonSmallItemPanel> m_ltConsumItemPanel;
    /// <summary>
    /// Owned record used by the equip, release and upgrade button handlers; only Setup sets it.
    /// </summary>
    private CRoleTitleInfo m_aRoleTitleInfo;
    
}
