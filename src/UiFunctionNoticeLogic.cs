/*
 * Drives the function-unlock popup. For the selected function id, it reads the MeunButtonData row
 * into a DataOfTheDesigner with title, description, background, rewards and notice text. It also
 * builds a level list with one LevelShowInfo per LevelupData row, marked against the player's
 * level, job and claimed state and sorted by level. Open(id, state) sets the current id and state,
 * registers the 659 reward-result callback, builds the data and then queues the prefabs.
 * RefreshTheRightShow and GetNextNotice change the current id and rebuild the data. GeTTheReward
 * sends message 658 for the current id, and the 659 handler marks that function as claimed in
 * UIMainWnd.allOpenFunctionID and calls RefreshTheDesigenr.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Ui;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;

/// <summary>
/// 功能开启提示
/// </summary>
public class UiFunctionNoticeLogic : RENLABEX.Ui.BomberUiLogicBase
{
    /// <summary>
    /// 功能解锁界面
    /// </summary>
    private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_NewSystemWindow/ui_MainWindow_NewSystemWindow.prefab";
    /// <summary>
    /// 功能解锁窗口物品list
    /// </summary>
    public const string strItem_Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";
    /// <summary>
    /// 等级显示list---普通
    /// </summary>
    public const string strItem_level_show_normal = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_NewSystemWindow/MainWindow_NewSystemWindow_Model2.prefab";
    /// <summary>
    /// 等级show --- 突破, 参看rightInfo
    /// </summary>
    public const string strItem_level_show_btn = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_NewSystemWindow/MainWindow_NewSystemWindow_Model1.prefab";
    /// <summary>
    /// 等级show --- 初始
    /// </summary>
    public const string strItem_level_show_big = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_NewSystemWindow/MainWindow_NewSystemWindow_Model3.prefab";

    /// <summary>
    /// 功能是否开启
    /// </summary>
    UiMainWndLogic.FunctionState isCanGet;
    /// <summary>
    /// Replaced by a new instance on every InitTheRightInfo call, so readers of TheData must fetch
    /// it again after a rebuild.
    /// </summary>
    DataOfTheDesigner theData;
    /// <summary>
    /// Set when a reward request is sent; the 659 handler uses it to find the entry to mark as
    /// claimed, even if curFunctionID has changed since the request.
    /// </summary>
    int FunctionID;

    /// <summary>
    /// When this equals curFunctionID, InitTheRightInfo also recomputes theInitLevel; both open
    /// paths set the two ids to the same value.
    /// </summary>
    int theInitFunctionID = -1;
    /// <summary>
    /// Stays -1 until a MeunButtonData row exists for the initial function id; it becomes 0 if no
    /// LevelupData row refers to that id.
    /// </summary>
    int theInitLevel = -1;
    int curFunctionID = -1;
    int theCurFunction_level = -1;
    /// <summary>
    /// 需要刷新右侧窗口的委托
    /// </summary>
    public Action RefreshTheDesigenr;
    /// <summary>
    /// 需要刷新右侧窗口领取奖励失败的提示
    /// </summary>
    public Action RefreshTheDesigenr_fail;

    /// <summary>
    /// This overload only queues resources; Open(int, FunctionState) sets the id and state and
    /// builds the data before calling it.
    /// </summary>
    public override void Open()
    {
        AddNeedResources(strPathUi, TUiResourceType.EUi, bIsFromResources: false);
        AddNeedResources(strItem_Path, TUiResourceType.EPanel, bIsFromResources: false);
        AddNeedResources(strItem_level_show_normal, TUiResourceType.EPanel, bIsFromResources: false);
        AddNeedResources(strItem_level_show_btn, TUiResourceType.EPanel, bIsFromResources: false);
        AddNeedResources(strItem_level_show_big, TUiResourceType.EPanel, bIsFromResources: false);
        base.Open();
    }

    public override void InitLogic()
    {
        // The data is rebuilt from the current id and state before base.InitLogic runs.
        InitTheNeedData();

        base.InitLogic();
    }

    public override RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_PopUI;
    }

    public override void Close()
    {
        base.Close();
    }

    public int InitLevel
    {
        get { return theInitLevel; }
    }

    public int CurFunctionID
    {
        get { return curFunctionID; }
    }
    public UiMainWndLogic.FunctionState IsCanGet
    {
        get { return isCanGet; }
    }
    public DataOfTheDesigner TheData
    {
        get { return theData; }
    }

    /// <summary>
    /// The right-side info must run first because it creates the theData instance that the level
    /// info then fills.
    /// </summary>
    void InitTheNeedData()
    {
        InitTheRightInfo();
        InitTheLevelInfo();
    }

    /// <summary>
    /// 获得下一个开启功能的等级
    /// </summary>
    /// <param name="ID">功能ID</param>
    /// <returns></returns>
    public int GetNextLevel(int ID)
    {
        // This is a linear scan in the table's enumeration order. It returns the m_level of the
        // first row whose m_isSpecial_Level equals ID, or 0 if no row matches.
        var enu = AData<LevelupData>.Dict.GetEnumerator();
        while (enu.MoveNext())
        {
            if (enu.Current.Value.m_isSpecial_Level == ID)
            {
                return enu.Current.Value.m_level;
            }
        }
        return 0;
    }

    /// <summary>
    /// 读表,填右侧数据
    /// </summary>
    void InitTheRightInfo()
    {
        theData = new DataOfTheDesigner();

        MeunButtonData meun;
        // If the current id has no row, the window is closed and theData stays an empty new
        // instance; InitTheNeedData still fills the level list afterwards.
        if (AData<MeunButtonData>.Dict.TryGetValue(curFunctionID, out meun))
        {
            theCurFunction_level = meun.open_level;
            // Only the initial function gets its level recomputed; switching to another id keeps
            // the earlier theInitLevel.
            if (curFunctionID == theInitFunctionID)
            {
                theInitLevel = GetNextLevel(curFunctionID);//这个ID第一次
            }

            if (meun.function_Name_id != null)
            {
                theData.theTitle = meun.function_Name_id;//标题名字ID
            }
            theData.theTitle_SourceID = meun.function_Title_Name;//标题sourceID

            if (meun.function_Des_id != null)
            {
                theData.theDetil = meun.function_Des_id;//细节ID
            }
            theData.theBackSpriteSourceID = meun.function_background_id;//背景id

            if (meun.function_RewardItems != null)//奖励ID
            {
                // The reward list exists only when the row has a reward array, and null slots are
                // skipped. For example, an array of three with a null middle slot gives two
                // rewards.
                theData.Rewards = new List<RewardItemInfo>();
                for (int i = 0; i < meun.function_RewardItems.Length; i++)
                {
                    if (meun.function_RewardItems[i] != null)
                    {
                        RewardItemInfo anItemInfo = new RewardItemInfo();
                        anItemInfo.ItemID = meun.function_RewardItems[i].itemID;
                        anItemInfo.nums = meun.function_RewardItems[i].nums;
                        theData.Rewards.Add(anItemInfo);
                    }
                }
            }

            // The notice text depends on the state. CanGet formats a table text with open_level as
            // the first argument, HaveGet uses another table text, and NotOpen leaves theNoticeMsg
            // null.
            if (IsCanGet == UiMainWndLogic.FunctionState.CanGet)

            {
                TxtData txtData;
                if (AData<TxtData>.Dict.TryGetValue(90094416, out txtData))
                {
                    theData.theNoticeMsg = string.Format(txtData.Txt, meun.open_level);
                }
            }
            else if (IsCanGet == UiMainWndLogic.FunctionState.HaveGet)
            {
                TxtData txtData;
                if (AData<TxtData>.Dict.TryGetValue(90091365, out txtData))
                {
                    theData.theNoticeMsg = txtData.Txt;
                }
                else
                {
                    theData.theNoticeMsg = "代码里写死的已领取";
                    CGameMaster.Instance.MoudlePlay.ShowNotice("已经领取的文字ID给一个", 0, true, false);
                }
            }
        }
        else
        {
            Close();
        }
    }
    /// <summary>
    /// 读表填充显示升级的数据
    /// </summary>
    void InitTheLevelInfo()
    {
        // The list is rebuilt from scratch each call, with one entry per LevelupData row.
        theData.theLevelShowInfo = new List<LevelShowInfo>();
        var enu = AData<LevelupData>.Dict.GetEnumerator();
        while (enu.MoveNext())
        {
            LevelShowInfo anInfo = new LevelShowInfo();
            // A nonzero m_isSpecial_Level ties the row to a function id, which is also stored
            // below as constructionID.
            anInfo.isSpecialShow = enu.Current.Value.m_isSpecial_Level == 0 ? false : true;

            #region 图片
            // A single icon id is used for every job. With three or more ids, the icon is picked
            // by job: index 0, 1 or 2. With exactly two ids neither branch runs and iconPath stays
            // null. For NoJob or an unlisted job, theCurID stays 0 and the lookup uses key 0.
            if (enu.Current.Value.m_icon_path.Length == 1)
            {
                SourceData sourceData;
                if (AData<SourceData>.Dict.TryGetValue(enu.Current.Value.m_icon_path[0], out sourceData))
                {
                    anInfo.iconPath = sourceData.SourcePath;
                }
            }
            else
            {
                if (enu.Current.Value.m_icon_path.Length >= 3) //如果是三个的话,按职业依次取数组里的值
                {
                    int theCurID = 0;
                    switch (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.JobID)
                    {
                        case (int)RENLABEX.Data.E_Job.TianMoXiXue:
                            theCurID = enu.Current.Value.m_icon_path[0];
                            break;
                        case (int)RENLABEX.Data.E_Job.Assassin:
                            theCurID = enu.Current.Value.m_icon_path[1];
                            break;
                        case (int)RENLABEX.Data.E_Job.SnowMask:
                            theCurID = enu.Current.Value.m_icon_path[2];
                            break;
                        case (int)RENLABEX.Data.E_Job.NoJob:
                            break;
                    }

                    SourceData sourceData;
                    if (AData<SourceData>.Dict.TryGetValue(theCurID, out sourceData))
                    {
                        anInfo.iconPath = sourceData.SourcePath;
                    }
                }
            }
            #endregion

            anInfo.thelevel = enu.Current.Value.m_level;
            anInfo.constructionID = enu.Current.Value.m_isSpecial_Level;
            #region 文字
            // Description text follows the same rule as the icon: one id for every job, or index
            // 0, 1 or 2 by job when there are three or more ids.
            if (enu.Current.Value.m_des_id.Length == 1)
            {
                TxtData txtData;
                if (AData<TxtData>.Dict.TryGetValue(enu.Current.Value.m_des_id[0], out txtData))
                {
                    anInfo.theTxtShow = txtData.Txt;
                }
            }
            else
            {
                if (enu.Current.Value.m_des_id.Length >= 3)
                {
                    int theCurID = 0;
                    switch (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.JobID)
                    {
                        case (int)RENLABEX.Data.E_Job.TianMoXiXue:
                            theCurID = enu.Current.Value.m_des_id[0];
                            break;
                        case (int)RENLABEX.Data.E_Job.Assassin:
                            theCurID = enu.Current.Value.m_des_id[1];
                            break;
                        case (int)RENLABEX.Data.E_Job.SnowMask:
                            theCurID = enu.Current.Value.m_des_id[2];
                            break;
                        case (int)RENLABEX.Data.E_Job.NoJob:
                            break;
                    }

                    TxtData txtData;
                    if (AData<TxtData>.Dict.TryGetValue(theCurID, out txtData))
                    {
                        anInfo.theTxtShow = txtData.Txt;
                    }
                }
            }
            #endregion

            // Special rows get theBtnShow, and level 1 then overrides this with theBigShow even
            // for a special row; all other rows keep the default theNormal.
            if (anInfo.isSpecialShow)
            {
                anInfo.theLevelType = theLevelInfoType.theBtnShow;
            }
            if (anInfo.thelevel == 1)
            {
                anInfo.theLevelType = theLevelInfoType.theBigShow;
            }


            //修改状态
            //举例
            //主角等级15,三个值
            //15
            //16
            //17
            if (anInfo.thelevel == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
            {
                anInfo.theInfoState = theLevelInfoState.Level_equal;
            }
            else
                if (anInfo.thelevel > CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
            {
                anInfo.theInfoState = theLevelInfoState.level_big;
            }
            else
            {
                anInfo.theInfoState = theLevelInfoState.Level_small;
            }

            //看这个功能ID是否已经被获得过
            if (CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == enu.Current.Value.m_isSpecial_Level) != null)
            {
                anInfo.isHaveGet = CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == enu.Current.Value.m_isSpecial_Level).curState;
            }
            else
            {
                anInfo.isHaveGet = UiMainWndLogic.FunctionState.NotOpen;
            }
            theData.theLevelShowInfo.Add(anInfo);
        }

        // The comparer returns 0 for equal levels; only the order of the levels is
        // meant to matter.
        theData.theLevelShowInfo.Sort(CompareTo);
    }

    /// <summary>
    /// 升序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public int CompareTo(LevelShowInfo a, LevelShowInfo b)
    {
        // Ascending by thelevel: for levels 5 and 3 the result is 1, so 3 sorts first. Because
        // List.Sort is not stable, rows with equal levels may end up in any order.
        if (a.thelevel > b.thelevel)
        {
            return 1;
        }
        if (a.thelevel == b.thelevel)
        {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// 刷新旁边按钮点击出现的右侧
    /// </summary>
    /// <param name="_curFuntionID"></param>
    /// <param name="_curLevel"></param>
    public void RefreshTheRightShow(int _curFuntionID, int _curLevel)
    {
        // Both ids are set, so InitTheRightInfo also recomputes theInitLevel for the clicked
        // function.
        curFunctionID = _curFuntionID;
        theInitFunctionID = curFunctionID;//点击之后说明已经获得了,刷新右侧.

        if (CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == _curFuntionID) != null)
        {
            // The state is read fresh from allOpenFunctionID and is NotOpen when the function has
            // no entry.
            isCanGet = CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == _curFuntionID).curState;
        }
        else
        {
            isCanGet = UiMainWndLogic.FunctionState.NotOpen;
        }

        InitTheNeedData();
    }

    /// <summary>
    /// 开启功能解锁界面
    /// </summary>
    /// <param name="_theFunctionID">这次要显示的功能ID</param>
    /// <param name="m_isCanGet">这次 功能是否能领取, 这里有三种状态, 能领取,没开或者已经领取了</param>
    public void Open(int _theFunctionID, UiMainWndLogic.FunctionState m_isCanGet)
    {
        // The data is built before the parameterless Open queues resources, so it is ready when
        // the window initialises.
        theInitFunctionID = _theFunctionID;
        curFunctionID = _theFunctionID;
        isCanGet = m_isCanGet;
        ATPackage.Instance.RegistResponseCallback<SUpdateConstructionAdvanceMsg659>(659, OnSUpdateConstructionAdvanceMsg659);
        InitTheNeedData();
        Open();
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void GeTTheReward()
    {
        // The request carries the current function id; the result comes back through the 659
        // handler registered in Open(int, FunctionState).
        CRewardConstructionAdvanceMsg658 cMsg = new CRewardConstructionAdvanceMsg658();
        cMsg.constructionId = CurFunctionID;
        ATPackage.Instance.SendToServer(cMsg, CGameMaster.Instance.NetGame);
        FunctionID = CurFunctionID;//先给本地赋值 监听的时候方便用 
    }

    /// <summary>
    /// Uses the same scan as GetNextLevel but returns the whole row, or null if no row refers to
    /// the id.
    /// </summary>
    public RENLABEX.Data.LevelupData GetALevelupData(int id)
    {
        var enu = AData<LevelupData>.Dict.GetEnumerator();
        while (enu.MoveNext())
        {
            if (enu.Current.Value.m_isSpecial_Level == id)
            {
                return enu.Current.Value;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks the rows in table order and skips those not tied to a function. It stops at the first
    /// function that is missing from allOpenFunctionID or not yet claimed, makes it current,
    /// rebuilds the data and returns its id. It returns 0 when every function is claimed.
    /// </summary>
    public int GetNextNotice()
    {
        var enu = AData<LevelupData>.Dict.GetEnumerator();
        while (enu.MoveNext())
        {
            if (enu.Current.Value.m_isSpecial_Level == 0)
            {
                continue;
            }

            if (CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == enu.Current.Value.m_isSpecial_Level) != null)
            {
                if (CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == enu.Current.Value.m_isSpecial_Level).curState != UiMainWndLogic.FunctionState.HaveGet)
                {
                    curFunctionID = enu.Current.Value.m_isSpecial_Level;
                    InitTheNeedData();
                    return curFunctionID;//找到未领取的功能标识
                }
            }
            else
            {
                curFunctionID = enu.Current.Value.m_isSpecial_Level;
                InitTheNeedData();
                return curFunctionID;//找到未领取的功能标识
            }
        }
        return 0;
    }

    void OnSUpdateConstructionAdvanceMsg659(SUpdateConstructionAdvanceMsg659 _gameData)
    {
        // A failed result changes nothing here.
        if (_gameData.rewardResult)
        {
            if (CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == FunctionID) != null)
            {
                CGameMaster.Instance.MoudlePlay.UIMainWnd.allOpenFunctionID.Find(p => p.functionID == FunctionID).curState = UiMainWndLogic.FunctionState.HaveGet;
            }

            MeunButtonData meun;
            // The row is looked up by the current id, but the refresh then switches to the reply's
            // constructionId. RefreshTheRightShow reads the state again from allOpenFunctionID, so
            // isCanGet ends up as that list's state for constructionId.
            if (AData<MeunButtonData>.Dict.TryGetValue(curFunctionID, out meun))
            {
                theInitFunctionID = _gameData.constructionId;
                curFunctionID = _gameData.constructionId;//点击之后说明已经获得了,刷新右侧.
                isCanGet = UiMainWndLogic.FunctionState.HaveGet;
                RefreshTheRightShow(_gameData.constructionId, meun.open_level);

                if (RefreshTheDesigenr != null)
                {
                    RefreshTheDesigenr();
                }
            }
            else
            {
                // If the current id has no row, the window closes instead of refreshing.
                Close();
            }
        }
    }

    public override E_UIForType UIType()
    {
        return E_UIForType.UI_Null;
    }

    /// <summary>
    /// Holds all data for the right side and the level list; InitTheRightInfo replaces it on each
    /// rebuild.
    /// </summary>
    public class DataOfTheDesigner
    {
        public string theTitle;
        public string theTitle_SourceID;
        public string theDetil;
        public string theNoticeMsg;
        public string theBackSpriteSourceID;
        public List<RewardItemInfo> Rewards;

        public List<LevelShowInfo> theLevelShowInfo;
    }

    /// <summary>
    /// 具体物品ID数量
    /// </summary>
    public class RewardItemInfo
    {
        public int nums;
        public int ItemID;
    }

    /// <summary>
    /// One row of the level list; constructionID holds the row's m_isSpecial_Level, which is 0 for
    /// rows not tied to a function.
    /// </summary>
    public class LevelShowInfo
    {
        //具体等级数量
        public int thelevel;
        public bool isSpecialShow;
        public string theTxtShow;
        public string iconPath;
        public int constructionID;
        public theLevelInfoType theLevelType;
        public theLevelInfoState theInfoState;

        public UiMainWndLogic.FunctionState isHaveGet;
    }

    /// <summary>
    /// The first three members take the implicit values 0, 1 and 2, and the explicit values
    /// continue the sequence from 3; only the first three are assigned in this class.
    /// </summary>
    public enum theLevelInfoType
    {
        theNormal,
        theBigShow,
        theBtnShow,
        info = 3,
        titleInfo = 4,
        gift = 5,
    }

    /// <summary>
    /// Only the first three members are assigned by the level comparison in InitTheLevelInfo; the
    /// others continue the numbering from 3.
    /// </summary>
    public enum theLevelInfoState
    {
        Level_small,
        Level_equal,
        level_big,
        haveget = 3,
        isShopEnough = 4,
    }
}
