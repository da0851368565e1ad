/*
 * Defines a protobuf-net message with two required ints, resultCode in field 1 and OrderPosition
 * in field 2. Both are always written, even when zero.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SSwornOrderResult905")]
public class SSwornOrderResult905 : IExtensible
{
	private int _resultCode;
	[ProtoMember(1, IsRequired=true, Name="resultCode", DataFormat=DataFormat.TwosComplement)]
	public int resultCode
	{
		get { return this._resultCode; }
		set { this._resultCode = value; }
	}
	/// <summary>
	/// Unlike its neighbours, this wire name starts with a capital letter. That name is carried in
	/// the contract, but encoding depends only on field number 2.
	/// </summary>
	private int _OrderPosition;
	[ProtoMember(2, IsRequired=true, Name="OrderPosition", DataFormat=DataFormat.TwosComplement)]
	public int OrderPosition
	{
		get { return this._OrderPosition; }
		set { this._OrderPosition = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
