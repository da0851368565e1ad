/*
 * Groups equipment properties under a suit position. AddProp appends to a private list, and Props
 * returns a new array each time, so editing that array does not change the list.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
	public  class CEquipItemPropSuit : CEquipItemPropInfo
	{
		int nSuitPosId;
		public int SuitPos
		{
			set{ nSuitPosId = value;}
			get{ return nSuitPosId;}
		}

		public CEquipItemPropInfo[] Props
		{
			get{return ltProps.ToArray();}
		}

		public void AddProp(CEquipItemPropInfo aProp)
		{
			ltProps.Add (aProp);
		}

		List<CEquipItemPropInfo> ltProps = new List<CEquipItemPropInfo>();
        public CEquipItemPropSuit() : base()
        {

        }
	}
}
