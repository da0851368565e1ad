/*
 * Drives a flying pickup effect from its spawn point to a target sprite, then announces the
 * picked-up item and removes itself. Create starts a repeating timer that calls Update(object);
 * each tick adds acceleration to the speed and moves the sprite toward a point above the target.
 * On arrival it plays the template's pick effect and sound, shows the notice, and destroys itself.
 * If the target dies or is destroyed first, it shows the notice and destroys itself with no effect
 * or sound. Every live instance sits in a static list so ClearAll can destroy them all at once.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CEffectSprite : CSprite
    {

        public delegate void DelegateEffectSpritePlayOver(CEffectSprite iEffect);
        public static event DelegateEffectSpritePlayOver EventEffectSpritePlayOver = null;
        /// <summary>
        /// Holds every effect between Create and Destroy, so ClearAll can reach instances that
        /// nothing else refers to.
        /// </summary>
        static List<CEffectSprite> static_effects = new List<CEffectSprite>();
        public static void ClearAll()
        {
            // Walks backwards because each Destroy removes its own entry from static_effects while
            // the loop is still running.
            for (int i = static_effects.Count - 1; i >= 0; i--)
            {
                if (static_effects[i] != null)
                {
                    static_effects[i].Destroy();
                }
            }
        }
        private const float const_fAcceleration = 10f;
        bool m_bUpdateMove = true;
        CSprite m_aTargetSprite = null;
        /// <summary>
        /// Aim offset added to the target's position: straight up by the height of the target's
        /// body collider, taken once in Create.
        /// </summary>
        Vector3 m_v3Body = Vector3.zero;
        private float m_fSpeed;
        private int m_nLastTime;
        private int m_nCount = 0;
        public int Count { get { return m_nCount; } set { m_nCount = value; } }
        RENLABEX.Data.DropItemData m_aTemplateData;
        public RENLABEX.Data.DropItemData TemplateData { get { return m_aTemplateData; } set { m_aTemplateData = value; } }
        RENLABEX.Data.ItemBaseData m_aTempItem;
        public RENLABEX.Data.ItemBaseData TargetItemTemplateData { get { return m_aTempItem; } set { m_aTempItem = value; } }
        CItemBaseInfo m_aItemInfo = null;
        /// <summary>
        /// Looks up the antique info again by EquipId on every read while a play module exists;
        /// otherwise returns the last cached value, which may be null.
        /// </summary>
        public CItemBaseInfo TargetItemTempInfo { get { if (m_iMoudlePlay != null) { m_aItemInfo = m_iMoudlePlay.ItemLogic.GetAntiqueItemInfo(EquipId); }  return m_aItemInfo;} }
        string m_strEquipId;
        public string EquipId { get { return m_strEquipId; } set { m_strEquipId = value; } }
        public override PublicConst.E_Layer SpriteLayer
        {
            get
            {
                return PublicConst.E_Layer.Layer_Default;
            }
        }
        public override CSprite.ESpriteType SpriteType
        {
            get
            {
                return CSprite.ESpriteType.EffectSprite;
            }
        }
        public CEffectSprite(CMoudlePlay aMoudlePlay) : base(aMoudlePlay)
        {

        }
        public void Create(int nSpriteId, CSprite aTargetSprite)
        {
            // The base sprite is created before the target check, so a null target still gets a
            // full Destroy.
            Create(nSpriteId, false);
            if (aTargetSprite == null)
            {
                Destroy();
                return;
            }
            m_aTargetSprite = aTargetSprite;
            m_v3Body = new Vector3(0, aTargetSprite.ModelComponent.GetBodyColliderSize().y, 0);
            m_nLastTime = CTools.TickCount();
            // Movement runs from this repeating timer and not from the frame Update override;
            // Destroy stops the timer through StopAllSelf.
            TimeCallBack.BeginForNormalCallBack(this, 0, new TimeCallBack.DelegateNormalCallBack(Update), TimeCallBack.E_Style.E_Style_Repeat);
            if (ModelTransform) 
            {
                // The model is hidden until OnBodyLoaded shows it again.
                ModelTransform.gameObject.SetActive(false);
            }
            static_effects.Add(this);
        }
        public override void Update(float fDeltaTime, int _UpdateType = 0)
        {
            base.Update(fDeltaTime, _UpdateType);
        }
        public void Update(object iTarget)
        {
            // Elapsed time comes from the tick counter in milliseconds and is converted to seconds
            // below. For example, a 100 ms gap gives 0.1 s, which raises the speed by 1.0.
            float nDelta = CTools.TickCount() - m_nLastTime;
            m_nLastTime = CTools.TickCount();
            nDelta = nDelta / 1000.0f;
            if(m_bUpdateMove)
            {
                m_fSpeed += nDelta * const_fAcceleration;
                if (m_aTargetSprite != null)
                {
                    if(m_aTargetSprite.IsDestroy || m_aTargetSprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
                    {
                        ShowItemGetNotice();
                        Destroy();
                        return;
                    }
                    Vector3 v3TargetPos = m_aTargetSprite.Position + m_v3Body;
                    // Step length for this tick. If it exceeds the remaining distance, the sprite
                    // snaps to the target instead of overshooting.
                    float s = m_fSpeed * nDelta;
                    if (s > Vector3.Distance(Position, v3TargetPos))
                    {
                        Position = v3TargetPos;
                        if(TemplateData != null)
                        {
                            if (m_aTargetSprite.ModelComponent != null && TemplateData.pick_effect_id != null)
                            {
                                m_aTargetSprite.ModelComponent.AddArtEffect(TemplateData.pick_effect_id);
                            }
                            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.AudioPlay != null && TemplateData.pick_audio_id != null)
                            {
                                m_iMoudlePlay.World.AudioPlay.Play(TemplateData.pick_audio_id, CLogicAudioPlay.AudioType.Effect);
                            }
                        }

                        ShowItemGetNotice();

                        this.Destroy();
                        return;
                    }
                    else
                    {
                        // Otherwise it moves exactly s units along the unit direction to the
                        // target and turns to face it.
                        Vector3 t_V = v3TargetPos - Position;
                        Vector3 V = t_V.normalized * s;
                        Position += V;
                        LookAtEulerAll(v3TargetPos);
                    }
                }
                else
                {
                    Destroy();
                    return;
                }
            }
        }

        public void ShowItemGetNotice()
        {
            // The template name takes priority. Only when it is empty does an antique item fall
            // back to the name from its looked-up info. If no name is found, no notice is shown.
            if(TargetItemTemplateData != null)
            {
                if (!string.IsNullOrEmpty(TargetItemTemplateData.name))
                {
                    string strName = RENLABEX.Data.TxtData.GetItemNameFormatedByQuality(TargetItemTemplateData.quality, TargetItemTemplateData.name);
                    // The formatted text takes the quality-styled item name as its first argument
                    // and Count as its second.
                    m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090229), strName, Count));
                }
                else if (TargetItemTemplateData.type == (int)ItemType.Antique)
                {
                    string strName = null;
                    CAntiqueItemInfo info = TargetItemTempInfo as CAntiqueItemInfo;
                    if (info != null)
                    {
                        strName = RENLABEX.Data.TxtData.GetItemNameFormatedByQuality(TargetItemTemplateData.quality, info.GetName());
                    }
                    if (!string.IsNullOrEmpty(strName))
                    {
                        m_iMoudlePlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090229), strName, Count));
                    }
                }
            }
        }

        public override void Destroy()
        {
            // The event is raised before any field is cleared, so handlers can still read Count
            // and the target.
            if (EventEffectSpritePlayOver != null)
            {
                EventEffectSpritePlayOver(this);
            }
            m_aTargetSprite = null;
            m_fSpeed = 0;
            m_bUpdateMove = true;
            m_v3Body = Vector3.zero;
            m_nLastTime = 0;
            m_nCount = 0;
            m_aTemplateData = null;
            m_bUpdateMove = false;
            // Cancels the repeating movement timer started in Create, so Update(object) is not
            // called on a destroyed sprite.
            TimeCallBack.StopAllSelf(this);
            static_effects.Remove(this);
            base.Destroy();
        }

        //模型加载完成
        protected override void OnBodyLoaded()
        {
            // Makes the model visible once its body has loaded; Create hid it.
            base.OnBodyLoaded();
            if (ModelTransform)
            {
                ModelTransform.gameObject.SetActive(true);
            }
        }
    }
}
