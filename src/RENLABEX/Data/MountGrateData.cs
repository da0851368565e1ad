/*
 * Reads one row of the "mountbase_grade" table into a record whose fields are filled from the
 * named columns. Nested converters turn packed text cells into typed collections. Each converter's
 * To returns null when the cell is not a string. Otherwise it splits the cell on commas and then
 * each entry on colons, parsing integers from the parts. The cost and prop converters return
 * arrays sized to the entry count, with null slots for short entries. The engine converter returns
 * a list of parsed entries only.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
	/// <summary>
	/// Record for one row of the "mountbase_grade" table.
	/// </summary>
	[CSVDataAttribute("mountbase_grade")]
	public class MountGrateData : AData<MountGrateData>
	{
		[ParamProperty("grade")]public int grade;
		[ParamProperty("startlevel_id")]public int startlevel_id;
		[ParamProperty("name")]public int name_id;
		/// <summary>
		/// Filled by ConvertMountEngineProperty; each comma-separated entry is
		/// "name[:bright[:dark]]".
		/// </summary>
		[ParamProperty("level_config")][ConvertMountEngineProperty]public List<Engine> level_config;
		/// <summary>
		/// Filled from "item:count" pairs, e.g. "1001:5,1002:2" gives two costs.
		/// </summary>
		[ParamProperty("gradeup_cost")][ConvertMountGrateCostProperty]public GradeupCost[] gradeup_cost;
        /// <summary>
        /// The field name differs from its column, "gradeup_mountbase".
        /// </summary>
        [ParamProperty("gradeup_mountbase")]public int mountBaseId;
		[ParamProperty("gradeup_prop")][ConvertMountGrateUpPropProperty]public GrateUpProp[] arrGrateup_prop;
		[ParamProperty("dis_mountbase")]public int dis_mountbase;
		[ParamProperty("bless")]public int bless;
		[ParamProperty("shop_id")]public int shop_id;
		[ParamProperty("bless_num")]public int bless_num;

        /// <summary>
        /// Grade is stored from zero, so grade 0 shows as level 1.
        /// </summary>
        public int nGradeLevel {
            get{
                return grade+1;
            }
        }

        /// <summary>
        /// Looks up the text each time it is read; nothing is cached.
        /// </summary>
        public string name {
            get{
                return CTools.GetTextByStrID(name_id);
            }
        }
		public class GradeupCost
		{
			public int nItemId;
			public int nCount;
		}
		public class Engine
		{
			public int nName;
			public int nBright;
			public int nDark;
		}
		public class GrateUpProp
		{
			public int nPropId;
			public int nPropValue;
		}
		public class ConvertMountGrateCostProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Entries without both parts leave a null slot, so the array length equals the count
            /// of non-empty comma entries. For example, "1001:5,7" gives a cost followed by null,
            /// and callers must skip nulls.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                // RemoveEmptyEntries drops doubled or trailing commas, so "1:2,,3:4," yields two
                // entries, not four.
                string[] rawStrArry = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                GradeupCost[] GradeupCosts = new GradeupCost[rawStrArry.Length];
                for (int i = 0; i < GradeupCosts.Length; i++)
                {
                    string[] tempStrArry = rawStrArry[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (tempStrArry.Length >= 2)
                    {
                        GradeupCosts[i] = new GradeupCost();
                        // Parts after the second are ignored, so "1:2:9" gives item 1 with count
                        // 2. int.Parse throws on non-numeric text, which fails the whole
                        // conversion.
                        GradeupCosts[i].nItemId = int.Parse(tempStrArry[0]);
                        GradeupCosts[i].nCount = int.Parse(tempStrArry[1]);
                    }
                }
                _Obj = GradeupCosts;
            }
        }
		/// <summary>
		/// Unlike the other converters this builds a list and skips empty entries instead of
		/// leaving nulls, so every element is non-null.
		/// </summary>
		public class ConvertMountEngineProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] rawStrArry = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                List<Engine> Engines = new List<Engine>();
                for (int i = 0; i < rawStrArry.Length; i++)
                {
                	string[] strEngineArry = rawStrArry[i].Split(":".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
					// An entry made only of colons, such as "::", splits to nothing and adds no
					// Engine.
					if(strEngineArry.Length==0)
						continue;
					Engine engine = new Engine();
					// Only the first part is required; "5" gives nName 5 with nBright and nDark
					// left at 0, and "5:1:2" fills all three.
					engine.nName = int.Parse(strEngineArry[0]);
					if(strEngineArry.Length>1)
					{
						// Each part is parsed only when present, so missing trailing parts stay 0
						// rather than throwing.
						engine.nBright = int.Parse(strEngineArry[1]);
						if(strEngineArry.Length>2)
						{
							engine.nDark = int.Parse(strEngineArry[2]);
						}
					}
					Engines.Add(engine);
                }
                // A string cell with no entries, such as "" or ",,", gives an empty list rather
                // than null.
                _Obj = Engines;
            }
        }
		public class ConvertMountGrateUpPropProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "propId:value" pairs; a pair with fewer than two parts leaves a null entry.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] rawStrArry = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Sized by the comma entry count, so entries with fewer than two parts leave nulls
                // in place and do not shift the other indexes.
                GrateUpProp[] GrateUpProps = new GrateUpProp[rawStrArry.Length];
                for (int i = 0; i < GrateUpProps.Length; i++)
                {
                    string[] tempStrArry = rawStrArry[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (tempStrArry.Length >= 2)
                    {
                        GrateUpProps[i] = new GrateUpProp();
                        GrateUpProps[i].nPropId = int.Parse(tempStrArry[0]);
                        // A third part, as in "5:10:3", is ignored, and a non-numeric part throws.
                        GrateUpProps[i].nPropValue = int.Parse(tempStrArry[1]);
                    }
                }
                _Obj = GrateUpProps;
            }
        }

	}
}
