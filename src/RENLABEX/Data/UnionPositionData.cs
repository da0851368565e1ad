/*
 * Maps one row of the guild position table onto fields, with attribute-driven converters turning
 * the resource cell into an int array and the map position cell into a Vector2. GetWorldData joins
 * the row to the world table by mapid and returns null when no world row has that id.
 */
using System;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	[Serializable]
	[CSVData("unionposition")]
	public class UnionPositionData : AData<UnionPositionData>
	{
		[ParamProperty("id")]
		public int id;
		
		[ParamProperty("camp")]
		public int camp;
		
		[ParamProperty("mapid")]
		public int mapid;
		
		[ParamProperty("resource")]
		[ConvertIntArrayProperty]
		public int[] resource;
		
		[ParamProperty("transfer_npc")]
		public int transfer_npc;

        // 获取世界据点
        public WorldData GetWorldData()
        {
            WorldData _World;
            if (AData<WorldData>.Dict.TryGetValue(mapid, out _World))
            {
                return _World;
            }
            return null;
        }

		[ParamProperty("uimap_position")]
		[ConvertVector2Property]
	    public Vector2 cityPosition = Vector2.zero;

		/// <summary>
		/// Private to this class, so it does not clash with the namespace-level converter of the
		/// same name; it reads the same "x,y" format.
		/// </summary>
		private class ConvertVector2Property : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;

				// A non-string cell value leaves cityPosition at its declared default of
				// Vector2.zero.
				if (_Val.GetType() != typeof(string))
					return;

				Vector2 v2 = new Vector2();
				string[] _SubArray = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				// A cell with fewer than two numbers, e.g. "5", yields (0,0) rather than a vector
				// with only x set.
				if (_SubArray.Length < 2)
				{
					_Obj = v2;
					return;
				}
				// Invariant culture makes "1.5" parse as 1.5 whatever the device locale.
				v2 = new Vector2(float.Parse(_SubArray[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(_SubArray[1], System.Globalization.CultureInfo.InvariantCulture));
				_Obj = v2;
			}
		}
		
	}
}
