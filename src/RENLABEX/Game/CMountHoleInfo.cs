/*
 * Holds a mount hole's id, open flag and fitted part, and calls the single EventUpdate callback,
 * if one is assigned, whenever the open flag or the part is set, even to the same value; SetPart
 * with null clears the part.
 */
using message;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
	public class CMountHoleInfo
	{
		public delegate void DelegateUpdate();
		private int m_nHoleId;
		private bool m_bOpen;

		public int HoleId
		{
			get { return m_nHoleId; }
		}

		private CMountPartItemInfo m_aPartItem;

		public CMountPartItemInfo PartItem
		{
			get { return m_aPartItem; }
		}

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

		public DelegateUpdate EventUpdate;

		public CMountHoleInfo(int nHoleId)
		{
			m_nHoleId = nHoleId;
		}

		public void SetPart(CMountPartItemInfo aPartItem)
		{
			m_aPartItem = aPartItem;
			if (EventUpdate != null)
			{
				EventUpdate();
			}
		}
	}
}
