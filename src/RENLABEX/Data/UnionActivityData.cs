/*
 * Maps one row of the union activity table onto fields by column name through the ParamProperty
 * attributes, with converters for the list and array columns. The properties then turn stored ids
 * into values the UI can use: text ids resolve through CTools, the image id through SourceData,
 * and para_5 becomes a GotoUI jump target. The raw open_condition string is parsed on first read
 * into an OpenLimitCondition. The not-open texts build on that parsed condition, picking either
 * the union-level text or the player-level text and inserting the matching level.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;


namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("unionactivity")]
    public class UnionActivityData : AData<UnionActivityData>
    {
        [ParamProperty("image_id")]
        public int n_image_id;

        [ParamProperty("operate_result")]
        public int operate_result;

        [ParamProperty("priority")]
        public int priority;

        [ParamProperty("activity_ascription")]
        public int activity_ascription;

        [ParamProperty("member_list_icon")]
        public int member_list_icon;

        [ParamProperty("member_list_icon_text")]
        public int member_list_icon_text;

        [ParamProperty("display")]
        public int display;

        [ParamProperty("two_level_interface_title")]
        public int secondPageTitle;

        [ParamProperty("two_level_interface_base_map")]
        public int secondPageTextureId;

        [ParamProperty("describe_below")]
        public int secondPageDesc;

        [ParamProperty("open_time")]
        public int operationOpenTime;

        /// <summary>
        /// Semicolon-separated "Name,level" pairs, where Name is an eConditionType member name, for
        /// example "UnionLevel,5;PlayerLevel,20".
        /// </summary>
        [ParamProperty("open_condition")] 
        public string open_condition = "";

        /// <summary>
        /// Filled on the first read of aUiGoTo and reused after that.
        /// </summary>
        private GotoUI m_aUiGoto;

        [ParamProperty("side_title")]
        public int side_title;

        [ParamProperty("operation_des")]
        public int operationDesc;

        [ParamProperty("award_show")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> operationAwardShow;

        [ParamProperty("operation_order")]
        public int operationSort;

        [ParamProperty("operation_tag")]
        [ConvertIntArry]
        public int[] operationTag;

        [ParamProperty("operation_hint")]
        public int operation_hint;

        [ParamProperty("para_1")]
        public int para_1;

        [ParamProperty("para_2")]
        public int para_2;

        [ParamProperty("para_3")]
        public int para_3;

        [ParamProperty("para_4")]
        public int para_4;

        /// <summary>
        /// Raw jump parameters, converted to a GotoUI only when aUiGoTo is read.
        /// </summary>
        [ParamProperty("para_5")] 
        public string JumpParams = "";

        [ParamProperty("para_6")]
        [UnionConfigData.AwardCltUnionDungeon]
        public List<RENLABEX.Ui.UnionActivityReward> Activity_reward_show;

        public string image_id
        {
            get
            {
                // The column holds a numeric source id, which SourceData turns into a path on
                // every read.
                return SourceData.GetSourcePath(this.n_image_id);
            }
        }

        public string title
        {
            get { return CTools.GetTextByStrID(para_1); }
        }

        public int NormalActivityId
        {
            get { return para_2; }
        }

        public string ActivityOpenDesc
        {
            get { return CTools.GetTextByStrID(para_3); }
        }

        public string NotOpenTips
        {
            get
            {
                // The flag comes from whichever condition appears first in open_condition, so the
                // order of the entries picks both the text id and the level shown.
                if (this.OpenCondition.LimitShowUnionLevel)
                {
                    return CTools.GetTextByStrID(90099069, this.OpenCondition.UnionLimitLevel);
                }

                return CTools.GetTextByStrID(90161098, this.OpenCondition.PlayerLimitLevel);
            }
        }

        public string NotOpenLabel
        {
            get
            {
                if (this.OpenCondition.LimitShowUnionLevel)
                {
                    return CTools.GetTextByStrID(90099070, this.OpenCondition.UnionLimitLevel);
                }

                return CTools.GetTextByStrID(90161097, this.OpenCondition.PlayerLimitLevel);
            }
        }

        public GotoUI aUiGoTo
        {
            get
            {
                // If the conversion gives no GotoUI, the cache stays null and the conversion runs
                // again on the next read.
                if (this.m_aUiGoto == null)
                {
                    object tmpResult = null;
                    ConvertGotoUIProperty.Instance.To(this.JumpParams, out tmpResult);
                    
                    this.m_aUiGoto = tmpResult as GotoUI;
                }

                return this.m_aUiGoto;
            }
        }

        /// <summary>
        /// Condition type names of open_condition; a pair's type is matched by the member's name.
        /// </summary>
        public enum eConditionType
        {
            UnionLevel,
            PlayerLevel,
        }

        private OpenLimitCondition m_aLimitCondition;
        public OpenLimitCondition OpenCondition
        {
            get
            {
                if (m_aLimitCondition == null)
                {
                    // An empty condition string returns null and nothing is cached, so every later
                    // read checks the string again.
                    if (string.IsNullOrEmpty(this.open_condition))return null;

                    m_aLimitCondition = new OpenLimitCondition();
                    // Example: "PlayerLevel,20;UnionLevel,5" sets PlayerLimitLevel to 20 and
                    // UnionLimitLevel to 5, and leaves LimitShowUnionLevel false because the first
                    // entry is PlayerLevel.
                    var conditions = this.open_condition.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < conditions.Length; i++)
                    {
                        var condition = conditions[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        // Entries that do not split into exactly two parts are skipped, such as a
                        // bare "UnionLevel". int.Parse below throws a FormatException on a level
                        // that is not a number.
                        if (condition.Length != 2)continue;
                        if (condition[0] == eConditionType.UnionLevel.ToString())
                        {
                            m_aLimitCondition.UnionLimitLevel = int.Parse(condition[1]);
                            
                            // Only index 0 sets the display flag. If the first entry is skipped or
                            // has an unknown name, the flag keeps its default of false.
                            if(i == 0)
                                m_aLimitCondition.LimitShowUnionLevel = true;
                        }

                        if (condition[0] == eConditionType.PlayerLevel.ToString())
                        {
                            m_aLimitCondition.PlayerLimitLevel = int.Parse(condition[1]);
                            
                            if(i == 0)
                                m_aLimitCondition.LimitShowUnionLevel = false;
                        }
                    }
                }

                return m_aLimitCondition;
            }
        }
        
        [ParamProperty("rule")]
        public int m_nHelpId;
    }

    public class OpenLimitCondition
    {
        public bool LimitShowUnionLevel; //显示公会解锁还是角色解锁
		
        public int UnionLimitLevel;
        public int PlayerLimitLevel;
    }
}
