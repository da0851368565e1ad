/*
 * Holds one row of the acupoints table: the prior acupoint ID, a name value and the acupoint ID.
 * The consume and get_prop cells are converted into lists of ID and integer value pairs.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [CSVData("acupoints")]
    public class AcupointsData : AData<AcupointsData>
    {
        [ParamProperty("prior_acupoint_id")]
        public int priorAcupointId;
        [ParamProperty("acupoint_name")]
        public int acupointName;
        [ParamProperty("acupoint_id")]
        public int acupointId;
        [ParamProperty("consume")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> consume;
        [ParamProperty("get_prop")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> getProp;
    }
}
