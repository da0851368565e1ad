/*
 * Describes one equipment suit read from the equipsuit table. Text ids become strings through
 * CTools on each read, and the eight part ids are looked up in the ItemBaseData table. Each part
 * position n has a matching suit_rndbox n list of property box ids. GetPropetyByPart finds which
 * position holds a given item and returns the PropertyBoxData rows of that position's list.
 * GetTheSuitPropInfo walks the eight lists in order and reports, for each list with positive ids,
 * its position number and those ids. It refills the shared thePropInfo list and theSuitCount
 * counter, so its result holds only until the next call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;


namespace RENLABEX.Data
{
    [Serializable]
    [CSVDataAttribute("equipsuit")]
    public class EquipSuitData : AData<EquipSuitData>
    {
        [ParamProperty("name_id")]
        public int name_id;
        /// <summary>
        /// Looked up again on every read with nothing cached, and the same holds for desc and
        /// rpdes.
        /// </summary>
        public string name { get { return CTools.GetTextByStrID(name_id); } }

        [ParamProperty("des_id")]
        public int des_id;
        public string desc { get { return CTools.GetTextByStrID(des_id); } }
        
        [ParamProperty("rpdes_id")]
        public int rpdes_id;
        public string rpdes { get { return CTools.GetTextByStrID(rpdes_id); } }
        
        [ParamProperty("suit_part1")]
        public int nSuit_part1_id;
        /// <summary>
        /// Returns null when the id has no ItemBaseData row, since TryGetValue leaves the out value
        /// at its default. The getters for parts 2 to 8 work the same way on their own ids.
        /// </summary>
        public ItemBaseData suit_part1
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part1_id, out aData);
                return aData;
            }
        }
        [ParamProperty("suit_part2")]
        public int nSuit_part2_id;
        public ItemBaseData suit_part2
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part2_id, out aData);
                return aData;
            }
        }
        [ParamProperty("suit_part3")]
        public int nSuit_part3_id;
        public ItemBaseData suit_part3
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part3_id, out aData);
                return aData;
            }
        }
        [ParamProperty("suit_part4")]
        public int nSuit_part4_id;
        public ItemBaseData suit_part4
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part4_id, out aData);
                return aData;
            }
        }
        [ParamProperty("suit_part5")]
        public int nSuit_part5_id;
        public ItemBaseData suit_part5
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part5_id, out aData);
                return aData;
            }
        }
        [ParamProperty("suit_part6")]
        public int nSuit_part6_id;
        public ItemBaseData suit_part6
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part6_id, out aData);
                return aData;
            }
        }
        [ParamProperty("suit_part7")]
        public int nSuit_part7_id;
        public ItemBaseData suit_part7
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part7_id, out aData);
                return aData;
            }
        }
        [ParamProperty("suit_part8")]
        public int nSuit_part8_id;
        public ItemBaseData suit_part8
        {
            get
            {
                ItemBaseData aData = null;
                AData<ItemBaseData>.Dict.TryGetValue(nSuit_part8_id, out aData);
                return aData;
            }
        }
        
        /// <summary>
        /// Position n of these lists belongs to suit_part n: GetPropetyByPart picks suit_rndbox n
        /// for an item found in part n, and GetTheSuitPropInfo reports this list as suit number n.
        /// </summary>
        [ParamProperty("suit_rndbox1")] [ConvertIntArrayProperty]
        public int[] suit_rndbox1;
        
        [ParamProperty("suit_rndbox2")] [ConvertIntArrayProperty]
        public int[] suit_rndbox2;
        
        [ParamProperty("suit_rndbox3")] [ConvertIntArrayProperty]
        public int[] suit_rndbox3;
        
        [ParamProperty("suit_rndbox4")] [ConvertIntArrayProperty]
        public int[] suit_rndbox4;
        
        [ParamProperty("suit_rndbox5")] [ConvertIntArrayProperty]
        public int[] suit_rndbox5;
        
        [ParamProperty("suit_rndbox6")] [ConvertIntArrayProperty]
        public int[] suit_rndbox6;
        
        [ParamProperty("suit_rndbox7")] [ConvertIntArrayProperty]
        public int[] suit_rndbox7;
        
        [ParamProperty("suit_rndbox8")] [ConvertIntArrayProperty]
        public int[] suit_rndbox8;


        [ParamProperty("suit_Reserve_part1")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part1;

        [ParamProperty("suit_Reserve_part2")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part2;

        [ParamProperty("suit_Reserve_part3")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part3;

        [ParamProperty("suit_Reserve_part4")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part4;

        [ParamProperty("suit_Reserve_part5")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part5;

        [ParamProperty("suit_Reserve_part6")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part6;

        [ParamProperty("suit_Reserve_part7")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part7;

        [ParamProperty("suit_Reserve_part8")] [ConvertIntArrayProperty]
        public int[] suit_Reserve_part8;


        /// <summary>
        /// 通过部位ID去 获取到套装属性
        /// </summary>
        /// <param name="nItemId"></param>
        /// <returns></returns>
        public List<PropertyBoxData> GetPropetyByPart(int nItemId)
        {
            // Zero means the item is in no slot. Every slot is tested even after a match, so if
            // the same item sits in two slots the higher position wins: a match in parts 2 and 5
            // gives 5. Slots whose id has no item row are null and skipped.
            int nPos = 0;
            if (suit_part1 != null)
            {
                if (suit_part1.iId == nItemId) nPos = 1;
            }
            if (suit_part2 != null)
            {
                if (suit_part2.iId == nItemId) nPos = 2;
            }
            if (suit_part3 != null)
            {
                if (suit_part3.iId == nItemId) nPos = 3;
            }
            if (suit_part4 != null)
            {
                if (suit_part4.iId == nItemId) nPos = 4;
            }
            if (suit_part5 != null)
            {
                if (suit_part5.iId == nItemId) nPos = 5;
            }
            if (suit_part6 != null)
            {
                if (suit_part6.iId == nItemId) nPos = 6;
            }
            if (suit_part7 != null)
            {
                if (suit_part7.iId == nItemId) nPos = 7;
            }
            if (suit_part8 != null)
            {
                if (suit_part8.iId == nItemId) nPos = 8;
            }

            // With no match the switch leaves this empty list in place, so callers always get a
            // list, never null.
            List<PropertyBoxData> rndBoxs = new List<PropertyBoxData>();
            switch (nPos)
            {
                case 1:rndBoxs = GetPropertyBoxData(suit_rndbox1);break;
                case 2:rndBoxs = GetPropertyBoxData(suit_rndbox2);break;
                case 3:rndBoxs = GetPropertyBoxData(suit_rndbox3);break;
                case 4:rndBoxs = GetPropertyBoxData(suit_rndbox4);break;
                case 5:rndBoxs = GetPropertyBoxData(suit_rndbox5);break;
                case 6:rndBoxs = GetPropertyBoxData(suit_rndbox6);break;
                case 7:rndBoxs = GetPropertyBoxData(suit_rndbox7);break;
                case 8:rndBoxs = GetPropertyBoxData(suit_rndbox8);break;
            }

            return rndBoxs;
        }


        /// <summary>
        /// Turns an id list into PropertyBoxData rows in the same order, keeping duplicates; a null
        /// or empty list gives an empty result.
        /// </summary>
        private List<PropertyBoxData> GetPropertyBoxData(int[] arrSuit)
        {
            List<PropertyBoxData> peopertList = new List<PropertyBoxData>();
            if (arrSuit == null)return peopertList;
            if (arrSuit.Length == 0)return peopertList;
            PropertyBoxData aData = null;
            for (int i = 0; i < arrSuit.Length; i++)
            {
                // Zero entries and ids with no PropertyBoxData row are dropped silently, so the
                // result can be shorter than the input.
                if (arrSuit[i]!=0 && AData<PropertyBoxData>.Dict.TryGetValue(arrSuit[i], out aData))
                {
                    peopertList.Add(aData);
                }
            }
            return peopertList;
        }

        public class TheSuitPropInfo
        {
            public int theSuitID;
            public List<int> Prop_ID=new List<int>();
        }
        /// <summary>
        /// Filled by GetTheSuitPropInfo and returned as the same instance each time, so a list held
        /// from an earlier call is cleared and refilled by the next one.
        /// </summary>
        List<TheSuitPropInfo> thePropInfo=new List<TheSuitPropInfo>();
        //选中的第几套装备
        int theSuitCount=0;
        /// <summary>
        /// 获得套装的属性ID
        /// </summary>
        /// <returns></returns>
        public List<TheSuitPropInfo> GetTheSuitPropInfo()
        {
            // Both resets are needed: without them, entries and numbers from the previous call
            // would carry over, and the first list would be reported as suit 9.
            thePropInfo.Clear();
            theSuitCount = 0;
            // The order of these calls sets the numbering, so suit_rndbox n becomes theSuitID n.
            // For example, if only lists 1 and 3 have positive ids, the result holds two entries
            // with theSuitID 1 and 3.
            CheckTheSuitInfo(suit_rndbox1);
            CheckTheSuitInfo(suit_rndbox2);
            CheckTheSuitInfo(suit_rndbox3);
            CheckTheSuitInfo(suit_rndbox4);
            CheckTheSuitInfo(suit_rndbox5);
            CheckTheSuitInfo(suit_rndbox6);
            CheckTheSuitInfo(suit_rndbox7);
            CheckTheSuitInfo(suit_rndbox8);
            
            return thePropInfo;
        }
        private void CheckTheSuitInfo(int[] _theDes)
        {
           // Counted before the check, so a list with no positive ids still uses up its number.
           theSuitCount++;
           bool isHave = false;
           // This first call only tests for positive ids; the list is built again below, and that
           // second list is the one stored.
           GetTheSuitInfo(_theDes, ref isHave);
           if (isHave)
             {
                 TheSuitPropInfo pinfo = new TheSuitPropInfo();
                 pinfo.theSuitID = theSuitCount;
                 pinfo.Prop_ID=GetTheSuitInfo(_theDes,ref isHave);
                 thePropInfo.Add(pinfo);
                 isHave = false;
             }
        }
        /// <summary>
        /// Keeps the positive entries in their order, so [0, 5, -1, 7] gives [5, 7] and sets isHave
        /// true. A null array, an empty one or one with no positive entry gives null with isHave
        /// false.
        /// </summary>
        private List<int> GetTheSuitInfo(int[] _theDes,ref bool isHave)
        {
            List<int> arTheSuitId = new List<int>();
            if (_theDes != null)
            {
                if (_theDes.Length > 0)
                {
                    for (int i = 0; i < _theDes.Length; i++)
                    {
                        if (_theDes[i] > 0)
                        {
                            arTheSuitId.Add(_theDes[i]);
                        }

                    }
                    if (arTheSuitId.Count > 0)
                    {
                        isHave = true;
                        return arTheSuitId;
                    }
                    else
                    {
                        isHave = false;
                        return null;
                    }
                }
                else
                {
                    isHave = false;
                    return null;
                }
            }
            else
            {
                isHave = false;
                return null;
            }
        }
    }
}
