/*
 * Defines a protobuf-net message with two required integers, status in field 1 and remainTime in
 * field 2. Both are always serialized as varints, zero included, and unknown fields are kept for
 * round-tripping.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SInstanceStateInfoMsg109")]
	public partial class SInstanceStateInfoMsg109 : global::ProtoBuf.IExtensible
	{
		
		private int _status;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		
		/// <summary>
		/// Plain varint with no zigzag step. A negative remaining time would take ten bytes on the
		/// wire.
		/// </summary>
		private int _remainTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int remainTime
		{
			get { return _remainTime; }
			set { _remainTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
