/*
 * Defines a protobuf-net message with no fields, so the message type alone is its content; any
 * unknown fields read with it are kept for re-serialization.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="CStartSworn902")]
public class CStartSworn902 : IExtensible
{
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
