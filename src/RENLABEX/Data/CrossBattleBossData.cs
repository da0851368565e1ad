/*
 * Maps rows of the cross_boss table and turns the path_boss text into a world position when asked.
 */
using System;
using System.Globalization;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("cross_boss")]
    public class CrossBattleBossData : AData<CrossBattleBossData>
    {
        [ADataAttribute.ParamProperty("boss_id")]
        public int boss_id;

        [ADataAttribute.ParamProperty("layer")]
        public int layer;

        [ADataAttribute.ParamProperty("boss_icon")]
        public int boss_icon;

        [ADataAttribute.ParamProperty("boss_mod")]
        public int boss_mod;

        [ADataAttribute.ParamProperty("boss_size")]
        public int boss_size;

        /// <summary>
        /// Parsed into an int array by the converter attribute as the row loads.
        /// </summary>
        [ADataAttribute.ParamProperty("show_reward")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] show_reward;

        [ADataAttribute.ParamProperty("path_boss")]
        public string path_boss;

        public Vector3 VectorPos
        {
            get
            {
                Vector3 vpos = new Vector3(0, 0, 0);
                // Parses path_boss on every read, splitting on commas and dropping empty pieces.
                // "1.5,0,-3" becomes (1.5, 0, -3), while "1,,2" leaves two pieces and the zero
                // vector is returned. path_boss must not be null.
                string[] vstr = path_boss.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (vstr.Length == 3)
                {
                    // Uses float.Parse with the invariant culture, so a bad number throws.
                    vpos = new Vector3(float.Parse(vstr[0], CultureInfo.InvariantCulture), float.Parse(vstr[1], CultureInfo.InvariantCulture), float.Parse(vstr[2], CultureInfo.InvariantCulture));
                }
                return vpos;
            }
        }

        [ADataAttribute.ParamProperty("distance_boss")]
        public int distance_boss;

        [ADataAttribute.ParamProperty("boss_roof")]
        public int boss_roof;
    }
}
