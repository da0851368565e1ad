/*
 * Holds task templates read from the z_taskmodel JSON data. TaskTemplate pairs an id with a
 * TaskProp of display and rule settings, plus the trigger, fail and success condition and event
 * blocks. TaskProp turns its raw integer columns into booleans and enums, and resolves its i18n
 * keys to text through CTools.GetTaskDataTxt. Both reward lookups filter by career: an entry is
 * kept when its limit is Carrer_None or equals the requested career. GetItemIndexByFinishCount
 * uses the finish count and propData.maxTimesArr to choose which trigger-condition entry applies.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMaster;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// Per-task settings nested inside TaskTemplate.propData; fields marked TemplateProperty are
    /// filled from the template key of the same name.
    /// </summary>
    public class TaskProp
    {
        [TemplateProperty("namei18n")]
        public string namei18n;				//一级功能主页面上显示的  任务名称
        [TemplateProperty("desci18n")]
        public string desci18n;				//任务描述
        [TemplateProperty("npcDialogueEffectType")]
        public int npcDialogueEffectType;		//NPC头像对话框样式ID(策划删除)
		/// <summary>
		/// Starts at 1, so a template that never sets taskType still gives eType the enum value 1.
		/// </summary>
		[TemplateProperty("taskType")]
		public int taskType = 1;
        [TemplateProperty("backgroundPicId")]
        public int backgroundPicId;			//任务图片素材ID
        [TemplateProperty("comment")]
        public string comment;             //注释
        [TemplateProperty("taskMark")]
        public int taskMark;                //任务标记    清阅读记录用
        [TemplateProperty("cannotAcceptTask")]
        public int cannotAcceptTask;          //是否不可接取
        [TemplateProperty("maxTimesArr")]
        public int[] maxTimesArr;           //根据可接取次数，任务数据用数组中索引值对应任务触发数据中条件列表索引值选取可用的触发条件数据
        [TemplateProperty("hide")]
        public int hide;                    //是否任务隐藏
        [TemplateProperty("cannotGiveup")]
        public int cannotGiveup;            //是否不可放弃
        [TemplateProperty("subRandomTimes")]
       	public int subRandomTimes;          //主线任务的重复次数
	    [TemplateProperty("chapterInfo")]
        public ChapterInfo chapterInfo;		//主线章节奖励
        [TemplateProperty("rewardList")]
        public TaskReward[] rewardList;     //任务最终阶段奖励
        [TemplateProperty("phoneAlert")]
        public int phoneAlert;              //短信提示
        [TemplateProperty("syncFinishToClient")]
        public int syncFinishToClient;      //任务状态下发客户端
        [TemplateProperty("recordTimes")]
        public int recordTimes;             //是否记录次数 达到次数限制用的
        [TemplateProperty("titleShowType")]
        public int titleShowType;           //任务名称
        [TemplateProperty("taskLevel")]
        public int taskLevel;               //任务难度星级
        [TemplateProperty("levelType")]
        public int levelType;               //等级类型
        [TemplateProperty("acceptShareType")]
		public int acceptShareType;         //接取形式
		[TemplateProperty("acceptShareNum")]
		public int acceptShareNum;		    //可组队接取人数限制
		[TemplateProperty("needGroupTeam")]
		public int needGroupTeam;		    //是否需要满足组队条件
		[TemplateProperty("needGroupMemberNum")]
		public int needGroupMemberNum;	    //组队人数要求
	    /// <summary>
	    /// This is the only field here without a TemplateProperty attribute, so it is not tied to a
	    /// template key like the others.
	    /// </summary>
	    public int[] virtualSubTaskList;    //虚拟小任务列表

		/// <summary>
		/// Plain cast with no range check, so an unknown taskType number becomes an undefined
		/// E_TaskType value.
		/// </summary>
		public E_TaskType eType
        {
			get
			{
				return (E_TaskType)this.taskType;
			}
        }

        /// <summary>
        /// The getter returns the resolved text for the key, but the setter stores the raw key, so
        /// a value set and then read back comes out translated.
        /// </summary>
        public string namei18nTxt
        {
            get
            {
                return CTools.GetTaskDataTxt(namei18n);
            }
            set
            {
                namei18n = value;
            }
        }

        public string desci18nTxt
        {
            get
            {
                return CTools.GetTaskDataTxt(desci18n);
            }
            set
            {
                desci18n = value;
            }
        }

        public string commentTxt
        {
            get
            {
                return CTools.GetTaskDataTxt(comment);
            }
            set
            {
                comment = value;
            }
        }

        /// <summary>
        /// Only strictly positive values hide the task from accepting; zero and negative values
        /// both read as acceptable.
        /// </summary>
        public bool bHiddenInAccept
        {
            get
            {
                if (cannotAcceptTask <= 0)
                    return false;
                return true;
            }
        }

        public bool bHidden
        {
            get
            {
                if (hide <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Inverted flag: a positive cannotGiveup forbids giving up, and zero or negative allows
        /// it.
        /// </summary>
        public bool bCanGiveup
        {
            get
            {
                if (cannotGiveup <= 0)
                    return true;
                return false;
            }
        }

        public bool bPhoneAlert
        {
            // Unlike the positive-only checks above, any nonzero value, including a negative one,
            // turns this on.
            get
            {
                return !(phoneAlert == 0);
            }
        }

        public bool bSyncFinishToClient
        {
            get
            {
                return (syncFinishToClient != 0);
            }
        }

        public TitleShowType ETitleShowType
        {
            get
            {
                return (TitleShowType)titleShowType;
            }
        }

        /// <summary>
        /// Returns the first rewardList entry, in array order, that has no career limit or matches
        /// eCarrer. It returns null when the list is missing or nothing matches.
        /// </summary>
        public TaskReward GetPreviewReward(E_Carrer eCarrer)
        {
            if (null == rewardList)
                return null;
            for (int i = 0; i < rewardList.Length; ++i)
            {
                if (E_Carrer.Carrer_None == rewardList[i].eCarrerLimit ||
                    rewardList[i].eCarrerLimit == eCarrer)
                {
                    return rewardList[i];
                }
            }
            return null;
        }

        public LevelType TaskLevelType
        {
            get
            {
                return (LevelType)levelType;
            }
        }

        public TaskAcceptShareType aAcceptShareType
        {
            get
            {
                return (TaskAcceptShareType)acceptShareType;
            }
        }

        public bool bNeedGroupTeam
        {
            get
            {
                return needGroupTeam != 0;
            }
        }

        public int GetCurNum(int nFinishCount, E_Carrer eCarrer)
        {
            
            return 0;
        }
    }


    [JSONData("z_taskmodel")]
    public class TaskTemplate : AData<TaskTemplate>
    {
        [TemplateProperty("id")]
        public int id;
        [TemplateProperty("propData")]
        public TaskProp propData;
        [TemplateProperty("triggerEventData")]
        public TriggerEventData triggerEventData;
        [TemplateProperty("failEventData")]
        public FailEventData failEventData;
        [TemplateProperty("triggerCondData")]
        public TriggerCondData triggerCondData;
        [TemplateProperty("successCondData")]
        public SuccessCondData successCondData;
        [TemplateProperty("successEventData")]
        public SuccessEventData successEventData;
      

        /// <summary>
        /// Collects items only from success event params whose type is 2 or 3 and whose itemList is
        /// present, keeping items with no career limit or a matching one. An empty result comes
        /// back as null, not as an empty array.
        /// </summary>
        public TaskReward[] GetRewardsByCarrer(E_Carrer eCarrer)
        {
            if (null == successEventData)
                return null;
            List<TaskReward> ltReward = new List<TaskReward>();
            // The first null check is repeated here; only eventParamList can still be null at this
            // point.
            if (null != successEventData && null != successEventData.eventParamList)
            {
                for (int i = 0; i < successEventData.eventParamList.Length; ++i)
                {
                    if (null != successEventData.eventParamList[i].itemList)
                    {
                        if (2 == successEventData.eventParamList[i].type || 3 == successEventData.eventParamList[i].type)
                        {
                            for (int j = 0; j < successEventData.eventParamList[i].itemList.Length; ++j)
                            {
                                if (E_Carrer.Carrer_None == successEventData.eventParamList[i].itemList[j].eCarrerLimit ||
                                    successEventData.eventParamList[i].itemList[j].eCarrerLimit == eCarrer)
                                {
                                    ltReward.Add(successEventData.eventParamList[i].itemList[j]);
                                }
                            }
                        }
                    }
                }
            }

            if (ltReward.Count > 0)
                return ltReward.ToArray();
            else
                return null;
        }

        /// <summary>
        /// 根据当前任务可完成次数获得子任务条件对索引
        /// </summary>
        /// <param name="nCurFinishCount"></param>
        /// <returns></returns>
        public int GetItemIndexByFinishCount(int nCurFinishCount)
        {
            // Picks index 0 or 1 into the trigger-condition list. Example with maxTimesArr [3,5]:
            // count 2 and count 4 both give 0, and count 5 or more gives 1. A single-element array
            // or a null array always gives 0.
            if (null != propData.maxTimesArr)
            {
                if (propData.maxTimesArr.Length == 1)
                {
                    return 0;
                }
                else if (nCurFinishCount < propData.maxTimesArr[0])
                {
                    return 0;
                }
                else if ((nCurFinishCount >= propData.maxTimesArr[0]) && (nCurFinishCount < propData.maxTimesArr[1]))
                {
                    return 0;
                }
                else if (nCurFinishCount >= propData.maxTimesArr[1])
                {
                    return 1;
                }
            }

            return 0;
        }
    }
}
