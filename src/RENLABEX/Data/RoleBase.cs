/*
 * Defines the row type for the "rolebase" CSV table that describes a role: name and description
 * text ids, model, icon and picture ids, voice lists, skill ids, and sex-specific appearance
 * options. Most visual and voice data comes in boy and girl variants, and the helper methods
 * choose one by E_Sex. Clothes and weapon appearance cells are parsed by nested converters into
 * TheClothesInfo arrays and int arrays. The preload list is split lazily on first read.
 * ConvertProperty and ConvertIdArrayProperty let other tables refer to RoleBase rows by id through
 * Dict.
 */
using System;
using LiteExtra;
using LiteCommon;


namespace RENLABEX.Data
{
    [CSVData( "rolebase" )]
	public class RoleBase : AData<RoleBase>
{

    [ADataAttribute.ParamProperty("name_id")]
    public int name_id;
    public string oName => CTools.GetTextByStrID(name_id);

    [ADataAttribute.ParamProperty("des_id")]
    public int des_id;
    public string oDes => CTools.GetTextByStrID(des_id);

    [ADataAttribute.ParamProperty("mod_creat_id")]
    public int mod_creat_id;
    public string aModelCreate1 => SourceData.GetSourcePath(mod_creat_id);

    [ADataAttribute.ParamProperty("mod_creat_id2")]
    public int mod_creat_id2;
    public string aModelCreate2 => SourceData.GetSourcePath(mod_creat_id2);

    [ADataAttribute.ParamProperty("mod_highest_id")]
    public int mod_highest_id;
    public string aModelHighest1 => SourceData.GetSourcePath(mod_highest_id);

    [ADataAttribute.ParamProperty("mod_highest_id2")]
    public int mod_highest_id2;
    public string aModelHighest2 => SourceData.GetSourcePath(mod_highest_id2);

    /// <summary>
    /// Returns the empty string for any sex other than boy or girl, as do the head icon, big job
    /// icon and create picture helpers.
    /// </summary>
    public string GetModelCreateBySex(E_Sex eSex)
    {
        switch (eSex)
        {
            case E_Sex.E_Sex_Boy: return aModelCreate1;
            case E_Sex.E_Sex_Girl: return aModelCreate2;
            default: return "";
        }
    }

    public string GetModelHighestBySex(E_Sex eSex)
    {
        switch (eSex)
        {
            case E_Sex.E_Sex_Boy: return aModelHighest1;
            case E_Sex.E_Sex_Girl: return aModelHighest2;
            default: return "";
        }
    }

    [ADataAttribute.ParamProperty("head_id")]
    public int head_id;
    public string aHeadIcon1 => SourceData.GetSourcePath(head_id);

    [ADataAttribute.ParamProperty("head_id2")]
    public int head_id2;
    public string aHeadIcon2 => SourceData.GetSourcePath(head_id2);

    [ADataAttribute.ParamProperty("name_debug")]
    public string sNameDebug = "";

    /// <summary>
    /// Kept as raw cell text; death_voice returns it without splitting.
    /// </summary>
    [ADataAttribute.ParamProperty("death_voice_ids")]
    public string death_voice_ids = "";

    [ADataAttribute.ParamProperty("death_voice_ids2")]
    public string death_voice_ids2 = "";

    public string GetHeadIconBySex(E_Sex eSex)
    {
        switch (eSex)
        {
            case E_Sex.E_Sex_Boy: return aHeadIcon1;
            case E_Sex.E_Sex_Girl: return aHeadIcon2;
            default: return "";
        }
    }

    [ADataAttribute.ParamProperty("icon_id")]
    public int icon_id;
    public string oJobIcon => SourceData.GetSourcePath(icon_id);

    /// <summary>
    /// Unlike the other sex helpers, an unknown sex gets the boy voice ids instead of an empty
    /// string.
    /// </summary>
    public string death_voice(E_Sex eSex)
    {
        switch (eSex)
        {
            case E_Sex.E_Sex_Boy: return death_voice_ids;
            case E_Sex.E_Sex_Girl: return death_voice_ids2;
            default: return death_voice_ids;
        }
    }

    [ADataAttribute.ParamProperty("picture_id")]
    public int picture_id;
    public string oJobIconBig1 => SourceData.GetSourcePath(picture_id);

    [ADataAttribute.ParamProperty("picture_id2")]
    public int picture_id2;
    public string oJobIconBig2 => SourceData.GetSourcePath(picture_id2);

    public string GetJobIconBigBySex(E_Sex eSex)
    {
        switch (eSex)
        {
            case E_Sex.E_Sex_Boy: return oJobIconBig1;
            case E_Sex.E_Sex_Girl: return oJobIconBig2;
            default: return "";
        }
    }

    [ADataAttribute.ParamProperty("pic_id")]
    public int pic_id;

    [ADataAttribute.ParamProperty("creat_pic_id")]
    public int creat_pic_id;
    public string oCreatePic1 => SourceData.GetSourcePath(creat_pic_id);

    [ADataAttribute.ParamProperty("creat_pic_id2")]
    public int creat_pic_id2;
    public string oCreatePic2 => SourceData.GetSourcePath(creat_pic_id2);

    [ADataAttribute.ParamProperty("pic_effect_id")]
    public int pic_effect_id;
    public string strEffectCareerIcon => SourceData.GetSourcePath(pic_effect_id);

    public string GetCreatePicBySex(E_Sex eSex)
    {
        switch (eSex)
        {
            case E_Sex.E_Sex_Boy: return oCreatePic1;
            case E_Sex.E_Sex_Girl: return oCreatePic2;
            default: return "";
        }
    }

    [ADataAttribute.ParamProperty("size")]
    [ADataAttribute.ConvertFloatProperty(1.0f)]
    public float size = 1.0f;

    [ADataAttribute.ParamProperty("ability_goods")]
    [ConvertIntArry]
    public int[] ability_goods;


    /// <summary>
    /// These source ids are sampled by GetAppearVoiceBySex, which needs a non-empty list for any
    /// sex it is called with.
    /// </summary>
    [ADataAttribute.ParamProperty("appear_voice_ids")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arrAppearVoices1SourceID;

    [ADataAttribute.ParamProperty("appear_voice_ids2")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arrAppearVoices2SourceID;


    [ADataAttribute.ParamProperty("start_explore_voice_ids")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arryStartExploreVoiceMenSourceID;

    [ADataAttribute.ParamProperty("start_explore_voice_ids2")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arryStartExploreVoiceWomenSourceID;


    [ADataAttribute.ParamProperty("end_explore_voice_ids")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arryEndExploreVoiceMenSourceID;

    [ADataAttribute.ParamProperty("end_explore_voice_ids2")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arryEndExploreVoiceWomenSourceID;

    

    [ADataAttribute.ParamProperty("skill_ids")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arrSkillNormalID;

    [ADataAttribute.ParamProperty("professional_skill_ids")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] arrProfessionalSkillID;

    /// <summary>
    /// Any positive cell value turns open_boy on, and zero or a negative value turns it off;
    /// open_girl follows the same rule.
    /// </summary>
    [ADataAttribute.ParamProperty("open_boy")]
    public int open_boy_value;
    public bool open_boy => open_boy_value > 0;

    [ADataAttribute.ParamProperty("open_girl")]
    public int open_girl_value;
    public bool open_girl => open_girl_value > 0;

    [ADataAttribute.ParamProperty("career")]
    public int career;

    [ADataAttribute.ParamProperty("talent")]
    public string sTalentId;

    /// <summary>
    /// Picks a random id from the matching appearance voice list and looks it up in SourceData's
    /// Dict. It returns null for other sexes or an id missing from Dict. A null list throws, and so
    /// does an empty one, because Next(0, 0) returns 0 and index 0 is out of range.
    /// </summary>
    public SourceData GetAppearVoiceBySex(E_Sex eSex)
    {
        SourceData pSourceData_Target = null;
        System.Random pRandom = new System.Random();

        switch (eSex)
        {
            case E_Sex.E_Sex_Boy:
                {
                    var nSourceId = this.arrAppearVoices1SourceID[pRandom.Next(0, arrAppearVoices1SourceID.Length)];
                    AData<SourceData>.Dict.TryGetValue(nSourceId, out pSourceData_Target);
                    return pSourceData_Target;
                }
            case E_Sex.E_Sex_Girl:
                {
                    var nSourceId = this.arrAppearVoices2SourceID[pRandom.Next(0, arrAppearVoices2SourceID.Length)];
                    AData<SourceData>.Dict.TryGetValue(nSourceId, out pSourceData_Target);

					return pSourceData_Target;
                }
            default:
                return null;
        }
    }

    /// <summary>
    /// This field names the same des_id column as des_id above, so introduce resolves the same text
    /// id as oDes when both are filled.
    /// </summary>
    [ADataAttribute.ParamProperty("des_id")]
    public int n_des_id;
    public string introduce => CTools.GetTextByStrID(n_des_id);

    [ADataAttribute.ParamProperty("professional_tendency_ids")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] professional_tendency_ids;

    [ADataAttribute.ParamProperty("name_pic_id")]
    public int name_pic_id;
    public string namepic => SourceData.GetSourcePath(name_pic_id);

    [ADataAttribute.ParamProperty("standard_speed")]
    public float standard_speed;

    [ADataAttribute.ParamProperty("preload")]
    public string str_preload;

    int[] m_arrPreload;
    /// <summary>
    /// On first read, splits str_preload on commas into ints, so "12,34" gives {12, 34}, and caches
    /// the result. When the string has no entries the cache stays null and each read parses again.
    /// A non-numeric entry throws from Convert.ToInt32, and a null str_preload throws at Split.
    /// </summary>
    public int[] ArrPreload
    {
        get
        {
            if (m_arrPreload == null)
            {
                var arrStr = str_preload.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrStr != null && arrStr.Length > 0)
                {
                    m_arrPreload = new int[arrStr.Length];
                    for (int i = 0; i < m_arrPreload.Length; i++)
                    {
                        m_arrPreload[i] = Convert.ToInt32(arrStr[i]);
                    }
                }
            }

            return m_arrPreload;
        }
    }

    /// <summary>
    /// Resolves a string id cell to the RoleBase row with that key. A non-string value or an
    /// unknown id gives null, while a non-numeric string throws from int.Parse.
    /// </summary>
    public class ConvertProperty : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;

            if (_Val.GetType() != typeof(string))
            {
                return;
            }

            int nValue = int.Parse(_Val as string);
            if (!Dict.ContainsKey(nValue))
            {
                return;
            }

            _Obj = Dict[nValue];
        }
    }

    public class ConvertIdArrayProperty : ADataAttribute.AConvertProperty
    {
        ConvertProperty m_Convert = new ConvertProperty();
        /// <summary>
        /// Resolves each comma-separated id through ConvertProperty and keeps positions: "1,99,2"
        /// with no row 99 gives {row 1, null, row 2}.
        /// </summary>
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;

            if (_Val.GetType() != typeof(string))
            {
                return;
            }
            string[] arrIds = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrIds.Length == 0)
            {
                return;
            }
            RoleBase[] arrEmps = new RoleBase[arrIds.Length];
            for (int i = 0; i < arrIds.Length; i++)
            {
                object _Obj0;
                m_Convert.To(arrIds[i], out _Obj0);
                if (_Obj0 != null)
                {
                    arrEmps[i] = _Obj0 as RoleBase;
                }
            }
            _Obj = arrEmps;
        }
    }


    // 时装Id
    public class TheClothesInfo
    {
        /// <summary>
        /// Filled by ConverToTheClothesInfo; the colour arrays stay null when the entry lacks a
        /// valid "|" pair.
        /// </summary>
        public int theClothesID;
        public int[] theColors_Party_1;
        public int[] theColors_Party_2;
    }

    public class ConverToTheClothesInfo : ADataAttribute.AConvertProperty
    {
        /// <summary>
        /// Entries are separated by ";", and each is "clothesId:colorsA|colorsB" with comma lists
        /// on both sides of "|". "300:1,2|3;301:4|5,6" gives clothes 300 with {1, 2} and {3}, and
        /// clothes 301 with {4} and {5, 6}. Every slot gets an object, so a malformed entry still
        /// appears, with id 0 if its id fails to parse.
        /// </summary>
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;

            string[] arrIds = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrIds.Length == 0)
            {
                return;
            }
            TheClothesInfo[] arrClothesTheme = new TheClothesInfo[arrIds.Length];
            for (int i = 0; i < arrIds.Length; i++)
            {
                arrClothesTheme[i] = new TheClothesInfo();

                string []pArrIds = arrIds[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (pArrIds != null && pArrIds.Length == 2 && int.TryParse(pArrIds[0], out arrClothesTheme[i].theClothesID))
                {
                    string[] theColorArr = pArrIds[1].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (theColorArr != null && theColorArr.Length == 2)
                    {
                        string[] theColorArr_1 = theColorArr[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        arrClothesTheme[i].theColors_Party_1 = new int[theColorArr_1.Length];
                        for (int j=0;j<theColorArr_1.Length;++j)
                        {
                            // A non-numeric colour leaves 0 at that position instead of rejecting
                            // the entry.
                            int.TryParse(theColorArr_1[j], out arrClothesTheme[i].theColors_Party_1[j]);
                        }


                        string[] theColorArr_2 = theColorArr[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        arrClothesTheme[i].theColors_Party_2 = new int[theColorArr_2.Length];
                        for (int j = 0; j < theColorArr_2.Length; ++j)
                        {
                            int.TryParse(theColorArr_2[j], out arrClothesTheme[i].theColors_Party_2[j]);
                        }
                    }
                }
            }
            _Obj = arrClothesTheme;
        }
    }


    [ADataAttribute.ParamProperty("guise_clothes")]
    [ConverToTheClothesInfo]
    public TheClothesInfo[] guise_clothes;

    [ADataAttribute.ParamProperty("guise_clothes_nv")]
    [ConverToTheClothesInfo]
    public TheClothesInfo[] guise_clothes_w;

    [ADataAttribute.ParamProperty("guise_clothes_look")]
    [ConverToTheClothesInfo]
    public TheClothesInfo[] guise_clothes_look;

    [ADataAttribute.ParamProperty("guise_clothes_look_nv")]
    [ConverToTheClothesInfo]
    public TheClothesInfo[] guise_clothes_look_nv;

    [ADataAttribute.ParamProperty("guise_weapon")]
    [ConvertToTheItem]
    public int[] guise_weapon;

    public class ConvertToTheItem : ADataAttribute.AConvertProperty
    {
        /// <summary>
        /// Splits on ";" only, so "10;20" gives {10, 20} while "10,20" is one unparseable entry and
        /// gives {0}. Unparseable entries become 0, and an empty cell gives null.
        /// </summary>
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            string[] arrIds = (_Val as string).Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (arrIds.Length == 0)
            {
                return;
            }
            var arrInts = new int[arrIds.Length];
            for (int i = 0; i < arrIds.Length; i++)
            {
                int.TryParse(arrIds[i], out arrInts[i]);
            }
            _Obj = arrInts;
        }
    }

    [ADataAttribute.ParamProperty("guise_weapon_look")]
    [ConvertToTheItem]
    public int[] guise_weapon_look;

    [ADataAttribute.ParamProperty("transfer_node")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] transferNode;

    [ADataAttribute.ParamProperty("transfer_node_role")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] transferNodeRole;

    [ADataAttribute.ParamProperty("new_unique_skill")]
    public int newUniqueSkill = 0;


    [ADataAttribute.ParamProperty("suitcollection")]
    [ADataAttribute.ConvertIntArrayProperty]
    public int[] suitcollection;
}
}
