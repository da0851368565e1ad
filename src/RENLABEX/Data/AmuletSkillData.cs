/*
 * Holds one row of the amuletskill table: the skill ids as an int array, the unlock and activation
 * conditions as IdAndIntValue lists built by ConvertIdAndIntValue, and the text and equip columns
 * as ints.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("amuletskill")]
    public class AmuletSkillData : AData<AmuletSkillData>
    {
        [ParamProperty("id")]
        public int id;
        [ParamProperty("skillid")]
        [ConvertIntArry]
        public int[] skillid;
        [ParamProperty("skillunlock")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> skillunlock;
        [ParamProperty("skillactivation")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> skillactivation;//unlock表内容，代表激活条件，三个条件，0000代表无    
        [ParamProperty("unlocktxt")]
        public int unlocktxt;    
        [ParamProperty("amuletequip")]
        public int amuletequip;    
    }
}
