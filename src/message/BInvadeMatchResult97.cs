/*
 * Defines a protobuf-net message with four required members: a bool, two varint integers and a
 * string. Because every member is required, protobuf-net writes each one even when it is false or
 * zero. Unknown fields are kept in the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BInvadeMatchResult97")]
	public partial class BInvadeMatchResult97 : global::ProtoBuf.IExtensible
	{
		
		private bool _succ;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="succ", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool succ
		{
			get { return _succ; }
			set { _succ = value; }
		}
		
		private int _instanceId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int instanceId
		{
			get { return _instanceId; }
			set { _instanceId = value; }
		}
		
		/// <summary>
		/// Has no initializer, so it is null on a new instance until it is set or read from field
		/// 3.
		/// </summary>
		private string _ownTeamName;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="ownTeamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ownTeamName
		{
			get { return _ownTeamName; }
			set { _ownTeamName = value; }
		}
		
		private int _lastTime;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lastTime
		{
			get { return _lastTime; }
			set { _lastTime = value; }
		}
		/// <summary>
		/// Holds unknown fields. The explicit GetExtensionObject below creates it only when called
		/// with createIfMissing set to true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
