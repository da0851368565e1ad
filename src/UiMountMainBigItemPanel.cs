/*
 * Builds a grid of mount list items, one for each Setup call, from a fixed prefab path. Each item
 * receives this panel's UiLogic before its own Init, and its clicks come back through OnClickMount
 * to the public EventOnClickMount. Init must run first, because Setup returns without doing
 * anything while the cached logic is null. SetGridPost can pad a short list with inactive copies,
 * and Release removes the items, the copies and the callback.
 */
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX;
using System;

public class UiMountMainBigItemPanel : RENLABEX.Ui.NGUIPanelBase
{
    /// <summary>
    /// Same signature as the item's click delegate, so item clicks can be forwarded unchanged.
    /// </summary>
    public delegate void DelegateOnClickMount(CMountInfo aMount, UiMountListPanel panel);

    [SerializeField]
    [Tooltip("grid")]
    UIGrid m_uiGridMount;

    UiMountMainLogic m_iUiLogic;
    /// <summary>
    /// Items in creation order; RefreshMountEquipInfo and SetItemToggleSelect walk this list.
    /// </summary>
    List<UiMountListPanel> m_ltMountListPanel = new List<UiMountListPanel>();
    public DelegateOnClickMount EventOnClickMount;

    /// <summary>
    /// Inactive copies of the first item made by SetGridPost; Release destroys them.
    /// </summary>
    List<GameObject> goList = new List<GameObject>();
    public override void Init()
    {
        // The explicit cast throws InvalidCastException if UiLogic is not a UiMountMainLogic.
        m_iUiLogic = (UiMountMainLogic)this.UiLogic;
        base.Init();
    }

    /// <summary>
    /// Each call appends one item and never clears earlier ones.
    /// </summary>
    public void Setup(CMountInfo aMountInfo)
    {
        if (m_ltMountListPanel == null) { m_ltMountListPanel = new List<UiMountListPanel>(); }

        if (aMountInfo == null || m_uiGridMount == null || m_iUiLogic == null)
            return;

        SetMountItem(aMountInfo);
    }

    /// <summary>
    /// 设置坐骑item
    /// </summary>
    void SetMountItem(CMountInfo aMountInfo)
    {
        UiMountListPanel panel = null;
        GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountWindow_ItemModel.prefab", m_uiGridMount.transform);
        if (go != null)
        {
            // The position is reset so that the grid's Reposition alone decides the layout.
            go.transform.localPosition = Vector3.zero;
            panel = go.GetComponent<UiMountListPanel>();
            if (panel != null)
            {
                // UiLogic must be assigned before Init, because the item's Init casts it.
                panel.UiLogic = this.UiLogic;
                panel.Init();
                panel.Setup(aMountInfo, OnClickMount);

                m_ltMountListPanel.Add(panel);
            }
        }
    }

    /// <summary>
    /// 设置grid
    /// </summary>
    public void SetGridPost()
    {
        if (m_uiGridMount != null)
        {
            m_uiGridMount.hideInactive = false;
            // The goList.Count check means the copies are made only once, until Release clears
            // them.
            if (m_ltMountListPanel != null && m_ltMountListPanel.Count > 0 && m_ltMountListPanel.Count <= 3 &&
                m_ltMountListPanel[0] != null &&  goList.Count == 0)
            {
                for (int i=0;i< 3;++i)
                {
                    GameObject gogo = GameObject.Instantiate(m_ltMountListPanel[0].gameObject);
                    gogo.transform.parent = m_ltMountListPanel[0].transform.parent;
                    // The scale is reset to one after reparenting.
                    gogo.transform.localScale = Vector3.one;
                    gogo.SetActive(false);
                    goList.Add(gogo);
                }
                TimeCallBack.BeginForNormalCallBack(this, 0.02f, (obj) =>
                {
                    if (m_uiGridMount != null)
                    {
                        m_uiGridMount.Reposition();
                    }
                });
            }
            m_uiGridMount.Reposition();
        }
    }

    /// <summary>
    /// 移除坐骑列表item
    /// </summary>
    void RemoveMountItem()
    {
        if (m_ltMountListPanel != null && m_iUiLogic != null)
        {
            ToolsForUI.ClearPanelList(ref m_ltMountListPanel, m_iUiLogic);
        }
    }

    /// <summary>
    /// Clicks with a null panel are dropped; all others go to EventOnClickMount, if one is set.
    /// </summary>
    void OnClickMount(CMountInfo aMount, UiMountListPanel panel)
    {
        if (panel == null) { return; }

        if (EventOnClickMount != null)
        {
            EventOnClickMount(aMount, panel);
        }
    }

    /// <summary>
    /// 刷新坐骑装备或卸载
    /// </summary>
    public void RefreshMountEquipInfo()
    {
        if (m_ltMountListPanel != null)
        {
            for (int i = 0; i < m_ltMountListPanel.Count; i++)
            {
                m_ltMountListPanel[i].RefreshStatus();
            }
        }
    }

    /// <summary>
    /// 坐骑列表中设置某个item被选中
    /// </summary>
    /// <param name="nMountId"></param>
    public UiMountListPanel SetItemToggleSelect(int nMountId)
    {
        if (m_ltMountListPanel != null)
        {
            for (int i = 0; i < m_ltMountListPanel.Count; i++)
            {
                if (m_ltMountListPanel[i].Mount.MountId == nMountId)
                {
                    m_ltMountListPanel[i].SetToggleState(true);
                    return m_ltMountListPanel[i];
                }
            }
            
        }
        return null;
    }

    public override void Release()
    {
        // Runs while m_iUiLogic is still set, because RemoveMountItem needs it to clear the items.
        RemoveMountItem();
        m_iUiLogic = null;
        EventOnClickMount = null;

        for (int i =0; i < goList.Count;++i)
        {
            GameObject.Destroy(goList[i]);
        }
        goList.Clear();

        base.Release();
    }
}
