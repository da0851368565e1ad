/*
 * Defines a protobuf-net message with a required integer id in field 1 and a repeated list of
 * integers in field 2.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BOrganChangeParamsMsg107")]
	public partial class BOrganChangeParamsMsg107 : global::ProtoBuf.IExtensible
	{
		
		private int _organId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="organId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int organId
		{
			get { return _organId; }
			set { _organId = value; }
		}
		
		/// <summary>
		/// The list has no setter, so deserialization appends each field-2 entry to this existing
		/// list. IsPacked is not set, so each element is written as its own tagged varint, and an
		/// empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _mParams = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(2, Name="mParams", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> mParams
		{
			get { return _mParams; }
		}
			private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
