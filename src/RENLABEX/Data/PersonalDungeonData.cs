/*
 * Holds one row of personaldungeon: text ids resolved to strings on demand through CTools, a world
 * id, icons and several positions. Each Vector3 column goes through the nested
 * ConvertVector3Property, which passes the raw string to OrganData.GetVector3ParamStatic.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Data
{
    [CSVData("personaldungeon")]
    public class PersonalDungeonData : AData<PersonalDungeonData>
    {
        [ParamProperty("name")]
        public int name_id;
        [ParamProperty("desc_id")]
        public int des_id;

        /// <summary>
        /// Both names are resolved on every read, not stored.
        /// </summary>
        public string strName { get { return CTools.GetTextByStrID(name_id); } }
        public string strDes { get { return CTools.GetTextByStrID(des_id); } }

        [ParamProperty("world_id")]
        public int nWorldId;

        [ParamProperty("player_start")]
        [ConvertVector3Property]
        public Vector3 vecPlayerStart;

        [ParamProperty("gate_coordinate_up")]
        [ConvertVector3Property]
        public Vector3 gate_coordinate_up;

        [ParamProperty("gate_coordinate_down")]
        [ConvertVector3Property]
        public Vector3 gate_coordinate_down;

        [ParamProperty("gate_coordinate_left")]
        [ConvertVector3Property]
        public Vector3 gate_coordinate_left;

        [ParamProperty("gate_coordinate_right")]
        [ConvertVector3Property]
        public Vector3 gate_coordinate_right;

        [ParamProperty("icon")]
        public int icon;

        [ParamProperty("event_coordinate")]
        [ConvertVector3Property]
        public Vector3 event_coordinate;

        [ParamProperty("icon_tag")]
        public int icon_tag;

        class ConvertVector3Property : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val,out object _Obj)
            {
                _Obj = null;
                // Only string values are converted; anything else yields null.
                if (_Val.GetType() != typeof(string)) { return; }
                // Starts as the zero vector, which GetVector3ParamStatic updates by reference.
                Vector3 vecGet = new Vector3();
                OrganData.GetVector3ParamStatic(_Val as string, ref vecGet);
                _Obj = vecGet;
            }
        }
    }
}
