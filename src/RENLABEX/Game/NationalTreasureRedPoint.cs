/*
 * Stores the red-point flags for one treasure ID and combines them into answers for buttons and
 * for the treasure as a whole. Its public bool fields and two index-keyed dictionaries are read by
 * the Check methods. CheckTreasureStatus first asks NationalTreasureLogic whether a server record
 * exists for the ID. Without one, only the unlock flag counts. With one, the train, inlay and
 * chart checks decide. Release empties and nulls both dictionaries, so the button checks that
 * enumerate them must not run after it.
 */
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class NationalTreasureRedPoint
    {
        private int m_nTreasureID;

        public bool bRedUnlock;
        public bool bRedTreasureUpgrade;
        public bool bRedTreasureAdvance;
        public bool bRedChartUpgrade;
        public bool bRedFiveJewelCombine;

        //可以镶嵌的index
        public Dictionary<int,bool> dicRedInlay;
        //可以解锁的孔位的index
        public Dictionary<int,bool> dicRedHoleUnlock;

        public int TreasureID { get { return m_nTreasureID; } }

        public NationalTreasureRedPoint(int nTreasureID)
        {
            m_nTreasureID = nTreasureID;
            dicRedInlay = new Dictionary<int,bool>();
            dicRedHoleUnlock = new Dictionary<int, bool>();
        }

        public bool CheckTreasureUnLockStatus()
        {
            return bRedUnlock; 
        }

        public bool CheckTreasureUpgradeStatus()
        {
            return bRedTreasureUpgrade;
        }

        public bool CheckTreasureAdvanceStatus()
        {
            return bRedTreasureAdvance;
        }

        public bool CheckChartUpgradeStatus()
        {
            return bRedChartUpgrade;
        }

        public bool CheckFiveJewelCombineStatus()
        {
            return bRedFiveJewelCombine;
        }

        public bool CheckInlayStatus(int nIndex)
        {
            // An index that is absent from the dictionary counts as no red point, the same as a
            // stored false.
            return (dicRedInlay != null && dicRedInlay.ContainsKey(nIndex) && dicRedInlay[nIndex]);
        }

        public bool CheckHoleUnlockStatus(int nIndex)
        {
            return (dicRedHoleUnlock != null && dicRedHoleUnlock.ContainsKey(nIndex) && dicRedHoleUnlock[nIndex]);
        }

        public bool CheckTrainButtonStatus()
        {
            // The train button lights when either the upgrade flag or the advance flag is set.
            return CheckTreasureUpgradeStatus() || CheckTreasureAdvanceStatus();
        }

        public bool CheckInlayButtonStatus()
        {
            // Returns true on the first true value it finds. An empty dictionary or one holding
            // only false gives false.
            foreach (var kv in dicRedInlay.Values)
            {
                if (kv == true)
                {
                    return kv;
                }
            }
            return false;
        }

        public bool CheckChartButtonStatus()
        {
            // The chart-upgrade flag is checked before the hole scan, so the scan is skipped when
            // it is set.
            if (CheckChartUpgradeStatus()) return true;

            foreach (var kv in dicRedHoleUnlock.Values)
            {
                if (kv == true)
                {
                    return kv;
                }
            }
            return false;
        }

        public bool CheckTreasureStatus() //返回false，不显示红点；true，显示红点
        {
            //检测未解锁时，是否有解锁项。
            if (CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(m_nTreasureID) == null)
            {
                // The treasure is not yet owned, so upgrade, inlay and chart flags are ignored
                // here.
                return CheckTreasureUnLockStatus();
            }

            // Short-circuits left to right, so the inlay and chart scans run only when the train
            // check is false.
            return CheckTrainButtonStatus() || CheckInlayButtonStatus() || CheckChartButtonStatus();
        }


        public void Release()
        {
            if(dicRedInlay != null)
            {
                dicRedInlay.Clear();
                dicRedInlay = null;
            }
            if(dicRedHoleUnlock != null)
            {
                dicRedHoleUnlock.Clear();
                dicRedHoleUnlock = null;
            }

            // The ID is reset to 0 and the listed flags are cleared along with the dictionaries.
            m_nTreasureID = 0;
            bRedUnlock = false;
            bRedTreasureUpgrade = false;
            bRedTreasureAdvance = false;
            bRedChartUpgrade = false;
        }
    }
}
