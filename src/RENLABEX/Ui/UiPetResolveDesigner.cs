/*
 * Drives a pet window with two modes, decompose and synthesis, that share one recycled list
 * control on the left. In decompose mode the list shows the logic's arrPetModel. Clicking a pet
 * adds an entry panel to the right-hand table, records its SpriteID and grays its icon, and the
 * resolve button sends the recorded IDs to ResolvePet. In synthesis mode the list shows a cached
 * list of synthesizable pets, and clicking one loads it into the synthesis panel. curToggleType
 * decides what SetUpObj builds for each cell and which branch UpdateState runs, while events from
 * the pet and item logic refresh the list and the synthesis red point.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;
using System;

namespace RENLABEX.Ui
{
    public class UiPetResolveDesigner : NGUIDesignerBase
    {
        //left
        [SerializeField]
        [Tooltip("左侧宠物列表")]
        private RENLABEXListControl m_uiPetList;
        [SerializeField]
        [Tooltip("当前宠物的数量")]
        private UILabel m_uiPetNum;
        //right
        [SerializeField]
        [Tooltip("分解的队列Table")]
        private UITable m_uiResolveTable;
        [SerializeField]
        [Tooltip("分解的UIScrollView")]
        private UIScrollView m_uiResolveScrollView;
        [SerializeField]
        [Tooltip("分解按钮")]
        private GameObject m_uiBtnResolve;

        [SerializeField]
        [Tooltip("自动分解的按钮")]
        private UIToggle m_uiAutoResolve;
        [SerializeField]
        [Tooltip("自动筛选分解")]
        private GameObject m_uiBtnAutoResolve;

        private UiPetResolveLogic m_aUiLogic;

        [SerializeField]
        [Tooltip("没有分解宠物的时候显示的UI")]
        private GameObject m_objUnHasPetSwitch;
        [SerializeField]
        [Tooltip("帮助按钮")]
        private GameObject m_uiBtnHelp;
        [SerializeField]
        [Tooltip("分解选项按钮")]
        private GameObject m_decomposeToggleBtn;
        [SerializeField]
        [Tooltip("合成选项按钮")]
        private GameObject m_synthesisToggleBtn;
        [SerializeField]
        [Tooltip("合成界面")]
        private UiPetSynthesisPanel m_synthesisPanel;
        [SerializeField]
        [Tooltip("分解界面显示的对象")]
        private GameObject[] decomposeStateActivate;
        [SerializeField]
        [Tooltip("合成界面显示的对象")]
        private GameObject[] synthesisStateActivate;
        [SerializeField]
        [Tooltip("合成按钮上的红点")]
        private GameObject synthesisBtnRedPoint;

        /// <summary>
        /// Kept in step with m_arrSelectPetSpriteId. SelectResolvePet appends to both in the same
        /// order and OnClickCancelResolve removes from both, so RemoveSelectResolve can find a
        /// panel by the index of its ID.
        /// </summary>
        private List<UiPetListModelPanel> m_arrSelectResolvePet;
        /// <summary>
        /// SpriteIDs of the pets chosen for decomposing. IsInResolveList, SetUpObj's gray state and
        /// the empty-hint check all read this list, not the panel list.
        /// </summary>
        private List<string> m_arrSelectPetSpriteId;

        /// <summary>
        /// Both selection lists are created before the event subscriptions so the handlers find
        /// them. The synthesis success callback recomputes the red point and rebuilds whichever
        /// mode is current.
        /// </summary>
        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetResolveLogic;
            m_arrSelectResolvePet = new List<UiPetListModelPanel>();
            m_arrSelectPetSpriteId = new List<string>();
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam+= UpdatePetList;
            }
            m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateRedPoint;
            m_synthesisPanel.synthesisSuccessEffectFinish = () =>
            {
                UpdateRedPoint();
                UpdateState();
            };
            base.Init();
        }

        private void UpdatePetList(string strSpriteID,E_PetUpdateParamType eType)
        {
            // Only a newly added pet while in decompose mode triggers this. Other update types,
            // and any update in synthesis mode, are ignored.
            if (curToggleType == ToggleType.Decompose && eType==E_PetUpdateParamType.AddPet)
            {
                if (m_uiPetList != null)
                {
                    //宠物获得之后，为获得宠物排序
                    m_aUiLogic.UpdatePetLite();
                    InitPetList(true);
                }
                //更新分解UI
                ToolsForUI.ClearPanelList(ref m_arrSelectResolvePet, UiLogic);
                m_arrSelectPetSpriteId.Clear();
                m_arrSelectResolvePet = new List<UiPetListModelPanel>();
                UpdatePetList();
            }
        }

        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                synthesisBtnRedPoint.SetActive(false);
                InitBtn();
                if (m_uiResolveScrollView != null)
                {
                    m_uiResolveScrollView.ResetPosition();
                }
                // Opens in synthesis mode whenever IsCanOpenHeCheng returns true, otherwise in
                // decompose mode.
                curToggleType = m_aUiLogic.IsCanOpenHeCheng() ? ToggleType.Synthesis : ToggleType.Decompose;
                RefreshToggleState();
                // Clears the selected model before UpdateState. In synthesis mode UpdateState
                // selects the first synthesizable pet again.
                m_aUiLogic.SetCurSelectPetModel(null);
                UpdateState();
                UpdateRedPoint();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// The int argument lets this method serve as the EventUpdateMaterial handler; its value is
        /// not used.
        /// </summary>
        public void UpdateRedPoint(int id=0)
        {
            CMainFuncinfo mainFunc;
            bool isOpen = m_aUiLogic.SwitchFunctionIsOpen(out mainFunc);
            // The checks run in order with short-circuiting: master switch, then level, then peak
            // level. The red point is only written when all three pass; otherwise it keeps its
            // current state.
            bool isLevelOpen = isOpen && m_aUiLogic.SwitchFunctionIsOpenForLevel(out mainFunc);
            bool isPeakLevelOpen = isLevelOpen && m_aUiLogic.SwitchFunctionIsOpenForPeakLevel(out mainFunc);
            if (isPeakLevelOpen)
            {
                if (synthesisBtnRedPoint != null)
                {
                    synthesisBtnRedPoint.SetActive(RedPointCheck());
                }
            }
            //无论什么时候也更新列表
            InitSynthesisPetList();
        }

        /// <summary>
        /// Assigning onClick replaces any earlier handler, so calling this on every ShowFinished
        /// does not stack duplicate callbacks.
        /// </summary>
        private void InitBtn()
        {
            if (m_uiBtnResolve != null)
            {
                UIEventListener.Get(m_uiBtnResolve).onClick = OnClickResolve;
            }
            if (m_uiBtnAutoResolve != null)
            {
                UIEventListener.Get(m_uiBtnAutoResolve).onClick = OnClickAutoResolve;
            }
            if (m_uiBtnHelp !=null)
            {
                UIEventListener.Get(m_uiBtnHelp).onClick = OnClickHelp;
            }

            if(m_decomposeToggleBtn != null)
            {
                UIEventListener.Get(m_decomposeToggleBtn).onClick = OnDecomposeToggleBtn_Click;
            }
            if(m_synthesisToggleBtn != null)
            {
                UIEventListener.Get(m_synthesisToggleBtn).onClick = OnSynthesisToggleBtn_Click;
            }
        }
        /// <summary>
        /// Selects through OnClickPetModel with a null panel, so the battle and dispatch checks
        /// still apply. Icons are not grayed one by one; instead UpdatePetListParam without an ID
        /// regrays every visible cell from the selection afterwards.
        /// </summary>
        private void OnClickAutoResolve(GameObject go)
        {
            if (m_aUiLogic.arrPetModel != null)
            {
                for (int i = 0; i < m_aUiLogic.arrPetModel.Count; i++)
                {
                    // The IsInResolveList guard is needed because OnClickPetModel removes a pet
                    // that is already selected. Without it, a second auto press would deselect
                    // those pets.
                    if (IsAutoResolve(m_aUiLogic.arrPetModel[i]) && !IsInResolveList(m_aUiLogic.arrPetModel[i].SpriteID))
                    {
                        OnClickPetModel(m_aUiLogic.arrPetModel[i],null);
                    }
                }
                UpdatePetListParam();
            }
        }

        /// <summary>
        /// True only for pets that are not exp pets, have quality 4 or lower and are not
        /// dispatched. For example, quality 4 passes and quality 5 does not, so an auto selection
        /// alone never sets the quality flag in OnClickResolve.
        /// </summary>
        private bool IsAutoResolve(CPetModel aModel)
        {
            if (aModel != null && aModel.PetTempLate != null)
            {
                return !aModel.PetTempLate.BIsExpPet && aModel.PetTempLate.nPetQuality <= 4 && !m_aUiLogic.MoudlePlay.PetLogic.IsPetDispatching(aModel);
            }
            return false;
        }

        private void OnClickHelp(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PetDecompose);
            }
        }

        private void OnClickResolve(GameObject go)
        {
            if (m_arrSelectResolvePet == null || m_arrSelectResolvePet.Count == 0 || m_aUiLogic == null)
            {
                return;
            }
            // A fresh list built here and captured by the confirm lambda. Changing the selection
            // later does not alter what a pending confirm sends.
            List<string> arrPetSpriteId = new List<string>();
            bool haveTrainPet = false;
            bool haveExpPet = false;
            // Any selected pet whose template quality is 5 or more sets the second flag,
            // independent of BIsExpPet.
            int petExpMinQuality = 5;
            for (int i = 0; i < m_arrSelectResolvePet.Count; i++)
            {
                if (m_arrSelectResolvePet[i].aPetModel != null)
                {
                    arrPetSpriteId.Add(m_arrSelectResolvePet[i].aPetModel.SpriteID);
                    if (!haveTrainPet && m_arrSelectResolvePet[i].aPetModel.IsCultivate())
                    {
                        haveTrainPet = true;
                    }
                    if (!haveExpPet && m_arrSelectResolvePet[i].aPetModel.PetTempLate.nPetQuality >= petExpMinQuality)
                    {
                        haveExpPet = true;
                    }
                }
            }
            // With either flag set, ResolvePet runs only after the ask box is confirmed. The
            // message ID depends on the flags: the first ID when both are set, the second for
            // quality only, and the third for cultivated only.
            if (haveTrainPet || haveExpPet)
            {
                int strId = 0;
                if(haveTrainPet && haveExpPet)
                {
                    strId = 90098508;
                }
                else if(haveExpPet)
                {
                    strId = 90098509;
                }
                else if(haveTrainPet)
                {
                    strId = 90098071; 
                }
                m_aUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(strId,()=> {
                    m_aUiLogic.ResolvePet(arrPetSpriteId.ToArray());
                }, string.Empty);
            }
            else
            {
                // With neither flag set, the selection is resolved immediately without a prompt.
                m_aUiLogic.ResolvePet(arrPetSpriteId.ToArray());
            }
        }
        /// <summary>
        /// Creates an entry panel under the resolve table. Its click callback is
        /// OnClickCancelResolve, so clicking the entry deselects the pet. If the prefab lacks
        /// UiPetListModelPanel, the object is removed and nothing is recorded.
        /// </summary>
        private void SelectResolvePet(CPetModel aPetModel)
        {
            if (m_uiResolveTable == null)
            {
                return;
            }
            GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetDecomposWindow_ListModel.prefab", m_uiResolveTable.transform);
            if (go == null)
            {
                return;
            }
            UiPetListModelPanel model = go.GetComponent<UiPetListModelPanel>();
            if (model == null)
            {
                UiLogic.RemovePanel(go);
                return;
            }
            model.UiLogic = UiLogic;
            model.Init();
            model.SetUp(aPetModel, OnClickCancelResolve,false);
            model.transform.localPosition = Vector3.zero;
            m_arrSelectResolvePet.Add(model);
            m_arrSelectPetSpriteId.Add(aPetModel.SpriteID);
            m_uiResolveTable.Reposition();
            UpdatePetList();
        }

        /// <summary>
        /// Reverses SelectResolvePet. It ungrays the matching left-hand cell by SpriteID, removes
        /// the ID and the panel from both lists, destroys the panel and re-lays out the table.
        /// </summary>
        private void OnClickCancelResolve(CPetModel petModel, UiPetListModelPanel modelPanel)
        {
            //更新pet列表参数
            UpdatePetListParam(petModel.SpriteID, false);

            m_arrSelectPetSpriteId.Remove(petModel.SpriteID);
            m_arrSelectResolvePet.Remove(modelPanel);
            UiLogic.RemovePanel(modelPanel.gameObject);
            if (m_uiResolveTable != null)
            {
                m_uiResolveTable.Reposition();
            }
            UpdatePetList();
        }
        private void UpdatePetList()
        {
            //刷新已经分解过的分解列表
            CommonDesigner.SetObjectVisable(m_objUnHasPetSwitch, m_arrSelectPetSpriteId == null || m_arrSelectPetSpriteId.Count == 0);
        }
        public override void Release()
        {
            // Unsubscribes both handlers that Init added, so a released designer receives no
            // further events.
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.PetLogic.EventUpdatePetCompleteParam -= UpdatePetList;
                m_aUiLogic.MoudlePlay.ItemLogic.EventUpdateMaterial-=UpdateRedPoint;
            }
            if (m_arrSelectPetSpriteId != null)
            {
                m_arrSelectPetSpriteId.Clear();
            }
            m_arrSelectPetSpriteId = null;
            if (m_uiPetList != null)
            {
                m_uiPetList.Release(UiLogic);
            }
            // ClearPanelList removes the entry panels through UiLogic before the list itself is
            // cleared and dropped.
            ToolsForUI.ClearPanelList(ref m_arrSelectResolvePet, UiLogic);
            if (m_arrSelectResolvePet != null)
            {
                m_arrSelectResolvePet.Clear();
            }
            m_arrSelectResolvePet = null;
            if(m_synthesisPanel != null)
            {
                m_synthesisPanel.DestroyPetModel();
                m_synthesisPanel.Release();
            }
            base.Release();
        }
        /// <summary>
        /// 初始化自己拥有的宠物列表
        /// </summary>
        public void InitPetList(bool bRefresh = false)
        {
            if (m_uiPetList != null)
            {
                m_uiPetList.Release(UiLogic);
                // The cell count comes from arrPetModel, which is the list SetUpObj indexes in
                // decompose mode, so the two must stay the same list.
                m_uiPetList.RefreshCellCount(m_aUiLogic.arrPetModel.Count, true,true);
                if (bRefresh)
                {
                    m_uiPetList.Refresh(bRefresh);
                }
            }
            if (m_uiPetNum != null)
            {
                // When the count exceeds nCanHasPetMaxNum it is wrapped in NGUI color tags. For
                // example, 51 pets with a maximum of 50 gives "[ff0000]51[-]/50". A count equal to
                // the maximum stays uncolored.
                string sCurPetCount = m_aUiLogic.arrPetModel.Count > PetConfigData.Get().nCanHasPetMaxNum ?
                   "[ff0000]" + m_aUiLogic.arrPetModel.Count + "[-]" : m_aUiLogic.arrPetModel.Count.ToString();
                m_uiPetNum.text = sCurPetCount + "/" + PetConfigData.Get().nCanHasPetMaxNum;
            }
        }

        public  void InitSynthesisPetList()
        {
            if(curToggleType != ToggleType.Synthesis)
            {
                return;
            }
            if (m_uiPetList != null)
            {
                // The synthesizable list is fetched once and cached. Later calls reuse it, and
                // nothing here clears it.
                if(synthesisPetModelList == null)
                {
                    synthesisPetModelList = m_aUiLogic.GetSynthesisPetModelList();
                }
                m_uiPetList.RefreshCellCount(synthesisPetModelList.Count, true,true);
            }
            if (m_uiPetNum != null && synthesisPetModelList != null)
            {
                // In synthesis mode the label shows only the count, with no maximum.
                m_uiPetNum.text = synthesisPetModelList.Count.ToString();
            }
        }

        #region 增加删除分解的宠物
        /// <summary>
        /// Forces both toggles to match curToggleType. This also snaps a toggle back when a switch
        /// to synthesis is refused.
        /// </summary>
        private void RefreshToggleState()
        {
            bool isSynthesisState = curToggleType == ToggleType.Synthesis;
            m_decomposeToggleBtn.GetComponent<UIToggle>().Set(!isSynthesisState);
            m_synthesisToggleBtn.GetComponent<UIToggle>().Set(isSynthesisState);
        }
        /// <summary>
        /// With an ID, only the matching visible cell is set to bGray. Without one, every used cell
        /// is grayed or ungrayed according to IsInResolveList.
        /// </summary>
        private void UpdatePetListParam(string strSpriteId = null, bool bGray = false)
        {
            if (m_uiPetList != null)
            {
                UiPetListModelPanel model = null;
                for (int i = 0; i < m_uiPetList.LtUsed.Count; i++)
                {
                    model = m_uiPetList.LtUsed[i].GetComponent<UiPetListModelPanel>();
                    if (model != null && model.aPetModel != null)
                    {
                        if (!string.IsNullOrEmpty(strSpriteId))
                        {
                            if (model.aPetModel.SpriteID.Equals(strSpriteId))
                            {
                                model.SetIconGray(bGray);
                            }
                        }
                        else
                        {
                            model.SetIconGray(IsInResolveList(model.aPetModel.SpriteID));
                        }
                    }
                }
            }
        }

        //这里使用的GCDListControl实现的单个宠物队列
        private GameObject SetUpObj(int nIndex)
        {
            GameObject go = null;
            if (m_uiPetList.CellQueue.Count > 0)
            {
                go = m_uiPetList.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab", m_uiPetList.transform);
            }
            if (go == null)
            {
                return null;
            }
            UiPetListModelPanel module = go.GetComponent<UiPetListModelPanel>();
            if (module == null)
            {
                UiLogic.RemovePanel(go);
                return null;
            }
            module.UiLogic = UiLogic;
            module.Init();
            if (curToggleType == ToggleType.Decompose)
            {
                CPetModel petModelTemp = m_aUiLogic.arrPetModel[nIndex];
                // Gray state comes from the selected-ID list, so a recycled cell shows the correct
                // selection for the pet it now holds.
                bool isSelectState = m_arrSelectPetSpriteId.IndexOf(m_aUiLogic.arrPetModel[nIndex].SpriteID) != -1;
                module.SetUp(petModelTemp, OnClickPetModel, false, isSelectState);
                module.SetySynthesisState(true);
            }
            else if (curToggleType == ToggleType.Synthesis)
            {
                CPetModel petModelTemp = synthesisPetModelList[nIndex];
                module.SetUp(petModelTemp,OnClickPetModel , false);
                module.SetySynthesisState(false);
                // Each synthesis cell gets its own red point from a per-model check, separate from
                // the window-wide one in RedPointCheck.
                bool isActiveRedPoint = m_aUiLogic.CheckHaveSureSynthesisPetById(petModelTemp.PetModelId);
                module.SetRedPointEnable(isActiveRedPoint);
            }
            module.transform.localPosition = Vector3.zero;
            return go;
        }

        private void OnClickPetModel(CPetModel aPetModel, UiPetListModelPanel panel)
        {
            if (curToggleType == ToggleType.Decompose)
            {
                // Pets with any battle type other than None, and dispatched pets, are refused with
                // a notice and never enter the queue.
                if (aPetModel!=null && aPetModel.PetBattleType != E_PetBattleType.None)
                {
                    m_aUiLogic.MoudlePlay.ShowNotice(90098051);
                    return;
                }
                if (m_aUiLogic.MoudlePlay.PetLogic.IsPetDispatching(aPetModel))
                {
                    m_aUiLogic.MoudlePlay.ShowNotice(90171842);
                    return;
                }
                // Clicking toggles the pet: an unselected pet is queued and its cell grayed, and a
                // selected one is removed.
                if (!IsInResolveList(aPetModel.SpriteID))
                {
                    SelectResolvePet(aPetModel);
                    if (panel != null)
                    {
                        panel.SetIconGray(true);
                    }
                }
                else
                {
                    RemoveSelectResolve(aPetModel);
                }
            }
            else if (curToggleType == ToggleType.Synthesis)
            {
                // In synthesis mode a click loads the pet into the synthesis panel, stores it as
                // the selected model and highlights its cell.
                if (aPetModel != null)
                {
                    InitSynthesisPanel(aPetModel);
                }
                CGameMaster.Instance.MoudlePlay.PetLogic.UIPetResolveLogic.SetCurSelectPetModel(aPetModel);
                SelectPetModelPanel(panel);
            }
        }
        /// <summary>
        /// 点击后改变目标panel的状态
        /// </summary>
        /// <param name="panel" ></param>
        private void SelectPetModelPanel(UiPetListModelPanel panel)
        {
            for (int i = 0; i < m_uiPetList.LtUsed.Count; i++)
            {
                GameObject go = m_uiPetList.LtUsed[i];
                go.GetComponent<UiPetListModelPanel>().SetSelectState(false);
            }
            panel.SetSelectState(true);
        }

        private bool RemoveSelectResolve(CPetModel aPetInfo)
        {
            if (m_arrSelectPetSpriteId != null && m_arrSelectResolvePet != null && aPetInfo != null)
            {
                //找到指定的宠物ID 根据宠物ID来进行控制数组的操作
                int nPetId = m_arrSelectPetSpriteId.IndexOf(aPetInfo.SpriteID);
                if (nPetId != -1)
                {
                    if (m_arrSelectResolvePet.Count > nPetId && m_arrSelectResolvePet[nPetId] != null && m_arrSelectResolvePet[nPetId].aPetModel != null
                        && m_arrSelectResolvePet[nPetId].aPetModel.SpriteID == aPetInfo.SpriteID)
                    {
                        OnClickCancelResolve(aPetInfo, m_arrSelectResolvePet[nPetId]);
                        return true;
                    }
                    else
                    {
                        for (int i = 0; i < m_arrSelectResolvePet.Count; i++)
                        {
                            if (m_arrSelectResolvePet[i] != null && m_arrSelectResolvePet[i].aPetModel != null
                           && m_arrSelectResolvePet[i].aPetModel.SpriteID == aPetInfo.SpriteID)
                            {
                                OnClickCancelResolve(aPetInfo, m_arrSelectResolvePet[i]);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private bool IsInResolveList(string strSpriteID)
        {
            if (m_arrSelectPetSpriteId != null)
            {
                return m_arrSelectPetSpriteId.IndexOf(strSpriteID) != -1;
            }
            return false;
        }
        #endregion

        #region 合成
        private bool RedPointCheck()
        {
            return m_aUiLogic.CheckHaveSureSynthesisPet();
        }
        //大切换按钮
        public  enum ToggleType
        {
            Decompose,
            Synthesis
        }
        /// <summary>
        /// Starts as Decompose, the first enum value, until ShowFinished picks a mode.
        /// </summary>
        private ToggleType curToggleType;
        private List<CPetModel> synthesisPetModelList;
        private void OnDecomposeToggleBtn_Click(GameObject go)
        {
            if (curToggleType != ToggleType.Decompose)
            {
                SetStateActivate(true);
                curToggleType = ToggleType.Decompose;
                UpdateState();
            }
        }
        /// <summary>
        /// Three gates run in order: master switch, level, then peak level. Each failure restores
        /// the toggles to the current mode and shows a notice. The level notices nest the required
        /// open_level or open_peaklevel text inside a shared message.
        /// </summary>
        private void OnSynthesisToggleBtn_Click(GameObject go)
        {
            CMainFuncinfo mainFunc;
            bool isOpen= m_aUiLogic.SwitchFunctionIsOpen(out mainFunc);
            if (!isOpen)
            {
                RefreshToggleState();
                m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90097499));
                return;
            }
            bool isLevelOpen = m_aUiLogic.SwitchFunctionIsOpenForLevel(out mainFunc);
            if (!isLevelOpen)
            {
                RefreshToggleState();
                m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90091044,CTools.GetTextByStrID(90094664, mainFunc.MainFuncData.open_level)));
                return;
            }
            bool isPeakLevelOpen = m_aUiLogic.SwitchFunctionIsOpenForPeakLevel(out mainFunc);
            if (!isPeakLevelOpen)
            {
                RefreshToggleState();
                m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90091044, CTools.GetTextByStrID(90094665, mainFunc.MainFuncData.open_peaklevel)));
                return;
            }
            // Clicking the already active mode does nothing further.
            if (curToggleType != ToggleType.Synthesis)
            {
                SetStateActivate(false);
                curToggleType = ToggleType.Synthesis;
                UpdateState();
            }
        }

        private void UpdateState()
        {
            RefreshToggleState();
            // The cell factory is assigned before either branch rebuilds the list, so every cell
            // is built through SetUpObj.
            m_uiPetList.EventSetupObj = SetUpObj;
            switch (curToggleType)
            {
                case ToggleType.Decompose:
                    SetStateActivate(true);
                    InitPetList();
                    UpdatePetList();
                    // Leaving synthesis mode releases the synthesis panel's content.
                    m_synthesisPanel.Release();
                    break;
                case ToggleType.Synthesis:
                    SetStateActivate(false);
                    if (m_uiBtnAutoResolve!=null)
                    {
                        InitSynthesisPetList();
                    }
                    // The first synthesizable pet is loaded and selected by default, and the first
                    // used cell is highlighted to match.
                    if(synthesisPetModelList.Count > 0)
                    {
                        InitSynthesisPanel(synthesisPetModelList[0]);
                        m_aUiLogic.SetCurSelectPetModel(synthesisPetModelList[0]);
                    }
                    // With no synthesizable pet the list has no used cell, and nothing is selected.
                    if (m_uiPetList.LtUsed.Count > 0)
                    {
                        SelectPetModelPanel(m_uiPetList.LtUsed[0].GetComponent<UiPetListModelPanel>());
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the auto button and the decompose objects and hides the synthesis objects, or the
        /// reverse. The two arrays are always set to opposite states.
        /// </summary>
        private void SetStateActivate(bool isDecomposeState)
        {
            if (m_uiBtnAutoResolve!=null)
            {
                m_uiBtnAutoResolve.SetActive(isDecomposeState);
            }
            for (int i = 0; i < decomposeStateActivate.Length; i++)
            {
                decomposeStateActivate[i].SetActive(isDecomposeState);
            }
            for (int i = 0; i < synthesisStateActivate.Length; i++)
            {
                synthesisStateActivate[i].SetActive(!isDecomposeState);
            }
        }

        /// <summary>
        /// Releases the panel before giving it the logic and the new pet, so the previous pet's
        /// content is cleared. The selected model is stored before SetData runs.
        /// </summary>
        private void InitSynthesisPanel(CPetModel model)
        {
            m_synthesisPanel.Release();
            m_synthesisPanel.SetLogic(m_aUiLogic);
            m_aUiLogic.SetCurSelectPetModel(model);
            m_synthesisPanel.SetData(model);
        }

        #endregion

    }
}
