/*
 * Keeps a horizontal NGUI scroll list of equal-width items centred on a chosen index and reports
 * movement. InitSelf finds the parent UIScrollView and the UICenterOnChild, subscribes to scroll
 * movement and lays the children out so the start index sits at x 0; ReleaseSelf unsubscribes and
 * clears state, so the two pair. While dragging, OnTheMoveing fires MovingPerlength about once per
 * item width, and TheCenterCallBack forwards each newly centred index. SetThePointPos computes a
 * target position and clip offset for another index, which Update eases toward with centring off.
 */
using UnityEngine;
using System;

public class UiDragChangeItem : MonoBehaviour
{
    [HideInInspector]
    [Header("父节点的Scrollview")]
    public UIScrollView m_scrollview;
    [HideInInspector]
    [Header("自身的UiCenterOnChild")]
    public UICenterOnChild m_CenterOnChild;   
    
    /// <summary>
    /// Index placed at x 0 by InitThePos.
    /// </summary>
    private int TheInitIndex=0;
    /// <summary>
    /// Item width used by OnTheMoveing; 0 turns the per-width callback off.
    /// </summary>
    private int theSingleWight = 0;
    
    //移动过一个宽度的方法回调
    public Action MovingPerlength;
    public Action<int> CenterOnCallback;

    /// <summary>
    /// Last index sent to CenterOnCallback, used to drop repeats for the same item.
    /// </summary>
    private int theCacheIndex = -1;
    /// <summary>
    /// float.MaxValue means no drag start has been recorded; ReleaseSelf restores it.
    /// </summary>
    private float theStartPos = float.MaxValue;
    private float theEndPos = float.MaxValue;
    private Bounds thesingleBounds;
    /// <summary>
    /// Tolerance in the same units as the width for deciding that one item width has been covered.
    /// </summary>
    public float thetestnum = 20;

    /// <summary>
    /// -1 means no index move is running; any other value makes Update animate toward the target
    /// fields below.
    /// </summary>
    private int TheFinalIndex = -1;
    private Vector3 theChangeValue_Scrollview_pos = Vector3.zero;
    private Vector2 theChangeValue_Scrollview_offset = Vector2.zero;
    private Vector3 theChangeValue_Scrollview_pos_Cache = Vector3.zero;
    private Vector2 theChangeValue_Scrollview_offset_Cache = Vector2.zero;

    private float changeTime = 0;

    void Start()
    {
        TheFinalIndex = -1;
    }

    /// <summary>
    /// Each call adds OnTheMoveing to the scroll event again, so repeated calls without ReleaseSelf
    /// multiply it. If either component is missing the method returns before setting the start
    /// index or layout, after the subscription may already be made.
    /// </summary>
    public void InitSelf(int _theGotoIndex,int theItemWight = 0)
    {
        changeTime = 0;
        theSingleWight = theItemWight;
        if (m_scrollview==null)
        {
            m_scrollview = GetComponentInParent<UIScrollView>();
        }
        if (m_scrollview != null)
        {
            m_scrollview.onMoveing += OnTheMoveing;
        }
        if (m_CenterOnChild==null)
        {
            m_CenterOnChild = GetComponent<UICenterOnChild>();
        }

        if (m_scrollview == null ||m_CenterOnChild == null)
        {
            return;
        }
        TheFinalIndex = -1;
        TheInitIndex = _theGotoIndex;
        m_CenterOnChild.onCenter = TheCenterCallBack;
        InitThePos();
    }

    /// <summary>
    /// Makes the current x both start and end of the measured drag, restarting the distance count
    /// here.
    /// </summary>
    public void RestThePos()
    {
        theStartPos = m_scrollview.transform.localPosition.x;
        theEndPos = m_scrollview.transform.localPosition.x;
    }
     
    private void OnTheMoveing()
    {
        if (theSingleWight>0)
        {
            if(theStartPos == float.MaxValue)
            {
                theStartPos = m_scrollview.transform.localPosition.x;
            }

            theEndPos = m_scrollview.transform.localPosition.x;

            // With width 200 and tolerance 20, starting at 0, an x of -185 gives |185 - 200| = 15,
            // so the callback fires and the start moves to -185. A distance of 0, or of 400 or
            // more, gives a gap of at least 200 and resets the measurement.
            if(Mathf.Abs(Mathf.Abs(theStartPos - theEndPos) - theSingleWight) < thetestnum)
            {
                if (MovingPerlength!=null)
                {
                    MovingPerlength();
                }
                theStartPos = theEndPos;
            }
            else if(Mathf.Abs(Mathf.Abs(theStartPos - theEndPos) - theSingleWight) >= theSingleWight)
            {
                RestThePos();
            }
        } 
    }

    private void TheCenterCallBack(GameObject _theObj)
    {
        // Only a non-null object with a changed index is forwarded.
        if (_theObj!=null && theCacheIndex != m_CenterOnChild.mCurIndex)
        {
            theCacheIndex = m_CenterOnChild.mCurIndex;
            CenterOnCallback(m_CenterOnChild.mCurIndex);
        }
    }

    //外部调用的让Index的位置居中
    public void SetThePointPos(int _PointID)
    {
        if (m_scrollview==null)
        {
            return;
        }

        // Centring stays off while Update eases the list, and Update turns it back on when the
        // move ends.
        m_CenterOnChild.enabled = false;

        Transform _TheSingleTransform = null;
        if (transform.childCount > 0)
        {
            _TheSingleTransform = transform.GetChild(0);
        }
        else
        {            
            return;
        }


        TheFinalIndex = _PointID;
        
            Vector3 temp = Vector3.zero;
            // Only the first child is measured, so every item is taken to share its width.
            thesingleBounds = NGUIMath.CalculateRelativeWidgetBounds(_TheSingleTransform);
            // With width 100, going from index 3 to 1 targets the current x plus 200 and moves the
            // clip offset by -200; from 1 to 3 it targets the current x minus 200 and moves the
            // offset by +200. Position and offset always shift by opposite amounts.
            if (m_CenterOnChild.mCurIndex >= _PointID)
            {
                temp.x = thesingleBounds.size.x * (m_CenterOnChild.mCurIndex - _PointID);
                theChangeValue_Scrollview_pos = m_scrollview.transform.localPosition + temp;
                Vector2 _theIncervo = new Vector2(temp.x, temp.y);
                theChangeValue_Scrollview_offset = m_scrollview.panel.clipOffset - _theIncervo;
            }
            else 
            {
                temp.x = -(thesingleBounds.size.x * (m_CenterOnChild.mCurIndex - _PointID));
                theChangeValue_Scrollview_pos = m_scrollview.transform.localPosition - temp;
                Vector2 _theIncervo = new Vector2(temp.x, temp.y);
                theChangeValue_Scrollview_offset = m_scrollview.panel.clipOffset + _theIncervo;
            }
    }

    private void Update()
    {
        if (TheFinalIndex != -1)
        {
            changeTime += Time.deltaTime;

            // Each frame lerps from the current values rather than the start, by changeTime / 0.5,
            // so most of the move happens early.
            theChangeValue_Scrollview_pos_Cache = Vector3.Lerp(m_scrollview.transform.localPosition, theChangeValue_Scrollview_pos, changeTime / 0.5f);
            theChangeValue_Scrollview_offset_Cache = Vector2.Lerp(m_scrollview.panel.clipOffset, theChangeValue_Scrollview_offset, changeTime / 0.5f);

            m_scrollview.transform.localPosition = theChangeValue_Scrollview_pos_Cache;
            m_scrollview.panel.clipOffset = theChangeValue_Scrollview_offset_Cache;

            // Ends when the target is reached or after 0.2 s, then snaps exactly to the target and
            // re-enables centring.
            if (
                (m_scrollview.transform.localPosition == theChangeValue_Scrollview_pos &&
                m_scrollview.panel.clipOffset == theChangeValue_Scrollview_offset)
                || changeTime >= 0.2f
                )
            {
                m_CenterOnChild.enabled = true;
                TheFinalIndex = -1;
                changeTime = 0;
                m_scrollview.transform.localPosition = theChangeValue_Scrollview_pos;
                m_scrollview.panel.clipOffset = theChangeValue_Scrollview_offset;
            }
        }
    }


    //通过父节点强制调整UI的结构
    private void InitThePos()
    {
        // Zeroes the scroll view's position and clip offset and turns off restricting within the
        // panel before placing children.
        m_scrollview.transform.localPosition = Vector3.zero;
        m_scrollview.panel.clipOffset = Vector2.zero;
        m_scrollview.restrictWithinPanel = false;
        m_CenterOnChild.enabled = false;
        m_CenterOnChild.transform.localPosition = Vector3.zero;

        Transform _TheSingleTransform = null;
        if (transform.childCount>0)
        {
            _TheSingleTransform = transform.GetChild(0);
        }
        else
        {
            return;
        }

        Bounds an = NGUIMath.CalculateRelativeWidgetBounds(_TheSingleTransform);

        float theBackSpace = 0;

        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 tempPos = Vector3.zero;
            if (i== TheInitIndex)
            {
                tempPos.x = theBackSpace;
            }
            else
            {
                // Child i lands at (i - TheInitIndex) times the first child's width; with start
                // index 2 and width 100, children 0 to 3 get x -200, -100, 0, 100.
                tempPos.x = theBackSpace - (TheInitIndex - i) * an.size.x;
            }
            transform.GetChild(i).localPosition = tempPos;
        }

        m_CenterOnChild.enabled = true;
    }

    /// <summary>
    /// Unsubscribes only while m_scrollview is set; drag markers return to float.MaxValue and both
    /// index fields to -1, so a later InitSelf starts fresh.
    /// </summary>
    public void ReleaseSelf()
    {
        if(m_scrollview != null)
        {
            m_scrollview.onMoveing -= OnTheMoveing;
            theStartPos = float.MaxValue;
            theEndPos = float.MaxValue;
            m_scrollview = null;
        }
        m_CenterOnChild = null;
        TheFinalIndex = -1;
        theCacheIndex = -1;
    }
}
