/*
 * Models activity conditions. A shared base stores the condition kind, a text id and two jump
 * targets taken from a list: one for when the condition is satisfied and one for when it is not.
 * Most subclasses add a required count or id. TaskCondition also looks up its task template lazily
 * in the AData<TaskTemplate> dictionary by TaskId.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using System.Collections.Generic;
    using LiteExtra;

    public class ConditionBase
    {
        public int ConditionTextId;
        public E_Activity_Condition nType;
        public JumpTypeBase JumpTypeDissatisfy;
        public JumpTypeBase JumpTypeSatisfied;

        /// <summary>
        /// jumpTypeList must not be null, because Count is read with no check.
        /// </summary>
        public ConditionBase(List<JumpTypeBase> jumpTypeList, E_Activity_Condition eType)
        {
            // An empty list leaves both targets null. One entry becomes only the satisfied target.
            // With two or more entries, index 1 is satisfied, index 0 is dissatisfied and later
            // entries are ignored; for example, [A, B, C] gives satisfied B and dissatisfied A.
            if (jumpTypeList.Count != 0)
            {
                if (jumpTypeList.Count >= 2)
                {
                    this.JumpTypeSatisfied = jumpTypeList[1];
                    this.JumpTypeDissatisfy = jumpTypeList[0];
                }
                else
                {
                    this.JumpTypeSatisfied = jumpTypeList[0];
                }
            }
            this.nType = eType;
        }
    }

    public class HealthCondition : ConditionBase
    {
        public int NeedhealthNum;

        public HealthCondition(List<JumpTypeBase> jumpTypeList, E_Activity_Condition eType) : base(jumpTypeList, eType)
        {
        }
    }

    public class PropCondition : ConditionBase
    {
        public int NeedPropNum;

        public PropCondition(List<JumpTypeBase> jumpTypeList, E_Activity_Condition eType) : base(jumpTypeList, eType)
        {
        }
    }

    public class TaskCondition : ConditionBase
    {
        public int TaskCompleteNum;
        public int TaskId;
        private TaskTemplate m_aTaskData;

        public TaskCondition(List<JumpTypeBase> jumpTypeList, E_Activity_Condition eType) : base(jumpTypeList, eType)
        {
        }

        public TaskTemplate TaskData
        {
            get
            {
                // The lookup runs again on every access while nothing is cached, so set TaskId
                // before reading. A template that has been found stays cached even if TaskId
                // changes later.
                if ((object)this.m_aTaskData == null)
                {
                    this.m_aTaskData = null;
                    AData<TaskTemplate>.Dict.TryGetValue(this.TaskId, out this.m_aTaskData);
                }
                return this.m_aTaskData;
            }
        }
    }

    public class TeamCondition : ConditionBase
    {
        public int TeamRoleNum;

        public TeamCondition(List<JumpTypeBase> jumpTypeList, E_Activity_Condition eType) : base(jumpTypeList, eType)
        {
        }
    }

    public class TimeCondition : ConditionBase
    {
        public TimeCondition(List<JumpTypeBase> jumpTypeList, E_Activity_Condition eType) : base(jumpTypeList, eType)
        {
        }
    }

    public class UnionCondition : ConditionBase
    {
        public int UnionType;

        public UnionCondition(List<JumpTypeBase> jumpTypeList, E_Activity_Condition eType) : base(jumpTypeList, eType)
        {
        }
    }
}
