/*
 * Defines a protobuf-net message with a required integer map id in field 1 and a required
 * Vector2Msg position in field 2. Both are part of every serialized instance, and unknown fields
 * are kept in the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="STeamLeaderPosMsg89")]
	public partial class STeamLeaderPosMsg89 : global::ProtoBuf.IExtensible
	{
		
		private int _mapId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mapId
		{
			get { return _mapId; }
			set { _mapId = value; }
		}
		
		/// <summary>
		/// Has no initializer, so it is null on a new instance until it is assigned or read from
		/// field 2.
		/// </summary>
		private message.Vector2Msg _currPos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="currPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public message.Vector2Msg currPos
		{
			get { return _currPos; }
			set { _currPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
