using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timers owned by an object. Every timer belongs to an owner (a panel, a logic, a TimeCallBack.Timer,
/// a boxed id ...), so StopAllSelf(owner) ends all the timers an owner started. The timers tick on the
/// frame loop through a hidden object of their own, created on first use.
/// </summary>
public static class TimeCallBack
{
    public delegate void DelegateNormalCallBack(object iTarget);
    public delegate void DelegateFactorCallBack(object iTarget, float fFactor);
    public delegate void DelegateHowManyFramesAfterCallBack(object iTarget);
    public delegate void DelegateTotalConsumeTimeCallBack(CCallBackInfo aInfo, object iTarget, float fTotalConsumeTime);
    public delegate void DelegateParamCallBack(object iTarget, object objParam);
    public delegate void DelegateValueFromToFactorCallBack(object iTarget, object objFrom, object objTo, float fFactor);

    public enum E_Style
    {
        /// <summary>
        /// Calls back once when the time is up.
        /// </summary>
        E_Style_Once = 0,
        /// <summary>
        /// Calls back each time the time is up, until stopped.
        /// </summary>
        E_Style_Repeat = 1,
        /// <summary>
        /// Calls back on every frame until the time is up; the last call has fSurplus at 0.
        /// </summary>
        E_Style_EveryFrame = 2,
        Normal = E_Style_Once,
        Loop = E_Style_Repeat,
    }

    /// <summary>
    /// A running timer. fSurplus is the time still to run.
    /// </summary>
    public class CCallBackInfo
    {
        public object iTarget;
        public E_Style eStyle = E_Style.E_Style_Once;
        public float fDuration;
        public float fSurplus;
        public float fTotalConsumeTime;
        public int nFrames;
        public bool bStoped;

        public virtual void Stop()
        {
            TimeCallBack.Stop(this);
        }

        /// <summary>
        /// One frame; false once the timer is done.
        /// </summary>
        public virtual bool Tick(float fDelta)
        {
            return false;
        }
    }

    public class CNormalCallBackInfo : CCallBackInfo
    {
        public DelegateNormalCallBack aNormalCallBack;
        public DelegateFactorCallBack aFactorCallBack;
        public DelegateHowManyFramesAfterCallBack aFramesCallBack;
        public DelegateTotalConsumeTimeCallBack aTotalConsumeTimeCallBack;
        public DelegateParamCallBack aParamCallBack;
        public DelegateValueFromToFactorCallBack aValueFromToCallBack;
        public object objParam;
        public object objFrom;
        public object objTo;

        public override bool Tick(float fDelta)
        {
            if (aFramesCallBack != null)
            {
                nFrames--;
                if (nFrames > 0)
                {
                    return true;
                }
                aFramesCallBack(iTarget);
                return false;
            }
            fTotalConsumeTime += fDelta;
            // fDuration may be changed while the timer runs (a caller lengthens it), so the time
            // left is taken from it on each frame.
            fSurplus = fDuration - fTotalConsumeTime;
            if (aTotalConsumeTimeCallBack != null)
            {
                // Runs on every frame until stopped, or until the time is up when one was given.
                aTotalConsumeTimeCallBack(this, iTarget, fTotalConsumeTime);
                return fDuration <= 0 || fSurplus > 0;
            }
            if (aFactorCallBack != null || aValueFromToCallBack != null)
            {
                float fFactor = fDuration > 0 ? Mathf.Clamp01(fTotalConsumeTime / fDuration) : 1f;
                if (aFactorCallBack != null)
                {
                    aFactorCallBack(iTarget, fFactor);
                }
                else
                {
                    aValueFromToCallBack(iTarget, objFrom, objTo, fFactor);
                }
                if (fFactor < 1f)
                {
                    return true;
                }
                if (eStyle != E_Style.E_Style_Repeat)
                {
                    Call();
                    return false;
                }
                fTotalConsumeTime = 0;
                return true;
            }
            if (eStyle == E_Style.E_Style_EveryFrame)
            {
                if (fSurplus < 0)
                {
                    fSurplus = 0;
                }
                Call();
                return fSurplus > 0;
            }
            if (fSurplus > 0)
            {
                return true;
            }
            Call();
            if (eStyle == E_Style.E_Style_Repeat)
            {
                fTotalConsumeTime = fDuration > 0 ? Mathf.Max(0, fTotalConsumeTime - fDuration) : 0;
                fSurplus = fDuration - fTotalConsumeTime;
                return true;
            }
            return false;
        }

        void Call()
        {
            if (aNormalCallBack != null)
            {
                aNormalCallBack(iTarget);
            }
            else if (aParamCallBack != null)
            {
                aParamCallBack(iTarget, objParam);
            }
        }
    }

    /// <summary>
    /// An owner of timers of its own: its timers end with StopAllSelf().
    /// </summary>
    public class Timer
    {
        public CNormalCallBackInfo BeginForNormalCallBack(float fTime, DelegateNormalCallBack aCallBack, E_Style eStyle = E_Style.E_Style_Once)
        {
            return TimeCallBack.BeginForNormalCallBack(this, fTime, aCallBack, eStyle);
        }

        public CNormalCallBackInfo BeginForFactorCallBack(float fTime, DelegateFactorCallBack aCallBack, DelegateNormalCallBack aFinishCallBack = null)
        {
            return TimeCallBack.BeginForFactorCallBack(this, fTime, aCallBack, aFinishCallBack);
        }

        public void StopAllSelf()
        {
            TimeCallBack.StopAllSelf(this);
        }
    }

    /// <summary>
    /// The hidden object whose Update runs the timers.
    /// </summary>
    public class TimeCallBackTicker : MonoBehaviour
    {
        void Update()
        {
            TimeCallBack.Update(Time.deltaTime);
        }
    }

    static List<CCallBackInfo> sm_ltCallBack = new List<CCallBackInfo>();
    static TimeCallBackTicker sm_aTicker;

    static void EnsureTicker()
    {
        if (sm_aTicker == null)
        {
            GameObject go = new GameObject("TimeCallBack");
            if (Application.isPlaying)
            {
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            sm_aTicker = go.AddComponent<TimeCallBackTicker>();
        }
    }

    static CNormalCallBackInfo Add(object iTarget, float fTime, E_Style eStyle)
    {
        EnsureTicker();
        CNormalCallBackInfo aInfo = new CNormalCallBackInfo();
        aInfo.iTarget = iTarget;
        aInfo.eStyle = eStyle;
        aInfo.fDuration = fTime;
        aInfo.fSurplus = fTime;
        sm_ltCallBack.Add(aInfo);
        return aInfo;
    }

    /// <summary>
    /// Runs every timer once for a frame that lasted fDelta seconds. A timer started during the
    /// frame first ticks on the next one.
    /// </summary>
    public static void Update(float fDelta)
    {
        CCallBackInfo[] arrInfo = sm_ltCallBack.ToArray();
        for (int i = 0; i < arrInfo.Length; i++)
        {
            CCallBackInfo aInfo = arrInfo[i];
            if (aInfo.bStoped)
            {
                continue;
            }
            bool bGoOn = false;
            try
            {
                bGoOn = aInfo.Tick(fDelta);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (!bGoOn)
            {
                Stop(aInfo);
            }
        }
    }

    public static CNormalCallBackInfo BeginForNormalCallBack(object iTarget, float fTime, DelegateNormalCallBack aCallBack, E_Style eStyle = E_Style.E_Style_Once)
    {
        CNormalCallBackInfo aInfo = Add(iTarget, fTime, eStyle);
        aInfo.aNormalCallBack = aCallBack;
        return aInfo;
    }

    /// <summary>
    /// Calls back on every frame with the share of fTime gone by (0..1); aFinishCallBack, when
    /// given, follows the last call.
    /// </summary>
    public static CNormalCallBackInfo BeginForFactorCallBack(object iTarget, float fTime, DelegateFactorCallBack aCallBack, DelegateNormalCallBack aFinishCallBack = null)
    {
        CNormalCallBackInfo aInfo = Add(iTarget, fTime, E_Style.E_Style_Once);
        aInfo.aFactorCallBack = aCallBack;
        aInfo.aNormalCallBack = aFinishCallBack;
        return aInfo;
    }

    public static CNormalCallBackInfo BeginValueFromToForFactorNoCalculateCallBack(object iTarget, float fTime, object objFrom, object objTo, DelegateValueFromToFactorCallBack aCallBack, E_Style eStyle = E_Style.E_Style_Once)
    {
        CNormalCallBackInfo aInfo = Add(iTarget, fTime, eStyle);
        aInfo.objFrom = objFrom;
        aInfo.objTo = objTo;
        aInfo.aValueFromToCallBack = aCallBack;
        return aInfo;
    }

    public static CNormalCallBackInfo BeginForHowManyFramesAfterCallBack(object iTarget, int nFrames, DelegateHowManyFramesAfterCallBack aCallBack, E_Style eStyle = E_Style.E_Style_Once)
    {
        CNormalCallBackInfo aInfo = Add(iTarget, 0, eStyle);
        aInfo.nFrames = nFrames;
        aInfo.aFramesCallBack = aCallBack;
        return aInfo;
    }

    public static CNormalCallBackInfo BeginForTotalConsumeTimeCallBack(object iTarget, DelegateTotalConsumeTimeCallBack aCallBack, E_Style eStyle = E_Style.E_Style_EveryFrame)
    {
        CNormalCallBackInfo aInfo = Add(iTarget, 0, eStyle);
        aInfo.aTotalConsumeTimeCallBack = aCallBack;
        return aInfo;
    }

    /// <summary>
    /// A total-consume-time timer that ends after fTime seconds; an owner that has one already gets
    /// it restarted with the new time instead of a second one.
    /// </summary>
    public static CNormalCallBackInfo BeginOrUpdateTargetForTotalConsumeTimeCallBack(object iTarget, float fTime, DelegateTotalConsumeTimeCallBack aCallBack, E_Style eStyle = E_Style.E_Style_EveryFrame)
    {
        for (int i = 0; i < sm_ltCallBack.Count; i++)
        {
            CNormalCallBackInfo aOld = sm_ltCallBack[i] as CNormalCallBackInfo;
            if (aOld != null && !aOld.bStoped && Equals(aOld.iTarget, iTarget) && aOld.aTotalConsumeTimeCallBack != null)
            {
                aOld.aTotalConsumeTimeCallBack = aCallBack;
                aOld.fDuration = fTime;
                aOld.fSurplus = fTime;
                aOld.fTotalConsumeTime = 0;
                return aOld;
            }
        }
        CNormalCallBackInfo aInfo = Add(iTarget, fTime, eStyle);
        aInfo.aTotalConsumeTimeCallBack = aCallBack;
        return aInfo;
    }

    public static CNormalCallBackInfo BeginForParamCallBack(object iTarget, float fTime, object objParam, DelegateParamCallBack aCallBack, E_Style eStyle = E_Style.E_Style_Once)
    {
        CNormalCallBackInfo aInfo = Add(iTarget, fTime, eStyle);
        aInfo.objParam = objParam;
        aInfo.aParamCallBack = aCallBack;
        return aInfo;
    }

    public static void Stop(CCallBackInfo aInfo)
    {
        if (aInfo == null)
        {
            return;
        }
        aInfo.bStoped = true;
        sm_ltCallBack.Remove(aInfo);
    }

    /// <summary>
    /// Stops every timer of an owner; owners are compared by Equals, so a boxed id matches the
    /// same id boxed again.
    /// </summary>
    public static void StopAllSelf(object iTarget)
    {
        if (iTarget == null)
        {
            return;
        }
        for (int i = sm_ltCallBack.Count - 1; i >= 0; i--)
        {
            if (Equals(sm_ltCallBack[i].iTarget, iTarget))
            {
                sm_ltCallBack[i].bStoped = true;
                sm_ltCallBack.RemoveAt(i);
            }
        }
    }

    public static void StopWithId(int nId)
    {
        StopAllSelf(nId);
    }
}
