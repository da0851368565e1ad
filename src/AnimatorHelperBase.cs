/*
 * Base components whose virtual Animator queries all answer false and whose list getters return
 * null, so callers get a negative answer unless a subclass overrides them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorHelperBase : MonoBehaviour
{
    // 用来检测 AnimatorState 是否存在 ----技能脚本将会调用---
    public virtual bool HasState(string _Name)
    {
        return false;
    }

    public virtual bool HasState(string _Name, int _Layer)
    {
        return false;
    }

    public virtual bool HasFloat(string _Name)
    {
        return false;
    }

    public virtual bool HasInt(string _Name)
    {
        return false;
    }

    public virtual bool HasBool(string _Name)
    {
        return false;
    }

    public virtual bool HasTrigger(string _Name)
    {
        return false;
    }

    /// <summary>
    /// Returns null rather than an empty list, so callers must check for null before iterating.
    /// </summary>
    public virtual List<string> GetAllAnimatorName()
    {
        return null;
    }
}

public class AnimatorListControlerBase : MonoBehaviour
{
    public virtual Animator[] GetAnimatorList()
    {
        return null;
    }
}
