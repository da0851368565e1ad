/*
 * Shows, positions and hides the floating head-info parts (blood bar, name, notices, icons, titles
 * and chat bubble) of one bound sprite. SetData binds the sprite and, on the first logic
 * assignment, subscribes to its alive, drop-ownership, host-change and eDeathSneak events, which
 * re-run the blood and name visibility rules. Panels are handed in one by one through the Set
 * methods and freed through the single-part Release methods, which free the whole combination
 * through Release once IsEmpty is true. Each Update projects the sprite's head attach point to the
 * screen and either hides every part or calls ShowRoamParts. ShowRoamParts places the blood bar
 * and notices from the projected anchor, then lays the icons and title rows out around the name
 * panel's local position.
 */
using System;
using System.Text;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Holds at most one panel per head-info part in 19 fields. Each field counts toward IsEmpty,
    /// is freed by Release and is switched off by HideRoamParts. The bound sprite, its head attach
    /// transform and the two scratch vectors v3TargetScreenPos and v3TargetTempPos are not declared
    /// here, so they come from UIRoamCombBase.
    /// </summary>
    public class UIRoamCombination : UIRoamCombBase
    {
        /// <summary>
        /// Visibility comes from GetBloodActive. ShowRoamParts places it exactly at the projected
        /// head anchor, and it is moved only while that rule says it is visible.
        /// </summary>
        public UiRoamHeadInfoBloodBarPanel m_BloodBarsPanel = null;
        /// <summary>
        /// Also the layout anchor. Icons, union name, turn-job line, titles and chat bubble are
        /// positioned from its localPosition, width and height, so none of them are laid out in a
        /// frame without it.
        /// </summary>
        public UiRoamHeadInfoNamePanel m_NamePanel = null;
        /// <summary>
        /// Placed 0.17 UI-world units above the head anchor. Its initial visibility, set by
        /// SetCommonNotice, follows IsShowRoamParts.
        /// </summary>
        public UiCommonNoticeHeadAreaPanel m_CommonNoticeArea = null;
        /// <summary>
        /// Only positioned while m_CommonNoticeArea also exists, since its local position is copied
        /// from that panel.
        /// </summary>
        public UiCommonNoticeHeadAreaNamePanel m_CommonNoticeAreaName = null;
        public UiCommonNoticePlayerHeadDialogPanel m_CommonNoticePlayerHeadDialog = null;
        public UiRoamHeadInfoIconPanel m_HeadIconInfo = null;
        public UiRoamHeadInfoCampPanel m_HeadCampInfo = null;
        public UiRoamHeadInfoUnionPanel m_HeadUnionIconInfo = null;
        public UiRoamHeadInfoUnionIconNamePanel m_HeadUnionIconNameInfo = null;
        public UiRoamHeadInfoUnionNamePanel m_HeadUnionNameInfo = null;
        /// <summary>
        /// Shares the slot left of the union name with m_HeadUnionIconInfo, and is only shown or
        /// moved while m_HeadUnionNameInfo is present.
        /// </summary>
        public UiRoamHeadInfoOffisiveIconPanel m_HeadDefendIconInfo = null;   //守护方图标
        public UiRoamHeadInfoPkIconPanel m_RoamHeadInfoPkIconPanel = null;
        public UiRoamHeadInfoRoleTitlePanel m_uiRoamHeadInfoTitlePanel = null;
        public UiRoamHeadInfoTitleSpritePanel m_uiRoamHeadInfoTitleSpritePanel = null;
        public UiRoamHeadInfoRoleCustomTitlePanel m_uiRoamHeadInfoCustomTitlePanel = null;
        public UiRoamHeadInfoTurnJobPanel m_uiRoamHeadInfoTurnJobPanel = null;
        /// <summary>
        /// Same panel type as m_HeadIconInfo, but it is laid out in the left-hand stack after camp
        /// and VIP.
        /// </summary>
        public UiRoamHeadInfoIconPanel m_TeamLeaderPanel = null;
        /// <summary>
        /// Last in the left-hand icon stack, so its x depends on how many of camp, VIP and team
        /// leader are present.
        /// </summary>
        public UiRoamHeadInfoIconPanel m_EnemyTargetPanel = null;
        public UiRoamHeadInfoVipPanel m_compVipPanel = null;    //vip信息图标
        /// <summary>
        /// Non-null only after SetData has subscribed the target's events. SetData tests it to
        /// avoid subscribing twice, and DetachTargetEvents uses it to remove the alive handler.
        /// </summary>
        public UIRoamHeadInfoExLogic m_uiLogic = null;

        protected StringBuilder m_strBufferTemp = new StringBuilder();
        /// <summary>
        /// Looked up from the bound sprite in SetData. When the sprite has no SpriteLOD component
        /// the cast yields null and LOD reports int.MaxValue.
        /// </summary>
        private SpriteLODComponent aLod;
        
        /// <summary>
        /// Set to true by ShowRoamParts and to false by HideRoamParts, which every hiding path in
        /// Update calls. New notice panels copy it as their starting visibility.
        /// </summary>
        private bool IsShowRoamParts = false;
        /// <summary>
        /// Read-only view of whether the last Update showed the parts or hid them.
        /// </summary>
        public bool BeShowRoamParts
        {
            get { return IsShowRoamParts; }
        }

        public UIRoamCombination()
        {
        }

        /// <summary>
        /// Rebinding to the same sprite is a no-op. Binding a different one without Release first
        /// logs an error, detaches the old sprite's event handlers and then binds the new one.
        /// </summary>
        override public void SetData(CSprite sprite, BomberUiLogicBase logic)
        {

            // A non-null target means an earlier SetData bound a sprite that Release has not yet
            // cleared.
            if (m_aTargetSprite != null)
            {
                if (m_aTargetSprite == sprite)
                    return;
                else
                {
                    BLog.E("人物头顶信息绑定角色信息 未清楚");
                    // Runs before base.SetData so that DetachTargetEvents still sees the old
                    // sprite and removes the handlers from that sprite rather than from the new
                    // one.
                    DetachTargetEvents();
                    // With the logic cleared, the subscription block below runs again for the
                    // incoming sprite.
                    m_uiLogic = null;
                }
            }
            // The subscriptions below read m_aTargetSprite, not the sprite argument, so they rely
            // on the state this call leaves behind.
            base.SetData(sprite, logic);
            if (sprite != null)
            {
                // Fetched before the logic check, so a later SetData with null logic still
                // refreshes the LOD source.
                aLod = sprite.GetComponet(RENLABEX.Game.ComponentType.SpriteLOD) as SpriteLODComponent;
                // Subscriptions are made only on the first logic assignment, while m_uiLogic is
                // null. Release clears it so a rebind subscribes again, and every subscription
                // here is mirrored in Release.
                if (logic != null && m_uiLogic == null)
                {
                    // EventSpriteAlive is raised for any sprite; OnSpriteAlive compares sprite ids
                    // before reacting.
                    m_uiLogic = logic as UIRoamHeadInfoExLogic;
                    m_uiLogic.EventSpriteAlive += OnSpriteAlive;
                    if (m_aTargetSprite != null && m_aTargetSprite.SpriteType == CSprite.ESpriteType.DropItem)
                    {
                        //关注归属变更 若关注掉落物名称 bloodbar等信息更新
                        var drop = m_aTargetSprite as CDropItemSprite;
                        // A change of owner changes SelfCouldSee, which both GetBloodActive and
                        // GetNameActive read, so both are refreshed together.
                        drop.EventDropSpriteBelongChange += UpdateNameAndBlood;
                    }
                    // Only self, player and partner sprites follow host changes. The handler
                    // passes the new host sprite into GetBloodActive.
                    if (m_aTargetSprite != null && (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Self || m_aTargetSprite.SpriteType == CSprite.ESpriteType.Player || m_aTargetSprite.SpriteType == CSprite.ESpriteType.Partner))
                    {
                        //关注附身召唤物的出生事件
                        m_aTargetSprite.EventSpriteHostChange += UpdateSpriteHostChgBlood;
                    }
                    // Each subscription in this block has a matching removal in
                    // DetachTargetEvents, guarded by the same type tests.
                    if (m_aTargetSprite != null)
                    {
                        //关注
                        if (m_aTargetSprite.BeSelf() && m_aTargetSprite.MechPropertyFight != null)
                        {
                            // Only the local player follows eDeathSneak; its blood bar is hidden
                            // while that property is non-zero.
                            m_aTargetSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.eDeathSneak, RefreshDeathSneak);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The old and new values are not read; UpdateBlood re-reads the current eDeathSneak value
        /// through GetBloodActive.
        /// </summary>
        private void RefreshDeathSneak(float fOld, float fNew)
        {

            // The same guard as the subscription in SetData, so a callback arriving after the
            // target changed to a non-local sprite does nothing.
            if (m_aTargetSprite != null && m_aTargetSprite.BeSelf() && m_aTargetSprite.MechPropertyFight != null)
            {
                UpdateBlood();
            }
        }
        /// <summary>
        /// Handler for drop ownership changes and for the alive event. It only re-evaluates the
        /// active flags; positions are left to the next Update.
        /// </summary>
        public void UpdateNameAndBlood()
        {
            // Blood is refreshed first, then the name. The two are independent, so the order has
            // no effect on the result.
            UpdateBlood();
            UpdateName();
        }

        /// <summary>
        /// Does nothing until SetNamePanel has supplied a panel.
        /// </summary>
        void UpdateName()
        {
            if (m_NamePanel != null)
            {
                m_NamePanel.SetActiveState(GetNameActive());
            }
        }

        /// <summary>
        /// Applies GetNameActive to m_NamePanel, just as UpdateName does. SetHeadInfoTurnJobPanel
        /// calls it after storing the turn-job panel.
        /// </summary>
        public void UpdateTurnJobTittle()
        {
            if (m_NamePanel != null)
            {
                m_NamePanel.SetActiveState(GetNameActive());
            }
        }
        /// <summary>
        /// Does nothing until SetBloodPanel has supplied a bar.
        /// </summary>
        void UpdateBlood()
        {
            if (m_BloodBarsPanel != null)
            {
                m_BloodBarsPanel.SetActiveState(GetBloodActive());
            }
        }

        //召唤物附身修改
        private void UpdateSpriteHostChgBlood(CSprite sprite)
        {
            if (m_BloodBarsPanel != null)
            {
                // Passing the sprite makes GetBloodActive evaluate it in place of m_aTargetSprite.
                // A null argument falls back to the bound target.
                m_BloodBarsPanel.SetActiveState(GetBloodActive(sprite));
            }
        }

        /// <summary>
        /// Visibility rule shared by events and per-frame placement. Dying hides the bar; drop
        /// items need SelfCouldSee; NPCs and monsters follow their template flags. Other types, and
        /// NPCs or monsters without data, show the bar.
        /// </summary>
        bool GetBloodActive(CSprite sprite = null)
        {
            // An explicit sprite, passed on a host change, overrides the bound target.
            sprite = sprite == null ? m_aTargetSprite : sprite;
            // Nothing bound and no override: the bar stays hidden.
            if (sprite == null)
                return false;
            // A dying sprite hides the bar before any type rule is consulted.
            if (sprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.eSpriteStatus_Deading)
                return false;
            // The local player is tested before the type branches, so none of the type rules ever
            // apply to it. A value of exactly 0 shows the bar; for example, 1 hides it.
            if (sprite.BeSelf())
                return (sprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.eDeathSneak] == 0);
            // A drop item that the local player can see falls through to the final true.
            if (sprite.SpriteType == CSprite.ESpriteType.DropItem)
            {
                CDropItemSprite drop = sprite as CDropItemSprite;
                // If the cast fails or SelfCouldSee is true, no early return happens and the bar
                // is shown.
                if (drop != null && !drop.SelfCouldSee)
                    return false;
            }
            else if (sprite.SpriteType == CSprite.ESpriteType.Npc)
            {
                CNpcSprite nps = sprite as CNpcSprite;
                // Without template data the NPC falls through to true and shows its bar.
                if (nps != null && nps.TemplateData != null)
                    return nps.TemplateData.eHpShow == RENLABEX.Data.NpcData.HPSHOWTYPE.eHPSHOW_SHOW;
            }
            else if (sprite.SpriteType == CSprite.ESpriteType.Monster)
            {
                CMonsterSprite drop = sprite as CMonsterSprite;
                // Only a display_hp of exactly 1 shows the bar. 0 or any other value hides it.
                if (drop != null && drop.DataMonster != null)
                    return drop.DataMonster.display_hp == 1;
            }

            // Players, partners, items and any type not listed above show the bar.
            return true;
        }

        /// <summary>
        /// Same rules as GetBloodActive except there is no local-player special case, and the
        /// template name flags are used.
        /// </summary>
        bool GetNameActive()
        {
            // Always judges the bound target. Unlike GetBloodActive it takes no override sprite,
            // so host changes do not affect the name.
            if (m_aTargetSprite == null || m_aTargetSprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.eSpriteStatus_Deading)
                return false;
            if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.DropItem)
            {
                CDropItemSprite drop = m_aTargetSprite as CDropItemSprite;
                // A visible or uncastable drop item keeps its name and reaches the final true.
                if (drop != null && !drop.SelfCouldSee)
                    return false;
            }
            else if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Npc)
            {
                CNpcSprite nps = m_aTargetSprite as CNpcSprite;
                if (nps != null && nps.TemplateData != null)
                    return nps.TemplateData.is_name_show == 1;
            }
            else if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Monster)
            {
                CMonsterSprite drop = m_aTargetSprite as CMonsterSprite;
                if (drop != null && drop.DataMonster != null)
                    return drop.DataMonster.display_name == 1;
            }
            // The local player reaches this line too, so its name shows regardless of eDeathSneak.
            return true;
        }

        /// <summary>
        /// Re-sends the target and logic to the name panel, so it can rebuild what it shows after a
        /// team change. Other sprite types and a missing panel are ignored.
        /// </summary>
        public void OnTeamChange()
        {
            if (m_NamePanel != null)
            {
                if (m_aTargetSprite != null && (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Player || m_aTargetSprite.SpriteType == CSprite.ESpriteType.Self || m_aTargetSprite.SpriteType == CSprite.ESpriteType.Partner))
                {
                    m_NamePanel.SetData(m_aTargetSprite, m_uiLogic);
                }
            }
        }

        /// <summary>
        /// 设置名称
        /// </summary>
        /// <param name="item"></param>
        public void SetNamePanel(UiRoamHeadInfoNamePanel item)
        {
            // A null argument is ignored and leaves the current panel in place.
            if (item != null)
            {
                m_NamePanel = item;
                // Visibility is applied immediately. Position waits for the next ShowRoamParts.
                UpdateName();
            }
        }

        public void SetHeadInfoTurnJobPanel(UiRoamHeadInfoTurnJobPanel item)
        {
            if (item != null)
            {
                m_uiRoamHeadInfoTurnJobPanel = item;
                // Refreshes the name panel's active state via GetNameActive. The turn-job panel
                // itself gets its position and activity in ShowRoamParts.
                UpdateTurnJobTittle();
            }
        }

        /// <summary>
        /// 设置血条
        /// </summary>
        /// <param name="blood"></param>
        public void SetBloodPanel(UiRoamHeadInfoBloodBarPanel blood)
        {
            if (blood != null)
            {
                m_BloodBarsPanel = blood;
                // The bar's active state is set at once from GetBloodActive. Its position is
                // written by the next ShowRoamParts.
                UpdateBlood();
            }
        }

        /// <summary>
        /// 设置通知框
        /// </summary>
        /// <param name="notice"></param>
        public void SetCommonNotice(UiCommonNoticeHeadAreaPanel notice)
        {
            if (notice != null)
            {
                m_CommonNoticeArea = notice;
                // A notice attached while the parts are hidden starts inactive and is shown by the
                // next ShowRoamParts.
                m_CommonNoticeArea.SetActive(IsShowRoamParts);
            }
        }

        /// <summary>
        /// 设置通知框
        /// </summary>
        /// <param name="notice"></param>
        public void SetCommonNoticeName(UiCommonNoticeHeadAreaNamePanel notice)
        {
            if (notice != null)
            {
                // Replacing releases the previous name notice first, so one owner holds it at a
                // time.
                if (m_CommonNoticeAreaName != null)
                {
                    // The old panel is released and the field cleared before the new one is
                    // stored. Passing the same panel object again releases it first and then
                    // stores it.
                    m_CommonNoticeAreaName.Release();
                    m_CommonNoticeAreaName = null;
                }
                m_CommonNoticeAreaName = notice;
                // Starts in the same shown or hidden state as the rest of the parts.
                m_CommonNoticeAreaName.SetActive(IsShowRoamParts);
            }
        }

        //设置玩家头顶对话框信息
        public void SetCommonPlayerNoticeDialog(UiCommonNoticePlayerHeadDialogPanel notice)
        {
            if (notice != null)
            {
                // No initial SetActive call; the chat bubble is first activated or hidden by the
                // next Update.
                m_CommonNoticePlayerHeadDialog = notice;
            }
        }
        /// <summary>
        /// 头顶图标
        /// </summary>
        /// <param name="item"></param>
        public void SetHeadIconPanel(UiRoamHeadInfoIconPanel item)
        {
            // This and the following setters only store a non-null panel. Activity and position
            // come from the next ShowRoamParts, or HideRoamParts if the target is not on screen.
            if (item != null)
            {
                m_HeadIconInfo = item;
            }
        }
        /// <summary>
        /// Placed left of the name, first in the left-hand stack.
        /// </summary>
        public void SetHeadCampPanel(UiRoamHeadInfoCampPanel item)
        {
            if (item != null)
            {
                m_HeadCampInfo = item;
            }
        }
        /// <summary>
        /// pk头顶图标
        /// </summary>
        /// <param name="item"></param>
        public void SetHeadInfoPkIconPanel(UiRoamHeadInfoPkIconPanel item)
        {
            if (item != null)
            {
                // Shown in the same right-hand slot as the head icon.
                m_RoamHeadInfoPkIconPanel = item;
            }
        }
        public void SetHeadUnionIconPanel(UiRoamHeadInfoUnionPanel item)
        {
            if (item != null)
            {
                m_HeadUnionIconInfo = item;
            }
        }
        public void SetHeadUnionIconNamePanel(UiRoamHeadInfoUnionIconNamePanel item)
        {
            if (item != null)
            {
                // Counted by IsEmpty and hidden by HideRoamParts like the other panels.
                m_HeadUnionIconNameInfo = item;
            }
        }
        public void SetHeadDefendIconPanel(UiRoamHeadInfoOffisiveIconPanel item)
        {
            if (item != null)
            {
                // Positioned like the union icon, so it has no effect on layout until a union name
                // panel is also set.
                m_HeadDefendIconInfo = item;
            }
        }
        public void SetHeadUnionNamePanel(UiRoamHeadInfoUnionNamePanel item)
        {
            if (item != null)
            {
                m_HeadUnionNameInfo = item;
            }
        }

        public void SetHeadCustomTitlePanel(UiRoamHeadInfoRoleCustomTitlePanel item)
        {
            if (item != null)
            {
                // Its height depends on which of the union name and turn-job panels are present,
                // not on the other titles.
                m_uiRoamHeadInfoCustomTitlePanel = item;
            }
        }
        public void SetHeadTitlePanel(UiRoamHeadInfoRoleTitlePanel item)
        {
            if (item != null)
            {
                m_uiRoamHeadInfoTitlePanel = item;
            }
        }

        //设置称号图片类别头顶信息
        public void SetHeadInfoTitleSpritePanel(UiRoamHeadInfoTitleSpritePanel item)
        {
            if (item != null)
            {
                // The chat bubble can sit above this title when neither of the other two titles
                // exists.
                m_uiRoamHeadInfoTitleSpritePanel = item;
            }
        }
        /// <summary>
        /// 队长头顶图标
        /// </summary>
        /// <param name="item"></param>
        public void SetHeadInfoTeamLeaderPanel(UiRoamHeadInfoIconPanel item)
        {
            if (item != null)
            {
                // Shifts the enemy-target icon one step further left when present.
                m_TeamLeaderPanel = item;
            }
        }
        /// <summary>
        /// 仇敌目标角色头顶图标
        /// </summary>
        /// <param name="item"></param>
        public void SetHeadInfoEnemyTargetPanel(UiRoamHeadInfoIconPanel item)
        {
            if (item != null)
            {
                m_EnemyTargetPanel = item;
            }
        }
        /// <summary>
        /// 设置vip图标信息
        /// </summary>
        /// <param name="item"></param>
        public void SetHeadInfoVipPanel(UiRoamHeadInfoVipPanel item)
        {
            if (item != null)
            {
                // Sits in the left-hand stack after camp, shifting team leader and enemy target
                // outward.
                m_compVipPanel = item;
            }
        }
        //释放阵营
        public void ReleaseUnionIconName()
        {

            if (m_HeadUnionIconNameInfo != null)
            {
                // The panel is released before the field is nulled, and the null field is what
                // makes IsEmpty count this part as gone.
                m_HeadUnionIconNameInfo.Release();
                m_HeadUnionIconNameInfo = null;
            }

            // Each single-part release frees the whole combination once nothing is left. Callers
            // must not use this object after the last part goes.
            if (IsEmpty)
            {
                // Release also detaches the target's event handlers, so after the last part goes
                // this object no longer reacts to sprite events.
                Release();
            }
        }

        //释放通知
        public void ReleaseNotice()
        {
            if (m_CommonNoticeArea != null)
            {
                // Same pattern as the other single-part releases: free the panel, clear the field,
                // then check IsEmpty.
                m_CommonNoticeArea.Release();
                m_CommonNoticeArea = null;
            }

            // Releasing a part that was already null still runs the IsEmpty check, so calling this
            // on an empty combination triggers Release again.
            if (IsEmpty)
            {
                Release();
            }
        }

        //释放玩家通知对话框
        public void ReleasePlayerNoticeDialog()
        {
            if (m_CommonNoticePlayerHeadDialog != null)
            {
                m_CommonNoticePlayerHeadDialog.Release();
                // Clearing the field also stops ShowRoamParts from placing the chat bubble.
                m_CommonNoticePlayerHeadDialog = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }
        //释放通知
        public void ReleaseNoticeName()
        {
            if (m_CommonNoticeAreaName != null)
            {
                m_CommonNoticeAreaName.Release();
                // Only the name notice goes. The notice area it follows stays in place.
                m_CommonNoticeAreaName = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放血条
        public void ReleaseBlood()
        {
            if (m_BloodBarsPanel != null)
            {
                m_BloodBarsPanel.Release();
                // After this, UpdateBlood and UpdateSpriteHostChgBlood find no bar and do nothing.
                m_BloodBarsPanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放角色名称
        public void ReleaseName()
        {
            if (m_NamePanel != null)
            {
                m_NamePanel.Release();
                // Every icon and title is laid out from the name panel, so once it is gone
                // ShowRoamParts stops positioning and activating them.
                m_NamePanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放头顶图标
        public void ReleaseIconInfo()
        {
            if (m_HeadIconInfo != null)
            {
                m_HeadIconInfo.Release();
                // The PK icon, which uses the same slot, is unaffected.
                m_HeadIconInfo = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放阵营
        public void ReleaseCampInfo()
        {

            if (m_HeadCampInfo != null)
            {
                m_HeadCampInfo.Release();
                // With camp gone, the next Update moves VIP, team leader and enemy target one
                // 25-unit step to the right.
                m_HeadCampInfo = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放队长标识
        public void ReleaseTeamLeaderInfo()
        {
            if (m_TeamLeaderPanel != null)
            {
                m_TeamLeaderPanel.Release();
                // The enemy-target icon shifts one step right on the next Update if it was placed
                // after this one.
                m_TeamLeaderPanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }
        //释放头目标样式
        public void ReleaseEnemyTargetInfo()
        {
            if (m_EnemyTargetPanel != null)
            {
                m_EnemyTargetPanel.Release();
                // Nothing is positioned relative to this icon, so no other part moves.
                m_EnemyTargetPanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放pk标识
        public void ReleaseHeadInfoPkIconPanel()
        {

            if (m_RoamHeadInfoPkIconPanel != null)
            {
                m_RoamHeadInfoPkIconPanel.Release();
                // The head icon, if present, keeps occupying the right-hand slot alone.
                m_RoamHeadInfoPkIconPanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放阵营
        public void ReleaseUnionIconInfo()
        {

            if (m_HeadUnionIconInfo != null)
            {
                m_HeadUnionIconInfo.Release();
                // The defend icon, if any, remains in the shared slot left of the union name.
                m_HeadUnionIconInfo = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放公会
        public void ReleaseUnionNameInfo()
        {
            if (m_HeadUnionNameInfo != null)
            {
                m_HeadUnionNameInfo.Release();
                // Without a union name, the union and defend icons are no longer placed. The
                // turn-job line, titles and chat bubble fall back to heights measured from the
                // name.
                m_HeadUnionNameInfo = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }
        //释放称号
        public void ReleaseTurnJobTittlePanelInfo()
        {
            if (m_uiRoamHeadInfoTurnJobPanel != null)
            {
                m_uiRoamHeadInfoTurnJobPanel.Release();
                // Title heights then use their no-turn-job rules on the next Update.
                m_uiRoamHeadInfoTurnJobPanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放守护方图标
        public void ReleaseDefendIconInfo()
        {
            if (m_HeadDefendIconInfo != null)
            {
                m_HeadDefendIconInfo.Release();
                // Only the icon goes; the union name and union icon are untouched.
                m_HeadDefendIconInfo = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放称号
        public void ReleaseTitlePanelInfo()
        {
            if (m_uiRoamHeadInfoTitlePanel != null)
            {
                m_uiRoamHeadInfoTitlePanel.Release();
                // The chat bubble falls back to the custom title, then the sprite title, for its
                // height.
                m_uiRoamHeadInfoTitlePanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放称号
        public void ReleaseTitleCustomPanelInfo()
        {
            if (m_uiRoamHeadInfoCustomTitlePanel != null)
            {
                m_uiRoamHeadInfoCustomTitlePanel.Release();
                // Releasing it leaves the other two title panels and their heights unchanged.
                m_uiRoamHeadInfoCustomTitlePanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        public void ReleaseTitleSpritePanelInfo()
        {
            if (m_uiRoamHeadInfoTitleSpritePanel != null)
            {
                m_uiRoamHeadInfoTitleSpritePanel.Release();
                // If neither other title exists, the chat bubble drops back to the union name or
                // the name for its height.
                m_uiRoamHeadInfoTitleSpritePanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        //释放vip图标
        public void ReleaseVipPanelInfo()
        {
            if (m_compVipPanel != null)
            {
                m_compVipPanel.Release();
                // The team-leader and enemy-target icons close the gap on the next Update.
                m_compVipPanel = null;
            }

            if (IsEmpty)
            {
                Release();
            }
        }

        /// <summary>
        /// 有无阵营
        /// </summary>
        public bool HasUnionNameInfo
        {
            // The union name is the anchor for the union and defend icons and changes the heights
            // of the turn-job line, titles and chat bubble.
            get { return m_HeadUnionNameInfo != null; }
        }

        public bool HasCampInfo
        {
            get { return m_HeadCampInfo != null; }
        }

        /// <summary>
        /// Tells whether a PK icon panel is attached, in the same way as the other Has properties.
        /// </summary>
        public bool HeadInfoPkIconInfo
        {
            get { return m_RoamHeadInfoPkIconPanel != null; }
        }

        public bool HasHeadIconInfo
        {
            get { return m_HeadIconInfo != null; }
        }

        /// <summary>
        /// 有无血条
        /// </summary>
        public bool HasBloodBar
        {
            // True only between SetBloodPanel and ReleaseBlood or Release.
            get { return m_BloodBarsPanel != null; }
        }

        public bool HasNamePanel
        {
            // When false, ShowRoamParts lays out none of the parts anchored to the name.
            get { return m_NamePanel != null; }
        }
        public bool HasTurnJobTittle
        {
            get { return m_uiRoamHeadInfoTurnJobPanel != null; }
        }
        public bool HasCommonNotice
        {
            get { return m_CommonNoticeArea != null; }
        }
        //实际名称框
        public bool HasCommonNoticeName
        {
            // Tracks the name notice separately from the notice area, though it is only placed
            // while both exist.
            get { return m_CommonNoticeAreaName != null; }
        }
        //玩家聊天内容显示对话框
        public bool HasCommonPlayerNoticeDialog
        {
            get { return m_CommonNoticePlayerHeadDialog != null; }
        }

        public bool HasUnionIconInfo
        {
            get { return m_HeadUnionIconInfo != null; }
        }
        public bool HasDefendIconInfo
        {
            get { return m_HeadDefendIconInfo != null; }
        }
        public bool HasUnionIconNameInfo
        {
            get { return m_HeadUnionIconNameInfo != null; }
        }
        public bool HasTitleInfo
        {
            get { return m_uiRoamHeadInfoTitlePanel != null; }
        }
        //称号2
        public bool HasTitleCustomInfo
        {
            get { return m_uiRoamHeadInfoCustomTitlePanel != null; }
        }
        //称号1
        public bool HasTitleSpriteInfo
        {
            get { return m_uiRoamHeadInfoTitleSpritePanel != null; }
        }
        public bool HasTeamLeaderIcon
        {
            get { return m_TeamLeaderPanel != null; }
        }
        public bool HasEnemyTargetIcon
        {
            get { return m_EnemyTargetPanel != null; }
        }
        public bool HasVipIcon
        {
            // The last of the 19 per-panel presence checks that IsEmpty combines.
            get { return m_compVipPanel != null; }
        }
        /// <summary>
        /// 是否为空
        /// </summary>
        /// <value><c>true</c> if is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            // True only when all 19 presence checks are false. One attached panel, of any kind,
            // keeps the combination alive.
            get
            {
                // Must list every panel field. A panel left out here would be leaked when the last
                // listed part triggers Release.
                return !(HasUnionNameInfo ||
                HasCampInfo ||
                HasHeadIconInfo ||
                HasBloodBar ||
                HasNamePanel ||
                HasCommonNotice ||
                HasUnionIconInfo ||
                HasDefendIconInfo ||
                HasUnionIconNameInfo ||
                HasCommonNoticeName ||
                HeadInfoPkIconInfo ||
                HasTitleInfo ||
                HasTitleCustomInfo ||
                HasTitleSpriteInfo ||
                HasTeamLeaderIcon ||
                HasCommonPlayerNoticeDialog ||
                HasEnemyTargetIcon ||
                HasVipIcon ||
                HasTurnJobTittle
                );
            }
        }

        /// <summary>
        /// The bIsAlive flag is not read. Liveness is re-derived from the sprite's status in
        /// GetBloodActive and GetNameActive.
        /// </summary>
        private void OnSpriteAlive(CSprite aSprite, bool bIsAlive)
        {
            // Events arrive for any sprite; only the bound one's id triggers a refresh.
            if (aSprite == null || m_aTargetSprite == null || m_aTargetSprite.SpriteId != aSprite.SpriteId)
                return;
            // Refreshes both flags so that a sprite leaving the dying state gets its bar and name
            // back.
            UpdateNameAndBlood();
        }

        /// <summary>
        /// Undoes the subscriptions that SetData makes for the bound sprite.
        /// </summary>
        private void DetachTargetEvents()
        {
            // m_uiLogic is non-null only after a subscription, so the alive handler is removed
            // only when it was added.
            if (m_uiLogic != null)
            {
                m_uiLogic.EventSpriteAlive -= OnSpriteAlive;
            }
            if (m_aTargetSprite != null && m_aTargetSprite.SpriteType == CSprite.ESpriteType.DropItem)
            {
                //关注归属变更 若关注掉落物名称 bloodbar等信息更新
                var drop = m_aTargetSprite as CDropItemSprite;
                // The type tests repeat those in SetData, so the handler is removed from the same
                // event it was added to.
                drop.EventDropSpriteBelongChange -= UpdateNameAndBlood;
            }
            if (m_aTargetSprite != null && (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Self || m_aTargetSprite.SpriteType == CSprite.ESpriteType.Player || m_aTargetSprite.SpriteType == CSprite.ESpriteType.Partner))
            {
                //关注附身召唤物的出生事件
                m_aTargetSprite.EventSpriteHostChange -= UpdateSpriteHostChgBlood;
            }

            if (m_aTargetSprite != null)
            {
                //关注血量变化 来控制自身的健康信息是否显示
                if (m_aTargetSprite.BeSelf() && m_aTargetSprite.MechPropertyFight != null)
                {
                    // Uses the same property key and callback as the AddPropertyFightChangeCB call
                    // in SetData.
                    m_aTargetSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.eDeathSneak, RefreshDeathSneak);
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        override public void Release()
        {
            // Detaching comes first, while the target is still bound, so the handlers are removed
            // from the right sprite.
            DetachTargetEvents();

            if (m_NamePanel != null)
            {
                // Each panel is released and its field nulled. A second Release call therefore
                // skips panels that are already gone.
                m_NamePanel.Release();
                m_NamePanel = null;
            }

            if (m_uiRoamHeadInfoTurnJobPanel != null)
            {
                m_uiRoamHeadInfoTurnJobPanel.Release();
                m_uiRoamHeadInfoTurnJobPanel = null;
            }

            if (m_HeadIconInfo != null)
            {
                m_HeadIconInfo.Release();
                m_HeadIconInfo = null;
            }

            if (m_HeadCampInfo != null)
            {
                m_HeadCampInfo.Release();
                m_HeadCampInfo = null;
            }

            if (m_HeadUnionIconInfo != null)
            {
                m_HeadUnionIconInfo.Release();
                m_HeadUnionIconInfo = null;
            }

            if (m_HeadUnionIconNameInfo != null)
            {
                m_HeadUnionIconNameInfo.Release();
                m_HeadUnionIconNameInfo = null;
            }

            if (m_HeadUnionNameInfo != null)
            {
                m_HeadUnionNameInfo.Release();
                m_HeadUnionNameInfo = null;
            }

            if (m_HeadDefendIconInfo != null)
            {
                m_HeadDefendIconInfo.Release();
                m_HeadDefendIconInfo = null;
            }

            if (m_RoamHeadInfoPkIconPanel != null)
            {
                m_RoamHeadInfoPkIconPanel.Release();
                m_RoamHeadInfoPkIconPanel = null;
            }

            // The order of the panel releases does not matter; none reads another panel while
            // being freed.
            if (m_BloodBarsPanel != null)
            {
                m_BloodBarsPanel.Release();
                m_BloodBarsPanel = null;
            }

            if (m_CommonNoticeArea != null)
            {
                m_CommonNoticeArea.Release();
                m_CommonNoticeArea = null;
            }

            if (m_CommonNoticeAreaName != null)
            {
                m_CommonNoticeAreaName.Release();
                m_CommonNoticeAreaName = null;
            }

            if (m_CommonNoticePlayerHeadDialog != null)
            {
                m_CommonNoticePlayerHeadDialog.Release();
                m_CommonNoticePlayerHeadDialog = null;
            }

            if (m_uiRoamHeadInfoTitlePanel != null)
            {
                m_uiRoamHeadInfoTitlePanel.Release();
                m_uiRoamHeadInfoTitlePanel = null;
            }

            if (m_uiRoamHeadInfoCustomTitlePanel != null)
            {
                m_uiRoamHeadInfoCustomTitlePanel.Release();
                m_uiRoamHeadInfoCustomTitlePanel = null;
            }

            if (m_uiRoamHeadInfoTitleSpritePanel != null)
            {
                m_uiRoamHeadInfoTitleSpritePanel.Release();
                m_uiRoamHeadInfoTitleSpritePanel = null;
            }

            if (m_TeamLeaderPanel != null)
            {
                m_TeamLeaderPanel.Release();
                m_TeamLeaderPanel = null;
            }

            if (m_EnemyTargetPanel != null)
            {
                m_EnemyTargetPanel.Release();
                m_EnemyTargetPanel = null;
            }

            if (m_compVipPanel != null)
            {
                m_compVipPanel.Release();
                m_compVipPanel = null;
            }

            // The buffer is dropped, so this instance is not reusable for anything that needs it
            // after Release.
            m_strBufferTemp = null;

            // Clearing the logic lets a later SetData subscribe again. base.Release runs last,
            // after everything above has used the bound target.
            m_uiLogic = null;
            base.Release();
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        override public bool IsEqualValue(int id)
        {
            // Matches by sprite id, not by reference. With no target bound, every id, including 0,
            // gives false.
            if (m_aTargetSprite != null)
            {
                return m_aTargetSprite.SpriteId == id;
            }

            return false;
        }

        /// <summary>
        /// Without a LOD component this reports int.MaxValue, the highest number any level can
        /// take.
        /// </summary>
        public int LOD
        {
            // Higher numbers come from the component's RealLevel; without a component int.MaxValue
            // sorts this combination after any real level.
            get
            {
                if (aLod == null)
                {
                    return int.MaxValue;
                }
                return aLod.RealLevel;
            }

        }
        override public void Update()
        {
            // Target gone, destroyed, or its head attach point inactive: hide everything, but keep
            // the panels allocated.
            if (m_aTargetSprite == null || m_aTargetSprite.IsDestroy || m_transTargetHeadAttach == null
                || !m_transTargetHeadAttach.gameObject.activeInHierarchy)
            {
                // Also clears IsShowRoamParts, so notices attached now start hidden.
                HideRoamParts();
                return;
            }

            // Both cameras are required for the screen-to-UI conversion. Without either one, the
            // parts are hidden instead of being placed.
            if (!BomberUiManager.Instance.Camera2D || !Camera.main)
            {
                // Both checks use Unity's implicit bool conversion on the camera objects, which
                // treats destroyed cameras as missing too.
                HideRoamParts();
                return;
            }

            // Parts are hidden for the whole duration of a movie, and when the target has no model
            // component.
            if (!RENLABEX.Engine.Movie.MoviePlayerManager.Instance.IsPlayMovie && m_transTargetHeadAttach != null
                && m_aTargetSprite != null && m_aTargetSprite.ModelComponent != null)
            {
                // Keeps last frame's screen position for the movement check further down.
                // ShowRoamParts reuses v3TargetTempPos as scratch, so by the next frame this field
                // holds a UI position, not a screen one. The movement check then usually fails and
                // the parts are repositioned again.
                v3TargetTempPos = v3TargetScreenPos;
                // LoadStated false means the model has not finished loading, and the raised anchor
                // below is used.
                if (m_aTargetSprite != null && !m_aTargetSprite.ModelComponent.LoadStated)
                {
                    // WorldToScreenPoint returns pixel x and y plus the depth from the camera in
                    // z.
                    v3TargetScreenPos = Camera.main.WorldToScreenPoint(m_transTargetHeadAttach.position);
                    // While the model is still loading, the head attach point sits lower than it
                    // will, so the anchor is raised 80 screen pixels. Mounted players shift it
                    // further by the mount's offset.
                    v3TargetScreenPos.y += 80;//头顶动画没读完
                    if (m_aTargetSprite is CPlayerSpriteBase)
                    {
                        // Only player sprites have a controller that can supply a mount head
                        // shift; other sprites keep the plain 80-pixel raise.
                        CPlayerController player = (m_aTargetSprite as CPlayerSpriteBase).PlayerController;
                        if (player != null)
                            v3TargetScreenPos += player.GetMultiMountRoamHeadShift();
                    }
                }
                else
                {
                    // Once the model has loaded, the head attach point is used as is, with no
                    // extra offset.
                    v3TargetScreenPos = Camera.main.WorldToScreenPoint(m_transTargetHeadAttach.position);
                }
                // Hidden whenever the head point projects outside the screen rectangle, including
                // points behind the camera that project inside it with inverted coordinates. Such
                // points are not excluded here.
                if (v3TargetScreenPos.x < 0 || v3TargetScreenPos.x > Screen.width || v3TargetScreenPos.y < 0 || v3TargetScreenPos.y > Screen.height)
                {
                    HideRoamParts();
                }
                else
                {
                    // Early exit when the projected screen point moved less than 0.001 on both
                    // axes since the last frame. The parts are not shown, moved or re-evaluated,
                    // so a change in blood or name visibility while standing still waits for the
                    // next movement or event.
                    if (Math.Abs(v3TargetScreenPos.x - v3TargetTempPos.x) < 0.001f && Math.Abs(v3TargetScreenPos.y - v3TargetTempPos.y) < 0.001f)
                    {
                        // For example, x at 640.0005 against a stored 640.0 and an unchanged y:
                        // both differences are below 0.001, so the frame is skipped.
                        return;
                    }
                    // Converts from main-camera screen pixels to the 2D UI camera's world space. z
                    // is zeroed so every part lies on the UI plane whatever the depth value was.
                    v3TargetScreenPos = BomberUiManager.Instance.Camera2D.ScreenToWorldPoint(v3TargetScreenPos);
                    v3TargetScreenPos.z = 0;
                    // Passes the UI-space anchor; v3TargetScreenPos keeps this UI value until the
                    // next Update overwrites it.
                    ShowRoamParts(v3TargetScreenPos);
                }
            }
            else
            {
                // Reached during a movie or when the target has no model component.
                HideRoamParts();
            }
        }

        /// <summary>
        /// Returns true when the vectors differ by more than 0.001 in x or y. z is ignored.
        /// </summary>
        bool CompareVc3(Vector3 lhs, Vector3 rhs)
        {
            // Differences are measured per axis, not as a distance. Moving 0.0008 in x and 0.0008
            // in y counts as unchanged.
            Vector3 delta = rhs - lhs;
            // For example, (1, 1, 0) against (1.0005, 1, 5) returns false, because z is ignored
            // and 0.0005 is under the threshold.
            if (Mathf.Abs(delta.x) > 0.001 || Mathf.Abs(delta.y) > 0.001)
                return true;
            return false;
        }

        /// <summary>
        /// Takes the head anchor already in the 2D UI camera's world space. Each present part is
        /// activated and moved only when its target position differs by more than 0.001.
        /// v3TargetTempPos is reused as scratch between parts, so each block sets both coordinates
        /// it needs before use.
        /// </summary>
        void ShowRoamParts(Vector3 v3TargetScreenPos)
        {
            // Marks the parts as shown before any panel is touched, so notices attached during
            // this call start visible.
            IsShowRoamParts = true;
            // All parts are offset by the same 0.01 so their anchors stay aligned. The blood bar
            // subtracts it again.
            v3TargetScreenPos.x += 0.01f;    //保持所有头顶位置统一
            if (m_BloodBarsPanel != null)
            {
                // Undoes the shared 0.01 offset, so the bar sits exactly on the projected anchor.
                v3TargetTempPos.x = v3TargetScreenPos.x - 0.01f;
                v3TargetTempPos.y = v3TargetScreenPos.y;
                // Passes the bound target explicitly, which gives the same result as the default
                // argument.
                bool bActive = GetBloodActive(m_aTargetSprite);
                m_BloodBarsPanel.SetActiveState(bActive);
                // The panel object is activated even when bActive is false; the bar's own shown
                // state is carried separately through SetActiveState.
                m_BloodBarsPanel.SetActive(true);
                // Position is written only when visible and when it moved more than 0.001. This
                // avoids touching transforms every frame.
                if (bActive && CompareVc3(m_BloodBarsPanel.position, v3TargetTempPos))
                {
                    m_BloodBarsPanel.position = v3TargetTempPos;
                    // Zeroing local z keeps the bar in the panel's layer after the world-space
                    // assignment.
                    m_BloodBarsPanel.localPosition = new Vector3(m_BloodBarsPanel.localPosition.x, m_BloodBarsPanel.localPosition.y, 0);
                }
            }
            if (m_CommonNoticeArea != null)
            {
                m_CommonNoticeArea.SetActive(true);
                // The notice uses the shifted x, 0.01 right of the anchor.
                v3TargetTempPos.x = v3TargetScreenPos.x;
                // The notice sits 0.17 UI-world units above the head anchor. The name notice then
                // reuses this same temp position.
                v3TargetTempPos.y = v3TargetScreenPos.y + 0.17f;
                if (CompareVc3(m_CommonNoticeArea.position, v3TargetTempPos))
                {
                    m_CommonNoticeArea.position = v3TargetTempPos;
                }
            }
            // The name notice is placed only when the notice area exists, because it copies that
            // area's local position.
            if (m_CommonNoticeAreaName != null && m_CommonNoticeArea != null)
            {
                m_CommonNoticeAreaName.SetActive(true);
                // v3TargetTempPos still holds the notice area's position here, so both notices
                // share one world point.
                if (CompareVc3(m_CommonNoticeAreaName.position, v3TargetTempPos))
                {
                    m_CommonNoticeAreaName.position = v3TargetTempPos;
                    // After the world placement, the local position is overwritten with the notice
                    // area's, so the two coincide in local space as well.
                    m_CommonNoticeAreaName.localPosition = m_CommonNoticeArea.localPosition;
                }
            }
            if (m_NamePanel != null)
            {
                // Camp 3 shifts the name 0.005 left. The cast assumes every target with a name
                // panel is a CRoamSprite; any other type throws here.
                if (m_aTargetSprite != null && ((m_aTargetSprite as CRoamSprite).Camp != 3))
                {
                    v3TargetTempPos.x = v3TargetScreenPos.x;
                }
                else
                {
                    // Runs for camp 3, and also when no target is bound.
                    v3TargetTempPos.x = v3TargetScreenPos.x - 0.005f;
                }
                // The name sits 0.05 above the anchor: above the blood bar at 0 and below the
                // notice at 0.17.
                v3TargetTempPos.y = v3TargetScreenPos.y + 0.05f;
                // This flag also decides the activity of every icon and title placed from the name
                // below.
                bool bActive = GetNameActive();
                m_NamePanel.SetActiveState(bActive);
                m_NamePanel.SetActive(true);
                // A hidden name keeps its old position, and the icons below are placed from that
                // old local position.
                if (bActive && CompareVc3(m_NamePanel.position, v3TargetTempPos))
                {
                    m_NamePanel.position = v3TargetTempPos;
                    // Drop items get an extra vertical offset from game config, added in local
                    // units after the world placement.
                    int nDropItem = m_aTargetSprite != null && m_aTargetSprite.SpriteType == CSprite.ESpriteType.DropItem ? RENLABEX.Data.GameConfigData.Get().add_dropitem_y : 0;
                    // Local z is forced to 0 alongside the offset.
                    m_NamePanel.localPosition = new Vector3(m_NamePanel.localPosition.x, m_NamePanel.localPosition.y + nDropItem, 0);
                }
                // bFive forces the name text to be reapplied every frame while the target carries
                // the configured union buff.
                bool bFive = false;
                if (m_aTargetSprite.BuffList != null)
                {
                    // Scans the whole list without stopping at the first match; one match is
                    // enough to set bFive.
                    for (int i = m_aTargetSprite.BuffList.Count, k = 0; k < i; k++)
                    {
                        CBuffData data = m_aTargetSprite.BuffList[k];
                        // The configured buff id is read again on every iteration of the loop.
                        if (data.nBuffID == RENLABEX.Data.UnionWarConfigData.GetData().unionbuff)
                        {
                            bFive = true;
                        }
                    }
                }
                // Compares against GetHeadInfoName, but non-Item targets store Name. When the two
                // differ, SetName is called again every visible frame.
                if ((m_NamePanel != null && (m_NamePanel.OriginalText != m_aTargetSprite.GetHeadInfoName())) || bFive)
                {
                    string strName = null;
                    // Item sprites take their text from GetHeadInfoName; every other type uses
                    // Name. Both pass through CTools.GetTextByText.
                    if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Item)
                        strName = CTools.GetTextByText(m_aTargetSprite.GetHeadInfoName());
                    else
                        strName = CTools.GetTextByText(m_aTargetSprite.Name);
                    // OriginalText is stored before SetName, and it is the value the next frame
                    // compares with GetHeadInfoName.
                    m_NamePanel.OriginalText = strName;
                    m_NamePanel.SetName(strName);
                   
                }
                // Counts how many left-hand icons are already placed this frame. Each one pushes
                // the next 25 units further left.
                int iSflag = 0;
                // Side icons start half the name width plus 25 from the name center. For example,
                // a 100-wide name puts the first right icon at +75.
                float fWidth = m_NamePanel.width / 2 + 25;//图标离开 角色名称的距离
                // For example, a name 30 high gives 15 + 12 = 27, the offset of the union name row
                // above the name.
                float fheight = m_NamePanel.height / 2 + 12;//图标离开 角色名称的距离
                // Left-side icons stack outward: camp, then VIP, team leader and enemy target,
                // each 25 further left than the previous one present. iSflag counts how many are
                // already placed.
                float dis = 25;//多个图标直接的距离
                // The head icon takes the right-hand slot at +fWidth, for example +75 for a
                // 100-wide name.
                if (m_HeadIconInfo != null)
                {
                    m_HeadIconInfo.SetActive(bActive);
                    Vector3 ve = new Vector3(m_NamePanel.localPosition.x + fWidth, m_NamePanel.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(ve, m_HeadIconInfo.localPosition))
                    {
                        m_HeadIconInfo.localPosition = ve;
                    }
                }
                if (m_HeadCampInfo != null)
                {
                    m_HeadCampInfo.SetActive(bActive);
                    // The camp icon is 10 units closer to the name than fWidth. For a 100-wide
                    // name it lands at -75 + 10 = -65.
                    Vector3 ve = new Vector3(m_NamePanel.localPosition.x - fWidth + 10, m_NamePanel.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_HeadCampInfo.localPosition, ve))
                    {
                        m_HeadCampInfo.localPosition = ve;
                    }
                    iSflag++;
                }
                if (m_compVipPanel != null)
                {
                    m_compVipPanel.SetActive(bActive);
                    // Example: name width 100 with camp present gives -75 - 25 + 10 = -90 for VIP.
                    float posx = m_NamePanel.localPosition.x - fWidth - (iSflag * dis) + 10;
                    Vector3 ve = new Vector3(posx, m_NamePanel.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_compVipPanel.transform.localPosition, ve))
                    {
                        m_compVipPanel.transform.localPosition = ve;
                    }
                    iSflag++;
                }

                if (m_TeamLeaderPanel != null)
                {
                    m_TeamLeaderPanel.SetActive(bActive);
                    // For a 100-wide name with camp and VIP both present, iSflag is 2, giving -75
                    // - 50 + 10 = -115.
                    float posx = m_NamePanel.localPosition.x - fWidth - (iSflag * dis) + 10;
                    Vector3 ve = new Vector3(posx, m_NamePanel.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_TeamLeaderPanel.localPosition, ve))
                    {
                        m_TeamLeaderPanel.localPosition = ve;
                    }
                    iSflag++;
                }
                if (m_EnemyTargetPanel != null)
                {
                    m_EnemyTargetPanel.SetActive(bActive);
                    // With camp, VIP and team leader all present, iSflag is 3, giving -75 - 75 +
                    // 10 = -140 for a 100-wide name.
                    float posx = m_NamePanel.localPosition.x - fWidth - (iSflag * dis) + 10;
                    Vector3 ve = new Vector3(posx, m_NamePanel.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_EnemyTargetPanel.localPosition, ve))
                    {
                        m_EnemyTargetPanel.localPosition = ve;
                    }
                    // The count is not read after this, so this increment has no effect on later
                    // parts.
                    iSflag++;
                }

                if (m_RoamHeadInfoPkIconPanel != null)
                {
                    m_RoamHeadInfoPkIconPanel.SetActive(bActive);
                    // The PK icon takes the same right-hand slot as the head icon, so both overlap
                    // if present together.
                    Vector3 ve = new Vector3(m_NamePanel.localPosition.x + fWidth, m_NamePanel.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_RoamHeadInfoPkIconPanel.localPosition, ve))
                    {
                        m_RoamHeadInfoPkIconPanel.localPosition = ve;
                    }
                }

                if (m_HeadUnionNameInfo != null)
                {
                    m_HeadUnionNameInfo.SetActive(bActive);
                    // Only y is offset. The union name is centered over the name at fHeight above
                    // it, for example 27 when the name is 30 high.
                    Vector3 ve = new Vector3(m_NamePanel.localPosition.x, fheight + m_NamePanel.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_HeadUnionNameInfo.localPosition, ve))
                    {
                        m_HeadUnionNameInfo.localPosition = ve;
                    }
                }
                if (m_uiRoamHeadInfoTurnJobPanel != null)
                {
                    m_uiRoamHeadInfoTurnJobPanel.SetActive(bActive);
                    // Computed from the union name's position as set earlier in this same call.
                    float heightTurnJob = 0;
                    if (m_NamePanel != null)
                    {
                        if (m_HeadUnionNameInfo != null)
                        {
                            // The turn-job line stacks above the union name when present (+13),
                            // otherwise above the name (+15). It must be computed after the union
                            // name position is set this frame.
                            heightTurnJob = m_HeadUnionNameInfo.localPosition.y + 13;
                        }
                        else
                        {
                            heightTurnJob = m_NamePanel.localPosition.y + 15;
                        }
                    }
                    // Local z is forced to 0, while the icons above copy the name's z.
                    Vector3 ve5 = new Vector3(m_NamePanel.localPosition.x, heightTurnJob, 0);
                    if (CompareVc3(m_uiRoamHeadInfoTurnJobPanel.localPosition, ve5))
                    {
                        m_uiRoamHeadInfoTurnJobPanel.localPosition = ve5;
                    }
                }
                // Union and defend icons sit left of the union name and share that slot. Without a
                // union name they are not shown or moved at all.
                if (m_HeadUnionIconInfo != null && m_HeadUnionNameInfo != null)
                {
                    m_HeadUnionIconInfo.SetActive(bActive);
                    // For example, a union name 80 wide centered at x 0 puts the icon at 0 - 40 -
                    // 25 = -65.
                    Vector3 ve = new Vector3(m_HeadUnionNameInfo.localPosition.x - (m_HeadUnionNameInfo.width / 2) - 25, m_HeadUnionNameInfo.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_HeadUnionIconInfo.localPosition, ve))
                    {
                        m_HeadUnionIconInfo.localPosition = ve;
                    }
                }
                if (m_HeadDefendIconInfo != null && m_HeadUnionNameInfo != null)
                {
                    m_HeadDefendIconInfo.SetActive(bActive);
                    // Same x and y as the union icon, so the two overlap when both are present.
                    Vector3 ve = new Vector3(m_HeadUnionNameInfo.localPosition.x - (m_HeadUnionNameInfo.width / 2) - 25, m_HeadUnionNameInfo.localPosition.y, m_NamePanel.localPosition.z);
                    if (CompareVc3(m_HeadDefendIconInfo.localPosition, ve))
                    {
                        m_HeadDefendIconInfo.localPosition = ve;
                    }
                }
                if (m_uiRoamHeadInfoTitlePanel != null)
                {
                    m_uiRoamHeadInfoTitlePanel.SetActive(bActive);

                    // The four ifs below run in turn, and later matches overwrite earlier ones.
                    // With both rows present the third wins, giving name.y + fHeight + 48.
                    float height = 0;
                    if (m_NamePanel != null)
                    {
                        if (m_HeadUnionNameInfo != null)
                        {
                            // Union name only: for a name at y 0 with fHeight 27, the union name
                            // is at 27 and this title at 27 + 27 + 5 = 59.
                            height = m_HeadUnionNameInfo.localPosition.y + fheight + 5;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel != null)
                        {
                            // Turn-job line only: 0 + 27 + 27 = 54 in the same example.
                            height = m_NamePanel.localPosition.y + fheight + 27;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel != null && m_HeadUnionNameInfo != null)
                        {
                            height = m_NamePanel.localPosition.y + fheight + 48;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel == null && m_HeadUnionNameInfo == null)
                        {
                            // Neither row: the title sits directly at fHeight above the name, 27
                            // in the example.
                            height = m_NamePanel.localPosition.y + fheight;
                        }
                    }
                    Vector3 vv = new Vector3(m_NamePanel.localPosition.x, height, 0);
                    if (CompareVc3(m_uiRoamHeadInfoTitlePanel.localPosition, vv))
                    {
                        m_uiRoamHeadInfoTitlePanel.localPosition = vv;
                    }
                }
                if (m_uiRoamHeadInfoCustomTitlePanel != null)
                {
                    m_uiRoamHeadInfoCustomTitlePanel.SetActive(bActive);

                    // Same structure as the standard title but with offsets of 29 and 45, so the
                    // two titles sit at slightly different heights when both exist.
                    float height3 = 0;
                    if (m_NamePanel != null)
                    {
                        if (m_HeadUnionNameInfo != null)
                        {
                            height3 = m_HeadUnionNameInfo.localPosition.y + fheight + 5;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel != null)
                        {
                            height3 = m_NamePanel.localPosition.y + fheight + 29;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel != null && m_HeadUnionNameInfo != null)
                        {
                            // With both rows present this gives name.y + fHeight + 45, overwriting
                            // the turn-job-only value set just above.
                            height3 = m_NamePanel.localPosition.y + fheight + 45;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel == null && m_HeadUnionNameInfo == null)
                        {
                            height3 = m_NamePanel.localPosition.y + fheight;
                        }
                    }
                    Vector3 vv3 = new Vector3(m_NamePanel.localPosition.x, height3, 0);
                    if (CompareVc3(m_uiRoamHeadInfoCustomTitlePanel.localPosition, vv3))
                    {
                        m_uiRoamHeadInfoCustomTitlePanel.localPosition = vv3;
                    }
                }

                if (m_uiRoamHeadInfoTitleSpritePanel != null)
                {
                    m_uiRoamHeadInfoTitleSpritePanel.SetActive(bActive);

                    // Unlike the other titles, the union-only and neither cases leave out fHeight.
                    // For a name at y 0 with no rows, the sprite title sits at 10.
                    float height2 = 0;
                    if (m_NamePanel != null)
                    {
                        if (m_HeadUnionNameInfo != null)
                        {
                            // Union name only: 9 above the union name row, for example 27 + 9 =
                            // 36.
                            height2 = m_HeadUnionNameInfo.localPosition.y + 9;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel != null)
                        {
                            height2 = m_NamePanel.localPosition.y + fheight + 10;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel != null && m_HeadUnionNameInfo != null)
                        {
                            // With both rows, name.y + fHeight + 30; for example 0 + 27 + 30 = 57.
                            height2 = m_NamePanel.localPosition.y + fheight + 30;
                        }
                        if (m_uiRoamHeadInfoTurnJobPanel == null && m_HeadUnionNameInfo == null)
                        {
                            height2 = m_NamePanel.localPosition.y + 10;
                        }
                    }
                    Vector3 vv2 = new Vector3(m_NamePanel.localPosition.x, height2, 0);
                    if (CompareVc3(m_uiRoamHeadInfoTitleSpritePanel.localPosition, vv2))
                    {
                        m_uiRoamHeadInfoTitleSpritePanel.localPosition = vv2;
                    }
                }

                if (m_CommonNoticePlayerHeadDialog != null)
                {
                    m_CommonNoticePlayerHeadDialog.SetActive(bActive);
                    // -999 is a sentinel for "no title placed". The bubble then falls back to the
                    // union name or the name. Titles take priority in the order standard, custom,
                    // sprite, and must already be positioned above in this method.
                    float tempHeight = -999;
                    if (m_uiRoamHeadInfoTitlePanel != null)
                    {
                        // 12 above the standard title. For example, a title at 59 puts the bubble
                        // at 71.
                        tempHeight = m_uiRoamHeadInfoTitlePanel.localPosition.y + 12;
                    }
                    else if (m_uiRoamHeadInfoCustomTitlePanel != null)
                    {
                        tempHeight = m_uiRoamHeadInfoCustomTitlePanel.localPosition.y + 12;
                    }
                    else if (m_uiRoamHeadInfoTitleSpritePanel != null)
                    {
                        tempHeight = m_uiRoamHeadInfoTitleSpritePanel.localPosition.y + 12;
                    }
                    if (tempHeight == -999 && m_NamePanel != null)
                    {
                        if (m_HeadUnionNameInfo != null)
                        {
                            // No title: 5 above the union name, or 5 above the name when there is
                            // no union name.
                            tempHeight = m_HeadUnionNameInfo.localPosition.y + 5;
                        }
                        else
                        {
                            tempHeight = m_NamePanel.localPosition.y + 5;
                        }
                    }
                    // The bubble sits 5 units left of the name's x, at the height chosen above,
                    // with local z set to 0.
                    Vector3 ve5 = new Vector3(m_NamePanel.localPosition.x - 5, tempHeight, 0);
                    if (CompareVc3(m_CommonNoticePlayerHeadDialog.localPosition, ve5))
                    {

                        m_CommonNoticePlayerHeadDialog.localPosition = ve5;
                    }
                }
            }
        }

        /// <summary>
        /// Only deactivates parts and never releases them. IsShowRoamParts is cleared unless the
        /// caller passes true; SetCommonNotice reads it to decide initial visibility.
        /// </summary>
        private void HideRoamParts(bool isShowRoamParts = false)
        {
            // Every call in this class uses the default, so hiding always clears the flag.
            IsShowRoamParts = isShowRoamParts;
            if (m_BloodBarsPanel != null)
            {
                // Only SetActive(false) is called. Active-state flags set through SetActiveState
                // are left as they were until the next ShowRoamParts.
                m_BloodBarsPanel.SetActive(false);
            }

            if (m_NamePanel != null)
            {
                m_NamePanel.SetActive(false);
            }

            if (m_CommonNoticeArea != null)
            {
                m_CommonNoticeArea.SetActive(false);
            }

            if (m_CommonNoticeAreaName != null)
            {
                m_CommonNoticeAreaName.SetActive(false);
            }

            if (m_CommonNoticePlayerHeadDialog != null)
            {
                m_CommonNoticePlayerHeadDialog.SetActive(false);
            }

            if (m_HeadIconInfo != null)
            {
                m_HeadIconInfo.SetActive(false);
            }

            if (m_HeadCampInfo != null)
            {
                m_HeadCampInfo.SetActive(false);
            }
            if (m_RoamHeadInfoPkIconPanel != null)
            {
                m_RoamHeadInfoPkIconPanel.SetActive(false);
            }

            if (m_HeadUnionIconInfo != null)
            {
                m_HeadUnionIconInfo.SetActive(false);
            }

            if (m_HeadUnionNameInfo != null)
            {
                m_HeadUnionNameInfo.SetActive(false);
            }

            if (m_HeadDefendIconInfo != null)
            {
                m_HeadDefendIconInfo.SetActive(false);
            }

            if (m_HeadUnionIconNameInfo != null)
            {
                // Hidden here and released with the others, but not positioned by ShowRoamParts.
                m_HeadUnionIconNameInfo.SetActive(false);
            }

            if (m_uiRoamHeadInfoTitlePanel != null)
            {
                m_uiRoamHeadInfoTitlePanel.SetActive(false);
            }

            if (m_uiRoamHeadInfoCustomTitlePanel != null)
            {
                m_uiRoamHeadInfoCustomTitlePanel.SetActive(false);
            }

            if (m_uiRoamHeadInfoTitleSpritePanel != null)
            {
                m_uiRoamHeadInfoTitleSpritePanel.SetActive(false);
            }
            if (m_TeamLeaderPanel != null)
            {
                m_TeamLeaderPanel.SetActive(false);
            }

            if (m_uiRoamHeadInfoTurnJobPanel != null)
            {
                // The turn-job line is hidden along with the titles whose heights depend on it.
                m_uiRoamHeadInfoTurnJobPanel.SetActive(false);
            }

            if (m_EnemyTargetPanel != null)
            {
                m_EnemyTargetPanel.SetActive(false);
            }
            if (m_compVipPanel != null)
            {
                // Same 19 panels as IsEmpty and Release, so no attached part stays visible after a
                // hide.
                m_compVipPanel.SetActive(false);
            }
        }
    }
}
