/*
 * Defines a protobuf-net message that wraps one SwornMemberSimpleInfo, serialized as a nested
 * length-delimited submessage in field 1.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SAddSomeOneToInviteUi900")]
public class SAddSomeOneToInviteUi900 : IExtensible
{
	/// <summary>
	/// This is null until it is assigned. The deserializer builds the nested object when field 1 is
	/// present in the data.
	/// </summary>
	private SwornMemberSimpleInfo _addMemberInfo;
	[ProtoMember(1, IsRequired=true, Name="addMemberInfo", DataFormat=DataFormat.Default)]
	public SwornMemberSimpleInfo addMemberInfo
	{
		get { return this._addMemberInfo; }
		set { this._addMemberInfo = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
