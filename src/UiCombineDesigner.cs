/*
 * Runs the combine window at the top level: it hands UiCombineLogic to the left info panel and the
 * right panel, and forwards combine button clicks to the logic as requests. When the logic raises
 * its combine result, it refreshes the right panel's materials and the left panel's header and
 * keeps the result item. Release unsubscribes from the logic before releasing both panels.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

public class UiCombineDesigner : NGUIDesignerBase
{
   
    public UiCombineInfoPanel m_uiLeftInfoPanel;//左侧的引用
    public UiCombineRightPanel m_uiRightInfoPanel;//右侧的引用
    [SerializeField]
    [Tooltip("物品TAG标识")]
    UISprite m_uiSpriteTag;

    private UiCombineLogic m_uiCombineLogic;

    private ItemBaseData m_aItemData;

    //==========================================
    public override void Init()
    {
        base.Init();
        if (UiLogic != null)
        {
            // Direct cast, so a logic of any other type throws InvalidCastException; the handler
            // is removed again in Release.
            m_uiCombineLogic = (UiCombineLogic)UiLogic;
            m_uiCombineLogic.EventCombineResult += OnCombineResult;
        }
        if (m_uiLeftInfoPanel != null)
        {
            m_uiLeftInfoPanel.UiLogic = UiLogic;
            m_uiLeftInfoPanel.Init(m_uiCombineLogic);
            // A non-zero SelectItemID preselects that item in the left panel during Init.
            if (m_uiCombineLogic.SelectItemID != 0)
            {
                m_uiLeftInfoPanel.ChangeShopItem(m_uiCombineLogic.SelectItemID);
            }
        }
        if (m_uiRightInfoPanel != null)
        {
            m_uiRightInfoPanel.UiLogic = UiLogic;
            // The right panel gets the logic through InitLogic, not through an Init overload.
            m_uiRightInfoPanel.InitLogic(m_uiCombineLogic);
        }
    }

    /// <summary>
    /// 显示tag图标
    /// </summary>
    /// <param name="item"></param>
    public void SetTag(ItemBaseData item)
    {
        if (m_uiSpriteTag == null)
            return;
        // The tag is hidden for a null item or a corner_icon_id of 0 or less, and shown with that
        // icon otherwise.
        if (item == null || item.corner_icon_id <= 0)
        {
            CTools.SetActive(m_uiSpriteTag.gameObject, false);
            return;
        }
        CTools.SetActive(m_uiSpriteTag.gameObject, true);
        SetIcon(m_uiSpriteTag, item.corner_icon_id);

    }
    /// <summary>
    /// 操作符合后的更新操作
    /// </summary>
    /// <param name="aItemData"></param>
    private void OnCombineResult(ItemBaseData aItemData)
    {
        if (m_uiRightInfoPanel != null)
        {
            // The materials are redrawn first and then the left header, so the owned counts match
            // the completed combine.
            m_uiRightInfoPanel.ReFreshMatrial();
        }
        if (m_uiLeftInfoPanel != null)
        {
            m_uiLeftInfoPanel.RefreshItemHeadInfo();
        }

        m_aItemData = aItemData;
    }

    /// <summary>
    /// 点击合成按钮
    /// </summary>
    /// <param name="nId"></param>
    public void OnClickCombineBtn(int nId,bool bIsShow)
    {
        if (m_uiCombineLogic != null)
        {
            // Does nothing until Init has cached the logic; nId and bIsShow are passed on
            // unchanged.
            m_uiCombineLogic.RequestItemCombine(nId, bIsShow);
        }
    }

   

    public override void Release()
    {
        if (m_uiCombineLogic != null)
        {
            // Unsubscribing before the child panels are released stops a late result from
            // refreshing panels that are being torn down.
            m_uiCombineLogic.EventCombineResult -= OnCombineResult;
        }
        if (m_uiLeftInfoPanel != null)
        {
            m_uiLeftInfoPanel.Release();
        }
        if (m_uiRightInfoPanel != null)
        {
            m_uiRightInfoPanel.Release();
        }
        base.Release();
    }
}
