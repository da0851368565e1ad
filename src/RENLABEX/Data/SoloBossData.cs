/*
 * Describes a personal boss row from "personal_boss": display ids, drop list, unlock level,
 * recommended power, scene and spawn position text. vt3BossPos parses boss_transform into a
 * Vector3 each time it is read, with no caching.
 */
using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    [CSVData("personal_boss", true )]
    public class SoloBossData : AData<SoloBossData>
    {
        [ParamProperty("boss_id")]
        public int boss_id;
        
        [ParamProperty("boss_icon")]
        public int boss_icon;

        [ParamProperty("boss_model_ui")]
        public int model;
        
        [ParamProperty("boss_size")]
        public int size;
        
        [ParamProperty("boss_intro")]
        public int bossDes;
        
        [ParamProperty("drop_show")]
        [ConvertIntArry]
        public int[] arrDropShow;
        
        [ParamProperty("unlock_level")]
        public int unlockLevel;
        
        [ParamProperty("recommend_point")]
        public int needPower;

        [ParamProperty("boss_scene")] 
        public int boss_scene;
        
        [ParamProperty("boss_tranform")] 
        public string boss_transform;

        /// <summary>
        /// Expects "x,y,z". Any other number of parts gives the origin. float.Parse throws on bad
        /// numbers and uses the invariant culture's decimal separator. A null boss_transform throws.
        /// </summary>
        public UnityEngine.Vector3 vt3BossPos
        {
            get
            {
                UnityEngine.Vector3 vt3  = new UnityEngine.Vector3(0 , 0 , 0);
                // RemoveEmptyEntries drops empty parts, so "1,,2,3" still counts as three values,
                // while "1,2" gives the origin.
                var arrPos = boss_transform.Split(",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries);

                if(arrPos.Length == 3)
                {
                    vt3.x = float.Parse(arrPos[0], System.Globalization.CultureInfo.InvariantCulture);
                    vt3.y = float.Parse(arrPos[1], System.Globalization.CultureInfo.InvariantCulture);
                    vt3.z = float.Parse(arrPos[2], System.Globalization.CultureInfo.InvariantCulture);
                }

                return vt3;
            }
        }
    }
}
