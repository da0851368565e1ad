/*
 * Drives a pet team screen: a scrollable list of owned pets on one side, plus a leader panel and
 * teammate panels built from the logic object's current battle team. Init binds the designer to
 * its UiPetSetUpBattleLogic and subscribes to two pet-logic events; ShowFinished then fills the
 * buttons, leader, teammates and list in that order; Release unsubscribes again. Clicking a pet in
 * the list sends a request to the logic, and the battle-state event redraws the team panels and
 * list cells. The parameter-change event rebuilds the list and the pet count label.
 */
namespace RENLABEX.Ui
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiPetSetUpBattleDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Iterated by index in InitPetTeammateParam, UpdateSetUpBattle and Release, where panel i
        /// shows entry i of the team's arrPetBattleParam; null slots are skipped.
        /// </summary>
        [SerializeField, Tooltip("宠物队友的模板 （默认4个）")]
        private List<UiPetTeammatePanel> m_uiPetTeammate;
        [SerializeField, Tooltip("左侧宠物列表")]
        private RENLABEXListControl m_uiPetList;
        [SerializeField, Tooltip("当前宠物的数量")]
        private UILabel m_uiPetNum;
        [SerializeField, Tooltip("宠物图鉴的按钮")]
        private GameObject m_uiBtnPetArchive;
        [SerializeField, Tooltip("宠物的队长")]
        private UiPetTeammatePanel m_uiPetDetailsInfo;
        [SerializeField, Tooltip("队长技能描述")]
        private UILabel m_uiPetLeaderSkillDepict;
        [SerializeField, Tooltip("队长技能按钮")]
        private GameObject m_uiBtnPetLeader;
        [SerializeField, Tooltip("队伍羁绊按钮")]
        private GameObject m_uiBtnFetter;
        [SerializeField, Tooltip("队长增幅技按钮(查看钻石技能)")]
        private GameObject m_uiBtnJewel;
        /// <summary>
        /// Set only in Init, from UiLogic cast to the concrete logic type; stays null if UiLogic is
        /// another type, which disables the null-checked handlers.
        /// </summary>
        private UiPetSetUpBattleLogic m_aUiLogic;

        private void InitBtn()
        {
            if (this.m_uiBtnPetArchive != null)
            {
                UIEventListener.Get(this.m_uiBtnPetArchive.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickPetArchive);
            }
            if (this.m_uiBtnFetter != null)
            {
                UIEventListener.Get(this.m_uiBtnFetter.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickFetter);
            }
            if (this.m_uiBtnPetLeader != null)
            {
                UIEventListener.Get(this.m_uiBtnPetLeader).onClick = new UIEventListener.VoidDelegate(this.OnClickPetLeaderSkill);
            }
        }

        /// <summary>
        /// A call with no argument binds to this overload, not to the optional-parameter one below,
        /// because C# prefers the candidate that needs no default filled in.
        /// </summary>
        public void InitPetList()
        {
            if (this.m_uiPetList != null)
            {
                this.m_uiPetList.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.SetUpObj);
                // The cell count must match arrPetModel.Count, because SetUpObj indexes that array
                // with each cell index.
                this.m_uiPetList.RefreshCellCount(this.m_aUiLogic.arrPetModel.Count, true, true);
            }
            if (this.m_uiPetNum != null)
            {
                // Shows the plain "count/max" text with no over-limit colouring.
                this.m_uiPetNum.text = string.Concat(new object[] { this.m_aUiLogic.arrPetModel.Count, "/", RENLABEX.Data.PetConfigData.Get().nCanHasPetMaxNum });
            }
        }

        /// <summary>
        /// With bRefresh the cell count is updated without the two true flags the first-time path
        /// passes, and then the existing cells are redrawn in place.
        /// </summary>
        public void InitPetList(bool bRefresh = false)
        {
            if (this.m_uiPetList != null)
            {
                this.m_uiPetList.EventSetupObj = new RENLABEXListControl.DelegateSetupObj(this.SetUpObj);
                this.m_uiPetList.RefreshCellCount(this.m_aUiLogic.arrPetModel.Count, !bRefresh, !bRefresh);
                if (bRefresh)
                {
                    this.m_uiPetList.Refresh(bRefresh);
                }
            }
            if (this.m_uiPetNum != null)
            {
                // When the pet count is above the allowed maximum it is wrapped in NGUI colour
                // markup, so 12 pets with a maximum of 10 render as "[ff0000]12[-]/10" with the 12
                // in red.
                string text = (this.m_aUiLogic.arrPetModel.Count <= RENLABEX.Data.PetConfigData.Get().nCanHasPetMaxNum) ? this.m_aUiLogic.arrPetModel.Count.ToString() : ("[ff0000]" + this.m_aUiLogic.arrPetModel.Count + "[-]");
                this.m_uiPetNum.text = text + "/" + RENLABEX.Data.PetConfigData.Get().nCanHasPetMaxNum;
            }
        }

        /// <summary>
        /// Cell factory handed to the list control: it reuses a pooled cell when the queue has one
        /// and otherwise loads the list-entry prefab under the list's transform, then binds the pet
        /// at nIndex.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject obj = null;
            if (this.m_uiPetList.CellQueue.Count > 0)
            {
                obj = this.m_uiPetList.CellQueue.Dequeue();
            }
            else
            {
                obj = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab", this.m_uiPetList.transform);
            }
            // A null return tells the list control no cell was produced for this index.
            if (obj == null)
            {
                return null;
            }
            UiPetListModelPanel panel = obj.GetComponent<UiPetListModelPanel>();
            if (panel == null)
            {
                // A loaded object without the expected panel component is handed back to the logic
                // for removal rather than left in the list.
                base.UiLogic.RemovePanel(obj);
                return null;
            }
            panel.UiLogic = base.UiLogic;
            panel.Init();
            // Every cell routes its click to OnClickPetModel, which acts only on pets already in
            // battle.
            panel.SetUp(this.m_aUiLogic.arrPetModel[nIndex], new Action<RENLABEX.Game.CPetModel, UiPetListModelPanel>(this.OnClickPetModel), false, false, true, false);
            // Pooled cells may come back with an old offset, so the position is reset before the
            // list control uses the cell.
            panel.transform.localPosition = Vector3.zero;
            return obj;
        }

        public override void Init()
        {
            // The events are added only when the cast succeeds; Release removes them under the
            // same condition, so the two stay paired.
            this.m_aUiLogic = base.UiLogic as UiPetSetUpBattleLogic;
            if (this.m_aUiLogic != null)
            {
                RENLABEX.Game.CLogicPet moudlePlay = this.m_aUiLogic.MoudlePlay.PetLogic;
                moudlePlay.EventUpdatePetBattleState = (RENLABEX.Game.CLogicPet.DelegateUpdatePetBattleState) Delegate.Combine(moudlePlay.EventUpdatePetBattleState, new RENLABEX.Game.CLogicPet.DelegateUpdatePetBattleState(this.UpdatePetBattleState));
                RENLABEX.Game.CLogicPet logicPet = this.m_aUiLogic.MoudlePlay.PetLogic;
                logicPet.EventUpdatePetCompleteParam = (RENLABEX.Game.CLogicPet.DelegateUpdatePetCompleteParam) Delegate.Combine(logicPet.EventUpdatePetCompleteParam, new RENLABEX.Game.CLogicPet.DelegateUpdatePetCompleteParam(this.UpdatePetParam));
            }
            // Registered even when the cast failed; the handler reads m_aUiLogic without a check.
            ToolsForUI.AddClickEvent(this.m_uiBtnJewel, new UIEventListener.VoidDelegate(this.OnClickOpenInce));
            base.Init();
        }

        public override void Release()
        {
            if (this.m_uiPetList != null)
            {
                // The list control is given the logic so it can dispose of the cells it created
                // through it.
                this.m_uiPetList.Release(base.UiLogic);
            }
            if (this.m_aUiLogic != null)
            {
                RENLABEX.Game.CLogicPet moudlePlay = this.m_aUiLogic.MoudlePlay.PetLogic;
                // Delegate.Remove matches on target and method, so a fresh delegate for the same
                // method removes the one added in Init; without this the pet logic would keep
                // calling into this released designer.
                moudlePlay.EventUpdatePetBattleState = (RENLABEX.Game.CLogicPet.DelegateUpdatePetBattleState) Delegate.Remove(moudlePlay.EventUpdatePetBattleState, new RENLABEX.Game.CLogicPet.DelegateUpdatePetBattleState(this.UpdatePetBattleState));
                RENLABEX.Game.CLogicPet logicPet = this.m_aUiLogic.MoudlePlay.PetLogic;
                logicPet.EventUpdatePetCompleteParam = (RENLABEX.Game.CLogicPet.DelegateUpdatePetCompleteParam) Delegate.Remove(logicPet.EventUpdatePetCompleteParam, new RENLABEX.Game.CLogicPet.DelegateUpdatePetCompleteParam(this.UpdatePetParam));
            }
            if (this.m_uiPetDetailsInfo != null)
            {
                this.m_uiPetDetailsInfo.Release();
            }
            for (int i = 0; i < this.m_uiPetTeammate.Count; i++)
            {
                if (this.m_uiPetTeammate[i] != null)
                {
                    this.m_uiPetTeammate[i].Release();
                }
            }
            base.Release();
        }

        /// <summary>
        /// Only types 1 through 10 react; 0 and any value of 11 or more are ignored.
        /// </summary>
        private void UpdatePetParam(string strSpriteID, RENLABEX.Game.E_PetUpdateParamType eType)
        {
            if ((eType != 0) && ((int) eType < 11))
            {
                // For a skill-level change the logic rebuilds its pet list first, so the redraw
                // below reads the new data.
                if ((eType == RENLABEX.Game.E_PetUpdateParamType.PetSkillLevel) && (this.m_aUiLogic != null))
                {
                    this.m_aUiLogic.InitPetList();
                }
                // Resolves to the parameterless overload, so the list cell count is reset, not
                // just refreshed.
                this.InitPetList();
            }
        }

        /// <summary>
        /// Runs only with a bound logic; the order fills the leader before the teammates and the
        /// list last.
        /// </summary>
        public override void ShowFinished()
        {
            if (this.m_aUiLogic != null)
            {
                this.InitBtn();
                this.UpdatePetLeaderParam();
                this.InitPetTeammateParam();
                this.InitPetList();
            }
            base.ShowFinished();
        }

        private void InitPetTeammateParam()
        {
            RENLABEX.Game.CPetModel[] arrPetBattleParam = null;
            if (this.m_aUiLogic.PetBattleTeam != null)
            {
                arrPetBattleParam = this.m_aUiLogic.PetBattleTeam.arrPetBattleParam;
            }
            // The loop runs over every teammate panel. A panel with no matching entry in the
            // team array is set up with a null model.
            int num = this.m_uiPetTeammate.Count;
            int index = 0;
            while (index < num)
            {
                if (this.m_uiPetTeammate[index] != null)
                {
                    this.m_uiPetTeammate[index].UiLogic = base.UiLogic;
                    this.m_uiPetTeammate[index].Init();
                    // Init is called on every show, so the panel is set up again before SetUp; the
                    // leader uses flag true while teammates pass false.
                    this.m_uiPetTeammate[index].SetUp(((arrPetBattleParam != null) && (index < arrPetBattleParam.Length)) ? arrPetBattleParam[index] : null, this.m_aUiLogic, index, false);
                }
                index++;
            }
        }

        private void OnClickCancelBattle(RENLABEX.Game.CPetModel aModel)
        {
            if ((this.m_aUiLogic != null) && (aModel != null))
            {
                this.m_aUiLogic.OnClickSetUpBattle(aModel.SpriteID, RENLABEX.Game.E_PetSetUpBattleType.CancelFight);
            }
        }

        /// <summary>
        /// The fetter button is only visible when UpdatePetLeaderParam found fetters that can be
        /// activated.
        /// </summary>
        private void OnClickFetter(GameObject go)
        {
            if (this.m_aUiLogic != null)
            {
                this.m_aUiLogic.OnClickFetter();
            }
        }

        private void OnClickOpenInce(GameObject go)
        {
            this.m_aUiLogic.MoudlePlay.PetLogic.UipetIncreaseSkillJewelLogic.Open();
        }

        private void OnClickPetArchive(GameObject go)
        {
            if (this.m_aUiLogic != null)
            {
                this.m_aUiLogic.MoudlePlay.PetLogic.UIPetArchiveLogic.Open(PetArchiveType.Accumulate);
            }
        }

        /// <summary>
        /// Opens the leader skill details for the current team leader; the button is hidden when
        /// the leader has no leader skill.
        /// </summary>
        private void OnClickPetLeaderSkill(GameObject go)
        {
            if ((this.m_uiPetDetailsInfo != null) && (this.m_aUiLogic.PetBattleTeam != null))
            {
                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.PetLogic.UIPetLeaderSkillDetailsLogic.Open(this.m_aUiLogic.PetBattleTeam.aPetLeader);
            }
        }

        private void OnClickPetModel(RENLABEX.Game.CPetModel aPetModel, UiPetListModelPanel panel)
        {
            // Only a pet whose state is Battle is sent with the NotBattle request; clicks on other
            // pets do nothing.
            if (((this.m_aUiLogic != null) && (aPetModel != null)) && (aPetModel.PetBattleType == RENLABEX.Game.E_PetBattleType.Battle))
            {
                this.m_aUiLogic.OnClickSetUpBattle(aPetModel.SpriteID, RENLABEX.Game.E_PetSetUpBattleType.NotBattle);
            }
        }

        /// <summary>
        /// Handler for the battle-state event: redraws leader and teammate panels, then repaints
        /// the existing list cells without changing their count.
        /// </summary>
        private void UpdatePetBattleState()
        {
            this.UpdateSetUpBattle();
            if (this.m_uiPetList != null)
            {
                this.m_uiPetList.Refresh(false);
            }
        }

        private void UpdatePetLeaderParam()
        {
            if ((this.m_uiPetDetailsInfo != null) && (this.m_aUiLogic.PetBattleTeam != null))
            {
                this.m_uiPetDetailsInfo.UiLogic = base.UiLogic;
                this.m_uiPetDetailsInfo.Init();
                this.m_uiPetDetailsInfo.SetUp(this.m_aUiLogic.PetBattleTeam.aPetLeader, this.m_aUiLogic, 0, true);
                // The fetter button is shown only when the list of activatable fetters is non-null
                // and non-empty.
                CommonDesigner.SetObjectVisable(this.m_uiBtnFetter, (this.m_aUiLogic.PetBattleTeam.ltCanActiveFetters != null) && (this.m_aUiLogic.PetBattleTeam.ltCanActiveFetters.Count != 0));
                if (this.m_uiPetLeaderSkillDepict != null)
                {
                    // The skill button and description are shown only when the leader, its skill
                    // manager and its leader skill are all present; otherwise the text is cleared.
                    if (((this.m_aUiLogic.PetBattleTeam.aPetLeader != null) && (this.m_aUiLogic.PetBattleTeam.aPetLeader.PetSkillManage != null)) && (this.m_aUiLogic.PetBattleTeam.aPetLeader.PetSkillManage.aPetLeaderSkill != null))
                    {
                        CommonDesigner.SetObjectVisable(this.m_uiBtnPetLeader, true);
                        this.m_uiPetLeaderSkillDepict.text = this.m_aUiLogic.PetBattleTeam.aPetLeader.PetSkillManage.aPetLeaderSkill.GetSkillDepict(true);
                    }
                    else
                    {
                        CommonDesigner.SetObjectVisable(this.m_uiBtnPetLeader, false);
                        this.m_uiPetLeaderSkillDepict.text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike InitPetTeammateParam, this neither calls Init nor clears panels; an index past
        /// the team array leaves that panel's previous content untouched.
        /// </summary>
        private void UpdatePetTeammatePatam(int nIndex)
        {
            if (((nIndex < this.m_uiPetTeammate.Count) && (this.m_uiPetTeammate[nIndex] != null)) && (nIndex < this.m_aUiLogic.PetBattleTeam.arrPetBattleParam.Length))
            {
                this.m_uiPetTeammate[nIndex].SetUp(this.m_aUiLogic.PetBattleTeam.arrPetBattleParam[nIndex], this.m_aUiLogic, nIndex, false);
            }
        }

        /// <summary>
        /// Leader first, then each teammate panel by index.
        /// </summary>
        private void UpdateSetUpBattle()
        {
            this.UpdatePetLeaderParam();
            for (int i = 0; i < this.m_uiPetTeammate.Count; i++)
            {
                this.UpdatePetTeammatePatam(i);
            }
        }
    }
}
