/*
 * Displays one head-frame cell: its frame sprite, its quality background, and markers for new,
 * equipped and not owned. Setup reads all of these from the given item info, and clicking the
 * toggle hands the panel to EventOnClick so the owner can change the selection.
 */
using System;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Game;

public class UiTitleHeadFrameItemPanel : RENLABEX.Ui.NGUIPanelBase
{
    [SerializeField, Tooltip("sprite")]
    RenlabexUISprite m_uiSpriteShow = null;

    [SerializeField, Tooltip("品质底图")]
    RenlabexUISprite m_uiSpriteQualityBg = null;

    [SerializeField, Tooltip("点击Toggle")]
    UIToggle m_uiToggle = null;

    [SerializeField, Tooltip("新获得提示")]
    GameObject m_traNewSprite = null;

    [SerializeField, Tooltip("使用中提示")]
    GameObject m_uiUseObj = null;

    [SerializeField, Tooltip("未获得提示")]
    GameObject m_uiNotHaveObj = null;

    UiTitleMainLogic m_iUiLogic = null;
    public Action<UiTitleHeadFrameItemPanel> EventOnClick;
    /// <summary>
    /// Setup sets this and Release clears it; owners compare DataInfo.nDataId to find the selected
    /// cell.
    /// </summary>
    CHeadFrameItemInfo m_aInfo;
    public CHeadFrameItemInfo DataInfo
    {
        get { return m_aInfo; }
    }

    public override void Init()
    {
        base.Init();
        m_iUiLogic = UiLogic as UiTitleMainLogic;
        ToolsForUI.AddClickEvent(m_uiToggle, OnClickMe);
    }

    public override void Release()
    {
        m_aInfo = null;
        EventOnClick = null;
        m_iUiLogic = null;
        base.Release();
    }

    public void Setup(CHeadFrameItemInfo info)
    {
        m_aInfo = info;
        if (m_uiToggle != null)
        {
            // Group 0 leaves the toggle outside any NGUI radio group, so selection is set only
            // through SetToggleSelect by the owner.
            m_uiToggle.group = 0;
        }
        SetIcon(m_uiSpriteShow, info.TempData.headframe_resource);
        SetIcon(m_uiSpriteQualityBg,GetTitleQualityBg(info.TempData.nQuality));

        // 上门红点
        CTools.SetActive(m_traNewSprite, info.bIsShowNew);
        // 正在使用标志
        CTools.SetActive(m_uiUseObj, info.nDataId == m_iUiLogic.MoudlePlay.RoleInfo.nHeadFrameId);
        // 未获得标志
        CTools.SetActive(m_uiNotHaveObj, info.nLastTime == 0);
    }

    public void SetToggleSelect(bool bIsSelect)
    {
        if (m_uiToggle != null)
        {
            m_uiToggle.Set(bIsSelect);
        }
    }
    /// <summary>
    /// 称号品质底图
    /// </summary>
    int GetTitleQualityBg(int nQuality)
    {
        // Qualities 1 to 5 each map to a sprite id; any other quality returns 0.
        int nSpriteId = 0;
        switch (nQuality)
        {
            case 1:
                nSpriteId = 91202915;
                break;
            case 2:
                nSpriteId = 91202916;
                break;
            case 3:
                nSpriteId = 91202917;
                break;
            case 4:
                nSpriteId = 91202918;
                break;
            case 5:
                nSpriteId = 91202919;
                break;
        }
        return nSpriteId;
    }

    void OnClickMe(GameObject go)
    {
        // With no handler attached, the click is ignored.
        if (null != EventOnClick)
        {
            EventOnClick(this);
        }
    }
}
