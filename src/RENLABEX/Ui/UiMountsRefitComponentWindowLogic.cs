/*
 * Backs the refit-component window for a single mount hole. SetData accepts a hole only when it
 * holds a part, parses that part's para1 string into ConsumableMaterials entries and raises
 * EventUpDataDesigner. GetLastHoleInfo and GetNextHoleInfo step to the nearest lower or higher
 * hole id that holds a part and load it through SetData. Both then raise EventUpDataHoleDesigner
 * with that hole, or with null when none is found, and UiMountRefitLogic relays this event.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One parsed cost entry: an item base id and its count from the part's para1 string.
    /// </summary>
    public class ConsumableMaterials
    {
        public int ItemBaseId;
        public int Nember;
    }

	public class UiMountsRefitComponentWindowLogic: BomberUiLogicBase
	{
		const string const_strDesigner= "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitComponentWindow/ui_Mounts_RefitComponentWindow.prefab";
		public const string const_strPanle = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitComponentWindow/RefitComponentWindow_attributeModel.prefab";

		CMoudlePlay m_iMoudlePlay;

		public delegate void DelegateUpDataDesigner();
		public DelegateUpDataDesigner EventUpDataDesigner;

		public delegate void DelegateUpDataHoleDesigner( CMountHoleInfo aMountHoleInfo );
		public DelegateUpDataHoleDesigner EventUpDataHoleDesigner;

		public CMoudlePlay MoudlePlay 
		{
			get {return m_iMoudlePlay; }
		}

		public List<ConsumableMaterials> m_arrConsumableMaterials = new List<ConsumableMaterials>();
		public CMountHoleInfo m_aMountHoleInfo = null;
		private int nCurHoleId ;

        #region 外部接口
        public UiMountsRefitComponentWindowLogic(CMoudlePlay iMoudlePlay)
		{
			m_iMoudlePlay = iMoudlePlay;
		}

		public void SetData(CMountHoleInfo MountHoleInfo)
		{
			if (MountHoleInfo != null && MountHoleInfo.PartItem != null)
			{
				m_aMountHoleInfo = MountHoleInfo;
				// para1 is read as comma-separated "id:count" pairs; for example, "1001:2,1002:5"
				// becomes (1001, 2) and (1002, 5). Empty segments are dropped, but a segment
				// without a count or with non-numeric text throws.
				string [] aValues=m_aMountHoleInfo.PartItem.aModelData.para1.Split(",".ToCharArray(),System.StringSplitOptions.RemoveEmptyEntries);
				// The list is cleared only once a hole is accepted, so a null hole or a hole
				// without a part keeps the previous materials.
				m_arrConsumableMaterials.Clear();
				for ( int i =0;i < aValues.Length;i++)
				{
					string[] aConsumableMaterials=aValues[i].Split(":".ToCharArray(),System.StringSplitOptions.RemoveEmptyEntries);
					ConsumableMaterials m_ConsumableMaterials=new ConsumableMaterials();
					m_ConsumableMaterials.ItemBaseId=int.Parse(aConsumableMaterials[0]);
					m_ConsumableMaterials.Nember=int.Parse(aConsumableMaterials[1]);
					m_arrConsumableMaterials.Add(m_ConsumableMaterials);
				}
				if (EventUpDataDesigner != null)
				{
					EventUpDataDesigner();
				}
			}
		}
		#endregion

		#region 内部获取数据

		/// <summary>
		/// 获取自己的坐骑数据
		/// </summary>
		/// <returns></returns>
		public CMountHoleInfo GetHole(int nHoleId)
		{
			if (m_iMoudlePlay != null && m_iMoudlePlay.LogicMount != null && m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
			{
				return m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(nHoleId);
			}
			return null;
		}
		#endregion


		public override void Open()
		{
			AddNeedResources(const_strDesigner, TUiResourceType.EUi );
			AddNeedResources(const_strPanle, TUiResourceType.EPanel);    // 提前加载预制体，使用时得到的是克隆体
			base.Open();
		}

		/// <summary>
		/// Searches downward from slot nIndex-1 to slot 0, where slot k is hole id 15030000 + k.
		/// For example, nIndex 5 checks ids 15030004 down to 15030000 and returns the first one
		/// that holds a part.
		/// </summary>
		public CMountHoleInfo GetLeftHoleInfo(int nIndex)
		{
			if (m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part!=null)
			{
				for (int i = nIndex; i > 0; i--)
				{
					int id = 15030000 + i - 1;
					if (GetHole(id)!=null && GetHole(id).PartItem != null)
					{
						return m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(id);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Searches upward from slot nIndex+1 through slot 12. For example, nIndex 5 checks ids
		/// 15030006 up to 15030012 and returns the first one that holds a part.
		/// </summary>
		public CMountHoleInfo GetRightHoleInfo(int nIndex)
		{
 			if (m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
			{
				for (int i = nIndex; i < 12; i++)
				{
					int id = 15030000 + i + 1;
					if (GetHole(id) != null && GetHole(id).PartItem != null)
					{
						return m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(id);
					}
				}
			}
			return null;
		}

		public void GetLastHoleInfo()
		{
			if (m_aMountHoleInfo != null)
			{
				//根据孔位id获取所需要的数据
				int nId = m_aMountHoleInfo.HoleId - 15030000;
				if (GetLeftHoleInfo(nId) != null)
				{
					SetData(GetLeftHoleInfo(nId));
				}
				// Raised even when no lower hole was found, in which case it passes null and
				// m_aMountHoleInfo stays unchanged.
				if (EventUpDataHoleDesigner != null)
				{
					EventUpDataHoleDesigner(GetLeftHoleInfo(nId));
				}
			}
		}

		public void GetNextHoleInfo()
		{
			if (m_aMountHoleInfo != null)
			{
				//根据孔位id获取所需要的数据
				int nId = m_aMountHoleInfo.HoleId - 15030000;
				if (GetRightHoleInfo(nId) != null)
				{
					SetData(GetRightHoleInfo(nId));
				}
				// Like GetLastHoleInfo, this fires with null when no higher hole holds a part.
				if (EventUpDataHoleDesigner != null)
				{
					EventUpDataHoleDesigner(GetRightHoleInfo(nId));
				}
			}
		}

		public override void Close()
		{
			base.Close();
		}

		public override E_UIForType UIType()
		{
			return E_UIForType.UI_MountsRefitComponent;
		}
	}
}
