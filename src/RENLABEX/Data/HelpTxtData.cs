/*
 * Declares rows of the multi-language "helptxt" table, whose titles and contents cells are turned
 * into string arrays by the converter below.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
    [MutiLanguageCSVData("helptxt")]
    public class HelpTxtData : AData<HelpTxtData>
    {
        [ParamProperty("real_title")]
        public string real_title = "";
        [ParamProperty("titles")]
        [ConvertStringArrayPropertya]
        public string[] titles;
        [ParamProperty("contents")]
        [ConvertStringArrayPropertya]
        public string[] contents;
    }
    public class ConvertStringArrayPropertya : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            if (!(_Val is string))
            {
                return;
            }
            // Empty segments are dropped, so "a||b" yields two entries. A cell that is not a
            // string, or that yields no entries, leaves the field null.
            string[] arrStrs = (_Val as string).Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrStrs.Length == 0)
            {
                return;
            }
            _Obj = arrStrs;
            return;
        }
    }
}
