/*
 * Defines a protobuf-net message with the same wire shape as CSwornOrder904: roleId in field 1 and
 * orderId in field 2. Both are required ints and are always written.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SBroadCastSwornOrder906")]
public class SBroadCastSwornOrder906 : IExtensible
{
	private int _roleId;
	[ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
	public int roleId
	{
		get { return this._roleId; }
		set { this._roleId = value; }
	}
	/// <summary>
	/// Field numbers must stay aligned with the reading peer; orderId 2 is sent as tag 0x10
	/// followed by 0x02.
	/// </summary>
	private int _orderId;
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
