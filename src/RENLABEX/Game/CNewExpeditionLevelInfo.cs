/*
 * Builds one opponent slot of the expedition list from a server entry: its rank, frenzy flag, and
 * a newly created role info filled from that entry.
 */
using UnityEngine;
using message;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CNewExpeditionLevelInfo
    {
        public int nRank;
        public bool bIsRage;
        public CExpeditionRolenfo aLevelRoleInfo;

        public void SetUp(ExpeditionRoleIndexNoInfo info)
        {
            nRank = info.indexNo;
            bIsRage = info.isFrenzy;
            aLevelRoleInfo = new CExpeditionRolenfo();
            aLevelRoleInfo.SetUp(info.info);
        }
    }
}
