/*
 * Backs a pop-up notice with a title, a content text, the name and difficulty of an instance, an
 * optional cost list from that instance's explore_cost, and two button descriptions. One of the
 * two open methods sets the window level and the cost flag. SetupData then stores the texts,
 * instance and buttons and marks the logic ready, and only then does Open queue the prefabs;
 * calling Open alone before that returns at once. Close clears the cost list and the ready flag.
 */
using System.Collections.Generic;

namespace RENLABEX.Ui
{
  public class UiFindingAcupointNoticLogic : BomberUiLogicBase
  {
    private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianXueNoticeWindow/ui_DianXueNoticeWindow.prefab";

    public const string strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
    private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

    /// <summary>
    /// Window level reported by UIWindowLevel; each open method sets it and Close leaves it as is.
    /// </summary>
    private BomberUiLogicBase.E_UIWindow_Level m_eWndLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI; 
    public RENLABEX.Game.CMoudlePlay MoudlePlay
    {
      get
      {
        return this.m_iMoudlePlay;
      }
    }

    public string TitleStr { get {
        return CTools.GetTextByStrID(m_nTitleStrId);
      } }
    public string ContentStr
    {
      get
      {
        return CTools.GetTextByStrID(m_nContentStrId);
      }
    }
    public string InstanceName
    {
      get
      {
        // Empty unless the instance was found and its belong_group_id names an entry in the group
        // table.
        if (m_instanceData != null)
        {
          if (LiteExtra.AData<RENLABEX.Data.InstanceGroupData>.Dict.ContainsKey(m_instanceData.belong_group_id))
          {
            RENLABEX.Data.InstanceGroupData data = LiteExtra.AData<RENLABEX.Data.InstanceGroupData>.Dict[m_instanceData.belong_group_id];
            if (data != null)
            {
              return CTools.GetTextByStrID(data.instance_group_name);
            }
          }
        }
        return "";
      }
    }
    public string InstanceLevel
    {
      get
      {
        if (m_instanceData != null)
        {
          return CTools.GetTextByStrID(m_instanceData.difficulty_name);
        }
        return "";
      }
    }
    /// <summary>
    /// Filled by SetupData with AddRange and emptied only by Close, so two setups without a Close
    /// append both cost lists.
    /// </summary>
    private List<RENLABEX.Data.ItemNeed> m_ltCost = new List<RENLABEX.Data.ItemNeed>();

    public List<RENLABEX.Data.ItemNeed> ListCost
    {
      get
      {
        return m_ltCost;
      }
    }
    /// <summary>
    /// Text and click callback for one button, passed through unchanged by SetupData.
    /// </summary>
    public class BtnDesc
    {
      public string strBtnText = "";
      public DelegateBtnCallback EventCallback;
    }
    public BtnDesc LeftBtn { get { return m_aLeftBtn; } }
    public BtnDesc RightBtn { get { return m_aRightBtn; } }
    //是否需要展示消耗
    private bool m_bShowCost = true;
  
    public bool ShowCost { get { return m_bShowCost; } }

    /// <summary>
    /// Set only by OpenWithContentAndBtnNoCostIcon and kept by Close, so once set the name stays
    /// until that method runs again.
    /// </summary>
    private string m_strTeamName = "";
  
    public string TeamName { get { return m_strTeamName; } }
  
    public delegate void DelegateBtnCallback();

    public UiFindingAcupointNoticLogic(RENLABEX.Game.CMoudlePlay iMoudle)
    {
      m_iMoudlePlay = iMoudle;
    }

    public override void Open()
    {
      // Nothing opens until SetupData has run since the last Close.
      if (!m_isInited)
      {
        return;
      }
      
      AddNeedResources(strPathUi, BomberUiLogicBase.TUiResourceType.EUi);
      AddNeedResources(strCommonItemPathUi, BomberUiLogicBase.TUiResourceType.EPanel);
      base.Open();
    }

    private bool m_isInited = false;
    private int m_nTitleStrId;
    private int m_nContentStrId;
    private RENLABEX.Data.InstanceData m_instanceData;
    private BtnDesc m_aLeftBtn;
    private BtnDesc m_aRightBtn;

    public void SetupData(int nTitleStrId, int nContentStrId, int nInstanceId, BtnDesc leftBtn, BtnDesc rightBtn)
    {
      m_nTitleStrId = nTitleStrId;
      m_nContentStrId = nContentStrId;
      // An id missing from the instance table leaves the instance null and adds no cost, but the
      // window still becomes ready.
      m_instanceData = null;
      if (LiteExtra.AData<RENLABEX.Data.InstanceData>.Dict.ContainsKey(nInstanceId))
      {
        RENLABEX.Data.InstanceData data = LiteExtra.AData<RENLABEX.Data.InstanceData>.Dict[nInstanceId];
        m_instanceData = data;
        if (data != null)
        {
          RENLABEX.Data.ItemNeed[] arrItems = data.explore_cost;
          if (arrItems != null)
          {
            m_ltCost.AddRange(arrItems);
          }
        }
      }

      m_aLeftBtn = leftBtn;
      m_aRightBtn = rightBtn;
      m_isInited = true;
    }

    public void OpenWithContentAndBtn(int nTitleStrId, int nContentStrId, int nInstanceId, BtnDesc leftBtn, BtnDesc rightBtn, E_UIWindow_Level uiWndLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI)
    {
      m_eWndLevel = uiWndLevel;
      m_bShowCost = true;
      SetupData(nTitleStrId, nContentStrId, nInstanceId, leftBtn, rightBtn);
      Open();
    }

    //添加了不展示消耗和对方是自己还是活动发起者 
    public void OpenWithContentAndBtnNoCostIcon(int nTitleStrId, int nContentStrId, int nInstanceId,bool bIsSelfOwner, BtnDesc leftBtn, BtnDesc rightBtn, E_UIWindow_Level uiWndLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI)
    {
      m_eWndLevel = uiWndLevel;
      m_bShowCost = false;
      // Chooses between two text ids by bIsSelfOwner.
      m_strTeamName = bIsSelfOwner?CTools.GetTextByStrID(90090167): CTools.GetTextByStrID(90090141);
      SetupData(nTitleStrId, nContentStrId, nInstanceId, leftBtn, rightBtn);
      Open();
    }

    public override void Close()
    {
      m_ltCost.Clear();
      m_isInited = false;
      // Restores the default of showing costs for the next opening.
      m_bShowCost = true;
      base.Close();
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
      return m_eWndLevel;
    }
  }
}
