/*
 * A single cell of the medal bag list that draws one medal's quality background, tag, icon and
 * season badge. It forwards a click on the cell to the callback handed to SetData, passing the
 * medal that was set. The selected and red-point marks are switched on from outside, and SetData
 * or Release turns them back off.
 */
using RENLABEX.Ui;
using RENLABEX.Data;
using System;
using RENLABEX.Game;
using UnityEngine;

public class UiMedalBagItemPanel : UiItemCommonPanelBase
{
    [SerializeField]
    [Header("背景底")]
    RenlabexUISprite mOpenBg;
    [SerializeField]
    [Header("ICON")]
    RenlabexUISprite mIcon;
    [SerializeField]
    [Header("赛季")]
    RenlabexUISprite mSeason;
    [SerializeField]
    [Header("可点击对象")]
    GameObject mClickObj;
    [SerializeField]
    [Header("选中_toggle")]
    UIToggle Select_toggle;
    [SerializeField]
    [Header("选中_标志")]
    GameObject Select_Mark;
    [SerializeField]
    [Header("红点_标志")]
    GameObject RedPoint_Mark;


    Action<CMedalInfo> EventClick;
    CMedalInfo mMedalInfo;

    public override void Release()
    {
        // The callback, the toggle and the selected mark are cleared so a pooled cell comes back
        // clean. The red point is only reset by SetData.
        EventClick = null;
        if (null != Select_toggle) Select_toggle.Set(false);
        ToolsForUI.FastSetActive(Select_Mark, false);
    }

    public void SetData(CMedalInfo _info, Action<CMedalInfo> _clickEvent = null, bool _bSelected = false)
    {
        // Both marks are reset first, so a reused cell shows a mark only if its owner sets it
        // again.
        ToolsForUI.FastSetActive(Select_Mark, false);
        ToolsForUI.FastSetActive(RedPoint_Mark, false);
        mMedalInfo = _info;
        // With a null medal, only the marks are reset and the stored medal becomes null. The click
        // handler and callback are left as they were.
        if (null != _info)
        {
            // Quality and tag are drawn only when the item ID has an ItemBaseData entry. The icon
            // and season badge are set in either case.
            if (ItemBaseData.Dict.ContainsKey(_info.nId))
            {
                SetQualityIcon(mOpenBg, ItemBaseData.Dict[_info.nId].quality);
                SetTag(ItemBaseData.Dict[_info.nId]);
            }
            this.SetIcon(mIcon, _info.strIconPath);
            base.SetIcon(mSeason, _info.strSeasonId);
            ToolsForUI.AddClickEvent(mClickObj, OnClick);
            EventClick = _clickEvent;
            if (null != Select_toggle) Select_toggle.Set(_bSelected);
        }
    }
    void OnClick(UnityEngine.GameObject go)
    {
        if (EventClick != null)
        {
            EventClick(mMedalInfo);
        }
    }

    public void SetSelectMarked()
    {
        ToolsForUI.FastSetActive(Select_Mark, true);
    }

    public void SetRedPoint()
    {
        ToolsForUI.FastSetActive(RedPoint_Mark, true);
    }
}
