/*
 * Plain data classes describe tasks: dialogue lines, accept and finish conditions, trigger,
 * success and fail events, chapter info and rewards. Fields tagged with TemplateProperty are
 * filled under the named key, and untagged fields keep their defaults until other code assigns
 * them. Most raw int fields have a typed enum view that is a bare cast, and most text fields have
 * a Txt property that passes the stored key through CTools.GetTaskDataTxt. Several getters cache
 * their first non-null result: the GotoUI conversions, the parsed script arrays and the follow NPC
 * list. Source fields must therefore be set before the first read, because a later change to
 * jumpUI, uiIndexStr, script or followNpcIds does not refresh the cache. SuccessCondData holds the
 * logic for target counts, target text, guide type and area checks.
 */
using System;
using UnityEngine;
using LiteExtra;
using DataMaster;
using RENLABEX.Game;

namespace RENLABEX.Data
{
    //任务对话数据
    public class TalkData
    {
        [TemplateProperty("modelId")]
        public int modelId;
        [TemplateProperty("speaker")]
        public string speaker;
        [TemplateProperty("content")]
        public string content;
        [TemplateProperty("voice")]
        public string voice;
        [TemplateProperty("playTime")]
        public int playTime;
        [TemplateProperty("fuction")]
        public int fuction;

        /// <summary>
        /// Reads pass speaker through CTools.GetTaskDataTxt on every call, while the setter stores
        /// the value raw. Reading back after an assignment therefore returns the looked-up result,
        /// not the assigned string itself.
        /// </summary>
        public string speakerTxt { get { return CTools.GetTaskDataTxt(speaker); } set { speaker = value; } }
        public string contentTxt { get { return CTools.GetTaskDataTxt(content); } set { content = value; } }

        /// <summary>
        /// The casts are unchecked both ways. A fuction value with no matching E_TalkFunc member
        /// still becomes an enum value, and the setter writes any enum value straight back as an
        /// int.
        /// </summary>
        public E_TalkFunc eFuncType { get { return (E_TalkFunc)fuction; } set { fuction = (int)value; } }
    }


    //接任务
    public class TaskSuccessType
    {
        //文档：Task_Condition
        [TemplateProperty("triggerType")]//Task_Condition.triggerType 接取任务NPC分开配tbl_task.npcID
        public int triggerType = 2;
        [TemplateProperty("npcId")]
        public int npcId;
        [TemplateProperty("npcMapId")]
        public int npcMapId;
        [TemplateProperty("jumpUI")] //Task_Condition.jumpUI 跳转目标UI枚举
        public string jumpUI = "";
        [TemplateProperty("groupId")]
        public int groupId;
        [TemplateProperty("talkData")]
        public TalkGroupData talkData;

        /// <summary>
        /// This is a read-only cast of triggerType. Because the field starts at 2, an instance
        /// whose triggerType was never assigned reads as the E_TaskSuccessType with value 2.
        /// </summary>
        public E_TaskSuccessType eSuccessType { get { return (E_TaskSuccessType)triggerType; } }
        /// <summary>
        /// This caches the converted jumpUI. It stays null until the first successful conversion.
        /// </summary>
        GotoUI m_aUiGoTo;
        /// <summary>
        /// An empty or null jumpUI returns null without trying a conversion. Otherwise the first
        /// read converts through ConvertGotoUIProperty and caches the result. If the result is not
        /// a GotoUI, the as-cast yields null, nothing is cached, and the conversion runs again on
        /// the next read.
        /// </summary>
        public GotoUI aUiGoTo
        {
            get
            {
                if (string.IsNullOrEmpty(jumpUI))
                    return null;
                if (m_aUiGoTo == null)
                {
                    object aGoToUi;
                    ConvertGotoUIProperty.Instance.To(jumpUI, out aGoToUi);
                    m_aUiGoTo = aGoToUi as GotoUI;
                }
                return m_aUiGoTo;
            }
        }

    }

    //接任务需提交物
    public class TaskSubmitConfig
    {
        [TemplateProperty("takeOff")]
        public int takeOff;//是否受穿戴影响
        [TemplateProperty("itemId")]
        public int itemId;
        [TemplateProperty("num")]
        public int num;

        /// <summary>
        /// This field has no TemplateProperty, so only code that assigns it gives it a value. Until
        /// then it holds the enum's zero value.
        /// </summary>
        public E_TaskSumitType eSubmitType;
        /// <summary>
        /// Any nonzero takeOff counts as true, including negative values. TaskItem.bTakeOff
        /// requires a value above zero, so -1 is true here but false there.
        /// </summary>
        public bool bTakeOff { get { return takeOff != 0; } }
    }

    // 位置坐标信息
    public class MapPosBean
    {
        public int mapId;
        public float x;
        public float y;
        public float z;
        /// <summary>
        /// None of these position fields carry TemplateProperty, so they are filled only by
        /// assignment.
        /// </summary>
        public float radius;
    }

    // 使用物品检查信息
    public class UseItemCheckBean
    {
        public int checkPos;  // 是否检查位置, 0不检查
        public int itemId;
        public int num;
        public MapPosBean pos;
        /// <summary>
        /// Any nonzero checkPos enables the position check, and only 0 disables it.
        /// </summary>
        public bool BCheckPos { get { return checkPos != 0; } }
    }

    /// <summary>
    /// Holds the condition for finishing a task. finishType selects which of the check beans
    /// applies, and the members below derive counts, text and guidance from that choice.
    /// </summary>
    public class SuccessCondData
    {
        /// <summary>Task_Condition 完成任务条件 </summary>
        [TemplateProperty("successType")]
        public TaskSuccessType successType;
        /// <summary>
        /// This cast drives nCount, GetTaskTargetDesc and HaveItemSubmit. A finishType with no
        /// matching E_TaskTarget member falls to their default branches.
        /// </summary>
        public E_TaskTarget eTarget { get{ return  (E_TaskTarget)finishType; } }
        [TemplateProperty("finishType")]
        public int finishType;
        [TemplateProperty("targetDefine")]
        public string targetDefine;
        /// <summary>
        /// Returns the lookup of the stored key and does not fill in a default text.
        /// GetTaskTargetDesc is the member that writes a fallback into targetDefine when it is
        /// empty.
        /// </summary>
        public string targetDefineTxt { get { return CTools.GetTaskDataTxt(targetDefine); } set { targetDefine = value; } }
        [TemplateProperty("traceTime")]
        public float traceTime;
        [TemplateProperty("preTargetDefine")]
        public string preTargetDefine;
        /// <summary>
        /// Starts at -1 when no value is assigned.
        /// </summary>
        [TemplateProperty("navPripority")]
        public int navPripority = -1;
        public string preTargetDefineTxt { get { return CTools.GetTaskDataTxt(preTargetDefine); } set { preTargetDefine = value; } }
        [TemplateProperty("killMonsterCheckBean")]
        public CheckBean killMonsterCheckBean;
        [TemplateProperty("organCheckBean")]
        public CheckBean organCheckBean;
        [TemplateProperty("killRoleCheckBean")]
        public CheckBean killRoleCheckBean;
        [TemplateProperty("checkItemList")]
        public TaskSubmitConfig[] checkItemList;
        [TemplateProperty("buffCheckBean")]  
        public BuffCheckBean buffCheckBean;
        [TemplateProperty("finishTaskCheckBean")]  
        public FinishTaskCheckBean finishTaskCheckBean;
        [TemplateProperty("findPathCheckBean")]
        public FindPathCheckBean findPathCheckBean;
        [TemplateProperty("worldTaskRadius")]
        public float worldTaskRadius;
        [TemplateProperty("taskCommitInterface")]
        public int taskCommitInterface;
        //如果等待条件是一个等待任务  就会显示这个数值 是个计数
        [TemplateProperty("waitCheckTime")]
        public int waitCheckTime;
        /// <summary>检测物品使用条件</summary>
        public UseItemCheckBean useItemCheckBean;
        /// <summary>
        /// A non-empty uiIndexStr makes GuideType return GotoUI, whatever findPathCheckBean holds.
        /// </summary>
        [TemplateProperty("uiIndexStr")]
        public string uiIndexStr = "";


        /// <summary>
        /// Returns the required amount from the bean that matches the target. For example,
        /// finishType KillMonster returns killMonsterCheckBean.num, and Buff returns
        /// buffCheckBean.v. The bean for the selected target must be non-null, since it is read
        /// without a check. Every other target, Item included, returns 0.
        /// </summary>
        public int nCount
        {
            get
            {
                switch (eTarget)
                {
                    case E_TaskTarget.KillMonster:
                        return killMonsterCheckBean.num;
                    case E_TaskTarget.OperateOrgan:
                        return organCheckBean.num;
                    case E_TaskTarget.KillRole:
                        return killRoleCheckBean.num;
                    case E_TaskTarget.Buff:
                        return buffCheckBean.v;
                    case E_TaskTarget.FinishTask:
                        return finishTaskCheckBean.v;
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// If targetDefine is empty, this writes a target-specific text from CTools.GetTextByStrID
        /// into the field itself, so later calls and targetDefineTxt see that text. The value is
        /// then treated as a string id when it parses as an int, so "123" becomes
        /// GetTextByStrID(123). Non-numeric text is returned unchanged.
        /// </summary>
        public string GetTaskTargetDesc()
        {
            if(string.IsNullOrEmpty(targetDefine))
            {
                switch(eTarget)
                {
                    case E_TaskTarget.Level:
                        targetDefine = CTools.GetTextByStrID(90090449);
                        break;
                     case E_TaskTarget.PeakLevel:
                        targetDefine = CTools.GetTextByStrID(90090450);
                        break;
                    case E_TaskTarget.VipLevel:
                        targetDefine = CTools.GetTextByStrID(90090451);
                        break;
                    case E_TaskTarget.GS:
                        targetDefine = CTools.GetTextByStrID(90090452);
                        break;
                    case E_TaskTarget.Interest:
                        targetDefine = CTools.GetTextByStrID(90090453);
                        break;
                    case E_TaskTarget.Family:
                        targetDefine = CTools.GetTextByStrID(90090454);
                        break;
                    case E_TaskTarget.Camp:
                        targetDefine = CTools.GetTextByStrID(90090455);
                        break;
                    case E_TaskTarget.Marriged:
                        targetDefine = CTools.GetTextByStrID(90090456);
                        break;
                    // Tech and Student share one text id.
                    case E_TaskTarget.Tech:
                    case E_TaskTarget.Student:
                        targetDefine = CTools.GetTextByStrID(90090457);
                        break;
                    case E_TaskTarget.EnvirmentVar:
                        targetDefine = CTools.GetTextByStrID(90090458);
                        break;
                    case E_TaskTarget.KillMonster:
                        targetDefine = CTools.GetTextByStrID(90090459);
                        break;
                    case E_TaskTarget.OperateOrgan:
                        targetDefine = CTools.GetTextByStrID(90090460);
                        break;
                    case E_TaskTarget.Item:
                        targetDefine = CTools.GetTextByStrID(90090461);
                        break;
                    case E_TaskTarget.Wait:
                        targetDefine = CTools.GetTextByStrID(90090462);
                        break;
                    case E_TaskTarget.FinishTask:
                        targetDefine = CTools.GetTextByStrID(90090463);
                        break;
                    case E_TaskTarget.Position:
                        targetDefine = CTools.GetTextByStrID(90090464);
                        break;
                    case E_TaskTarget.Buff:
                        targetDefine = CTools.GetTextByStrID(90090465);
                        break;
                    case E_TaskTarget.Skill:
                        targetDefine = CTools.GetTextByStrID(90090466);
                        break;
                    case E_TaskTarget.Escort:
                        targetDefine = CTools.GetTextByStrID(90090467);
                        break;
                    case E_TaskTarget.KillRole:
                        targetDefine = CTools.GetTextByStrID(90090468);
                        break;
                    case E_TaskTarget.Consume:
                        targetDefine = CTools.GetTextByStrID(90090469);
                        break;
                    // For unlisted targets targetDefine stays null or empty, and the method
                    // returns it as is.
                    default:
                        break;
                }
            }
            // The fallback text from the switch also goes through this parse, so a numeric
            // fallback is looked up a second time.
            int nId = -1;
            if (int.TryParse(targetDefine, out nId))
                return CTools.GetTextByStrID(nId);
            return targetDefine;
        }

        /// <summary>
        /// Returns true only when the target is Item and checkItemList has at least one entry. A
        /// null list or a zero-length list gives false.
        /// </summary>
        public bool HaveItemSubmit()
        {
            if (this.eTarget == E_TaskTarget.Item && this.checkItemList != null && this.checkItemList.Length != 0)
                return true;
            return false;
        }

        /// <summary>
        /// A null successType matches no NPC. Otherwise this is a plain comparison against
        /// successType.npcId.
        /// </summary>
        public bool IsNpcOwner(int nNpcId)
        {
            if (this.successType == null)
                return false;
            return this.successType.npcId == nNpcId;
            
        }

        /// <summary>
        /// A plain cast of waitForShowType to E_TaskWaitShowType, with no range check.
        /// </summary>
        public E_TaskWaitShowType TaskWaitShowType { get { return (E_TaskWaitShowType)waitForShowType; } }
        [TemplateProperty("waitForShowType")]
        public int waitForShowType;
        GotoUI m_aUiGoTo;
        /// <summary>
        /// Works like TaskSuccessType.aUiGoTo but is keyed by uiIndexStr: an empty value returns
        /// null, and a failed conversion is retried on every read.
        /// </summary>
        public GotoUI aUiGoTo
        {
            get
            {
                if (string.IsNullOrEmpty(uiIndexStr))
                    return null;
                if (m_aUiGoTo == null)
                {
                    object aGoToUi;
                    ConvertGotoUIProperty.Instance.To(uiIndexStr, out aGoToUi);
                    m_aUiGoTo = aGoToUi as GotoUI;
                }
                return m_aUiGoTo;
            }
        }

        /// <summary>
        /// Returns false when findPathCheckBean is null. Otherwise it follows bAuto, which needs
        /// autoFindPath above zero.
        /// </summary>
        public bool Auto
        {
            get 
            {
                if (findPathCheckBean == null)
                    return false;
                return findPathCheckBean.bAuto;
            }
        }

        /// <summary>
        /// GotoUI takes priority over path finding. For example, uiIndexStr "5" with findPath 1
        /// gives GotoUI. FindPath needs an empty uiIndexStr, a non-null findPathCheckBean and
        /// findPath above zero. Anything else gives None.
        /// </summary>
        public E_TaskGuideType GuideType
        {
            get 
            {
                if (!string.IsNullOrEmpty(uiIndexStr))
                    return E_TaskGuideType.GotoUI;
                else
                {
                    if (this.findPathCheckBean != null && this.findPathCheckBean.bFindPath)
                        return E_TaskGuideType.FindPath;
                }

                return E_TaskGuideType.None;
            }
        }

        /// <summary>
        /// None and GotoUI guides are allowed in any world. A FindPath guide, which implies a
        /// non-null findPathCheckBean, is allowed when nWorldId equals the target mapId. It is also
        /// allowed when the world exists in AData&lt;WorldData&gt;.Dict with a world_type other
        /// than 3. A world id missing from that dictionary gives false.
        /// </summary>
        public bool WorldCanGuide(int nWorldId)
        {
            if (GuideType == E_TaskGuideType.None || GuideType == E_TaskGuideType.GotoUI)
                return true;

            if (findPathCheckBean.mapId == nWorldId)
                return true;

            WorldData aData = null;
            AData<WorldData>.Dict.TryGetValue(nWorldId, out aData);
            if (aData != null && aData.world_type != 3)
                return true;

            return false;
        }

        /// <summary>
        /// Applies only to path-finding conditions. It checks that the map matches and that the
        /// position lies within worldTaskRadius plus fPadding of the target point. For example, a
        /// radius of 5 with padding 1 tests a distance of 6. Without path finding enabled the
        /// result is always false.
        /// </summary>
        public bool InTaskArea(int nWorldId, Vector3 v3Position, float fPadding = 0.0f)
        {
            if (this.findPathCheckBean != null && findPathCheckBean.bFindPath)
            {
                Vector3 v3 = new Vector3(findPathCheckBean.x, findPathCheckBean.y, findPathCheckBean.z);
                //没处理Y轴
                if (findPathCheckBean.mapId == nWorldId && CTools.IsNearVector(v3, v3Position, this.worldTaskRadius + fPadding, true))
                    return true;
            }

            return false;
        }
    }



    /// <summary>
    /// num and modelId come from the template. modelIdList and groupId are untagged and are set
    /// only by assignment.
    /// </summary>
    public class CheckBean
    {
        [TemplateProperty("num")]
        public int num;
        [TemplateProperty("modelId")]
        public int modelId;

        public int[] modelIdList;
        public int groupId;
        /// <summary>
        /// Any nonzero groupId marks the check as a group check.
        /// </summary>
        public bool Group { get { return groupId != 0; } }
    }
    /// <summary>
    /// nCount reads v as the required count for Buff targets.
    /// </summary>
    public class BuffCheckBean
    {
        [TemplateProperty("v")]
        public int v;
    }

    /// <summary>
    /// nCount reads v as the required count for FinishTask targets.
    /// </summary>
    public class FinishTaskCheckBean
    {
        [TemplateProperty("v")]
        public int v;
    }
    /// <summary>
    /// x, y, z and mapId give the target point used by GuideType, WorldCanGuide and InTaskArea.
    /// </summary>
    public class FindPathCheckBean
    {
        [TemplateProperty("autoFindPath")]
        public int autoFindPath;
        [TemplateProperty("findPath")]
        public int findPath;
        /// <summary>
        /// Only values above zero enable this flag, so 0 and negative values both mean off.
        /// </summary>
        public bool bAuto
        {
            get
            {
                if (this.autoFindPath <= 0)
                    return false;
                return true;
            }
        }
        /// <summary>
        /// Like bAuto, this flag is on only when findPath is above zero.
        /// </summary>
        public bool bFindPath
        {
            get 
            {
                if (this.findPath <= 0)
                    return false;
                return true;
            }
        }
        [TemplateProperty("x")]
        public float x;
        [TemplateProperty("y")]
        public float y;
        [TemplateProperty("z")]
        public float z;
        [TemplateProperty("mapId")]
        public int mapId;
    }


    #region 章节信息

    //章节信息
    public class ChapterInfo
    {
        [TemplateProperty("chapter")]
        public int chapter;
        [TemplateProperty("section")]
        public int section;
        [TemplateProperty("chapterDesc")]
        public string chapterDesc;
        [TemplateProperty("sectionDesc")]
        public string sectionDesc;
        [TemplateProperty("stage")]
        public int stage;
        [TemplateProperty("effectId")]
        public int effectId;
        [TemplateProperty("modelId")]
        public int modelId;
        /// <summary>
        /// Each of these text getters looks up the stored key on every read, and the setter stores
        /// the value raw.
        /// </summary>
        public string chapterDescTxt { get { return CTools.GetTaskDataTxt(chapterDesc); } set { chapterDesc = value; } }
        public string sectionDescTxt { get { return CTools.GetTaskDataTxt(sectionDesc); } set { sectionDesc = value; } }

        /// <summary>
        /// A plain cast of stage to E_ChapterStage, with no range check.
        /// </summary>
        public E_ChapterStage eChapterStage { get { return (E_ChapterStage)stage; } }

    }

    #endregion

    #region 任务奖励

    public class TaskReward
    {
        [TemplateProperty("itemId")]
        public int itemId;
        [TemplateProperty("num")]
        public int num;
        [TemplateProperty("careerType")]
        public int careerType;
        [TemplateProperty("numArray")]
        public int[] numArray;   // 特殊奖励,加上了特殊任务奖励的时候使用

        /// <summary>
        /// A careerType of 0 casts to E_Carrer's zero value. No range check is applied.
        /// </summary>
        public E_Carrer eCarrerLimit { get { return (E_Carrer)careerType; } }
    }

    /// <summary>
    /// Groups a list of rewards under a numeric type, together with mirrorAliveMaxTime, for the
    /// event classes' eventParamList.
    /// </summary>
    public class SuccessEventRewards
    {
        [TemplateProperty("type")]
        public int type;
        [TemplateProperty("itemList")]
        public TaskReward[] itemList;
        [TemplateProperty("mirrorAliveMaxTime")]
        public int mirrorAliveMaxTime;
    }

   
    #endregion


    #region 完成任务显示模型

    //完成任务的特效
    public class FinishEffectModelInfo
    {
        [TemplateProperty("effectType")]
        public int effectType;
        [TemplateProperty("desc")]
        public string desc = "";
        [TemplateProperty("subTaskEffectType")]
        public int subTaskEffectType;

        /// <summary>
        /// Both effect enums are unchecked casts of their int fields.
        /// </summary>
        public FinishEffectType eEffectType { get { return (FinishEffectType)effectType; } }
        public SubTaskFinishEffectType eSubTaskEffectType { get { return (SubTaskFinishEffectType)subTaskEffectType; } }
        public string descTxt { get { return CTools.GetTaskDataTxt(desc); } set { desc = value; } }
    }

    //交任务时NPC显示数据
    public class ShowNPCParam
    {
        [TemplateProperty("modId")]
        public int modId;
        [TemplateProperty("name")]
        public string name = "";
        [TemplateProperty("career")]
        public string career = "";
        [TemplateProperty("gs")]
        public int gs;
        [TemplateProperty("skill")]
        public string skill = "";
        [TemplateProperty("action")]
        public int action;
        [TemplateProperty("desc")]
        public string desc = "";

        /// <summary>
        /// action must be above zero, so -1 reads as false here. GuideTalkInfo.bAction treats -1 as
        /// true.
        /// </summary>
        public bool bAction { get { if (this.action <= 0) return false; return true; } }
        public string nameTxt { get { return CTools.GetTaskDataTxt(name); } set { name = value; } }
        public string careerTxt { get { return CTools.GetTaskDataTxt(career); } set { career = value; } }
        public string skillTxt { get { return CTools.GetTaskDataTxt(skill); } set { skill = value; } }
        public string descTxt { get { return CTools.GetTaskDataTxt(desc); } set { desc = value; } }

    }
    #endregion



    //引导对话配置
    public class GuideTalkConfig
    {
        [TemplateProperty("npcId")]
        public int npcId;
        [TemplateProperty("text")]
        public string text;
        [TemplateProperty("audioId")]
        public int audioId;
        [TemplateProperty("time")]
        public int time;

        //规则处理
        public string textTxt
        {
            get { return CTools.GetTaskDataTxt(text); }
            set { text = value; }
        }

    }


    //引导对话信息
    public class GuideTalkInfo
    {
        [TemplateProperty("action")]
        public int action;
        [TemplateProperty("guideUIEnum")]
        public string guideUIEnum = "";
        [TemplateProperty("talkBeanList")]
        public GuideTalkConfig[] talkBeanList;
        

        /// <summary>
        /// Only 0 is false, so negative action values count as set. This differs from
        /// ShowNPCParam.bAction, which needs a value above zero.
        /// </summary>
        public bool bAction
        {
            get
            {
                if (this.action == 0)
                    return false;

                return true;
            }
        }
    }



    //成功事件
    public class SuccessEventData
    {
        [TemplateProperty("audioId")]
        public int audioId;
        /// <summary>章节信息 </summary>
        [TemplateProperty("chapterInfo")]
        public ChapterInfo chapterInfo;
        /// <summary>额外奖励 </summary>
        [TemplateProperty("giveItemList")]
        public TaskReward[] giveItemList;

        [TemplateProperty("finishEffectModel")]
        public FinishEffectModelInfo finishEffectModel;
        [TemplateProperty("scriptName")]
        public string scriptName = "";
        [TemplateProperty("script")]
        public string script = "";
        /// <summary>
        /// guideUIEnum is untagged in this class, unlike TriggerEventData.guideUIEnum, so it keeps
        /// "" until assigned.
        /// </summary>
        public string guideUIEnum = "";
        [TemplateProperty("talkContentList")]
        public TalkData[] talkContentList;
        [TemplateProperty("awardList")]
        public TaskReward[] awardList;
        [TemplateProperty("playAnni")]
        public int playAnni;

        /// <summary>任务执行脚本 </summary>
        public COprate[] m_arrSuccessScript;

        /// <summary>显示的NPC参数 </summary>
        [TemplateProperty("showNPCParam")]
        public ShowNPCParam showNPCParam;
        /// <summary>引导对话信息 </summary>
        [TemplateProperty("guideTalkModel")]
        public GuideTalkInfo guideTalkModel;

        /// <summary>是否用小剧情 </summary>
        [TemplateProperty("useSmallPanel")]
        public int useSmallPanel;

        /// <summary>
        /// Untagged, so EguideType reads the zero-valued E_GuideType unless code sets this field.
        /// </summary>
        public int newGuideType;

        public E_GuideType EguideType { get { return (E_GuideType)this.newGuideType; } }

        [TemplateProperty("eventParamList")]
        public SuccessEventRewards[] eventParamList;

        /// <summary>
        /// Playback is on only when playAnni is above zero.
        /// </summary>
        public bool bPlay
        {
            get 
            {
                if (playAnni <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// scriptName must hold an integer path id. For example, "42" resolves through
        /// SourceData.GetSourcePath(42). Empty or non-numeric text returns "" without a lookup.
        /// </summary>
        public string strScriptName
        {
            get
            {
                int nPathId = 0;
                if (!int.TryParse(scriptName, out nPathId))
                    return "";
                return SourceData.GetSourcePath(nPathId);
            }
        }

        /// <summary>
        /// Parses script once through ScriptArrayConvert.To and keeps the array. m_arrSuccessScript
        /// is public, so assigning it directly skips parsing. A null parse result is retried on
        /// each read.
        /// </summary>
        public COprate[] arrSuccessScript
        {
            get
            {
                if (m_arrSuccessScript == null)
                    m_arrSuccessScript = ScriptArrayConvert.To(script);
                return m_arrSuccessScript;
            }
        }
    }

    //触发事件
    public class TriggerEventData
    {

        [TemplateProperty("audioId")]
        public int audioId;
        [TemplateProperty("clearGuide")]
        public int clearGuide;
        [TemplateProperty("newGuideType")]
        public int newGuideType;

        /// <summary>
        /// Only clearGuide above zero turns the flag on.
        /// </summary>
        public bool BclearGuide { get { if (this.clearGuide <= 0)return false; return true; } }
        public E_GuideType EguideType { get { return (E_GuideType)this.newGuideType; } }
        [TemplateProperty("eventParamList")]
        public SuccessEventRewards[] eventParamList;
        [TemplateProperty("scriptName")]
        public string scriptName = "";
        [TemplateProperty("preLoadAnimation")]
        public string preLoadAnimation = "";
        [TemplateProperty("script")]
        public string script = "";
        [TemplateProperty("guideUIEnum")]
        public string guideUIEnum = "";
        [TemplateProperty("storyContentList")]
        public TalkData[] storyContentList;
        [TemplateProperty("playAnni")]
        public int playAnni;

        public bool bPlay
        {
            get
            {
                if (playAnni <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Resolves the path the same way as SuccessEventData.strScriptName: a numeric scriptName
        /// is looked up, and anything else gives "".
        /// </summary>
        public string strScriptName
        {
            get
            {
                int nPathId = 0;
                if (!int.TryParse(scriptName, out nPathId))
                    return "";

                return SourceData.GetSourcePath(nPathId);
            }
        }

        /// <summary>任务执行脚本 </summary>
        private COprate[] m_arrTriggerScript;
        /// <summary>
        /// Lazily parses script into the private cache. Unlike the success event class, the cache
        /// cannot be replaced from outside.
        /// </summary>
        public COprate[] arrTriggerScript
        {
            get
            {
                if (m_arrTriggerScript == null)
                    m_arrTriggerScript = ScriptArrayConvert.To(script);
                return m_arrTriggerScript;
            }
        }

        /// <summary>显示的NPC参数 </summary>
        [TemplateProperty("showNPCParam")]
        public ShowNPCParam showNPCParam;
        /// <summary>引导对话信息 </summary>
        [TemplateProperty("guideTalkModel")]
        public GuideTalkInfo guideTalkModel;

        /// <summary>是否用小剧情 </summary>
        [TemplateProperty("useSmallPanel")]
        public int useSmallPanel;

       
        /// <summary>
        /// Untagged, so it is filled only by assignment. It is read as a comma-separated list of
        /// ids.
        /// </summary>
        public string followNpcIds;
        private int[] _followNpcs;
       
        /// <summary>
        /// Splits on commas and drops empty entries, so "101,,202" gives [101, 202]. An entry that
        /// fails int.TryParse is left as 0, so "101,x" gives [101, 0]. The array is cached after
        /// the first build. A null or empty string, or one made only of commas, leaves the result
        /// null, and the string is read again on the next call.
        /// </summary>
        public int[] FollowNpcs
        {
            get 
            {
                if(this._followNpcs == null && !string.IsNullOrEmpty(this.followNpcIds))
                {
                    string[] strArray = this.followNpcIds.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (strArray != null && strArray.Length != 0)
                    {
                        _followNpcs = new int[strArray.Length];
                        for (int a = 0; a < strArray.Length; ++a)
                            int.TryParse(strArray[a], out this._followNpcs[a]);
                    }
                }
                return this._followNpcs;
            }
        }

        /// <summary>
        /// True only when FollowNpcs built at least one entry. Reading it may trigger the parse.
        /// </summary>
        public bool HaveFollowNpc
        {
            get 
            {
                if (FollowNpcs != null && this.FollowNpcs.Length != 0)
                    return true;
                return false;
            }
        }
    }

    //失败事件
    public class FailEventData
    {
        [TemplateProperty("audioId")]
        public int audioId;
        [TemplateProperty("scriptName")]
        public string scriptName = "";
        [TemplateProperty("script")]
        public string script = "";
        [TemplateProperty("talkContentList")]
        public TalkData[] talkContentList;
        [TemplateProperty("playAnni")]
        public int playAnni;

        /// <summary>
        /// Playback is on only when playAnni is above zero, the same as in the other event classes.
        /// </summary>
        public bool bPlay
        {
            get 
            {
                if (playAnni <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// A numeric scriptName becomes a source path through SourceData.GetSourcePath, and
        /// anything else gives "".
        /// </summary>
        public string strScriptName
        {
            get 
            {
                int nPathId = 0;
                if (!int.TryParse(scriptName, out nPathId))
                    return "";
                return SourceData.GetSourcePath(nPathId);
            }
        }
        

        /// <summary>任务执行脚本 </summary>
        private COprate[] m_arrFailScript;
        /// <summary>
        /// Parses script once into a private cache. A null result is parsed again on the next read.
        /// </summary>
        public COprate[] arrFailScript
        {
            get
            {
                if (m_arrFailScript == null)
                    m_arrFailScript = ScriptArrayConvert.To(script);
                return m_arrFailScript;
            }
        }

        /// <summary>显示的NPC参数 </summary>
        [TemplateProperty("showNPCParam")]
        public ShowNPCParam showNPCParam;
        /// <summary>引导对话信息 </summary>
        [TemplateProperty("guideTalkModel")]
        public GuideTalkInfo guideTalkModel;

        /// <summary>是否用小剧情 </summary>
        [TemplateProperty("useSmallPanel")]
        public int useSmallPanel;
    }

    //触发数据
    public class TriggerTypeData
    {
        [TemplateProperty("triggerType")]
        public int triggerType;
        [TemplateProperty("npcId")]
        public int npcId;
        [TemplateProperty("npcMapId")]
        public int npcMapId;
        [TemplateProperty("jumpUI")]
        public string jumpUI = "";
        [TemplateProperty("talkData")]
        public TalkGroupData talkData;

        /// <summary>
        /// A plain cast of triggerType to E_TaskTriggerType, with no range check.
        /// </summary>
        public E_TaskTriggerType eTaskTriggerType { get { return (E_TaskTriggerType)triggerType; } }

        GotoUI m_aUiGoto = null;
        /// <summary>
        /// Unlike the other GotoUI getters, this one does not test jumpUI for empty first. It
        /// attempts the conversion with whatever jumpUI holds and caches the result only when it is
        /// a GotoUI.
        /// </summary>
        public GotoUI aUiGoTo
        {
            get
            {
                if (m_aUiGoto == null)
                {
                    object aGoToUi = null;
                    ConvertGotoUIProperty.Instance.To(jumpUI, out aGoToUi);
                    m_aUiGoto = aGoToUi as GotoUI;
                }
                return m_aUiGoto;
            }
        }
    }

    public class TaskItem
    {
        [TemplateProperty("takeOff")]
        public int takeOff;
        [TemplateProperty("itemId")]
        public int itemId;
        [TemplateProperty("num")]
        public int num;
        /// <summary>
        /// Only takeOff above zero is true, whereas TaskSubmitConfig.bTakeOff accepts any nonzero
        /// value.
        /// </summary>
        public bool bTakeOff { get { if (this.takeOff <= 0) return false; return true; } }
    }
    public class ItemCheckBean
    {
        [TemplateProperty("checkLogical")]
        public int checkLogical;
        [TemplateProperty("itemList")]
        public TaskItem[] itemList;
        /// <summary>
        /// checkLogical is cast to E_TaskSumitType, the same enum that TaskSubmitConfig.eSubmitType
        /// uses.
        /// </summary>
        public E_TaskSumitType eSubmitType { get { return (E_TaskSumitType)checkLogical; } }
    }

    public class ConsignerCheckBean
    {
        [TemplateProperty("check")]
        public int check;
        [TemplateProperty("npcId")]
        public int npcId;
        [TemplateProperty("favor")]
        public int favor;
        /// <summary>
        /// The check is on only when check is above zero.
        /// </summary>
        public bool bCheck { get { if (this.check <= 0) return false; return true; } }
    }

    public class LevelCheckData
    {
        [TemplateProperty("levelMin")]
        public int levelMin;
        [TemplateProperty("subJobLogicalType")]
        public int subJobLogicalType;
    }

    // 可接任务条件
    public class TriggerCondData
    {
        [TemplateProperty("triggerTypeData")]
        public TriggerTypeData triggerTypeData;
        [TemplateProperty("itemCheckBean")]
        public ItemCheckBean itemCheckBean;
        [TemplateProperty("levelCheckData")]
        public LevelCheckData levelCheckData;
        [TemplateProperty("consignerCheckBean")]
        public ConsignerCheckBean consignerCheckBean;

        /// <summary>
        /// Unlike SuccessCondData.HaveItemSubmit, this does not check a target type. It is true
        /// whenever itemCheckBean has a non-empty itemList, and a null bean or list gives false.
        /// </summary>
        public bool HaveItemSubmit()
        {
            if (itemCheckBean != null && itemCheckBean.itemList != null && itemCheckBean.itemList.Length != 0)
                return true;
            return false;
        }

    }


}
