using System;
using System.Collections.Generic;

using LiteExtra;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Game
{
    /// <summary>
    /// 全民战神意志结构
    /// </summary>
    public class CGodAmuletInfo
    {
        //时间戳
        public long NextStateTime = 0;

        //物品id
        public int BoxItemId = 0;

        //全完成了几个
        public int Progress = 0;

        //所有信息的List
        public List<CGodAmuletTaskInfo> LtGodAmuletTaskInfos = new List<CGodAmuletTaskInfo>();
    }

    /// <summary>
    /// 单条任务结构
    /// </summary>
    public class CGodAmuletTaskInfo
    {
        /// <summary>
        /// state
        /// <list type="number">
        ///       <item> Unachieve 任务未完成 </item>
        ///       <item> Achieve 任务等待已完成未领取 </item>
        /// </list>
        /// </summary>
        public enum E_TaskState
        {
            Unachieve = 0,
            Achieve = 1,
            // The task row's names for the same two states.
            NotFinish = Unachieve,
            Finish = Achieve,
        }

        /// <summary>
        /// 日常任务Id
        /// </summary>
        public int taskId;

        /// <summary>
        /// 任务完成可累计的点
        /// </summary>
        public int oncePoint;

        /// <summary>
        /// 该任务的状态 
        /// </summary>
        public E_TaskState state;


        private GodAmuletData godAmuletTaskData;
        /// <summary>
        /// godamuletdata 表中的具体数据
        /// </summary>
        public GodAmuletData GodAmuletTaskData
        {
            get
            {
                return godAmuletTaskData;
            }
        }

        /// <summary>
        /// 通过Id对之进行簇式初始化
        /// </summary>
        /// <param name="taskId"></param>
        public CGodAmuletTaskInfo(int taskId)
        {
            this.taskId = taskId;
            // A missing row is only logged, so GodAmuletTaskData may be null.
            if (!AData<GodAmuletData>.Dict.TryGetValue(taskId, out godAmuletTaskData))
            {
                BLog.E("dailyboxconfig表中不存在该条数据 id:" + taskId);
            }
            oncePoint = 0;
            state = E_TaskState.Unachieve;
        }

        /// <summary>
        /// 解析构造类
        /// </summary>
        /// <param name="msg"></param>
        public void SetTaskInfo(message.GodAmuletTaskInfo msg)
        {
            taskId = msg.taskId;
            if (!AData<GodAmuletData>.Dict.TryGetValue(taskId, out godAmuletTaskData))
            {
                BLog.E("dailyboxconfig表中不存在该条数据  id:" + taskId);
            }
            oncePoint = msg.oncePoint;
            // Cast without validation; values other than 0 and 1 pass through as unnamed enum
            // values.
            state = (E_TaskState)msg.state;
        }


    }

   
   
   
}
