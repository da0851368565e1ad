/*
 * Shows the name, and for NPCs a title, above a character, NPC, monster, drop item or escort cart.
 * SetData binds the panel to a target sprite and logic object. It subscribes to graphics-level
 * changes and, for the player's own sprite, to renames. SetName then builds a colour-tagged string
 * from the sprite kind, camp, PK and battle-mode rules, and caches it in m_Name and m_NickName.
 * SetActive and SetActiveState copy the cached text to the labels only while both visibility flags
 * allow it. Release undoes the subscriptions and the depth change so a pooled panel can be bound
 * again, which must happen before it is reused.
 */
using System;
using UnityEngine;
using TT.Engine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    //角色、NPC、怪物头顶的名字组件
    public class UiRoamHeadInfoNamePanel : NGUIPanelBase
    {
        #region public function 

        /// <summary>
        /// Plain accessor over m_OriginalText. Release resets it to an empty string.
        /// </summary>
        public string OriginalText
        {
            get { return m_OriginalText; }
            set { m_OriginalText = value; }
        }

        /// <summary>
        /// Returns what the label shows now, which can lag behind m_Name because cached text is
        /// copied to the label only while the panel is visible.
        /// </summary>
        public string Text
        {
            get
            {
                // Uses Unity's object truth test, which is false for a destroyed label as well as
                // a null reference.
                if (m_NameLabel)
                {
                    return m_NameLabel.text;
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Restores the depth raised for the self sprite and clears cached text, so a pooled panel
        /// starts clean. OrigonDep of -1 means the depth was never raised.
        /// </summary>
        public override void Release()
        {
            if (-1 != OrigonDep)
            {
                // The original depth must be put back before OrigonDep is reset. Otherwise the
                // raised depth would stay on the label and become the new baseline the next time a
                // self sprite is bound.
                m_NameLabel.depth = OrigonDep;
            }
            OrigonDep = -1;

            OriginalText = string.Empty;
            // Back to the default of visible, so the next binding does not inherit a hidden state
            // from the previous target.
            m_bActive = true;
            m_Name = string.Empty;
            m_NickName = string.Empty;
            // Both labels are hidden here. The next SetActive call decides again whether they
            // show.
            ToolsForUI.FastSetActive(m_NameLabel, false);
            ToolsForUI.FastSetActive(m_theNick_Name, false);

            // m_bRegister ensures the quality handler is removed only if SetData actually added
            // it.
            if (m_bRegister && (null != PerformanceDeviceManager.GetInstance()))
            {
                PerformanceDeviceManager.GetInstance().EventLevelChange -= OnQualityChanged;
                m_bRegister = false;
            }

            // m_iLogic still refers to the last bound logic. For a target that was not the self
            // sprite, removing a handler that was never added has no effect on a C# event.
            if (null != m_iLogic)
            {
                m_iLogic.MoudlePlay.EventChangeSelfNewName -= OnChangeName;
            }
            base.Release();
        }

        /// <summary>
        /// Main name label, assigned in the inspector. Most members below use it without a null
        /// check.
        /// </summary>
        [SerializeField]
        private UILabel m_NameLabel;

        /// <summary>
        /// Second label for an NPC's title. Only the NPC branch of SetName fills it.
        /// </summary>
        [SerializeField]
        [Header("NPC称号")]
        private UILabel m_theNick_Name;

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        /// <summary>
        /// Width and height come from the name label only, so the title label's size is not
        /// included.
        /// </summary>
        public float width
        {
            get { return m_NameLabel.width; }
        }

        public float height
        {
            get { return m_NameLabel.height; }
        }

        /// <summary>
        /// Label effect per graphics level, indexed Low=0, Medium=1, High=2. A level that isn't
        /// listed falls back to index 0.
        /// </summary>
        private static UILabel.Effect[] effArr = new UILabel.Effect[] 
                                { 
                                    UILabel.Effect.Shadow, 
                                    UILabel.Effect.Shadow, 
                                    UILabel.Effect.Outline 
                                };

        /// <summary>
        /// Called each time the panel is bound to a target. The quality listener is added only once
        /// per binding, and Release removes it. Applying the current quality first means the label
        /// effect is right before any level change arrives.
        /// </summary>
        public void SetData(CSprite aTarget, UIRoamHeadInfoExLogic iLogic)
        {

            // A panel that is rebound without being released keeps its single subscription and
            // skips the quality refresh as well.
            if (!m_bRegister)
            {
                // Runs even when no performance manager exists. In that case UpdateQuality leaves
                // the effect style as it is.
                UpdateQuality();
                if (null != PerformanceDeviceManager.GetInstance())
                {
                    m_bRegister = true;
                    PerformanceDeviceManager.GetInstance().EventLevelChange += OnQualityChanged;
                }
            }

            // Cleared before SetName runs, which turns it back on only for NPCs with a usable
            // template.
            bNick_NameShow = false;
            m_iLogic = iLogic;

            // The target must not be null. Its SpriteType is read immediately below, and SetName
            // returns early when no target is stored.
            m_aTargetSprite = aTarget;
            if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Emitter)
            {
                // Emitter sprites take their display name from GetHeadInfoName instead of Name.
                // Both paths go through CTools.GetTextByText before colouring.
                SetName(CTools.GetTextByText(m_aTargetSprite.GetHeadInfoName()));
            }
            else
            {
                SetName(CTools.GetTextByText(m_aTargetSprite.Name));
            }

            
            // Only the player's own sprite listens for renames. Release unsubscribes, so a pooled
            // panel must be released before it is bound to another self sprite, or the handler is
            // added twice.
            if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Self)
            {
                m_iLogic.MoudlePlay.EventChangeSelfNewName += OnChangeName;
            }
            
        }

        /// <summary>
        /// Rebuilds the name from the sprite's current Name. The result reaches the label on the
        /// next SetActive or SetActiveState call, because SetName only updates the cache.
        /// </summary>
        void OnChangeName()
        {
            SetName(CTools.GetTextByText(m_aTargetSprite.Name));

        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// The level passed in is ignored. UpdateQuality reads the current level from the manager
        /// itself.
        /// </summary>
        private void OnQualityChanged(E_GraphicsType eType)
        {
            UpdateQuality();
        }

        private void UpdateQuality()
        {
            if (null != PerformanceDeviceManager.GetInstance())
            {
                var eQualityType = PerformanceDeviceManager.GetInstance().GetGraphicType();

                // For example, eGT_High gives index 2 and so Outline. Low and Medium give Shadow.
                int nIndex = 0;
                switch (eQualityType)
                {
                    case E_GraphicsType.eGT_Low:
                        nIndex = 0;
                        break;
                    case E_GraphicsType.eGT_Medium:
                        nIndex = 1;
                        break;
                    case E_GraphicsType.eGT_High:
                        nIndex = 2;
                        break;
                    default:
                        break;
                }
                // Guards against the array getting shorter than the highest index the switch can
                // produce.
                if (effArr.Length > nIndex && nIndex >= 0)
                {
                    // The style is assigned only when it differs, so a level change that maps to
                    // the same effect leaves the label untouched.
                    if (m_NameLabel != null && m_NameLabel.effectStyle != effArr[nIndex])
                    {
                        m_NameLabel.effectStyle = effArr[nIndex];
                    }

                    if (m_theNick_Name != null && m_theNick_Name.effectStyle != effArr[nIndex])
                    {
                        m_theNick_Name.effectStyle = effArr[nIndex];
                    }
                }
            }
        }

        /// <summary>
        /// The labels show only when both the caller's flag and activeState are set. Text is
        /// written only while visible, so SetName's cached m_Name reaches the label on the next
        /// SetActive.
        /// </summary>
        public override void SetActive(bool active)
        {
            // The requested flag is stored even when nothing becomes visible, so SetActiveState
            // can apply it again later.
            m_bActive = active;
            if (m_theNick_Name != null)
            {
                // For example, an NPC with a title, activeState true and active true shows both
                // labels. Passing false hides both labels but keeps m_Name and m_NickName for the
                // next show.
                ToolsForUI.FastSetActive(m_theNick_Name, active && bNick_NameShow && activeState);
                if (active && bNick_NameShow && activeState)
                {
                    m_theNick_Name.text = m_NickName;
                }
            }

            if (m_NameLabel != null)
            {
                // The name label ignores bNick_NameShow and depends only on the two visibility
                // flags.
                ToolsForUI.FastSetActive(m_NameLabel, active && activeState);
                if (active && activeState)
                {
                    m_NameLabel.text = m_Name;
                }
            }
        }

        /// <summary>
        /// Keeps the last requested active flag and re-applies it under the new state.
        /// </summary>
        public void SetActiveState(bool bActiveState)
        {
            // For example, calling SetActive(true) while activeState is false stores true but
            // keeps the labels hidden. A later SetActiveState(true) then shows them with the
            // cached text.
            activeState = bActiveState;
            SetActive(m_bActive);
        }

        /// <summary>
        /// Builds the coloured name for the target's kind and caches it in m_Name. The label itself
        /// is updated only through SetActive, except for the blank-space case below.
        /// </summary>
        public void SetName(string text)
        {
            // Before the first SetData there is no target, so the call does nothing and the cache
            // keeps its previous value.
            if (m_aTargetSprite == null)
            {
                return;
            }

            // A union-war buff appends its time left. The 500 ms added before formatting means,
            // for example, 59,600 ms left shows as 60,100 ms worth of time, so the display does
            // not drop a second too early.
            if (m_aTargetSprite.BuffList != null)
            {
                // The loop does not stop at the first match, so each matching buff appends its own
                // time suffix.
                int nLen = m_aTargetSprite.BuffList.Count;
                for (int i = 0; i < nLen; i++)
                {
                    CBuffData data = m_aTargetSprite.BuffList[i];
                    if (data != null && data.nBuffID == UnionWarConfigData.GetData().unionbuff)
                    {
                        text = string.Format("{0}({1})", text, CTools.Get00_00TimeFormat(data.GetFinishTime() - CTools.TickCount() + 500));
                    }
                }
            }

            // Reset on every pass. This is why a target that is no longer an NPC loses its title.
            bNick_NameShow = false;

            if (m_NameLabel != null)
            {
                // Monsters are white when in the local player's camp and red otherwise. A
                // Monster-typed sprite that is not a CMonsterSprite keeps its text uncoloured.
                if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Monster)
                {
                    var aMonster = m_aTargetSprite as CMonsterSprite;
                    if (aMonster != null)
                    {
                        if (CTools.IsSameCamp(aMonster.Camp, m_iLogic.MoudlePlay.World.Self.Camp))
                        {
                            text = ToolsForUI.AddColorCode(Color.white, text);
                        }
                        else
                        {
                            text = TTools.GetAttachColorText("[ff000e]", text);
                        }
                    }

                }
                else if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Self)
                {
                    // The self sprite always gets the same fixed colour, whatever the game mode.
                    text = TTools.GetAttachColorText("[b4fbf7]", text);
                    // The depth is raised by 2 only once. OrigonDep keeps the original value so
                    // that repeated renames don't stack the offset.
                    if (null != m_NameLabel && -1 == OrigonDep)
                    {
                        OrigonDep = m_NameLabel.depth;
                        m_NameLabel.depth = OrigonDep + 2;
                    }
                }
                else if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.DropItem)
                {
                    // This is a direct cast, so the null check below never fails here.
                    var aDropItem = (CDropItemSprite)m_aTargetSprite;
                    if (aDropItem != null)
                    {
                        // Monster-type drop items with a template name show that name in place of
                        // the passed text. Quality formatting below is then applied to whichever
                        // text remains.
                        if (aDropItem.TemplateData != null && aDropItem.TemplateData.type == (int)EItemType.Monster &&
                            !string.IsNullOrEmpty(aDropItem.TemplateData.name))
                        {
                            text = aDropItem.TemplateData.name;
                        }
                        if (aDropItem.TemplateData != null)
                        {
                            text = TxtData.GetItemNameFormatedByQuality(aDropItem.TemplateData.quality, text);
                        }
                    }
                }
                else if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.OtherPlayer || m_aTargetSprite.SpriteType == CSprite.ESpriteType.AncientPlayer)
                {
                    // Only these two player kinds reach the relation rules. A sprite that does not
                    // cast to CPlayerSpriteBase keeps plain text.
                    var aPlayerSprite = m_aTargetSprite as CPlayerSpriteBase;
                    if (aPlayerSprite != null)
                    {
                        // The local player's sprite is the reference for every level, PK, sparring
                        // and team comparison below.
                        var aSelfSprite = m_iLogic.MoudlePlay.World.Self;
                        // On the ladder, the other side's players are always red, ahead of every
                        // camp and PK rule.
                        if (m_iLogic.MoudlePlay.LogicLadder.BOneSelfSide(aPlayerSprite.SpriteId))
                        {
                            text = TTools.GetAttachColorText("[ff000e]", text);
                        }
                        else
                        {
                            // IsAntagonismByOwn decides between the hostile-capable branch and the
                            // friendly branch further down.
                            if (aPlayerSprite.IsAntagonismByOwn(aSelfSprite))
                            {
                                // PK colouring applies only when both players have reached the
                                // open PK level. Below it, red is used only for a mutual sparring
                                // duel.
                                if (aPlayerSprite.Level >= GameConfigData.Get().open_pk_level && aSelfSprite.Level >= GameConfigData.Get().open_pk_level)
                                {
                                    // A target in a safe zone is white even when both players are
                                    // above the PK level.
                                    if (aPlayerSprite.IsOnSafe)
                                    {
                                        text = ToolsForUI.AddColorCode(Color.white, text);
                                    }
                                    else
                                    {
                                        // Order matters here: the first matching rule sets the
                                        // colour, so dragon vein battle and war modes override the
                                        // safe-zone-free fallbacks below.
                                        if (m_iLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage >= E_DragonVeinBattleStage.TransitionToBattle && m_iLogic.MoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_BattleGround)
                                        {
                                            text = TTools.GetAttachColorText("[ff000e]", text);
                                        }
                                        else if ((m_iLogic.MoudlePlay.World.DatWorldTemplate.world_type == (int)E_WorldType.E_World_UnionWar
                                            || m_iLogic.MoudlePlay.LogicExpedition.IsInExpedition
                                            || m_iLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle
                                            || m_iLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle
                                            || m_iLogic.MoudlePlay.LogicSoloWar.IsInSoloWar
                                            || m_iLogic.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk())
                                            && aPlayerSprite.BattleRelation == E_BattleRelation.Enemy)
                                        {
                                            text = TTools.GetAttachColorText("[ff000e]", text);
                                        }
                                        else
                                        {
                                            // These checks run only when no battle-mode rule above
                                            // matched, and the first true condition wins.
                                            if (m_iLogic.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk() &&
                                                aPlayerSprite.BattleRelation == E_BattleRelation.Own)
                                            {
                                                text = TTools.GetAttachColorText("[b4fbf7]", text);
                                            }
                                            else if (m_iLogic.MoudlePlay.InstanceLogic.InstanceStateType == E_InstanceStateType.RankingBattle)
                                            {
                                                text = TTools.GetAttachColorText("[ff000e]", text);
                                            }
                                            else if (aSelfSprite.IsOpenQieCuoState() && aPlayerSprite.IsOpenQieCuoState())
                                            {
                                                text = TTools.GetAttachColorText("[ff000e]", text);
                                            }
                                            else if (m_iLogic.IsInPowerTowen() &&
                                                m_aTargetSprite.SpriteType == CSprite.ESpriteType.AncientPlayer)
                                            {
                                                // In this mode, a relation that is neither Own nor
                                                // Enemy leaves the text uncoloured.
                                                if (aPlayerSprite.BattleRelation == E_BattleRelation.Own)
                                                {
                                                    text = TTools.GetAttachColorText("[b4fbf7]", text);
                                                }
                                                else if (aPlayerSprite.BattleRelation == E_BattleRelation.Enemy)
                                                {
                                                    text = TTools.GetAttachColorText("[ff000e]", text);
                                                }
                                            }
                                            else
                                            {
                                                // Red when the local player has PK switched on, or
                                                // when the target can be hit outside PK mode.
                                                // Otherwise white.
                                                if (aSelfSprite.IsOpenPkState() || aPlayerSprite.UnPkStateCanHit())
                                                {
                                                    text = TTools.GetAttachColorText("[ff000e]", text);
                                                }
                                                else
                                                {
                                                    text = ToolsForUI.AddColorCode(Color.white, text);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (aSelfSprite.IsOpenQieCuoState() && aPlayerSprite.IsOpenQieCuoState())
                                    {
                                        text = TTools.GetAttachColorText("[ff000e]", text);
                                    }
                                    else
                                    {
                                        // Below the PK level, hostile-capable players share the
                                        // neutral colour used for non-hostile strangers.
                                        text = TTools.GetAttachColorText("[e7e6fd]", text);
                                    }
                                }
                            }
                            else
                            {
                                // A sprite whose id matches the local player gets the neutral
                                // colour, not the self colour used by the Self branch.
                                if (aSelfSprite.SpriteId == aPlayerSprite.SpriteId)
                                {
                                    text = TTools.GetAttachColorText("[e7e6fd]", text);
                                }
                                else
                                {
                                    if (aSelfSprite.IsOpenQieCuoState() && aPlayerSprite.IsOpenQieCuoState())
                                    {
                                        text = TTools.GetAttachColorText("[ff000e]", text);
                                    }
                                    else if (m_iLogic.MoudlePlay.TeamLogic.InTeam())
                                    {
                                        // The player is tinted only when found in my team. If no
                                        // member matches, the text stays uncoloured.
                                        Predicate<CTeamMemberInfo> match = aMember =>
                                        {
                                            return aMember.nSpriteID == aPlayerSprite.SpriteId;
                                        };
                                        // List.Find returns null when no member has this sprite
                                        // id, which leaves the text uncoloured.
                                        var aTeamMemberInfo = m_iLogic.MoudlePlay.TeamLogic.MyTeamInfo.ltMemberList.Find(match);

                                        if (aTeamMemberInfo != null)
                                        {
                                            text = TTools.GetAttachColorText("[b4fbf7]", text);
                                        }
                                    }
                                    else if (m_iLogic.MoudlePlay.LogicUnion.InUnion())
                                    {
                                        // Colouring depends only on matching union names. A player
                                        // in another union keeps uncoloured text.
                                        if (aPlayerSprite.UnionName == m_iLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionName)
                                        {
                                            text = TTools.GetAttachColorText("[fee693]", text);
                                        }
                                    }
                                    else if (m_iLogic.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk())
                                    {
                                        if (aPlayerSprite.BattleRelation == E_BattleRelation.Own)
                                        {
                                            text = TTools.GetAttachColorText("[b4fbf7]", text);
                                        }
                                        else if (aPlayerSprite.BattleRelation == E_BattleRelation.Enemy)
                                        {
                                            text = TTools.GetAttachColorText("[ff000e]", text);
                                        }
                                    }
                                    else
                                    {
                                        // Reached only when the target is not sparring, and the
                                        // local player has no team, no union and is not in that
                                        // mode.
                                        text = TTools.GetAttachColorText("[e7e6fd]", text);
                                    }
                                }
                            }

                        }

                    }
                }
                else if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.Npc)
                {
                    var aNpc = m_aTargetSprite as CNpcSprite;
                    // An NPC without a template name keeps its text uncoloured and gets no title,
                    // so bNick_NameShow stays false.
                    if (aNpc != null && aNpc.TemplateData != null && aNpc.TemplateData.name != null)
                    {
                        if (CTools.IsSameCamp(aNpc.Camp, m_iLogic.MoudlePlay.World.Self.Camp))
                        {
                            // NPCs in the same camp use an inline colour with [c] tags instead of
                            // the shared helper.
                            text = "[c][ffbf00]" + text + "[-][c]";
                        }
                        else
                        {
                            text = TTools.GetAttachColorText("[ff000e]", text);
                        }

                        if (null != m_theNick_Name)
                        {
                            bNick_NameShow = true;
                            // The "[-]" closes a colour tag that the title is expected to open.
                            m_NickName = aNpc.TemplateData.title + "[-]";
                        }
                    }

                }
                else if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.DartCar)
                {
                    var aDartCarSprite = m_aTargetSprite as CDartCarSprite;
                    if (null != aDartCarSprite)
                    {
                        // Relation values other than these three leave the cart's text uncoloured.
                        switch (aDartCarSprite.BattleRelation)
                        {
                            case E_BattleRelation.None:
                                text = TTools.GetAttachColorText("[5fc970]", text);
                                break;
                            case E_BattleRelation.Own:
                                text = TTools.GetAttachColorText("[e7e6fd]", text);
                                break;
                            case E_BattleRelation.Enemy:
                                text = TTools.GetAttachColorText("[ff000e]", text);
                                break;
                        }
                    }
                }

                // The nickname is hidden unless this pass set bNick_NameShow, so NPC titles don't
                // persist after the target changes.
                if (null != m_theNick_Name)
                {
                    // This uses m_bActive but not activeState, unlike SetActive, which needs both.
                    ToolsForUI.FastSetActive(m_theNick_Name, bNick_NameShow && m_bActive);
                }

                // Empty text writes a single space straight to the label and keeps the previous
                // m_Name. Skipping when the label already holds " " avoids rewriting it.
                if (string.IsNullOrEmpty(text) && m_NameLabel.text == " ")
                {
                    return;
                }
                else
                {
                    if (string.IsNullOrEmpty(text))
                    {
                        // m_Name is not changed here, so a later SetActive writes the previous
                        // cached name over this space.
                        m_NameLabel.text = " ";
                    }
                    else
                    {
                        // Only non-empty text updates the cache. It appears on the label at the
                        // next SetActive.
                        m_Name = text;
                    }
                }

            }
        }
    #endregion

        #region private var 
        private string m_OriginalText = string.Empty;

        /// <summary>
        /// A value of -1 means the name label's depth has not been raised. Any other value is the
        /// depth to restore in Release.
        /// </summary>
        private int OrigonDep = -1;

        /// <summary>
        /// The last flag passed to SetActive, kept so SetActiveState can apply it again.
        /// </summary>
        private bool m_bActive = true;
        /// <summary>
        /// The last non-empty coloured name built by SetName, waiting to be written to the label.
        /// </summary>
        private string m_Name = string.Empty;
        /// <summary>
        /// The NPC title with its closing tag appended. It is shown only while bNick_NameShow is
        /// set.
        /// </summary>
        private string m_NickName = string.Empty;

        /// <summary>
        /// A second visibility gate that is serialized, so its starting value comes from the
        /// prefab. Unless that value is true, nothing shows until SetActiveState(true) is called.
        /// </summary>
        [SerializeField]
        private bool activeState;

        /// <summary>
        /// Set only by SetName's NPC branch and cleared by SetData and at the start of each
        /// SetName.
        /// </summary>
        private bool bNick_NameShow = false;

        /// <summary>
        /// Current target, set by SetData. SetName and OnChangeName read its type, name and buffs.
        /// </summary>
        private CSprite m_aTargetSprite;

        /// <summary>
        /// Gives access to the play module used for camp, team, union, battle-mode and rename-event
        /// lookups. It is not cleared on Release.
        /// </summary>
        private UIRoamHeadInfoExLogic m_iLogic;

        /// <summary>
        /// True between a successful subscription in SetData and its removal in Release.
        /// </summary>
        private	bool	m_bRegister = false;

        #endregion
    }
}
