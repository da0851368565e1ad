/*
 * Defines a protobuf-net message with two required ints, reqType in field 1 and resultCode in
 * field 2. It has the same reqType field as CClickSwornUiButton895, and both ints are always
 * written.
 */
using System;
using ProtoBuf;

namespace message
{
[Serializable, ProtoContract(Name="SClickSwornUiButtonResult898")]
public class SClickSwornUiButtonResult898 : IExtensible
{
	/// <summary>
	/// This uses the same field number and encoding as reqType in CClickSwornUiButton895, so the
	/// value can be copied across unchanged.
	/// </summary>
	private int _reqType;
	[ProtoMember(1, IsRequired=true, Name="reqType", DataFormat=DataFormat.TwosComplement)]
	public int reqType
	{
		get { return this._reqType; }
		set { this._reqType = value; }
	}
	private int _resultCode;
	[ProtoMember(2, IsRequired=true, Name="resultCode", DataFormat=DataFormat.TwosComplement)]
	public int resultCode
	{
		get { return this._resultCode; }
		set { this._resultCode = value; }
	}
	private IExtension extensionObject;
	IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
		{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
}
}
