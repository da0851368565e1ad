/*
 * Defines a protobuf-net message with one required int, failCode, sent as field 1 on every
 * serialization.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SSwornFail913")]
public class SSwornFail913 : IExtensible
{
	/// <summary>
	/// The value is written as a plain varint, so a negative code takes ten bytes on the wire.
	/// </summary>
	private int _failCode;
	[ProtoMember(1, IsRequired=true, Name="failCode", DataFormat=DataFormat.TwosComplement)]
	public int failCode
	{
		get { return this._failCode; }
		set { this._failCode = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
