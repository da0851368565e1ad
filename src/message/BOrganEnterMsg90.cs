/*
 * Defines a protobuf-net message with twenty-six fields. These are required integers, a required
 * Vector3Msg position, optional scalars and strings, and four repeated lists holding ints,
 * PropPairMsg and BuffInfo. Required members are written on every serialize. Optional members are
 * written only when they differ from their DefaultValue, so a reader sees zero, false, empty or
 * null for anything left out. Each list has a getter only, so deserialization adds entries into
 * the lists created here, and unknown fields are kept in the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BOrganEnterMsg90")]
	public partial class BOrganEnterMsg90 : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Plain varint, so negative values cost ten bytes each.
		/// </summary>
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private int _modelId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int modelId
		{
			get { return _modelId; }
			set { _modelId = value; }
		}
		
		/// <summary>
		/// Required, but it has no initializer, so it is null until it is assigned or read from
		/// field 3.
		/// </summary>
		private message.Vector3Msg _curPos;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public message.Vector3Msg curPos
		{
			get { return _curPos; }
			set { _curPos = value; }
		}
		
		/// <summary>
		/// FixedSize stores the float as four raw bytes. A zero matches the DefaultValue and is
		/// left out.
		/// </summary>
		private float _dir = default(float);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float dir
		{
			get { return _dir; }
			set { _dir = value; }
		}
		
		private int _currState;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int currState
		{
			get { return _currState; }
			set { _currState = value; }
		}
		
		private int _campId;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int campId
		{
			get { return _campId; }
			set { _campId = value; }
		}
		
		private int _bornType;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="bornType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bornType
		{
			get { return _bornType; }
			set { _bornType = value; }
		}
		
		/// <summary>
		/// Both the initializer and the DefaultValue are null, so a null position is simply not
		/// written and reads back as null.
		/// </summary>
		private message.Vector2Msg _bornEffectStartPos = null;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="bornEffectStartPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public message.Vector2Msg bornEffectStartPos
		{
			get { return _bornEffectStartPos; }
			set { _bornEffectStartPos = value; }
		}
		
		/// <summary>
		/// The empty initializer matches the DefaultValue, so an empty name never reaches the wire.
		/// </summary>
		private string _bornActionName = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="bornActionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string bornActionName
		{
			get { return _bornActionName; }
			set { _bornActionName = value; }
		}
		
		private int _pathEffectId = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="pathEffectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pathEffectId
		{
			get { return _pathEffectId; }
			set { _pathEffectId = value; }
		}
		
		/// <summary>
		/// Getter-only repeated field 11, written unpacked with one tagged varint per element. An
		/// empty list adds no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _mParams = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(11, Name="mParams", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> mParams
		{
			get { return _mParams; }
		}
			
		/// <summary>
		/// Field numbers set the wire order, not source order. Field 12 is required and comes after
		/// the repeated field 11.
		/// </summary>
		private int _subState;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="subState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int subState
		{
			get { return _subState; }
			set { _subState = value; }
		}
		
		/// <summary>
		/// Optional. A zero is omitted when writing and restored as zero when reading.
		/// </summary>
		private int _decryptParam = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="decryptParam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int decryptParam
		{
			get { return _decryptParam; }
			set { _decryptParam = value; }
		}
		
		/// <summary>
		/// Field 14 is one of four consecutive required integers (14 to 17). Each is written even
		/// when zero.
		/// </summary>
		private int _belongType;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name="belongType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int belongType
		{
			get { return _belongType; }
			set { _belongType = value; }
		}
		
		private int _belongvalue;
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name="belongvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int belongvalue
		{
			get { return _belongvalue; }
			set { _belongvalue = value; }
		}
		
		private int _useType;
		[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name="useType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int useType
		{
			get { return _useType; }
			set { _useType = value; }
		}
		
		private int _useValue;
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name="useValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int useValue
		{
			get { return _useValue; }
			set { _useValue = value; }
		}
		
		/// <summary>
		/// Each PropPairMsg is written as a separate length-prefixed entry under tag 18. The
		/// deserializer adds entries into this list rather than replacing it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<message.PropPairMsg> _props = new global::System.Collections.Generic.List<message.PropPairMsg>();
		[global::ProtoBuf.ProtoMember(18, Name="props", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<message.PropPairMsg> props
		{
			get { return _props; }
		}
			
		private int _activeJade = default(int);
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="activeJade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int activeJade
		{
			get { return _activeJade; }
			set { _activeJade = value; }
		}
		
		/// <summary>
		/// Unpacked repeated integers under tag 20, filled in place on read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _normalJade = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(20, Name="normalJade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> normalJade
		{
			get { return _normalJade; }
		}
			
		/// <summary>
		/// The default is false and matches the DefaultValue, so only a true value is written. A
		/// missing field 21 reads as false.
		/// </summary>
		private bool _isVisible = default(bool);
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="isVisible", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isVisible
		{
			get { return _isVisible; }
			set { _isVisible = value; }
		}
		
		/// <summary>
		/// Optional varint. A level of zero is omitted.
		/// </summary>
		private int _level = default(int);
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		
		private int _battleRelation = default(int);
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleRelation
		{
			get { return _battleRelation; }
			set { _battleRelation = value; }
		}
		
		/// <summary>
		/// Optional string that is left out while it is empty.
		/// </summary>
		private string _belongName = "";
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name="belongName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string belongName
		{
			get { return _belongName; }
			set { _belongName = value; }
		}
		
		/// <summary>
		/// Like isVisible, only true is written, and absence reads as false.
		/// </summary>
		private bool _fight = default(bool);
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name="fight", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool fight
		{
			get { return _fight; }
			set { _fight = value; }
		}
		
		/// <summary>
		/// Getter-only repeated BuffInfo list under tag 26. Each entry is length-prefixed, and an
		/// empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<message.BuffInfo> _buffs = new global::System.Collections.Generic.List<message.BuffInfo>();
		[global::ProtoBuf.ProtoMember(26, Name="buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<message.BuffInfo> buffs
		{
			get { return _buffs; }
		}
			/// <summary>
			/// Holds unknown fields met during deserialization, so they can be written out again.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
