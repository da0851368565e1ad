/*
 * Protobuf-net message with no fields; an instance serializes to zero bytes unless its extension
 * object holds unknown fields.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"CMultiplyActiveDay2622")]
	public class CMultiplyActiveDay2622 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
