/*
 * Wraps one CSpriteModel for an actor and passes transform, effect, attachment, collider, shader,
 * visibility and layer calls through to it, most of them doing nothing or returning a default when
 * the model is null. The constructor creates the model and, optionally, a SpriteAnimatorComponent
 * that all Animator* and speed methods pass calls to. Avatar loading is tracked in
 * m_eDelayLoadState. ChangeAvatar or ApplyAvatar puts it in E_Wait, ApplyAvatarImmediate moves it
 * to E_Loading, and either the model's finish callback, an existing body or AvatarTimeOut ends it
 * in E_Finish. Scaling runs through a single timer that is reused, and the teaching helpers hook
 * into EventBodyLoaded.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class SpriteModelComponent : ComponentBase
    {
        public enum E_DelayLoadState
        {
            E_None,
            E_Wait,
            E_Loading,
            E_Finish
        }
        public delegate void DelegateBodyLoaded();//模型加载的delegate

        /// <summary>
        /// Called from OnModelFinish after the state becomes E_Finish and the animator has been
        /// reset, so handlers can play animations on the newly loaded body; TeachEventBodyLoaded is
        /// one such handler.
        /// </summary>
        public DelegateBodyLoaded EventBodyLoaded;

        private CSpriteModel m_iModel = null;
        private SpriteAnimatorComponent m_aAnimator = null;
        /// <summary>
        /// The speed helper callers treat as current; RemoveCurAnimatorSpeed falls back to the
        /// backup below.
        /// </summary>
        private AnimationSpeedHelper m_aCurAnimationSpeed = null;
        /// <summary>
        /// The base speed helper (speed 1.0, priority 0) made in the constructor;
        /// RemoveCurAnimatorSpeed never removes it, so the animator always keeps this base entry.
        /// </summary>
        private AnimationSpeedHelper m_aCurAnimationSpeedBackup = null;
        private CAvatar m_aAvatar = null;
        /// <summary>
        /// Set only by ApplyAvatarImmediate and cleared by ClearAvartar; ClearAvartar asks the
        /// model to clear its avatar only when this is true.
        /// </summary>
        private bool m_LoadStated;//资源是否开始加载
        /// <summary>
        /// Tick count taken when ApplyAvatarImmediate starts; it stays 0 until the first call, so
        /// NElapsed equals the raw tick count before any avatar load.
        /// </summary>
        private int m_nChangeAvatarBeginTime = 0;

        /// <summary>
        /// Starts in E_Wait, so a new component reports it is waiting for an avatar even before one
        /// is assigned.
        /// </summary>
        private E_DelayLoadState m_eDelayLoadState = E_DelayLoadState.E_Wait;
        public E_DelayLoadState ELoadAwatarState { get { return m_eDelayLoadState; } }

        /// <summary>
        /// One timer shared by every ScaleSpriteModel call, so a new scale call can stop the one
        /// still running.
        /// </summary>
        private TimeCallBack.Timer m_aScaleModelTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Makes sure the teaching effect is added only once, even when the body-loaded event fires
        /// again. EndTeachingEvent and Destroy clear it.
        /// </summary>
        bool isHaveTheEffert = false;
        public override int GetLevel()
        {
            return 0;//此组件等级设置为最低
        }

        /// <summary>
        /// The model is created inside the constructor. With bSupportCacheAnimator false,
        /// m_aAnimator stays null, and every Animator* forwarder will then throw.
        /// </summary>
        public SpriteModelComponent(CActor aActor, string strName, bool bResident, int nLayer, ResourceManager.E_ResourceTag eTag, ResourceManager.E_LoadPRI pri = ResourceManager.E_LoadPRI.Default, bool bSupportCacheAnimator = true)
            : base(aActor)
        {
            // The actor is cast with as, so an actor that is not a CSprite reaches the model as
            // null.
            m_iModel = new CSpriteModel(aActor as CSprite);
            m_iModel.ResourceTag = eTag;
            // Subscribed before Create, so the callback is in place even if the model finishes
            // during Create itself.
            m_iModel.EventOnModelFinish += OnModelFinish;
            m_iModel.Create(strName, bResident, nLayer, false, false);
            if (bSupportCacheAnimator)
            {
                m_aAnimator = new SpriteAnimatorComponent(aActor, this);
                aActor.AddComponent(m_aAnimator);
                // Registers the base speed of 1.0 at priority 0 with the new animator and keeps it
                // as both the current and the backup helper.
                m_aCurAnimationSpeed = AnimatorSpeed(1.0f, 0);
                m_aCurAnimationSpeedBackup = m_aCurAnimationSpeed;
            }
            isHaveTheEffert = false;
        }

        public void ApplyShadow(ShadowManager.E_ShdowType eType)
        {
            if (m_iModel != null)
                m_iModel.ApplyShadow(eType);
        }

        private void OnModelFinish()
        {
            // Reached once the model finishes loading, whatever the state was, including E_Loading
            // from ApplyAvatarImmediate.
            m_eDelayLoadState = E_DelayLoadState.E_Finish;
            if (m_aAnimator != null)
            {
                // The animator is reset before subscribers run, and the stiff trigger is cleared,
                // so handlers start from a fresh animator state on the new body.
                m_aAnimator.ResetAnimator();
                m_aAnimator.AnimatorResetTrigger("stiff");
            }
            if (EventBodyLoaded != null)
            {
                EventBodyLoaded();
            }
        }

        public override ComponentType GetComponentType()
        {
            return ComponentType.SpriteModel;
        }

        #region Animator

        public SpriteAnimatorComponent Animator { get { return m_aAnimator; } }

        public void AnimatorSetFloat(string strKey, float fValue)
        {
            m_aAnimator.AnimatorSetFloat(strKey, fValue);
        }

        public void AnimatorSetInt(string strKey, int nValue)
        {
            m_aAnimator.AnimatorSetInt(strKey, nValue);
        }

        public void AnimatorPlay(string strName, bool bStore = false)
        {
            m_aAnimator.AnimatorPlay(strName, bStore);
        }

        public void AnimatorSetTrigger(string strKey)
        {
            m_aAnimator.AnimatorSetTrigger(strKey);
        }

        public void AnimatorResetTrigger(string strKey)
        {
            m_aAnimator.AnimatorResetTrigger(strKey);
        }

        /// <summary>
        /// 设置Animator参数
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="bValue"></param>
        public void AnimatorSetBool(string strKey, bool bValue)
        {
            m_aAnimator.AnimatorSetBool(strKey, bValue);
        }

        /// <summary>
        /// 播放动作一帧
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="bStore"></param>
        public void AnimatorPlayLastFrame(string strName, bool bStore = false)
        {
            m_aAnimator.AnimatorPlayLastFrame(strName, bStore);
        }

        /// <summary>
        /// 播放动作一帧 通过配置表中给出的进度数
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="fTimePoint"></param>
        public void AnimatorPlaySomeFrameForTimePoint(string strName, float fTimePoint)
        {
            m_aAnimator.AnimatorPlaySomeFrameForTimePoint(strName, fTimePoint);
        }

        #endregion

        #region AnimationSpeed管理

        /// <summary>
        /// 获得一个速度帮助对象
        /// </summary>
        /// <param name="fSpeed"></param>
        /// <param name="nPriority"></param>
        /// <returns></returns>
        public AnimationSpeedHelper AnimatorSpeed(float fSpeed, int nPriority)
        {
            // Each call adds a new helper to the animator, and the caller must keep it, or its
            // Index, to remove it later with RemoveAnimatorSpeed.
            return m_aAnimator.AnimatorSpeed(fSpeed, nPriority);
        }

        /// <summary>
        /// 当前速度对象
        /// </summary>
        public AnimationSpeedHelper CurAnimationSpeed { get { return m_aCurAnimationSpeed; } }

        /// <summary>
        /// 设置当前动画速度
        /// </summary>
        /// <param name="fSpeed"></param>
        /// <param name="nPriority"></param>
        public void SetCurrentAnimatorSpeed(float fSpeed, int nPriority)
        {
            // Replaces the current reference without removing the previous helper, which stays in
            // the animator until RemoveAnimatorSpeed is called with its Index.
            m_aCurAnimationSpeed = m_aAnimator.AnimatorSpeed(fSpeed, nPriority);
        }

        /// <summary>
        /// 移除当前动画速度
        /// </summary>
        /// <param name="nIndex"></param>
        public void RemoveCurAnimatorSpeed()
        {
            // The base backup helper is skipped here so it stays registered. Any other current
            // helper is removed by its Index. Without an animator, both fields are null and the
            // condition is false.
            if (m_aCurAnimationSpeed != null && m_aCurAnimationSpeed != m_aCurAnimationSpeedBackup)
            {
                m_aAnimator.RemoveAnimatorSpeed(m_aCurAnimationSpeed.Index);
                m_aCurAnimationSpeed = null;
            }
            // The current reference always ends up on the base helper, for example back at speed
            // 1.0 after a temporary speed was set through SetCurrentAnimatorSpeed.
            m_aCurAnimationSpeed = m_aCurAnimationSpeedBackup;
        }

        /// <summary>
        /// 移除当前动画速度
        /// </summary>
        /// <param name="nIndex"></param>
        public void RemoveAnimatorSpeed(int nIndex)
        {
            m_aAnimator.RemoveAnimatorSpeed(nIndex);
        }

        #endregion

        #region Transform

        /// <summary>
        /// 设置和获得全局的Position
        /// 只适用于组件的root节点
        /// </summary>
        public Vector3 Position
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.Position;
                // With no model this returns a fixed vector with -99999 on every axis, not
                // Vector3.zero as the other getters here do, so it cannot be mixed up with a real
                // position at the origin.
                return new Vector3(-99999.0f, -99999.0f, -99999.0f);
            }
            set
            {
                if (m_iModel != null)
                    m_iModel.Position = value;
            }
        }

        /// <summary>
        /// 获得ModelLoader的Transform
        /// </summary>
        public Transform TransRoot
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.TransRoot;
                return null;
            }
        }

        /// <summary>
        /// 设置和获得全局的EularAngle
        /// 只适用于组件的root节点
        /// </summary>
        public Vector3 EularAngle
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.EularAngle;
                return Vector3.zero;
            }
            set
            {
                if (m_iModel != null)
                    m_iModel.EularAngle = value;
            }
        }

        public Vector3 WorldEularAngle
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.WorldEularAngle;
                return Vector3.zero;
            }
            set
            {
                if (m_iModel != null)
                    m_iModel.WorldEularAngle = value;
            }
        }

        /// <summary>
        /// 获得Transform的正面前向量
        /// </summary>
        public Vector3 TransForward
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.TransForward;
                return Vector3.zero;
            }
        }

        /// <summary>
        /// 获得Transform的旋转角度
        /// </summary>
        public Vector3 TransEularRotate
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.TransEularRotate;
                return Vector3.zero;
            }
        }

        /// <summary>
        /// 获得模型动作帧的Transform
        /// </summary>
        public Transform ModelTransform
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.ModelTransform;
                return null;
            }
        }

        public CSpriteModel Model
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel;
                return null;
            }
        }

        /// <summary>
        /// 设置和获得SpriteModel的Transform的Scale
        /// </summary>
        public Vector3 TransScale
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.TransScale;
                return Vector3.zero;
            }
            set
            {
                if (m_iModel != null)
                    m_iModel.TransScale = value;
            }
        }

        public Quaternion TransRotation
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.TransRotation;
                return Quaternion.identity;
            }
            set
            {
                if (m_iModel != null)
                    m_iModel.TransRotation = value;
            }
        }

        public void SetRotate(Vector3 v3Rotate)
        {
            if (m_iModel != null)
                m_iModel.SetRotate(v3Rotate);
        }

        /// <summary>
        /// 朝向计算
        /// </summary>
        /// <param name="v3Pos"></param>
        public void LookAt(Vector3 v3Pos)
        {
            if (m_iModel != null)
                m_iModel.LookAt(v3Pos);
        }

        /// <summary>
        /// TransRoot情况下使用
        /// </summary>
        /// <param name="v3Pos"></param>
        public void LookAtEulerAll(Vector3 v3Pos)
        {
            if (m_iModel != null)
                m_iModel.LookAtAllEuler(v3Pos);
        }

        public Vector3 ModelLocalPosition
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.ModelLocalPosition;
                return Vector3.zero;
            }
            set
            {
                if (m_iModel != null)
                    m_iModel.ModelLocalPosition = value;
            }
        }

        #endregion

        public bool HaveBody
        {
            get
            {
                // False when the model is null. ApplyAvatarImmediate reads this right after the
                // avatar change to decide whether loading is already finished.
                return m_iModel != null && m_iModel.HaveBody;
            }
        }

        #region Folder
        /// <summary>
        /// 更换文件夹，运行时请务必正确调用2次
        /// 1：旧文件夹隔离：Isolate
        /// 2：新文件夹重新绘制
        /// </summary>
        /// <param name="nLayer"></param>
        public void ChangeLayer(int nLayer)
        {
            if (m_iModel != null)
                m_iModel.ChangeLayer(nLayer);
        }

        /// <summary>
        /// 改变文件夹
        /// </summary>
        public void Isolate()
        {
            if (m_iModel != null)
                m_iModel.Isolate();
        }

        /// <summary>
        /// 回归文件夹
        /// </summary>
        public void Fit()
        {
            if (m_iModel != null)
                m_iModel.Fit();
        }

        public void RootFitTo(Transform transParent, bool bResetData)
        {
            if (m_iModel != null)
                m_iModel.RootFitTo(transParent, bResetData);
        }
        #endregion

        #region Effect

        /// <summary>
        /// 添加特效 默认挂点到surface
        /// </summary>
        /// <param name="strEffectPath"></param>
        /// <param name="nTag"></param>
        public void AddArtEffect(string strEffectPath, int nTag = 0, Vector3 v3Angle = new Vector3(), bool bUnNeedLoadRes = false)
        {
            // A null or empty path is ignored before the model is checked; DelArtEffect does the
            // same.
            if (string.IsNullOrEmpty(strEffectPath))
                return;
            if (m_iModel != null)
                m_iModel.AddArtEffect(strEffectPath, nTag, v3Angle, bUnNeedLoadRes);
        }

        /// <summary>
        /// 根据tag删除特效
        /// </summary>
        /// <param name="nTag"></param>
        public void DelEffectsByTag(int nTag)
        {
            if (m_iModel != null)
                m_iModel.DelEffectsByTag(nTag);
        }

        /// <summary>
        /// 删除artEffect
        /// </summary>
        /// <param name="strEffectPath"></param>
        public void DelArtEffect(string strEffectPath)
        {
            if (string.IsNullOrEmpty(strEffectPath))
                return;
            if (m_iModel != null)
                m_iModel.DelArtEffect(strEffectPath);
        }

        /// <summary>
        /// 删除所有特效
        /// </summary>
        public void ClearEffect()
        {
            if (m_iModel != null)
                m_iModel.ClearEffect();
        }

        /// <summary>
        /// 刷新位置，跟随动画帧走
        /// </summary>
        /// <param name="strPath"></param>
        public void ArtEffectRefreshPosition(string strPath)
        {
            if (m_iModel != null)
                m_iModel.ArtEffectRebind(strPath);
        }

        #endregion

        #region Event

        public AniEventProxyBase AniEffectEvt
        {
            get
            {
                if (m_iModel != null)
                    return m_iModel.AniEffectEvt;
                return null;
            }
        }
        #endregion

        #region Attachment

        /// <summary>
        /// 获得挂点
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public List<GameObject> GetAttachments(TAttachmentType eType)
        {
            if (m_iModel == null)
                return null;
            return m_iModel.GetAttachments(eType);
        }

        /// <summary>
        /// 获得挂点
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public Transform GetAttachment(TAttachmentType eType)
        {
            if (m_iModel == null)
                return null;
            return m_iModel.GetAttachment(eType);
        }

        #endregion

        #region Avatar

        public CAvatar Avatar
        {
            get { return m_aAvatar; }
            set { m_aAvatar = value; }
        }

        public bool LoadStated
        {
            get { return this.m_LoadStated; }
        }

        public virtual void ChangeAvatar(CAvatar aAvatar)
        {
            // Passing null leaves the state at E_None, because ApplyAvatar returns early; with a
            // non-null avatar ApplyAvatar moves it on to E_Wait.
            m_eDelayLoadState = E_DelayLoadState.E_None;
            m_aAvatar = aAvatar;
            ApplyAvatar();
        }

        public void ApplyAvatar()
        {
            if (m_aAvatar == null)
                return;
            m_eDelayLoadState = E_DelayLoadState.E_Wait;
            // Only mount, pet, effect and follow-pet actors load straight away. For any other
            // actor the state stays E_Wait until ApplyAvatarImmediate is called.
            if (this.Actor is CMountSprite || this.Actor is CPetSprite || this.Actor is CEffectSprite || this.Actor is CFollowPetSprite)
                ApplyAvatarImmediate();
        }

        /// <summary>
        /// 加脚印特效
        /// </summary>
        /// <param name="nFootMarkId"></param>
        public void AddFootMarkEffect(int nFootMarkId)
        {
            // The model is passed as it is, without the null check that most other members here
            // make.
            CTools.AddFootMarkEffect(m_iModel, nFootMarkId);
        }

        /// <summary>
        /// 移除脚印特效
        /// </summary>
        /// <param name="nFootMarkId"></param>
        public void RemoveFootMarkEffect(int nFootMarkId)
        {
            CTools.RemoveFootMarkEffect(m_iModel, nFootMarkId);
        }

        /// <summary>
        /// 从换装开始到现在的时间
        /// </summary>
        public int NElapsed { get { return CTools.TickCount() - m_nChangeAvatarBeginTime; } }

        /// <summary>
        /// 换装超时
        /// </summary>
        public void AvatarTimeOut()
        {
            // Forces E_Finish without waiting for the model, so anything that polls
            // ELoadAwatarState stops waiting.
            m_eDelayLoadState = E_DelayLoadState.E_Finish;
        }

        public void ApplyAvatarImmediate()
        {
            // The start time and the loaded flag are set before the avatar change, so NElapsed and
            // ClearAvartar already see this load while it is in progress.
            m_nChangeAvatarBeginTime = CTools.TickCount();
            m_LoadStated = true;
            m_eDelayLoadState = E_DelayLoadState.E_Loading;
            CAvatar.ChangeAvatar(m_iModel, m_aAvatar, CAvatar.E_AvatarApplyType.GameScene);
            // If the model already has a body after ChangeAvatar, loading is treated as done at
            // once. Otherwise the state stays E_Loading until OnModelFinish or AvatarTimeOut.
            if (HaveBody)
                m_eDelayLoadState = E_DelayLoadState.E_Finish;
        }

        public void ClearAvartar()
        {
            // Skips clearing the model's avatar when no load was started, then resets both the
            // state and the flag, so the next ApplyAvatarImmediate starts fresh.
            if (m_LoadStated && m_iModel != null)
                m_iModel.ClearAvatar();
            m_eDelayLoadState = E_DelayLoadState.E_None;
            m_LoadStated = false;
        }

        /// <summary>
        /// 设计器专用换色部件
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="nIndex"></param>
        /// <param name="v4"></param>
        public void DesignColorAvatar(E_AvatarType eType, int nIndex, float fScale, Vector4 v4)
        {
            if (m_iModel != null)
                m_iModel.DesignColorAvatar(eType, nIndex, fScale, v4, true);
        }

        /// <summary>
        /// 设置变量
        /// </summary>
        /// <param name="strVaribleName"></param>
        /// <param name="fValue"></param>
        public void SetShaderVarible(string strVaribleName, float fValue)
        {
            if (m_iModel == null)
                return;
            m_iModel.SetShaderVarible(strVaribleName, fValue);
        }

        /// <summary>
        /// 设置变量
        /// </summary>
        /// <param name="strVaribleName"></param>
        /// <param name="nValue"></param>
        public void SetShaderVarible(string strVaribleName, int nValue)
        {
            if (m_iModel == null)
                return;
            m_iModel.SetShaderVarible(strVaribleName, nValue);
        }

        /// <summary>
        /// 设置变量
        /// </summary>
        /// <param name="strVaribleName"></param>
        /// <param name="v3Value"></param>
        public void SetShaderVarible(string strVaribleName, Vector3 v3Value)
        {
            if (m_iModel == null)
                return;
            m_iModel.SetShaderVarible(strVaribleName, v3Value);
        }

        #endregion

        #region DynamicCollider

        /// <summary>
        /// 获得BodyCollider的大小
        /// </summary>
        /// <returns></returns>
        public Vector3 GetBodyColliderSize()
        {
            if (m_iModel != null)
                return m_iModel.GetBodyColliderSize();
            return Vector3.zero;
        }

        /// <summary>
        /// 创建动态Collider
        /// </summary>
        /// <param name="nColliderType">1 主角  2 怪  3掉落</param>
        /// <param name="eLayer"></param>
        /// <param name="fParams"></param>
        /// <returns></returns>
        public int CreateDynamicCollider(int nColliderType, PublicConst.E_Layer eLayer, params float[] fParams)
        {
            // Returns 0 when there is no model. Otherwise it returns the tag that
            // RemoveDynamicCollider and SetDynamicColliderEnable take, and it passes the owning
            // actor to the model.
            if (m_iModel != null)
                return m_iModel.CreateDynamicCollider(nColliderType, eLayer, Actor, fParams);
            return 0;
        }

        /// <summary>
        /// 移除动态Collider
        /// </summary>
        /// <param name="nTag"></param>
        public void RemoveDynamicCollider(int nTag)
        {
            if (m_iModel != null)
                m_iModel.RemoveDynamicCollider(nTag);
        }

        /// <summary>
        /// 设置动态Collider开关
        /// </summary>
        /// <param name="nTag"></param>
        /// <param name="bEnable"></param>
        public void SetDynamicColliderEnable(int nTag, bool bEnable)
        {
            if (m_iModel != null)
                m_iModel.SetDynamicColliderEnable(nTag, bEnable);
        }

        /// <summary>
        /// 是否有动态Collider
        /// </summary>
        /// <returns></returns>
        public bool IsHaveDynamicCollider()
        {
            return m_iModel != null && m_iModel.IsHaveDynamicCollider();
        }

        #endregion

        #region 外层投影
        public Transform TrsProjRoot { get { if (m_iModel != null) return m_iModel.TrsProjRoot; return null; } }

        public void SetupProject(Material mat)
        {
            if (m_iModel != null)
                m_iModel.SetupProject(mat);
        }

        public void SetupProjectRot(Vector3 v3Rot)
        {
            if (m_iModel != null)
                m_iModel.SetupProjectRot(v3Rot);
        }

        public void DestoryProject()
        {
            if (m_iModel != null)
                m_iModel.DestoryProject();
        }
        #endregion

        #region SetVisible

        public void ChangeVisible(bool bVisible)
        {
            if (m_iModel != null)
                m_iModel.ChangeVisible(bVisible);
        }

        #endregion

        #region Scale

        /// <summary>
        /// 缩小/放大模型
        /// </summary>
        /// <param name="vScale">目标大小</param>
        /// <param name="fTime">送缩时间</param>
        public void ScaleSpriteModel(Vector3 vTargetScale, float fTime)
        {
            if (m_iModel != null)
            {
                // Any scale still running on the shared timer is stopped first, so only the newest
                // target drives TransScale.
                TimeCallBack.StopAllSelf(m_aScaleModelTimer);
                // The start scale is captured once, when the call is made, and each tick
                // interpolates from it and not from the scale of the tick before.
                Vector3 vFrom = TransScale;
                TimeCallBack.BeginForFactorCallBack(m_aScaleModelTimer, fTime,
                    (object go, float fFactor) =>
                    {
                        //fix:G1860008-41634
                        //scale的时候有可能出现的模型已经被销毁的情况（这里的处理是因地制宜的）
                        if (m_iModel.IsDestroy)
                        {
                            TimeCallBack.StopAllSelf(m_aScaleModelTimer);
                            return;
                        }
                        // For example, scaling from (1,1,1) to (2,2,2) gives (1.5,1.5,1.5) at
                        // factor 0.5. Once the factor reaches 1 the exact target is set and the
                        // timer is stopped.
                        TransScale = Vector3.Lerp(vFrom, vTargetScale, fFactor); if (fFactor >= 1.0f)
                            TimeCallBack.StopAllSelf(m_aScaleModelTimer);
                    }, null);
            }
        }

        #endregion
        public void Destroy()
        {
            // The state is reset even without a model. The field still refers to the destroyed
            // model afterwards, so later forwarding calls go to that instance.
            m_eDelayLoadState = E_DelayLoadState.E_None;
            if (m_iModel != null)
            {
                // Clearing the flag lets the teaching effect be added again if this component is
                // used for teaching once more.
                isHaveTheEffert = false;
                m_iModel.Destroy();
            }
                
        }
        //教学事件
        public void TeachEventBodyLoaded()
        {
            // The begin action is played with bStore set to true, and the effect path comes from
            // SourceData.Dict using the configured teach_gfx key.
            AnimatorPlay(UnionConfigData.GetData().teach_action_begin, true);
            SourceData diedData = null;
            SourceData.Dict.TryGetValue(UnionConfigData.GetData().teach_gfx, out diedData);
            // If no SourceData entry is found, no effect is added and the flag stays false, so a
            // later body-loaded event can try again.
            if (diedData != null && isHaveTheEffert == false)
            {
                isHaveTheEffert = true;
                AddArtEffect(diedData.SourcePath);
            }
        }

        public void EndTeachingEvent()
        {
            AnimatorPlay(UnionConfigData.GetData().teach_action_end, true);
             // Unsubscribed here so a later reload of the body does not replay the begin action or
             // add the effect again.
             EventBodyLoaded-=TeachEventBodyLoaded;
            SourceData diedData = null;
            SourceData.Dict.TryGetValue(UnionConfigData.GetData().teach_gfx, out diedData);
            if (diedData != null)
            {
                // The flag is cleared only when the entry is found, that is, on the same condition
                // under which the effect could have been added.
                isHaveTheEffert = false;
                DelArtEffect(diedData.SourcePath);
            }
        }
    }
}
