/*
 * Plain holders for dragon vein organ, rebirth, union icon, rebirth cost and MVP display data,
 * plus a target record whose GetOrgan resolves an organ for a camp. GetOrgan reads
 * LiteExtra.AData<OrganData>.Dict, so that table must be loaded before GetOrgan is called.
 */
using UnityEngine;

namespace RENLABEX.Data
{
    public class DragonVeinOragonInfo
    {
       public int orgaonId = 0;
       public Vector2  organPos = Vector2.zero;
    }

    public class DragonVeinReBirthOragonInfo
    {
        public int southOrgaonId = 0;
        public int northOrgaonId = 0;
    }

    public class DragonVeionUnionIconInfo
    {
        public int nSourtAttackIconId;
        public int nSourthDefendIconId;
        public int nNorthAttackIconId;
        public int nNorthDefendIconId;
    }

    public class DragonVeinReBirthCostInfo
    {
        public int itemId;
        public int itemCount;
    }

    public class DragongVeinTarget
    {
        public int Id;                      //CSV表的ID
        public int nNorthOrganID;                 //北方器官ID
        public int nSoutherniOrganID;             //南方器官ID
        public int nSourceDataID;           //表上3D镜头ID，用于统一镜头


        /// <summary>
        /// Only E_Camp.North reads the north organ ID. South, SouthReBirth and every other camp
        /// value read the southern ID. If the key is missing, TryGetValue leaves the out variable
        /// null, so the caller gets null rather than an exception.
        /// </summary>
        public OrganData GetOrgan(E_Camp camp)
        {
            switch (camp)
            {
                case E_Camp.North:
                    OrganData NorthOrgan = null;
                    LiteExtra.AData<OrganData>.Dict.TryGetValue(nNorthOrganID, out NorthOrgan);
                    return NorthOrgan;
                case E_Camp.SouthReBirth:
                case E_Camp.South:
                    OrganData SouthOrgan = null;
                    LiteExtra.AData<OrganData>.Dict.TryGetValue(nSoutherniOrganID, out SouthOrgan);
                    return SouthOrgan;
                default:
                    OrganData defaultOrgan = null;
                    LiteExtra.AData<OrganData>.Dict.TryGetValue(nSoutherniOrganID, out defaultOrgan);
                    return defaultOrgan;
            }
        }
    }

    public class DragonVeinMvpInfo
    {
        public int nMvpType;
        public SourceData aMvpTypeImg;
        public TxtData aMvpDesc;
    }
}
