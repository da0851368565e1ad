/*
 * Defines a protobuf-net message with one required int, resultCode, sent as field 1 on every
 * serialization, even when it is 0.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SApplyJoinSwornResult918")]
public class SApplyJoinSwornResult918 : IExtensible
{
	/// <summary>
	/// A resultCode of 0 still costs two bytes on the wire, the tag 0x08 and the value 0x00.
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
