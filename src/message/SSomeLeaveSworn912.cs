/*
 * Defines a protobuf-net message with two required ints, roleId in field 1 and exitCode in field
 * 2. Both are written on every serialization.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SSomeLeaveSworn912")]
public class SSomeLeaveSworn912 : IExtensible
{
	private int _roleId;
	[ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
	public int roleId
	{
		get { return this._roleId; }
		set { this._roleId = value; }
	}
	/// <summary>
	/// The exit code is a plain varint, so a value of 0 is still sent as the tag 0x10 followed by
	/// 0x00.
	/// </summary>
	private int _exitCode;
	[ProtoMember(2, IsRequired=true, Name="exitCode", DataFormat=DataFormat.TwosComplement)]
	public int exitCode
	{
		get { return this._exitCode; }
		set { this._exitCode = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
