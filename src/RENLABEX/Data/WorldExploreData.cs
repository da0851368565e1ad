/*
 * Holds one world explore row and the converter that turns semicolon-separated point text into
 * Vector3 arrays; WorldDungeonData reuses this converter for its road points. Each point needs
 * exactly three comma-separated numbers, and a malformed point is dropped instead of failing the
 * row.
 */
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Data
{
    [System.Serializable]
    [CSVData("worldexplore")]
    public class WorldExploreData : AData<WorldExploreData>
    {
        //NPC移动轨迹点集
        [ADataAttribute.ParamProperty("road_point_temp"), ConvertString2Vectors]
        public Vector3[] roadPoints;

        [ADataAttribute.ParamProperty("explore_circle_center"), ConvertString2Vectors]
        public Vector3[] explore_circle_center;

        //探索点
        [ADataAttribute.ParamProperty("explore_area_name"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrExplore_area_name;

        /// <summary>
        /// Input such as "1.5,0,2;bad;3,4" yields one vector (1.5, 0, 2), because "bad" and "3,4"
        /// do not have three parts. Empty text yields an empty array, and non-string input yields
        /// null.
        /// </summary>
        public class ConvertString2Vectors : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (!(_Val is string))
                {
                    return;
                }
                string[] arryStr = (_Val as string).Split(";".ToCharArray());
                if (arryStr == null || arryStr.Length == 0)
                {
                    return;
                }
                List<Vector3> arryVecTor = new List<Vector3>();
                for (int j = 0; j < arryStr.Length; j++)
                {
                    string strStr = arryStr[j];
                    if (string.IsNullOrEmpty(strStr))
                    {
                        continue;
                    }
                    string[] arryStr2 = strStr.Split(",".ToCharArray());
                    if (arryStr2.Length != 3)
                    {
                        continue;
                    }
                    float x = 0;
                    // Invariant culture keeps the dot as the decimal mark whatever the device
                    // locale is; if any token fails to parse, the whole point is skipped.
                    if (!float.TryParse(arryStr2[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out x))
                    {
                        continue;
                    }
                    float z = 0;
                    if (!float.TryParse(arryStr2[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out z))
                    {
                        continue;
                    }
                    float y = 0;
                    if (!float.TryParse(arryStr2[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out y))
                    {
                        continue;
                    }
                    // The second token, held in z, becomes the vector's y component and the third,
                    // held in y, becomes its z, so "1,2,3" gives (1, 2, 3) in the order written.
                    Vector3 v = new Vector3(x, z, y);
                    arryVecTor.Add(v);
                }
                _Obj = arryVecTor.ToArray();
            }
        }
    }
}
