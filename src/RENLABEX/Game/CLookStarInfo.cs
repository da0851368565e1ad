/*
 * Holds one look-star state: an operation type, the star level and its experience, and the advance
 * grade and its progress value. It also keeps the table rows for the star level, the grade and the
 * next grade. Set is the only writer. It copies the plain numbers on every call and reloads a row
 * from LiteExtra.AData only when its key changes.
 */
namespace RENLABEX.Game
{
    public class CLookStarInfo
    {
        public E16WordOPType OpType { get; private set; }
        public int StarLevel { get; private set; }
        public int StarExp { get; private set; }
        public int AdvanceLevel{ get; private set; }
        public int AdvanceValue { get; private set; }
        public RENLABEX.Data.CLookStarBaseData StarLevelData { get; private set; }
        public RENLABEX.Data.CLookStarAdvanceData AdvanceData { get; private set; }
        public RENLABEX.Data.CLookStarAdvanceData NextAdvanceData { get; private set; }
        
        /// <summary>
        /// Table rows are looked up again when grade or level differs from the stored value, or
        /// when that row is still null. Both start at 0, so a first call with grade 0 or level 0
        /// still loads that row.
        /// </summary>
        public void Set(int type, int grade, int gradeValue, int level, int levelExp)
        {
            this.OpType = (E16WordOPType)type;
            
            if (AdvanceLevel != grade || AdvanceData == null)
            {
                this.AdvanceLevel = grade;
                // Cleared first, so a grade with no table row leaves null instead of the previous
                // grade's row.
                this.AdvanceData = null;
                if(LiteExtra.AData<RENLABEX.Data.CLookStarAdvanceData>.Dict.ContainsKey(this.AdvanceLevel))
                {
                    this.AdvanceData = LiteExtra.AData<RENLABEX.Data.CLookStarAdvanceData>.Dict[this.AdvanceLevel];
                }
                // This is the row for grade + 1. For example, grade 3 with rows 3 and 4 present
                // gives AdvanceData row 3 and NextAdvanceData row 4. A top grade with no higher
                // row leaves it null.
                NextAdvanceData = null;
                if (LiteExtra.AData<RENLABEX.Data.CLookStarAdvanceData>.Dict.ContainsKey(this.AdvanceLevel + 1))
                {
                    this.NextAdvanceData = LiteExtra.AData<RENLABEX.Data.CLookStarAdvanceData>.Dict[this.AdvanceLevel + 1];
                }
            }
            // Written on every call, even when the cached rows are kept.
            AdvanceValue = gradeValue;
            if (StarLevel != level || StarLevelData == null)
            {
                this.StarLevel = level;
                this.StarLevelData = null;
                if(LiteExtra.AData<RENLABEX.Data.CLookStarBaseData>.Dict.ContainsKey(this.StarLevel))
                {
                    this.StarLevelData = LiteExtra.AData<RENLABEX.Data.CLookStarBaseData>.Dict[this.StarLevel];
                }
            }

            this.StarExp = levelExp;
        }
    }
}
