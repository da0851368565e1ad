/*
 * Defines protobuf-net data contracts for mount-related messages. Each class stores plain fields,
 * binds each one to a fixed protobuf tag through ProtoMember, and exposes it as a get/set property
 * that the serializer reads and writes. Classes nest inside one another: SSendMountInfoMsg522
 * carries repeated MountInfo, MountHoleInfo and MountRideItemUseInfo entries; MountHoleInfo and
 * several result messages embed a MountEquipInfo; BUpdateMountStateMsg530 embeds a MountStateInfo.
 * Members marked IsRequired are always written. An optional member whose value equals its
 * DefaultValue is left off the wire and keeps its field initializer on read. Each class also keeps
 * an IExtension so that fields with undeclared tags survive a read-and-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    /// <summary>
    /// Aggregate mount message with four required ints at tags 1 to 4, three repeated lists at tags
    /// 5, 8 and 9, required ride values at 6 and 7, and optional values at tags 10 to 15. Every tag
    /// here is at most 15, so each field key fits in one byte: tag 15 with the varint wire type
    /// gives (15 &lt;&lt; 3) | 0 = 120, which is below 128.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendMountInfoMsg522")]
    public class SSendMountInfoMsg522 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 is required and uses TwosComplement, so it is written as a plain varint even when
        /// zero. For example, gradeId = 3 goes out as the bytes 08 03, while any negative value
        /// takes ten bytes because it is sign-extended to 64 bits.
        /// </summary>
        private int _gradeId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gradeId
        {
            get { return _gradeId; }
            set { _gradeId = value; }
        }
        private int _levelId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"levelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int levelId
        {
            get { return _levelId; }
            set { _levelId = value; }
        }
        /// <summary>
        /// The binary encoding carries only the tag number 3, never the property name, so the C#
        /// name can change without affecting bytes on the wire as long as the tag stays 3.
        /// </summary>
        private int _levelVaue;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"levelVaue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int levelVaue
        {
            get { return _levelVaue; }
            set { _levelVaue = value; }
        }
        private int _currMountId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currMountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currMountId
        {
            get { return _currMountId; }
            set { _currMountId = value; }
        }
        /// <summary>
        /// A repeated field with no setter: the initializer creates the list once, so it is never
        /// null, and the deserializer appends decoded MountInfo items to it. Reading into an
        /// instance that already holds items adds to them instead of replacing them. Each item is
        /// written as its own length-delimited record under key (5 &lt;&lt; 3) | 2 = 42, and an
        /// empty list writes nothing at all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MountInfo> _mountInfos = new global::System.Collections.Generic.List<MountInfo>();
        [global::ProtoBuf.ProtoMember(5, Name=@"mountInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MountInfo> mountInfos
        {
            get { return _mountInfos; }
        }
        private int _rideLevelId;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rideLevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rideLevelId
        {
            get { return _rideLevelId; }
            set { _rideLevelId = value; }
        }
        private int _rideLevelValue;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"rideLevelValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rideLevelValue
        {
            get { return _rideLevelValue; }
            set { _rideLevelValue = value; }
        }
        /// <summary>
        /// Same pattern as mountInfos, at tag 8: a readonly, always non-null list that
        /// deserialization appends MountHoleInfo entries to, each under key (8 &lt;&lt; 3) | 2 =
        /// 66.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MountHoleInfo> _holeInfos = new global::System.Collections.Generic.List<MountHoleInfo>();
        [global::ProtoBuf.ProtoMember(8, Name=@"holeInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MountHoleInfo> holeInfos
        {
            get { return _holeInfos; }
        }
        
        /// <summary>
        /// Tag 9 list of MountRideItemUseInfo, filled the same append-only way. The element type's
        /// own contract decides how each record's body is encoded.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MountRideItemUseInfo> _itemUseInfo = new global::System.Collections.Generic.List<MountRideItemUseInfo>();
        [global::ProtoBuf.ProtoMember(9, Name=@"itemUseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MountRideItemUseInfo> itemUseInfo
        {
            get { return _itemUseInfo; }
        }
  
        /// <summary>
        /// First optional member. IsRequired is false and DefaultValue(false) matches the
        /// initializer, so false is never written and an absent tag reads back as false. A receiver
        /// therefore cannot tell an explicit false from an omitted field.
        /// </summary>
        private bool _isOnMount = false;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"isOnMount", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isOnMount
        {
            get { return _isOnMount; }
            set { _isOnMount = value; }
        }
        /// <summary>
        /// Tags 11 to 15 follow the isOnMount pattern for ints: zero is skipped on write. A payload
        /// lacking these tags still decodes, with zero in each of them.
        /// </summary>
        private int _bless = default(int);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"bless", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bless
		{
		  get { return _bless; }
		  set { _bless = value; }
		}
		private int _spriteGradeId = default(int);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"spriteGradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int spriteGradeId
		{
		  get { return _spriteGradeId; }
		  set { _spriteGradeId = value; }
		}
		private int _spriteLevelId = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"spriteLevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int spriteLevelId
		{
		  get { return _spriteLevelId; }
		  set { _spriteLevelId = value; }
		}
		private int _spriteLevelVaue = default(int);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"spriteLevelVaue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int spriteLevelVaue
		{
		  get { return _spriteLevelVaue; }
		  set { _spriteLevelVaue = value; }
		}
		private int _spriteBless = default(int);
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"spriteBless", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int spriteBless
		{
		  get { return _spriteBless; }
		  set { _spriteBless = value; }
		}
        /// <summary>
        /// Holds data for tags this contract does not declare. protobuf-net fills it while reading
        /// unknown fields and writes it back on serialize, so those fields survive a round trip.
        /// The explicit interface method creates the storage only when createIfMissing is true;
        /// otherwise it returns whatever is stored, which may be null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Per-mount entry inside SSendMountInfoMsg522.mountInfos: a required id and open flag, plus an
    /// optional limitRemoveTime that is dropped from the wire when zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MountInfo")]
    public class MountInfo : global::ProtoBuf.IExtensible
    {
        private int _mountId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mountId
        {
            get { return _mountId; }
            set { _mountId = value; }
        }
        private bool _isOpen;
        /// <summary>
        /// A bool with DataFormat.Default is encoded as a varint 0 or 1. Because this field is
        /// required, false is still sent, as the bytes 10 00 for tag 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }
        /// <summary>
        /// Optional; a sender that never set it and one that set zero produce the same bytes, and
        /// both read back as zero.
        /// </summary>
        private int _limitRemoveTime = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"limitRemoveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int limitRemoveTime
        {
            get { return _limitRemoveTime; }
            set { _limitRemoveTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    
    /// <summary>
    /// Entry inside SSendMountInfoMsg522.holeInfos. Unlike MountInfo, its isOpen is an int, so it
    /// travels as a TwosComplement varint and any integer can arrive there, not only 0 or 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MountHoleInfo")]
	public class MountHoleInfo : global::ProtoBuf.IExtensible
	{

		private int _holeId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int holeId
		{
			get { return _holeId; }
			set { _holeId = value; }
		}

		private int _isOpen;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int isOpen
		{
			get { return _isOpen; }
			set { _isOpen = value; }
		}
		
		/// <summary>
		/// Optional nested message at tag 3. It stays null from the initializer, and also when a
		/// payload lacks the tag. When set, it is written as a length-delimited record, so readers
		/// of this class need a null check before touching its members.
		/// </summary>
		private MountEquipInfo _mountEquip = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MountEquipInfo mountEquip
		{
			get { return _mountEquip; }
			set { _mountEquip = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
    
    /// <summary>
    /// Carries the same two ride values that SSendMountInfoMsg522 holds at tags 6 and 7, but here
    /// under tags 1 and 2. Tag numbers are therefore not shared between the two contracts.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateMountRideValueMsg523")]
	public class SUpdateMountRideValueMsg523 : global::ProtoBuf.IExtensible
	{

		private int _rideLevelId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rideLevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rideLevelId
		{
			get { return _rideLevelId; }
			set { _rideLevelId = value; }
		}

		private int _rideLevelValue;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rideLevelValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rideLevelValue
		{
			get { return _rideLevelValue; }
			set { _rideLevelValue = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
    
    /// <summary>
    /// Two optional ints follow a required mountId, and zero in either is not written. A minimal
    /// message is just the id: for example, mountId = 7 encodes as 08 07.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddMountMsg524")]
	public class SAddMountMsg524 : global::ProtoBuf.IExtensible
	{

		private int _mountId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mountId
		{
			get { return _mountId; }
			set { _mountId = value; }
		}
		
		/// <summary>
		/// limitRemoveTime sits at tag 2 here but at tag 3 in MountInfo; each contract numbers its
		/// own fields independently.
		/// </summary>
		private int _limitRemoveTime = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"limitRemoveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int limitRemoveTime
		{
			get { return _limitRemoveTime; }
			set { _limitRemoveTime = value; }
		}
		private int _mountSource = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mountSource", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mountSource
		{
			get { return _mountSource; }
			set { _mountSource = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// A single required id at tag 1. Even mountId = 0 is written, as the bytes 08 00, because
	/// IsRequired forces output.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRemoveMountMsg525")]
	public class SRemoveMountMsg525 : global::ProtoBuf.IExtensible
	{

		private int _mountId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mountId
		{
			get { return _mountId; }
			set { _mountId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Same one-field layout as SRemoveMountMsg525, so the two encode identically for the same id.
	/// Only the contract type the reader picks tells them apart.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseThisMountMsg526")]
	public class CUseThisMountMsg526 : global::ProtoBuf.IExtensible
	{

		private int _mountId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mountId
		{
			get { return _mountId; }
			set { _mountId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Required bool result at tag 1, then mountId at tag 2. For result = true and mountId = 5, the
	/// body is 08 01 10 05.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseThisMountMsg527")]
	public class SUseThisMountMsg527 : global::ProtoBuf.IExtensible
	{

		private bool _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		
		private int _mountId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mountId
		{
			get { return _mountId; }
			set { _mountId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Its only field is optional, so a message with otherSpriteId left at zero serializes to zero
	/// bytes. An empty payload decodes to an instance holding zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRideOrNoMountMsg528")]
	public class CRideOrNoMountMsg528 : global::ProtoBuf.IExtensible
	{

		private int _otherSpriteId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"otherSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int otherSpriteId
		{
			get { return _otherSpriteId; }
			set { _otherSpriteId = value; }
		}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// isRide is an int sent as a required varint at tag 1, so a value of zero is still written, as
    /// 08 00.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRideOrNoMountMsg529")]
	public class SRideOrNoMountMsg529 : global::ProtoBuf.IExtensible
	{

		private int _isRide;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isRide", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int isRide
		{
			get { return _isRide; }
			set { _isRide = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Nested record embedded in BUpdateMountStateMsg530. All three ints are required and therefore
	/// always written, even when zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MountStateInfo")]
	public class MountStateInfo : global::ProtoBuf.IExtensible
	{

		private int _dirverId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dirverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dirverId
		{
			get { return _dirverId; }
			set { _dirverId = value; }
		}
		
		private int _mountId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mountId
		{
			get { return _mountId; }
			set { _mountId = value; }
		}

		private int _postionIndex;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"postionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int postionIndex
		{
			get { return _postionIndex; }
			set { _postionIndex = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Pairs a spriteId with a nested MountStateInfo, which is written length-delimited under key
	/// (2 &lt;&lt; 3) | 2 = 18. The field starts null, so a fresh instance carries no state until
	/// mountState is assigned.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateMountStateMsg530")]
	public class BUpdateMountStateMsg530 : global::ProtoBuf.IExtensible
	{

		private int _spriteId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		
		private MountStateInfo _mountState = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mountState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MountStateInfo mountState
		{
			get { return _mountState; }
			set { _mountState = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpgradeMountLevelMsg531")]
	public class CUpgradeMountLevelMsg531 : global::ProtoBuf.IExtensible
	{

		/// <summary>
		/// Optional flag with no initializer. The bool default false matches DefaultValue(false),
		/// so false is omitted, and an empty payload reads back as false.
		/// </summary>
		private bool _isAutoBuy;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isAutoBuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool isAutoBuy
		{
			get { return _isAutoBuy; }
			set { _isAutoBuy = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Result message: required result and currStarId, followed by three optional ints at tags 3 to
	/// 5 that are dropped when zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpgradeMountResultMsg532")]
	public class SUpgradeMountResultMsg532 : global::ProtoBuf.IExtensible
	{

		private bool _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		
		private int _currStarId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currStarId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int currStarId
		{
			get { return _currStarId; }
			set { _currStarId = value; }
		}
		
		private int _currlevelExp = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currlevelExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int currlevelExp
		{
			get { return _currlevelExp; }
			set { _currlevelExp = value; }
		}
		private int _currGradeId = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"currGradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int currGradeId
		{
			get { return _currGradeId; }
			set { _currGradeId = value; }
		}
		private int _currBless = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"currBless", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int currBless
		{
			get { return _currBless; }
			set { _currBless = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Request naming a hole, with an optional item id and bag type. Only putType and holeId are
	/// required.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPutOnOffMountEquipMsg533")]
	public class CPutOnOffMountEquipMsg533 : global::ProtoBuf.IExtensible
	{

		private int _putType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"putType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int putType
		{
			get { return _putType; }
			set { _putType = value; }
		}
		
		private int _holeId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int holeId
		{
			get { return _holeId; }
			set { _holeId = value; }
		}
		
		/// <summary>
		/// The initializer equals the DefaultValue, so a value equal to it is skipped on write, and
		/// a payload without tag 3 leaves the initializer in place. Any other string is written
		/// length-delimited as UTF-8.
		/// </summary>
		private string _equipItemId = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"equipItemId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string equipItemId
		{
			get { return _equipItemId; }
			set { _equipItemId = value; }
		}
		private int _bagType = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bagType
		{
			get { return _bagType; }
			set { _bagType = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Response pairing putType and result with an optional MountEquipInfo and holeId. The nested
	/// equip stays null when tag 3 is absent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPutOnOffMountResultMsg534")]
	public class SPutOnOffMountResultMsg534 : global::ProtoBuf.IExtensible
	{

		private int _putType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"putType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int putType
		{
			get { return _putType; }
			set { _putType = value; }
		}
		
		private bool _result;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		
		private MountEquipInfo _mountEquip = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MountEquipInfo mountEquip
		{
			get { return _mountEquip; }
			set { _mountEquip = value; }
		}
		
		/// <summary>
		/// holeId is optional at tag 4 here, while CPutOnOffMountEquipMsg533 requires it at tag 2,
		/// so the request and the response use different tag numbers for it.
		/// </summary>
		private int _holeId = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int holeId
		{
			get { return _holeId; }
			set { _holeId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// equipItemId is required yet has no initializer, so a new instance holds null there until it
	/// is assigned. holeId and mountPlanItemId are optional and skipped when zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReformMountEquipMsg535")]
	public class CReformMountEquipMsg535 : global::ProtoBuf.IExtensible
	{

		private int _reformType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"reformType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int reformType
		{
			get { return _reformType; }
			set { _reformType = value; }
		}
		
		private string _equipItemId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equipItemId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string equipItemId
		{
			get { return _equipItemId; }
			set { _equipItemId = value; }
		}
		
		private int _holeId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int holeId
		{
			get { return _holeId; }
			set { _holeId = value; }
		}
		private int _mountPlanItemId = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mountPlanItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mountPlanItemId
		{
			get { return _mountPlanItemId; }
			set { _mountPlanItemId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Optional nested equip at tag 2 and optional holeId at tag 3. With result = false and neither
	/// optional field set, the whole body is just 08 00.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReformMountEquipResultMsg536")]
	public class SReformMountEquipResultMsg536 : global::ProtoBuf.IExtensible
	{

		private bool _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		
		private MountEquipInfo _mountEquip = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MountEquipInfo mountEquip
		{
			get { return _mountEquip; }
			set { _mountEquip = value; }
		}
		
		private int _holeId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int holeId
		{
			get { return _holeId; }
			set { _holeId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Here mountEquip is required and has no initializer, so a new instance holds null until it is
	/// assigned. addType is optional and omitted when zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddMountEquipMsg537")]
	public class SAddMountEquipMsg537 : global::ProtoBuf.IExtensible
	{

		private MountEquipInfo _mountEquip;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MountEquipInfo mountEquip
		{
			get { return _mountEquip; }
			set { _mountEquip = value; }
		}
		
		private int _addType = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int addType
		{
			get { return _addType; }
			set { _addType = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
