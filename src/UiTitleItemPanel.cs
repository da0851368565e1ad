/*
 * Shows one title entry in a list and reports clicks on it. Init hooks the toggle's click to raise
 * EventSelectTitleItem with this panel, hides the equipped markers and red dot, and clears the
 * toggle. SetupTitleItem then fills in the name, the equipped marker and the background from the
 * data. The owner can later call SetToggleSelect, RefreshTitleState and SetRedPoint, and Release
 * unhooks the click handler and the event.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
public class UiTitleItemPanel : NGUIPanelBase
{

    /// <summary>
    /// Listeners receive the panel itself, so they can read aTitleData from it.
    /// </summary>
    public delegate void DelegateSelectTitleItem(UiTitleItemPanel panel);

    
    [SerializeField]
    [TooltipAttribute("title名称")]
    UILabel m_uiLabelTitleName;

    [SerializeField]
    [TooltipAttribute("当前装备")]
    Transform m_traCurTitle;
    
    [SerializeField]
    [TooltipAttribute("当前装备的sprite")]
    Transform m_traCurTitleSprite;

    [SerializeField]
    [TooltipAttribute("uitoggle")]
    UIToggle m_uiToggleTitleItem;

    [SerializeField]
    [TooltipAttribute("底图bg")]
    RenlabexUISprite m_uiSpriteBg;

    [SerializeField]
    [TooltipAttribute("红点")]
    RenlabexUISprite m_uiSpriteRedPoint;


    public DelegateSelectTitleItem EventSelectTitleItem;

    TitleData m_aTitleData;


    public override void Init()
    {
        if (m_uiToggleTitleItem != null)
        {
            // Selection is driven by the click, not by the toggle's value change.
            UIEventListener.Get(m_uiToggleTitleItem.gameObject).onClick = SelectTitleItem;
        }

        if (m_traCurTitle != null)
        {
            m_traCurTitle.gameObject.SetActive(false);
        }

        if (m_traCurTitleSprite != null)
        {
            m_traCurTitleSprite.gameObject.SetActive(false);
        }

        if (m_uiToggleTitleItem != null)
        {
            // Allowing no option lets Set(false) leave this toggle off, so the item starts
            // unselected.
            m_uiToggleTitleItem.optionCanBeNone = true;
            m_uiToggleTitleItem.Set(false);
        }
        SetRedPoint(false);
        
        base.Init();
    }

    public TitleData aTitleData 
    {
        get { return m_aTitleData; }
    }

    public void SetupTitleItem(TitleData aTitleData,RENLABEX.Game.CRoleTitleInfo aTitleInfo,int nCurTitleid)
    {
        // Null data leaves the earlier data and display unchanged.
        if (aTitleData != null)
        {
            m_aTitleData = aTitleData;
            if (m_uiLabelTitleName != null)
            {
                // title_name holds a numeric text id. If it is not numeric, int.Parse throws after
                // m_aTitleData is already stored, and the label and markers stay unchanged.
                var nameid = int.Parse(aTitleData.title_name);
                m_uiLabelTitleName.text = ToolsForUI.GetTitleFormatedByQuality(aTitleData.title_color, CTools.GetTextByStrID(nameid));
                // The marker and background updates are nested inside the label check, so without
                // a label only the stored data changes.
                if (m_traCurTitleSprite != null)
                {
                    // For example, with nCurTitleid 5 and iId 5 the equipped sprite shows, and any
                    // other id hides it.
                    if (aTitleData.iId == nCurTitleid)
                    {
                        m_traCurTitleSprite.gameObject.SetActive(true);
                    }
                    else {
                        m_traCurTitleSprite.gameObject.SetActive(false);
                    }

                }
                // The background shows only when no role title info was passed for this entry.
                if (aTitleInfo != null)
                {
                    m_uiSpriteBg.gameObject.SetActive(false);
                }
                else {
                    m_uiSpriteBg.gameObject.SetActive(true);
                }
            }

        }
    }

    void SelectTitleItem(GameObject go)
    {
        if (EventSelectTitleItem != null)
        {
            EventSelectTitleItem(this);
        }
    }



    public void SetToggleSelect()
    {
        if (m_uiToggleTitleItem != null)
        {
            m_uiToggleTitleItem.Set(true);
        }
    }
    public void RefreshTitleState(bool bIsTrue)
    {
        if (m_traCurTitleSprite != null)
            m_traCurTitleSprite.gameObject.SetActive(bIsTrue);
    }

    public void SetRedPoint(bool bIsTrue)
    {
        if (m_uiSpriteRedPoint != null)
            m_uiSpriteRedPoint.gameObject.SetActive(bIsTrue);
    }





    public override void Release()
    {
        if (m_uiToggleTitleItem != null)
        {
            UIEventListener.Get(m_uiToggleTitleItem.gameObject).onClick = null;
            // The data is cleared only when the toggle exists.
            m_aTitleData = null;
        }
        EventSelectTitleItem = null;
        base.Release();
    }
}
