/*
 * Describes a "pet_soul" row whose id, icon, level cap, compound cost, fortified attribute and
 * effect columns are filled by the attribute-driven loader. arrPetModelHightEffectPath turns the
 * effect ids in arrPetModelHightEffect into resource paths. It looks each id up in SourceData.Dict
 * and builds a new array on every read.
 */
using System.Collections.Generic;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;


namespace RENLABEX.Data
{
    [CSVData("pet_soul" , true)]
    public class PetSoulData : AData<PetSoulData>
    {
        [ParamProperty("soul_name")]
        public int               nSoulName;

        [ParamProperty("soul_icon")]
        public int               nSoulIcon;

        [ParamProperty("soul_color")]
        public int               nSoulQuality;
        
        [ParamProperty("fortified_max_lv")]
        public int               nSoulMaxLevel;

        [ParamProperty("soul_desc")]
        public int               nSoulDesc;

        [ParamProperty("soul_desc_detailed")]
        public int               nSoulDescDetailed;

        [ParamProperty("pet_id")]
        public int               nSoulPetId;

        [ParamProperty("soul_expend")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> arrSoulCompoundExpend;

        [ParamProperty("soul_type")]
        public int               nSoulType;

        [ParamProperty("soul_type_icon")]
        public int               nSoulTypeIcon;
        
        [ParamProperty("fortified_attribute")]
        [ConvertIdAndIntValue]
        public List<IdAndIntValue> arrFortifiedAttribute;

        [ParamProperty("resolve")]
        public int               nIsResolve;

        [ParamProperty("break_resolve_pro")]
        public float             BreakResolvePro;

        [ParamProperty("generalsoul_icon")]
        public int               nGeneralSoulIcon;

        [ParamProperty("soul_model_side")]
        public int               nSoulModelSide;

        [ADataAttribute.ParamProperty("interface_effects")]
        [LiteExtra.ADataAttribute.ConvertIntArrayProperty]
        public int[]             arrPetModelHightEffect;
        
        [ADataAttribute.ParamProperty("generalsoul_color")]
        public int               nGeneralSoulColor;


        public string[] arrPetModelHightEffectPath
        {
            get
            {
                if(arrPetModelHightEffect != null)
                {
                    // The result has the same length and order as the ids, so index i of the paths
                    // matches index i of arrPetModelHightEffect.
                    string[] arrEffectPat = new string[arrPetModelHightEffect.Length];

                    SourceData _source = null;
                    for(int i = 0; i < arrEffectPat.Length; i++)
                    {
                        // An id missing from SourceData.Dict, or mapped to a null entry, leaves
                        // null at that index instead of shortening the array. For example, ids
                        // [5,9] with only 5 found give [path of 5, null].
                        if(SourceData.Dict.TryGetValue(arrPetModelHightEffect[i] , out _source))
                        {
                            if(_source != null)
                                arrEffectPat[i] = _source.SourcePath;
                        }
                    }

                    return arrEffectPat;
                }

                // Returns null, not an empty array, when the effects column produced no array.
                return null;
            }
        }
    }
}
