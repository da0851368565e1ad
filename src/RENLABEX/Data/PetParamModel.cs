/*
 * Small models for pet configuration: id-value pairs, item lists, quality-keyed experience groups,
 * quality limits and a random picker over probability thresholds. PetMultipleParamModel parses a
 * config string with the PetConfigData.PetFusionExps converter into PetFusionExpModel groups. It
 * finds a group by quality with IndexOf and then an entry in that group by id with
 * PetFusionExpModel.GetPetParamModel.
 */
using RENLABEX.Game;
using System.Collections.Generic;
using System;

namespace RENLABEX.Data
{
    public class PetParamModel
    {
        public int nId;
        public float fValue;
        public int nValue { get; set; }
    }
    public class PetNeedItemModel
    {
        public int nId;
        public List<int> arrItem;

        public PetNeedItemModel() { }
        /// <summary>
        /// The list is copied, so later changes to _arrItem don't reach this model; a null list
        /// makes the List constructor throw.
        /// </summary>
        public PetNeedItemModel(int _id, List<int> _arrItem)
        {
            nId = _id;
            arrItem = new List<int>(_arrItem);
        }
    }
    public class PetPlayEffectRandom
    {
        public int nTimer;
        public List<int> ltRandomProbability;
        private System.Random aRandom;
        /// <summary>
        /// Draws a number from 0 to 99 and returns the first index whose threshold is at least that
        /// number, so the thresholds act as cumulative bounds. With 30, 70, 100, a draw of 45 gives
        /// index 1. Returns -1 when there are no thresholds or every threshold is below the draw.
        /// </summary>
        public int GetPlayRandomValueIndex()
        {
            if (null != ltRandomProbability)
            {
                if (null == aRandom)
                {
                    // The Random is created on first use and reused by this instance.
                    aRandom = new System.Random();
                }
                int nNext = aRandom.Next(0, 100);
                for (int i = 0; i < ltRandomProbability.Count; ++i)
                {
                    if (ltRandomProbability[i] >= nNext)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }//爆点概率控制区间

    public class PetFusionExpModel
    {
        public int eQuality;
        public List<PetParamModel> arrExpModel;
        /// <summary>
        /// Returns the first entry with a matching id, or null.
        /// </summary>
        public PetParamModel GetPetParamModel(int nId)
        {
            if (null != arrExpModel)
            {
                for (int i = 0; i < arrExpModel.Count; ++i)
                {
                    if (null != arrExpModel[i] && arrExpModel[i].nId == nId) { return arrExpModel[i]; }
                }
            }
            return null;
        }
    }//融合公式经验区间

    /// <summary>
    /// 品质限制
    /// </summary>
    public class PetFuseQualityRange
    {
        public int eQuality;
        public int[] arrQuality;//限制品质
    }

    public class PetMultipleParamModel
    {
        private List<PetFusionExpModel> arrPetParam;

        /// <summary>
        /// When the converter's result is not a List&lt;PetFusionExpModel&gt;, arrPetParam is null
        /// and every lookup returns null.
        /// </summary>
        public PetMultipleParamModel(string strMultiple)
        {
            PetConfigData.PetFusionExps aPetFusionExps = new PetConfigData.PetFusionExps();
            object objObj = null;
            aPetFusionExps.To(strMultiple, out objObj);
            arrPetParam = objObj as List<PetFusionExpModel>;
        }

        public PetFusionExpModel GetFusionExps(E_Quality eType)
        {
            if (null != arrPetParam)
            {
                int nType = (int)eType;
                int nIndex = IndexOf(nType);
                if (-1 != nIndex)
                {
                    return arrPetParam[nIndex];
                }
            }
            return null;
        }

        public PetParamModel GetPetParamModel(int eType, int nId)
        {
            PetFusionExpModel aModel = GetFusionExps(eType);
            if (null != aModel)
            {
                return aModel.GetPetParamModel(nId);
            }
            return null;
        }
        public PetFusionExpModel GetFusionExps(int eType)
        {
            if (null != arrPetParam)
            {
                int nType = eType;
                int nIndex = IndexOf(nType);
                if (-1 != nIndex)
                {
                    return arrPetParam[nIndex];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the position of the first group whose eQuality equals nID, or -1; both
        /// GetFusionExps overloads use it.
        /// </summary>
        public int IndexOf(int nID)
        {
            if (null != arrPetParam)
            {
                for (int i = 0; i < arrPetParam.Count; i++)
                {
                    if (arrPetParam[i].eQuality == nID)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
