/*
 * Defines a protobuf-net message with one required int, resultCode, sent as field 1 on every
 * serialization, even when it is 0.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SStartSwornResult903")]
public class SStartSwornResult903 : IExtensible
{
	/// <summary>
	/// Since the field is required, a 0 is still encoded as tag 0x08 followed by 0x00 rather than
	/// being dropped.
	/// </summary>
	private int _resultCode;
	[ProtoMember(1, IsRequired=true, Name="resultCode", DataFormat=DataFormat.TwosComplement)]
	public int resultCode
	{
		get { return this._resultCode; }
		set { this._resultCode = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
