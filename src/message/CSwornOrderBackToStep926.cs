/*
 * Has no fields, so its messages carry only the unknown fields its extension store has kept from a
 * read.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"CSwornOrderBackToStep926")]
	public partial class CSwornOrderBackToStep926 : IExtensible
	{
		public CSwornOrderBackToStep926() {}
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
