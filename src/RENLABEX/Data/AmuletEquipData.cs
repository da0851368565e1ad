/*
 * Holds one row of the amuletequip table as plain int columns. The exception is amulettalentskill,
 * which the ConvertIntArry attribute turns into an int array during loading; nothing in this class
 * computes values.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("amuletequip", true)]
    public class AmuletEquipData : AData<AmuletEquipData>
    {
        [ParamProperty("id")]
        public int id;
        [ParamProperty("amuletget")]
        public int amuletget;
        [ParamProperty("amuletgetlevel")]
        public int amuletgetlevel;
        [ParamProperty("amuletequip")]
        public int amuletequip;
        [ParamProperty("amuletinpanel")]
        public int amuletinpanel;
        [ParamProperty("amuletup")]
        public int amuletup;
        [ParamProperty("amulettalentskill")]
        [ConvertIntArry]
        public int[] amulettalentskill;
    }
}
