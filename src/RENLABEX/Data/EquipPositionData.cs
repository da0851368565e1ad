/*
 * Holds one row of the equipposition table and looks up its name ID as display text on each read.
 */
using System;
using LiteExtra;
namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("equipposition")]
    public class EquipPositionData : AData<EquipPositionData>
    {
        [ADataAttribute.ParamProperty("name_id")]
        public int name_id;

        public string name
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }
    }
}
