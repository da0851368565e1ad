/*
 * Defines a protobuf-net message that pairs a required int, updateType, in field 1 with a required
 * nested ExploreBossInfo in field 2.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SUpdateExploreBossInfoMsg920")]
public class SUpdateExploreBossInfoMsg920 : IExtensible
{
	private int _updateType;
	[ProtoMember(1, IsRequired=true, Name="updateType", DataFormat=DataFormat.TwosComplement)]
	public int updateType
	{
		get { return this._updateType; }
		set { this._updateType = value; }
	}
	/// <summary>
	/// This is null until it is assigned. When field 2 is present, the deserializer creates the
	/// nested object and fills it from that length-delimited submessage.
	/// </summary>
	private ExploreBossInfo _bossInfo;
	[ProtoMember(2, IsRequired=true, Name="bossInfo", DataFormat=DataFormat.Default)]
	public ExploreBossInfo bossInfo
	{
		get { return this._bossInfo; }
		set { this._bossInfo = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
