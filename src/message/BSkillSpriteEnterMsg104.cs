/*
 * Defines a protobuf-net message with seventeen fields. Fields 1 to 15 are required and are
 * written on every serialize, and fields 16 and 17 are optional and are omitted while they equal
 * their defaults. Integers use plain varints and the three floats use four-byte fixed encoding.
 * The two Vector2Msg positions and the action name have no initializers, so a new instance holds
 * null in those members until they are assigned or read.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BSkillSpriteEnterMsg104")]
	public partial class BSkillSpriteEnterMsg104 : global::ProtoBuf.IExtensible
	{
		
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
		
		private int _campId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int campId
		{
			get { return _campId; }
			set { _campId = value; }
		}
		
		/// <summary>
		/// Required Vector2Msg in field 4. It is null until assigned because there is no
		/// initializer.
		/// </summary>
		private message.Vector2Msg _currPos;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="currPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public message.Vector2Msg currPos
		{
			get { return _currPos; }
			set { _currPos = value; }
		}
		
		/// <summary>
		/// Required and FixedSize, so the direction always takes four bytes, even at 0.0. In
		/// BOrganEnterMsg90 the same name is optional.
		/// </summary>
		private float _dir;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float dir
		{
			get { return _dir; }
			set { _dir = value; }
		}
		
		private int _ownerId;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="ownerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ownerId
		{
			get { return _ownerId; }
			set { _ownerId = value; }
		}
		
		/// <summary>
		/// Required four-byte float. A speed of zero is still written.
		/// </summary>
		private float _moveSpeed;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="moveSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float moveSpeed
		{
			get { return _moveSpeed; }
			set { _moveSpeed = value; }
		}
		
		private int _moveType;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="moveType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int moveType
		{
			get { return _moveType; }
			set { _moveType = value; }
		}
		
		/// <summary>
		/// Plain varint integer. A negative value would cost ten bytes.
		/// </summary>
		private int _bornTime;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="bornTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bornTime
		{
			get { return _bornTime; }
			set { _bornTime = value; }
		}
		
		private int _bornType;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name="bornType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bornType
		{
			get { return _bornType; }
			set { _bornType = value; }
		}
		
		/// <summary>
		/// Required message field with no initializer, so it is null on a new instance.
		/// </summary>
		private message.Vector2Msg _bornStartPos;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="bornStartPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public message.Vector2Msg bornStartPos
		{
			get { return _bornStartPos; }
			set { _bornStartPos = value; }
		}
		
		/// <summary>
		/// Required string with no initializer, unlike the optional string in field 16, so it
		/// starts null rather than empty.
		/// </summary>
		private string _bornActionName;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="bornActionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string bornActionName
		{
			get { return _bornActionName; }
			set { _bornActionName = value; }
		}
		
		private int _bornEffectId;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name="bornEffectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bornEffectId
		{
			get { return _bornEffectId; }
			set { _bornEffectId = value; }
		}
		
		private int _currState;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name="currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int currState
		{
			get { return _currState; }
			set { _currState = value; }
		}
		
		/// <summary>
		/// The third required FixedSize float, written as four bytes every time.
		/// </summary>
		private float _acceleration;
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name="acceleration", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float acceleration
		{
			get { return _acceleration; }
			set { _acceleration = value; }
		}
		
		/// <summary>
		/// Optional. The empty initializer matches the DefaultValue, so an empty mount point is
		/// left out.
		/// </summary>
		private string _mountPoint = "";
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="mountPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mountPoint
		{
			get { return _mountPoint; }
			set { _mountPoint = value; }
		}
		
		/// <summary>
		/// Optional varint. Zero is omitted when writing and assumed when field 17 is absent.
		/// </summary>
		private int _createrId = default(int);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="createrId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int createrId
		{
			get { return _createrId; }
			set { _createrId = value; }
		}
		/// <summary>
		/// Created only when GetExtensionObject is called with createIfMissing true. It keeps
		/// fields this contract does not declare.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
