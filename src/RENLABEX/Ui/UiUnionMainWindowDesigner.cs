/*
 * Builds the union main window: the notice text and its edit button, the basic-information panel,
 * a grid of activity icons, and the daily-login reward box with its red point. Init caches the
 * window logic, subscribes to refresh events from that logic and from the union logic, wires the
 * buttons and fills the reward area at once. ShowFinished then pushes the player's current union
 * data through the same refresh methods the events use, so first display and later updates share
 * one path. Release undoes each subscription and frees the activity group panels, so it must run
 * against the same logic object that Init cached.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
[BomberUiPanelEditor]
public class UiUnionMainWindowDesigner : NGUIDesignerBase
{
    [SerializeField]
    [Tooltip("公告内容")]
    public UILabel m_uilabelNotice = null;//公会公告内容

    [SerializeField]
    [Tooltip("公告编辑按钮")]
    public GameObject m_uiEditNotice;//公告编辑按钮

    [SerializeField]
    [Tooltip("活动的ScrollView")]
    public UIScrollView m_uiActivityListView;//活动的ScrollView

    /// <summary>
    /// Number of activity icons placed in one group row; RefreshActivityInfo divides the activity
    /// count by it, so it must stay above zero.
    /// </summary>
    [SerializeField]
    [Tooltip("活动一行几个图标")]
    private int m_uiActivityItemCountInGroup = 3;//活动一行几个图标

    [SerializeField]
    [Tooltip("活动的Table")]
    public UITable m_uiActivityTable;//活动的Table

    [SerializeField]
    [Tooltip("基本信息panel")]
    public UiUnionBasicInformationPanel m_uiBasicInfoPanel;//基本信息panel


    [SerializeField]
    [Tooltip("回顾按钮")]
    public GameObject m_uiUnionReviewBtn;//回顾按钮


    [SerializeField]
    [Tooltip("奖励图标")]
    public UISprite m_uiAwardIcon;

    [SerializeField]
    [Tooltip("奖励数量")]
    public UILabel m_uiAwardNum;

    [SerializeField]
    [Tooltip("奖励名称")]
    public UILabel m_uiAwardName;


    [SerializeField]
    [Tooltip("今日登陆人数")]
    public UILabel m_uiTodayLoginMemberNum;



    [SerializeField]
    [Tooltip("已全部领完")]
    public GameObject m_uiAwardIsFinish;

    [SerializeField]
    [Tooltip("妖塔旗帜")]
    public GameObject m_uiOccupyFlagBtn;

    [SerializeField]
    [Tooltip("公会关系")]
    public GameObject m_uiUnionRelationship;

    [SerializeField]
    [Tooltip("进入领地")]
    public GameObject m_uiEnterTerritoryBtn;


    [SerializeField]
    [Tooltip("宣传按钮")]
    public GameObject m_uiPublicityBtn;    



    /// <summary>
    /// Cache for the red-point component on the award icon, filled on first use by AwardRedPoint.
    /// </summary>
    private UiCommonRedPointPanel m_uiAwardRedPointPanel;


    /// <summary>
    /// Looks up the red point lazily and keeps it once found; while the icon is unassigned or has
    /// no such component it returns null and tries again on the next access.
    /// </summary>
    public UiCommonRedPointPanel AwardRedPoint
    {
        get
        {
            if (null == m_uiAwardRedPointPanel && m_uiAwardIcon != null)
            {
                m_uiAwardRedPointPanel = m_uiAwardIcon.gameObject.GetComponent<UiCommonRedPointPanel>();
            }
            return m_uiAwardRedPointPanel;
        }
    }
    private UiUnionMainLogic m_iUiLogic;
    /// <summary>
    /// One entry per group row built by RefreshActivityInfo; UpdateUnionActiveInfo and
    /// RefreshActivityEffectState forward their calls to every entry.
    /// </summary>
    private List<UiUnionMainWindowActivityGroupItemPanel> m_ltActivityItems;
    /// <summary>
    /// Handles both the union-info event and the first fill from ShowFinished; a null union info
    /// leaves the notice and basic panel as they were.
    /// </summary>
    private void RefreshUnionInfoChange(CUnionInfo unionInfo)
    {
        if(unionInfo == null)
        {
            return;
        }

        //快速设置声明
        //公会公告
        RefreshUnionNoticeInfoChange(unionInfo.UnionNotice);

        //设置基本信息
        if (m_uiBasicInfoPanel != null)
        {
            // The basic panel gets the logic and the play module before Init, and Init runs again
            // on every refresh before SetBasicInfo reads the new union info.
            m_uiBasicInfoPanel.UiLogic = m_iUiLogic;
            m_uiBasicInfoPanel.MoudlePlay = m_iUiLogic.MoudlePlay;
            m_uiBasicInfoPanel.Init();
            m_uiBasicInfoPanel.SetBasicInfo(unionInfo);
        }
    }

    /// <summary>
    /// Icon changes go only to the basic panel; nothing else in this window shows the union icon.
    /// </summary>
    private void RefreshUnionIconInfoChange(CUnionIconInfo unionIconInfo)
    {
        m_uiBasicInfoPanel.RefreshUnionIconInfoChange(unionIconInfo);
    }

    private void RefreshUnionNoticeInfoChange(string notice) 
    {
        if (null != m_uilabelNotice)
        {
            m_uilabelNotice.text = notice;
        }
        if (m_uiEditNotice != null)
        {
            // The edit button is shown or hidden on each notice refresh, so it follows the
            // player's current edit right.
            if (m_iUiLogic.MoudlePlay.LogicUnion.CanEditNotice())
            {
                m_uiEditNotice.SetActive(true);
            }
            else
            {
                m_uiEditNotice.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 生成活动
    /// </summary>
    /// <param name="activityinfo"></param>
    private void RefreshActivityInfo(List<CUnionActivityInfo> activityinfo)
    {
        // A null list leaves the existing groups on screen; an empty list still clears them and
        // builds no groups.
        if(activityinfo == null)
        {
            return;
        }
        //清空最近比赛
        ReleaseRecentItemList();
        // The list is recreated here if it is null, so the Add calls below always have a target.
        if (m_ltActivityItems == null)
        {
            m_ltActivityItems = new List<UiUnionMainWindowActivityGroupItemPanel>();
        }
        //we need to initialize total items
        int nNumOfGroup = (int)Mathf.Ceil((float)activityinfo.Count / m_uiActivityItemCountInGroup);
        // One list object is reused for every group and cleared at the start of each pass, so
        // Setup must take what it needs before the next group is filled.
        List<CUnionActivityInfo> tempList = new List<CUnionActivityInfo>();
        for (int i = 0; i < nNumOfGroup; i++)
        {
            tempList.Clear();
            //创建一个container！
            GameObject itemContainer = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionMain_ActivityListModel.prefab", m_uiActivityTable.transform);
            if (null != itemContainer)
            {
                //set data to list
                int StartItemIndex = i * m_uiActivityItemCountInGroup;
                // Copies the slice for group i; with 7 activities and 3 per group, group 2 starts
                // at index 6, takes index 6, then breaks at 7, so the last row holds one icon.
                for (int NewGroupIndex = StartItemIndex + m_uiActivityItemCountInGroup, j = StartItemIndex; j < NewGroupIndex; ++j)
                {
                    if (j > activityinfo.Count - 1)
                    {
                        break;
                    }
                    tempList.Add(activityinfo[j]);
                }

                //然后处理位置信息
                itemContainer.transform.localPosition = Vector3.zero;
                itemContainer.transform.localScale = Vector3.one;
                //安排数据
                UiUnionMainWindowActivityGroupItemPanel panel = itemContainer.GetComponent<UiUnionMainWindowActivityGroupItemPanel>();
                // A container without the group panel component is removed and the loop stops, so
                // any later groups are not built in this refresh.
                if (panel == null)
                {
                    //移除
                    m_iUiLogic.RemovePanel(itemContainer);
                    break;
                }

                panel.UiLogic = m_iUiLogic;
                panel.Init();
                panel.Setup(tempList);
                m_ltActivityItems.Add(panel);
            }
        }
        // Reposition and ResetPosition run after all groups are added, so the table lays out the
        // new rows and the scroll view returns to its start.
        if (m_uiActivityTable != null)
        {
            m_uiActivityTable.Reposition();
        }
        if (m_uiActivityListView != null)
        {
            m_uiActivityListView.ResetPosition();
        }
    }
    /// <summary>
    /// 更新单个活动数据
    /// </summary>
    private void UpdateUnionActiveInfo(CUnionActivityInfo activeInfo)
    {
        if (null == m_ltActivityItems)
        {
            return;
        }
        // Called for both the activity-update and the foreign-currency events; the info goes to
        // every non-null group panel, and each panel's own code handles it.
        int nCount = m_ltActivityItems.Count;
        for (int i = 0; i < nCount; i++)
        {
            if (m_ltActivityItems[i] != null)
            {
                m_ltActivityItems[i].UpdateUnionActiveInfo(activeInfo);
            }
        }
    }

    private void ReleaseRecentItemList()
    {
        // Each panel is given the logic again before Release, then ToolsForUI.ClearPanelList
        // handles the list itself.
        ToolsForUI.ClearPanelList(ref m_ltActivityItems, (this.UiLogic), delegate(UiUnionMainWindowActivityGroupItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = this.UiLogic;
                aPanel.Release();
            }
        });
    }

    /// <summary>
    /// 设置活动特效状态
    /// </summary>
    private void RefreshActivityEffectState(bool state) 
    {
        // Forwards the effect on/off state to every non-null group row.
        if (null == m_ltActivityItems)
        {
            return;
        }
        int nCount = m_ltActivityItems.Count;
        for (int i = 0; i < nCount; i++)
        {
            if (m_ltActivityItems[i] != null)
            {
                m_ltActivityItems[i].RefreshActivityEffectState(state);
            }
        }
    }

    private void OnActivityitemBtnClick(UnionActivityData activityData)
    {
        if (activityData != null)
        {
            m_iUiLogic.OnActiveItemClick(activityData);
        }
    }

    //领取奖励
    private void SetTheRewardInfo()
    {
        // The amount label is hidden on every refresh; only the icon, name and login count are
        // shown.
        if (m_uiAwardNum != null)
        {
            m_uiAwardNum.FastSetActive(false);
        }

        ItemBaseData ibdata;
        // The current reward box ID is looked up in the item table; if it is missing, ibdata stays
        // null, the icon is not changed and the name check below skips the label.
        if (AData<ItemBaseData>.Dict.TryGetValue(CGameMaster.Instance.MoudlePlay.LogicUnion.TheCurRewaredBoxID, out ibdata))
        {
            SetIcon(m_uiAwardIcon, ibdata.icon);
        }

        if (null != m_uiAwardName && null != ibdata)
        {
            m_uiAwardName.text = ibdata.name;
        }


        if (m_uiTodayLoginMemberNum != null)
        {
            // Shows logged-in members against the required count, e.g. "4 / 10".
            m_uiTodayLoginMemberNum.text = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.DayLoginRoleNum + " / " + CGameMaster.Instance.MoudlePlay.LogicUnion.NeedPersonNum;
        }

        //设置活动红点
        if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo != null)
        {
            // The red point is lit only when enough members have logged in and not every award has
            // been taken, e.g. 10 of 10 with one award left gives true, 9 of 10 gives false.
            bool redpointstate = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.DayLoginRoleNum >= CGameMaster.Instance.MoudlePlay.LogicUnion.NeedPersonNum
                && (!m_iUiLogic.AlreadyReceivedAllAwards());

            CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MenuUnion_GetReward, redpointstate);
        }
    }



    //领取活动奖励
    [BomberUiMethodEditor]
    private void OnClickTheGetReward(GameObject go)
    {
        // A box ID of -1 stops the claim with a notice before the login count is checked.
        if (CGameMaster.Instance.MoudlePlay.LogicUnion.TheCurRewaredBoxID == -1)
        {
            CGameMaster.Instance.MoudlePlay.ShowNotice(90095440);//当前奖励箱 已经领完了 
            return;
        }

        if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.DayLoginRoleNum < CGameMaster.Instance.MoudlePlay.LogicUnion.NeedPersonNum)
        {
            CGameMaster.Instance.MoudlePlay.ShowNotice(90095435);//当前人数不足
            return;
        }

        // Both checks passed, so the window logic performs the claim.
        m_iUiLogic.OnClcikGetReward();
    }





    /// <summary>
    /// Initialize attr data
    /// </summary>
    public override void Init()
    {
        // The cast expects the window logic to be a UiUnionMainLogic; every refresh and click
        // handler below uses this cached field.
        m_iUiLogic = (UiUnionMainLogic)this.UiLogic;

        m_iUiLogic.EventRefreshUnionInfo += RefreshUnionInfoChange;
        m_iUiLogic.EventRefreshUnionIconInfo += RefreshUnionIconInfoChange;
        m_iUiLogic.EventRefreshUnionNoticeInfo += RefreshUnionNoticeInfoChange;
        m_iUiLogic.EventRefreshUnionActivityInfo += RefreshActivityInfo;

        // The create-success handler has an empty body, so this subscription changes nothing on
        // screen.
        m_iUiLogic.MoudlePlay.LogicUnion.EventCreateUnionSuccess += UnionCreateSuccess;
        m_iUiLogic.MoudlePlay.LogicUnion.EventUpdateUnionActiveMsg += UpdateUnionActiveInfo;

        // This currency event reuses the activity-update handler, so its payload is passed on to
        // every group row the same way.
        m_iUiLogic.MoudlePlay.LogicUnion.EventDelegateReceiveUnionForeigncurrency += UpdateUnionActiveInfo;
        m_iUiLogic.MoudlePlay.LogicUnion.EventRefreshActivityEffectState += RefreshActivityEffectState;

        ToolsForUI.AddClickEvent(m_uiEditNotice, OnClickEditNoticeBtn);
        ToolsForUI.AddClickEvent(m_uiUnionReviewBtn, OnClickReviewBtn);
        ToolsForUI.AddClickEvent(m_uiOccupyFlagBtn, OnClickOccupyFlagBtn);
        ToolsForUI.AddClickEvent(m_uiEnterTerritoryBtn, OnClickEnterTerritoryBtn);
        ToolsForUI.AddClickEvent(m_uiUnionRelationship, OnClickUnionRelationshipBtn);
        ToolsForUI.AddClickEvent(m_uiPublicityBtn, OnClickPubnlicityBtn);
        // Binds the red point on the award icon to the same function type that SetTheRewardInfo
        // switches.
        if (AwardRedPoint != null)
        {
            AwardRedPoint.Init(m_iUiLogic.MoudlePlay, RedPointFunctionType.MenuUnion_GetReward);
        }
        if (m_uiAwardIcon != null)
        {
            ToolsForUI.AddClickEvent(m_uiAwardIcon.gameObject, OnClickTheGetReward);
        }
        

        // Subscribing before the direct call keeps the reward area current both now and after each
        // successful claim.
        CGameMaster.Instance.MoudlePlay.LogicUnion.GetTheRewardBoxSucces += SetTheRewardInfo;
        SetTheRewardInfo();
        base.Init();
    }

    /// <summary>
    /// release some resources
    /// </summary>
    public override void Release()
    {
        // Each removal matches an Init subscription; a handler left attached would keep calling
        // into this window after it is released.
        m_iUiLogic.EventRefreshUnionInfo -= RefreshUnionInfoChange;
        m_iUiLogic.EventRefreshUnionIconInfo -= RefreshUnionIconInfoChange;
        m_iUiLogic.EventRefreshUnionNoticeInfo -= RefreshUnionNoticeInfoChange;
        m_iUiLogic.EventRefreshUnionActivityInfo -= RefreshActivityInfo;

        m_iUiLogic.MoudlePlay.LogicUnion.EventCreateUnionSuccess -= UnionCreateSuccess;
        m_iUiLogic.MoudlePlay.LogicUnion.EventUpdateUnionActiveMsg -= UpdateUnionActiveInfo;

        m_iUiLogic.MoudlePlay.LogicUnion.EventDelegateReceiveUnionForeigncurrency -= UpdateUnionActiveInfo;
        m_iUiLogic.MoudlePlay.LogicUnion.EventRefreshActivityEffectState -= RefreshActivityEffectState;

        CGameMaster.Instance.MoudlePlay.LogicUnion.GetTheRewardBoxSucces -= SetTheRewardInfo;

        // The basic panel is released before the activity groups, and the base release runs last.
        if(m_uiBasicInfoPanel != null)
        {
            m_uiBasicInfoPanel.Release();
        }

        // Releases the group panels built by RefreshActivityInfo.
        ReleaseRecentItemList();

        base.Release();
    }

    /// <summary>
    /// When the screen display finished, it will be call
    /// </summary>
    public override void ShowFinished()
    {

        //数据错误！！！
        if(m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo == null)
        {
            // Without union data nothing is refreshed, so the publicity button, basic info, notice
            // and activities keep their prefab state.
            return;
        }

        //设置公会信息
        if (m_uiPublicityBtn != null)
        {
            // Only the president sees the publicity button.
            if (m_iUiLogic.MoudlePlay.LogicUnion.IsPresident())
            {
                m_uiPublicityBtn.SetActive(true);
            }
            else
            {
                m_uiPublicityBtn.SetActive(false);
            }
        }
        // Goes through the same handler as the union-info event; that handler sets the notice too,
        // and the call below sets it again from the same value.
        RefreshUnionInfoChange(m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo);

        //公告
        RefreshUnionNoticeInfoChange(m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionNotice);

        //活动
        RefreshActivityInfo(m_iUiLogic.MoudlePlay.LogicUnion.UnionSmallActivityInfo);

        // The base ShowFinished runs after all refreshes are done.
        base.ShowFinished();
    }


    private void OnClickReviewBtn(GameObject go)
    {
        m_iUiLogic.OpenUnionReviewPanel();
    }

    /// <summary>
    /// 编辑公告
    /// </summary>
    /// <param name="go"></param>
    private void OnClickEditNoticeBtn(GameObject go)
    {
        m_iUiLogic.OpenEditUnionNotice();
    }

    /// <summary>
    /// 查询其他公会
    /// </summary>
    /// <param name="go"></param>
    private void OnClickOtherUnionListBtn(GameObject go)
    {
        m_iUiLogic.OpenVisitUnionListUI();
    }

    /// <summary>
    /// 妖塔旗帜
    /// </summary>
    /// <param name="go"></param>
    private void OnClickOccupyFlagBtn(GameObject go)
    {
        UiUnionOccupyFlagLogic uiLogic = new UiUnionOccupyFlagLogic(m_iUiLogic.MoudlePlay);
        uiLogic.Open();
    }
    /// <summary>
    /// 公会关系
    /// </summary>
    /// <param name="go"></param>
    private void OnClickUnionRelationshipBtn(GameObject go) 
    {
        m_iUiLogic.OpenUnionRelationshipUI();
    }
    /// <summary>
    ///进入领地
    /// </summary>
    /// <param name="go"></param>
    private void OnClickEnterTerritoryBtn(GameObject go) 
    {
        m_iUiLogic.GotoTerritory();
    }

    private void UnionCreateSuccess()
    {
       
    }

    /// <summary>
    /// 宣传按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnClickPubnlicityBtn(GameObject go)
    {
        m_iUiLogic.OpenPublicityPanel();
    }
}

}
