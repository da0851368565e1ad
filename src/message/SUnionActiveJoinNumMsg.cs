/*
 * Defines two protobuf-net message types. SUnionActiveJoinNumMsg919 carries a list of
 * UnionActiveJoinNum entries, and each entry pairs a required activeId with a required num count.
 * Entries travel as repeated nested submessages in field 1 and are appended on read, so the same
 * activeId can appear more than once if the sender writes it twice.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SUnionActiveJoinNumMsg919")]
public class SUnionActiveJoinNumMsg919 : IExtensible
{
	/// <summary>
	/// The list is readonly and never null. An empty list writes nothing, and reading appends to
	/// this same instance.
	/// </summary>
	private readonly List<UnionActiveJoinNum> _unionActiveJoinNum = new List<UnionActiveJoinNum>();
	[ProtoMember(1, Name="unionActiveJoinNum", DataFormat=DataFormat.Default)]
	public List<UnionActiveJoinNum> unionActiveJoinNum
	{
		get { return this._unionActiveJoinNum; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}

/// <summary>
/// Both fields of each entry are required, so every entry always carries two tag/value pairs.
/// </summary>
[Serializable, ProtoContract(Name="UnionActiveJoinNum")]
public class UnionActiveJoinNum : IExtensible
{
	private int _activeId;
	[ProtoMember(1, IsRequired=true, Name="activeId", DataFormat=DataFormat.TwosComplement)]
	public int activeId
	{
		get { return this._activeId; }
		set { this._activeId = value; }
	}
	/// <summary>
	/// A num of 12 is encoded as tag 0x10 followed by 0x0C. Negative counts would take ten bytes.
	/// </summary>
	private int _num;
	[ProtoMember(2, IsRequired=true, Name="num", DataFormat=DataFormat.TwosComplement)]
	public int num
	{
		get { return this._num; }
		set { this._num = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
