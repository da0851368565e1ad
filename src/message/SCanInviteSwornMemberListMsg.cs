/*
 * Defines a protobuf-net message that carries a list of CanInviteSwornMemberInfo entries, each a
 * nested message that joins a RoleSimpleInfo with an int state. The outer message has no scalar
 * fields. Each list element is written as its own field-1 submessage, and on read every submessage
 * is appended to the list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SCanInviteSwornMemberList901")]
public class SCanInviteSwornMemberList901 : IExtensible
{
	/// <summary>
	/// The list is readonly and created at construction, so the property is never null.
	/// protobuf-net adds decoded entries into this same instance, which means an empty list writes
	/// no bytes and reads back as empty.
	/// </summary>
	private readonly List<CanInviteSwornMemberInfo> _canInviteMemberList = new List<CanInviteSwornMemberInfo>();
	[ProtoMember(1, Name="canInviteMemberList", DataFormat=DataFormat.Default)]
	public List<CanInviteSwornMemberInfo> canInviteMemberList
	{
		get { return this._canInviteMemberList; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}

/// <summary>
/// This is the element type of the list above. Both of its fields are required and are written for
/// every entry.
/// </summary>
[Serializable, ProtoContract(Name="CanInviteSwornMemberInfo")]
public class CanInviteSwornMemberInfo : IExtensible
{
	private RoleSimpleInfo _roleSimpleInfo;
	[ProtoMember(1, IsRequired=true, Name="roleSimpleInfo", DataFormat=DataFormat.Default)]
	public RoleSimpleInfo roleSimpleInfo
	{
		get { return this._roleSimpleInfo; }
		set { this._roleSimpleInfo = value; }
	}
	/// <summary>
	/// State is a plain varint in field 2, so 1 is sent as 0x10 followed by 0x01.
	/// </summary>
	private int _state;
	[ProtoMember(2, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
	public int state
	{
		get { return this._state; }
		set { this._state = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
