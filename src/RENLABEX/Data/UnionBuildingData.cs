/*
 * Defines the rows of the "unionbuilding" CSV table and the converters that turn its packed text
 * cells into typed values. Each field is read from the column named in its ParamProperty, and a
 * field that also carries a converter attribute receives its cell through that converter's To
 * method. ConvertVector2Property builds a Vector2 from "x,y" text, and UnionModelConvertProperty
 * builds level-to-model pairs from "level:id" lists. name_id resolves the display name through
 * CTools on each read instead of storing it.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVData("unionbuilding", true)]
    public class UnionBuildingData : AData<UnionBuildingData>
    {
        [ParamProperty("id")]
        public int id;	
		
        [ParamProperty("architecture_name_id")]
        public int architecture_name_id;
		
        [ParamProperty("architecture_icon_id")]
        public int architecture_icon_id;
		
        /// <summary>
        /// Filled by UnionModelConvertProperty, so a cell such as "1:2001,5:2002" becomes two
        /// entries kept in that order; note that the field name differs from its column name.
        /// </summary>
        [ParamProperty("architecture_mode_id")]
        [UnionModelConvertProperty]
        public UnionModel[] architecture_model_id;
	
        [ParamProperty("npc_id")]
        [ConvertIntArrayProperty]
        public int[] npc_id;
		
        [ParamProperty("architecture_type")]
        public string thebuild_type;
		
        [ParamProperty("architecture_icon2_id")]
        public int the_icon_2;
		
        [ParamProperty("architecture_explain")]
        public int the_building_infotxt;

        [ParamProperty("architecture_max_lv")]
        public int architecture_max_lv;

		[ParamProperty("architecture_positon")]
		[Vector3Convert]
		public Vector3 architecture_positon = Vector3.zero;

		[ParamProperty("ui_pos")]
		[ConvertVector2Property]
		public Vector2 ui_pos = Vector2.zero;

		[ParamProperty("relative_pos")]
		[ConvertVector2Property]
		public Vector2 relative_pos = Vector2.zero;

        public string name_id
        {
            // The text is looked up on every access, so it always matches what
            // CTools.GetTextByStrID returns at that moment.
            get { return CTools.GetTextByStrID(architecture_name_id); }
        }

        public int GetBuildingIconByLevel(int level)
        {
            return 0;
        }
    }

	/// <summary>
	/// Turns "x,y" text into a Vector2; input that is not a string leaves _Obj null.
	/// </summary>
	internal class ConvertVector2Property : ADataAttribute.AConvertProperty
	{
		public override void To(object _Val, out object _Obj)
		{
			_Obj = null;

			if (_Val.GetType() != typeof(string))
				return;

			Vector2 v2 = new Vector2();
			// Empty entries are dropped, so ",1.5,,2" still yields two parts, and any parts after
			// the second are ignored.
			string[] _SubArray = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
			// Fewer than two numbers gives the zero vector rather than null, so "3" becomes (0,
			// 0).
			if (_SubArray.Length < 2)
			{
				_Obj = v2;
				return;
			}
			// InvariantCulture keeps "." as the decimal mark whatever the device locale, so
			// "1.5,2" becomes (1.5, 2).
			v2 = new Vector2(float.Parse(_SubArray[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(_SubArray[1], System.Globalization.CultureInfo.InvariantCulture));
			_Obj = v2;
		}
	}

    public class UnionModelConvertProperty : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;

            // Each comma-separated entry must read "level:modelId"; an entry with no colon, or
            // with a part that is not a number, makes the parse throw.
            string[] _strArry = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            List<UnionModel> arry = new List<UnionModel>();
            for (int i = 0; i < _strArry.Length; i++)
            {
                string[] tmp = _strArry[i].Split(new char[] { ':' });
                UnionModel value = new UnionModel();
                value.Level = int.Parse(tmp[0]);
                value.ModelId = int.Parse(tmp[1]);
                arry.Add(value);
            }
            _Obj = arry.ToArray();
        }
    }

    /// <summary>
    /// Uses the same "level:id" format as UnionModelConvertProperty but fills UnionIcon.IconId, so
    /// "1:300" gives Level 1 and IconId 300.
    /// </summary>
    public class UnionIconConvertProperty : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;

            string[] _strArry = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            List<UnionIcon> arry = new List<UnionIcon>();
            for (int i = 0; i < _strArry.Length; i++)
            {
                string[] tmp = _strArry[i].Split(new char[] { ':' });
                UnionIcon value = new UnionIcon();
                value.Level = int.Parse(tmp[0]);
                value.IconId = int.Parse(tmp[1]);
                arry.Add(value);
            }
            _Obj = arry.ToArray();
        }
    }
}
