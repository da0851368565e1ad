/*
 * Lays out the player's open job skills as a vertical scroll list. Each icon is pushed sideways
 * onto a cubic Bézier curve and faded by its distance from the centre. The skill whose icon covers
 * the anchor object is reported through EventCallUiDesigner. Init subscribes to skill-rune updates
 * and open events, hooks scroll movement and builds the icons with SetData. OnMoveing then
 * reshapes the list on every scroll step. SkillHexagramsUpdate refreshes the skill list without
 * rebuilding any icons, and Release destroys the icons and unsubscribes.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX;
using RENLABEX.Engine;
using LiteCommon;
using LitJson;
using LiteExtra;
public class UiCurveSkill : NGUIPanelBase
{
    public delegate void DelegateCallUiDesigner(CSkillBase aSkillBase);
    public Transform m_BezierPointParent;
    /// <summary>
    /// GetBezier reads indices 0 to 3: 0 and 3 are the curve's ends and 1 and 2 shape it.
    /// </summary>
    public Transform[] BezierPoint;
    public CMoudlePlay m_aMoudlePlay;
    public GameObject m_UIGrid;
    public UIScrollView m_aScrollView;
    private BoxCollider[] m_aBoxCollider;
    private UiSkillIcon[] m_aArrUiSkillIcon;
    public DelegateCallUiDesigner EventCallUiDesigner;
    public DelegateCallUiDesigner EventCallUpDateSkillBase;

    /// <summary>
    /// The index of the skill last reported; it indexes m_JobSkillList and both icon arrays alike.
    /// </summary>
    int m_index = 0;

    /// <summary>
    /// Open skills in JobSkillList order; index i matches icon and collider slot i.
    /// </summary>
    private List<CSkillBase> m_JobSkillList = new List<CSkillBase>();
    UiSkillHexagramsLogic m_iLogic;
    public override void Init()
    {
        base.Init();
        m_iLogic = UiLogic as UiSkillHexagramsLogic;
        // Removing each handler before adding it keeps a repeated Init from subscribing twice.
        m_aMoudlePlay.RoleInfo.SkillInfo.EventSkillHexagramsUpdate -= SkillHexagramsUpdate;
        m_aMoudlePlay.RoleInfo.SkillInfo.EventSkillHexagramsUpdate += SkillHexagramsUpdate;

        m_aMoudlePlay.EventSkillHxagramsOpen -= SetUpSkillHexaRedPoint;
        m_aMoudlePlay.EventSkillHxagramsOpen += SetUpSkillHexaRedPoint;

        m_aScrollView.onMoveing += OnMoveing;

        SetData();
    }

    void SetData()
    {
        var selfSkillMechanism = m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism;
        m_JobSkillList.Clear();

        // The scroll view is reset before icons are placed, so their curve offsets start from the
        // top.
        m_aScrollView.ResetPosition();
     
        for (int i = 0; i < selfSkillMechanism.JobSkillList.Count; i++)
        {
            if (selfSkillMechanism.JobSkillList[i] != null && selfSkillMechanism.JobSkillList[i].BeOpen)
            {
                m_JobSkillList.Add(selfSkillMechanism.JobSkillList[i]);
            }
        }
        // With no open skills, the arrays keep their old contents and no skill is reported.
        if (m_JobSkillList.Count <= 0)
            return;

        m_aArrUiSkillIcon = new UiSkillIcon[m_JobSkillList.Count];
        m_aBoxCollider = new BoxCollider[m_JobSkillList.Count];
        m_index = 0;
        for (int i = 0; i < m_aArrUiSkillIcon.Length; i++)
        {
            GameObject skillIcon = m_iLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillRunesWindow/SkillrunesWindow_skillMode.prefab", m_UIGrid.transform);
            if (skillIcon == null)
            {
                // A failed load leaves that slot null in both arrays, and the later loops skip
                // null entries.
                continue;
            }

            m_aArrUiSkillIcon[i] = skillIcon.GetComponent<UiSkillIcon>();
            if (m_aArrUiSkillIcon[i] != null)
            {
                m_aArrUiSkillIcon[i].UiLogic = UiLogic;
                m_aArrUiSkillIcon[i].transform.parent = m_UIGrid.transform;
                // Rows are 130 units apart going down, so the third icon (i = 2) sits at y = -260.
                m_aArrUiSkillIcon[i].transform.localPosition = new Vector3(0, i * -130, 0);
                m_aArrUiSkillIcon[i].transform.localScale = Vector3.one;
                m_aArrUiSkillIcon[i].Init(m_aMoudlePlay);
                m_aArrUiSkillIcon[i].SetUiSpriteIcon(m_JobSkillList[i]);
                m_aArrUiSkillIcon[i].m_aUiSkillTab = UiSkillTabType.Hexagrams;
                m_aArrUiSkillIcon[i].SetSkillRedPoint(m_JobSkillList[i]);
                m_aBoxCollider[i] = m_aArrUiSkillIcon[i].GetComponent<BoxCollider>();
                // The combined y is mapped from -320 to 300 onto 0 to 1: -320 gives 0, 0 gives
                // about 0.516 and 300 gives 1. Outside that range, x is left unchanged.
                float bezierSquareT = ((m_aBoxCollider[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y) + 320) / 620;
                if (bezierSquareT>= 0 && bezierSquareT <= 1)
                    m_aBoxCollider[i].transform.localPosition = new Vector3(GetBezier(bezierSquareT).x, m_aBoxCollider[i].transform.localPosition.y, m_aBoxCollider[i].transform.localPosition.z);
                // Alpha is 1 at combined y 0 and 0 at ±320; for example -160 gives 0.5.
                Setalpha(m_aArrUiSkillIcon[i].gameObject, 1 - Mathf.Abs(m_aBoxCollider[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y) / 320);
            }
        }
        // The first open skill is reported at once, and OnMoveing may then switch to whichever
        // icon covers the anchor.
        EventCallUiDesigner(m_JobSkillList[0]);
        OnMoveing();
    }
    /// <summary>
    /// Only the skill list is rebuilt here; the existing icons are kept and the skill at m_index is
    /// reported.
    /// </summary>
    private void SkillHexagramsUpdate()
    {
        var selfSkillMechanism = m_aMoudlePlay.World.Self.MechSkill as CSelfSkillMechanism;
        m_JobSkillList.Clear();
        if (selfSkillMechanism.JobSkillList == null)
            return;
        for (int i = 0; i < selfSkillMechanism.JobSkillList.Count; i++)
        {
            if (selfSkillMechanism.JobSkillList[i] != null && selfSkillMechanism.JobSkillList[i].BeOpen)
            {
                m_JobSkillList.Add(selfSkillMechanism.JobSkillList[i]);
            }
        }
        if (EventCallUpDateSkillBase != null)
            EventCallUpDateSkillBase(m_JobSkillList[m_index]);
    }
    public UIWidget AddUIWidget(GameObject obj)
    {
        UIWidget uiWidget = obj.GetComponent<UIWidget>();
        if (uiWidget == null)
            uiWidget = obj.AddComponent<UIWidget>();
        return uiWidget;
    }
    void OnMoveing()
    {
        if (m_aScrollView == null)
            return;
        for (int i = 0; i < m_aBoxCollider.Length; i++)
        {
            if (m_aBoxCollider[i] == null)
                continue;
            // Each scroll step repeats the same curve offset and fade as SetData.
            float t = ((m_aBoxCollider[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y) + 320) / 620;
            if(t>=0 && t <= 1)
            m_aBoxCollider[i].transform.localPosition = new Vector3(GetBezier(t).x, m_aBoxCollider[i].transform.localPosition.y, m_aBoxCollider[i].transform.localPosition.z);
            Setalpha(m_aArrUiSkillIcon[i].gameObject, 1-Mathf.Abs(m_aBoxCollider[i].transform.localPosition.y + m_aScrollView.transform.localPosition.y) / 320);
            
            Vector3 size = m_aBoxCollider[i].size;
            // The collider size divided by 356 is used as the box's extent in world units for the
            // anchor test.
            size = size / 356;
            // The anchor's world position must lie strictly inside the box on both x and y. The
            // first icon other than the current one that passes becomes m_index and is reported,
            // and the loop ends there.
            if ((m_aBoxCollider[i].transform.position.x - size.x / 2) < m_BezierPointParent.transform.position.x)
            {
                if ((m_aBoxCollider[i].transform.position.x + size.x / 2) > m_BezierPointParent.transform.position.x)
                {
                    if ((m_aBoxCollider[i].transform.position.y - size.y / 2) < m_BezierPointParent.transform.position.y)
                    {
                        if ((m_aBoxCollider[i].transform.position.y + size.y / 2) > m_BezierPointParent.transform.position.y)
                        {
                            if (i != m_index)
                            {
                                m_index = i;
                                EventCallUiDesigner(m_JobSkillList[m_index]);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }
    void Setalpha(GameObject obj,float alpha)
    {
        UISprite[] alluisprite = obj.GetComponentsInChildren<UISprite>();
        for(int i=0;i<alluisprite.Length;i++)
        {
            alluisprite[i].alpha = alpha;
        }
    }
    private Vector3 GetBezier(float t)
    {
        // This is the Bernstein form of a cubic: t = 0 gives point 0, t = 1 gives point 3, and t =
        // 0.5 gives (P0 + 3P1 + 3P2 + P3) / 8.
        return BezierPoint[0].localPosition * (1 - t) * (1 - t) * (1 - t) + 3 * BezierPoint[1].localPosition * t * (1 - t) * (1 - t) +
            3 * BezierPoint[2].localPosition * t * t * (1 - t) + BezierPoint[3].localPosition * t * t * t;
    }
    public override void Release()
    {
        base.Release();
        m_JobSkillList.Clear();
        m_aScrollView.onMoveing -= OnMoveing;
        if (m_aArrUiSkillIcon != null)
        {
            for (int i = 0; i < m_aArrUiSkillIcon.Length; i++)
            {
                if (m_aArrUiSkillIcon[i] != null)
                {
                    Destroy(m_aArrUiSkillIcon[i].gameObject);
                    m_aArrUiSkillIcon[i] = null;
                }
            }
        }
        m_aMoudlePlay.EventSkillHxagramsOpen -= SetUpSkillHexaRedPoint;
        m_aMoudlePlay.RoleInfo.SkillInfo.EventSkillHexagramsUpdate -= SkillHexagramsUpdate;

    }
    /// <summary>
    /// Both arguments are ignored. Each icon's red point is recomputed, and the skill-rune button's
    /// red point is turned on if any icon reports true.
    /// </summary>
    public void SetUpSkillHexaRedPoint(int nSkillId, int nHxagramId)
    {
        bool bCanOpenHexa = false;

        bool Key = false;
        for (int i = 0; i < m_aArrUiSkillIcon.Length; i++)
        {
            if (m_aArrUiSkillIcon[i] != null)
            {
                Key = m_aArrUiSkillIcon[i].SetSkillRedPoint(m_JobSkillList[i]);
                 if (Key)
                    bCanOpenHexa = true;
            }
        }

        m_iLogic.MoudelPlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.SKILL_BTN_HEXAGRES, bCanOpenHexa, false);
    }

    /// <summary>
    /// All icons are destroyed and rebuilt by SetData, which also replaces both arrays.
    /// </summary>
    public void ResetPosition()
    {
        for (int i = 0; i < m_aArrUiSkillIcon.Length; i++)
        {
            if (m_aArrUiSkillIcon[i] != null)
            {
                Destroy(m_aArrUiSkillIcon[i].gameObject);
                m_aArrUiSkillIcon[i] = null;
            }
        }
        SetData();
    }
}
