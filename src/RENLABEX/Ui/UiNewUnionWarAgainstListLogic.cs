/*
 * Drives the union war record window. OpenByType stores a highlight time, a display type and a
 * season, then opens the window, and Open registers the main prefab plus the cycle and weekly item
 * panels. Close resets those values and empties the war lists, dictionaries and callbacks kept on
 * MoudlePlay.LogicNewUnionWar, which other code shares. OnClickAgainstType sends a
 * CRequestUnionBattleTowerCreateMsg2251 request, and SortEliminationInfo matches a first-round
 * result to a second-round pairing by union name.
 */
using LiteCommon;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Net;
using message;

/// <summary>
/// 新版公会战的记录界面
/// </summary>
namespace RENLABEX.Ui
{
    public class UiNewUnionWarAgainstListLogic : BomberUiLogicBase
    {
        //窗体UI
        const string strMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/ui_UnionBattlefieldMatchWindow.prefab";
        //循环赛
        public const string strCirculationItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldMatchWindow_Cyclelistmodel.prefab";
        //每周记录板块
        public const string strWeekItemPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldMatchWindow_Weeklistmodel.prefab";

        //CMoudlePlay 模块
        CMoudlePlay m_aMoudlePlay;
        //得到模块的管理类
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        //构造函数
        public UiNewUnionWarAgainstListLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        //打开窗口数据类型
        public E_OpenType RankType
        {
            get { return rankType; }
        }
        //打开窗口数据类型
        public E_OpenType rankType = E_OpenType.Circulation;

        //强调时间
        public long IsHeightLightLineBattleTime
        {
            get { return isHeightLightLineBattleTime; }
        }
        //强调时间
        long isHeightLightLineBattleTime = -1;

        public int SeasonID
        {
            get { return aSeasonID; }
        }
        int aSeasonID = -1;

        /// <summary>
        /// 打开窗口
        /// </summary>
        public void OpenByType(long time=-1,E_OpenType type= E_OpenType.Circulation,int aSeasonDataID=-1)
        {
            // Closing first runs Close, which wipes the shared war lists and callbacks. The new
            // type, time and season are then set before reopening.
            if (IsShowing)
            {
                Close();
            }
            // Integer division turns milliseconds into seconds, dropping the remainder:
            // 1,700,000,000,500 becomes 1,700,000,000. The default -1 becomes 0 here, because
            // integer division truncates toward zero, while Close resets the field to -1.
            isHeightLightLineBattleTime = time/1000;
            rankType = type;
            aSeasonID = aSeasonDataID;
            Open();
        }
        //打开窗口
        public override void Open()
        {
            // Every resource has to be registered before base.Open, which loads them for this
            // showing.
            AddNeedResources(strMainPath, TUiResourceType.EUi);

            AddNeedResources(strCirculationItemPanel, TUiResourceType.EPanel);
            AddNeedResources(strWeekItemPanel, TUiResourceType.EPanel);
            base.Open();
        }

        //关闭窗口
        public override void Close()
        {
            // Close sets the type to None, not to the field's starting value of Circulation. A
            // later plain Open without OpenByType therefore sees None.
            rankType = E_OpenType.None;
            isHeightLightLineBattleTime = -1;
            //存储循环赛的数据
            if (MoudlePlay.LogicNewUnionWar.aCirculationList != null)
            {
                MoudlePlay.LogicNewUnionWar.aCirculationList.Clear();
                // The shared lists are cleared and then set to null, so any code that fills them
                // again must create new lists.
                MoudlePlay.LogicNewUnionWar.aCirculationList = null;
            }
            //初次进入战斗界面完成以后返回的回调。
            if (MoudlePlay.LogicNewUnionWar.EventUnionCirculationInfo != null)
            {
                MoudlePlay.LogicNewUnionWar.EventUnionCirculationInfo = null;
            }
            if(MoudlePlay.LogicNewUnionWar.EventUnionEliminationInfo != null)
            {
                MoudlePlay.LogicNewUnionWar.EventUnionEliminationInfo = null;
            }
            if (MoudlePlay.LogicNewUnionWar.aOneWeekRecordList != null)
            {
                MoudlePlay.LogicNewUnionWar.aOneWeekRecordList.Clear();
                MoudlePlay.LogicNewUnionWar.aOneWeekRecordList = null;
            }
            if (MoudlePlay.LogicNewUnionWar.aTwoWeekRecordList != null)
            {
                MoudlePlay.LogicNewUnionWar.aTwoWeekRecordList.Clear();
                MoudlePlay.LogicNewUnionWar.aTwoWeekRecordList = null;
            }
            if (MoudlePlay.LogicNewUnionWar.aThreeWeekRecordList != null)
            {
                MoudlePlay.LogicNewUnionWar.aThreeWeekRecordList.Clear();
                MoudlePlay.LogicNewUnionWar.aThreeWeekRecordList = null;
            }
            if(MoudlePlay.LogicNewUnionWar.aAllWeekRecordList != null)
            {
                MoudlePlay.LogicNewUnionWar.aAllWeekRecordList.Clear();
                MoudlePlay.LogicNewUnionWar.aAllWeekRecordList = null;
            }
            if (MoudlePlay.LogicNewUnionWar.aEliminationDict != null) 
            {
                // The two dictionaries are treated differently from the lists. Each inner list is
                // cleared first, then the dictionary is emptied, but the dictionary object itself
                // is kept rather than set to null.
                foreach (KeyValuePair<int, List<CNewUnionBattleCreateInfo>> kvp in MoudlePlay.LogicNewUnionWar.aEliminationDict)
                {
                    if (kvp.Value != null)
                    {
                        kvp.Value.Clear();
                    }
                }
                MoudlePlay.LogicNewUnionWar.aEliminationDict.Clear();
            }

            if (MoudlePlay.LogicNewUnionWar.aWeekTypeRecordDict != null)
            {
                foreach (KeyValuePair<int, List<CNewUnionBattlePointRank>> kvp in MoudlePlay.LogicNewUnionWar.aWeekTypeRecordDict)
                {
                    if (kvp.Value != null)
                    {
                        kvp.Value.Clear();
                    }
                }
                MoudlePlay.LogicNewUnionWar.aWeekTypeRecordDict.Clear();
            }
            // The base close runs last, after all shared data has been reset.
            base.Close();
        }
        /// <summary>
        /// 新版公会战循环赛和淘汰赛切换
        /// </summary>
        public void OnClickAgainstType(int type, E_GameRecordType recordType = E_GameRecordType.None)
        {
            CRequestUnionBattleTowerCreateMsg2251 msg = new CRequestUnionBattleTowerCreateMsg2251();
            msg.type = type;
            // With None, weekType is not written to the message, and LogicNewUnionWar.weekType
            // keeps whatever value it held before.
            if (recordType != E_GameRecordType.None)
            {
                msg.weekType = (int)recordType;
                MoudlePlay.LogicNewUnionWar.weekType = (int)recordType;
            }

            // The request goes out on the master's game connection.
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 新版公会战，淘汰赛，第二轮的对战表，排序,确定第一轮胜利的公会，去第二轮的对战表。
        /// </summary>
        public bool SortEliminationInfo(CNewUnionBattleCreateInfo aTwoBattleUnion, CNewUnionBattleCreateInfo aResultUnion)
        {
            // Any null argument, or a null LeftServerName on either side, returns false. Otherwise
            // the result matches when its left union name equals either union name in the
            // second-round pairing. For example, a result whose left union is A matches a pairing
            // of A against B or B against A, but not C against D.
            if (aTwoBattleUnion != null && aTwoBattleUnion.LeftServerName != null && aResultUnion != null && aResultUnion.LeftServerName != null)
            {
                //以名字为索引查找对应关系。
                if (aTwoBattleUnion.LeftUnionName == aResultUnion.LeftUnionName || aTwoBattleUnion.RightUnionName == aResultUnion.LeftUnionName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
