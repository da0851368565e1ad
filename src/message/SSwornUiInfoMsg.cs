/*
 * Defines two protobuf-net message types. SwornUiInfo holds a required title string and a list of
 * SwornMemberSimpleInfo entries. SwornMemberSimpleInfo describes one member with four required
 * fields and six optional ones. The optional fields are omitted from the wire when they equal
 * their defaults and read back as those defaults when absent, so a sender and receiver cannot tell
 * a 0 or "" that was sent from one that was left out. Unknown fields in either type are kept in
 * its extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SwornUiInfo")]
public class SwornUiInfo : IExtensible
{
	/// <summary>
	/// With no initializer, this stays null until it is assigned or read, even though it is
	/// required.
	/// </summary>
	private string _swornTitle;
	[ProtoMember(1, IsRequired=true, Name="swornTitle", DataFormat=DataFormat.Default)]
	public string swornTitle
	{
		get { return this._swornTitle; }
		set { this._swornTitle = value; }
	}
	/// <summary>
	/// The list is readonly and never null. Each member is written as its own field-2 submessage
	/// and appended on read.
	/// </summary>
	private readonly List<SwornMemberSimpleInfo> _swornMemInfo = new List<SwornMemberSimpleInfo>();
	[ProtoMember(2, Name="swornMemInfo", DataFormat=DataFormat.Default)]
	public List<SwornMemberSimpleInfo> swornMemInfo
	{
		get { return this._swornMemInfo; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}

/// <summary>
/// This element type is shared with SAddSomeOneToInviteUi900 and SDoSwornInviteUiInfo899, so
/// changing a field number here changes all three messages.
/// </summary>
[Serializable, ProtoContract(Name="SwornMemberSimpleInfo")]
public class SwornMemberSimpleInfo : IExtensible
{
	/// <summary>
	/// Fields 1 to 4 are required and are always written. Fields 5 to 10 are optional and rely on
	/// DefaultValue to be skipped.
	/// </summary>
	private int _roleId;
	[ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
	public int roleId
	{
		get { return this._roleId; }
		set { this._roleId = value; }
	}
	private string _roleName;
	[ProtoMember(2, IsRequired=true, Name="roleName", DataFormat=DataFormat.Default)]
	public string roleName
	{
		get { return this._roleName; }
		set { this._roleName = value; }
	}
	private int _roleSex;
	[ProtoMember(3, IsRequired=true, Name="roleSex", DataFormat=DataFormat.TwosComplement)]
	public int roleSex
	{
		get { return this._roleSex; }
		set { this._roleSex = value; }
	}
	private int _careerId;
	[ProtoMember(4, IsRequired=true, Name="careerId", DataFormat=DataFormat.TwosComplement)]
	public int careerId
	{
		get { return this._careerId; }
		set { this._careerId = value; }
	}
	/// <summary>
	/// A swornOrder of 0 equals the DefaultValue, so it is not written; a reader then sees 0 from
	/// the initializer. A value of 2 is written as tag 0x28 followed by 0x02.
	/// </summary>
	private int _swornOrder = default(int);
	[DefaultValue(default(int))]
	[ProtoMember(5, IsRequired=false, Name="swornOrder", DataFormat=DataFormat.TwosComplement)]
	public int swornOrder
	{
		get { return this._swornOrder; }
		set { this._swornOrder = value; }
	}
	private int _level = default(int);
	[DefaultValue(default(int))]
	[ProtoMember(6, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
	public int level
	{
		get { return this._level; }
		set { this._level = value; }
	}
	private int _peaklevel = default(int);
	[DefaultValue(default(int))]
	[ProtoMember(7, IsRequired=false, Name="peaklevel", DataFormat=DataFormat.TwosComplement)]
	public int peaklevel
	{
		get { return this._peaklevel; }
		set { this._peaklevel = value; }
	}
	/// <summary>
	/// The "" initializer and DefaultValue("") must stay equal. If they did not, an omitted title
	/// would read back as a value the sender never meant.
	/// </summary>
	private string _swornTitle = "";
	[DefaultValue("")]
	[ProtoMember(8, IsRequired=false, Name="swornTitle", DataFormat=DataFormat.Default)]
	public string swornTitle
	{
		get { return this._swornTitle; }
		set { this._swornTitle = value; }
	}
	/// <summary>
	/// This has no explicit initializer, but an int field starts at 0, which matches
	/// DefaultValue(default(int)), so an omitted field still reads as 0.
	/// </summary>
	private int _joinSwornSerialNum;
	[DefaultValue(default(int))]
	[ProtoMember(9, IsRequired=false, Name="joinSwornSerialNum", DataFormat=DataFormat.TwosComplement)]
	public int joinSwornSerialNum
	{
		get { return this._joinSwornSerialNum; }
		set { this._joinSwornSerialNum = value; }
	}
	/// <summary>
	/// Like joinSwornSerialNum, this depends on the implicit 0 to match its default. Field 10 is
	/// encoded with tag 0x50.
	/// </summary>
	private int _powerRankLevel;
	[DefaultValue(default(int))]
	[ProtoMember(10, IsRequired=false, Name="powerRankLevel", DataFormat=DataFormat.TwosComplement)]
	public int powerRankLevel
	{
		get { return this._powerRankLevel; }
		set { this._powerRankLevel = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
