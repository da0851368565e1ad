/*
 * Plays the effects configured in LtEvtInfo when the Animator raises animation events. OnAniEvent
 * passes each event to PlayEffect. PlayEffect collects every entry whose option type, time and
 * clip name equal the event's, notifies EvtHandle, and spawns pooled copies of the effect at each
 * matching attachment point found through the parent Attachment. Spawned copies are tracked in
 * m_ltPlaying and despawned by a timer, or by ClearEffect on destroy or despawn. Awake records
 * which clips configure HUD and feet animations; the next Update after an effect plays uses that
 * record to fire whichever of the two the clip leaves unconfigured.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Engine;
using LiteExtra;
using LiteCommon;
using LitJson;

[System.Serializable]
[UnConfuseAll]
public class AniEventProxy : AniEventProxyBase
{
    #region 定义
    /// <summary>
    /// nIndex receives the event's intParameter from PlayEffect or an E_OptionType value from
    /// TriggerHudAni. The third argument is the clip name from PlayEffect and null from
    /// TriggerHudAni.
    /// </summary>
    public delegate void HandleAniEvent(string strClipName, int nIndex, string strAttachmentAndEffectPath);

    public static Dictionary<AnimationClip, List<AniEvtRef>> m_mapAniEvent = new Dictionary<AnimationClip, List<AniEvtRef>>();

    public enum T_ANI_EVT_TEST : int
    {
        NO_TEST = 0,    // 不启动测试
        TEST    = 1,    // 启动测试
    }

    #endregion

    #region 数据定义

    // 目的是减少GC new了string[]
    private static Dictionary<string, string[]> static_div = new Dictionary<string, string[]>();

    /// <summary>
    /// Shared by every instance as the list of entries matching the current event. It holds ten
    /// entries, so at most ten LtEvtInfo entries may match one event.
    /// </summary>
    private static ST_EVT_INFO_NEW[] static_infos_tmp = new ST_EVT_INFO_NEW[10];

    /// <summary>
    /// Number of valid entries in static_infos_tmp, reset at the start of each PlayEffect call.
    /// </summary>
    private static int static_top = 0;

    /// <summary>
    /// Found lazily in FindAttachment and cached for later events.
    /// </summary>
    private LiteExtra.Attachment m_aAttachment;

    private Animator m_aAnimator;

    /// <summary>
    /// Equals the name of the OnAniEvent method, which animation events reach by function name.
    /// </summary>
    public const string EVT_FUNCTION = "OnAniEvent";

    [SerializeField]
    /// <summary>
    /// 【统一格式】 特效 挂接点 帧数 播放次数 同一格播放数量 {整数最多4个,因此4位}
    /// </summary>
    public List<ST_EVT_INFO_NEW> LtEvtInfo;

    /// <summary>
    /// Spawned effect instances still alive. Timers remove entries as they despawn them, and
    /// ClearEffect despawns whatever remains.
    /// </summary>
    public List<Transform> m_ltPlaying = new List<Transform>();

    /// <summary>
    /// Multicast: SetAniEventHandle adds to it, so adding the same handler twice makes it run twice
    /// per event.
    /// </summary>
    public HandleAniEvent EvtHandle;

    /// <summary>
    /// Per clip name, the distinct HUD and feet option types its LtEvtInfo entries use. Clips with
    /// neither type are absent, so each list holds one or two items.
    /// </summary>
    Dictionary<string, List<E_OptionType>> _haveHudAni = new Dictionary<string, List<E_OptionType>>();


    /// <summary>
    /// Clip of the last effect handled by PlayEffect; CheckPlayHudAni consumes it and clears it on
    /// the next Update.
    /// </summary>
    string strCurClip = null;

    #endregion

    void Awake()
    {
        if (null == m_aAnimator)
        {
            m_aAnimator = gameObject.GetComponent<Animator>();
        }

        // Assumes LtEvtInfo is not null. Entries of other types are ignored, and the Contains
        // check keeps each type at most once per clip.
        for (int i = 0; i < LtEvtInfo.Count; ++i)
        {
            if (!_haveHudAni.ContainsKey(LtEvtInfo[i].ClipsName))
            {
                if (LtEvtInfo[i].eType == E_OptionType.E_OptionType_FeetAnimation || LtEvtInfo[i].eType == E_OptionType.E_OptionType_HudAnimation)
                {
                    _haveHudAni[LtEvtInfo[i].ClipsName] = new List<E_OptionType>();
                    _haveHudAni[LtEvtInfo[i].ClipsName].Add(LtEvtInfo[i].eType);
                }
            }
            else
            {
                if ((LtEvtInfo[i].eType == E_OptionType.E_OptionType_FeetAnimation
                    || LtEvtInfo[i].eType == E_OptionType.E_OptionType_HudAnimation)
                    && !_haveHudAni[LtEvtInfo[i].ClipsName].Contains(LtEvtInfo[i].eType))
                {
                    _haveHudAni[LtEvtInfo[i].ClipsName].Add(LtEvtInfo[i].eType);
                }
            }
        }
    }

    public void SetAniEventHandle(HandleAniEvent evt)
    {
        EvtHandle += evt;
    }

    /// <summary>
    /// 供AnimationEventListener调用
    /// </summary>
    /// <param name="iEvt"></param>
    void OnAniEvent(AnimationEvent iEvt)
    {
        PlayEffect(iEvt);
    }

    /// <summary>
    /// Returns the HUD or feet animation the clip does not configure itself: None if it configures
    /// both, FeetAnimation if it has only HudAnimation, HudAnimation if it has only FeetAnimation,
    /// and All if it configures neither. For example, a clip whose only such entries are
    /// HudAnimation gets FeetAnimation.
    /// </summary>
    E_OptionType GetDefaultOption(string strClip)
    {
        if (_haveHudAni.ContainsKey(strClip))
        {
            if (_haveHudAni[strClip] != null && _haveHudAni[strClip].Count >= 2)
            {
                return E_OptionType.E_OptionType_None;
            }
            else
            {
                if (_haveHudAni[strClip][0] == E_OptionType.E_OptionType_HudAnimation)
                {
                    return E_OptionType.E_OptionType_FeetAnimation;
                }
                return E_OptionType.E_OptionType_HudAnimation;
            }
        }
        return E_OptionType.E_OptionType_All;
    }

    /// <summary>
    /// Returns the clip's list only when the clip configures both HUD and feet animations, and null
    /// otherwise.
    /// </summary>
    List<E_OptionType> GetHudOption(string strClip)
    {
        if (_haveHudAni.ContainsKey(strClip))
        {
            if (_haveHudAni[strClip] != null && _haveHudAni[strClip].Count >= 2)
            {
                return _haveHudAni[strClip];
            }
        }
        return null;
    }

    void TriggerHudAni(string strClip, E_OptionType type)
    {
        if (EvtHandle != null)
        {
            // No attachment or effect path is passed for HUD animations.
            EvtHandle(strClip, (int)type, null);
        }
    }

    void Update()
    {
        CheckPlayHudAni();
    }

    /// <summary>
    /// The GetHudOption lookup uses the original state name, while the handler receives the
    /// remapped name. For example, a state named left_run is reported as drivestand.
    /// </summary>
    void OnPlayHud(string strAniStateName)
    {
        if (!string.IsNullOrEmpty(strAniStateName))
        {
            string clipName = strAniStateName;
            if (!string.IsNullOrEmpty(strAniStateName))
            {
                if (strAniStateName.Contains("drive") || strAniStateName.Contains("left") || strAniStateName.Contains("right"))
                {
                    clipName = "drivestand";
                }
            }

            List<E_OptionType> hud = GetHudOption(strAniStateName);
            if (hud != null)
            {
                for (int i = 0; i < hud.Count; ++i)
                {
                    TriggerHudAni(clipName, hud[i]);
                }
            }
        }
    }

    /// <summary>
    /// Runs at most once per PlayEffect hit, because strCurClip is cleared at the end. A clip name
    /// containing drive, left or right maps to drivestand, and any other maps to stand. A clip that
    /// configures both animations yields None, which matches no case and fires nothing.
    /// </summary>
    void CheckPlayHudAni()
    {
        if (!string.IsNullOrEmpty(strCurClip))
        {
            string clipName = "stand";
            if (!string.IsNullOrEmpty(strCurClip))
            {
                if (strCurClip.Contains("drive") || strCurClip.Contains("left") || strCurClip.Contains("right"))
                {
                    clipName = "drivestand";
                }
            }
            E_OptionType type = GetDefaultOption(strCurClip);
            switch (type)
            {
                case E_OptionType.E_OptionType_HudAnimation:
                    TriggerHudAni(clipName, type);
                    break;
                case E_OptionType.E_OptionType_FeetAnimation:
                    TriggerHudAni(clipName, type);
                    break;
                case E_OptionType.E_OptionType_All:
                    TriggerHudAni(clipName, E_OptionType.E_OptionType_HudAnimation);
                    TriggerHudAni(clipName, E_OptionType.E_OptionType_FeetAnimation);
                    break;
            }
            strCurClip = null;
        }
    }
    
    void PlayEffect(AnimationEvent iEvt)
    {
        // Events without a string parameter are ignored before the legacy rewrite below could fill
        // it in.
        if (null == m_aAnimator ||
            null == iEvt ||
            string.IsNullOrEmpty(iEvt.stringParameter))
        {
            return;
        }

        bool bPlaying = false;

        // The static buffer is shared by all instances, so its count is reset for every event.
        static_top = 0;
        for (int i = 0; i < LtEvtInfo.Count; ++i)
        {
            // The rewrite sets floatParameter to 10001, so it runs only on the first iteration.
            // Legacy events then match entries by the name of the playing clip.
            if (iEvt.floatParameter < 1000f)  // 说明是旧版动作
            {
                iEvt.stringParameter = iEvt.animatorClipInfo.clip.name;
                iEvt.floatParameter  = 10001f;
            }

            if ((int)LtEvtInfo[i].eType == iEvt.intParameter)
            {
                // Times are compared for exact float equality with the event time.
                if (LtEvtInfo[i].Time == iEvt.time)
                {
                    if (LtEvtInfo[i].ClipsName == iEvt.stringParameter)
                    {
                        bPlaying = true;
                        static_infos_tmp[static_top] = LtEvtInfo[i];
                        ++static_top;
                    }
                }
            }
        }

        if (bPlaying)
        {
            for (int j = 0; j < static_top; ++j)
            {
                ST_EVT_INFO_NEW info = static_infos_tmp[j];

                string strClipName = info.ClipsName;

                GameObject iEffect = info.Effect as GameObject;

                // This uses return, not continue: an entry with no clip name, or below with no
                // effect, stops processing of all remaining matches for this event.
                if (string.IsNullOrEmpty(strClipName))
                {
                   return;
                }

                if (EvtHandle != null)
                {
                    // The clip name is passed as both the first and the third argument.
                    EvtHandle(strClipName, iEvt.intParameter, strClipName);
                }

                if (null == iEffect)
                {
                    return;
                }

                // Set before the Hide and Show branches, so those also trigger CheckPlayHudAni on
                // the next Update.
                strCurClip = strClipName;

                E_OptionType type = (E_OptionType)iEvt.intParameter;

                // Hide and Show toggle the configured Effect object itself, not a spawned copy.
                if (type == E_OptionType.E_OptionType_Hide)
                {
                    iEffect.SetActive(false);
                    continue;
                }
                else
                {
                    if (type == E_OptionType.E_OptionType_Show)
                    {
                        iEffect.SetActive(true);
                        continue;
                    }
                }

                EffectConfig iEffectCfg = iEffect.GetComponent<EffectConfig>();

                // Defaults when no config component exists: no attachment type (which ends the
                // event below), bound to the attachment, and a stay time of -1, which means no
                // despawn timer.
                TAttachmentType eAttachType = TAttachmentType.None;  // 容错处理;
                bool bBeBindAttachment      = true;     // 容错处理
                float fEffectStayTime       = -1;

                if (null != iEffectCfg)
                {
                    if (iEffectCfg.DestroyByTime)
                    {
                        fEffectStayTime = iEffectCfg.DestroyTime;
                    }

                    eAttachType         = iEffectCfg.EToAttachmentType;
                    bBeBindAttachment   = iEffectCfg.BeBindAttachment;
                }
                else  // 兼容旧版
                {
                    // The legacy timer component on the effect object is disabled, and its stay
                    // time is applied through the timer below instead.
                    DestroyByTimeBase destroyByTimeCfg = iEffect.GetComponent<DestroyByTimeBase>();

                    if (null != destroyByTimeCfg)
                    {
                        destroyByTimeCfg.enabled    = false;
                        fEffectStayTime             = destroyByTimeCfg.GetStayTime();
                    }

                    #region AssignToAttachment

                    AssignToAttachmentBase assignToAttachment = iEffect.GetComponent<AssignToAttachmentBase>();

                    if (null != assignToAttachment)
                    {
                        eAttachType         = assignToAttachment.EToAttachmentType;
                        bBeBindAttachment   = assignToAttachment.BeBindAttachment;
                    }

                    #endregion
                }

                // A missing attachment type also ends the whole event, skipping later matches.
                if (eAttachType == TAttachmentType.None)  // 容错处理
                {
                    return;
                }

                // The returned list is shared and refilled by Attachment on each lookup, so it is
                // read only within this call.
                List<GameObject> ltAttachmentObj = FindAttachment(eAttachType, gameObject);

                if (null == ltAttachmentObj)
                {
                    return;
                }

                for (int i = 0; i < ltAttachmentObj.Count; ++i)  // 比如PlayerAttachment 里的 rHandAttachment在左右手都挂着，效果重复变多了
                {
                    if (null == ltAttachmentObj[i])
                    {
                        continue;
                    }

                    Transform transEffect = PoolFactory.PoolEffect.Spawn(iEffect.transform, true);

                    if (transEffect == null)
                    {
                        continue;
                    }

                    GameObject goEffect = transEffect.gameObject;

                    if (null == goEffect)
                    {
                        continue;
                    }

                    // Parenting and then zeroing the local values puts the effect exactly on the
                    // attachment point, with the point's rotation and unit local scale.
                    goEffect.transform.position           = new Vector3(0, 0, 0);
                    goEffect.transform.parent             = ltAttachmentObj[i].transform;
                    goEffect.transform.localPosition      = new Vector3(0, 0, 0);
                    goEffect.transform.localEulerAngles   = new Vector3(0, 0, 0);
                    goEffect.transform.localScale         = Vector3.one;

                    if (!bBeBindAttachment)   // 需要挂接点只赋予他挂接点的位置和旋转角度，而becomeparent 是没有这层解耦的
                    {
                        // Once detached, the effect keeps its spawn pose but no longer follows the
                        // attachment.
                        goEffect.transform.parent           = null;
                        goEffect.transform.localScale       = Vector3.one;
                        goEffect.transform.position         = ltAttachmentObj[i].transform.position;
                        goEffect.transform.eulerAngles      = ltAttachmentObj[i].transform.eulerAngles;
                    }

                    // Gives the effect and all its children the attachment's layer.
                    ChangeLayer(goEffect.transform, ltAttachmentObj[i].gameObject.layer);

                    m_ltPlaying.Add(goEffect.transform);

                    if (fEffectStayTime >= 0)
                    {
                        // The timer is owned by this component, so StopAllSelf in ClearEffect
                        // cancels it. The callback checks that the transform still exists before
                        // despawning it.
                        TimeCallBack.BeginForNormalCallBack(this, fEffectStayTime,
                                (target) =>
                                {
                                    if (!transEffect)
                                    {
                                        return;
                                    }

                                    PoolFactory.PoolEffect.Despawn(transEffect);

                                    m_ltPlaying.Remove(transEffect);
                                });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recurses only into children whose layer differs, so a child already on nLayer keeps its own
    /// children's layers unchanged.
    /// </summary>
    void ChangeLayer(Transform aTransObj, int nLayer)
    {
        aTransObj.gameObject.layer = nLayer;

        for (int i = 0; i < aTransObj.childCount; ++i)
        {
            Transform iChildTrans = aTransObj.GetChild(i);

            if (iChildTrans != null && iChildTrans.gameObject.layer != nLayer)
            {
                ChangeLayer(iChildTrans, nLayer);
            }
        }
    }

    /// <summary>
    /// 可能一个部位挂多个，因此列表
    /// </summary>
    /// <returns></returns>
    List<GameObject> FindAttachment(TAttachmentType eType, GameObject iObjSource)
    {
        // iObjSource is only null-checked; the lookup starts from this component's transform.
        if (null == iObjSource)
        {
            return null;
        }

        if (null == m_aAttachment)
        {
            // GetComponentInParent also checks this object itself.
            m_aAttachment = transform.GetComponentInParent<LiteExtra.Attachment>();
        }

        if (null == m_aAttachment)
        {
            return null;
        }

        List<GameObject> iObj = m_aAttachment.GetAttachmentsByType(eType);

        return iObj;
    }

    public override void ClearEffect()
    {
        // Timers are stopped first, so no pending callback despawns an instance again after it is
        // released here.
        TimeCallBack.StopAllSelf(this);

        if (m_ltPlaying == null)
        {
            return;
        }

        for (int i = 0; i < m_ltPlaying.Count; ++i)
        {
            PoolFactory.PoolEffect.Despawn(m_ltPlaying[i], true);
        }

        m_ltPlaying.Clear();
    }

    void OnDestroy()
    {
        ClearEffect();
        TimeCallBack.StopAllSelf(this);
    }

    void OnDespawned()
    {
        ClearEffect();
        TimeCallBack.StopAllSelf(this);
    }
}
