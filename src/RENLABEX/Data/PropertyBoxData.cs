/*
 * Holds rows of the "propertybox" table, each holding an int array read from the prop_rnd_ids
 * column. The nested ConvertProperty turns an ID value into the PropertyBoxData row with that key.
 * It leaves the result null when the value does not parse or no such row is in Dict.
 */
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("propertybox")]
    public class PropertyBoxData : AData<PropertyBoxData>
    {
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nRndId = 0;
                if (!TryParseDataString.To(_Val, out nRndId)) return;

                if (!Dict.ContainsKey(nRndId)) return;

                _Obj = Dict[nRndId];
            }
        }

        [ADataAttribute.ParamProperty("prop_rnd_ids")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrPropRnds;
    }
}
