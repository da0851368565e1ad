/*
 * Shows or hides a group of function buttons behind a root button by animating the list root's Y
 * scale between 0 and 1. A click on the root button calls Do, which picks Spread or Retract. Those
 * two only set a flag and the starting scale. Update then moves the scale each frame until it
 * reaches a bound, and records SPREADDONE or RETRACTDONE there. While the component is enabled, a
 * global NGUI click hook calls Reset, which hides the list at once, for any click outside this
 * object, the root button, the list root, its background and the buttons. Reset also runs on every
 * enable, so the group starts collapsed.
 */
using LiteCommon;
using UnityEngine;

/// <summary>
/// 功能按钮组，以收缩动画显示或隐藏
/// </summary>
public class RENLABEXFunList : MonoBehaviour
{
    [SerializeField]
    [Header("汇总按钮")]
    private GameObject RootBtn;
    [SerializeField]
    [Header("汇总按钮收起背景")]
    private RenlabexUISprite RootBtnNomalBG;
    [SerializeField]
    [Header("汇总按钮展开背景")]
    private RenlabexUISprite RootBtnSpreadBG;
    [SerializeField]
    [Header("展开列表根节点")]
    private Transform FunListRoot;
    [SerializeField]
    [Header("按钮列表背景")]
    private RenlabexUISprite FunListBG;
    [SerializeField]
    [Header("按钮tabel")]
    private UITable FunListTable;
    [SerializeField]
    [Header("按钮集合")]
    private GameObject[] FunBtnObjs;
    [SerializeField]
    [Header("功能按钮高度")]
    private int FunBtnHeigh = 10;
    /// <summary>
    /// These are the in-progress flags that Update reads; each setter clears the other, so at most
    /// one is true.
    /// </summary>
    private bool startSpread;
    private bool startretract;
    /// <summary>
    /// Scale being animated; it is copied from FunListRoot when an animation starts and written
    /// back every frame.
    /// </summary>
    private Vector3 updatev3;
    /// <summary>
    /// Scale units per second; at 10, a full open or close from 0 to 1 takes about 0.1 seconds.
    /// </summary>
    private float speed = 10;
    /// <summary>
    /// Changes only when an animation finishes or on Reset, so during an animation it still holds
    /// the previous end state.
    /// </summary>
    private ELISTSTATE curstate = ELISTSTATE.RETRACTDONE;

    private enum ELISTSTATE
    {
        SPREADDONE,
        RETRACTDONE,
    }

    /// <summary>
    /// 为特定按钮设置事件
    /// </summary>
    /// <param name="_index">按钮序号</param>
    /// <param name="_event">事件</param>
    public void SetBtnClickEvent(int _index,UIEventListener.VoidDelegate _event)
    {
        // Out-of-range indexes and empty slots are ignored; the handler replaces any earlier
        // onClick instead of adding to it.
        if(FunBtnObjs != null && FunBtnObjs.Length > _index && FunBtnObjs[_index] != null)
        {
            UIEventListener.Get(FunBtnObjs[_index]).onClick = _event;
        }
    }

    /// <summary>
    /// 设置按钮组中某个按钮的可视性
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_bvisible"></param>
    public void SetBtnVisible(int _index, bool _bvisible)
    {
        if (FunBtnObjs != null && FunBtnObjs.Length > _index && FunBtnObjs[_index] != null)
        {
            FunBtnObjs[_index].SetActive(_bvisible);
        }
    }

    private void OnEnable()
    {
        if (RootBtn != null)
        {
            UIEventListener.Get(RootBtn).onClick = Do;
        }

        //注册点击rootui以外的东西都会回收列表
        UICamera.onClick -= OnClickUI;
        // Removing before adding keeps a single subscription even if OnEnable runs twice without
        // an OnDisable between.
        UICamera.onClick += OnClickUI;

        Reset();
    }
    private void OnDisable()
    {
        //点击rootui以外的东西都会回收列表
        UICamera.onClick -= OnClickUI;
    }

    /// <summary>
    /// Collapses at once with no animation: it hides the list root, shows the normal background,
    /// clears both flags and the stored scale, and marks the list retracted.
    /// </summary>
    private void Reset()
    {
        if (FunListRoot != null)
        {
            FunListRoot.gameObject.SetActive(false);
        }

        if (RootBtnNomalBG != null)
        {
            RootBtnNomalBG.FastSetActive(true);
        }

        if (RootBtnSpreadBG != null)
        {
            RootBtnSpreadBG.FastSetActive(false);
        }
        startSpread = false;
        startretract = false;

        updatev3 = Vector3.zero;

        curstate = ELISTSTATE.RETRACTDONE;
    }

    private void Do(GameObject go)
    {
        // Opens when idle and closed, or while closing; otherwise closes when opening or fully
        // open. E.g. a click during a retract turns into a spread, which restarts from scale 0.
        if (!startSpread && (startretract || curstate == ELISTSTATE.RETRACTDONE))
        {
            Spread();
        }
        else if (startSpread || curstate == ELISTSTATE.SPREADDONE)
        {
            Retract();
        }
    }

    private void Spread()
    {
        if (RootBtnNomalBG != null)
        {
            RootBtnNomalBG.FastSetActive(false);
        }

        if (RootBtnSpreadBG != null)
        {
            RootBtnSpreadBG.FastSetActive(true);
        }

        if (FunListRoot != null)
        {
            FunListRoot.gameObject.SetActive(true);

            if (FunListTable != null)
            {
                // Asks the table to lay its children out again, since SetBtnVisible may have
                // changed which buttons are active.
                FunListTable.repositionNow = true;
                if (FunListBG != null)
                {
                    // The background height is rebuilt from zero on each spread, and inactive
                    // children add nothing.
                    FunListBG.height = 0;
                    var list = FunListTable.GetChildList();
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] != null && list[i].gameObject.activeSelf)
                        {
                            FunListBG.height += FunBtnHeigh;
                        }
                    }
                }
            }

            // The Y scale drops to 0 so Update can grow it back to 1; X and Z are kept.
            FunListRoot.transform.localScale = new Vector3(FunListRoot.localScale.x, 0, FunListRoot.localScale.z);
            updatev3 = FunListRoot.localScale;

            startSpread = true;
            startretract = false;
        }
    }

    private void Retract()
    {
        if (RootBtnNomalBG != null)
        {
            RootBtnNomalBG.FastSetActive(true);
        }

        if (RootBtnSpreadBG != null)
        {
            RootBtnSpreadBG.FastSetActive(false);
        }

        if (FunListRoot != null)
        {
            // Starts from the current scale, so closing during a spread shrinks from wherever the
            // list is, not from 1. Without a list root, only the backgrounds are swapped.
            updatev3 = FunListRoot.localScale;
            startSpread = false;
            startretract = true;
        }
    }

    private void Update()
    {
        if (FunListRoot != null)
        {
            //执行过程
            if (startSpread)
            {
                // The scale grows by deltaTime times speed and is clamped at 1, where the state
                // becomes SPREADDONE.
                updatev3.y += Time.deltaTime * speed;

                if (updatev3.y >= 1)
                {
                    updatev3.y = 1;
                    startSpread = false;

                    curstate = ELISTSTATE.SPREADDONE;
                }
                FunListRoot.localScale = updatev3;

            }
            else if (startretract)
            {
                updatev3.y -= Time.deltaTime * speed;

                if (updatev3.y <= 0)
                {
                    updatev3.y = 0;
                    startretract = false;

                    curstate = ELISTSTATE.RETRACTDONE;
                    // Once it reaches 0, the list root is also deactivated, which leaves the same
                    // state as Reset.
                    FunListRoot.gameObject.SetActive(false);
                }
                FunListRoot.localScale = updatev3;
            }
        }
    }

    /// <summary>
    /// Compares the clicked object by identity against each listed object; any other target
    /// collapses the list through Reset.
    /// </summary>
    private void OnClickUI(GameObject go)
    {
        //自己
        if (go == gameObject)
        {
            return;
        }

        //汇总按钮
        if (go == RootBtn)
        {
            return;
        }

        //按钮列表根节点
        if (FunListRoot != null && go == FunListRoot.gameObject)
        {
            // These compare the GameObject of the root and of the background with the clicked
            // object.
            return;
        }

        //按钮列表背景
        if (FunListBG != null && go == FunListBG.gameObject)
        {
            return;
        }

        //各个按钮
        if(FunBtnObjs != null)
        {
            for (int i = 0; i < FunBtnObjs.Length; i++)
            {
                if(go == FunBtnObjs[i])
                {
                    return;
                }
            }
        }

        Reset();
    }
}
