/*
 * Defines a protobuf-net message with two required strings, groupName and invitedRoleName, and a
 * required int, swornState, as fields 1 to 3. Every field is written on each serialization, and
 * unknown fields read with the message are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SBeInviteJoinSworn896")]
public class SBeInviteJoinSworn896 : IExtensible
{
	private string _groupName;
	[ProtoMember(1, IsRequired=true, Name="groupName", DataFormat=DataFormat.Default)]
	public string groupName
	{
		get { return this._groupName; }
		set { this._groupName = value; }
	}
	/// <summary>
	/// This is sent as length-delimited field 2, with tag byte 0x12, after groupName.
	/// </summary>
	private string _invitedRoleName;
	[ProtoMember(2, IsRequired=true, Name="invitedRoleName", DataFormat=DataFormat.Default)]
	public string invitedRoleName
	{
		get { return this._invitedRoleName; }
		set { this._invitedRoleName = value; }
	}
	/// <summary>
	/// This is written as a plain varint, so a negative state costs ten bytes.
	/// </summary>
	private int _swornState;
	[ProtoMember(3, IsRequired=true, Name="swornState", DataFormat=DataFormat.TwosComplement)]
	public int swornState
	{
		get { return this._swornState; }
		set { this._swornState = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
