/*
 * Defines a protobuf-net message with one string, swornTitle, sent as length-delimited field 1.
 * Any unknown fields read with it are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="CConfirmSwornTitle909")]
public class CConfirmSwornTitle909 : IExtensible
{
	/// <summary>
	/// With no initializer, this stays null until it is assigned or filled by deserialization.
	/// </summary>
	private string _swornTitle;
	[ProtoMember(1, IsRequired=true, Name="swornTitle", DataFormat=DataFormat.Default)]
	public string swornTitle
	{
		get { return this._swornTitle; }
		set { this._swornTitle = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
