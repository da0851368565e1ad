/*
 * Holds a mount spirit stone hole's id, open flag and inlaid part, and calls the single
 * EventUpdate callback, if assigned, whenever the open flag or the part is set, even to an
 * unchanged value.
 */
using RENLABEX.Data;
using message;

namespace RENLABEX.Game
{
	/// <summary>
	/// 坐骑灵石孔信息
	/// </summary>
	public class CMountSpiritStoneHoleInfo
	{
		/// <summary>
		/// The -1 default is always replaced by the constructor argument.
		/// </summary>
		private int m_nHoleId = -1;
		public int HoleId
		{
			get { return m_nHoleId; }
		}

		private bool m_bOpen = false;
		public bool Open
		{
			get { return m_bOpen; }
			set
			{
				m_bOpen = value;
				if (EventUpdate != null)
				{
					EventUpdate();
				}
			}
		}

		private CMountSpiritStonePartItemInfo m_aPartItem = null;
		public CMountSpiritStonePartItemInfo PartItem
		{
			get { return m_aPartItem; }
		}

		public CMountSpiritStoneHoleInfo(int nHoleId)
		{
			m_nHoleId = nHoleId;
		}

		///<summary>
		///  灵石镶嵌至孔值不发生变化
		/// </summary>
		public void SetPart(CMountSpiritStonePartItemInfo aPartItem)
		{
			m_aPartItem = aPartItem;
			if (EventUpdate != null)
			{
				EventUpdate();
			}
		}

		public delegate void DelegateUpdate();
		public DelegateUpdate EventUpdate = null;
	}
}
