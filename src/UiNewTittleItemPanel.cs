/*
 * Shows one entry in the title list. Setup resolves the TitleData, checks ownership and use
 * against the title logic, and draws text, a sprite or both according to title_type1, plus a
 * quality background. Init must run first, because it casts UiLogic to UiTitleMainLogic and Setup
 * reads module data through that reference. Clicking the item raises EventCurrSelectTittle with
 * the stored role title info, title data and grey flag, and Release clears the toggle and drops
 * the logic reference.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;

public class UiNewTittleItemPanel : NGUIPanelBase
{
  
    #region  UI 引用的控件

    [SerializeField]
    [Tooltip("type1称号显示文字")]
    UILabel m_uiLabelShowType1;
    [SerializeField]
    [Tooltip("称号sprite")]
    RenlabexUISprite m_uiSpriteTitle;
    [SerializeField]
    [Tooltip("未拥有底图")]
    GameObject m_traNotOwnedRoot;
    [SerializeField]
    [Tooltip("新")]
    GameObject m_traNewSprite;
    [Tooltip("称号品质底图")]
    [SerializeField]
    RenlabexUISprite m_uiSpriteQualityBg;
    [SerializeField]
    [Tooltip("星级标记")]
    RenlabexUISprite m_uiStarLevel;
    [SerializeField]
    [Tooltip("星级 等级")]
    UILabel m_uiStarLevelLabe;
    [SerializeField]
    [Tooltip("点击事件")]
    GameObject m_uiBtnItem;
    [SerializeField]
    [Tooltip("红点")]
    Transform m_traUTitleRedPoint;
    [SerializeField]
    [Tooltip("使用")]
    GameObject m_uiUseObj;
    [SerializeField]
    [Tooltip("Toggle")]
    UIToggle m_uiToggleTitleItem;
    //升级红点
    [SerializeField]
    [Tooltip("升级红点")]
    GameObject m_uiUpLevelRedPoint;
    #endregion

    /// <summary>
    /// Raised by SelectTitleItem with this panel as its argument.
    /// </summary>
    public delegate void DelegateSelectTitleItem(UiNewTittleItemPanel panel);

    public DelegateTittleData EventCurrSelectTittle;
    public delegate void DelegateTittleData(CRoleTitleInfo cRoleTitleInfo,TitleData nTittleData, bool isGray);

    public DelegateSelectTitleItem EventSelectTitleItem;

    private UiTitleMainLogic m_iUiLogic;
    private  TitleData m_aTitleData;

    public TitleData aTitleData
    {
        get
        {
            return m_aTitleData;
        }
    }
    /// <summary>
    /// Stays null when Setup was given only TitleData.
    /// </summary>
    CRoleTitleInfo cRoleTitleInfo = null;

    public CRoleTitleInfo RoleTitleInfoData
    {
        get
        {
            return cRoleTitleInfo;
        }
    }

    /// <summary>
    /// Stored by Setup and passed unchanged to EventCurrSelectTittle.
    /// </summary>
    private bool isGrayUnHave = true;


    public override void Init()
    {
        if (null != UiLogic)
        {
            m_iUiLogic = (UiTitleMainLogic)UiLogic;
        }
        // OnClickMe is attached to m_uiBtnItem here, and SetTitleDefault hides every optional
        // part.
        ToolsForUI.AddClickEvent(m_uiBtnItem, OnClickMe);

        SetTitleDefault();
    }

    public void Setup(CRoleTitleInfo aTitleInfo,TitleData aData=null, bool IsGray=true)
    {
        // Each Setup starts from the hidden default, so parts shown for an earlier title do not
        // linger.
        SetTitleDefault();
        // A role title info takes precedence: its aTitleData is used even when aData is also
        // given.
        TitleData td = null != aTitleInfo ? aTitleInfo.aTitleData : aData;
        bool bIsOnUse = td.iId == m_iUiLogic.MoudlePlay.RoleInfo.TitleId;
        // A title counts as owned when the title logic returns info for its id. Only owned titles
        // show the in-use mark, and only for the currently equipped title id.
        bool bIsOwnd = m_iUiLogic.MoudlePlay.UITitleMainLogic.GetTitleInfoById(td.iId) != null;
        if (bIsOwnd)
        {
            RefreshTitleState(bIsOnUse);
        }
        cRoleTitleInfo = aTitleInfo;
        m_aTitleData = td;
        isGrayUnHave = IsGray;
        if (null != td)
        {
            // Type 1 shows text only: owned titles get quality-formatted white text, and unowned
            // titles get the plain string in grey.
            if (td.title_type1 == 1)
            {
                if (null != m_uiLabelShowType1)
                {
                    m_uiLabelShowType1.gameObject.SetActive(true);
                    int iStringID = td.title_performance;
                    if (bIsOwnd)
                    {
                        m_uiLabelShowType1.text = ToolsForUI.GetTitleFormatedByQuality(td.title_color, CTools.GetTextByStrID(iStringID));
                        m_uiLabelShowType1.color = Color.white;
                    }
                    else
                    {
                        m_uiLabelShowType1.text = CTools.GetTextByStrID(td.title_performance);
                        m_uiLabelShowType1.color = Color.gray;
                    }

                }
            }
            else if (td.title_type1 == 2)//修改成都用正常图片
            {
                if (null != m_uiSpriteTitle)
                {
                    m_uiSpriteTitle.gameObject.SetActive(true);
                    int iSpriteID = td.title_performance;
                    SetIcon(m_uiSpriteTitle, iSpriteID);
                }
            }
            else if (td.title_type1 == 3)
            {
				// Type 3 needs the role title info for its short name. Without it the panel
				// releases itself, and Setup stops before the quality background is set.
				if(null==aTitleInfo)
				{
					Release();
					return;
				}

                if (null != m_uiLabelShowType1)
                {
                    m_uiLabelShowType1.gameObject.SetActive(true);
                    m_uiLabelShowType1.text = aTitleInfo.GetRoleTitleName(CRoleTitleInfo.RoleTitleShowType.Small);
                    m_uiLabelShowType1.color = Color.white;
                }
                if (null != m_uiSpriteTitle)
                {
                    m_uiSpriteTitle.gameObject.SetActive(true);
                    int iSpriteID = td.title_performance;
                    // The sprite stays visible only if SetIcon reports success for the id.
                    CommonDesigner.SetObjectVisable(m_uiSpriteTitle.gameObject, SetIcon(m_uiSpriteTitle, iSpriteID));
                }
            }
            // The quality background is set for every type, using the sprite id from
            // SetTitleQualityBg.
            SetIcon(m_uiSpriteQualityBg,SetTitleQualityBg(td.title_color));

        }
        if (null != m_uiSpriteTitle)
        {
            // The sprite is greyed when the title is not owned, using the same ownership lookup as
            // above.
            if (null != m_iUiLogic.MoudlePlay.UITitleMainLogic.GetTitleInfoById(td.iId))
            {
                if (null != m_uiSpriteTitle)
                {
                    m_uiSpriteTitle.gray = false;
                }
            }
            else
            {
                if (null != m_uiSpriteTitle)
                {
                    m_uiSpriteTitle.gray = true;
                }
            }
        }
    }

    public void SetToggleSelect(bool bIsSelect)
    {
        if (null != m_uiToggleTitleItem)
        {
            m_uiToggleTitleItem.Set(bIsSelect);
        }
    }

    public void SetStar(int nStarLv)
    {
        if (null != m_uiStarLevelLabe)
        {
            // The star sprite is activated only when the label exists; for example, SetStar(3)
            // shows "3".
            CTools.SetActive(m_uiStarLevel.gameObject, true);
            m_uiStarLevelLabe.text = nStarLv.ToString();
        }
    }

    void SelectTitleItem(GameObject go)
    {
        if (null != EventSelectTitleItem)
        {

            EventSelectTitleItem(this);

        }
    }


    /// <summary>
    /// Maps quality 1 to 5 onto five consecutive sprite ids (for example, 3 gives 91202917); any
    /// other value returns 0.
    /// </summary>
    int SetTitleQualityBg(int nQuality)
    {
        int picid = 0;
        switch (nQuality)
        {
            case 1:
                picid = 91202915;
                break;
            case 2:
                picid = 91202916;
                break;
            case 3:
                picid = 91202917;
                break;
            case 4:
                picid = 91202918;
                break;
            case 5:
                picid = 91202919;
                break;
        }
        return picid;
    }
    void SetTitleDefault()
    {
        if (null != m_uiLabelShowType1)
        {
            m_uiLabelShowType1.gameObject.SetActive(false);
        }
        if (null != m_uiSpriteTitle)
        {
            m_uiSpriteTitle.gameObject.SetActive(false);
        }
        if (null != m_traNewSprite)
        {
            m_traNewSprite.gameObject.SetActive(false);
        }
        CTools.SetActive(m_uiStarLevel.gameObject, false);
        if (null != m_uiUseObj)
        {
            m_uiUseObj.SetActive(false);
        }

        // SetBtnGray(false) hides the not-owned root and SetRedPoint(false) hides m_traNewSprite,
        // so the default state shows neither.
        SetBtnGray(false);
        SetRedPoint(false);
    }

    public void RefreshTitleState(bool bIsTrue)
    {
        if (null != m_uiUseObj)
        {
            m_uiUseObj.gameObject.SetActive(bIsTrue);
        }
    }
    void SetBtnGray(bool bIsTrue)
    {
        if (m_traNotOwnedRoot != null)
        {
            m_traNotOwnedRoot.gameObject.SetActive(bIsTrue);
        }
    }

    /// <summary>
    /// Toggles m_traNewSprite, the same object SetTitleDefault hides.
    /// </summary>
    public void SetRedPoint(bool IsTrue)
    {
        if (m_traNewSprite != null)
        {
            m_traNewSprite.gameObject.SetActive(IsTrue);
        }
    }

    /// <summary>
    /// 是否显示升级红点
    /// </summary>
    /// <param name="isShow"></param>
    public void SetUpgradeRedPoint(bool isShow)
    {
        CTools.SetActive(m_uiUpLevelRedPoint, isShow);
    }


    /// <summary>
    /// Sends the values stored by the last Setup, so a click before any Setup sends nulls with the
    /// default grey flag of true.
    /// </summary>
    void OnClickMe(GameObject go)
    {
        //显示称号详细
        if (null != EventCurrSelectTittle)
        {
            EventCurrSelectTittle(cRoleTitleInfo, m_aTitleData, isGrayUnHave);
        }

    }

    public override void Release()
    {
        if(m_uiToggleTitleItem != null)
        {
            // Deselects the toggle before the base release.
            m_uiToggleTitleItem.Set(false);
        }
        if(m_iUiLogic != null)
        {
            m_iUiLogic = null;
        }
        base.Release();
    }
}
