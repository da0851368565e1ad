/*
 * Defines a protobuf-net message with one string, newTitle, sent as length-delimited field 1. Any
 * unknown fields read with it are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="CModifySwornTitle915")]
public class CModifySwornTitle915 : IExtensible
{
	/// <summary>
	/// With no initializer, this stays null until it is assigned or read from the wire.
	/// </summary>
	private string _newTitle;
	[ProtoMember(1, IsRequired=true, Name="newTitle", DataFormat=DataFormat.Default)]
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
