// Stand-in of the fastJSON library: the serialisation settings the game passes to JSON.ToJSON.
using System;
using System.Collections.Generic;

namespace fastJSON
{
	public sealed class JSONParameters
	{
		/// <summary>Members carrying one of these attribute types are left out of the output.</summary>
		public List<Type> IgnoreAttributes = new List<Type>();
	}
}
