/*
 * Decides whether an item belongs to a given refining category: it passes only when its model data
 * names a refining record and that record's type equals the requested type. One shared instance
 * serves all callers.
 */
using UnityEngine;
using LiteCommon;
using message;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine.EventSystems;
using LiteExtra;

namespace RENLABEX.Ui
{
    //筛选处理器
    class CRefiningFilter
    {
        public bool Filter(CItemBaseInfo iItemBaseInfo, E_RefiningType eRefiningType)
        {
            if (iItemBaseInfo == null || iItemBaseInfo.aModelData == null)
            {
                return false;
            }

            //装备类型 
            if (iItemBaseInfo.aModelData.nRefiningID != 0)
            {
                // Only types strictly between E_None and GEM are looked up; E_None, GEM and any
                // value above GEM return false.
                if (eRefiningType > E_RefiningType.E_None && eRefiningType < E_RefiningType.GEM)
                {
                    RefiningData nRefiningData;
                    // An id with no refining record also fails.
                    if (AData<RefiningData>.Dict.TryGetValue(iItemBaseInfo.aModelData.nRefiningID, out nRefiningData))
                    {
                        if (nRefiningData.nRefiningType == (int)eRefiningType)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        public static CRefiningFilter Instance = new CRefiningFilter();
    }
}
