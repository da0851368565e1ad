/*
 * Defines a protobuf-net message that pairs a required int, roleId, in field 1 with a required
 * string, titleName, in field 2. Both are written on every serialization.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SBroadCastSwornTitle911")]
public class SBroadCastSwornTitle911 : IExtensible
{
	private int _roleId;
	[ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
	public int roleId
	{
		get { return this._roleId; }
		set { this._roleId = value; }
	}
	/// <summary>
	/// With no initializer, this stays null until it is assigned or read; it is sent
	/// length-delimited with tag 0x12.
	/// </summary>
	private string _titleName;
	[ProtoMember(2, IsRequired=true, Name="titleName", DataFormat=DataFormat.Default)]
	public string titleName
	{
		get { return this._titleName; }
		set { this._titleName = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
