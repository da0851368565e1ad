/*
 * Client model of one eight-diagram equipment piece built from its server message. It copies the
 * id, brand model, strengthen level and power, and wraps each of the three property lists in
 * CEquipItemPropInfo entries. UpDateEightDiagramEquipInfo replaces these from a newer message,
 * IsSame matches pieces by strUid, and Clone copies the object with fresh property lists.
 */
using System.Collections.Generic;
namespace RENLABEX.Game
{
	public class CEightDiagramEquipInfo : CItemBaseInfo
	{
		private int m_nGS = 0;			
		
		private int m_brandModelId = 0; 
		
		private int m_strengthenLevel = 0; 
		
		public int GS {get{return m_nGS;} }
		public int BrandModelId{ get{ return m_brandModelId;}	}
		public int StrengthenLevel{get{ return m_strengthenLevel;} }
		
		private List<CEquipItemPropInfo> m_ltPropBase = new List<CEquipItemPropInfo>();		
		private List<CEquipItemPropInfo> m_ltPropAdd = new List<CEquipItemPropInfo>();	    
		private List<CEquipItemPropInfo> m_ltPropReBuild = new List<CEquipItemPropInfo>();  	
		
		public List<CEquipItemPropInfo> ltPropBase {get { return m_ltPropBase;} }
		public List<CEquipItemPropInfo> ltPropAdd {get { return m_ltPropAdd;}}
		public List<CEquipItemPropInfo> ltPropReBuild {get { return m_ltPropReBuild;}}
		
		
		/// <summary>
		/// nCount is fixed at 1 and nExpireTime at -1. isBind counts as bound only when it equals
		/// 1, and the last base argument is passed as 0.
		/// </summary>
		public CEightDiagramEquipInfo(message.EightDiagramEquipInfo eightDiagramEquip)
			: base(eightDiagramEquip.itemModelId, eightDiagramEquip.isBind == 1 ? true : false, 
			       		eightDiagramEquip.itemType, eightDiagramEquip.subType, 
			       		eightDiagramEquip.quality, 0)
		{						
			nExpireTime = -1;
			nCount = 1;
			
		
			strUid = eightDiagramEquip.equipId;	
			m_brandModelId = eightDiagramEquip.brandModelId;
			m_strengthenLevel = eightDiagramEquip.strengthenLevel;
			m_nGS = eightDiagramEquip.equipPower;
			
			if (eightDiagramEquip.baseProps != null)
			{
				for (int i = 0; i < eightDiagramEquip.baseProps.Count; ++i)
				{
					CEquipItemPropInfo propBase = new CEquipItemPropInfo(eightDiagramEquip.baseProps[i], 0);
					m_ltPropBase.Add(propBase);
				}
			}
			
			if (eightDiagramEquip.addProps != null)
			{
				for (int i = 0; i < eightDiagramEquip.addProps.Count; ++i)
				{
					CEquipItemPropInfo propAdd = new CEquipItemPropInfo(eightDiagramEquip.addProps[i], 0);
					m_ltPropAdd.Add(propAdd);
				}
			}
			
			if (eightDiagramEquip.reBuildProps != null) 
			{
				for (int i = 0; i < eightDiagramEquip.reBuildProps.Count; ++i)
				{
					CEquipItemPropInfo propReBuild = new CEquipItemPropInfo(eightDiagramEquip.reBuildProps[i], 0);
					m_ltPropReBuild.Add(propReBuild);
				}
			}	
			
		}		
		
		/// <summary>
		/// Clears and refills the three lists and refreshes brand, level and power, but keeps
		/// strUid and the base fields from construction; a null list in the message leaves that
		/// list empty.
		/// </summary>
		public void UpDateEightDiagramEquipInfo (message.EightDiagramEquipInfo eightDiagramEquip)
		{
			m_ltPropBase.Clear();
			m_ltPropAdd.Clear();
			m_ltPropReBuild.Clear();
			
			m_brandModelId = eightDiagramEquip.brandModelId;
			m_strengthenLevel = eightDiagramEquip.strengthenLevel;
			m_nGS = eightDiagramEquip.equipPower;
			
			if (eightDiagramEquip.baseProps != null)
			{
				for (int i = 0; i < eightDiagramEquip.baseProps.Count; ++i)
				{
					CEquipItemPropInfo propBase = new CEquipItemPropInfo(eightDiagramEquip.baseProps[i], 0);
					m_ltPropBase.Add(propBase);
				}
			}
			
			if (eightDiagramEquip.addProps != null)
			{
				for (int i = 0; i < eightDiagramEquip.addProps.Count; ++i)
				{
					CEquipItemPropInfo propAdd = new CEquipItemPropInfo(eightDiagramEquip.addProps[i], 0);
					m_ltPropAdd.Add(propAdd);
				}
			}
			
			if (eightDiagramEquip.reBuildProps != null) 
			{
				for (int i = 0; i < eightDiagramEquip.reBuildProps.Count; ++i)
				{
					CEquipItemPropInfo propReBuild = new CEquipItemPropInfo(eightDiagramEquip.reBuildProps[i], 0);
					m_ltPropReBuild.Add(propReBuild);
				}
			}	
		}
		
		/// <summary>
		/// Bare instance; every base field is zero or false until the caller copies
		/// values in.
		/// </summary>
		public CEightDiagramEquipInfo(string strId)
			: base(0, false, 0, 0, 0, 0)
		{
			strUid = strId;
		}
		
		// 实现基类的纯虚方法
		public override ItemType GetItemType()
		{
			return ItemType.EightDiagramEquip;
		}
		
		public override string GetName()
		{
			if (aModelData != null && aModelData.name != null)
			{
				return aModelData.name;				
			}
			
			return "";
		}
		
		/// <summary>
		/// Pieces match by strUid alone, so AddItem merges two infos with the same uid into one
		/// entry.
		/// </summary>
		public override bool IsSame(CItemBaseInfo aCheck)
		{
			if (aCheck != null 
			    && aCheck.GetItemType() == ItemType.EightDiagramEquip
			    && aCheck is CEightDiagramEquipInfo
			    && (aCheck as CEightDiagramEquipInfo).strUid == strUid)
			{
				return true;
			}
			
			return false;
		}
		
		// 克隆本对象
		public CEightDiagramEquipInfo Clone()
		{
			// 克隆基本属性
			CEightDiagramEquipInfo ret = (CEightDiagramEquipInfo)this.MemberwiseClone();
			// MemberwiseClone copies the list references, so fresh lists are assigned first;
			// otherwise CloneList would add into the very list it reads.
			ret.m_ltPropBase = new List<CEquipItemPropInfo>();
			ret.m_ltPropAdd = new List<CEquipItemPropInfo>();
			ret.m_ltPropReBuild = new List<CEquipItemPropInfo>();
				
			ret.m_nGS = this.m_nGS;
			ret.m_brandModelId = this.m_brandModelId;
			ret.m_strengthenLevel = this.m_strengthenLevel;
				
			// 克隆各个属性
			ret.CloneList(this.ltPropBase, ret.ltPropBase);
			ret.CloneList(this.ltPropAdd, ret.ltPropAdd);
			ret.CloneList(this.ltPropReBuild, ret.ltPropReBuild);
				
			return ret;
		}
		
		/// <summary>
		/// Appends a GetClone copy of each entry of src to tar, in order.
		/// </summary>
		private void CloneList(List<CEquipItemPropInfo> src, List<CEquipItemPropInfo> tar)
		{
			for (int i=0; i<src.Count; ++i)
			{
				tar.Add(src[i].GetClone());
			}
		}	
		
	}
}
