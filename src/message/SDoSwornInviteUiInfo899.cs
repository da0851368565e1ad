/*
 * Defines a protobuf-net message that carries only a list of SwornMemberSimpleInfo entries in
 * field 1, each one a nested submessage.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SDoSwornInviteUiInfo899")]
public class SDoSwornInviteUiInfo899 : IExtensible
{
	/// <summary>
	/// The list is readonly and never null. Each entry is written as its own length-delimited field
	/// 1 and appended on read, so zero entries produce no bytes.
	/// </summary>
	private readonly List<SwornMemberSimpleInfo> _agreeMemList = new List<SwornMemberSimpleInfo>();
	[ProtoMember(1, Name="agreeMemList", DataFormat=DataFormat.Default)]
	public List<SwornMemberSimpleInfo> agreeMemList
	{
		get { return this._agreeMemList; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
