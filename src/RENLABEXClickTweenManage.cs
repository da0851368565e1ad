/*
 * Plays NGUI tweens in response to either a toggle or clicks on the object itself. Start picks up
 * a UIToggle, either assigned or on this object, and subscribes ChangeToggle to its change event.
 * With a toggle, selecting plays uiSelectTweenArray. Deselecting plays uiCancelTweenArray, or the
 * select tweens in reverse when bWhetherLoopSelectTween is set. Without a toggle, press, hover and
 * select messages drive uiPressTweenArray, and the handlers call Start themselves if it has not
 * run yet.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Engine;

/// <summary>
/// UI相关界面点击Tween动画管理
/// </summary>
public class RENLABEXClickTweenManage : MonoBehaviour
{
    [SerializeField]
    [Header("toggle 和 点击物体 只能处理一种效果 （优先处理toggle）")]
    [Tooltip("点击的Toggle")]
    /// <summary>
    /// 点击的Toggle
    /// </summary>
    private UIToggle uiToggle;

    [SerializeField]
    [Tooltip("点击物体(按钮之类的东西)")]
    /// <summary>
    /// 点击物体(按钮之类的东西)
    /// </summary>
    private GameObject uiClickObj;

    [SerializeField]
    [Header("Toggle选中时播放的Tween动画")]
    /// <summary>
    /// Toggle选中时播放的Tween动画
    /// </summary>
    private List<UITweener> uiSelectTweenArray;

    [SerializeField]
    [Header("Toggle取消时播放的Tween动画")]
    /// <summary>
    /// Toggle取消时播放的Tween动画
    /// </summary>
    private List<UITweener> uiCancelTweenArray;

    [SerializeField]
    [Header("点击物体使用Tween动画")]
    /// <summary>
    /// 点击物体使用Tween动画
    /// </summary>
    private List<UITweener> uiPressTweenArray;

    [SerializeField]
    [Header("是否选中和取消的动画都播发选中的")]
    /// <summary>
    /// 是否选中和取消的动画都播发选中的
    /// </summary>
    private bool bWhetherLoopSelectTween;

    /// <summary>
    /// 查看start是否执行了
    /// </summary>
    bool bStart = false;

    /// <summary>
    /// 是否是Toggle控制
    /// </summary>
    bool bToggle = false;
    // Use this for initialization
    void Start()
    {
        // bStart guards the body because the input handlers below call Start directly, in addition
        // to Unity's own call.
        if (!bStart)
        {
            bStart = true;

            if (uiToggle == null)
            {
                uiToggle = GetComponent<UIToggle>();
            }
            if (uiToggle != null)
            {
                bToggle = true;
                EventDelegate.Remove(uiToggle.onChange, ChangeToggle);//Start 可能重复调用 ，
                EventDelegate.Add(uiToggle.onChange, ChangeToggle);
            }
        }
    }

    /// <summary>
    /// 当Toggle发生改变的时候刷新
    /// </summary>
    void ChangeToggle()
    {
        if (uiToggle == null)
        {
            return;
        }
        // Selecting restarts the select tweens from the beginning; deselecting goes through the
        // overload below.
        if (uiToggle.value)
        {
            PlayerTweenArray(uiSelectTweenArray, true);//动画从新开始播放
        }
        else
        {
            PlayerTweenArray();
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    void PlayerTweenArray()
    {
        // With bWhetherLoopSelectTween set, deselecting resets the select tweens and plays them in
        // reverse instead of using the cancel list.
        if (bWhetherLoopSelectTween)
        {
            PlayerTweenArray(uiSelectTweenArray, true, true);
        }
        else
        {
            PlayerTweenArray(uiCancelTweenArray, true);
        }
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="arrTween">动画列表</param>
    /// <param name="bReset">是否重置</param>
    /// <param name="bReverse">是否反向</param>
    void PlayerTweenArray(List<UITweener> arrTween, bool bReset = false, bool bReverse = false)
    {
        // Null lists and null entries are skipped. Each tween is optionally reset, then played
        // forward or in reverse.
        if (arrTween == null)
        {
            return;
        }

        for (int i = 0; i < arrTween.Count; ++i)
        {
            if (arrTween[i] == null)
            {
                continue;
            }

            if (bReset)
            {
                arrTween[i].ResetToBeginning();
            }

            if (bReverse)
            {
                arrTween[i].PlayReverse();
            }
            else
            {
                arrTween[i].PlayForward();
            }
        }
    }

    /// <summary>
    /// 恢复动画
    /// </summary>
    /// <param name="arrTween"></param>
    void RestoreTweenArray(List<UITweener> arrTween)
    {
        // Rewinds every non-null tween without playing it.
        if (arrTween == null)
        {
            return;
        }

        for (int i = 0; i < arrTween.Count; ++i)
        {
            if (arrTween[i] == null)
            {
                continue;
            }

            arrTween[i].ResetToBeginning();
        }
    }

    void OnEnable()
    {
        // Runs only after Start and without a toggle. It re-syncs the press tweens to the current
        // highlight: a highlighted object has its tweens reset and disabled, and any other object
        // plays them.
        if (bStart && !bToggle)
        {
            OnHover(UICamera.IsHighlighted(gameObject));

        }
    }

    void OnDisable()
    {
    }

    void OnPress(RefValueType<bool> refValue)
    {
        // The RefValueType overloads ignore the message when a toggle drives this component; the
        // bool overloads do not check this.
        if (!IsClickObj())
        {
            return;
        }
        OnPress(refValue.ToValue());
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (!bStart)
            {
                Start();
            }

            OnHover(isPressed);
        }
    }


    void OnHover(RefValueType<bool> refValue)
    {
        if (!IsClickObj())
        {
            return;
        }
        OnHover(refValue.ToValue());
    }

    /// <summary>
    ///  Main input function. This is where events like on:hover and on:press get sent.
    /// </summary>
    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (!bStart)
            {
                Start();
            }
            // isOver is passed as bStop, so entering or pressing resets and disables the press
            // tweens, and leaving or releasing plays them.
            PlayOrStopTweenArray(uiPressTweenArray, isOver);
        }
    }

    void OnSelect(RefValueType<bool> refValue)
    {
        if (!IsClickObj())
        {
            return;
        }
        OnSelect(refValue.ToValue());
    }

    void OnSelect(bool isSelected)
    {
        if (!enabled)
        {
            return;
        }
        // Deselection always counts as the end of a hover; selection counts as a hover only under
        // the controller scheme.
        if (!isSelected || (UICamera.currentScheme == UICamera.ControlScheme.Controller))
        {
            OnHover(isSelected);
        }
    }

    /// <summary>
    /// When bStop is true, each tween is rewound and disabled so that it stops updating; when it is
    /// false, Play is called on it.
    /// </summary>
    void PlayOrStopTweenArray(List<UITweener> arrTween, bool bStop = false)
    {
        if (arrTween == null)
        {
            return;
        }
        for (int i = 0; i < arrTween.Count; ++i)
        {
            if (arrTween[i] == null)
            {
                continue;
            }

            if (bStop)
            {
                arrTween[i].ResetToBeginning();
                arrTween[i].enabled = false;
            }
            else
            {
                arrTween[i].Play();
            }

        }
    }

    /// <summary>
    /// 是否是点击物体
    /// </summary>
    /// <returns></returns>
    bool IsClickObj()
    {
        // bToggle is set only in Start, so before Start runs, or when no toggle was found, the
        // object counts as the click target.
        return !bToggle;
    }
}
