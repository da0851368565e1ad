/*
 * Fills one trial entry panel for a mount, pet or third trial type from a NewPetOrMountsTrialInfos
 * record, and turns clicks on it into callbacks. SetUpInfo keeps the record, the click callback
 * and the UiNewTrialLogic, then hands off to one of three setup methods that differ only in which
 * trial data table they read. Each setup method fills the background, name, fight text and item
 * icon, wires both click handlers, sets stars and the button or locked label by trial state, and
 * ends in ChangeBoxStaus. That last step asks the logic's NewTrialLogic for the first-pass reward
 * state and shows the matching box visuals.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑 宠物 兵佣挑战副本UI
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNewTrialItemPanel : NGUIPanelBase
    {
        #region 界面组件

        [SerializeField]
        [Tooltip("界面背景")]
        UITexture uiBg;

        [SerializeField]
        [Tooltip("副本名称")]
        UILabel uiTrialNameLabel;

        [SerializeField]
        [Tooltip("物品背景")]
        UISprite uiIconBg;

        [SerializeField]
        [Tooltip("物品ICon")]
        UISprite uiIcon;

        [SerializeField]
        [Tooltip("战力需求")]
        UILabel uiDescLabel;

        /// <summary>
        /// Star objects in display order; star i is lit when i is less than nStartCount, so the
        /// list length caps how many stars can show.
        /// </summary>
        [SerializeField]
        [Tooltip("星星")]
        List<GameObject> uiStarList;

        /// <summary>
        /// Shown only when the trial can be entered. Its click raises EventCallBack with the stored
        /// trial record.
        /// </summary>
        [SerializeField]
        [Tooltip("开始挑战或扫荡按钮")]
        GameObject uiStartOrMopUpBtn;

        [SerializeField]
        [Tooltip("开始挑战或扫荡按钮文字")]
        UILabel uiStartOrMopUpBtnLabel;
        
        /// <summary>
        /// Shown in place of the start button when the trial is locked, with the level that must be
        /// reached.
        /// </summary>
        [SerializeField]
        [Tooltip("未激活描述")]
        UILabel uiNotActiveLabel;
        
        /// <summary>
        /// Table holding the stars. The pet and third-type passed branches ask it to reposition
        /// after the stars are toggled.
        /// </summary>
        [SerializeField]
        [Tooltip("星级Table")]
        UITable uiStartTabel;

        /// <summary>
        /// Collider over the item icon. Its click sends the trial type and ID to
        /// UiNewTrialLogic.OnClickTrial.
        /// </summary>
        [SerializeField]
        [Tooltip("点击")]
        GameObject uiItemTipsCollider;

        /// <summary>
        /// Rotation tween that plays only while the first-pass reward can be claimed.
        /// ChangeBoxStaus resets its rotation each refresh.
        /// </summary>
        [SerializeField]
        [Tooltip("宝箱可领取提示动画")]
        TweenRotation m_uiCanGet;

        [SerializeField]
        [Tooltip("宝箱已领取图片")]
        GameObject m_uiIconGot;

        [SerializeField]
        [Tooltip("宝箱红点")]
        GameObject m_objRedPoint;


        [SerializeField]
        [Tooltip("鬼宠挂点")]
        GameObject m_objPet;
        
        #endregion

        /// <summary>
        /// Set by SetUpInfo and raised by OnClickStartOrMopUp. It stays null if the panel is only
        /// filled through the public per-type setup methods.
        /// </summary>
        Action<NewPetOrMountsTrialInfos> EventCallBack;
        /// <summary>
        /// Item record last found for the icon. It keeps its old value when the show_icon lookup
        /// fails.
        /// </summary>
        ItemBaseData m_nCurrItemData = null;

        /// <summary>
        /// Trial record from the last SetUpInfo call. Both click handlers read it, so it must be
        /// set before the first click.
        /// </summary>
        NewPetOrMountsTrialInfos newPetOrMountsTrialInfos;

        /// <summary>
        /// Logic taken from UiLogic by an as-cast. It stays null when UiLogic is some other type,
        /// and keeps its old value when UiLogic is null.
        /// </summary>
        UiNewTrialLogic m_logic;


        /// <summary>
        /// Entry point for filling the panel. It stores the callback and record first, so the click
        /// handlers wired by the setup methods see the current trial.
        /// </summary>
        public void SetUpInfo(NewPetOrMountsTrialInfos infos, Action<NewPetOrMountsTrialInfos> callBack)
        {
            // Runs on every call, so a panel reused for another trial picks up the current logic
            // object. ChangeBoxStaus and OnClickShowItemTips need it.
            if (UiLogic != null)
            {
                m_logic = UiLogic as UiNewTrialLogic;
            }
            
            EventCallBack = callBack;
            newPetOrMountsTrialInfos = infos;
            // The pet attach point is shown for pet trials only and hidden for every other type.
            CTools.SetActive(m_objPet, infos.e_newTrialType == E_NewTrialType.EM_PET_TRIAL);

            // Types are checked in order, mount then pet. Any other value, not only the third
            // type, falls through to SetUpBingYongTrialInfo.
            if (infos.e_newTrialType == E_NewTrialType.EM_MONUTS_TRIAL)
            {
                SetUpMountsTrialInfo(infos);
            }
            else if (infos.e_newTrialType == E_NewTrialType.EM_PET_TRIAL)
            {
                SetUpPetTrialInfo(infos);
            }
            else
            {
                SetUpBingYongTrialInfo(infos);
            }
        }


        #region 坐骑
        /// <summary>
        /// Fills the panel from infos.NewMountsTrialDatas. Called directly, it bypasses SetUpInfo,
        /// so the stored record, callback and logic stay as they were.
        /// </summary>
        public void SetUpMountsTrialInfo(NewPetOrMountsTrialInfos infos)
        {
            if (null == infos)
                return;
            // The background is replaced only when its ID is found in the SourceData table;
            // otherwise the texture set before stays on screen.
            if (AData<SourceData>.Dict.ContainsKey(infos.NewMountsTrialDatas.background))
                SetTexture(uiBg, AData<SourceData>.Dict[infos.NewMountsTrialDatas.background]);
            if (uiTrialNameLabel != null)
                uiTrialNameLabel.text = CTools.GetTextByStrID(infos.NewMountsTrialDatas.name);
            // The fight value is passed as a format argument to the text lookup, not shown as a
            // raw number.
            if (uiDescLabel != null)
                uiDescLabel.text = CTools.GetTextByStrID(90174902, infos.NewMountsTrialDatas.fight);
            ItemBaseData tempdata = null;
            // TryGetValue leaves the icon, its quality frame and m_nCurrItemData untouched when
            // show_icon has no item entry.
            if (AData<ItemBaseData>.Dict.TryGetValue(infos.NewMountsTrialDatas.show_icon, out tempdata))
            {
                SetQualityIcon(uiIconBg, tempdata.quality);
                m_nCurrItemData = tempdata;
                SetIcon(uiIcon, tempdata.icon);
            }

            // Both handlers are attached on every setup call, whatever the trial state.
            ToolsForUI.AddClickEvent(uiItemTipsCollider, OnClickShowItemTips);
            ToolsForUI.AddClickEvent(uiStartOrMopUpBtn, OnClickStartOrMopUp);
            // With no star list, the whole state switch is skipped. Button, label and stars then
            // keep their earlier state, though the box status below is still refreshed.
            if (null != uiStarList)
            {
                switch (infos.e_CurTrialState)
                {
                    case E_CurTrialState.EM_KingDomState_Pass:     //全部通关
                        // Stars below nStartCount are switched on and the rest are switched off,
                        // as in the Enable branch, which also sets every star. For example,
                        // nStartCount 2 with four star objects turns on stars 0 and 1 and turns
                        // off stars 2 and 3.
                        for (int index = 0; index < uiStarList.Count; index++)
                        {
                            CTools.SetActive(uiStarList[index], index < infos.nStartCount);
                        }
                        // A passed trial always shows the button with the same text ID, whatever
                        // its star count.
                        CTools.SetActive(uiNotActiveLabel.gameObject, false);
                        CTools.SetActive(uiStartOrMopUpBtn, true);
                        if (uiStartOrMopUpBtnLabel != null)
                            uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(90174820);
                        break;
                    // For an unlocked trial the button depends on meeting level_need, and its text
                    // depends on whether exactly 3 stars are held.
                    case E_CurTrialState.EM_KingDomState_Enable:   //激活，但未通关
                        CTools.SetActive(uiNotActiveLabel.gameObject, false);
                        for (int index = 0; index < uiStarList.Count; index++)
                        {
                            if (index < infos.nStartCount)
                                CTools.SetActive(uiStarList[index], true);
                            else
                                CTools.SetActive(uiStarList[index], false);
                        }
                        // For example, level_need 1000080 gives 80, which is greater than 0, so 80
                        // is compared with RolePeakLevel. level_need 60 gives a negative
                        // difference and takes the RoleLevel branch below. Exactly 1000000 gives 0
                        // and also goes to the RoleLevel branch, compared against 1000000.
                        if (infos.NewMountsTrialDatas.level_need - 1000000 > 0) //判断是否为转身等级
                        {
                            // With RolePeakLevel 79 and a need of 80, the button is hidden and the
                            // label shows 80. At 80 or more the button shows.
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < infos.NewMountsTrialDatas.level_need - 1000000)
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, false);
                                CTools.SetActive(uiNotActiveLabel.gameObject, true);
                                if (uiNotActiveLabel != null)
                                    uiNotActiveLabel.text = CTools.GetTextByStrID(90174901, (infos.NewMountsTrialDatas.level_need - 1000000).ToString());
                            }
                            else
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, true);
                                // nStartCount 3 picks the same text ID as the passed state, so a
                                // three-star unlocked trial reads like a passed one. Any other
                                // count picks the second ID.
                                if (uiStartOrMopUpBtnLabel != null)
                                    uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(infos.nStartCount == 3 ? 90174820 : 90174821);
                            }
                        }
                        else
                        {
                            // Plain level requirement: RoleLevel below level_need hides the button
                            // and shows level_need itself in the label.
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < infos.NewMountsTrialDatas.level_need)
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, false);
                                CTools.SetActive(uiNotActiveLabel.gameObject, true);
                                if (uiNotActiveLabel != null)
                                    uiNotActiveLabel.text = CTools.GetTextByStrID(90174822, infos.NewMountsTrialDatas.level_need.ToString());
                            }
                            else
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, true);
                                if (uiStartOrMopUpBtnLabel != null)
                                    uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(infos.nStartCount == 3 ? 90174820 : 90174821);
                            }
                        }
                        break;
                    // A locked trial never shows the button or any star. Only the requirement text
                    // is shown, using the same 1000000 split as above but without comparing the
                    // role's levels.
                    case E_CurTrialState.EM_KingDomState_NotEnable:  //未激活
                        CTools.SetActive(uiStartOrMopUpBtn, false);
                        if (null != uiStarList)
                        {
                            // Null entries in the star list are skipped here. The other two
                            // branches pass every entry to CTools.SetActive as is.
                            for (int index = 0; index < uiStarList.Count; index++)
                            {
                                if (uiStarList[index] != null)
                                    CTools.SetActive(uiStarList[index], false);
                            }
                        }
                        CTools.SetActive(uiNotActiveLabel.gameObject, true);
                        if (infos.NewMountsTrialDatas.level_need - 1000000 > 0) //判断是否为转身等级
                        {
                            if (uiNotActiveLabel != null)
                                uiNotActiveLabel.text = CTools.GetTextByStrID(90174901, (infos.NewMountsTrialDatas.level_need - 1000000).ToString());
                        }
                        else
                        {
                            if (uiNotActiveLabel != null)
                                uiNotActiveLabel.text = CTools.GetTextByStrID(90174822, infos.NewMountsTrialDatas.level_need.ToString());
                        }
                        break;
                }
            }

            // Runs after the state switch for every trial state, so the box visuals always match
            // the latest reward status.
            ChangeBoxStaus(infos.e_newTrialType, infos.nTrialID);
        }
        #endregion

        #region 宠物
        /// <summary>
        /// Same flow as the mount version, but every value comes from infos.NewPetTrialDatas. The
        /// star table reposition in the passed state is the only step the mount version lacks.
        /// </summary>
        public void SetUpPetTrialInfo(NewPetOrMountsTrialInfos infos)
        {
            if (null == infos)
                return;

            if (AData<SourceData>.Dict.ContainsKey(infos.NewPetTrialDatas.background))
                SetTexture(uiBg, AData<SourceData>.Dict[infos.NewPetTrialDatas.background]);
            if (uiTrialNameLabel != null)
                uiTrialNameLabel.text = CTools.GetTextByStrID(infos.NewPetTrialDatas.name);
            if (uiDescLabel != null)
                uiDescLabel.text = CTools.GetTextByStrID(90174902, infos.NewPetTrialDatas.fight);
            ItemBaseData tempdata = null;
            // The icon is set before m_nCurrItemData here, the reverse of the mount version;
            // nothing between them reads the field.
            if (AData<ItemBaseData>.Dict.TryGetValue(infos.NewPetTrialDatas.show_icon, out tempdata))
            {
                SetQualityIcon(uiIconBg, tempdata.quality);
                SetIcon(uiIcon, tempdata.icon);
                m_nCurrItemData = tempdata;
            }

            ToolsForUI.AddClickEvent(uiItemTipsCollider, OnClickShowItemTips);
            ToolsForUI.AddClickEvent(uiStartOrMopUpBtn, OnClickStartOrMopUp);
            if (null != uiStarList)
            {
                switch (infos.e_CurTrialState)
                {

                    // Stars are set first and the table repositions afterwards, so the layout is
                    // computed from the stars that are now active.
                    case E_CurTrialState.EM_KingDomState_Pass:     //全部通关
                        for (int index = 0; index < uiStarList.Count; index++)
                        {
                            CTools.SetActive(uiStarList[index], index < infos.nStartCount);
                        }
                        if (uiStartOrMopUpBtnLabel != null)
                            uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(90174820);

                        // repositionNow asks the NGUI table to lay out its children again on its
                        // next update, not at once.
                        if (uiStartTabel != null)
                            uiStartTabel.repositionNow = true;
                        CTools.SetActive(uiNotActiveLabel.gameObject, false);
                        CTools.SetActive(uiStartOrMopUpBtn, true);
                        break;
                    case E_CurTrialState.EM_KingDomState_Enable:   //激活，但未通关
                        CTools.SetActive(uiNotActiveLabel.gameObject, false);
                        for (int index = 0; index < uiStarList.Count; index++)
                        {
                            if (index < infos.nStartCount)
                                CTools.SetActive(uiStarList[index], true);
                            else
                                CTools.SetActive(uiStarList[index], false);
                        }
                        // Same 1000000 split as the mount version: values above it are compared,
                        // minus 1000000, with RolePeakLevel, and the rest with RoleLevel.
                        if (infos.NewPetTrialDatas.level_need - 1000000 > 0) //判断是否为转身等级
                        {
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < infos.NewPetTrialDatas.level_need - 1000000)
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, false);
                                CTools.SetActive(uiNotActiveLabel.gameObject, true);
                                if (uiNotActiveLabel != null)
                                    uiNotActiveLabel.text = CTools.GetTextByStrID(90174901, (infos.NewPetTrialDatas.level_need - 1000000).ToString());
                            }
                            else
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, true);
                                if (uiStartOrMopUpBtnLabel != null)
                                    uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(infos.nStartCount == 3 ? 90174820 : 90174821);
                            }
                        }
                        else
                        {
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < infos.NewPetTrialDatas.level_need)
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, false);
                                CTools.SetActive(uiNotActiveLabel.gameObject, true);
                                if (uiNotActiveLabel != null)
                                    uiNotActiveLabel.text = CTools.GetTextByStrID(90174822, infos.NewPetTrialDatas.level_need.ToString());
                            }
                            else
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, true);
                                if (uiStartOrMopUpBtnLabel != null)
                                    uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(infos.nStartCount == 3 ? 90174820 : 90174821);
                            }
                        }
                        
                        break;
                    // Locked pet trials hide the button and every star, and show only the
                    // requirement text.
                    case E_CurTrialState.EM_KingDomState_NotEnable:  //未激活
                        CTools.SetActive(uiStartOrMopUpBtn, false);
                        if (null != uiStarList)
                        {
                            for (int index = 0; index < uiStarList.Count; index++)
                            {
                                if (uiStarList[index] != null)
                                    CTools.SetActive(uiStarList[index], false);
                            }
                        }
                        CTools.SetActive(uiNotActiveLabel.gameObject, true);
                        if (infos.NewPetTrialDatas.level_need - 1000000 > 0) //判断是否为转身等级
                        {
                            if (uiNotActiveLabel != null)
                                uiNotActiveLabel.text = CTools.GetTextByStrID(90174901, (infos.NewPetTrialDatas.level_need - 1000000).ToString());
                        }
                        else
                        {
                            if (uiNotActiveLabel != null)
                                uiNotActiveLabel.text = CTools.GetTextByStrID(90174822, infos.NewPetTrialDatas.level_need.ToString());
                        }
                        break;
                }
            }
            ChangeBoxStaus(infos.e_newTrialType, infos.nTrialID);
        }
        #endregion
        #region 兵佣
        /// <summary>
        /// Same flow as the pet version, reading infos.NewBingYongTrialDatas. It is also the path
        /// SetUpInfo takes for any trial type that is neither mount nor pet.
        /// </summary>
        public void SetUpBingYongTrialInfo(NewPetOrMountsTrialInfos infos)
        {
            if (null == infos)
                return;
            if (AData<SourceData>.Dict.ContainsKey(infos.NewBingYongTrialDatas.background))
                SetTexture(uiBg, AData<SourceData>.Dict[infos.NewBingYongTrialDatas.background]);
            if (uiTrialNameLabel != null)
                uiTrialNameLabel.text = CTools.GetTextByStrID(infos.NewBingYongTrialDatas.name);
            if (uiDescLabel != null)
                uiDescLabel.text = CTools.GetTextByStrID(90174902, infos.NewBingYongTrialDatas.fight);
            ItemBaseData tempdata = null;
            if (AData<ItemBaseData>.Dict.TryGetValue(infos.NewBingYongTrialDatas.show_icon, out tempdata))
            {
                SetQualityIcon(uiIconBg, tempdata.quality);
                SetIcon(uiIcon, tempdata.icon);
                m_nCurrItemData = tempdata;
            }

            ToolsForUI.AddClickEvent(uiItemTipsCollider, OnClickShowItemTips);
            ToolsForUI.AddClickEvent(uiStartOrMopUpBtn, OnClickStartOrMopUp);
            if (null != uiStarList)
            {
                switch (infos.e_CurTrialState)
                {
                    // Passed state: stars below nStartCount lit, table repositioned, one fixed
                    // button text, label hidden.
                    case E_CurTrialState.EM_KingDomState_Pass:     //全部通关
                        for (int index = 0; index < uiStarList.Count; index++)
                        {
                            CTools.SetActive(uiStarList[index], index < infos.nStartCount);
                        }
                        if (uiStartOrMopUpBtnLabel != null)
                            uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(90174820);
                        if (uiStartTabel != null)
                            uiStartTabel.repositionNow = true;
                        CTools.SetActive(uiNotActiveLabel.gameObject, false);
                        CTools.SetActive(uiStartOrMopUpBtn, true);
                        break;
                    case E_CurTrialState.EM_KingDomState_Enable:   //激活，但未通关
                        CTools.SetActive(uiNotActiveLabel.gameObject, false);
                        for (int index = 0; index < uiStarList.Count; index++)
                        {
                            if (index < infos.nStartCount)
                                CTools.SetActive(uiStarList[index], true);
                            else
                                CTools.SetActive(uiStarList[index], false);
                        }

                        // Values above 1000000 are compared, after subtracting it, with
                        // RolePeakLevel; for example 1000120 needs a peak level of 120.
                        if (infos.NewBingYongTrialDatas.level_need - 1000000 > 0) //判断是否为转身等级
                        {
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel < infos.NewBingYongTrialDatas.level_need - 1000000)
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, false);
                                CTools.SetActive(uiNotActiveLabel.gameObject, true);
                                if (uiNotActiveLabel != null)
                                    uiNotActiveLabel.text = CTools.GetTextByStrID(90174901, (infos.NewBingYongTrialDatas.level_need - 1000000).ToString());
                            }
                            else
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, true);
                                if (uiStartOrMopUpBtnLabel != null)
                                    uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(infos.nStartCount == 3 ? 90174820 : 90174821);
                            }
                        }
                        else
                        {
                            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < infos.NewBingYongTrialDatas.level_need)
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, false);
                                CTools.SetActive(uiNotActiveLabel.gameObject, true);
                                if (uiNotActiveLabel != null)
                                    uiNotActiveLabel.text = CTools.GetTextByStrID(90174822, infos.NewBingYongTrialDatas.level_need.ToString());
                            }
                            else
                            {
                                CTools.SetActive(uiStartOrMopUpBtn, true);
                                if (uiStartOrMopUpBtnLabel != null)
                                    uiStartOrMopUpBtnLabel.text = CTools.GetTextByStrID(infos.nStartCount == 3 ? 90174820 : 90174821);
                            }
                        }

                        break;
                    // Locked state ignores the role's levels. It only shows what is needed, and
                    // the button stays hidden.
                    case E_CurTrialState.EM_KingDomState_NotEnable:  //未激活
                        CTools.SetActive(uiStartOrMopUpBtn, false);
                        if (null != uiStarList)
                        {
                            for (int index = 0; index < uiStarList.Count; index++)
                            {
                                if (uiStarList[index] != null)
                                    CTools.SetActive(uiStarList[index], false);
                            }
                        }
                        CTools.SetActive(uiNotActiveLabel.gameObject, true);
                        if (infos.NewBingYongTrialDatas.level_need - 1000000 > 0) //判断是否为转身等级
                        {
                            if (uiNotActiveLabel != null)
                                uiNotActiveLabel.text = CTools.GetTextByStrID(90174901, (infos.NewBingYongTrialDatas.level_need - 1000000).ToString());
                        }
                        else
                        {
                            if (uiNotActiveLabel != null)
                                uiNotActiveLabel.text = CTools.GetTextByStrID(90174822, infos.NewBingYongTrialDatas.level_need.ToString());
                        }
                        break;
                }
            }

            ChangeBoxStaus(infos.e_newTrialType, infos.nTrialID);
        }
        #endregion

        /// <summary>
        /// The callback gets the record stored by SetUpInfo, not whatever was last passed to a
        /// per-type setup method.
        /// </summary>
        void OnClickStartOrMopUp(GameObject go)
        {
            if(null != EventCallBack)
            {
                EventCallBack(newPetOrMountsTrialInfos);
            }
        }
        /// <summary>
        /// Does nothing when no UiNewTrialLogic was found. Otherwise the logic decides what to show
        /// for this trial.
        /// </summary>
        void OnClickShowItemTips(GameObject go)
        {
            if(null != m_logic)
            {
                m_logic.OnClickTrial(newPetOrMountsTrialInfos.e_newTrialType, newPetOrMountsTrialInfos.nTrialID);
            }
        }

        /// <summary>
        /// 改变宝箱的状态
        /// </summary>
        public void ChangeBoxStaus(E_NewTrialType eType, int trialID)
        {
            // Requires m_logic, which SetUpInfo sets from UiLogic. The status is read fresh on
            // every call, so calling this again after a claim refreshes the box.
            E_TrialRewardStaus eStaus = m_logic.MoudlePlay.NewTrialLogic.GetTrialFirstPassRewardStaus(eType, trialID);

            // The claimed icon and the red point are tied to two different states, so at most one
            // of them is visible. Any other status hides both.
            CommonDesigner.SetObjectVisable(m_uiIconGot, eStaus == E_TrialRewardStaus.RewardGoted);
            CommonDesigner.SetObjectVisable(m_objRedPoint, eStaus == E_TrialRewardStaus.CanGetAward);

            if (m_uiIconGot != null)
            {
                // The tween's rotation is zeroed before deciding, so disabling the tween leaves
                // the box upright rather than frozen mid-swing.
                m_uiCanGet.transform.localRotation = Quaternion.identity;

                // ResetToBeginning before PlayForward restarts the swing from its first frame on
                // each refresh, instead of going on from where it was.
                if (eStaus == E_TrialRewardStaus.CanGetAward)
                {
                    m_uiCanGet.enabled = true;
                    m_uiCanGet.ResetToBeginning();
                    m_uiCanGet.PlayForward();
                }
                else
                {
                    // A disabled tween stops updating, so the box keeps the zero rotation set just
                    // above.
                    m_uiCanGet.enabled = false;
                }
            }
        }

        /// <summary>
        /// Drops the callback, item, record and logic references so they no longer point at the
        /// last trial. base.Release then does the panel's shared cleanup.
        /// </summary>
        public override void Release()
        {
            EventCallBack = null;
            m_nCurrItemData = null;
            newPetOrMountsTrialInfos = null;

            if (m_logic != null)
            {
                m_logic = null;
            }
            base.Release();
        }
    }
}
