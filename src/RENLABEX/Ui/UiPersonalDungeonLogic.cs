/*
 * Drives a personal dungeon selection window. Open queues three prefabs, subscribes _RealOpen to
 * the dungeon-info callback and asks the dungeon logic for the info. The window opens only when
 * that callback arrives, or, if it is already showing, refreshes through EventRefreshData. Either
 * way a default grade is picked from the grade list held by the dungeon logic, and SwitchDungeon
 * replaces it on user choice. GotoDungeon checks the current grade's progress, access flag and key
 * count before entering, and Close removes the callback subscription.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

#region using
#endregion

/// <summary>
/// UiPersonalDungeonListLogic Logic
/// </summary>
namespace RENLABEX.Ui
{
    public class UiPersonalDungeonLogic : BomberUiLogicBase
    {

        #region const define
        /// <summary>
        /// 骨架资源路径 Const
        /// </summary>
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/ui_SecretCave_MainWindow.prefab";

        /// <summary>
        /// 骨架Item资源路径 Const
        /// </summary>
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab";
        public const string GuildDigongMainWindow_leftListModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/SecretCaveMainWindow_leftListModel.prefab";
        /// <summary>
        /// Item id of the key that GotoDungeon counts when the current grade is not yet accessible.
        /// </summary>
        public const int KEYPROPID = 50002149;
        #endregion

        //逻辑相关
        #region Logic define
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Grade the window currently shows. It is set by GetDefaultDungeonId on each callback and
        /// by SwitchDungeon, and stays null when no grade is unlocked.
        /// </summary>
        private CPersonalDungeonMainInfo m_CurPersonalDungeonGradeData = null;

        /// <summary>
        /// Logic包装
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public List<CPersonalDungeonMainInfo> LtPersonalDungeonGradeInfo
        {
            get
            {
                // Not cached: each read goes through to the list held by the dungeon logic.
                return m_aMoudlePlay.LogicPersonalDungeon.LtPersonalDungeonGradeInfo;
            }
        }

        public CPersonalDungeonMainInfo CurPersonalDungeonGradeData
        {
            get
            {
                return m_CurPersonalDungeonGradeData;
            }
        }

        #endregion

        //构造析构
        #region constructed function
        /// <summary>
        /// 构造函数
        /// </summary>
        public UiPersonalDungeonLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        #endregion

        #region override function

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            AddNeedResources(GuildDigongMainWindow_leftListModel, TUiResourceType.EPanel);

            // Removing before adding leaves exactly one subscription even if Open runs twice
            // before Close, so _RealOpen runs once per callback.
            MoudlePlay.LogicPersonalDungeon.EventGetDungeonInfoCallBack -= _RealOpen;
            MoudlePlay.LogicPersonalDungeon.EventGetDungeonInfoCallBack += _RealOpen;
            // base.Open is not called here; the window opens in _RealOpen when the dungeon info
            // answers.
            MoudlePlay.LogicPersonalDungeon.OpenPersonalDungeonMain();
        }

        /// <summary>
        /// Runs for each dungeon-info callback while subscribed. The first call opens the window;
        /// later calls re-pick the default grade and ask the view to refresh.
        /// </summary>
        public void _RealOpen()
        {
            if (!IsShowing)
            {
                // The default grade is picked before base.Open so that the view has a current
                // grade when it builds.
                GetDefaultDungeonId();
                
                base.Open();
            }
            else
            {
                GetDefaultDungeonId();
                if (EventRefreshData!=null)
                {
                    EventRefreshData();
                }
            }
        }

        public override void Close()
        {
            // Unsubscribed so that callbacks arriving after closing do not reopen the window
            // through _RealOpen.
            MoudlePlay.LogicPersonalDungeon.EventGetDungeonInfoCallBack -= _RealOpen;

            base.Close();
        }
        #endregion

        #region logical function
        /// <summary>
        /// Picks the grade to show in two passes. Neither pass breaks early, so the last match in
        /// list order wins. Example: for A (BIsCan, ProgressNum 1), B (BIsCan, 0) and C (BIsCan,
        /// 0), the first pass ends on C. The second pass, taking the last grade that is not locked,
        /// runs only when no grade is both enterable and unfinished. If that also finds none, the
        /// grade stays null and an error is logged.
        /// </summary>
        void GetDefaultDungeonId()
        {
            m_CurPersonalDungeonGradeData = null;
            for (int i = 0; i < LtPersonalDungeonGradeInfo.Count; i++)
            {
                if (LtPersonalDungeonGradeInfo[i].BIsCan && LtPersonalDungeonGradeInfo[i].ProgressNum < 1)
                {
                    m_CurPersonalDungeonGradeData = LtPersonalDungeonGradeInfo[i];
                }
            }
            if (m_CurPersonalDungeonGradeData != null)
            {
                return;
            }
            for (int i = 0; i < LtPersonalDungeonGradeInfo.Count; i++)
            {
                if (!LtPersonalDungeonGradeInfo[i].BIsLock)
                {
                    m_CurPersonalDungeonGradeData = LtPersonalDungeonGradeInfo[i];
                }
            }
            if (m_CurPersonalDungeonGradeData == null)
            {
                LiteCommon.BLog.E("没有解锁的地宫！！！！！！！！！！！！！！玩儿呢？！");
            }
        }

        /// <summary>
        /// 切换副本（切换case）
        /// </summary>
        /// <param name="dungeonGradeData">副本关卡</param>
        public void SwitchDungeon(CPersonalDungeonMainInfo dungeonGradeData)
        {
            // Stores the given grade as is, then tells the view which grade to redraw.
            m_CurPersonalDungeonGradeData = dungeonGradeData;
            if (EventRefreshDungeonGradeData!=null)
            {
                EventRefreshDungeonGradeData(m_CurPersonalDungeonGradeData);
            }
        }

        public void SetToggle()
        {
            if (EventRefreshToggle != null)
            {
                // Reads GradeId from the current grade, so a grade must already have been chosen.
                EventRefreshToggle(CurPersonalDungeonGradeData.GradeId);    
            }
        }

        /// <summary>
        /// Checks in this order: with no grade it does nothing; a ProgressNum of 1 or more shows
        /// one notice; an accessible grade is entered at once; otherwise a held key leads to a
        /// confirm box, and no key shows another notice.
        /// </summary>
        public void GotoDungeon()
        {
            if (m_CurPersonalDungeonGradeData == null)
            {
                return;
            }
            if (m_CurPersonalDungeonGradeData.ProgressNum >= 1)
            {
                m_aMoudlePlay.ShowNotice(90175304);
                return;
            }
            if (m_CurPersonalDungeonGradeData.BIsCan)
            {
                m_aMoudlePlay.LogicPersonalDungeon.OpenPersonalDungeonModel(m_CurPersonalDungeonGradeData.GradeId);
            }
            else
            {
                if (m_aMoudlePlay.ItemLogic.GetItemCount(KEYPROPID) > 0) //有钥匙未解锁
                {
                    // The callback reads the current grade when confirmed, not when the box opens,
                    // so a SwitchDungeon in between changes which grade is entered.
                    UiMessageBoxLogic.DelegateBtnCallBack onConfirm = () =>
                    {
                        m_aMoudlePlay.LogicPersonalDungeon.OpenPersonalDungeonModel(m_CurPersonalDungeonGradeData.GradeId);
                        return;
                    };
                    UiMessageBoxLogic messageBox = new UiMessageBoxLogic();
                    Data.ItemBaseData itemData = null;
                    // The confirm box appears only if the key's item data is found; otherwise the
                    // method returns with no message.
                    LiteExtra.AData<Data.ItemBaseData>.Dict.TryGetValue(KEYPROPID, out itemData);
                    if (itemData == null)
                    {
                        return;
                    }
                    // The message text takes the key item's name and the grade's name text as its
                    // arguments.
                    string content = CTools.GetTextByStrID(90175307, itemData.name, CTools.GetTextByStrID(CurPersonalDungeonGradeData.GradeData.name));
                    string title = CTools.GetTextByStrID(90175308);
                    messageBox.OpenAskBox(content, onConfirm, title);

                }
                else
                {
                    m_aMoudlePlay.ShowNotice(90175303);
                }
            }
        }

        public Action<CPersonalDungeonMainInfo> EventRefreshDungeonGradeData;
        public Action<int> EventRefreshToggle;
        public Action EventRefreshData;

        #endregion

    }

}
