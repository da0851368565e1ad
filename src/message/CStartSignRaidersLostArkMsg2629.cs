/*
 * Protobuf-net message with no fields of its own; only its extension object can carry data on the
 * wire.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"CStartSignRaidersLostArkMsg2629")]
	public class CStartSignRaidersLostArkMsg2629 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
