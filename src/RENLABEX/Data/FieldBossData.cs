/*
 * Holds one field boss row and resolves its ids into related data on demand. bossMonster and
 * boss_model look up MonsterData and SourceData on their first read and keep the result.
 * vt3boss_coord parses boss_coord anew on each read. PropertyAwardShowConverty turns award_show
 * into PropertyAwardShow entries backed by ItemBaseData.
 */
using System;
using System.Globalization;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Data
{
	[System.Serializable]
	[CSVData("fieldboss", true)]
	public class FieldBossData : AData<FieldBossData>
	{
		[ADataAttribute.ParamProperty("boss_id")]
		public int boss_id;

        private MonsterData boss;
        /// <summary>
        /// Caches the MonsterData for boss_id; while no such row exists, it returns null and checks
        /// again on the next read.
        /// </summary>
        public MonsterData bossMonster
        {
            get
            {
                if (boss == null)
                {
                    if (MonsterData.Dict.ContainsKey(boss_id))
                    {
                        boss = MonsterData.Dict[boss_id];
                    }
                }
                return boss;
            }
        }

		[ADataAttribute.ParamProperty("boss_model_ui")]
		public int boss_model_ui;

        private SourceData aModSourceData;
        /// <summary>
        /// Returns the SourcePath of the SourceData for boss_model_ui, or an empty string when that
        /// id has no entry; only a found entry is cached.
        /// </summary>
        public string boss_model
        {
            get
            {
                if (aModSourceData == null)
                {
                    SourceData.Dict.TryGetValue(boss_model_ui, out aModSourceData);
                }
                if (aModSourceData != null)
                {
                    return aModSourceData.SourcePath;
                }
                return "";
            }
        }

		[ADataAttribute.ParamProperty("boss_icon")]
		public int boss_icon;

		[ADataAttribute.ParamProperty("boss_scene")]
		public int boss_scene;


		[ADataAttribute.ParamProperty("boss_size_chapter")]
		public int boss_size_chapter;

		[ADataAttribute.ParamProperty("boss_coord")]
		public string boss_coord = "";

        /// <summary>
        /// Uses only the first ';' segment, which must have exactly three comma parts, so
        /// "1.5,0,-2;3,4,5" gives (1.5, 0, -2). Any other shape returns Vector3.zero, and a
        /// non-numeric part makes float.Parse throw.
        /// </summary>
        public Vector3 vt3boss_coord
        {
            get
            {
                Vector3 result = new Vector3(0, 0, 0);
                string[] strList = boss_coord.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strList.Length > 0)
                {
                    string[] strCoord = strList[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strCoord.Length == 3)
                    {
                        // Values are parsed with the invariant culture so the dot decimal table
                        // format reads the same under any locale.
                        result = new Vector3(float.Parse(strCoord[0], CultureInfo.InvariantCulture), float.Parse(strCoord[1], CultureInfo.InvariantCulture), float.Parse(strCoord[2], CultureInfo.InvariantCulture));
                    }
                }
                return result;
            }
        }



		[ADataAttribute.ParamProperty("boss_size")]
		public int boss_size;

		[ADataAttribute.ParamProperty("boss_intro")]
		public int boss_intro;





		[ADataAttribute.ParamProperty("award_show")]
		[PropertyAwardShowConverty]
		public PropertyAwardShow[] award_show;

        public class PropertyAwardShowConverty : ADataAttribute.AConvertProperty
		{
            /// <summary>
            /// Parses comma-separated "index:itemId" pairs, so "0:2001,1:2002" gives two entries
            /// with index 0 and index 1. An item id missing from ItemBaseData.Dict leaves itemBase
            /// null, a pair without exactly two parts leaves its slot null, and a non-numeric part
            /// throws.
            /// </summary>
            public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] array = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                PropertyAwardShow[] list = new PropertyAwardShow[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    string[] array2 = array[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (array2.Length == 2)
                    {
                        list[i] = new PropertyAwardShow();
                        list[i].index = int.Parse(array2[0]);
                        int id = int.Parse(array2[1]);
                        ItemBaseData.Dict.TryGetValue(id, out list[i].itemBase);
                    }
                }
                _Obj = list;
			}
		}

	}
}
