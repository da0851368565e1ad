/*
 * Represents a visible scene character on top of CActor: it owns the sprite model component, its
 * list of active buffs and the status and combat-property mechanisms that drive its visuals.
 * Create builds the model component, registers the float, get-up and effect-move callbacks on
 * MechStatus and the select-lock callback on MechPropertyFight, and Destroy stops the timers and
 * removes those same callbacks. AddOrUpdateBuff and DeleteBuff keep the buff list in step with art
 * effects, animator clips, materials, model scale and UI notices, and OnBodyLoaded replays every
 * buff once the body model has loaded. The float sequence runs as a chain of secondary states,
 * FloatUp, FloatDown and GetUp, each moving the model's local height frame by frame from shared
 * motion fields. Position, rotation and scale accessors forward to the model component and fall
 * back to neutral values when there is none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// Sprite：场景中可见的角色，Npc,怪物,宠物等
    /// </summary>
    public class CSprite : CActor
    {
        /// <summary>
        /// Sprite kinds reported by SpriteType; in this file only PlayerSelf, PlayerOther,
        /// PlayerRobot, Monster, Npc, Organ, DropItem and EffectSprite change behaviour, through
        /// load priority, resource pool, resource persistence and stand-up time.
        /// </summary>
        public enum ESpriteType
        {
            None = 0,
            PlayerSelf = 1,
            PlayerOther = 2,
            Monster = 3,
            Npc = 4,
            Organ = 5,
            DropItem = 6,
            Snack = 7,
            SkillSprite = 8,
            Car = 9,
            EffectSprite = 10,
            PlayerRobot = 11,
            WorldEvent = 12,
            DartCar = 13,
            RoadPoint = 1000,
            Road = 1001,
            Robot = 1002,
            Player = 1003,
            Emitter = 1004,
            Self = 1005,
            OtherPlayer = 1006,
            AncientPlayer = 1007,
            EST_Role = 1008,
            COrganCar = 1009,
            MyPlayer = 1010,
            OhterPlayer = 1011,
            Partner = 1012,
            Item = 1013,
            MainPlayer = 1014,
            Boss = 1015,
            eTypeOrgan = 1016,
            eTypeNPC = 1017,
            eTypeMonster = 1018,
            eTypeRoamSprite = 1019,
            eTypePlayer = 1020,
            eTypeOtherPlayer = 1021,
        }

        /// <summary>
        /// Returned by SelfRelated; IsSelfRelated counts every value except None as related,
        /// NotSelfRelated included.
        /// </summary>
        public enum SkillRelatedType
        {
            None,
            SelfCreate,
            SelfRelated,
            NotSelfRelated = 3,
        }

        //事件
        public delegate void DelegateOnModelFinish(CSprite sprite);
        public delegate void DelegateOnUnModelFinish(CSprite sprite);
        /// <summary>
        /// Invoked by OnBodyLoaded after the buff effects have been replayed and the shadow
        /// applied; Destroy sets it to null.
        /// </summary>
        public DelegateOnModelFinish EventOnBodyLoaded;
        public DelegateOnUnModelFinish EnentOnUnBodyLoaded;
        public delegate void DelegateUpdateBuff(int nSpriteID, CBuffData aBuff, E_BuffUpdateType eType);
        /// <summary>
        /// Raised with AddBuff, UpdateBuff or DelBuff from AddOrUpdateBuff and DeleteBuff, always
        /// after the buff list has already changed.
        /// </summary>
        public DelegateUpdateBuff EventUpdateBuff;
        public delegate void DelegateSpriteHostChange(CSprite spriteHost);
        public DelegateSpriteHostChange EventSpriteHostChange;

        //数据
        private Int32 m_nSpriteId = -1;
        public int m_nNameID = 0;
        private string m_strName = "";

        /// <summary>
        /// Set only by the constructor; it gives access to the world, the local role info and the
        /// UI notice and skill-bar objects that buff changes report to.
        /// </summary>
        protected CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Read by Create when it builds the model component, so Create(int, bool) has to set it
        /// before calling Create(int); Destroy puts it back to true.
        /// </summary>
        private bool m_bResident = true;

        /// <summary>
        /// 安全区标志，为了使得战斗结束后不立刻刷出安全区的怪物，解决方法是增加一个标志，该标志在进入安全区后读取场景信息时设置为真，
        /// 收到添加怪物消息后会根据该标志是否为真来办事，否则就不刷新该怪物，退出安全区后这个标志设置为假，这样可以保证战斗后不刷出几只怪
        /// </summary>
        protected bool m_bSelf = false;
        /// <summary>
        /// Destroy clears this back to false along with the other per-life state.
        /// </summary>
        protected bool m_bIsOnSafe = false;

        /// <summary>
        /// Fetched in Create; OnStartFloatingStatus returns without acting while it is null and
        /// takes the fall acceleration from it.
        /// </summary>
        private GameConfigData m_aGameConfig;

        /// <summary>
        /// Only stores the module; there is no model component, sprite id or mechanism callback
        /// until Create runs.
        /// </summary>
        public CSprite(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Defaults to Neutrality; SetupBuffEffect and DeleteBuff use it to choose between the
        /// enemy and owner battle effect lists.
        /// </summary>
        public E_BattleRelation BattleRelation
        {
            get { return m_bBattleRelation; }
            set { m_bBattleRelation = value;  }
        }

        private E_BattleRelation m_bBattleRelation = E_BattleRelation.Neutrality;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Stays -1 until Create assigns it; the buff code compares it with the local role id to
        /// decide whether UI notices are played.
        /// </summary>
        public System.Int32 SpriteId
        {
            get
            {
                return m_nSpriteId;
            }
        }

        /// <summary>
        /// 是否安全
        /// </summary>
        public System.Boolean IsOnSafe
        {
            get
            {
                return m_bIsOnSafe;
            }
            set
            {
                m_bIsOnSafe = value;
            }
        }

        public virtual string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }

        public virtual String GetHeadInfoName()
        {
            return Name;
        }

        /// <summary>
        /// The base returns Monster; Create reads it to choose load priority, resource pool and
        /// persistence, and OnFloatingFinish reads it to choose the stand-up time.
        /// </summary>
        public virtual ESpriteType SpriteType
        {
            get
            {
                return ESpriteType.Monster;
            }
        }

        /// <summary>
        /// Cast to int and handed to the model component as its layer in Create.
        /// </summary>
        public virtual PublicConst.E_Layer SpriteLayer
        {
            get
            {
                return PublicConst.E_Layer.Layer_Player;
            }
        }

        /// <summary>
        /// Used by IsSelfRelated together with SelfRelated.
        /// </summary>
        public System.Boolean BeSelf()
        {
            return m_bSelf;
        }


        /// <summary>
        /// Active buffs in arrival order; buff ids are expected to be unique, because lookup,
        /// update and delete all act on the first match.
        /// </summary>
        private List<CBuffData> m_ltBuffData = new List<CBuffData>();

        /// <summary>
        /// A buff whose id is already listed replaces that entry and only refreshes the UI notice,
        /// the skill bar and EventUpdateBuff. A new buff is appended, gets its material queued and
        /// has its art effects built, and when this sprite is the local role it also plays the UI
        /// notice and tells the skill bar. A null buff is ignored.
        /// </summary>
        public void AddOrUpdateBuff(CBuffData aBuffData, bool bIsFirst = false)
        {
            if (aBuffData == null)
            {
                return;
            }
            // Null entries are skipped; the first entry with the same nBuffID is treated as the
            // buff being refreshed.
            for (int i=0; i<m_ltBuffData.Count; i++)
            {
                if(m_ltBuffData[i]!=null)
                {
                    if (m_ltBuffData[i].nBuffID == aBuffData.nBuffID)
                    {
                        // The new data replaces the old in place, keeping the buff's position in
                        // the list, which is the order ResetBuffEffect rebuilds in.
                        m_ltBuffData[i] = aBuffData;
                        // effOnUI 1 sends the notice effect to CommonNoticeEffectLogic and any
                        // other value to UICommonNotice; the duration argument is KeepTime divided
                        // by 1000.
                        if (aBuffData.nIsHaveArtEffect == 1 && aBuffData.Template != null)
                        {
                            if (aBuffData.Template.effOnUI == 1)
                            {
                                m_iMoudlePlay.CommonNoticeEffectLogic.PlayEffect(aBuffData.Template.nEffectID, (float)(aBuffData.KeepTime / 1000));
                            }
                            else if (m_iMoudlePlay != null && m_iMoudlePlay.UICommonNotice != null)
                            {
                                m_iMoudlePlay.UICommonNotice.PlayEffect(aBuffData.Template.nEffectID, (float)(aBuffData.KeepTime / 1000));
                            }
                        }
                        // The skill bar is told UpdateBuff on a refresh, unlike the new-buff path,
                        // where it hears AddBuff only for the local role.
                        if (m_iMoudlePlay.UIMainSkill.EventBuffEffect != null)
                        {
                            m_iMoudlePlay.UIMainSkill.EventBuffEffect(aBuffData.nBuffID, aBuffData.KeepTime / 1000, E_BuffUpdateType.UpdateBuff);
                        }
                        if (EventUpdateBuff != null)
                        {
                            EventUpdateBuff(SpriteId, aBuffData, E_BuffUpdateType.UpdateBuff);
                        }
                        // A refresh does not rebuild art effects or touch the material queue, so
                        // effects from the first arrival stay as they were.
                        return;
                    }
                }
            }

            // UI notices and the skill-bar AddBuff go out only when this sprite's id matches the
            // local role id.
            if (MoudlePlay != null && MoudlePlay.RoleInfo != null && SpriteId == MoudlePlay.RoleInfo.RoleId)
            {
                if (aBuffData.nIsHaveArtEffect == 1)
                {
                    if (aBuffData.Template != null)
                    {
                        if (aBuffData.Template.effOnUI == 1)
                        {
                            m_iMoudlePlay.CommonNoticeEffectLogic.PlayEffect(aBuffData.Template.nEffectID, aBuffData.KeepTime / 1000);
                        }
                        else if (m_iMoudlePlay != null && m_iMoudlePlay.UICommonNotice != null)
                        {
                            m_iMoudlePlay.UICommonNotice.PlayEffect(aBuffData.Template.nEffectID, aBuffData.KeepTime / 1000);
                        }
                    }
                   
                }
                if (m_iMoudlePlay.UIMainSkill.EventBuffEffect != null)
                {
                    m_iMoudlePlay.UIMainSkill.EventBuffEffect(aBuffData.nBuffID, aBuffData.KeepTime / 1000, E_BuffUpdateType.AddBuff);
                }
            }


            // The append comes before the event so handlers of EventUpdateBuff already see the
            // buff in BuffList.
            m_ltBuffData.Add(aBuffData);
            if (EventUpdateBuff != null)
            {
                EventUpdateBuff(SpriteId, aBuffData, E_BuffUpdateType.AddBuff);
            }
            if (aBuffData.nIsHaveArtEffect == 1)
            {
                if (aBuffData.Template != null)
                {
                    // Only buffs with art effects and a non-empty material id enter the material
                    // queue, which DeleteBuff uses to restore the previous material.
                    if (!string.IsNullOrEmpty(aBuffData.Template.nMaterialId))
                    {
                        m_queueBuffChangeMatrial.Add(aBuffData);
                    }
                }
                // Model-side visuals are built only when nIsHaveArtEffect is 1; bIsFirst is passed
                // through to decide the scale argument.
                SetupBuffEffect(aBuffData, bIsFirst);
            }
        }

        /// <summary>
        /// 创建buff特效
        /// </summary>
        /// <param name="aBuffData"></param>
        private void SetupBuffEffect(CBuffData aBuffData, bool bIsFirst)
        {
            // Nothing is built before Create gives the sprite a model component or after Destroy
            // has cleared it.
            if (aBuffData == null || aBuffData.Template == null || m_aModelComponent == null)
            {
                return;
            }

            //在最低画质下不显示其他玩家身上效果
            if (MoudlePlay != null && MoudlePlay.RoleInfo != null && this.SpriteId != MoudlePlay.RoleInfo.RoleId && RENLABEX.Engine.PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.Fastest)
            {
                return;
            }

            // The buff maker is looked up only to be the far end of connecting link-line effects,
            // and the lookup result may be null.
            CSprite aMaker = m_iMoudlePlay.World.GetSprite(aBuffData.nMakerId);
            if(aBuffData.Template != null)
            {
                if(!string.IsNullOrEmpty(aBuffData.Template.nMaterialId))
                {
                    // The buff material is applied at once, so the buff set up last shows its
                    // material on the model.
                    if (m_aModelComponent.Model != null)
                    {
                        m_aModelComponent.Model.ChangeMaterial(aBuffData.Template.nMaterialId);
                    }
                }
            }
            // Player sprites whose controller reports RideActor skip the buff animator clip; every
            // other sprite plays it.
            bool isPlayAnimator = true;
            var temp = this as CPlayerSpriteBase;
            if (temp != null)
            {
                if (temp.PlayerController != null)
                {
                    isPlayAnimator = !temp.PlayerController.RideActor;
                }
            }
            if (isPlayAnimator)
            {
                // sact takes precedence; cact is played only when sact is empty.
                if (!string.IsNullOrEmpty(aBuffData.Template.sact))
                {
                    m_aModelComponent.AnimatorPlay(aBuffData.Template.sact);
                }
                else if(!string.IsNullOrEmpty(aBuffData.Template.cact))
                {
                    m_aModelComponent.AnimatorPlay(aBuffData.Template.cact);
                }
            }
            // Ids of 0 or less are skipped, as are ids with no SourceData entry.
            if(aBuffData.Template.arrBodyEffectID != null)
            {
                for (int i = 0; i < aBuffData.Template.arrBodyEffectID.Length; i++)
                {
                    if (aBuffData.Template.arrBodyEffectID[i] > 0)
                    {
                        // Connecting effects are loaded as separate link-line loaders tied between
                        // this sprite and the maker and kept in linklineEffects; other effects are
                        // attached to the model by source path.
                        if(aBuffData.Template.bIsConnectEffect)
                        {
                            SourceData effectArtData;
                            if (AData<SourceData>.Dict.TryGetValue(aBuffData.Template.arrBodyEffectID[i], out effectArtData))
                            {
                                LinkLineEffectLoader effectLoader = EffectLoader.LoadEffect<LinkLineEffectLoader>(effectArtData, Vector3.zero);
                                if (effectLoader != null)
                                {
                                    effectLoader.SetLink(this, aMaker);
                                    linklineEffects.Add(effectLoader);
                                }
                            }
                        }
                        else
                        {
                            SourceData effectArtData;
                            AData<SourceData>.Dict.TryGetValue(aBuffData.Template.arrBodyEffectID[i], out effectArtData);
                            if (effectArtData != null)
                            {
                                m_aModelComponent.AddArtEffect(effectArtData.SourcePath);
                            }
                        }
                    }
                }
            }
           
            // Only one of the two battle effect lists is used, chosen by the relation at this
            // moment; DeleteBuff chooses again by the relation current at removal.
            if(BattleRelation == E_BattleRelation.Enemy)
            {
                if (aBuffData.Template.arrEnemyBattleEffectID != null)
                {
                    for (int i = 0; i < aBuffData.Template.arrEnemyBattleEffectID.Length; i++)
                    {
                        if (aBuffData.Template.arrEnemyBattleEffectID[i] > 0)
                        {
                            SourceData effectArtData;
                            AData<SourceData>.Dict.TryGetValue(aBuffData.Template.arrEnemyBattleEffectID[i], out effectArtData);
                            if (effectArtData != null)
                            {
                                m_aModelComponent.AddArtEffect(effectArtData.SourcePath);
                            }
                        }
                    }
                }

            }
            else
            {
                if (aBuffData.Template.arrOwnerBattleEffectID != null)
                {
                    for (int i = 0; i < aBuffData.Template.arrOwnerBattleEffectID.Length; i++)
                    {
                        if (aBuffData.Template.arrOwnerBattleEffectID[i] > 0)
                        {
                            
                            SourceData effectArtData;
                            AData<SourceData>.Dict.TryGetValue(aBuffData.Template.arrOwnerBattleEffectID[i], out effectArtData);
                            if (effectArtData != null)
                            {
                                m_aModelComponent.AddArtEffect(effectArtData.SourcePath);
                            }
                        }
                    }
                }
            }
            // fold is used for all three axes, so a fold of 1.5 scales the model to (1.5, 1.5,
            // 1.5), and the vector is kept in m_vSpriteModelScale.
            if(aBuffData.Template.pram != null && aBuffData.Template.type == 19)//changeSIZE
            {
                PramValueBase vaule = aBuffData.Template.pram as PramValueBase;
                if (vaule != null)
                {
                    m_vSpriteModelScale = new Vector3(vaule.fold, vaule.fold, vaule.fold);
                    // The first setup passes 1f as the second ScaleSpriteModel argument, and later
                    // setups, such as the replays from ResetBuffEffect, pass 0f.
                    if (bIsFirst)
                    {
                        ModelComponent.ScaleSpriteModel(m_vSpriteModelScale, 1f);
                    }
                    else
                    {
                        ModelComponent.ScaleSpriteModel(m_vSpriteModelScale, 0f);
                    }
                }
            }
            // ctype 1 sets animator speed 0 through a helper stored under the buff id, which
            // DeleteBuff later removes by index.
            if(aBuffData.Template.ctype == 1 )
            {
                if(m_dictBuffAnimatorControl == null)
                {
                    m_dictBuffAnimatorControl = new Dictionary<int, AnimationSpeedHelper>();
                }
                // The helper is created once per buff id, so a replay from ResetBuffEffect does
                // not stack a second speed entry.
                if(!m_dictBuffAnimatorControl.ContainsKey(aBuffData.nBuffID))
                {
                    m_dictBuffAnimatorControl.Add(aBuffData.nBuffID, ModelComponent.AnimatorSpeed(0f, 1000));
                }
            }
        }

        /// <summary>
        /// 根据BuffID查找Buff
        /// </summary>
        /// <param name="nBuffID"></param>
        /// <returns></returns>
        public CBuffData GetBuffData(int nBuffID)
        {
            // Linear search that returns the first buff with the id, or null when none matches.
            CBuffData aBuff = null;
            for (int i = 0, l = m_ltBuffData.Count; i < l; i++)
            {
                if (m_ltBuffData[i].nBuffID == nBuffID)
                {
                    aBuff = m_ltBuffData[i];
                    break;
                }
            }
            return aBuff;
        }

        /// <summary>
        /// 删除buff
        /// </summary>
        /// <param name="nBuffID"></param>
        public void DeleteBuff(int nBuffID)
        {
            // Removes the first buff with the id and reports DelBuff, then undoes its animator
            // clip, attached effects, UI notice, scale and animator speed. The link-line and
            // material steps run whether or not a buff was found.
            CBuffData aBuff = null;
            for (int i = 0; i < m_ltBuffData.Count; i++)
            {
                if(m_ltBuffData[i] != null)
                {
                    if (m_ltBuffData[i].nBuffID == nBuffID)
                    {
                        aBuff = m_ltBuffData[i];
                        // Removing inside the loop is only correct because the loop breaks at once
                        // afterwards.
                        m_ltBuffData.RemoveAt(i);
                        // The skill-bar and sprite removal events each fire when their own handler
                        // is set.
                        if (aBuff != null && m_iMoudlePlay != null && m_iMoudlePlay.UIMainSkill != null && m_iMoudlePlay.UIMainSkill.EventBuffEffect != null)
                        {
                            m_iMoudlePlay.UIMainSkill.EventBuffEffect(aBuff.nBuffID, aBuff.KeepTime / 1000, E_BuffUpdateType.DelBuff);
                        }
                        if (aBuff != null && EventUpdateBuff != null)
                        {
                            EventUpdateBuff(SpriteId, aBuff, E_BuffUpdateType.DelBuff);
                        }
                        break;
                    }
                }
            }

            // Visual cleanup needs the removed buff's template; the model-side part also needs the
            // model component and nIsHaveArtEffect 1.
            if (aBuff != null && aBuff.Template != null)
            {
                if (m_aModelComponent != null)
                {
                    if (aBuff.nIsHaveArtEffect == 1)
                    {
                        bool isPlayAnimator = true;
                        var temp = this as CPlayerSpriteBase;
                        if (temp != null)
                        {
                            if (temp.PlayerController != null)
                            {
                                isPlayAnimator = !temp.PlayerController.RideActor;
                            }
                        }
                        if (isPlayAnimator)
                        {
                            // The model returns to "stand" only if the buff had a clip of its own
                            // and the sprite is not dead, so a death animation is not overridden.
                            if (!string.IsNullOrEmpty(aBuff.Template.sact) || !string.IsNullOrEmpty(aBuff.Template.cact))
                            {
                                if (MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
                                {
                                    m_aModelComponent.AnimatorPlay("stand", true);
                                }
                            }
                        }
                        if (aBuff.Template.arrBodyEffectID != null)
                        {
                            for (int i = 0; i < aBuff.Template.arrBodyEffectID.Length; i++)
                            {
                                // Connecting effects are not attached to the model, so they are
                                // skipped here and released by DelLinkLineEffects instead.
                                if (aBuff.Template.arrBodyEffectID[i] > 0 && !aBuff.Template.bIsConnectEffect)
                                {
                                    SourceData effectArtData;
                                    AData<SourceData>.Dict.TryGetValue(aBuff.Template.arrBodyEffectID[i], out effectArtData);
                                    if (effectArtData != null)
                                    {
                                        m_aModelComponent.DelArtEffect(effectArtData.SourcePath);
                                    }
                                }
                            }
                        }
                        // The list is chosen by the current relation, so effects added under
                        // another relation stay attached after this removal.
                        if (BattleRelation == E_BattleRelation.Enemy)
                        {
                            if (aBuff.Template.arrEnemyBattleEffectID != null)
                            {
                                for (int i = 0; i < aBuff.Template.arrEnemyBattleEffectID.Length; i++)
                                {
                                    if (aBuff.Template.arrEnemyBattleEffectID[i] > 0)
                                    {
                                        SourceData effectArtData;
                                        AData<SourceData>.Dict.TryGetValue(aBuff.Template.arrEnemyBattleEffectID[i], out effectArtData);
                                        if (effectArtData != null)
                                        {
                                            m_aModelComponent.DelArtEffect(effectArtData.SourcePath);
                                        }
                                    }
                                }
                            }
                            
                        }
                        else
                        {
                            if (aBuff.Template.arrOwnerBattleEffectID != null)
                            {
                                for (int i = 0; i < aBuff.Template.arrOwnerBattleEffectID.Length; i++)
                                {
                                    if (aBuff.Template.arrOwnerBattleEffectID[i] > 0)
                                    {
                                        SourceData effectArtData;
                                        AData<SourceData>.Dict.TryGetValue(aBuff.Template.arrOwnerBattleEffectID[i], out effectArtData);
                                        if (effectArtData != null)
                                        {
                                            m_aModelComponent.DelArtEffect(effectArtData.SourcePath);
                                        }
                                    }
                                }
                            }
                        }
                       
                    }
                }
                // The UI notice is removed from the same target that effOnUI selected when the
                // buff was added.
                if(aBuff.Template.effOnUI == 1)
                {
                    m_iMoudlePlay.CommonNoticeEffectLogic.RemoveEffectHelperListByStrEffectPath(aBuff.Template.nEffectID);
                }
                else if (m_iMoudlePlay != null && m_iMoudlePlay.UICommonNotice != null)
                {
                    m_iMoudlePlay.UICommonNotice.RemoveEffectHelperListByStrEffectPath(aBuff.Template.nEffectID);
                }
            }
            // Every link-line effect is released, not only this buff's; those of the remaining
            // buffs come back only when ResetBuffEffect runs.
            DelLinkLineEffects();
            // Iterating from the back keeps RemoveAt from skipping the entry after each one
            // removed; every queued entry with the id goes.
            for (int i = m_queueBuffChangeMatrial.Count-1; i >=0; i--)
            {
                if (m_queueBuffChangeMatrial[i] != null)
                {
                    if (m_queueBuffChangeMatrial[i].nBuffID == nBuffID)
                    {
                        m_queueBuffChangeMatrial.RemoveAt(i);
                    }
                }
            }
            // The newest remaining material wins: with a queue of A, B, C, deleting C applies B's
            // material, and deleting A keeps C's.
            if (m_queueBuffChangeMatrial.Count > 0)
            {
                if (m_queueBuffChangeMatrial[m_queueBuffChangeMatrial.Count - 1] != null && m_queueBuffChangeMatrial[m_queueBuffChangeMatrial.Count - 1].Template != null)
                {
                    if (!string.IsNullOrEmpty(m_queueBuffChangeMatrial[m_queueBuffChangeMatrial.Count - 1].Template.nMaterialId))
                    {
                        m_aModelComponent.Model.ChangeMaterial(m_queueBuffChangeMatrial[m_queueBuffChangeMatrial.Count - 1].Template.nMaterialId);
                    }
                }
            }
            else
            {
                // With no material buff left, the model's own material is restored.
                m_aModelComponent.Model.RecoverMaterial();
            }
            if (aBuff != null && aBuff.Template != null)
            {
                if (aBuff.nIsHaveArtEffect == 1)
                {
                    // A size buff resets the scale to one with 1f, whatever fold it had, so
                    // overlapping size buffs all end at scale one once any of them is deleted.
                    if (aBuff.Template.pram != null && aBuff.Template.type == 19)
                    {
                        PramValueBase vaule = aBuff.Template.pram as PramValueBase;
                        if (vaule != null)
                        {
                            m_vSpriteModelScale = Vector3.one;
                            ModelComponent.ScaleSpriteModel(Vector3.one, 1f);
                        }
                    }
                   
                }
                // The stored speed helper is taken out of the dictionary before its index is
                // released on the model component.
                if (aBuff.Template.ctype == 1)
                {
                    if (m_dictBuffAnimatorControl != null && m_dictBuffAnimatorControl.ContainsKey(aBuff.nBuffID))
                    {
                        AnimationSpeedHelper helper = m_dictBuffAnimatorControl[aBuff.nBuffID];
                        m_dictBuffAnimatorControl.Remove(aBuff.nBuffID);
                        if (helper != null)
                        {
                            ModelComponent.RemoveAnimatorSpeed(helper.Index);
                        }
                    }
                }
             
            }
          
        }

        /// <summary>
        /// Link-line loaders built by SetupBuffEffect; they are always released together.
        /// </summary>
        private List<EffectLoader> linklineEffects = new List<EffectLoader>();


        /// <summary>
        /// Releases every loader and empties the list; ResetBuffEffect, DeleteBuff and Destroy all
        /// rely on this to avoid keeping stale lines.
        /// </summary>
        private void DelLinkLineEffects()
        {
            for (int i = 0; i < linklineEffects.Count; i++)
            {
                linklineEffects[i].Release();
            }
            linklineEffects.Clear();
        }

        private CSpriteStatusMechanism m_mechStatus;
        /// <summary>
        /// Created on first access with Owner set to this sprite, so the callbacks Create registers
        /// and the ones Destroy removes go to the same instance.
        /// </summary>
        public CSpriteStatusMechanism MechStatus {
            get 
            {
                if(m_mechStatus == null)
                {
                    m_mechStatus = new CSpriteStatusMechanism();
                    m_mechStatus.Owner = this;
                }
                return m_mechStatus;
            }
        }

        private CPropertyFightMechanism m_mechPropertyBattle;
        /// <summary>
        /// Created on first access; the E_CantBeSelect callback registered in Create and removed in
        /// Destroy goes to whatever instance this returns at those moments.
        /// </summary>
        public CPropertyFightMechanism MechPropertyFight {
            get
            {
                if(m_mechPropertyBattle == null)
                {
                    m_mechPropertyBattle = new CPropertyFightMechanism();
                }
                return m_mechPropertyBattle;
            }
            set 
            {
                m_mechPropertyBattle = value;
            }
        }

        /// <summary>
        /// 重置Sprite上的所有Buff特效
        /// </summary>
        public void ResetBuffEffect()
        {
            // Each replay passes bIsFirst false, so size buffs rescale with 0f; the material queue
            // is left alone, and each buff applies its material directly, so the last listed
            // material buff ends up on the model.
            if (m_ltBuffData == null)
            {
                return;
            }
            DelLinkLineEffects();
            for (int i = 0; i < m_ltBuffData.Count; i++)
            {
                // Link-line effects are cleared once before the buffs are set up again. Buffs are
                // rebuilt in list order.
                SetupBuffEffect(m_ltBuffData[i], false); 
            }
        }

        /// <summary>
        /// Maps a sprite type to its resource pool; every type without a case, Organ and Car among
        /// them, falls through to the Player pool.
        /// </summary>
        public static ResourceManager.E_ResourceTag GetPoolBySpriteType(ESpriteType eType)
        {
            switch(eType)
            {
                case ESpriteType.PlayerSelf:
                case ESpriteType.PlayerOther:
                case ESpriteType.PlayerRobot:
                    return ResourceManager.E_ResourceTag.Player;

                case ESpriteType.Monster:
                    return ResourceManager.E_ResourceTag.Monster;

                case ESpriteType.Npc:
                    return ResourceManager.E_ResourceTag.Npc;

                case ESpriteType.EffectSprite:
                    return ResourceManager.E_ResourceTag.Effect;

                case ESpriteType.DropItem:
                    return ResourceManager.E_ResourceTag.Item;
            }
            return ResourceManager.E_ResourceTag.Player;
        }

        /// <summary>
        /// Null before Create and after Destroy; most members check for that, but ApplyShdow,
        /// ClearShadow and the float callbacks use it directly.
        /// </summary>
        private SpriteModelComponent m_aModelComponent = null;
        public SpriteModelComponent ModelComponent
        {
            get { return m_aModelComponent; }
        }

        /// <summary>
        /// Uses the virtual ShadowType, which is None unless a subclass overrides it.
        /// </summary>
        public void ApplyShdow()
        {
            m_aModelComponent.ApplyShadow(ShadowType());
        }

        public void ClearShadow()
        {
            m_aModelComponent.ApplyShadow(ShadowManager.E_ShdowType.None);
        }

        /// <summary>
        /// Order matters: the sprite id and load priority must be set before the model component is
        /// built, the component exists before the callbacks that use it are registered, and
        /// base.Create runs last.
        /// </summary>
        public virtual void Create(Int32 nSpriteId)
        {
            m_nSpriteId = nSpriteId;

            //对所有SpriteType进行了需要PRI的标记
            //对掉落进行了优先级设置
            ResourceManager.E_LoadPRI ePRI = ResourceManager.E_LoadPRI.Default;
            // Drop items, NPCs, organs and monsters load with SceneItem priority; all other types
            // keep Default.
            if (SpriteType == ESpriteType.DropItem || SpriteType == ESpriteType.Npc
                || SpriteType == ESpriteType.Organ || SpriteType == ESpriteType.Monster)
                ePRI = ResourceManager.E_LoadPRI.SceneItem;

			// Organ sprites read their template, and one specific template id is raised to
			// SelfSceneItem priority.
			if (SpriteType == ESpriteType.Organ)
			{
				OrganData data = (this as COrganSpriteBase).TemplateData;
				if (data != null)
				{
					if (data.iId == 37006378)
						ePRI = ResourceManager.E_LoadPRI.SelfSceneItem;
				}
			}

            // The sprite id as text becomes the component's name, and m_bResident, the layer and
            // the pool all come from members set before this line.
            m_aModelComponent = new SpriteModelComponent(this, nSpriteId.ToString(), m_bResident, (int)SpriteLayer,
                                    GetPoolBySpriteType(SpriteType), ePRI);

            // Only player-type sprites get PersistOverSceneAutoRelease on their model resource.
            if (SpriteType == ESpriteType.PlayerOther || SpriteType == ESpriteType.PlayerSelf || SpriteType == ESpriteType.PlayerRobot)
            {
                m_aModelComponent.Model.ResourcePersistType = ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease;
            }

            // OnBodyLoaded is subscribed so buffs added before the body finished loading are
            // rebuilt on it; Destroy unsubscribes before destroying the component.
            m_aModelComponent.EventBodyLoaded += OnBodyLoaded;
            m_aModelComponent.TransScale = GetScale();
            AddComponent(m_aModelComponent);

            //飘起飘落机制
            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp, OnStartFloatingStatus);
            // FloatUp starts the rise, FloatDown the fall, GetUp the stand-up wait and EffectMove
            // the glide; Destroy removes the same four callbacks.
            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown, OnStartFloatingDown);
            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_GetUp, OnFloatingFinish);
            MechStatus.AddSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_EffectMove, OnStartEffectMoveStatus);

            // OnCanbeSelectChange ignores its arguments and rereads the property, so it serves
            // both as the change handler and for initialisation.
            MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CantBeSelect, OnCanbeSelectChange);

            m_aGameConfig = RENLABEX.Data.GameConfigData.Get();

            // Called once directly so CanBeSelect is correct before the property ever changes.
            OnCanbeSelectChange(0f, 0f);

            base.Create();
        }

        /// <summary>
        /// True unless E_CantBeSelect is present with a value above zero; it is recomputed only on
        /// property changes.
        /// </summary>
        public Boolean CanBeSelect
        {
            get { return m_bCanBeSelect; }
        }

        private bool m_bCanBeSelect = false;
        /// <summary>
        /// Property absent gives true, value 0 gives true, value 1 gives false.
        /// </summary>
        private void OnCanbeSelectChange(float fOld, float fNew)
        {
            m_bCanBeSelect = MechPropertyFight.IsHaveProperty(CPropertyFightMechanism.TPropertyType.E_CantBeSelect) ?
                             MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_CantBeSelect] > 0 ?
                             false : true : true;
        }
        /// <summary>
        /// Sets residency before delegating, because Create(int) hands m_bResident to the model
        /// component.
        /// </summary>
        public void Create(Int32 nSpriteId, Boolean bResident)
        {
            m_bResident = bResident;           //Monster Npc等常驻型佳精灵
            Create(nSpriteId);                 //玩家类实时型精灵
        }

        /// <summary>
        /// Buff effects are replayed first so they attach to the newly loaded body, the shadow is
        /// applied next, and only then are listeners told.
        /// </summary>
        protected virtual void OnBodyLoaded()
        {
            ResetBuffEffect();
            ApplyShdow();
            if (EventOnBodyLoaded != null)
            {
                EventOnBodyLoaded(this);
            }
        }

        /// <summary>
        /// Default scale for the model transform; Create assigns it to TransScale before adding the
        /// component.
        /// </summary>
        protected virtual Vector3 GetScale()
        {
            return Vector3.one;
        }

        public override void Update(float fDeltaTime, int _UpdateType = 0)
        {
           base.Update(fDeltaTime, _UpdateType);
        }

        private Boolean _destroy = false;
        public Boolean IsDestroy { get { return _destroy; } }

        /// <summary>
        /// Timers stop first so no per-frame callback runs against a component that is being
        /// destroyed.
        /// </summary>
        public override void Destroy()
        {
            TimeCallBack.StopAllSelf(m_aFloatUpTimer);
            TimeCallBack.StopAllSelf(m_aFloatDownTimer);
            TimeCallBack.StopAllSelf(m_aFloatGetUpTimer);
            TimeCallBack.StopAllSelf(m_aEffectMoveTimer);

            // Set before teardown so IsDestroy already reads true while the remaining steps run.
            _destroy = true;
            if (m_aModelComponent != null)
            {
                m_aModelComponent.EventBodyLoaded -= OnBodyLoaded;
                m_aModelComponent.Destroy();
                // Clearing the field makes the float callbacks that check for null leave their
                // state if they are still scheduled.
                m_aModelComponent = null;
            }

            // Only this delegate is cleared; EventUpdateBuff and the other delegates keep their
            // subscribers.
            EventOnBodyLoaded = null;

            MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp, OnStartFloatingStatus);
            MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown, OnStartFloatingDown);
            MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_GetUp, OnFloatingFinish);
            MechStatus.DelSecondaryStateCB(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_EffectMove, OnStartEffectMoveStatus);
            // Stops any remaining time callbacks registered with this sprite as the target, not
            // only the four named timers.
            TimeCallBack.StopAllSelf(this);

            MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CantBeSelect, OnCanbeSelectChange);

            DelLinkLineEffects();

            // Safe-zone and residency flags return to their defaults for the next Create.
            m_bIsOnSafe = false;
            m_bResident = true;
            // The material queue is emptied, but m_ltBuffData is left as it is.
            m_queueBuffChangeMatrial.Clear();
            base.Destroy();
        }

        private Int32 _KillerId = 0;

        /// <summary>
        /// Compares the killer id stored by Dead with the local role id; Relive resets it to 0.
        /// </summary>
        public bool IsPlayerSelfKill { get { return _KillerId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId; } }

        /// <summary>
        /// The killer id is stored before the state change so handlers of E_Dead can already read
        /// IsPlayerSelfKill.
        /// </summary>
        public virtual void Dead(Int32 nHurtId = 0)
        {
            _KillerId = nHurtId;

            MechStatus.ChangeState(CSpriteStatusMechanism.T_SpriteStatus.E_Dead);
        }

        public virtual void Relive()
        {
            _KillerId = 0;

            MechStatus.ChangeState(CSpriteStatusMechanism.T_SpriteStatus.E_Active);
        }

        #region 特定副状态表现

        /// <summary>
        /// arrParam[0] is the float message, [1] chooses rising from the current height, and [2]
        /// chooses clip floated05 over floated01; calls with fewer than three parameters, or
        /// without config, are ignored.
        /// </summary>
        private void OnStartFloatingStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eStatus, params object[] arrParam)
        {
            if(arrParam == null || arrParam.Length < 3 || m_aGameConfig == null)
            {
                return; 
            }
            if(!(bool)arrParam[2])
            {
                m_aModelComponent.AnimatorPlay("floated01");
            }
            else
            {
                m_aModelComponent.AnimatorPlay("floated05");
            }


            // Leaving FloatDown and GetUp lets a new launch interrupt a fall or stand-up already
            // under way.
            MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown);
            MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_GetUp);

            BFloatingStateChangeMsg44 tMsg = (BFloatingStateChangeMsg44)arrParam[0];

            fG = m_aGameConfig.acceleration;
            // All three float timers are stopped so only the rise timer started below drives the
            // height.
            TimeCallBack.StopAllSelf(m_aFloatUpTimer);
            TimeCallBack.StopAllSelf(m_aFloatDownTimer);
            TimeCallBack.StopAllSelf(m_aFloatGetUpTimer);

            // From the ground, v0 = sqrt(2gH) makes the peak equal the message height: g 10 and
            // height 5 give v0 10, peak after 1 s.
            if (!(bool)arrParam[1])
            {
                fStartFloatH = 0;
                fV0 = Mathf.Sqrt(2 * m_aGameConfig.acceleration * tMsg.height);
                fTotalH = tMsg.height;
            }
            else//从当前点开始浮起
            {
                // From the current height the rise covers only the gap to the target: start 2,
                // target 5, g 10 gives v0 = sqrt(60), about 7.75.
                fStartFloatH = m_aModelComponent.ModelLocalPosition.y;
                fH2 = tMsg.height;
                fTotalH = fH2;
                // When the target is below the current height, v0 is 0, so the rise ends on its
                // first tick and the fall starts from the target height.
                if (fH2 - fStartFloatH < 0)
                {
                    fV0 = 0;
                }
                else
                {
                    fV0 = Mathf.Sqrt(2 * fG * (fH2 - fStartFloatH));
                }
               
            }

            // The rise is updated every frame from elapsed time rather than per-frame deltas, so
            // the height follows the formula exactly.
            TimeCallBack.BeginForTotalConsumeTimeCallBack(m_aFloatUpTimer, OnFloatingUpPos, TimeCallBack.E_Style.E_Style_EveryFrame);

            //移动
            if (tMsg.moveSrcPos != null && tMsg.moveDestPos != null)
            {
                // Server x,y become Unity x,z through the world conversion, and GetScenePos then
                // places each point on the scene.
                Vector3 v3SrcPos = m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(tMsg.moveSrcPos.x, 0, tMsg.moveSrcPos.y));
                v3SrcPos = CEngineTools.GetScenePos(v3SrcPos, true);

                Vector3 v3DestPos = m_iMoudlePlay.World.GetUnityPosByServer(new Vector3(tMsg.moveDestPos.x, 0, tMsg.moveDestPos.y));
                v3DestPos = CEngineTools.GetScenePos(v3DestPos, true);

                // The horizontal move runs alongside the vertical float; moveTime is divided by
                // 1000 to give the duration.
                ActionSpritePositionFromTo.Begin(this, tMsg.moveTime / 1000.0f, v3SrcPos, v3DestPos, 0f, ActionEngine.Method.Linear, null);
                floatingUpStart = v3SrcPos;
                floatingUpEnd = v3DestPos;
            }
        }
        private Vector3  floatingUpStart;
        private Vector3 floatingUpEnd;
        /// <summary>
        /// fV0, fG, fTotalH and fStartFloatH are written by OnStartFloatingStatus and read by the
        /// rise and fall callbacks, so only one float can be active at a time.
        /// </summary>
        private float fV0 = 0;  //初始速度
        private float fG = 0;   //加速度
        private float fH2 = 0;  //结束高度
        /// <summary>
        /// The fall always starts from this height, which is the message height in both launch
        /// modes.
        /// </summary>
        private float fTotalH = 0; //飘飘落总高度
        private float fStartFloatH = 0; //飘起点高度

        /// <summary>
        /// Each float phase has its own timer so phases can be stopped separately; Destroy stops
        /// all of them.
        /// </summary>
        public TimeCallBack.Timer m_aFloatUpTimer = new TimeCallBack.Timer();
        public TimeCallBack.Timer m_aFloatDownTimer = new TimeCallBack.Timer();
        public TimeCallBack.Timer m_aFloatGetUpTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Height above the start point is v0·t − g·t²/2, written as a single fraction over 2g.
        /// </summary>
        void OnFloatingUpPos(TimeCallBack.CCallBackInfo aTimeClock, System.Object iTarget, float fCurTime)
        {
            if (m_aModelComponent == null)
            {
                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp);
                TimeCallBack.StopAllSelf(m_aFloatUpTimer);
                return;
            }
            float h = 0;
            // With v0 10 and g 10: at t 0.5 the height is 3.75, and at t 1 it is 5, the peak.
            h = (2 * fV0 * fG * fCurTime - Mathf.Pow(fG, 2) * Mathf.Pow(fCurTime, 2)) / (2 * fG);

            Vector3 vPos = m_aModelComponent.ModelLocalPosition;
            vPos.y = h + fStartFloatH;

            m_aModelComponent.ModelLocalPosition = vPos;
            // The rise ends when the vertical speed v0 − g·t reaches zero, and FloatDown is
            // entered straight away.
            if (fV0 - fG * fCurTime <= 0) //飘起结束
            {
                TimeCallBack.StopAllSelf(m_aFloatUpTimer);
                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp);
                MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown);
            }
        }

        /// <summary>
        /// The rise timer is stopped again in case FloatDown was entered from elsewhere, and the
        /// fall time starts from zero.
        /// </summary>
        void OnStartFloatingDown(CSpriteStatusMechanism.T_SpriteSecondaryStatus eStatus, params object[] arrParam)
        {
            TimeCallBack.StopAllSelf(m_aFloatUpTimer);
            m_aModelComponent.AnimatorPlay("floated02");
            TimeCallBack.BeginForTotalConsumeTimeCallBack(m_aFloatDownTimer, OnFloatingDownPos, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        void OnFloatingDownPos(TimeCallBack.CCallBackInfo aTimeClock, System.Object iTarget, float fCurTime)
        {
            if (m_aModelComponent == null)
            {
                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown);
                TimeCallBack.StopAllSelf(m_aFloatDownTimer);
                return;
            }
            float h = 0;
            // Fall distance is g·t²/2 from fTotalH: height 5 and g 10 reach the ground at t 1.
            h = fG * Mathf.Pow(fCurTime, 2) / 2;

            Vector3 vPos = m_aModelComponent.ModelLocalPosition;
            vPos.y = fTotalH - h;
            // The height is clamped to 0 so the model never sinks below its base, and landing
            // enters GetUp.
            if (vPos.y < 0)
            {
                vPos.y = 0;
                m_aModelComponent.ModelLocalPosition = vPos;
                MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown);
                MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_GetUp);
            }
            else
            {
                m_aModelComponent.ModelLocalPosition = vPos;
            }
        }

        /// <summary>
        /// "floated03" plays for a living sprite and "floated04" for a dead one, then a one-shot
        /// timer waits for the stand-up time.
        /// </summary>
        private void OnFloatingFinish(CSpriteStatusMechanism.T_SpriteSecondaryStatus eStatus, params object[] arrParam)
        {
            TimeCallBack.StopAllSelf(m_aFloatDownTimer);
            if (MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                m_aModelComponent.AnimatorPlay("floated03");
            }
            else
            {
                m_aModelComponent.AnimatorPlay("floated04");
            }
            // The wait is 0 when no config is found, so GetUp finishes at the next timer callback.
            float overTime = 0;
            GameConfigData aGameConfig = GameConfigData.Get();
            if (aGameConfig != null)
            {
                if (SpriteType == ESpriteType.Monster)
                {
                    // Monsters use their own standup_time and every other type uses
                    // role_standup_time, both divided by 1000: 1500 gives 1.5 s.
                    CMonsterSprite aMonster = this as CMonsterSprite;
                    overTime = aMonster.DataMonster.standup_time / 1000f;
                }
                else
                {
                    overTime = aGameConfig.role_standup_time / 1000f;
                }
            }

            TimeCallBack.BeginForNormalCallBack(m_aFloatGetUpTimer, overTime, OnGetUpFinish);
        }

        /// <summary>
        /// All three float states are left together, so the chain ends cleanly even if it was
        /// entered part-way.
        /// </summary>
        private void OnGetUpFinish(object iTarget)
        {
            TimeCallBack.StopAllSelf(m_aFloatGetUpTimer);
            MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatUp);
            MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_FloatDown);
            MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_GetUp);
            if (MechStatus.Status != CSpriteStatusMechanism.T_SpriteStatus.E_Dead && m_aModelComponent != null)
            {
                m_aModelComponent.AnimatorPlay("stand", true);
            }
        }

        #region 瞬移移动
        /// <summary>
        /// Glides the sprite from the message's source to its target at a constant speed; a missing
        /// message, a speed of 0 or less, or zero distance leaves the motion unscheduled.
        /// </summary>
        private void OnStartEffectMoveStatus(CSpriteStatusMechanism.T_SpriteSecondaryStatus eStatus, params object[] arrParam)
        {
            if (arrParam == null || arrParam.Length == 0)
            {
                return;
            }

            BEffectMovePosMsg155 tMsg = (BEffectMovePosMsg155)arrParam[0];
            if(tMsg.speed <= 0f)
            {
                return;
            }

            // Server x,y map to Unity x,z before the world conversion, as in the float movement.
            v3EffectMoveTo.x = tMsg.targetPos.x;
            v3EffectMoveTo.z = tMsg.targetPos.y;
            v3EffectMoveTo = m_iMoudlePlay.World.GetUnityPosByServer(v3EffectMoveTo);

            v3EffectMoveFrom.x = tMsg.srcPos.x;
            v3EffectMoveFrom.z = tMsg.srcPos.y;
            v3EffectMoveFrom = m_iMoudlePlay.World.GetUnityPosByServer(v3EffectMoveFrom);

            float fDis = Vector3.Distance(v3EffectMoveFrom, v3EffectMoveTo);
            if(fDis<=0)
            {
                return;
            }

            // Duration is distance divided by speed: 6 units at speed 3 takes 2 s.
            float fNeedTime = fDis/tMsg.speed;

            TimeCallBack.StopAllSelf(m_aEffectMoveTimer);
            // The per-frame factor callback and the end callback share one timer, so stopping it
            // cancels both.
            TimeCallBack.BeginForFactorCallBack(m_aEffectMoveTimer, fNeedTime, OnEffectMove);
            TimeCallBack.BeginForNormalCallBack(m_aEffectMoveTimer, fNeedTime, OnEndEffectMove);
        }

        /// <summary>
        /// Ends the glide by leaving EffectMove; the position itself is not snapped to the target
        /// here.
        /// </summary>
        private void OnEndEffectMove(object iTarget)
        {
            MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_EffectMove);

            Vector3 posNow = CEngineTools.GetScenePos(ModelTransform.position, false);

            Vector3.Distance(v3EffectMoveTo, posNow);
        }

        private Vector3 v3EffectMoveFrom = Vector3.zero;
        private Vector3 v3EffectMoveTo = Vector3.zero;

        /// <summary>
        /// Stopped before each new glide and in Destroy.
        /// </summary>
        public TimeCallBack.Timer m_aEffectMoveTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Only roam sprites move here, through their controller's position; for any other sprite
        /// the factor updates do nothing.
        /// </summary>
        private void OnEffectMove(object iTarget, float fFactor)
        {
            CRoamSprite iCRoamSprite = this as CRoamSprite;
            if (iCRoamSprite == null)
            {
                return;
            }

            // Linear interpolation: factor 0.25 gives 75% of the source plus 25% of the target.
            Vector3 oriPos = v3EffectMoveFrom * (1f - fFactor) + v3EffectMoveTo * fFactor;

            // The interpolated point is passed through GetScenePos so the sprite stays on the
            // scene surface while gliding.
            oriPos = RENLABEX.Engine.CEngineTools.GetScenePos(oriPos, false);

            iCRoamSprite.Controller.Position = oriPos;


        }

        #endregion

      
        #endregion

        /// <summary>
        /// Plays a spawn motion from vecStart to vecEnd over fBornTime; OnDropEnd and _fGravity are
        /// used only by the drop parabola, and unknown types do nothing.
        /// </summary>
        public void BornResolve(ESpriteBornType eType, Vector3 vecStart, Vector3 vecEnd, float fBornTime, 
                    ActionBase.ActionFinishGameObjectCallBackDelegate OnDropEnd = null,float _fGravity = 0f)
        {
            switch(eType)
            {
                case ESpriteBornType.E_SpriteBornType_Liner:
                    ActionSpritePositionFromTo.Begin(this, fBornTime, vecStart, vecEnd, 0f, ActionEngine.Method.Linear, null);
                break;

                case ESpriteBornType.E_SpriteBornType_Parabola:
                    ActionSpriteParabola.Begin(this, fBornTime, vecStart, vecEnd, 20f, null);
                break;

                case ESpriteBornType.E_SpriteBornType_DropParabola:
                    // A _fGravity equal to 0 falls back to 60; the plain parabola always uses 20.
                    ActionSpriteParabola.Begin(this, fBornTime, vecStart, vecEnd, CTools.GetEquals(_fGravity, 0f) ? 60f : _fGravity, OnDropEnd);
                    LookAt(vecEnd);
                    // While dropping, the sprite faces its landing point and rotates toward an x
                    // angle of 360*6, 2160 degrees, over the same duration.
                    ActionSpriteRotateTo.Begin(this, fBornTime, new Vector3(360 * 6, 0, 0));
                break;
            }
        }

        private void BornEnd(GameObject go)
        {
            MechStatus.ChangeState(CSpriteStatusMechanism.T_SpriteStatus.E_Active);
        }

        /// <summary>
        /// The base returns false no matter what CanBeSelect says.
        /// </summary>
        public virtual Boolean CanSelect()
        {
            return false;
        }

        /// <summary>
        /// Virtual, so IsAntagonismByOwn uses a subclass's relation logic on both sprites.
        /// </summary>
        public virtual E_BattleRelation GetBattleRelation()
        {
            return BattleRelation;
        }

        /// <summary>
        /// The base has no common config and returns null.
        /// </summary>
        public virtual SpriteCommonConfig GetCommonConfig()
        {
            return null;
        }

        /// <summary>
        /// Used by ApplyShdow; the base gives None, so no shadow unless overridden.
        /// </summary>
        protected virtual ShadowManager.E_ShdowType ShadowType()
        {
            return ShadowManager.E_ShdowType.None;
        }

        public virtual SkillRelatedType SelfRelated()
        {
            return SkillRelatedType.None;
        }

        /// <summary>
        /// True for the local sprite or for any SelfRelated value other than None.
        /// </summary>
        public bool IsSelfRelated()
        {
            return (BeSelf() || SelfRelated() != SkillRelatedType.None);
        }

        /// <summary>
        /// A null target, a neutral own relation, or equal relations give false; Enemy against a
        /// neutral target gives true.
        /// </summary>
        public virtual bool IsAntagonismByOwn(CSprite aAimSprite)
        {
            if (aAimSprite == null)
            {
                return false;
            }

            if (GetBattleRelation() == E_BattleRelation.Neutrality)
            {
                return false;
            }

            if (GetBattleRelation() == aAimSprite.GetBattleRelation())
            {
                return false;
            }

            return true;
        }

        #region Component Info

        /// <summary>
        /// Reads zero and ignores writes while there is no model component, so it can be called
        /// before Create without failing.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.Position : Vector3.zero;
            }
            set
            {
                if (m_aModelComponent != null)
                {
                    m_aModelComponent.Position = value;
                }
            }
        }

        public Transform TransRoot
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.TransRoot : null;
            }
        }

        public Vector3 EularAngle
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.EularAngle : Vector3.zero;
            }

            set
            {
                if (m_aModelComponent != null)
                {
                    m_aModelComponent.EularAngle = value;
                }
            }
        }

        public Vector3 WorldEularAngle
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.WorldEularAngle : Vector3.zero;
            }

            set
            {
                if (m_aModelComponent != null)
                {
                    m_aModelComponent.WorldEularAngle = value;
                }
            }
        }

        public Vector3 TransForward
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.TransForward : Vector3.zero;
            }
        }

        public Vector3 TransEularRotate
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.TransEularRotate : Vector3.zero;
            }
        }

        public Transform ModelTransform
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.ModelTransform : null;
            }
        }

        /// <summary>
        /// With no model component this reads Vector3.zero, not Vector3.one.
        /// </summary>
        public Vector3 TransScale
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.TransScale : Vector3.zero;
            }
            set
            {
                if (m_aModelComponent != null)
                {
                    m_aModelComponent.TransScale = value;
                }
            }
        }

        public Quaternion TransRotation
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.TransRotation : Quaternion.identity;
            }
            set
            {
                if (m_aModelComponent != null)
                {
                    m_aModelComponent.TransRotation = value;
                }
            }
        }

        public void SetRotate(Vector3 v3Rotate)
        {
            if (m_aModelComponent != null)
            {
                m_aModelComponent.SetRotate(v3Rotate);
            }
        }

        public void LookAt(Vector3 v3Pos)
        {
            if (m_aModelComponent != null)
            {
                m_aModelComponent.LookAt(v3Pos);
            }
        }

        public void LookAtEulerAll(Vector3 v3Pos)
        {
            if (m_aModelComponent != null)
            {
                m_aModelComponent.LookAtEulerAll(v3Pos);
            }
        }

        /// <summary>
        /// Reads the model's local offset, which the float callbacks move in y; it is zero without
        /// a component.
        /// </summary>
        public Vector3 ModelLocalPosition
        {
            get
            {
                return m_aModelComponent != null ? m_aModelComponent.ModelLocalPosition : Vector3.zero;
            }
        }

        /// <summary>
        /// The scale last set by a size buff, or one after such a buff is deleted.
        /// </summary>
        public Vector3 vSpriteModelScale
        {
            get { return m_vSpriteModelScale; }
        }
        private Vector3 m_vSpriteModelScale = Vector3.one;

        /// <summary>
        /// Created on the first ctype 1 buff; it maps buff ids to the speed helpers that DeleteBuff
        /// releases.
        /// </summary>
        private Dictionary<int, AnimationSpeedHelper> m_dictBuffAnimatorControl;

        /// <summary>
        /// Returns the live list, not a copy, so outside changes bypass the events and effects that
        /// AddOrUpdateBuff and DeleteBuff apply.
        /// </summary>
        public List<CBuffData> BuffList
        {
            get { return m_ltBuffData; }
        }
        #endregion

        /// <summary>
        /// Material buffs in the order they were added; the last entry is the material DeleteBuff
        /// reapplies.
        /// </summary>
        private List<CBuffData> m_queueBuffChangeMatrial = new List<CBuffData>();
    }

}
