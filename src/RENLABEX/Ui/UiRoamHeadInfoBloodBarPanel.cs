/*
 * Draws the HP and shield bars above a roaming sprite and keeps them current through
 * property-change callbacks on the target. SetData binds a target, registers RefreshBar for HP and
 * max HP and RefreshShieldBar for shield and shield max, then picks the bar sprite and fills the
 * bars once. Release removes those same callbacks and clears the target and HP scale, so a pooled
 * panel can be bound again. Visibility combines two flags: the bool passed to SetActive and the
 * one set by SetActiveState must both be true for any part to show. UpdateBloodBarColor reads the
 * play module's world, self sprite and mode states to pick one of two bar sprites.
 */
using System;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoBloodBarPanel : NGUIPanelBase
    {
        /// <summary>
        /// Sprite ids for the two bar looks; UpdateBloodBarColor picks one of them for both HP
        /// bars.
        /// </summary>
        private const int BLOOD_BAR_SELF = 91201552;
        private const int BLOOD_BAR_ENEMY = 91201554;

        /// <summary>
        /// Its fill is the HP ratio computed in RefreshBar; SetActive shows or hides it together
        /// with the other three parts.
        /// </summary>
        [SerializeField]
        private UISprite m_CurHpBar;

        /// <summary>
        /// Receives the same sprite id as m_CurHpBar in UpdateBloodBarColor and is toggled through
        /// its gameObject in SetActive.
        /// </summary>
        [SerializeField]
        private UISprite m_LastHpBar;

        /// <summary>
        /// Fill is set only by RefreshShieldBar, from the target's shield against the larger of
        /// shield max and HP max.
        /// </summary>
        [SerializeField]
        private UISprite m_aSpriteShield;

        /// <summary>
        /// Background behind the bars; it has no fill logic and only follows the combined
        /// visibility in SetActive.
        /// </summary>
        [SerializeField]
        private RenlabexUISprite m_BloodBG;

        [SerializeField]
        private float m_LastHpBarAlphaValue = 0.5f;


        /// <summary>
        /// m_CurHpBar是否激活
        /// </summary>
        [SerializeField]
        private bool bIsActive;

        /// <summary>
        /// 目标
        /// </summary>
        private Game.CRoamSprite m_aTargetSprite;

        /// <summary>
        /// Second visibility flag, changed only through SetActiveState; with its code default of
        /// false, SetActive(true) alone shows nothing until SetActiveState(true) is called.
        /// </summary>
        [SerializeField]
        private bool activeState = false;
        
        private TweenAlpha m_LastHpBarAlpha;

        //当前血量比例
        private float m_CurHpScale;

        /// <summary>
        /// Set from UiLogic in SetData; its play module supplies the world, the local player sprite
        /// and every mode flag UpdateBloodBarColor reads, and Release treats a non-null value as
        /// the sign that SetData ran.
        /// </summary>
        private UIRoamHeadInfoExLogic m_uiLogic;

        public override void SetActive(bool active)
        {
            // The pool's flag is stored so SetActiveState can reapply it later without knowing the
            // pool's last call.
            bIsActive = active;

            if (m_CurHpBar != null)
            {
                // A part shows only when both the pool visibility and the caller's activeState are
                // true.
                ToolsForUI.FastSetActive(m_CurHpBar, bIsActive && activeState);
            }

            if (m_LastHpBar != null)
            {
                ToolsForUI.FastSetActive(m_LastHpBar.gameObject, bIsActive && activeState);
            }
            
            if (null != m_aSpriteShield)
            {
                ToolsForUI.FastSetActive(m_aSpriteShield, bIsActive && activeState);
            }

            if (null != m_BloodBG)
            {
                ToolsForUI.FastSetActive(m_BloodBG, bIsActive && activeState);
            }
        }

        public void SetActiveState(bool bActiveState)
        {
            activeState = bActiveState;
            // Reapplies the stored pool flag so the new state shows at once: SetActive(true) then
            // SetActiveState(true) shows every part, while SetActiveState(true) after
            // SetActive(false) keeps them hidden.
            SetActive(bIsActive);
        }


        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }
        /// <summary>
        /// 根据Sprite 对象来更新
        /// </summary>
        /// <param name="aTarget"></param>
        public void SetData(Game.CSprite aTarget)
        {
            // Only CRoamSprite targets are kept; any other type leaves the bar without a target
            // and without callbacks.
            m_aTargetSprite = aTarget as Game.CRoamSprite;
            // This cast throws if UiLogic holds another logic type, and it runs before the target
            // check, so m_uiLogic is set even when the target is not a CRoamSprite.
            m_uiLogic = (UIRoamHeadInfoExLogic)UiLogic;
            if (null == m_aTargetSprite)
                return;

            if (m_aTargetSprite != null)
            {
                //增加血量变化回调
                m_aTargetSprite.MechPropertyFight.AddPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.HP, RefreshBar);
                // Max HP changes also call RefreshBar because the fill depends on both current and
                // max HP.
                m_aTargetSprite.MechPropertyFight.AddPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.E_MAXHP, RefreshBar);

                //头顶护盾
                m_aTargetSprite.MechPropertyFight.AddPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.E_SHIELD, RefreshShieldBar);
                // Both shield properties route to RefreshShieldBar, which recomputes the fill from
                // the current property values each time.
                m_aTargetSprite.MechPropertyFight.AddPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.E_ShieldMax, RefreshShieldBar);
                
            }

            // Colour and fill are set right away so the bar is correct before the first property
            // change.
            UpdateBloodBarColor();
            //set blood
            RefreshBar(0.0f, 0.0f);

            // Neither refresher reads its two arguments, so the zeros here have no effect on the
            // result.
            RefreshShieldBar(0.0f, 0.0f);
        }

        /// <summary>
        /// Picks one of the two bar sprites for the bound target and applies it to both HP bars;
        /// without a target nothing changes. Each later matching check overwrites the earlier pick,
        /// so the last rule that applies wins.
        /// </summary>
        public void UpdateBloodBarColor()
        {
            if (null == m_aTargetSprite)
            {
                return;
            }

            // Default colour comes from hostility toward the local player; the checks below
            // override it only for player and role sprites.
            Game.CPlayerSelfSprite _self = m_uiLogic.MoudlePlay.World.Self;

            //血条颜色的切换只限定于玩家
            int nOutLineScriptIconId = BLOOD_BAR_ENEMY;
            // Hostility toward the local player selects BLOOD_BAR_SELF as the starting choice for
            // every target type.
            if(m_aTargetSprite.IsAntagonismByOwn(_self))
                nOutLineScriptIconId = BLOOD_BAR_SELF;

            if (  m_aTargetSprite is Game.CPlayerSpriteBase )
            {
                if( m_aTargetSprite.SpriteType == Game.CSprite.ESpriteType.Player  || m_aTargetSprite.SpriteType == Game.CSprite.ESpriteType.EST_Role )
                {
                    // Player and role targets are reset to BLOOD_BAR_ENEMY, so hostility alone no
                    // longer decides; only the rules below can switch them back.
                    nOutLineScriptIconId = BLOOD_BAR_ENEMY;
                        
                    Game.CPlayerSpriteBase _tartetSelf = m_aTargetSprite as Game.CPlayerSpriteBase;

                    if (_tartetSelf != null)
                    {
                    
                        // Members of the viewer's own ladder side always get BLOOD_BAR_SELF.
                        if ( m_uiLogic.MoudlePlay.LogicLadder.BOneSelfSide (_tartetSelf.SpriteId ) ) 
                        {
                            nOutLineScriptIconId = BLOOD_BAR_SELF;
                        }
                        else if (_tartetSelf.IsAntagonismByOwn(_self))
                        {
                            // 如果对某人是安全的
                            if (_tartetSelf.IsOnSafe)
                            {
                                // A hostile target that is in a safe state keeps BLOOD_BAR_ENEMY
                                // and skips all the mode checks below.
                                nOutLineScriptIconId = BLOOD_BAR_ENEMY;
                            }
                            else if ( m_uiLogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.Stage >= Game.E_DragonVeinBattleStage.KING && m_uiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 4 )
                            {
                                // A dragon vein battle at stage KING or later, in a world whose
                                // world_type is 4, selects BLOOD_BAR_SELF for hostile targets.
                                nOutLineScriptIconId = BLOOD_BAR_SELF;
                            }
                            else
                            {

                                // In a world with world_type 12, or while any listed battle mode
                                // is active, a target whose battle relation is Enemy gets
                                // BLOOD_BAR_SELF; if that fails, the following checks are tried in
                                // order.
                                if ( ( m_uiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 12 || m_uiLogic.MoudlePlay.LogicExpedition.IsInExpedition || m_uiLogic.MoudlePlay.LogicCrossBattle.IsInCrossBattle || (m_uiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle || m_uiLogic.MoudlePlay.LogicSoloWar.IsInSoloWar ||m_uiLogic.MoudlePlay.LogicFlagCapture.IsInFlagCaptrueType) )
                                    && _tartetSelf.BattleRelation == Game.E_BattleRelation.Enemy )
                                {
                                    nOutLineScriptIconId = BLOOD_BAR_SELF;
                                }
                                else
                                if (m_uiLogic.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk())
                                {
                                    // In the lost ark mode the relation decides on its own: Friend
                                    // gives BLOOD_BAR_ENEMY, Enemy gives BLOOD_BAR_SELF, and any
                                    // other relation keeps BLOOD_BAR_ENEMY.
                                    if (_tartetSelf.BattleRelation == Game.E_BattleRelation.Friend)
                                    {
                                        nOutLineScriptIconId = BLOOD_BAR_ENEMY;
                                    }
                                    else if (_tartetSelf.BattleRelation == Game.E_BattleRelation.Enemy)
                                    {
                                        nOutLineScriptIconId = BLOOD_BAR_SELF;
                                    }
                                }
                                else if (m_uiLogic.MoudlePlay.InstanceLogic.InstanceStateType == Game.E_InstanceStateType.MINING)
                                {
                                    // The MINING instance state selects BLOOD_BAR_SELF for every
                                    // hostile target that reached this branch.
                                    nOutLineScriptIconId = BLOOD_BAR_SELF;
                                }
                                else if (_tartetSelf.IsOpenQieCuoState() && _self.IsOpenQieCuoState())
                                {
                                    nOutLineScriptIconId = BLOOD_BAR_SELF;
                                }
                                else if (_tartetSelf.Level >= RENLABEX.Data.GameConfigData.Get().open_pk_level && _self.Level >= RENLABEX.Data.GameConfigData.Get().open_pk_level)
                                {
                                    // Reached only when both sprites are at or above
                                    // open_pk_level; either the viewer being in PK state or the
                                    // target being hittable outside PK gives BLOOD_BAR_SELF, e.g.
                                    // viewer not in PK but UnPkStateCanHit true still gives
                                    // BLOOD_BAR_SELF.
                                    bool bSelfOpenPkState = _self.IsOpenPkState();
                                    //敌人是非PK状态,可以打
                                    bool bEnemyUnOpenPkState = _tartetSelf.UnPkStateCanHit();

                                    if (bSelfOpenPkState || bEnemyUnOpenPkState)
                                    {
                                        nOutLineScriptIconId = BLOOD_BAR_SELF;
                                    }
                                }
                            }
                        }
                        else if (m_uiLogic.MoudlePlay.LogicRaidersLostArk.IsInRaidersLostArk())
                        {
                            // Targets that are neither on the viewer's ladder side nor hostile
                            // follow the same lost ark relation rule as above.
                            if (_tartetSelf.BattleRelation == Game.E_BattleRelation.Friend)
                            {
                                nOutLineScriptIconId = BLOOD_BAR_ENEMY;
                            }
                            else if (_tartetSelf.BattleRelation == Game.E_BattleRelation.Enemy)
                            {
                                nOutLineScriptIconId = BLOOD_BAR_SELF;
                            }
                        }
                        // Mutual sparring overrides every earlier choice for players and roles.
                        if (_tartetSelf.IsOpenQieCuoState() && _self.IsOpenQieCuoState())
                        {
                            nOutLineScriptIconId = BLOOD_BAR_SELF;
                        }
                    }
                }
            }
            else if (m_aTargetSprite.SpriteType == Game.CSprite.ESpriteType.Npc)
            {                
                // War flag NPCs only start the background effect load here; their bar sprite stays
                // at the hostility-based default from above.
                if (m_aTargetSprite is Game.COrganSpriteWarflag)
                {
                    // The flag guard keeps a second load from starting while one is pending.
                    if (!m_bEffectLoading && m_BGEffect == null && BGEffectSource != null)
                    {
                        m_bEffectLoading = true;
                        ResourceManager.Instance.LoadResource(BGEffectSource.SourcePath,
                                                              ResourceManager.E_ResourcePersistType.Battle,
                                                              OnLoadFinish);
                    }
                }
            }

            // Both HP bars always share one sprite id, so they look alike whatever rule chose it.
            SetIcon(m_CurHpBar, nOutLineScriptIconId);
            SetIcon(m_LastHpBar, nOutLineScriptIconId);
        }

        RENLABEX.Data.SourceData BGEffectSource
        {
            get
            {
                return null;
            }
        }

        bool m_bEffectLoading = false;
        GameObject m_BGEffect;

        void OnLoadFinish(string strPath, UnityEngine.Object obj)
        {
            // A load that finishes after Release cleared the flag is ignored.
            if (!m_bEffectLoading)
                return;
            m_bEffectLoading = false;
            var tr = ResourceManager.Instance.GetPooled(strPath, ResourceManager.E_ResourceTag.BattleScene);

            if (tr != null)
            {
                m_BGEffect = tr.gameObject;
                tr.parent = transform;

                tr.localPosition = Vector3.zero;
                tr.localScale = Vector3.one;
                tr.localRotation = Quaternion.identity;
            }
        }

        public override void Release()
        {
            m_bEffectLoading = false;

            if (BGEffectSource != null && m_BGEffect != null)
            {
                ResourceManager.Instance.ClearPool(BGEffectSource.SourcePath);
            }

            m_BGEffect = null;

            // Callbacks are removed only when SetData ran; target and alpha state are reset only
            // here, so a pooled bar starts clean on reuse.
            if (m_uiLogic != null)
            {
                //移除血量变化回调
                m_aTargetSprite.MechPropertyFight.DelPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.HP, RefreshBar);
                m_aTargetSprite.MechPropertyFight.DelPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.E_MAXHP, RefreshBar);
                m_aTargetSprite.MechPropertyFight.DelPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.E_SHIELD, RefreshShieldBar);
                m_aTargetSprite.MechPropertyFight.DelPropertyFightChangeCB(Game.CPropertyFightMechanism.TPropertyType.E_ShieldMax, RefreshShieldBar);

                m_aTargetSprite = null;
                m_LastHpBarAlpha = null;
                m_CurHpScale = 0;
                
            }

            // The base release runs last, after the target's callbacks and per-target state have
            // been cleared.
            base.Release();

        }

        public void OnSpriteDamage(Game.CLogicFight.CDamageInfo aDamageInfo)
        {
            if (aDamageInfo.nAimSpriteID != m_aTargetSprite.SpriteId)
                return;
            if (aDamageInfo != null)
            {
                // The arguments are ignored by RefreshBar; it always reads HP from the target.
                RefreshBar((float)aDamageInfo.nAimSpriteID, -(float)aDamageInfo.nDamageValue);
            }
        }

        public void OnSpriteRecovery(Game.CSprite aSprite, int nValue)
        {
            if (aSprite.SpriteId != m_aTargetSprite.SpriteId)
                return;

            if (aSprite != null)
            {
                if (nValue != 0)
                {
                    RefreshBar((float)aSprite.SpriteId, (float)nValue);
                }
            }
        }

        /// <summary>
        /// Both parameters are ignored; the ratio is read from the target's live HP and max HP.
        /// Example: HP 1200 with max 1000 is clamped to 1000 and gives 1.0, while HP 250 of 1000
        /// gives 0.25.
        /// </summary>
        private void RefreshBar(float fOldValue, float fNewValue)
        {
            if (m_aTargetSprite != null)
            {
                float fCur = m_aTargetSprite.MechPropertyFight[Game.CPropertyFightMechanism.TPropertyType.HP];
                float fMax = m_aTargetSprite.MechPropertyFight[Game.CPropertyFightMechanism.TPropertyType.E_MAXHP];

                // HP above max is clamped so the fill never goes past 1.
                if (fCur > fMax)
                {
                    fCur = fMax;
                }

                // With max 0 the previous scale is kept, avoiding a division by zero.
                if (fMax >= fCur && fMax != 0.0f)
                {
                    m_CurHpScale = ((float)fCur / (float)fMax);
                }

                if (m_CurHpBar != null)
                {
                    // A floor of 0.001 keeps a sliver visible at zero HP, e.g. 0/500 shows 0.001.
                    m_CurHpScale = Mathf.Max(m_CurHpScale, 0.001f);
                    m_CurHpBar.fillAmount = m_CurHpScale;
                }

                
            }
        }

        private void AlphaFinish()
        {
            if (m_LastHpBarAlpha != null)
            {                
                m_LastHpBarAlpha.PlayReverse();

                m_CurHpScale = Mathf.Max(m_CurHpScale, 0.001f);

                m_LastHpBar.fillAmount = m_CurHpScale;                
            }
        }

        /// <summary>
        /// Reads the target without a null check, so it needs a bound target; in the code shown it
        /// runs from SetData and from the callbacks registered there.
        /// </summary>
        private void RefreshShieldBar(float fOldValue, float fNewValue)
        {
            float shield = m_aTargetSprite.MechPropertyFight[Game.CPropertyFightMechanism.TPropertyType.E_SHIELD];
            float shieldMax = m_aTargetSprite.MechPropertyFight[Game.CPropertyFightMechanism.TPropertyType.E_ShieldMax];
            float hpMax = m_aTargetSprite.MechPropertyFight[Game.CPropertyFightMechanism.TPropertyType.E_MAXHP];
            // Shield is measured against the larger of shield max and HP max, so a shield of 200
            // with HP max 1000 fills 0.2 of the bar.
            float max = Math.Max(shieldMax, hpMax);

            // Shield above its own max is clamped first: shield 300 with shield max 250 and HP max
            // 100 becomes 250, divided by max(250, 100), giving a full bar of 1.0.
            if (shield > shieldMax)
                shield = shieldMax;

            float shieldScale = 0.0f;
            // When both maxima are 0 the scale stays 0 and is then lifted to the 0.001 floor
            // below.
            if (max >= shield && max != 0.0f)
            {
                shieldScale = shield / max;
            }

            if (null != m_aSpriteShield)
            {
                // The same 0.001 floor as the HP bar keeps a sliver of the shield fill visible
                // when the shield is empty.
                shieldScale = Mathf.Max(shieldScale, 0.001f);
                m_aSpriteShield.fillAmount = shieldScale;
            }
        }
    }
}
