/*
 * Holds one row of the equipsuit_prop table: its id and a description text id that is turned into
 * a string through CTools on each read.
 */
using System;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVDataAttribute("equipsuit_prop")]
    public class Equipsuit_PropData : AData<Equipsuit_PropData>
    {
        [ParamProperty("id")]
        public int suit_prop_id;

        [ParamProperty("des_id")]
        public int n_des_id;
        public string des_id { get { return CTools.GetTextByStrID(n_des_id); } }

    }
}
