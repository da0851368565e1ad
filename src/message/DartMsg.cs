/*
 * Declares protobuf-net message contracts that are exchanged over the network. Each is a plain
 * class whose public properties are bound to numbered protobuf fields by ProtoMember attributes,
 * and the classes hold no logic beyond storing values. Required members are always written.
 * Optional members with a DefaultValue are skipped when they equal that default, and list members
 * are filled through their getters. Every class implements IExtensible, so fields with unknown tag
 * numbers are kept in lazily created extension storage and written back on re-serialization. Some
 * messages nest others, such as HeadRankEntryInfo inside SHeadRankLoginPushInfoMsg1040 and
 * TaskAwardInfo inside STaskAwardCountMsg1063.
 */
namespace message
{
	using System;
	using ProtoBuf;
	using System.Collections.Generic;
	using System.ComponentModel;
	
	/// <summary>
	/// Tag numbers identify fields on the wire, not property or contract names. Renaming a property
	/// keeps old bytes readable, but renumbering or retyping a tag breaks every peer that uses the
	/// old layout.
	/// </summary>
	[Serializable, ProtoContract(Name=@"STheDartEndRewardMsg1031")]
	public class STheDartEndRewardMsg1031 : IExtensible
	{
		public STheDartEndRewardMsg1031() {}
		
		private bool _result;
		/// <summary>
		/// IsRequired = true makes the bool written even when false, so a reader always sees an
		/// explicit value. Tag 1 with the varint wire type gives key byte 0x08, followed by 0x00 or
		/// 0x01.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private int _dartCarModelId;
		[ProtoMember(2, IsRequired = true, Name=@"dartCarModelId", DataFormat = DataFormat.TwosComplement)]
		public int dartCarModelId
		{
			get { return _dartCarModelId; }
			set { _dartCarModelId = value; }
		}
		private int _dartTimes;
		/// <summary>
		/// Worked encoding: dartTimes = 3 under tag 3 becomes key (3 &lt;&lt; 3) | 0 = 24 (0x18),
		/// followed by the varint byte 0x03.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"dartTimes", DataFormat = DataFormat.TwosComplement)]
		public int dartTimes
		{
			get { return _dartTimes; }
			set { _dartTimes = value; }
		}
		private bool _hasReward;
		[ProtoMember(4, IsRequired = true, Name=@"hasReward", DataFormat = DataFormat.Default)]
		public bool hasReward
		{
			get { return _hasReward; }
			set { _hasReward = value; }
		}
		/// <summary>
		/// Stays null until protobuf-net requests it with createIfMissing true, which happens when
		/// unrecognised fields arrive. It then holds their raw data so they are emitted again when
		/// this instance is serialized.
		/// </summary>
		private IExtension extensionObject;
		
		/// <summary>
		/// Delegates to Extensible.GetExtensionObject, which creates the storage on demand and
		/// stores it back through the ref parameter. With createIfMissing false it returns the
		/// current value, which may be null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SPathfindingDartCarResultMsg1032")]
	public class SPathfindingDartCarResultMsg1032 : IExtensible
	{
		public SPathfindingDartCarResultMsg1032() {}
		
		/// <summary>
		/// TwosComplement is the plain varint int32 encoding. Small non-negative ids take one or
		/// two bytes, while any negative value is sign-extended and takes ten bytes.
		/// </summary>
		private int _worldId;
		[ProtoMember(1, IsRequired = true, Name=@"worldId", DataFormat = DataFormat.TwosComplement)]
		public int worldId
		{
			get { return _worldId; }
			set { _worldId = value; }
		}
		private Vector2Msg _position;
		/// <summary>
		/// Nested message: tag 2 with the length-delimited wire type gives key (2 &lt;&lt; 3) | 2 =
		/// 18 (0x12), followed by the byte length of the Vector2Msg body and then the body. The
		/// backing field has no initializer, so it is null until assigned.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
		public Vector2Msg position
		{
			get { return _position; }
			set { _position = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// In this file it is the element type of the headRankEntryInfo list. Each entry is written as
	/// its own length-prefixed sub-message carrying three required ints.
	/// </summary>
	[Serializable, ProtoContract(Name=@"HeadRankEntryInfo")]
	public class HeadRankEntryInfo : IExtensible
	{
		public HeadRankEntryInfo() {}
		
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _id;
		[ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _time;
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SHeadRankLoginPushInfoMsg1040")]
	public class SHeadRankLoginPushInfoMsg1040 : IExtensible
	{
		public SHeadRankLoginPushInfoMsg1040() {}

		/// <summary>
		/// Readonly and initialised, so the list is never null. protobuf-net has no setter to call
		/// and adds each decoded entry to this instance through the getter. An empty list writes no
		/// bytes, and a reader then sees an empty list rather than null.
		/// </summary>
		private readonly List<HeadRankEntryInfo> _headRankEntryInfo = new List<HeadRankEntryInfo>();
		/// <summary>
		/// No IsRequired here, because a repeated field has no single presence. Each element is
		/// encoded separately as field 1 (key 0x0A), which keeps element order, but no count is
		/// stored.
		/// </summary>
		[ProtoMember(1, Name=@"headRankEntryInfo", DataFormat = DataFormat.Default)]
		public List<HeadRankEntryInfo> headRankEntryInfo
		{
			get { return _headRankEntryInfo; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SHeadRankInfoMsg1041")]
	public class SHeadRankInfoMsg1041 : IExtensible
	{
		public SHeadRankInfoMsg1041() {}
		
		/// <summary>
		/// All four ranks are required ints, each written even when 0, so every encoded instance
		/// carries tags 1 to 4.
		/// </summary>
		private int _powerRank;
		[ProtoMember(1, IsRequired = true, Name=@"powerRank", DataFormat = DataFormat.TwosComplement)]
		public int powerRank
		{
			get { return _powerRank; }
			set { _powerRank = value; }
		}
		private int _compassRank;
		[ProtoMember(2, IsRequired = true, Name=@"compassRank", DataFormat = DataFormat.TwosComplement)]
		public int compassRank
		{
			get { return _compassRank; }
			set { _compassRank = value; }
		}
		private int _amuletRank;
		[ProtoMember(3, IsRequired = true, Name=@"amuletRank", DataFormat = DataFormat.TwosComplement)]
		public int amuletRank
		{
			get { return _amuletRank; }
			set { _amuletRank = value; }
		}
		private int _geomanticRank;
		[ProtoMember(4, IsRequired = true, Name=@"geomanticRank", DataFormat = DataFormat.TwosComplement)]
		public int geomanticRank
		{
			get { return _geomanticRank; }
			set { _geomanticRank = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CHeadRankUpLevelMsg1051")]
	public class CHeadRankUpLevelMsg1051 : IExtensible
	{
		public CHeadRankUpLevelMsg1051() {}
		
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Tags 1 and 2 match CHeadRankUpLevelMsg1051 in number and type, so bytes of either decode
	/// cleanly as the other's first two fields. This class adds a required bool at tag 3.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SHeadRankUpLevelMsg1052")]
	public class SHeadRankUpLevelMsg1052 : IExtensible
	{
		public SHeadRankUpLevelMsg1052() {}
		
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _level;
		[ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private bool _result;
		[ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"STheDartFailMsg1053")]
	public class STheDartFailMsg1053 : IExtensible
	{
		public STheDartFailMsg1053() {}
		
		private int _type;
		/// <summary>
		/// The only field is a required int. For example, type = 1 encodes as the two bytes 0x08
		/// 0x01.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CRandomDartCarMsg1054")]
	public class CRandomDartCarMsg1054 : IExtensible
	{
		public CRandomDartCarMsg1054() {}
		
		/// <summary>
		/// Optional with DefaultValue false. protobuf-net skips writing it when false, and a reader
		/// that finds tag 1 absent leaves false, so absent and false cannot be told apart. Setting
		/// true writes 0x08 0x01.
		/// </summary>
		private bool _useItem = default(bool);
		[ProtoMember(1, IsRequired = false, Name=@"useItem", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool useItem
		{
			get { return _useItem; }
			set { _useItem = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// All three fields are required. An instance with every count at 0 is still written as three
	/// key/value pairs, six bytes in total: 0x08 0x00 0x10 0x00 0x18 0x00.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SRandomDartCarResultMsg1055")]
	public class SRandomDartCarResultMsg1055 : IExtensible
	{
		public SRandomDartCarResultMsg1055() {}
		
		private int _dartCarModelId;
		[ProtoMember(1, IsRequired = true, Name=@"dartCarModelId", DataFormat = DataFormat.TwosComplement)]
		public int dartCarModelId
		{
			get { return _dartCarModelId; }
			set { _dartCarModelId = value; }
		}
		private int _freeUpdareTimes;
		[ProtoMember(2, IsRequired = true, Name=@"freeUpdareTimes", DataFormat = DataFormat.TwosComplement)]
		public int freeUpdareTimes
		{
			get { return _freeUpdareTimes; }
			set { _freeUpdareTimes = value; }
		}
		private int _costMoneyTimes;
		[ProtoMember(3, IsRequired = true, Name=@"costMoneyTimes", DataFormat = DataFormat.TwosComplement)]
		public int costMoneyTimes
		{
			get { return _costMoneyTimes; }
			set { _costMoneyTimes = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CCancelFollowMsg1056")]
	public class CCancelFollowMsg1056 : IExtensible
	{
		public CCancelFollowMsg1056() {}
		
		private bool _followState;
		[ProtoMember(1, IsRequired = true, Name=@"followState", DataFormat = DataFormat.Default)]
		public bool followState
		{
			get { return _followState; }
			set { _followState = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries the same single required bool under tag 1 as CCancelFollowMsg1056. For equal values
	/// the two encodings are byte-identical, and the bytes alone do not tell the classes apart.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SCancelFollowMsgMsg1057")]
	public class SCancelFollowMsgMsg1057 : IExtensible
	{
		public SCancelFollowMsgMsg1057() {}
		
		private bool _followState;
		[ProtoMember(1, IsRequired = true, Name=@"followState", DataFormat = DataFormat.Default)]
		public bool followState
		{
			get { return _followState; }
			set { _followState = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SDartCarHelpMsg1058")]
	public class SDartCarHelpMsg1058 : IExtensible
	{
		public SDartCarHelpMsg1058() {}
		
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private string _roleName;
		/// <summary>
		/// Required string with no initializer, so it is null until assigned. Strings are written
		/// length-prefixed as UTF-8 under key 0x12, and the length counts bytes, so multibyte
		/// characters make it longer than the character count.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"roleName", DataFormat = DataFormat.Default)]
		public string roleName
		{
			get { return _roleName; }
			set { _roleName = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SOnlineAdvenTureOrderInfo1059")]
	public class SOnlineAdvenTureOrderInfo1059 : IExtensible
	{
		public SOnlineAdvenTureOrderInfo1059() {}
		
		private bool _isHadOrder;
		/// <summary>
		/// isHadOrder and reconOrder are independent fields. Nothing in this class keeps them
		/// consistent, so a reader may receive true with no order or an order with false.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"isHadOrder", DataFormat = DataFormat.Default)]
		public bool isHadOrder
		{
			get { return _isHadOrder; }
			set { _isHadOrder = value; }
		}
		private AdvenTureSupportOrder _reconOrder = default(AdvenTureSupportOrder);
		/// <summary>
		/// Optional nested message defaulting to null. A null value writes nothing for tag 2, and a
		/// reader that finds tag 2 absent leaves it null, so consumers need a null check before
		/// use.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"reconOrder", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public AdvenTureSupportOrder reconOrder
		{
			get { return _reconOrder; }
			set { _reconOrder = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CGoToHelpDartCarMsg1060")]
	public class CGoToHelpDartCarMsg1060 : IExtensible
	{
		public CGoToHelpDartCarMsg1060() {}
		
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SDartTargetPosMsg1061")]
	public class SDartTargetPosMsg1061 : IExtensible
	{
		public SDartTargetPosMsg1061() {}
		
		private int _worldId;
		[ProtoMember(1, IsRequired = true, Name=@"worldId", DataFormat = DataFormat.TwosComplement)]
		public int worldId
		{
			get { return _worldId; }
			set { _worldId = value; }
		}
		private Vector2Msg _position;
		[ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
		public Vector2Msg position
		{
			get { return _position; }
			set { _position = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Has no members besides the extension storage. With no retained unknown fields it serializes
	/// to zero bytes, so all of its information lies in which type the receiver decodes.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SGrabDartSuccessMsg1062")]
	public class SGrabDartSuccessMsg1062 : IExtensible
	{
		public SGrabDartSuccessMsg1062() {}
		
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"STaskAwardCountMsg1063")]
	public class STaskAwardCountMsg1063 : IExtensible
	{
		public STaskAwardCountMsg1063() {}
		
		private int _taskType;
		[ProtoMember(1, IsRequired = true, Name=@"taskType", DataFormat = DataFormat.TwosComplement)]
		public int taskType
		{
			get { return _taskType; }
			set { _taskType = value; }
		}
		private int _taskId;
		[ProtoMember(2, IsRequired = true, Name=@"taskId", DataFormat = DataFormat.TwosComplement)]
		public int taskId
		{
			get { return _taskId; }
			set { _taskId = value; }
		}
		private int _TaskFinishCount;
		/// <summary>
		/// The property name as it stands is also the Name in the attribute. Decoding depends only
		/// on tag 3, not on the name's spelling.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"TaskFinishCount", DataFormat = DataFormat.TwosComplement)]
		public int TaskFinishCount
		{
			get { return _TaskFinishCount; }
			set { _TaskFinishCount = value; }
		}
		private TaskAwardInfo _awardInfo = default(TaskAwardInfo);
		/// <summary>
		/// Optional nested TaskAwardInfo. Null is omitted on write and left null on read. An
		/// assigned but empty TaskAwardInfo is still written as key 0x22 with length 0, so the
		/// reader then gets a non-null object whose pair list is empty.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"awardInfo", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public TaskAwardInfo awardInfo
		{
			get { return _awardInfo; }
			set { _awardInfo = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"TaskAwardInfo")]
	public class TaskAwardInfo : IExtensible
	{
		public TaskAwardInfo() {}

		/// <summary>
		/// Same readonly-list pattern as headRankEntryInfo. Decoded PropPairMsg entries are
		/// appended to this list, which is never null, and an empty list writes nothing for tag 1.
		/// </summary>
		private readonly List<PropPairMsg> _pair = new List<PropPairMsg>();
		[ProtoMember(1, Name=@"pair", DataFormat = DataFormat.Default)]
		public List<PropPairMsg> pair
		{
			get { return _pair; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CGetRoleInfoMsg1064")]
	public class CGetRoleInfoMsg1064 : IExtensible
	{
		public CGetRoleInfoMsg1064() {}
		
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Fields 1 to 4 are required and always written. Fields 5 to 11 are optional and only appear
	/// when they differ from their defaults.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SSendRoleInfoMsg1065")]
	public class SSendRoleInfoMsg1065 : IExtensible
	{
		public SSendRoleInfoMsg1065() {}
		
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private string _name;
		[ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _sex;
		[ProtoMember(3, IsRequired = true, Name=@"sex", DataFormat = DataFormat.TwosComplement)]
		public int sex
		{
			get { return _sex; }
			set { _sex = value; }
		}
		private int _ownerCareer;
		[ProtoMember(4, IsRequired = true, Name=@"ownerCareer", DataFormat = DataFormat.TwosComplement)]
		public int ownerCareer
		{
			get { return _ownerCareer; }
			set { _ownerCareer = value; }
		}
		private int _ownerPower = default(int);
		/// <summary>
		/// Optional int defaulting to 0. A zero value is not written, so a reader cannot
		/// distinguish an actual 0 from an omitted field. Negative values are written and take ten
		/// bytes each.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name=@"ownerPower", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int ownerPower
		{
			get { return _ownerPower; }
			set { _ownerPower = value; }
		}
		private string _unionName = "";
		/// <summary>
		/// Defaults to the empty string rather than null. An empty name is omitted on write, and a
		/// reader that finds tag 6 absent keeps the initializer's empty string.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private int _level = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _peakLevel = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"peakLevel", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int peakLevel
		{
			get { return _peakLevel; }
			set { _peakLevel = value; }
		}
		private int _camp = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"camp", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int camp
		{
			get { return _camp; }
			set { _camp = value; }
		}
		private int _title = default(int);
		/// <summary>
		/// Keys for tags 1 to 15 fit in one byte. Tag 10 gives (10 &lt;&lt; 3) | 0 = 80 (0x50) and
		/// tag 11 gives 88 (0x58), while tags from 16 upward would need two key bytes.
		/// </summary>
		[ProtoMember(10, IsRequired = false, Name=@"title", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int title
		{
			get { return _title; }
			set { _title = value; }
		}
		private int _titleLevel = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"titleLevel", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int titleLevel
		{
			get { return _titleLevel; }
			set { _titleLevel = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CTranDungeonWolrdMsg1066")]
	public class CTranDungeonWolrdMsg1066 : IExtensible
	{
		public CTranDungeonWolrdMsg1066() {}
		
		private int _dungeonWorldId;
		/// <summary>
		/// Both ids are required, so an instance always carries tags 1 and 2, even when either id
		/// is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"dungeonWorldId", DataFormat = DataFormat.TwosComplement)]
		public int dungeonWorldId
		{
			get { return _dungeonWorldId; }
			set { _dungeonWorldId = value; }
		}
		private int _noteId;
		[ProtoMember(2, IsRequired = true, Name=@"noteId", DataFormat = DataFormat.TwosComplement)]
		public int noteId
		{
			get { return _noteId; }
			set { _noteId = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Like SGrabDartSuccessMsg1062, it declares no fields. An instance without retained extension
	/// data encodes to zero bytes.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CConveningMemberMsg1067")]
	public class CConveningMemberMsg1067 : IExtensible
	{
		public CConveningMemberMsg1067() {}
		
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SRspConveningResultMsg1068")]
	public class SRspConveningResultMsg1068 : IExtensible
	{
		public SRspConveningResultMsg1068() {}
		
		private int _result;
		/// <summary>
		/// This result is an int, unlike the bool result fields of STheDartEndRewardMsg1031 and
		/// SHeadRankUpLevelMsg1052. It can carry any int32, and as a required field it is written
		/// even when 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SNotifyPositionMsg1069")]
	public class SNotifyPositionMsg1069 : IExtensible
	{
		public SNotifyPositionMsg1069() {}
		
		private int _mapId;
		[ProtoMember(1, IsRequired = true, Name=@"mapId", DataFormat = DataFormat.TwosComplement)]
		public int mapId
		{
			get { return _mapId; }
			set { _mapId = value; }
		}
		private Vector2Msg _position = default(Vector2Msg);
		/// <summary>
		/// Optional here, unlike the required position in SPathfindingDartCarResultMsg1032 and
		/// SDartTargetPosMsg1061. A null value simply omits tag 2, and a reader leaves it null when
		/// absent, so mapId may arrive without coordinates.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public Vector2Msg position
		{
			get { return _position; }
			set { _position = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CAccedeConveningMsg1070")]
	public class CAccedeConveningMsg1070 : IExtensible
	{
		public CAccedeConveningMsg1070() {}
		
		private bool _accede;
		/// <summary>
		/// Required bool, so a refusal (false) is still sent explicitly as 0x08 0x00 rather than
		/// being dropped as a default.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"accede", DataFormat = DataFormat.Default)]
		public bool accede
		{
			get { return _accede; }
			set { _accede = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SSendLadderConveningResultMsg1071")]
	public class SSendLadderConveningResultMsg1071 : IExtensible
	{
		public SSendLadderConveningResultMsg1071() {}
		
		private string _memberName;
		/// <summary>
		/// Required string with no initializer, null until assigned. It is written length-prefixed
		/// under tag 1 ahead of the accede flag at tag 2.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"memberName", DataFormat = DataFormat.Default)]
		public string memberName
		{
			get { return _memberName; }
			set { _memberName = value; }
		}
		private bool _accede;
		[ProtoMember(2, IsRequired = true, Name=@"accede", DataFormat = DataFormat.Default)]
		public bool accede
		{
			get { return _accede; }
			set { _accede = value; }
		}
		private IExtension extensionObject;
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
