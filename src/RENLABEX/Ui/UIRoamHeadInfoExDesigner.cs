using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 头顶信息界面: the view of the head info window (ui_RoamHeadInfoWindowEx). Each sprite that UIRoamHeadInfoExLogic
    /// shows gets its UIRoamCombination with the name panel (RoamHeadInfo_Name), which its own code fills with the
    /// sprite's name, and a role, monster or NPC its health bar (the role's own, a team or union mate's, another's),
    /// which follows the sprite's hits. A role's other parts follow what its sprite holds: its title by the title's kind
    /// (title_type1: 1 a text, 2 a picture, 3 a text with a picture, as the title views show them), its job title, its
    /// union (the name, the icon, the icon's mark), its honor (the camp model), its PK value and its VIP icon; a part the
    /// sprite no longer holds goes back. The combination is placed over the sprite's head every frame and released when
    /// the sprite's head info is removed.
    /// </summary>
    public class UIRoamHeadInfoExDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 玩家头顶对话的深度，每个新对话取一个更大的值，新的画在旧的上面
        /// </summary>
        public static int PlayerDialogDepth = 0;

        private UIRoamHeadInfoExLogic m_aUiLogic;

        // 精灵Id对应的头顶信息
        private readonly Dictionary<int, UIRoamCombination> m_dicCombination = new Dictionary<int, UIRoamCombination>();

        public override void Init()
        {
            base.Init();
            m_aUiLogic = UiLogic as UIRoamHeadInfoExLogic;
            if (null == m_aUiLogic)
            {
                return;
            }
            // Removed in Release; the sprites shown before the view loaded are taken from the logic's list.
            m_aUiLogic.EventShowHeadInfo += OnShowHeadInfo;
            m_aUiLogic.EventRemoveHeadInfo += OnRemoveHeadInfo;
            m_aUiLogic.EventRemoveBloodHeadInfo += OnRemoveBloodHeadInfo;
            m_aUiLogic.EventSpriteDamage += OnSpriteDamage;
            m_aUiLogic.EventSpriteRecovery += OnSpriteRecovery;
            m_aUiLogic.EventSpritePropertyChange += OnSpritePropertyChange;
            m_aUiLogic.EventHandleFightState += OnUpdateHeadInfo;
            m_aUiLogic.EventUpdateRoamSpriteHeadInfo += OnUpdateHeadInfo;
            m_aUiLogic.EventUpdateOrganName += OnUpdateOrganName;
            m_aUiLogic.EventClearPool += OnClearPool;
            m_aUiLogic.DelRefreshSelfVipInfo += OnRefreshSelfVipInfo;
            // A title worn or taken off: the sprite's title is set before the role's event (CRoleInfo.UpdateRoleTitleState).
            m_aUiLogic.MoudlePlay.RoleInfo.EventUpdateChangeTitleState += OnChangeTitleState;
            for (int i = 0; i < m_aUiLogic.SpriteShowed.Count; i++)
            {
                OnShowHeadInfo(m_aUiLogic.SpriteShowed[i]);
            }
        }

        /// <summary>
        /// Shown again (a sprite back to the active state, one of a fight): the parts it lacks are added and the others
        /// follow what the sprite holds now.
        /// </summary>
        private void OnShowHeadInfo(CSprite aSprite)
        {
            if (null == aSprite)
            {
                return;
            }
            UIRoamCombination aCombination;
            if (!m_dicCombination.TryGetValue(aSprite.SpriteId, out aCombination))
            {
                aCombination = new UIRoamCombination();
                aCombination.SetData(aSprite, m_aUiLogic);
                UiRoamHeadInfoNamePanel aNamePanel = AddPart<UiRoamHeadInfoNamePanel>(UIRoamHeadInfoExLogic.namePathUi);
                if (null != aNamePanel)
                {
                    aNamePanel.SetData(aSprite, m_aUiLogic);
                    aCombination.SetNamePanel(aNamePanel);
                }
                m_dicCombination.Add(aSprite.SpriteId, aCombination);
            }
            if (null == aCombination.m_BloodBarsPanel && (aSprite is CPlayerSpriteBase || aSprite.SpriteType == CSprite.ESpriteType.Monster || aSprite.SpriteType == CSprite.ESpriteType.Npc))
            {
                UiRoamHeadInfoBloodBarPanel aBlood = AddPart<UiRoamHeadInfoBloodBarPanel>(aSprite.BeSelf() ? UIRoamHeadInfoExLogic.StrPlayerBlood
                    : IsMate(aSprite) ? UIRoamHeadInfoExLogic.strTeamOrUnionBlood : UIRoamHeadInfoExLogic.StrOtherBlood);
                if (null != aBlood)
                {
                    aBlood.SetData(aSprite);
                    aCombination.SetBloodPanel(aBlood);
                }
            }
            RefreshParts(aCombination);
        }

        /// <summary>A role of the self's team or union.</summary>
        private bool IsMate(CSprite aSprite)
        {
            CPlayerSpriteBase aPlayer = aSprite as CPlayerSpriteBase;
            CMoudlePlay aPlay = m_aUiLogic.MoudlePlay;
            return null != aPlayer && (null != aPlay.TeamLogic.GetTeamInfoBySpriteId(aPlayer.SpriteId)
                || aPlay.LogicUnion.InUnion() && aPlayer.UnionName == aPlay.LogicUnion.playerUnionInfo.UnionName);
        }

        /// <summary>A role's parts as its sprite holds them now; a monster's and an NPC's honor.</summary>
        private void RefreshParts(UIRoamCombination aCombination)
        {
            CRoamSprite aRoam = aCombination.m_aTargetSprite as CRoamSprite;
            CPlayerSpriteBase aPlayer = aRoam as CPlayerSpriteBase;
            CNpcSprite aNpc = aRoam as CNpcSprite;

            int nHonor = null != aPlayer ? aPlayer.HonorLevel : null != aNpc && null != aNpc.TemplateData ? aNpc.TemplateData.nHonorLevel : 0;
            bool bNewCamp = null == aCombination.m_HeadCampInfo && nHonor > 0;
            aCombination.SetHeadCampPanel(Part<UiRoamHeadInfoCampPanel>(aCombination.m_HeadCampInfo, nHonor > 0,
                UIRoamHeadInfoExLogic.const_StrHeadCamp, aCombination.ReleaseCampInfo));
            if (bNewCamp && null != aCombination.m_HeadCampInfo)
            {
                // The panel follows the self's honor itself from here on.
                aCombination.m_HeadCampInfo.SetData(aRoam, m_aUiLogic);
            }
            if (null == aPlayer)
            {
                return;
            }

            TitleData aTitle = null;
            if (0 != aPlayer.TitleId)
            {
                AData<TitleData>.Dict.TryGetValue(aPlayer.TitleId, out aTitle);
            }
            // A title panel is set up as it comes; another title worn takes new ones (OnChangeTitleState).
            int nTitleType = null != aTitle ? aTitle.title_type1 : 0;
            bool bNewTitle = null == aCombination.m_uiRoamHeadInfoTitlePanel;
            aCombination.SetHeadTitlePanel(Part<UiRoamHeadInfoRoleTitlePanel>(aCombination.m_uiRoamHeadInfoTitlePanel, 1 == nTitleType,
                UIRoamHeadInfoExLogic.const_StrRoleTitlePath, aCombination.ReleaseTitlePanelInfo));
            if (bNewTitle && null != aCombination.m_uiRoamHeadInfoTitlePanel)
            {
                aCombination.m_uiRoamHeadInfoTitlePanel.Setup(aPlayer, aTitle);
            }
            bNewTitle = null == aCombination.m_uiRoamHeadInfoTitleSpritePanel;
            aCombination.SetHeadInfoTitleSpritePanel(Part<UiRoamHeadInfoTitleSpritePanel>(aCombination.m_uiRoamHeadInfoTitleSpritePanel, 2 == nTitleType,
                UIRoamHeadInfoExLogic.const_StrRoleTitleSpritePath, aCombination.ReleaseTitleSpritePanelInfo));
            if (bNewTitle && null != aCombination.m_uiRoamHeadInfoTitleSpritePanel)
            {
                aCombination.m_uiRoamHeadInfoTitleSpritePanel.Setup(aPlayer, aTitle);
            }
            bNewTitle = null == aCombination.m_uiRoamHeadInfoCustomTitlePanel;
            aCombination.SetHeadCustomTitlePanel(Part<UiRoamHeadInfoRoleCustomTitlePanel>(aCombination.m_uiRoamHeadInfoCustomTitlePanel, 3 == nTitleType,
                UIRoamHeadInfoExLogic.const_StrRoleCustomTitlePath, aCombination.ReleaseTitleCustomPanelInfo));
            if (bNewTitle && null != aCombination.m_uiRoamHeadInfoCustomTitlePanel)
            {
                aCombination.m_uiRoamHeadInfoCustomTitlePanel.Setup(aPlayer, aTitle);
            }

            aCombination.SetHeadInfoTurnJobPanel(Part<UiRoamHeadInfoTurnJobPanel>(aCombination.m_uiRoamHeadInfoTurnJobPanel, 0 != aPlayer.TurnJobTittleId,
                UIRoamHeadInfoExLogic.const_StrTurnJobTitlePath, aCombination.ReleaseTurnJobTittlePanelInfo));
            if (null != aCombination.m_uiRoamHeadInfoTurnJobPanel)
            {
                aCombination.m_uiRoamHeadInfoTurnJobPanel.Setup(aPlayer.TurnJobTittleId);
            }

            aCombination.SetHeadUnionNamePanel(Part<UiRoamHeadInfoUnionNamePanel>(aCombination.m_HeadUnionNameInfo, !string.IsNullOrEmpty(aPlayer.UnionName),
                UIRoamHeadInfoExLogic.const_StrHeadInfoUnionName, aCombination.ReleaseUnionNameInfo));
            if (null != aCombination.m_HeadUnionNameInfo)
            {
                aCombination.m_HeadUnionNameInfo.SetData(aPlayer);
            }
            aCombination.SetHeadUnionIconPanel(Part<UiRoamHeadInfoUnionPanel>(aCombination.m_HeadUnionIconInfo, 0 != aPlayer.IconFloorId,
                UIRoamHeadInfoExLogic.const_StrHeadUnion, aCombination.ReleaseUnionIconInfo));
            if (null != aCombination.m_HeadUnionIconInfo)
            {
                aCombination.m_HeadUnionIconInfo.SetData(aPlayer);
            }
            aCombination.SetHeadUnionIconNamePanel(Part<UiRoamHeadInfoUnionIconNamePanel>(aCombination.m_HeadUnionIconNameInfo, !string.IsNullOrEmpty(aPlayer.IconMarkName),
                UIRoamHeadInfoExLogic.const_StrHeadUnionName, aCombination.ReleaseUnionIconName));
            if (null != aCombination.m_HeadUnionIconNameInfo)
            {
                aCombination.m_HeadUnionIconNameInfo.SetData(aPlayer);
            }

            int nPkValue = (int)aPlayer.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MurderousLook];
            aCombination.SetHeadInfoPkIconPanel(Part<UiRoamHeadInfoPkIconPanel>(aCombination.m_RoamHeadInfoPkIconPanel, nPkValue > 0 || aPlayer.TempFightingState > 0,
                UIRoamHeadInfoExLogic.const_StrHeadPk, aCombination.ReleaseHeadInfoPkIconPanel));
            if (null != aCombination.m_RoamHeadInfoPkIconPanel)
            {
                aCombination.m_RoamHeadInfoPkIconPanel.SetData(nPkValue, aPlayer.TempFightingState);
            }

            aCombination.SetHeadInfoVipPanel(Part<UiRoamHeadInfoVipPanel>(aCombination.m_compVipPanel, aPlayer.VipLv > 0,
                UIRoamHeadInfoExLogic.const_StrHeadVip, aCombination.ReleaseVipPanelInfo));
            if (null != aCombination.m_compVipPanel)
            {
                aCombination.m_compVipPanel.SetData(VipData.GetIconIdByVipLv(aPlayer.VipLv));
            }
        }

        /// <summary>
        /// The part of the path that the sprite holds now (bHas): the one it has, else a new one; where the sprite no longer
        /// holds it, the combination releases it and its object goes back.
        /// </summary>
        private T Part<T>(T aPart, bool bHas, string strPath, System.Action release) where T : NGUIPanelBase
        {
            if (bHas)
            {
                return null != aPart ? aPart : AddPart<T>(strPath);
            }
            if (null != aPart)
            {
                GameObject objPart = aPart.gameObject;
                release();
                m_aUiLogic.RemovePanel(objPart);
            }
            return null;
        }

        private T AddPart<T>(string strPath) where T : NGUIPanelBase
        {
            GameObject objPart = m_aUiLogic.AddPanelWithPathAndLoacalData(strPath, transform);
            T aPart = null != objPart ? objPart.GetComponent<T>() : null;
            if (null != aPart)
            {
                aPart.UiLogic = m_aUiLogic;
            }
            return aPart;
        }

        private void OnUpdateHeadInfo(CSprite aSprite)
        {
            UIRoamCombination aCombination;
            if (null != aSprite && m_dicCombination.TryGetValue(aSprite.SpriteId, out aCombination))
            {
                RefreshParts(aCombination);
            }
        }

        /// <summary>The self's properties (its PK value among them).</summary>
        private void OnSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList)
        {
            OnUpdateHeadInfo(aSprite);
        }

        private void OnRefreshSelfVipInfo()
        {
            OnUpdateHeadInfo(m_aUiLogic.MoudlePlay.World.Self);
        }

        /// <summary>The title panels the sprite had go back, and the title it wears now takes its own.</summary>
        private void OnChangeTitleState(RoleTitleUpdateModel aModel)
        {
            UIRoamCombination aCombination;
            if (m_dicCombination.TryGetValue(aModel.userId, out aCombination))
            {
                Part<UiRoamHeadInfoRoleTitlePanel>(aCombination.m_uiRoamHeadInfoTitlePanel, false, null, aCombination.ReleaseTitlePanelInfo);
                Part<UiRoamHeadInfoTitleSpritePanel>(aCombination.m_uiRoamHeadInfoTitleSpritePanel, false, null, aCombination.ReleaseTitleSpritePanelInfo);
                Part<UiRoamHeadInfoRoleCustomTitlePanel>(aCombination.m_uiRoamHeadInfoCustomTitlePanel, false, null, aCombination.ReleaseTitleCustomPanelInfo);
                RefreshParts(aCombination);
            }
        }

        private void OnSpriteDamage(CLogicFight.CDamageInfo aDamageInfo)
        {
            UIRoamCombination aCombination;
            if (m_dicCombination.TryGetValue(aDamageInfo.nAimSpriteID, out aCombination) && null != aCombination.m_BloodBarsPanel)
            {
                aCombination.m_BloodBarsPanel.OnSpriteDamage(aDamageInfo);
            }
        }

        private void OnSpriteRecovery(CSprite aSprite, CLogicFight.ERecoveryType type, int nValue)
        {
            UIRoamCombination aCombination;
            if (null != aSprite && m_dicCombination.TryGetValue(aSprite.SpriteId, out aCombination) && null != aCombination.m_BloodBarsPanel)
            {
                aCombination.m_BloodBarsPanel.OnSpriteRecovery(aSprite, nValue);
            }
        }

        /// <summary>An organ's new owner: its name (a war flag's with its owner) and its bar's colour.</summary>
        private void OnUpdateOrganName(CSprite aSprite)
        {
            UIRoamCombination aCombination;
            if (null == aSprite || !m_dicCombination.TryGetValue(aSprite.SpriteId, out aCombination))
            {
                return;
            }
            if (null != aCombination.m_NamePanel)
            {
                aCombination.m_NamePanel.OriginalText = aSprite.GetHeadInfoName();
                aCombination.m_NamePanel.SetName(CTools.GetTextByText(aSprite.GetHeadInfoName()));
            }
            if (null != aCombination.m_BloodBarsPanel)
            {
                aCombination.m_BloodBarsPanel.UpdateBloodBarColor();
            }
            aCombination.UpdateNameAndBlood();
        }

        /// <summary>A sprite out of the active state: its bar goes back until it is shown again.</summary>
        private void OnRemoveBloodHeadInfo(CSprite aSprite)
        {
            UIRoamCombination aCombination;
            if (null != aSprite && m_dicCombination.TryGetValue(aSprite.SpriteId, out aCombination))
            {
                Part<UiRoamHeadInfoBloodBarPanel>(aCombination.m_BloodBarsPanel, false, null, aCombination.ReleaseBlood);
            }
        }

        private void OnRemoveHeadInfo(CSprite aSprite)
        {
            UIRoamCombination aCombination;
            if (null != aSprite && m_dicCombination.TryGetValue(aSprite.SpriteId, out aCombination))
            {
                m_dicCombination.Remove(aSprite.SpriteId);
                ReleaseCombination(aCombination);
            }
        }

        /// <summary>Every head info goes back; a sprite shown again gets its own anew.</summary>
        private void OnClearPool()
        {
            foreach (UIRoamCombination aCombination in m_dicCombination.Values)
            {
                ReleaseCombination(aCombination);
            }
            m_dicCombination.Clear();
        }

        private void ReleaseCombination(UIRoamCombination aCombination)
        {
            // The parts' objects go back with the parts; the combination releases the parts' own state.
            NGUIPanelBase[] arrPart = { aCombination.m_NamePanel, aCombination.m_BloodBarsPanel, aCombination.m_HeadCampInfo,
                aCombination.m_uiRoamHeadInfoTitlePanel, aCombination.m_uiRoamHeadInfoTitleSpritePanel, aCombination.m_uiRoamHeadInfoCustomTitlePanel,
                aCombination.m_uiRoamHeadInfoTurnJobPanel, aCombination.m_HeadUnionNameInfo, aCombination.m_HeadUnionIconInfo,
                aCombination.m_HeadUnionIconNameInfo, aCombination.m_RoamHeadInfoPkIconPanel, aCombination.m_compVipPanel };
            aCombination.Release();
            for (int i = 0; i < arrPart.Length; i++)
            {
                if (null != arrPart[i])
                {
                    m_aUiLogic.RemovePanel(arrPart[i].gameObject);
                }
            }
        }

        private void LateUpdate()
        {
            foreach (UIRoamCombination aCombination in m_dicCombination.Values)
            {
                aCombination.Update();
            }
        }

        public override void Release()
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.EventShowHeadInfo -= OnShowHeadInfo;
                m_aUiLogic.EventRemoveHeadInfo -= OnRemoveHeadInfo;
                m_aUiLogic.EventRemoveBloodHeadInfo -= OnRemoveBloodHeadInfo;
                m_aUiLogic.EventSpriteDamage -= OnSpriteDamage;
                m_aUiLogic.EventSpriteRecovery -= OnSpriteRecovery;
                m_aUiLogic.EventSpritePropertyChange -= OnSpritePropertyChange;
                m_aUiLogic.EventHandleFightState -= OnUpdateHeadInfo;
                m_aUiLogic.EventUpdateRoamSpriteHeadInfo -= OnUpdateHeadInfo;
                m_aUiLogic.EventUpdateOrganName -= OnUpdateOrganName;
                m_aUiLogic.EventClearPool -= OnClearPool;
                m_aUiLogic.DelRefreshSelfVipInfo -= OnRefreshSelfVipInfo;
                m_aUiLogic.MoudlePlay.RoleInfo.EventUpdateChangeTitleState -= OnChangeTitleState;
                OnClearPool();
            }
            m_aUiLogic = null;
            base.Release();
        }
    }
}
