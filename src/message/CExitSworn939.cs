/*
 * Holds no fields of its own, so its serialised form carries nothing beyond any unknown fields
 * kept in its extension store.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"CExitSworn939")]
	public partial class CExitSworn939 : IExtensible
	{
		public CExitSworn939() {}
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
