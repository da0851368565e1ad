/*
 * Fills one pet-bond entry: its name with an activation suffix, its description, and one icon per
 * bond member placed under the icon table. The public six-argument SetUp stores the two behaviour
 * flags and then picks a builder. With no prefab path it builds skill-model items and judges
 * presence by pet ownership. With a prefab path it builds icon panels and judges presence by
 * battle-team or tactical-formation membership. The member that matches the given pet goes to the
 * leader slot. Both builders keep the panels they create in lists, so the next setup or Release
 * can remove them.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteCommon;
    using LiteExtra;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiPetFetterPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("羁绊名字")]
        private UILabel m_uiFetterName;
        [Tooltip("羁绊一的文字"), SerializeField]
        private UILabel m_uiFetterSort;
        [SerializeField, Tooltip("羁绊相关宠物的挂点")]
        private UITable m_uiFetterPetIconPoint;
        [Tooltip("羁绊的描述"), SerializeField]
        private UILabel m_uiFetterDepict;
        [Tooltip("羁绊相关的刷新"), SerializeField]
        private UITable m_uiFetterTable;
        [Tooltip("羁绊激活"), SerializeField]
        private GameObject m_uiActivateFetter;
        [SerializeField, Tooltip("队长的羁绊")]
        private UiPetIconModelPanel m_uiFetterLeader;
        [SerializeField, Tooltip("羁绊名字锚点刷新")]
        private List<UIWidget> m_uiAnchors;
        /// <summary>
        /// Items made by the two-argument SetUp; cleared at the start of that SetUp and in Release.
        /// </summary>
        private List<UiPetSkillModelPanel> arrFetterPetList;
        /// <summary>
        /// Icon panels made by the three-argument SetUp; cleared the same way.
        /// </summary>
        private List<UiPetIconModelPanel> arrFetterPetByPetIconList;
        /// <summary>
        /// When true, activation is read from the model's own ltActivateFetter list, icons are
        /// never grayed and no click handler is attached.
        /// </summary>
        private bool bOtherPetModel;
        /// <summary>
        /// Checked inside both OnClickPetIcon overloads, so false turns icon clicks into no-ops
        /// even where a handler is attached.
        /// </summary>
        private bool bOnClick;

        /// <summary>
        /// Both flags must be stored before delegating, because the builders read them to choose
        /// the activation source, the click handler and the item prefab. An nIndex of 0 or below
        /// gives text ID 90098501; 1 or more gives 90098502.
        /// </summary>
        public void SetUp(CPetModel aPetModel, int nFetterId, string strPrefabPath = null, bool _bOtherPetModel = false, bool _bOnClick = true, int nIndex = 0)
        {
            this.bOnClick = _bOnClick;
            this.bOtherPetModel = _bOtherPetModel;
            if (string.IsNullOrEmpty(strPrefabPath))
            {
                this.SetUp(nFetterId, aPetModel);
            }
            else
            {
                this.SetUp(nFetterId, aPetModel, strPrefabPath);
            }
            if (this.m_uiFetterSort != null)
            {
                this.m_uiFetterSort.text = CTools.GetTextByStrID((nIndex >= 1) ? 90098502 : 90098501);
            }
            // Hidden after every setup, whatever the activation state; activation shows only as
            // the suffix on the name label.
            CommonDesigner.SetObjectVisable(this.m_uiActivateFetter, false);
        }

        /// <summary>
        /// Returns text ID 90098500 when the bond is active for this pet, else an empty string;
        /// callers append it to the name and test it against empty.
        /// </summary>
        public string GetActivateFetterText(CPetModel aPetModel, int nFetterId)
        {
            bool flag = false;
            if (this.bOtherPetModel)
            {
                // A null list or an IndexOf result of -1 both leave the bond inactive.
                if (((aPetModel.ltActivateFetter != null) && (aPetModel.ltActivateFetter.IndexOf(nFetterId) != -1)))
                {
                    flag = true;
                }
            }
            else
            {
                // For the player's own pets, activation is decided by the pet logic rather than
                // the model's list.
                flag = CGameMaster.Instance.MoudlePlay.PetLogic.BPetFetterActivate(aPetModel, nFetterId);
            }
            if (flag)
            {
                return CTools.GetTextByStrID(90098500);
            }
            return string.Empty;
        }

        /// <summary>
        /// Skill-model variant: one item per member other than the leader. An unknown nFetterId
        /// returns without logging or touching any label.
        /// </summary>
        public void SetUp(int nFetterId, CPetModel aPetModel = null)
        {
            PetFetterData data;
            if (PetFetterData.Dict.TryGetValue(nFetterId, out data) && (data != null))
            {
                if (this.m_uiFetterName != null)
                {
                    this.m_uiFetterName.text = CTools.GetTextByStrID(data.nName) + this.GetActivateFetterText(aPetModel, nFetterId);
                }
                if (this.m_uiFetterDepict != null)
                {
                    this.m_uiFetterDepict.text = CTools.GetTextByStrID(data.nFetterSkillDepict);
                }
                // Without clearing, a repeated SetUp would stack a second set of items under the
                // same table.
                if (this.arrFetterPetList != null)
                {
                    ToolsForUI.ClearPanelList<UiPetSkillModelPanel>(ref this.arrFetterPetList, base.UiLogic);
                }
                this.arrFetterPetList = new List<UiPetSkillModelPanel>();
                CLogicPet petLogic = CGameMaster.Instance.MoudlePlay.PetLogic;
                bool flag = false;
                bool flag2 = false;
                // Worked out once for the whole bond: when it is active, every member counts as
                // present below.
                if (this.GetActivateFetterText(aPetModel, nFetterId) != string.Empty)
                {
                    flag2 = true;
                }
                // Stays null for another player's pets, so their items get no click handler.
                Action<PetInfoData> onClickPetIcon = null;
                if (!this.bOtherPetModel)
                {
                    onClickPetIcon = new Action<PetInfoData>(this.OnClickPetIcon);
                }
                if (((data.arrFetterCombination != null) && (this.m_uiFetterPetIconPoint != null)))
                {
                    for (int i = 0; i < data.arrFetterCombination.Length; i++)
                    {
                        // The member whose model ID equals the given pet's fills the leader slot.
                        // If m_uiFetterLeader is null, that member falls through and gets an
                        // ordinary item.
                        if (((aPetModel != null) && (data.arrFetterCombination[i] == aPetModel.PetModelId)) && (this.m_uiFetterLeader != null))
                        {
                            this.m_uiFetterLeader.UiLogic = base.UiLogic;
                            this.m_uiFetterLeader.SetUp(aPetModel, null, false);
                        }
                        else
                        {
                            // Assigned fresh for each member: true if the player owns that model
                            // or the bond is active. Example: bond inactive and member 3 not owned
                            // gives false, so member 3 is grayed.
                            flag = (petLogic.FindByPetModelID(data.arrFetterCombination[i]) != null) || flag2;
                            // The item prefab depends on whose pets are shown.
                            string prefabPath = this.bOtherPetModel ? "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyItemModel.prefab" : "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyItemModel.prefab";
                            GameObject obj2 = base.UiLogic.AddPanelWithPathAndLoacalData(prefabPath, this.m_uiFetterPetIconPoint.transform);
                            if (obj2 != null)
                            {
                                UiPetSkillModelPanel component = obj2.GetComponent<UiPetSkillModelPanel>();
                                // An instance without the expected component is removed again, so
                                // nothing is left under the table.
                                if (component == null)
                                {
                                    base.UiLogic.RemovePanel(obj2);
                                }
                                else
                                {
                                    component.UiLogic = base.UiLogic;
                                    component.SetUp(data.arrFetterCombination[i], onClickPetIcon);
                                    // Graying applies only to the player's own view, and only to
                                    // members counted absent.
                                    component.SetIconGray(!this.bOtherPetModel && !flag);
                                    this.arrFetterPetList.Add(component);
                                }
                            }
                        }
                    }
                    // Layout runs after all items exist. The icon table goes first, then the outer
                    // table, then the anchors, so the anchors follow the new sizes.
                    this.m_uiFetterPetIconPoint.Reposition();
                }
                if (this.m_uiFetterTable != null)
                {
                    this.m_uiFetterTable.Reposition();
                }
                if (this.m_uiAnchors != null)
                {
                    for (int k = 0; k < this.m_uiAnchors.Count; k++)
                    {
                        if (this.m_uiAnchors[k] != null)
                        {
                            this.m_uiAnchors[k].ResetAnchors();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for skill-model items; opens the archive using the data's iId.
        /// </summary>
        private void OnClickPetIcon(PetInfoData aData)
        {
            if ((aData != null) && this.bOnClick)
            {
                CGameMaster.Instance.MoudlePlay.PetLogic.OpenPetArchive(aData.iId);
            }
        }

        /// <summary>
        /// Handler for icon panels; opens the archive using the model's PetModelId.
        /// </summary>
        private void OnClickPetIcon(CPetModel aModeInfo, UiPetIconModelPanel panel)
        {
            if ((aModeInfo != null) && this.bOnClick)
            {
                CGameMaster.Instance.MoudlePlay.PetLogic.OpenPetArchive(aModeInfo.PetModelId);
            }
        }

        /// <summary>
        /// Prefab-path variant: uses the caller's prefab and builds icon panels. Presence comes
        /// from the battle team, and the leader slot also receives the click handler. An unknown ID
        /// is logged.
        /// </summary>
        public void SetUp(int nFetterId, CPetModel aPetModel, string strPrefabPath)
        {
            PetFetterData data;
            if (PetFetterData.Dict.TryGetValue(nFetterId, out data) && (data != null))
            {
                if (this.m_uiFetterName != null)
                {
                    this.m_uiFetterName.text = CTools.GetTextByStrID(data.nName) + this.GetActivateFetterText(aPetModel, nFetterId);
                }
                if (this.m_uiFetterDepict != null)
                {
                    this.m_uiFetterDepict.text = CTools.GetTextByStrID(data.nFetterSkillDepict);
                }
                if (this.arrFetterPetByPetIconList != null)
                {
                    ToolsForUI.ClearPanelList<UiPetIconModelPanel>(ref this.arrFetterPetByPetIconList, base.UiLogic);
                }
                this.arrFetterPetByPetIconList = new List<UiPetIconModelPanel>();
                CLogicPet petLogic = CGameMaster.Instance.MoudlePlay.PetLogic;
                Action<CPetModel, UiPetIconModelPanel> onClickPetIcon = null;
                if (!this.bOtherPetModel)
                {
                    onClickPetIcon = new Action<CPetModel, UiPetIconModelPanel>(this.OnClickPetIcon);
                }
                if (((data.arrFetterCombination != null) && (this.m_uiFetterPetIconPoint != null)))
                {
                    for (int i = 0; i < data.arrFetterCombination.Length; i++)
                    {
                        // Reset for each member, unlike the shared flag in the other variant; a
                        // bond's activation does not ungray icons here.
                        bool flag = false;
                        if (((aPetModel != null) && (data.arrFetterCombination[i] == aPetModel.PetModelId)) && (this.m_uiFetterLeader != null))
                        {
                            this.m_uiFetterLeader.UiLogic = base.UiLogic;
                            this.m_uiFetterLeader.SetUp(aPetModel, onClickPetIcon, false);
                        }
                        else
                        {
                            GameObject obj2 = base.UiLogic.AddPanelWithPathAndLoacalData(strPrefabPath, this.m_uiFetterPetIconPoint.transform);
                            if (obj2 != null)
                            {
                                UiPetIconModelPanel component = obj2.GetComponent<UiPetIconModelPanel>();
                                if (component == null)
                                {
                                    base.UiLogic.RemovePanel(obj2);
                                }
                                else
                                {
                                    component.UiLogic = base.UiLogic;
                                    // Init runs before either SetUp overload is called on the new
                                    // panel.
                                    component.Init();
                                    // A member in the battle team is shown from its live model and
                                    // counts as present. Otherwise it is shown from its model ID
                                    // and counts as present only if it is in the tactical
                                    // formation. Example: a member absent from both stays gray.
                                    CPetModel battleModelByModelId = CGameMaster.Instance.MoudlePlay.PetLogic.PetBattleTeam.GetBattleModelByModelId(data.arrFetterCombination[i]);
                                    if (battleModelByModelId != null)
                                    {
                                        flag = true;
                                        component.SetUp(battleModelByModelId, onClickPetIcon, false);
                                    }
                                    else
                                    {
                                        component.SetUp(data.arrFetterCombination[i], onClickPetIcon, false);
                                        if (CGameMaster.Instance.MoudlePlay.PetLogic.PetBattleTeam.IsModelInTacticalFormation(data.arrFetterCombination[i]))
                                        {
                                            flag = true;
                                        }
                                    }
                                    component.SetIconGray(!this.bOtherPetModel && !flag);
                                    this.arrFetterPetByPetIconList.Add(component);
                                }
                            }
                        }
                    }
                    this.m_uiFetterPetIconPoint.Reposition();
                }
                if (this.m_uiFetterTable != null)
                {
                    this.m_uiFetterTable.Reposition();
                }
                if (this.m_uiAnchors != null)
                {
                    for (int j = 0; j < this.m_uiAnchors.Count; j++)
                    {
                        if (this.m_uiAnchors[j] != null)
                        {
                            this.m_uiAnchors[j].ResetAnchors();
                        }
                    }
                }
            }
            else
            {
                // Only this variant reports a missing bond ID; the two-argument one returns
                // silently.
                BLog.E("宠物羁绊ID" + nFetterId + "未找到数据");
            }
        }

        /// <summary>
        /// Releases the leader panel and removes the panels in both lists through the UI logic
        /// before the base release, so neither variant leaves children behind.
        /// </summary>
        public override void Release()
        {
            if (this.m_uiFetterLeader != null)
            {
                this.m_uiFetterLeader.Release();
            }
            if (this.arrFetterPetList != null)
            {
                ToolsForUI.ClearPanelList<UiPetSkillModelPanel>(ref this.arrFetterPetList, base.UiLogic);
            }
            if (this.arrFetterPetByPetIconList != null)
            {
                ToolsForUI.ClearPanelList<UiPetIconModelPanel>(ref this.arrFetterPetByPetIconList, base.UiLogic);
            }
            base.Release();
        }
    }
}
