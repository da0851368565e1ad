/*
 * Drives the chapter treasure window. SetChapter reads the chapter's TreasureData rows into id
 * arrays for antiques, instance groups, field bosses, acupoint maps and shovel maps, and the
 * Execute methods later use those arrays to open the matching sub-window or send a request. Child
 * window logics are built lazily by their properties, all sharing one CMoudlePlay, and Close shuts
 * down and nulls most of them so the next access builds fresh ones. Open(tid) has to run before
 * any Execute call, because only SetChapter fills the arrays. Map picks come back through the
 * map-select events, and a shovel pick may route the player by pathfinding before the shovel item
 * is selected.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘宝界面
    /// </summary>
    public class UiTreasureLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Main window prefab; the three panel prefabs below are registered with it on every Open.
        /// </summary>
        private const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/ui_Chapter_New.prefab";
        public const string strUiPanelType1 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/Chapter_Model1.prefab";
        public const string strUiPanelType2 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/Chapter_Model2.prefab";
        public const string strUiPanelType3 = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/Chapter_Model3.prefab";
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Child window logics, created on first access through the properties below and given the
        /// same CMoudlePlay.
        /// </summary>
        UiTreasureInstanceLogic instanceListLogic;
        UiInstanceInfoLogic instanceInfoLogic;
        UiTreasureFieldBossLogic fieldBossLogic;
        UiTreasureMapSelectLogic mapSelectLogic;
        UiTreasurOneKeyFindAcupointShovelLogic oneFindAcupointShovelLogic;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public UiTreasureInstanceLogic InstanceListLogic
        {
            get
            {
                // Built on first access; Close sets the field back to null, so the next access
                // builds a new instance.
                if (instanceListLogic == null)
                {
                    instanceListLogic = new UiTreasureInstanceLogic(MoudlePlay);
                }
                return instanceListLogic;
            }
        }

        public UiInstanceInfoLogic InstanceInfoLogic
        {
            get
            {
                if (instanceInfoLogic == null)
                {
                    instanceInfoLogic = new UiInstanceInfoLogic(MoudlePlay);
                }
                return instanceInfoLogic;
            }
        }

        public UiTreasureFieldBossLogic FieldBossLogic
        {
            get
            {
                if (fieldBossLogic == null)
                {
                    fieldBossLogic = new UiTreasureFieldBossLogic(MoudlePlay);
                }
                return fieldBossLogic;
            }
        }

        public UiTreasureMapSelectLogic MapSelectLogic
        {
            get
            {
                if (mapSelectLogic == null)
                {
                    // The handlers are attached only when the instance is built; because Close
                    // drops the instance, a later access makes a new one with its own
                    // subscriptions.
                    mapSelectLogic = new UiTreasureMapSelectLogic(MoudlePlay);
                    mapSelectLogic.OnClickGotoMap += OnSelectMap;
                    // mapSelectLogic is already assigned at this point, so this property access
                    // returns it rather than building another.
                    MapSelectLogic.OnClickOneKeyGotoMap += OnOnKeyGotoMap;
                }
                return mapSelectLogic;
            }
        }

        public UiTreasurOneKeyFindAcupointShovelLogic OneKeyFindAcupointShovelLogic
        {
            get 
            {
                // Close does not reset this field, so the same instance is reused across openings.
                if (oneFindAcupointShovelLogic == null)
                {
                    oneFindAcupointShovelLogic = new UiTreasurOneKeyFindAcupointShovelLogic(MoudlePlay);
                }
                return oneFindAcupointShovelLogic;
            }
        }

        /// <summary>
        /// Set by SetChapter, and null when the chapter id has no ChapterData row.
        /// </summary>
        public ChapterData CurChapterData { get; private set; }
        public int CurChapterId { get; private set; }

        /// <summary>
        /// Result buffer reused by GetInstanceGroups; every call clears and refills it, so a caller
        /// holding the returned list sees it change on the next call.
        /// </summary>
        List<CInvadeSwitchModel> cacheInstanceList = new List<CInvadeSwitchModel>();

        /// <summary>
        /// 古董数否拥有
        /// </summary>
        public bool antiqueHas { get; private set; }

        /// <summary>
        /// 古董ID
        /// </summary>
        public int antiqueNameId { get; private set; }
        /// <summary>
        /// Always equal to antiqueNameId after SetChapter reads an antique row.
        /// </summary>
        public int antiqueNameIconId { get; private set; }
        /// <summary>
        /// 古董描述
        /// </summary>
        public int antiqueDescId { get; private set; }
        /// <summary>
        /// 古董战力
        /// </summary>
        public int antiquePower { get; private set; }
        /// <summary>
        /// 古董铜钱
        /// </summary>
        public int antiqueCoins { get; private set; }
        /// <summary>
        /// 古董模型
        /// </summary>
        public int antiqueImageId { get; private set; }
        /// <summary>
        /// 古董背景特效
        /// </summary>
        public int antiqueEffId { get; private set; }
        /// <summary>
        /// 古董模型缩放
        /// </summary>
        public float antiqueScale { get; private set; }
        /// <summary>
        /// 古董描述ID
        /// </summary>
        public int[] antiqueIds { get; private set; }

        /// <summary>
        /// 副本集合地牢队列ID 
        /// </summary>
        int[] instanceGroupIds;
        /// <summary>
        /// 副本集合描述ID 
        /// </summary>
        public int[] instanceDescId;

        /// <summary>
        /// 世界BOSSID 
        /// </summary>
        int[] fieldBossIds;
        /// <summary>
        /// 世界BOSS描述ID
        /// </summary>
        public int fieldBossDescId;

        /// <summary>
        /// 寻穴MapId
        /// </summary>
        int[] findAcupointsMapIds;
        /// <summary>
        /// 寻穴描述ID
        /// </summary>
        public int findAcupointsDescId;

        /// <summary>
        /// 铲子MapId
        /// </summary>
        int[] shovelMapIds;
        /// <summary>
        /// 铲子描述ID
        /// </summary>
        public int shovelDescId;

        /// <summary>
        /// One pathfinding request object reused for every shovel trip; the path-end handlers
        /// compare against this exact object so that results for other requests are ignored.
        /// </summary>
        CSPFindPath aCSPFindPath = new CSPFindPath();

        public UiTreasureLogic(CMoudlePlay  aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        /// <summary>
        /// 设置章节ID
        /// </summary>
        /// <param name="chapterId"></param>
        void SetChapter(int chapterId)
        {
            CurChapterId = chapterId;
            ChapterData aChapterData;
            // When the chapter row is missing, none of the treasure fields below are touched and
            // keep whatever an earlier call set, and CurChapterData is then set to the null that
            // TryGetValue leaves in aChapterData.
            if (AData<ChapterData>.Dict.TryGetValue(CurChapterId, out aChapterData))
            {
                // Rows are keyed by treasure type, so each section below reads at most one row per
                // type.
                Dictionary<TreasureDataType, TreasureData> dic = TreasureData.GetChapterDatas(CurChapterId);
                TreasureData data;
                // 古董
                if (dic.TryGetValue(TreasureDataType.Antique, out data))
                {

                    // int.Parse throws FormatException for non-numeric para1 to para5 or para8,
                    // while the TryParse loops elsewhere store 0 for a bad entry.
                    antiqueNameId = int.Parse(data.para1);
                    antiqueNameIconId = antiqueNameId;
                    antiqueDescId = int.Parse(data.para2);
                    antiquePower = int.Parse(data.para3);
                    antiqueCoins = int.Parse(data.para4);
                    antiqueImageId = int.Parse(data.para5);
                    antiqueScale = 1.3f;
                    // RemoveEmptyEntries drops blank items, so "5,,7," yields [5, 7]; a
                    // non-numeric item such as "x" is kept and becomes 0 through TryParse.
                    string[] arr = data.para6.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    antiqueIds = new int[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int.TryParse(arr[i], out antiqueIds[i]);
                    }
                    antiqueEffId = int.Parse(data.para8);
                    antiqueHas = true;
                }
                else
                {
                    antiqueHas = false;
                }

                // 副本
                if (dic.TryGetValue(TreasureDataType.Instance, out data))
                {
                    // Group ids and description ids come from two comma lists that are split
                    // independently, so the two arrays can differ in length.
                    string[] arr = data.para1.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    instanceGroupIds = new int[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int.TryParse(arr[i], out instanceGroupIds[i]);
                    }
                    arr = data.para2.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    instanceDescId = new int[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int.TryParse(arr[i], out instanceDescId[i]);
                    }
                }
                else
                {
                    // Empty arrays instead of null let GetInstanceGroups and the Execute methods
                    // run without failing for chapters that lack this treasure type.
                    instanceGroupIds = new int[0];
                    instanceDescId = new int[0];
                }

                // 世界BOSS
                if (dic.TryGetValue(TreasureDataType.FieldBoss, out data))
                {
                    string[] arr = data.para1.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    fieldBossIds = new int[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int.TryParse(arr[i], out fieldBossIds[i]);
                    }
                    // TryParse writes 0 into fieldBossDescId when para2 is not a number.
                    int.TryParse(data.para2, out fieldBossDescId);
                }
                else
                {
                    fieldBossIds = new int[0];
                }

                // 寻穴
                if (dic.TryGetValue(TreasureDataType.FindAcupoint, out data))
                {
                    string[] arr = data.para1.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    findAcupointsMapIds = new int[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int.TryParse(arr[i], out findAcupointsMapIds[i]);
                    }
                    int.TryParse(data.para2, out findAcupointsDescId);
                }
                else
                {
                    findAcupointsMapIds = new int[0];
                }

                // 铲子
                if (dic.TryGetValue(TreasureDataType.Shovel, out data))
                {
                    string[] arr = data.para1.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    shovelMapIds = new int[arr.Length];
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int.TryParse(arr[i], out shovelMapIds[i]);
                    }
                    int.TryParse(data.para2, out shovelDescId);
                }
                else
                {
                    shovelMapIds = new int[0];
                }
            }
            CurChapterData = aChapterData;
        }

        /// <summary>
        /// 获取开启的副本
        /// </summary>
        /// <returns>The instance groups.</returns>
        public List<CInvadeSwitchModel> GetInstanceGroups()
        {
            // Keeps the order of OpenInstanceIdList and returns only entries whose nID appears in
            // instanceGroupIds; the inner break stops at the first match, so an id listed twice
            // for the chapter still adds the group once. Example: open ids [3, 8, 5] with chapter
            // ids [5, 3] give [3, 5].
            cacheInstanceList.Clear();
            // instanceGroupIds is assigned only by SetChapter, so this needs Open(tid) to have run
            // first.
            List<CInvadeSwitchModel> groups = MoudlePlay.InstanceLogic.OpenInstanceIdList;
            for (int i = 0; i < groups.Count; i++)
            {
                for (int j = 0; j < instanceGroupIds.Length; j++)
                {
                    if (groups[i].nID == instanceGroupIds[j])
                    {
                        cacheInstanceList.Add(groups[i]);
                        break;
                    }
                }
            }
            return cacheInstanceList;
        }

        public override void InitLogic()
        {
            // Paired with the removal in Close; while it is attached, a difficulty-info refresh
            // for a group opens the instance info window through OnOpenInstanceDifficultSelect.
            MoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo += OnOpenInstanceDifficultSelect;

            base.InitLogic();
        }

        public void Open(int tid)
        {
            // Chapter data is loaded before Open so it is in place when the window is built;
            // because Open returns early while showing, calling this on a visible window only
            // replaces the data.
            SetChapter(tid);
            Open();
        }

        public override void Open()
        {
            if (this.IsShowing)
            {
                return;
            }
            AddNeedResources(strUiPath, TUiResourceType.EUi);
            AddNeedResources(strUiPanelType1, TUiResourceType.EPanel);
            AddNeedResources(strUiPanelType2, TUiResourceType.EPanel);
            AddNeedResources(strUiPanelType3, TUiResourceType.EPanel);
            base.Open();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        public override void Close()
        {
            // Undoes the subscription made in InitLogic before the child windows are closed.
            MoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= OnOpenInstanceDifficultSelect;

            if (instanceListLogic != null)
            {
                instanceListLogic.Close();
                instanceListLogic = null;
            }
            // The field boss menu opened by ExecuteWorldBoss belongs to LogicFieldBoss, so it is
            // closed through that object.
            if (m_aMoudlePlay.LogicFieldBoss.TreasureFieldBossLogic.IsShowing)
            {
                m_aMoudlePlay.LogicFieldBoss.TreasureFieldBossLogic.Close();
            }
            if (mapSelectLogic != null)
            {
                mapSelectLogic.Close();
                mapSelectLogic = null;
            }
            if (instanceInfoLogic != null)
            {
                instanceInfoLogic.Close();
                instanceInfoLogic = null;
            }
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 执行副本
        /// </summary>
        /// <param name="param"></param>
        public void ExecuteInstance(int param = -1)
        {
            // -1 opens the full filtered list; a valid index picks one group from it. An opened
            // group sends a difficulty request, and a locked group shows a notice chosen by
            // open_level. Example: open_level 1000030 shows text 90094559 with 30, 45 shows
            // 90094558 with 45, and -1 shows 90094560. Any other index, including one past the
            // end, also shows 90094560.
            List<CInvadeSwitchModel> groups = GetInstanceGroups();
            if (param == -1)
            {
                // The second GetInstanceGroups call refills the same cached list, so this passes
                // the same object that groups already holds.
                InstanceListLogic.OpenByInstanceList(GetInstanceGroups());
            }
            else if (param >= 0 && param < groups.Count)
            {
                if (groups[param].bSwitch)
                {
                    MoudlePlay.InstanceLogic.SendInstanceGroupMatchDifficultyMsg(groups[param].nID);
                }
                else
                {
                    if (groups[param].GroupData.open_level == -1)
                    {
                        MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094560), 0, true, false);
                    }
                    else if (groups[param].GroupData.open_level > 1000000)
                    {
                        MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094559, groups[param].GroupData.open_level - 1000000), 0, true, false);
                    }
                    else
                    {
                        MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094558, groups[param].GroupData.open_level), 0, true, false);
                    }
                }
            }
            else
            {
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094560), 0, true, false);
            }
        }

        /// <summary>
        /// 执行Boss
        /// </summary>
        /// <param name="param"></param>
        public void ExecuteWorldBoss(int param = -1)
        {
            // -1 passes all of the chapter's bosses, and an index outside fieldBossIds does
            // nothing.
            if (param == -1)
            {
                m_aMoudlePlay.LogicFieldBoss.OpenTreasureBossMenu(fieldBossIds);
            }
            else if (param >= 0 && param < fieldBossIds.Length)
            {
                m_aMoudlePlay.LogicFieldBoss.OpenTreasureBossMenu(new int[] { fieldBossIds[param] });
            }
        }

        public void ExecuteFindAcupoint(int param = -1)
        {
            // param is ignored; the map list and the treasure type go to the map selector, which
            // passes the type back as the object param of OnSelectMap or OnOnKeyGotoMap.
            MapSelectLogic.Open(findAcupointsMapIds, TreasureDataType.FindAcupoint);
        }

        public void ExecuteShovel(int param = -1)
        {
            MapSelectLogic.Open(shovelMapIds, TreasureDataType.Shovel);
        }

        /// <summary>
        /// 打开地下城副本章节难度选择弹出框
        /// </summary>
        /// <param name="nInstanceGroupID"></param>
        public void OnOpenInstanceDifficultSelect(int nInstanceGroupID)
        {
            if (MoudlePlay != null)
            {
                MoudlePlay.UIInstanceInfo.OpenWithInstanceId(nInstanceGroupID);
            }
        }

        void OnSelectMap(WorldData world, object param)
        {
            // The unboxing cast throws InvalidCastException unless the selector hands back a boxed
            // TreasureDataType.
            TreasureDataType type = (TreasureDataType)param;
            if (type == TreasureDataType.FindAcupoint)
            {
                // Opens the acupoint function for the picked world id and hides the selector, but
                // leaves this window open.
                MoudlePlay.OpenFunction(E_UIForType.UI_FindAcupoint, world.iId);
                if (MapSelectLogic.IsShowing)
                {
                    MapSelectLogic.Close();
                }
            }
            else if (type == TreasureDataType.Shovel)
            {
                // A shovel trip needs the role's FengShuiLevel to be at least the world's
                // wb_fengshui; otherwise only a notice with the required level is shown.
                if (world.wb_fengshui > MoudlePlay.RoleInfo.FengShuiLevel)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90099587, world.wb_fengshui));
                }
                else
                {
                    // If the player is in another world, a user-level pathfinding request to that
                    // world's birth point starts and OnShowShovelItem waits for it to end; in the
                    // current world the shovel step runs at once.
                    if (CGameMaster.Instance.MoudlePlay.World.DatWorldTemplate.iId != world.iId)
                    {
                        aCSPFindPath.DstWorldId = world.iId;
                        //出生点根据阵营判断
                        Vector3 v3 = world.birthPosNorth;
                        // Camp 1 uses the south birth point and every other camp uses the north
                        // one.
                        if (CGameMaster.Instance.MoudlePlay.RoleInfo.Camp == 1)
                        {
                            v3 = world.birthPosSouth;
                        }
                        aCSPFindPath.V3SP = v3;
                        aCSPFindPath.Level = E_FindPathLevel.User;
                        CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CRoamController.E_ControlType.FindPath, aCSPFindPath);
                        CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd += OnShowShovelItem;
                    }
                    else
                    {
                        OnShowShovelItem(true, aCSPFindPath);
                    }
                    // Both branches close the chapter progress window and then this window, which
                    // also closes its child windows.
                    MoudlePlay.ChapterProgressMainLogic.Close();
                    Close();
                }
            }
        }

        void OnOnKeyGotoMap(WorldData world, object param)
        {
            TreasureDataType type = (TreasureDataType)param;
            // Hands the picked world, the type and the matching map id list to the one-key window
            // before opening it; a type other than these two still opens the window without new
            // data.
            MoudlePlay.ChapterProgressMainLogic.Close();
            if (type == TreasureDataType.FindAcupoint)
            {
                OneKeyFindAcupointShovelLogic.SetDataInfo(world, type, findAcupointsMapIds);
            }
            else if (type == TreasureDataType.Shovel)
            {
                OneKeyFindAcupointShovelLogic.SetDataInfo(world, type, shovelMapIds);
            }
            OneKeyFindAcupointShovelLogic.Open();
            if (MapSelectLogic.IsShowing)
            {
                MapSelectLogic.Close();
            }
        }

        void OnShowFindAcupoint(bool result, CFindPathParaBase aFindPathPara)
        {
            // Acts only on a successful end of this class's own request, and removes itself in
            // every case so it runs at most once per subscription.
            if (result && aFindPathPara == this.aCSPFindPath)
            {
                CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_FindAcupoint, 0);
            }
            CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd -= OnShowFindAcupoint;
        }

        void OnShowShovelItem(bool result, CFindPathParaBase aFindPathPara)
        {
            // Same identity check as above; in the direct call for the current world, result is
            // true and the reused request object always matches.
            if (result && aFindPathPara == this.aCSPFindPath)
            {
                if (CGameMaster.Instance.MoudlePlay.UIMainWnd.CheckFunctionTableWindowIsShow())
                {
                    CGameMaster.Instance.MoudlePlay.UIMainWnd.OpenMenu();
                }
                CGameMaster.Instance.MoudlePlay.UISpecialItem.SelectShovelitem();
            }
            // Removing a handler that was never added, as in the direct-call case, has no effect
            // on a C# event.
            CGameMaster.Instance.MoudlePlay.World.SelfController.EventFindPathEnd -= OnShowShovelItem;
        }
    }
}
