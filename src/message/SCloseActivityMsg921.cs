/*
 * Defines a protobuf-net message that carries only a list of int activity ids in field 1. The list
 * is never null and may be empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SCloseActivityMsg921")]
public class SCloseActivityMsg921 : IExtensible
{
	/// <summary>
	/// No IsPacked is set, so each id is written as its own tag and varint; ids 3 and 7 become 0x08
	/// 0x03 0x08 0x07. On read, values are appended to this list.
	/// </summary>
	private readonly List<int> _activityId = new List<int>();
	[ProtoMember(1, Name="activityId", DataFormat=DataFormat.TwosComplement)]
	public List<int> activityId
	{
		get { return this._activityId; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
