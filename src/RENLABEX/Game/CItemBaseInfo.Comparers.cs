/*
 * Orders items. Comparer ranks them by descending type, subtype, quality and model id, then puts
 * bound before unbound. ComparerCelled applies it to the Meta item behind each cell, and null
 * arguments compare as equal.
 */
using System.Collections.Generic;
using RENLABEX.Data;
namespace RENLABEX.Game
{
	public class ComparerCelled : IComparer<CItemBaseCell>
	{
		public static ComparerCelled Instance = new ComparerCelled();
		private static Comparer CompareInstance = new Comparer();
		
		public int Compare (CItemBaseCell x, CItemBaseCell y)
		{
			if (CompareInstance == null)
			{
				return 0;	
			}
			
			if (x == null || y == null)
			{
				return 0;
			}
			
			return CompareInstance.Compare (x.Meta, y.Meta);
		}
	}
	
	public class Comparer : IComparer<CItemBaseInfo>
	{
		public static Comparer Instance = new Comparer ();

		#region IComparer implementation

		/// <summary>
		/// A negative result puts x first, so larger values lead: type 3 comes before type 1. Two
		/// bound or two unbound items of the same model tie.
		/// </summary>
		public int Compare (CItemBaseInfo x, CItemBaseInfo y)
		{
			if(x != null && y != null)
			{
				if (x == y)
				{
					return 0;
				}
				
			    if (x.nType > y.nType)
				{
					return -1;	
				}
				else if (x.nType < y.nType)
				{
					return 1;	
				}
				
			    if (x.nSubType > y.nSubType)
				{
					return -1;	
				}
				else if (x.nSubType < y.nSubType)
				{
					return 1;	
				}
				
		        if (x.nQuality > y.nQuality)
				{
					return -1;	
				}
				else if (x.nQuality < y.nQuality)
				{
					return 1;	
				}
				
				if (x.nModelId > y.nModelId)
				{
					return -1;	
				}
				else if (x.nModelId < y.nModelId)
				{
					return 1;
				}
				
				if (x.bIsBind == true && y.bIsBind == true)
				{
					return 0;	
				}
				else if (x.bIsBind == true)
				{
					return -1;	
				}
				else if (y.bIsBind == true)
				{
					return 1;
				}	
				
				return 0;
			}
			
			return 0;
			
		}
		#endregion
	}

}
