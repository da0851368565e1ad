/*
 * Carries one combat power entry as a power type and a value, built either from a CombatPowerInfo
 * message or from explicit values.
 */
using message;

namespace RENLABEX.Game
{
    public class CRoleFightInfo
    {
        public CRoleInfo.EGSType eGsType = CRoleInfo.EGSType.None;
        public int nFightValue;

        public CRoleFightInfo(CombatPowerInfo powerInfo)
        {
            // A null message leaves the type at None and the value at 0.
            if (powerInfo != null)
            {
                eGsType = (CRoleInfo.EGSType)powerInfo.combatPowerType;
                nFightValue = powerInfo.combatPowerValue;
            }
        }
        public CRoleFightInfo(CRoleInfo.EGSType eType,int nValue)
        {
            eGsType = eType;
            nFightValue = nValue;
        }
    }
}
