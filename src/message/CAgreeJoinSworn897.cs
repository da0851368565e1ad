/*
 * Defines a protobuf-net message with no fields, so the message type alone is its content; any
 * unknown fields read with it are held in the extension object and written back out.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="CAgreeJoinSworn897")]
public class CAgreeJoinSworn897 : IExtensible
{
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
