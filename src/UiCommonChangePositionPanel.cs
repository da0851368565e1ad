/*
 * Resizes a clipped scroll area and the widgets tied to it. SurePositionBuType applies clip and
 * background heights supplied by the caller, then resets the scroll. SetHeight sets thePanel's
 * clip height and the drag widget height, then refreshes the listed anchors. SetAutoHeight
 * measures the content under thePanelAnchor, clamps it and passes the result to SetHeight.
 */
using UnityEngine;
using RENLABEX;
using LiteCommon;

public class UiCommonChangePositionPanel : UiItemCommonPanelBase
{
    public UIScrollView m_uiMallItemScrollView; 	//滑动的区域
    public UISprite    m_uiSpriteBg;
    public UIPanel thePanel;

    public UIWidget thePanelAnchor;
    public UIWidget	dragScrollViewWidget;

    public UIRect[] autoHeightAnchors;
    public RENLABEX.Ui.UiEquipStarPanel m_uiEquipStarPanel;

    private int nMinBgHeight = 386;
    private int nMaxBgHeight = 580;
    /// <summary>
    /// Fixed scroll height limits applied by SetAutoHeight after the caller's own limits.
    /// </summary>
    private int nScrollViewMinHeight = 165;
    private int nScrollViewMaxHieght = 386;

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Hides the star panel, sets the scroll clip height to nScrollViewSizeY while keeping its
    /// current width, sets the background height, and resets the scroll.
    /// </summary>
    public void SurePositionBuType(bool bIsEquip, int nShowStarCount, RENLABEX.Data.ItemBaseData aItemData, int nSpriteBgSize, int nWidgetSize,int nScrollViewSizeY)
    {
        if (m_uiEquipStarPanel != null)
        {
                m_uiEquipStarPanel.gameObject.SetActive(false);
        }

        if(m_uiMallItemScrollView != null)
        {
            Vector2 _size = m_uiMallItemScrollView.panel.GetViewSize();
            m_uiMallItemScrollView.panel.baseClipRegion = new Vector4(0, 0, _size.x, (float)nScrollViewSizeY);
        }

        if(m_uiSpriteBg != null)
        {
            m_uiSpriteBg.height = nSpriteBgSize;
        }

        if(m_uiMallItemScrollView != null)
        {
            // Resetting after the clip change aligns the content to the new clip region.
            m_uiMallItemScrollView.ResetPosition();
        }
    }

    public void SetHeight(float height)
    {
        // change panel clipping range.!
        if (thePanel != null)
        {
            // The clip region is centred at 0,0 and keeps the current view width; only its height
            // changes.
            Vector2 _size = thePanel.GetViewSize();
            if (thePanel != null)
            {
                thePanel.baseClipRegion = new Vector4(0, 0, _size.x, height);
            }
        }

        //	update UIDragScrollView Control Range.
        if (dragScrollViewWidget != null)
        {
            dragScrollViewWidget.height = (int)height;
        }

        // update all bottom anchor to fit the new size.
        if (autoHeightAnchors != null)
        {
            for (int i = 0; i < autoHeightAnchors.Length; ++i)
            {
                if (autoHeightAnchors[i] != null)
                {
                    // Anchors are recalculated at once so that attached widgets follow the new
                    // height.
                    autoHeightAnchors[i].UpdateAnchors();
                }
            }
        }
    }

    public void SetAutoHeight(float minHeight, float maxHeight)
    {
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(thePanelAnchor.transform);
        float newHeight = bounds.size.y;
        // Two clamps apply: first the caller's range, then the fixed 165 to 386 range. For
        // example, bounds of 500 with a range of 100 to 600 give 500, then 386. Bounds of 50 with
        // a minimum of 100 give 100, then 165.
        newHeight = Mathf.Clamp(newHeight, minHeight, maxHeight);

        if (newHeight < nScrollViewMinHeight)
        {
            SetHeight(nScrollViewMinHeight);
        }
        else if (newHeight > nScrollViewMaxHieght)
        {
            SetHeight(nScrollViewMaxHieght);
        }
        else
        {
            SetHeight(newHeight);
        }
    }

    public override void Release()
    {
        base.Release();
    }
}
