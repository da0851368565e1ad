/*
 * Defines a protobuf-net message with one int, reqType, sent as field 1. Because the field is
 * marked required, it is written on every serialization, even when its value is 0.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="CClickSwornUiButton895")]
public class CClickSwornUiButton895 : IExtensible
{
	private int _reqType;
	/// <summary>
	/// TwosComplement writes a plain varint, so reqType 5 takes one byte after the tag byte 0x08,
	/// but any negative value takes ten bytes.
	/// </summary>
	[ProtoMember(1, IsRequired=true, Name="reqType", DataFormat=DataFormat.TwosComplement)]
	public int reqType
	{
		get { return this._reqType; }
		set { this._reqType = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
