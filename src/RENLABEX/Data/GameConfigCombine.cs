/*
 * Holds the combine settings row of the gameconfig_combine table. Get looks up the row with the
 * fixed id in aGameConfigDataId and keeps it in the static aData. The two text lists are converted
 * to int arrays on first read and cached.
 */
using System;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [Serializable]
    [CSVDataAttribute("gameconfig_combine", true)]
    public class GameConfigCombine : AData<GameConfigCombine>
    {
        public static GameConfigCombine aData = null;

        public static int aGameConfigDataId = 88000001;
        
        public static GameConfigCombine Get()
        {
            // Only a found row is cached, so while the id has no row each call looks it up again.
            if (aData == null)
            {
                AData<GameConfigCombine>.Dict.TryGetValue(aGameConfigDataId, out aData);
            }

            return aData;
        }
        
        [ParamProperty("combine_item")]
        public string strarrCombineItems;

        private int[] _arrCombineItems;
        public int[] arrCombineItems
        {
            get {
                // If conversion yields null, nothing is cached and the next read converts again;
                // the same holds for arrCombineEquips.
                if (_arrCombineItems == null) {
                    object _temp = null;
                    new ADataAttribute.ConvertIntArrayProperty().To(strarrCombineItems, out _temp);
                    _arrCombineItems = _temp as int[];
                }
                return _arrCombineItems;
            }
        }

        [ParamProperty("combine_equip")]
        public string strarrCombineEquips;

        private int[] _arrCombineEquips;
        public int[] arrCombineEquips
        {
            get {
                if (_arrCombineEquips == null) {
                    object _temp = null;
                    new ADataAttribute.ConvertIntArrayProperty().To(strarrCombineEquips, out _temp);
                    _arrCombineEquips = _temp as int[];
                }
                return _arrCombineEquips;
            }
        }
    }
}
