/*
 * Defines a protobuf-net message with one required int, unionActiveId, sent as field 1 on every
 * serialization.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SUnionActiveEndMsg922")]
public class SUnionActiveEndMsg922 : IExtensible
{
	/// <summary>
	/// The value is written as a plain varint, so an id of 4 becomes 0x08 followed by 0x04.
	/// </summary>
	private int _unionActiveId;
	[ProtoMember(1, IsRequired=true, Name="unionActiveId", DataFormat=DataFormat.TwosComplement)]
	public int unionActiveId
	{
		get { return this._unionActiveId; }
		set { this._unionActiveId = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
