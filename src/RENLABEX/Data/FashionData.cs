/*
 * Maps a row of the fashion table onto fields and turns its cell strings into typed values through
 * nested converters: per-gender icon paths, property tags, item costs, int arrays, recommended
 * color pairs and effect entries. The display text properties resolve their ids through CTools
 * each time they are read. The substitution cell is turned once into a list of AvatarChangeData
 * rows. GetAvatarId then picks an avatar id for a sex and upgrade level from that list, falling
 * back to the outlook pair.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
	/// <summary>
	/// 时装信息
	/// </summary>
	[System.Serializable]
	[CSVData("fashionbase", true)]
	public class FashionData : AData<FashionData>
	{

        /// <summary>
        /// Nothing is cached here; every read calls CTools.GetTextByStrID with name_id. The same
        /// holds for des and rpdes below.
        /// </summary>
        public string wing_name
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        public string des
        {
            get
            {
                return CTools.GetTextByStrID(des_id);
            }
        }

        public string rpdes
        {
            get
            {
                return CTools.GetTextByStrID(rpdes_id);
            }
        }

        [ADataAttribute.ParamProperty("name_debug")]
        public string sNameDebug = "";

        [ADataAttribute.ParamProperty("name")]
        public int name_id;

        [ADataAttribute.ParamProperty("des_id")]
        public int des_id;

        [ADataAttribute.ParamProperty("rpdes_id")]
        public int rpdes_id;

        [ADataAttribute.ParamProperty("quality")]
        public int quality;

        /// <summary>
        /// Holds one source path per gender, built by GenderPathIconConverty from one or two ids.
        /// </summary>
        [ADataAttribute.ParamProperty("icon_id")]
        [GenderPathIconConverty]
        public GenderPath icon_path;

        public class GenderPathIconConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Accepts "boyId" or "boyId,girlId"; a single id is used for both genders. An empty
            /// cell leaves the result null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] realValues = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (realValues.Length >= 1)
                {
                    // int.Parse throws on a non-numeric id, and ids after the second are ignored.
                    // E.g. "10,20" gives boy 10 and girl 20, while "10" gives 10 for both.
                    int boyID = int.Parse(realValues[0]);
                    int girlID = (realValues.Length == 1) ? boyID : int.Parse(realValues[1]);
                    _Obj = new GenderPath()
                    {
                        boyPath = SourceData.GetSourcePath(boyID),
                        girlPath = SourceData.GetSourcePath(girlID)
                    };
                }
            }
        }

        public class GenderPathAvatarConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Like the icon converter, but resolves through AvatarData's first high menu entry; a
            /// missing avatar or empty list leaves that gender's path null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] realValues = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (realValues.Length >= 1)
                {
                    // Parsed the same way as the icon converter, so "10" looks up avatar 10 for
                    // both genders.
                    int boyID = int.Parse(realValues[0]);
                    int girlID = (realValues.Length == 1) ? boyID : int.Parse(realValues[1]);
                    GenderPath genderPath = new GenderPath();
                    AvatarData avatarData = null;
                    // The same avatarData variable is reused for the girl lookup, so each branch
                    // reads only its own TryGetValue result.
                    if (AvatarData.Dict.TryGetValue(boyID, out avatarData) && avatarData.ltGameMenuHigh.Count > 0)
                    {
                        genderPath.boyPath = avatarData.ltGameMenuHigh[0].SourcePath;
                    }

                    if (AvatarData.Dict.TryGetValue(girlID, out avatarData) && avatarData.ltGameMenuHigh.Count > 0)
                    {
                        genderPath.girlPath = avatarData.ltGameMenuHigh[0].SourcePath;
                    }
                    _Obj = genderPath;
                }
            }
        }
        /// <summary>
        /// GetAvatarId reads index 0 as the male base avatar and index 1 as the female one; with
        /// fewer than two entries it starts from 0.
        /// </summary>
        [ADataAttribute.ParamProperty("outlook")]
        [ConvertIntArry]
        public int[] outlook_param;
        
        [ADataAttribute.ParamProperty("profession")]
        public int profession;

        [ADataAttribute.ParamProperty("sex")]
        public int sex;

        [ADataAttribute.ParamProperty("sort_id")]
        public int sort;

        [ADataAttribute.ParamProperty("show_ornot")]
        public int show_ornot;

        [ADataAttribute.ParamProperty("tip_id")]
        public int tip_id;

        /// <summary>
        /// Used by propertiesNew below.
        /// </summary>
        public class PropertyTagConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "star:propertyId:value" triples separated by ','; an unknown property id
            /// leaves property null but still keeps the star and value.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] array = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                PropertyTag[] list = new PropertyTag[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    string[] array2 = array[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Entries without exactly three fields stay null in the array.
                    if (array2.Length == 3)
                    {
                        list[i] = new PropertyTag();
                        // int.Parse throws on a non-numeric star, id or value, aborting the whole
                        // cell. E.g. "2:101:50" gives starLevel 2, the property row keyed 101 and
                        // value 50.
                        list[i].starLevel = int.Parse(array2[0]);
                        int nproparyId = int.Parse(array2[1]);
                        // TryGetValue writes straight into the element's property field, so a
                        // missing id leaves that field null.
                        PropertyData.Dict.TryGetValue(nproparyId, out list[i].property);
                        list[i].value = int.Parse(array2[2]);
                    }
                }
                // Callers must skip null slots, since the array keeps one slot per ',' entry
                // whether or not it parsed.
                _Obj = list;
            }
        }

        [ADataAttribute.ParamProperty("spend_waiguan")]
        [PropertyCostTagConverty]
        public PropertyCostTag[] mainCost;

        public class PropertyCostTagConverty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "itemId:count" pairs; an unknown item id gives a null itemBase with the count
            /// still set.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] array = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Entries that do not split into exactly two fields leave a null slot at their
                // index.
                PropertyCostTag[] list = new PropertyCostTag[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    string[] array2 = array[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (array2.Length == 2)
                    {
                        list[i] = new PropertyCostTag();

                        // E.g. "3001:5" gives the item base row keyed 3001 and count 5; a
                        // non-numeric field throws.
                        int id = int.Parse(array2[0]);
                        ItemBaseData.Dict.TryGetValue(id, out list[i].itemBase);
                        list[i].count = int.Parse(array2[1]);
                    }
                }
                _Obj = list;
            }
        }

        [ADataAttribute.ParamProperty("spend_xing")]
        [ConvertIdAndIntValueGroup]
        public List<List<IdAndIntValue>> spend_xing;

        [ADataAttribute.ParamProperty("prop2")]
        [PropertyTagConverty]
        public PropertyTag[] propertiesNew;

        [ADataAttribute.ParamProperty("spend_shuxing2")]
        [PropertyCostTagConverty]
        public PropertyCostTag[] propertiesCostNew;

        /// <summary>
        /// The palette, toner and A value cells all go through ConvertToTheItem, giving int arrays
        /// that keep the cell's positions.
        /// </summary>
        [ADataAttribute.ParamProperty("pallette1_ID")]
        [ConvertToTheItem]
        public int[] pallette1_ID_n;




        [ADataAttribute.ParamProperty("pallette2_ID")]
        [ConvertToTheItem]
        public int[] pallette2_ID_n;



        [ADataAttribute.ParamProperty("toner_initial")]
        [ConvertToTheItem]
        public int[] tone_initial;

        [ADataAttribute.ParamProperty("A_value")]
        [ConvertToTheItem]
        public int[] A_value;

        public class ConvertToTheItem : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Unlike the other converters this one has no string check, so a non-string value
            /// throws before parsing.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string[] array = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // A cell that is empty or holds only commas yields null rather than an empty
                // array.
                if (array.Length == 0)
                {
                    return;
                }
                // E.g. "5,x,7" gives [5, 0, 7].
                int[] list = new int[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    // Non-numeric entries become 0 rather than being dropped, keeping positions
                    // aligned with the cell.
                    int.TryParse(array[i], out list[i]);
                }
                _Obj = list;
            }
        }
      

		[ADataAttribute.ParamProperty("toner_recommend")]
		[ConvertToRecommonedTheItem]
		public FashionRecommonedTag[] arrFashionRecommedTag;




        public class ConvertToRecommonedTheItem : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "up|down;up|down" color pairs, e.g. "3|7;4|8"; note ';' separates entries and
            /// '|' the pair here.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] array = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // One slot per ';' entry. An entry without exactly two '|' parts stays null, so
                // "3|7;4" gives a tag for 3 and 7 followed by null.
                FashionRecommonedTag[] list = new FashionRecommonedTag[array.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    string[] array2 = array[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (array2.Length == 2)
                    {
                        list[i] = new FashionRecommonedTag();
                        // int.Parse throws on a non-numeric color id, aborting the whole cell.
                        list[i].m_nUpColorId = int.Parse(array2[0]);
                        list[i].m_nDownColorId = int.Parse(array2[1]);
                    }
                }
                _Obj = list;
            }
        }
        [ADataAttribute.ParamProperty("can_dyed")]
        public int can_dyed;

        [ADataAttribute.ParamProperty("EffectID")]
        [ConvertTheEffertIDs]
        public EffertInfo[] EffectID;


        public class EffertInfo
        {
            public int type;
            public int theEffertID;
        }
        public class ConvertTheEffertIDs : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "type,id;type,id"; entries not exactly two fields stay as a zeroed EffertInfo
            /// rather than null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (_Val is string ) 
                {
                    string[] stringSpitList = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (stringSpitList != null) 
                    {
                        // E.g. "1,200;5" gives {type 1, id 200} and then {0, 0}. Because TryParse
                        // is used, non-numeric fields also read as 0.
                        EffertInfo[] theResult = new EffertInfo[stringSpitList.Length];
                        for (int i = 0; i < theResult.Length; i++)
                        {
                            theResult[i] = new EffertInfo();

                            string[] arrayStringVal = stringSpitList[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                            if (arrayStringVal != null && arrayStringVal.Length == 2) 
                            {
                                int.TryParse(arrayStringVal[0], out theResult[i].type);
                                int.TryParse(arrayStringVal[1], out theResult[i].theEffertID);
                            }
                        }
                        _Obj = theResult;
                    }
                }
            }
        }
        [ADataAttribute.ParamProperty("teambg_id")]
        public int teambg_id;
        /// <summary>
        /// Kept as the raw string; nothing in this class parses it.
        /// </summary>
        [ADataAttribute.ParamProperty("initial")]
        public string initialProps;

        /// <summary>
        /// Each inner array is one avatar change row, read by ConvertListAvatarChangeData.
        /// </summary>
        [ADataAttribute.ParamProperty("substitution")]
        [ConvertIntArrayArray(',', ':')]
        public int[][] substitution;
        /// <summary>
        /// Lazy cache for ltAvatarChangeData. Once a list is built it is never rebuilt, even if
        /// substitution changes later.
        /// </summary>
        private List<AvatarChangeData> m_ltAvatarChangeData;

        /// <summary>
        /// Built once from substitution; stays null when substitution is null, and is rebuilt on
        /// each access in that case.
        /// </summary>
        public List<AvatarChangeData> ltAvatarChangeData
        {
            get
            {
                if (m_ltAvatarChangeData == null)
                {
                    m_ltAvatarChangeData = ConvertListAvatarChangeData();
                }
                return m_ltAvatarChangeData;
            }
        }

        /// <summary>
        /// Each row is level, change type, male avatar, female avatar; rows shorter than four
        /// numbers are skipped.
        /// </summary>
        public List<AvatarChangeData> ConvertListAvatarChangeData()
        {
            // The result is null when there is no substitution data, but an empty list when rows
            // exist and all are too short. The getter caches the empty list but not null.
            List<AvatarChangeData> list = null;
            if (substitution != null)
            {
                list = new List<AvatarChangeData>();
                for (int i = 0; i < substitution.Length; i++)
                {
                    int[] array = substitution[i];
                    if (array != null && array.Length >= 4)
                    {
                        AvatarChangeData avatarChangeData = new AvatarChangeData();
                        avatarChangeData.nChangeLevel = array[0];
                        // The cast accepts any integer, so a value with no named enum member still
                        // passes through.
                        avatarChangeData.nChangeType = (E_AvatarChangeType)array[1];
                        avatarChangeData.nMaleAvatarId = array[2];
                        avatarChangeData.nFemaleAvatarId = array[3];
                        list.Add(avatarChangeData);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Starts from outlook (male first, female second); type 0 skips substitution entirely and
        /// returns the base avatar.
        /// </summary>
        public int GetAvatarId(E_Sex eSex, int nUpgradeLevel, E_AvatarChangeType _avatarChangeType = E_AvatarChangeType.Currrent)
        {
            // Stays 0 when outlook is missing or has fewer than two entries and no substitution
            // row applies.
            int result = 0;
            if (outlook_param != null && outlook_param.Length >= 2)
            {
                // Any sex other than boy takes the female entry.
                result = ((eSex == E_Sex.E_Sex_Boy) ? outlook_param[0] : outlook_param[1]);
            }
            // Reading ltAvatarChangeData here builds the list on first use.
            if (_avatarChangeType != 0 && ltAvatarChangeData != null)
            {
                if (_avatarChangeType == E_AvatarChangeType.Currrent)
                {
                    // Searches from the end, so substitution rows must be in ascending level order
                    // for the highest reached level to win. E.g. rows at levels 1 and 5 with level
                    // 3 pick the level 1 row.
                    for (int num = ltAvatarChangeData.Count - 1; num >= 0; num--)
                    {
                        AvatarChangeData _Target = ltAvatarChangeData[num];
                        // E.g. rows at levels 1 and 5 with upgrade level 0 match nothing, so the
                        // outlook avatar is kept.
                        if (_Target.nChangeLevel <= nUpgradeLevel)
                        {
                            result = ((eSex == E_Sex.E_Sex_Boy) ? _Target.nMaleAvatarId : _Target.nFemaleAvatarId);
                            break;
                        }
                    }
                }
                else
                {
                    // For any other change type the first row with that type wins regardless of
                    // level.
                    AvatarChangeData avatarChangeData = ltAvatarChangeData.Find((AvatarChangeData p) => { return p.nChangeType == _avatarChangeType; });
                    // When no row has the requested type, the outlook result is returned
                    // unchanged.
                    if (avatarChangeData != null)
                    {
                        result = ((eSex == E_Sex.E_Sex_Boy) ? avatarChangeData.nMaleAvatarId : avatarChangeData.nFemaleAvatarId);
                    }
                }
            }
            return result;
        }
      
	}
    /// <summary>
    /// One parsed substitution row: the level or type at which the avatar changes, and the avatar
    /// to use for each sex.
    /// </summary>
    public class AvatarChangeData
    {
        public int nChangeLevel;

        public E_AvatarChangeType nChangeType;

        public int nMaleAvatarId;

        public int nFemaleAvatarId;
    }
}
