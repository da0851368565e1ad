/*
 * Holds the current value of a role's health pool and derives the pool maximum from the role's
 * weight through the WeightToLevelData table. The iCurValue setter uses GetValueString and
 * iMaxValue to build a notice for an increase. It then stores the value and raises
 * EvtUpdateCurValue.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class HealthPoolInfo
    {
        public delegate void DgtUpdateCurValue();
        private CRoleInfo m_roleInfo;
        public DgtUpdateCurValue EvtUpdateCurValue;
        private int m_iCurValue;
        /// <summary>
        /// Starts true, so the first increase after construction passes without a notice and every
        /// later increase shows one.
        /// </summary>
        bool key = true;
        public HealthPoolInfo(CRoleInfo _info)
        {
            m_roleInfo = _info;
        }

        public string GetValueString(int _value)
        {
            string sTemp = "";
            // Values above 100000 are shown in units of 10000 with one decimal inside the text
            // template, so 123456 becomes "12.3" placed into that template. Values of 100000 and
            // below are printed in full.
            if (_value > 100000)
            {
                float value = _value / 10000f;
                TxtData txtData;
                if (AData<TxtData>.Dict.TryGetValue(90095285, out txtData))
                {
                    sTemp = txtData.Txt;
                }
                sTemp = string.Format(sTemp, value.ToString("f1"));
            }
            else
            {
                sTemp = _value.ToString();
            }
            return sTemp;
        }
        public int iCurValue
        {
            get
            {
                return m_iCurValue;
            }
            set
            {
                // An equal value returns early, so neither the notice nor the callback fires.
                if (m_iCurValue == value)
                {
                    return;
                }
                if (value > m_iCurValue)
                {
                    if (key)
                    {
                        key = false;
                    }
                    else
                    {
                        if (key == false)
                        {
                            if (AData<TxtData>.Dict.ContainsKey(90097585))
                            {
                                string temp = AData<TxtData>.Dict[90097585].Txt;
                                // The percentage is value over iMaxValue rounded to two decimals,
                                // then multiplied by 100, so 30000 of 120000 gives 0.25 and "25%".
                                temp = string.Format(temp, GetValueString(value), (Math.Round(value / (float)iMaxValue, 2) * 100).ToString() + "%");
                                CGameMaster.Instance.MoudlePlay.ShowNotice(temp, 0, true, false);
                            }
                        }
                    }

                }
                // Decreases reach this point without a notice. The value is stored before the
                // callback, so handlers read the new value.
                m_iCurValue = value;
                if (EvtUpdateCurValue != null)
                {
                    EvtUpdateCurValue();
                }
            }
        }
        public int iMaxValue
        {
            get
            {
                // Recomputed on every read by walking the table entries in key enumeration order.
                // A weight below the first entry's weight gives the first entry's Blood_PoolMax,
                // and a weight at or above the last entry's gives the last one's. Otherwise the
                // result comes from the entry whose range, from its weight up to the next entry's,
                // holds nWeight. Example: with weights 0, 100 and 200, nWeight 150 selects the 100
                // entry. A null role, an empty table or no matching range gives 0.
                if (m_roleInfo == null)
                {
                    return 0;
                }
                List<int> mList = new List<int>(AData<WeightToLevelData>.Dict.Keys);
                WeightToLevelData temp = new WeightToLevelData();

                if (mList != null && mList.Count > 0)
                {
                    if (m_roleInfo.nWeight < AData<WeightToLevelData>.Dict[mList[0]].weight)
                    {
                        return AData<WeightToLevelData>.Dict[mList[0]].Blood_PoolMax;
                    }
                    else if (m_roleInfo.nWeight >= AData<WeightToLevelData>.Dict[mList[mList.Count - 1]].weight)
                    {
                        return AData<WeightToLevelData>.Dict[mList[mList.Count - 1]].Blood_PoolMax;
                    }
                    for (int i = 0; i < mList.Count - 1; i++)
                    {
                        if (m_roleInfo.nWeight >= AData<WeightToLevelData>.Dict[mList[i]].weight && m_roleInfo.nWeight < AData<WeightToLevelData>.Dict[mList[i + 1]].weight)
                        {
                            return AData<WeightToLevelData>.Dict[mList[i]].Blood_PoolMax;
                        }
                    }
                }
                return 0;
            }
        }
    }
}
