/*
 * Defines the world_event table row, which adds only a text form of its id.
 */
using LiteExtra;

namespace RENLABEX.Data
{
    [System.Serializable]
    [CSVData("world_event")]
    public class WorldEventData : AData<WorldEventData>
    {
        #region ToString
        public override string ToString()
        {
            return "" + iId;
        }

        #endregion
    }
}
