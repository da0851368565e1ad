/*
 * Holds brief world entries from the "worldsimple" table: id, belonging type, debug name and name.
 * A nested converter lets cells in other tables refer to one of these rows by its id.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
    [ CSVData("worldsimple")]
    public class InstanceSimpleData : AData<InstanceSimpleData>
    {
        /// <summary>
        /// Id
        /// </summary>
        [ParamProperty("id")]
        public int id;

        /// <summary>
        /// 归属类型 -同 InstanceData.belong_type
        /// </summary>
        [ParamProperty("belong_type")]
        public int belong_type;
      
        [ParamProperty("name_debug")]
        public string name_debug = "";
        [ParamProperty("name")]
        public string name = "";
  
        public class ConvertProperty :LiteExtra.ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                int nId = 0;
                // Turns a cell holding an id into the InstanceSimpleData row already in Dict. The
                // field stays null when the id does not parse or has no row, so this table has to
                // be loaded before any table that uses the converter.
                if (!LiteCommon.TryParseDataString.To(_Val, out nId))
                {
                    return;
                }
                if (!InstanceSimpleData.Dict.ContainsKey(nId))
                {
                    return;
                }
                _Obj = InstanceSimpleData.Dict[nId];
            }
        }
    }
}
