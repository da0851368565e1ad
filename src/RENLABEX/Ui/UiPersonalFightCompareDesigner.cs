/*
 * Shows a side-by-side comparison of the local player and another player: names, level text,
 * overall fight value, a higher/lower/tie icon, a 3D character model with a pet effect, and a
 * scrolling list of per-type fight values. Init caches the logic object and hooks the back button.
 * Each ShowFinished runs SetSelfInfo, which fills both header panels, rebuilds both models and
 * then builds the list rows through SetFightList. Models report that loading is done through
 * EventOnModelFinish, whose handlers wire up the touch-spin control and the pet effect. Release
 * tears down models and rows before dropping the logic reference, which RemoveFightList still
 * needs.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPersonalFightCompareDesigner : NGUIDesignerBase
    {
        //auto-生成变量-begin//
        [SerializeField]
        [TooltipAttribute("自己角色基础信息")]
        private UiPersonalBaseInfoPanel m_uiSelfBaseInfoPanel;

        [SerializeField]
        [TooltipAttribute("他人角色基础信息")]
        private UiPersonalBaseInfoPanel m_uiOtherBaseInfoPanel;

        [SerializeField]
        [TooltipAttribute("战力type列表table")]
        private UITable m_uiTableFightType;

        [SerializeField]
        [TooltipAttribute("战力列表scrollView")]
        private UIScrollView m_uiScrollViewFightType;

        [SerializeField]
        [TooltipAttribute("返回按钮")]
        private UIButton m_uiBtnBack;
		//auto-生成变量-end//

        private CSpriteModel m_aSelfSpriteModel;
        /// <summary>
        /// Both loaded models are kept so DestroyModels can unsubscribe their finish handlers and
        /// destroy them before a reload or on release.
        /// </summary>
        private CSpriteModel m_aOtherSpriteModel;
        private UiPersonalFightCompareLogic m_iUiLogic = null;
        private List<UiPersonalFightItemPanel> m_ltPersonalFightItemPanel = null;

        /// <summary>
        /// The filtered fight list is kept so OnSetFightPanel can index into it when each row is
        /// set up.
        /// </summary>
        private List<CRoleFightInfo> m_ltRoleFightList = null;
       
        public UiPersonalFightCompareDesigner()
        {
        }

        /// <summary>
        /// Caches UiLogic cast to the compare logic; the cast throws if a different logic type is
        /// attached, and with a null UiLogic every later method that checks m_iUiLogic does
        /// nothing.
        /// </summary>
        public override void Init()
        {
            if (UiLogic != null)
            {
                m_iUiLogic = (UiPersonalFightCompareLogic)UiLogic;
            }
            if (m_uiBtnBack != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnBack.gameObject, OnClickBack);
            }
            base.Init();
        }

        /// <summary>
        /// Rebuilds the whole view each time the window finishes showing, so values read from the
        /// logic are current for that showing.
        /// </summary>
        public override void ShowFinished()
        {
            SetSelfInfo();
            base.ShowFinished();
        }

        /// <summary>
        /// 设置自己的信息
        /// </summary>
        private void SetSelfInfo()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            // Both totals start at zero; if there is no other-player info, the other total stays 0
            // and any positive self value is shown as the higher one.
            int nSelfFightValue = 0;
            int nOtherFightValue = 0;

            // Nothing is filled, loaded or listed unless both header panels are assigned.
            if (m_uiSelfBaseInfoPanel != null && m_uiOtherBaseInfoPanel != null)
            {
                if (m_uiSelfBaseInfoPanel.m_uiSpriteDungeonIcon != null)
                {
                    int nCarrer = m_iUiLogic.MoudlePlay.RoleInfo.JobID;
                    int nHonorLevel = m_iUiLogic.MoudlePlay.RoleInfo.HonorLevel;
                    SetHonorIconByID(m_uiSelfBaseInfoPanel.m_uiSpriteDungeonIcon, nHonorLevel, nCarrer);
                }
                string strName;
                strName = m_iUiLogic.MoudlePlay.RoleInfo.RoleName;
                E_LevelType eLevelType = m_iUiLogic.MoudlePlay.RoleInfo.CurrentLevelType;
                string strText = null;
                int nLevel = 0;
                // The self level label follows the current level type: normal level or peak level,
                // each with its own text id; any other type leaves the text null, so the format
                // below yields an empty string and the level 0 is not shown.
                switch (eLevelType)
                {
                    case E_LevelType.Level:
                        strText = CTools.GetTextByStrID(90097809);
                        nLevel = m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel;
                        break;
                    case E_LevelType.PeakLevel:
                        strText = CTools.GetTextByStrID(90097810);
                        nLevel = m_iUiLogic.MoudlePlay.RoleInfo.RolePeakLevel;
                        break;
                    default:
                        break;
                }
                nSelfFightValue = m_iUiLogic.MoudlePlay.RoleInfo.GsValue;
                m_uiSelfBaseInfoPanel.SetPersonBaseInfo(strName, string.Format(strText ?? string.Empty, nLevel), nSelfFightValue);

                // The header text uses the logic's aOtherPlayerBasicInfo, while the other model
                // and its pet effect read SocialLogic.OtherPlayerBasicInfo from the game master.
                OtherPlayerBasicInfo otherPlayerInfo = m_iUiLogic.aOtherPlayerBasicInfo;
                if (otherPlayerInfo != null)
                {
                    if (m_uiOtherBaseInfoPanel.m_uiSpriteDungeonIcon != null)
                    {
                        int nCarrer = otherPlayerInfo.CareerId;
                        int nHonorLevel = otherPlayerInfo.nHonorLevel;
                        SetHonorIconByID(m_uiOtherBaseInfoPanel.m_uiSpriteDungeonIcon, nHonorLevel, nCarrer);
                    }
                    string strOtherName = otherPlayerInfo.Name;
                    string strOtherNameText = null;
                    int nOtherLevel = 0;
                    // The other player's label is chosen by level rather than by level type: at or
                    // above the configured maximum player level it shows the peak level, otherwise
                    // the normal level; with a maximum of 100, level 100 shows the peak level and
                    // level 99 shows 99.
                    if (otherPlayerInfo.Level >= GameConfigData.Get().player_max_level)
                    {
                        strOtherNameText = CTools.GetTextByStrID(90097810);
                        nOtherLevel = otherPlayerInfo.PeakLevel;
                    }
                    else
                    {
                        strOtherNameText = CTools.GetTextByStrID(90097809);
                        nOtherLevel = otherPlayerInfo.Level;
                    }
                    nOtherFightValue = otherPlayerInfo.GsValue;
                    m_uiOtherBaseInfoPanel.SetPersonBaseInfo(strOtherName, string.Format(strOtherNameText, nOtherLevel), nOtherFightValue);
                }
                int nSelfRealSprite = 0;
                int nOtherRealSprite = 0;
                // The result icon compares the two totals: the higher side gets sprite 91203242
                // and the lower gets 91203243, while a tie gives both 91203244; for example 5200
                // against 4800 gives self 91203242 and other 91203243.
                if (nSelfFightValue > nOtherFightValue)
                {
                    nSelfRealSprite = 91203242;
                    nOtherRealSprite = 91203243;
                }
                else if (nSelfFightValue < nOtherFightValue)
                {
                    nSelfRealSprite = 91203243;
                    nOtherRealSprite = 91203242;
                }
                else
                {
                    nSelfRealSprite = 91203244;
                    nOtherRealSprite = 91203244;
                }
                if (m_uiSelfBaseInfoPanel.m_uiSpriteRealOrFailIcon != null)
                {
                    SetIcon(m_uiSelfBaseInfoPanel.m_uiSpriteRealOrFailIcon, nSelfRealSprite);
                }
                if (m_uiOtherBaseInfoPanel.m_uiSpriteRealOrFailIcon != null)
                {
                    SetIcon(m_uiOtherBaseInfoPanel.m_uiSpriteRealOrFailIcon, nOtherRealSprite);
                }

                // Old models are unsubscribed and destroyed first, so repeated showings do not
                // stack models under the roots or leave stale finish handlers attached.
                DestroyModels();
                // Self loads from the local world avatar and other from the social logic's avatar;
                // either result can be null, so finish handlers are only subscribed on models that
                // exist.
                m_aSelfSpriteModel = SetRoleModle(m_uiSelfBaseInfoPanel.m_traPersonModelRoot, m_uiSelfBaseInfoPanel.m_uiTouchSpinNew, true);
                m_aOtherSpriteModel = SetRoleModle(m_uiOtherBaseInfoPanel.m_traPersonModelRoot, m_uiOtherBaseInfoPanel.m_uiTouchSpinNew, false);
                                
                if (m_aSelfSpriteModel != null)
                {
                    m_aSelfSpriteModel.EventOnModelFinish += SetSelfModelFinish;
                }
                if (m_aOtherSpriteModel != null)
                {
                    m_aOtherSpriteModel.EventOnModelFinish += SetOtherModelFinish;
                }
                SetFightList();
            }
        }
        /// <summary>
        /// Loads a common-type sprite model for one side and attaches it under the given root
        /// through the UI manager; returns null when the root is missing, and the other side's
        /// model is null when SocialLogic has no info or no avatar.
        /// </summary>
        public CSpriteModel SetRoleModle(Transform m_traPersonModelRoot, UITouchSpinNew uiTouchSpinNew, bool IsSelf)
        {
            if (m_traPersonModelRoot != null)
            {
                CSpriteModel aSpriteModel = null;
                if (IsSelf)
                {
                    aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, CGameMaster.Instance.MoudlePlay.World.Self.ModelComponent.Avatar, null, -1, E_Sex.Max, false);
                }
                else
                {
                    if (CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo != null && CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.cAvatar != null)
                    {
                        aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.cAvatar, null, -1, E_Sex.Max, false);
                    }
                }
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, aSpriteModel, m_traPersonModelRoot, true);
                return aSpriteModel;
            }
            return null;
        }

        /// <summary>
        /// 自己模型加载完成
        /// </summary>
        private void SetSelfModelFinish()
        {
            // Runs once the self model has finished loading; it wires the spin control and adds
            // the pet effect.
            if (m_aSelfSpriteModel != null)
            {
                // A MeshRenderer is fetched from, or added to, the host model, and its transform
                // becomes the touch-spin target.
                if (m_uiSelfBaseInfoPanel.m_uiTouchSpinNew != null && m_aSelfSpriteModel.HostModel != null)
                {
                    MeshRenderer aMeshRenderer = m_aSelfSpriteModel.HostModel.GetComponent<MeshRenderer>();
                    if (aMeshRenderer == null)
                    {
                        aMeshRenderer = NGUITools.AddMissingComponent<MeshRenderer>(m_aSelfSpriteModel.HostModel);
                    }
                    if (aMeshRenderer != null)
                    {
                        // The local rotation is read before the target is assigned and written
                        // back right after, so the transform keeps the rotation it had when
                        // loading finished.
                        Quaternion quaterSelf = aMeshRenderer.transform.localRotation;
                        m_uiSelfBaseInfoPanel.m_uiTouchSpinNew.target = aMeshRenderer.transform;
                        m_uiSelfBaseInfoPanel.m_uiTouchSpinNew.target.localRotation = quaterSelf;
                    }
                }

                //自身构觉模型
                PetInfoData pPetLeaderData = m_iUiLogic.MoudlePlay.PetLogic.GetShowPetLeaderData();
                // The shown pet leader's model field is the key into the SourceData table; with no
                // leader or no matching entry no effect is added, otherwise the effect is attached
                // at zero offset.
                if (pPetLeaderData != null)
                {
                    SourceData sData = null;
                    if (AData<SourceData>.Dict.TryGetValue(pPetLeaderData.nPetModelHight, out sData))
                    {
                        m_aSelfSpriteModel.AddArtEffect(sData.SourcePath, 0, Vector3.zero, false);
                    }
                }
            }            
        }

        /// <summary>
        /// 他人模型加载完成
        /// </summary>
        private void SetOtherModelFinish()
        {
            // Mirrors the self handler for the other player's model and spin control.
            if (m_aOtherSpriteModel != null)
            {
                if (m_uiOtherBaseInfoPanel.m_uiTouchSpinNew != null && m_aOtherSpriteModel.HostModel != null)
                {
                    MeshRenderer aMeshRenderer = m_aOtherSpriteModel.HostModel.GetComponent<MeshRenderer>();
                    if (aMeshRenderer == null)
                    {
                        aMeshRenderer = NGUITools.AddMissingComponent<MeshRenderer>(m_aOtherSpriteModel.HostModel);
                    }
                    if (aMeshRenderer != null)
                    {
                        Quaternion quaterOther = aMeshRenderer.transform.localRotation;
                        m_uiOtherBaseInfoPanel.m_uiTouchSpinNew.target = aMeshRenderer.transform;
                        m_uiOtherBaseInfoPanel.m_uiTouchSpinNew.target.localRotation = quaterOther;
                    }
                }

                //他人构觉模型
                OtherPlayerBasicInfo aOtherPlayerBasicInfo = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo;
                // The other side's pet effect comes from the first entry of the other player's pet
                // battle list; each link of the chain is null-checked, and an empty list adds
                // nothing.
                if (aOtherPlayerBasicInfo != null && aOtherPlayerBasicInfo.m_ltPetBattle != null
                    && aOtherPlayerBasicInfo.m_ltPetBattle.Count > 0
                    && aOtherPlayerBasicInfo.m_ltPetBattle[0] != null
                    && aOtherPlayerBasicInfo.m_ltPetBattle[0].PetTempLate != null)
                {
                    SourceData aSourceData = null;
                    if (AData<SourceData>.Dict.TryGetValue(aOtherPlayerBasicInfo.m_ltPetBattle[0].PetTempLate.nPetModelHight, out aSourceData))
                    {
                        m_aOtherSpriteModel.AddArtEffect(aSourceData.SourcePath, 0, Vector3.zero, false);
                    }
                }
            }            
        }

        /// <summary>
        /// Closes the window through the logic; the click does nothing if Init found no compare
        /// logic.
        /// </summary>
        private void OnClickBack(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// Clears old rows, then builds one row per remaining fight entry; the table is
        /// repositioned and the scroll view reset even when the logic returns no list, which leaves
        /// the view empty after the clear.
        /// </summary>
        private void SetFightList()
        {
            RemoveFightList();
            if (m_uiTableFightType != null&& m_uiScrollViewFightType != null)
            {
                m_ltPersonalFightItemPanel = new List<UiPersonalFightItemPanel>();
                m_ltRoleFightList = m_iUiLogic.GetRoleFightList();
                if (m_ltRoleFightList != null)
                {
                    // Walks backwards so removing an arena-players entry does not shift entries
                    // still to be visited; the removals act on the list object returned by
                    // GetRoleFightList.
                    for (int i = m_ltRoleFightList.Count - 1; i >= 0; i--)
                    {
                        if (m_ltRoleFightList[i].eGsType == CRoleInfo.EGSType.ArenaPlayers)
                        {
                            m_ltRoleFightList.Remove(m_ltRoleFightList[i]);
                        }
                    }
                    // Row count comes from the filtered list, and OnSetFightPanel is passed as the
                    // per-row setup callback, so the filtered list must match the rows as they are
                    // set up.
                    ToolsForUI.AddPanelList(ref m_ltPersonalFightItemPanel, m_iUiLogic, m_ltRoleFightList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoCompareWindow_ListModel.prefab", m_uiTableFightType.transform, OnSetFightPanel);
                }
                m_uiTableFightType.Reposition();
                m_uiScrollViewFightType.ResetPosition();
            }
        }

        /// <summary>
        /// UiLogic is assigned before Init because the row's Init casts it; an index past the
        /// list's end leaves that row unset.
        /// </summary>
        private void OnSetFightPanel(UiPersonalFightItemPanel aPanel, int nIndex)
        {
            if (aPanel != null && m_ltRoleFightList != null && m_ltRoleFightList.Count > nIndex)
            {
                aPanel.UiLogic = UiLogic;
                aPanel.Init();
                aPanel.Setup(m_ltRoleFightList[nIndex], nIndex);
            }
        }

        /// <summary>
        /// Requires m_iUiLogic, so it must run before Release clears that reference; the list field
        /// is nulled so a second call does nothing.
        /// </summary>
        private void RemoveFightList()
        {
            if (m_ltPersonalFightItemPanel != null && m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltPersonalFightItemPanel, m_iUiLogic);
                m_ltPersonalFightItemPanel = null;
            }
        }

        /// <summary>
        /// Models and rows are torn down while m_iUiLogic is still set, since RemoveFightList skips
        /// clearing without it.
        /// </summary>
        public override void Release()
        {
            DestroyModels();
            RemoveFightList();
            m_ltRoleFightList = null;
            m_iUiLogic = null;
            base.Release();
        }

        private void DestroyModels()
        {
            if (m_aSelfSpriteModel != null)
            {
                m_aSelfSpriteModel.EventOnModelFinish -= SetSelfModelFinish;
                m_aSelfSpriteModel.Destroy();
                m_aSelfSpriteModel = null;
            }
            if (m_aOtherSpriteModel != null)
            {
                m_aOtherSpriteModel.EventOnModelFinish -= SetOtherModelFinish;
                m_aOtherSpriteModel.Destroy();
                m_aOtherSpriteModel = null;
            }
        }
    }

    /// <summary>
    /// Plain serializable class, so Unity shows its label and root as nested fields on the row
    /// panel; it renders one side's value in a row.
    /// </summary>
    [Serializable]
    public class UiPersonFightBasePanel
    {
        [TooltipAttribute("战力值")]
        public UILabel m_uiLabelFightValue;
        [TooltipAttribute("胜利图片")]
        public Transform m_traRealRoot;

        public UiPersonFightBasePanel()
        {

        }

        /// <summary>
        /// The winning side's value is drawn in colour ecac3d and the other in ffffff inside NGUI
        /// colour markup, so 1200 as the winner becomes "[c][ecac3d]1200[/c]"; the win marker root
        /// is shown only when IsReal is true.
        /// </summary>
        public void SetFightInfo(int nFightValue, bool IsReal)
        {
            string strDataFight = string.Empty;
            if (IsReal)
            {
                strDataFight = "ecac3d";
            }
            else
            {
                strDataFight = "ffffff";
            }
            if (m_uiLabelFightValue != null)
            {
                m_uiLabelFightValue.text = string.Format("[c][{0}]{1}[/c]", strDataFight, nFightValue);
            }
            if (m_traRealRoot != null)
            {
                CommonDesigner.SetObjectVisable(m_traRealRoot.gameObject, IsReal);
            }
        }
    }
}
