/*
 * Defines a protobuf-net message with four fields. The map id (field 1) and the Vector2Msg
 * position (field 2) are required, so they are written on every serialize. The integer in field 3
 * and the string in field 4 are optional and are left off the wire while they equal their declared
 * defaults. Any unknown fields met while reading are held in the extension object, so they can be
 * written out again.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BChangeSceneMsg93")]
	public partial class BChangeSceneMsg93 : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Encoded as a varint with no zigzag step, so a negative id takes ten bytes on the wire.
		/// </summary>
		private int _newMapId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="newMapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int newMapId
		{
			get { return _newMapId; }
			set { _newMapId = value; }
		}
		
		/// <summary>
		/// Has no initializer, so it stays null on a new instance until a caller sets it or the
		/// deserializer reads field 2.
		/// </summary>
		private message.Vector2Msg _pos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public message.Vector2Msg pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		
		/// <summary>
		/// The DefaultValue matches the initializer, so a zero here is skipped when writing, and an
		/// absent field 3 reads back as zero.
		/// </summary>
		private int _loadingId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="loadingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int loadingId
		{
			get { return _loadingId; }
			set { _loadingId = value; }
		}
		
		/// <summary>
		/// Starts as an empty string that matches its DefaultValue, so an empty txt is never
		/// written.
		/// </summary>
		private string _txt = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="txt", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string txt
		{
			get { return _txt; }
			set { _txt = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
