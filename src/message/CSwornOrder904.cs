/*
 * Defines a protobuf-net message that pairs two required ints, roleId as field 1 and orderId as
 * field 2. Both are written on every serialization, even when they are zero.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="CSwornOrder904")]
public class CSwornOrder904 : IExtensible
{
	private int _roleId;
	[ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
	public int roleId
	{
		get { return this._roleId; }
		set { this._roleId = value; }
	}
	private int _orderId;
	/// <summary>
	/// The wire layout depends on the field numbers, not on property order, so the numbers must
	/// match on both ends; orderId 3 is encoded as tag 0x10 followed by 0x03.
	/// </summary>
	[ProtoMember(2, IsRequired=true, Name="orderId", DataFormat=DataFormat.TwosComplement)]
	public int orderId
	{
		get { return this._orderId; }
		set { this._orderId = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
