/*
 * Defines a protobuf-net message with a required bool (field 1) and a required integer (field 2).
 * Both are serialized every time, whatever their values, and unrecognised fields are kept in the
 * extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SEnterInstanceResultMsg103")]
	public partial class SEnterInstanceResultMsg103 : global::ProtoBuf.IExtensible
	{
		
		private bool _success;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		
		/// <summary>
		/// Required varint, so it is written even when success is true and the value is zero.
		/// Readers get both fields in every message.
		/// </summary>
		private int _failReason;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="failReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int failReason
		{
			get { return _failReason; }
			set { _failReason = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
