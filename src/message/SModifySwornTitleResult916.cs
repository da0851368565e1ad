/*
 * Defines a protobuf-net message that pairs a required int, resultCode, in field 1 with an
 * optional string, newTitle, in field 2. Only resultCode is guaranteed to be on the wire.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SModifySwornTitleResult916")]
public class SModifySwornTitleResult916 : IExtensible
{
	private int _resultCode;
	[ProtoMember(1, IsRequired=true, Name="resultCode", DataFormat=DataFormat.TwosComplement)]
	public int resultCode
	{
		get { return this._resultCode; }
		set { this._resultCode = value; }
	}
	/// <summary>
	/// The empty-string initializer matches the DefaultValue, so an empty newTitle is not written,
	/// and a reader that gets no field 2 keeps "" rather than null.
	/// </summary>
	private string _newTitle = "";
	[DefaultValue("")]
	[ProtoMember(2, IsRequired=false, Name="newTitle", DataFormat=DataFormat.Default)]
	public string newTitle
	{
		get { return this._newTitle; }
		set { this._newTitle = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
