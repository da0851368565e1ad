/*
 * 消息段6XX的定义
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message
{
	/// <summary>
	/// Protobuf-net maps this class to a message by field number (1 to 31), not by property name or
	/// declaration order. Renaming a property is harmless on the wire, but changing a number breaks
	/// compatibility with any peer built against the old numbering. Fields 1 to 7 and 31 are
	/// required. The rest are optional and are omitted when they hold their default.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SSendLadderRewardMsg626")]
	public class SSendLadderRewardMsg626 : IExtensible
	{
		private int _ladderType;
		/// <summary>
		/// IsRequired = true makes protobuf-net write this field even when it holds 0, so the
		/// encoded message always carries a ladderType entry. TwosComplement is the plain varint
		/// encoding: 300 takes two bytes, while any negative value such as -1 takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"ladderType", DataFormat = DataFormat.TwosComplement)]
		public int ladderType
		{
			get { return _ladderType; }
			set { _ladderType = value; }
		}
		
		private bool _isWin;
		/// <summary>
		/// A bool with DataFormat.Default travels as a varint 0 or 1. Because the field is
		/// required, false is still written.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"isWin", DataFormat = DataFormat.Default)]
		public bool isWin
		{
			get { return _isWin; }
			set { _isWin = value; }
		}
		
		private int _rewardExp;
		[ProtoMember(3, IsRequired = true, Name = @"rewardExp", DataFormat = DataFormat.TwosComplement)]
		public int rewardExp
		{
			get { return _rewardExp; }
			set { _rewardExp = value; }
		}
		
		private int _rewardBatInterestExp;
		[ProtoMember(4, IsRequired = true, Name = @"rewardBatInterestExp", DataFormat = DataFormat.TwosComplement)]
		public int rewardBatInterestExp
		{
			get { return _rewardBatInterestExp; }
			set { _rewardBatInterestExp = value; }
		}
		
		private int _rewardSilver;
		[ProtoMember(5, IsRequired = true, Name = @"rewardSilver", DataFormat = DataFormat.TwosComplement)]
		public int rewardSilver
		{
			get { return _rewardSilver; }
			set { _rewardSilver = value; }
		}
		
		private int _rewardBatHonour;
		[ProtoMember(6, IsRequired = true, Name = @"rewardBatHonour", DataFormat = DataFormat.TwosComplement)]
		public int rewardBatHonour
		{
			get { return _rewardBatHonour; }
			set { _rewardBatHonour = value; }
		}
		
		private int _rewardDoubleCount;
		/// <summary>
		/// Field 7 is the last of the leading run of required fields. Every field declared between
		/// this one and field 31 is optional.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name = @"rewardDoubleCount", DataFormat = DataFormat.TwosComplement)]
		public int rewardDoubleCount
		{
			get { return _rewardDoubleCount; }
			set { _rewardDoubleCount = value; }
		}
		
		private int _oldLadderGrade;
		/// <summary>
		/// An optional int with DefaultValue(0) is skipped on write whenever it equals 0. On read,
		/// a missing field leaves the backing field at 0. A receiver therefore cannot tell an
		/// actual 0 from a value that was never sent; the same holds for every optional int below.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = @"oldLadderGrade", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int oldLadderGrade
		{
			get { return _oldLadderGrade; }
			set { _oldLadderGrade = value; }
		}
		
		private int _oldLadderStar;
		[ProtoMember(9, IsRequired = false, Name = @"oldLadderStar", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int oldLadderStar
		{
			get { return _oldLadderStar; }
			set { _oldLadderStar = value; }
		}
		
		private int _oldLadderExp;
		[ProtoMember(10, IsRequired = false, Name = @"oldLadderExp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int oldLadderExp
		{
			get { return _oldLadderExp; }
			set { _oldLadderExp = value; }
		}
		
		private int _newLadderGrade;
		[ProtoMember(11, IsRequired = false, Name = @"newLadderGrade", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int newLadderGrade
		{
			get { return _newLadderGrade; }
			set { _newLadderGrade = value; }
		}
		
		private int _newLadderStar;
		[ProtoMember(12, IsRequired = false, Name = @"newLadderStar", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int newLadderStar
		{
			get { return _newLadderStar; }
			set { _newLadderStar = value; }
		}
		
		private int _newLadderExp;
		[ProtoMember(13, IsRequired = false, Name = @"newLadderExp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int newLadderExp
		{
			get { return _newLadderExp; }
			set { _newLadderExp = value; }
		}
		
		/// <summary>
		/// The list is readonly and exposed through a getter only, so protobuf-net fills it by
		/// adding items to this same instance during deserialization. Merging into an already
		/// populated object appends to whatever is there. Callers change it with Add or Clear,
		/// never by assignment. An empty list writes nothing, and each element is written as its
		/// own length-prefixed entry tagged 14.
		/// </summary>
		private readonly System.Collections.Generic.List<LanderBattlePointList> _campPoints = new System.Collections.Generic.List<LanderBattlePointList>();
		[ProtoMember(14, Name = @"campPoints", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<LanderBattlePointList> campPoints
		{
			get { return _campPoints; }
		}
		
		private int _weekRewardExp;
		/// <summary>
		/// Fields 16 and above need a two-byte key on the wire, one byte more than fields 1 to 15.
		/// For field 31 the key is 31 shifted left three bits, which is 248, and that needs two
		/// varint bytes.
		/// </summary>
		[ProtoMember(15, IsRequired = false, Name = @"weekRewardExp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardExp
		{
			get { return _weekRewardExp; }
			set { _weekRewardExp = value; }
		}
		
		private int _weekRewardBatInterestExp;
		[ProtoMember(16, IsRequired = false, Name = @"weekRewardBatInterestExp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardBatInterestExp
		{
			get { return _weekRewardBatInterestExp; }
			set { _weekRewardBatInterestExp = value; }
		}
		
		private int _weekRewardSilver;
		[ProtoMember(17, IsRequired = false, Name = @"weekRewardSilver", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardSilver
		{
			get { return _weekRewardSilver; }
			set { _weekRewardSilver = value; }
		}
		
		private int _weekRewardBatHonour;
		[ProtoMember(18, IsRequired = false, Name = @"weekRewardBatHonour", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardBatHonour
		{
			get { return _weekRewardBatHonour; }
			set { _weekRewardBatHonour = value; }
		}
		
		private int _weekRewardUpExp;
		[ProtoMember(19, IsRequired = false, Name = @"weekRewardUpExp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardUpExp
		{
			get { return _weekRewardUpExp; }
			set { _weekRewardUpExp = value; }
		}
		
		private int _weekRewardUpBatInterestExp;
		[ProtoMember(20, IsRequired = false, Name = @"weekRewardUpBatInterestExp", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardUpBatInterestExp
		{
			get { return _weekRewardUpBatInterestExp; }
			set { _weekRewardUpBatInterestExp = value; }
		}
		
		private int _weekRewardUpSilver;
		[ProtoMember(21, IsRequired = false, Name = @"weekRewardUpSilver", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardUpSilver
		{
			get { return _weekRewardUpSilver; }
			set { _weekRewardUpSilver = value; }
		}
		
		private int _weekRewardUpBatHonour;
		[ProtoMember(22, IsRequired = false, Name = @"weekRewardUpBatHonour", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int weekRewardUpBatHonour
		{
			get { return _weekRewardUpBatHonour; }
			set { _weekRewardUpBatHonour = value; }
		}
		
		private LadderMvpInfo _mvpInfo;
		/// <summary>
		/// This nested message defaults to null. It is not written while null, and it stays null
		/// after reading a message that lacks field 23, so consumers must null-check mvpInfo before
		/// reading unionName or mvpAvatar.
		/// </summary>
		[ProtoMember(23, IsRequired = false, Name = @"mvpInfo", DataFormat = DataFormat.Default), DefaultValue(null)]
		public LadderMvpInfo mvpInfo
		{
			get { return _mvpInfo; }
			set { _mvpInfo = value; }
		}
		
		private bool _isLevelMatch;
		/// <summary>
		/// The optional bool is omitted when false. A missing field and an explicit false therefore
		/// read back the same.
		/// </summary>
		[ProtoMember(24, IsRequired = false, Name = @"isLevelMatch", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
		public bool isLevelMatch
		{
			get { return _isLevelMatch; }
			set { _isLevelMatch = value; }
		}
		
		private int _levelMatchWinNum;
		[ProtoMember(25, IsRequired = false, Name = @"levelMatchWinNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int levelMatchWinNum
		{
			get { return _levelMatchWinNum; }
			set { _levelMatchWinNum = value; }
		}
		
		private int _levelMatchFailNum;
		[ProtoMember(26, IsRequired = false, Name = @"levelMatchFailNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int levelMatchFailNum
		{
			get { return _levelMatchFailNum; }
			set { _levelMatchFailNum = value; }
		}
		
		private int _addpoint;
		[ProtoMember(27, IsRequired = false, Name = @"addpoint", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int addpoint
		{
			get { return _addpoint; }
			set { _addpoint = value; }
		}
		
		private bool _isFirstEnter;
		/// <summary>
		/// Like isLevelMatch, isFirstEnter is written only when true.
		/// </summary>
		[ProtoMember(28, IsRequired = false, Name = @"isFirstEnter", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
		public bool isFirstEnter
		{
			get { return _isFirstEnter; }
			set { _isFirstEnter = value; }
		}
		
		private int _resultGloryPoint;
		[ProtoMember(29, IsRequired = false, Name = @"resultGloryPoint", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int resultGloryPoint
		{
			get { return _resultGloryPoint; }
			set { _resultGloryPoint = value; }
		}
		
		private int _oldGloryPoint;
		[ProtoMember(30, IsRequired = false, Name = @"oldGloryPoint", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int oldGloryPoint
		{
			get { return _oldGloryPoint; }
			set { _oldGloryPoint = value; }
		}
		
		private int _battleRewardCount;
		/// <summary>
		/// Field 31 is required even though it is declared after the optional fields. Protobuf-net
		/// writes members in field-number order, so its position in the class has no effect on the
		/// encoding. It is written even when 0, at a cost of three bytes: a two-byte key plus a
		/// one-byte value.
		/// </summary>
		[ProtoMember(31, IsRequired = true, Name = @"battleRewardCount", DataFormat = DataFormat.TwosComplement)]
		public int battleRewardCount
		{
			get { return _battleRewardCount; }
			set { _battleRewardCount = value; }
		}
		/// <summary>
		/// Holds fields whose numbers this class does not declare, so that unknown data read from a
		/// newer peer is kept and written back on re-serialization. It stays null until
		/// protobuf-net asks for it with createIfMissing set.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Implemented explicitly, so the method is only reachable through the IExtensible
		/// interface. The field is passed by ref so the Extensible helper can create the extension
		/// store lazily and assign it here. With createIfMissing false, the current value, which
		/// may be null, is returned. Every class below repeats this same pattern.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Nested message referenced by field 23 of the ladder reward message. Both of its members are
	/// optional, so an instance with default values and no extension data encodes to zero bytes.
	/// </summary>
	[Serializable, ProtoContract(Name = @"LadderMvpInfo")]
	public class LadderMvpInfo : IExtensible
	{
		/// <summary>
		/// The backing field starts at the same value its DefaultValue attribute names. A freshly
		/// constructed object and one read from a message without field 1 therefore agree, and that
		/// value is not written.
		/// </summary>
		private string _unionName = "";
		[ProtoMember(1, IsRequired = false, Name = @"unionName", DataFormat = DataFormat.Default), DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		
		private Avatar _mvpAvatar;
		/// <summary>
		/// Another nested message that defaults to null and is written only when assigned. After
		/// deserialization it remains null if field 2 was absent.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"mvpAvatar", DataFormat = DataFormat.Default), DefaultValue(null)]
		public Avatar mvpAvatar
		{
			get { return _mvpAvatar; }
			set { _mvpAvatar = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Holds a single required int, so even a ladderType of 0 produces a two-byte encoding: a
	/// one-byte key plus a one-byte value.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SsendLadderMatchSuccMsg627")]
	public class SsendLadderMatchSuccMsg627 : IExtensible
	{
		private int _ladderType;
		[ProtoMember(1, IsRequired = true, Name = @"ladderType", DataFormat = DataFormat.TwosComplement)]
		public int ladderType
		{
			get { return _ladderType; }
			set { _ladderType = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Carries a single required activityId, which is always written even when 0.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CRequestUnionActivityInfoMsg628")]
	public class CRequestUnionActivityInfoMsg628 : IExtensible
	{
		private int _activityId;
		[ProtoMember(1, IsRequired = true, Name = @"activityId", DataFormat = DataFormat.TwosComplement)]
		public int activityId
		{
			get { return _activityId; }
			set { _activityId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// The required member is a nested message, but the class never creates it, so activityInfo is
	/// null until a caller assigns one or deserialization reads field 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SResponseUnionActivityInfoMsg629")]
	public class SResponseUnionActivityInfoMsg629 : IExtensible
	{
		private UnionActivityInfo _activityInfo;
		[ProtoMember(1, IsRequired = true, Name = @"activityInfo", DataFormat = DataFormat.Default)]
		public UnionActivityInfo activityInfo
		{
			get { return _activityInfo; }
			set { _activityInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// type is required and always written. receivedID is optional, so a receivedID of 0 is dropped
	/// on the wire and is indistinguishable from a request that omits it.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CTakeAwardMsg630")]
	public class CTakeAwardMsg630 : IExtensible
	{
		private int _type;
		[ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		private int _receivedID;
		[ProtoMember(2, IsRequired = false, Name = @"receivedID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int receivedID
		{
			get { return _receivedID; }
			set { _receivedID = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// A large state message that mixes four kinds of member. Required ints are at 1, 9, 10, 15 and
	/// 16, and a required bool is at 8. Required nested messages are at 19 and 20. Optional scalars
	/// and a string make up the remainder, along with several getter-only repeated lists. Absent
	/// optional members read back as their defaults, and absent lists read back empty.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SAwardReceivedStateMsg631")]
	public class SAwardReceivedStateMsg631 : IExtensible
	{
		private int _thisMonthSignDayCount;
		[ProtoMember(1, IsRequired = true, Name = @"thisMonthSignDayCount", DataFormat = DataFormat.TwosComplement)]
		public int thisMonthSignDayCount
		{
			get { return _thisMonthSignDayCount; }
			set { _thisMonthSignDayCount = value; }
		}
		
		private int _signDayCount;
		[ProtoMember(2, IsRequired = false, Name = @"signDayCount", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int signDayCount
		{
			get { return _signDayCount; }
			set { _signDayCount = value; }
		}
		
		/// <summary>
		/// A repeated int without IsPacked is written unpacked, so every element carries its own
		/// key. Three entries cost three key bytes plus their varint values. The other
		/// List&lt;int&gt; members of this class encode the same way.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _receivedMonthAward = new System.Collections.Generic.List<int>();
		[ProtoMember(3, Name = @"receivedMonthAward", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> receivedMonthAward
		{
			get { return _receivedMonthAward; }
		}
		
		private readonly System.Collections.Generic.List<int> _receivedLevelAward = new System.Collections.Generic.List<int>();
		[ProtoMember(4, Name = @"receivedLevelAward", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> receivedLevelAward
		{
			get { return _receivedLevelAward; }
		}
		
		private readonly System.Collections.Generic.List<int> _receivedOnlineAward = new System.Collections.Generic.List<int>();
		[ProtoMember(5, Name = @"receivedOnlineAward", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> receivedOnlineAward
		{
			get { return _receivedOnlineAward; }
		}
		
		private readonly System.Collections.Generic.List<int> _receivedTotalSignAward = new System.Collections.Generic.List<int>();
		[ProtoMember(6, Name = @"receivedTotalSignAward", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> receivedTotalSignAward
		{
			get { return _receivedTotalSignAward; }
		}
		
		private int _hasReplenishTimes;
		[ProtoMember(7, IsRequired = false, Name = @"hasReplenishTimes", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int hasReplenishTimes
		{
			get { return _hasReplenishTimes; }
			set { _hasReplenishTimes = value; }
		}
		
		private bool _receiveInToday;
		/// <summary>
		/// Required bool, written as 0 or 1 even when false, unlike the optional bools further
		/// down.
		/// </summary>
		[ProtoMember(8, IsRequired = true, Name = @"receiveInToday", DataFormat = DataFormat.Default)]
		public bool receiveInToday
		{
			get { return _receiveInToday; }
			set { _receiveInToday = value; }
		}
		
		private int _onlineTimeInToday;
		[ProtoMember(9, IsRequired = true, Name = @"onlineTimeInToday", DataFormat = DataFormat.TwosComplement)]
		public int onlineTimeInToday
		{
			get { return _onlineTimeInToday; }
			set { _onlineTimeInToday = value; }
		}
		
		private int _replenishedTimes;
		[ProtoMember(10, IsRequired = true, Name = @"replenishedTimes", DataFormat = DataFormat.TwosComplement)]
		public int replenishedTimes
		{
			get { return _replenishedTimes; }
			set { _replenishedTimes = value; }
		}
		
		/// <summary>
		/// Repeated nested messages are appended one entry per element under field 11. Each element
		/// in turn always carries its two required ints.
		/// </summary>
		private readonly System.Collections.Generic.List<InstanceWelfTakeState> _instancdAward = new System.Collections.Generic.List<InstanceWelfTakeState>();
		[ProtoMember(11, Name = @"instancdAward", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<InstanceWelfTakeState> instancdAward
		{
			get { return _instancdAward; }
		}
		
		private readonly System.Collections.Generic.List<int> _receivedEightDayAward = new System.Collections.Generic.List<int>();
		[ProtoMember(12, Name = @"receivedEightDayAward", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> receivedEightDayAward
		{
			get { return _receivedEightDayAward; }
		}
		
		private int _createTime;
		[ProtoMember(13, IsRequired = false, Name = @"createTime", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int createTime
		{
			get { return _createTime; }
			set { _createTime = value; }
		}
		
		private readonly System.Collections.Generic.List<int> _todayGood = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Like the other lists, todayGood is filled by appending on read and is never replaced, so
		/// reusing an instance for a second deserialization accumulates old and new values.
		/// </summary>
		[ProtoMember(14, Name = @"todayGood", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> todayGood
		{
			get { return _todayGood; }
		}
		
		private int _lowestLevel;
		[ProtoMember(15, IsRequired = true, Name = @"lowestLevel", DataFormat = DataFormat.TwosComplement)]
		public int lowestLevel
		{
			get { return _lowestLevel; }
			set { _lowestLevel = value; }
		}
		
		private int _lowestweight;
		[ProtoMember(16, IsRequired = true, Name = @"lowestweight", DataFormat = DataFormat.TwosComplement)]
		public int lowestweight
		{
			get { return _lowestweight; }
			set { _lowestweight = value; }
		}
		
		private readonly System.Collections.Generic.List<ActivityRewardRecoveryInfo> _rewardRecovery = new System.Collections.Generic.List<ActivityRewardRecoveryInfo>();
		[ProtoMember(17, Name = @"rewardRecovery", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<ActivityRewardRecoveryInfo> rewardRecovery
		{
			get { return _rewardRecovery; }
		}
		
		private readonly System.Collections.Generic.List<MonthCardInfo> _monthCardInfo = new System.Collections.Generic.List<MonthCardInfo>();
		[ProtoMember(18, Name = @"monthCardInfo", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MonthCardInfo> monthCardInfo
		{
			get { return _monthCardInfo; }
		}
		
		private FundInfo _fundInfo;
		/// <summary>
		/// Required nested message that the class does not construct. It stays null until assigned
		/// by a caller or filled by deserialization. The same applies to everyDayRechargeInfo at
		/// field 20.
		/// </summary>
		[ProtoMember(19, IsRequired = true, Name = @"fundInfo", DataFormat = DataFormat.Default)]
		public FundInfo fundInfo
		{
			get { return _fundInfo; }
			set { _fundInfo = value; }
		}
		
		private EveryDayRechargeInfo _everyDayRechargeInfo;
		[ProtoMember(20, IsRequired = true, Name = @"everyDayRechargeInfo", DataFormat = DataFormat.Default)]
		public EveryDayRechargeInfo everyDayRechargeInfo
		{
			get { return _everyDayRechargeInfo; }
			set { _everyDayRechargeInfo = value; }
		}
		
		private string _code = "";
		/// <summary>
		/// Optional string whose backing field starts at its default value. That value is skipped
		/// on write, and a message without field 21 reads back as the same value rather than null.
		/// </summary>
		[ProtoMember(21, IsRequired = false, Name = @"code", DataFormat = DataFormat.Default), DefaultValue("")]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		
		private int _invitationNum;
		[ProtoMember(22, IsRequired = false, Name = @"invitationNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int invitationNum
		{
			get { return _invitationNum; }
			set { _invitationNum = value; }
		}
		
		private bool _rewardState;
		/// <summary>
		/// Optional bools rewardState and inviteBoxReward are written only when true.
		/// </summary>
		[ProtoMember(23, IsRequired = false, Name = @"rewardState", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
		public bool rewardState
		{
			get { return _rewardState; }
			set { _rewardState = value; }
		}
		
		/// <summary>
		/// Repeated nested messages under field 24. The list is empty on a new instance and is only
		/// ever appended to.
		/// </summary>
		private readonly System.Collections.Generic.List<InvitationTaskInfo> _infos = new System.Collections.Generic.List<InvitationTaskInfo>();
		[ProtoMember(24, Name = @"infos", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<InvitationTaskInfo> infos
		{
			get { return _infos; }
		}
		
		private bool _inviteBoxReward;
		[ProtoMember(25, IsRequired = false, Name = @"inviteBoxReward", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
		public bool inviteBoxReward
		{
			get { return _inviteBoxReward; }
			set { _inviteBoxReward = value; }
		}
		
		private int _openDayNum;
		[ProtoMember(26, IsRequired = false, Name = @"openDayNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int openDayNum
		{
			get { return _openDayNum; }
			set { _openDayNum = value; }
		}
		
		private int _lieTipsNum;
		[ProtoMember(27, IsRequired = false, Name = @"lieTipsNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int lieTipsNum
		{
			get { return _lieTipsNum; }
			set { _lieTipsNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Every member of GiftBag is optional with a default of 0. An instance whose values are all 0
	/// and that has no extension data encodes to zero bytes, and decoding zero bytes yields that
	/// same all-zero object.
	/// </summary>
	[Serializable, ProtoContract(Name = @"GiftBag")]
	public class GiftBag : IExtensible
	{
		private int _itemId;
		[ProtoMember(1, IsRequired = false, Name = @"itemId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		
		private int _itemNum;
		[ProtoMember(2, IsRequired = false, Name = @"itemNum", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int itemNum
		{
			get { return _itemNum; }
			set { _itemNum = value; }
		}
		
		private int _vipLimit;
		[ProtoMember(3, IsRequired = false, Name = @"vipLimit", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
		public int vipLimit
		{
			get { return _vipLimit; }
			set { _vipLimit = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Both members are required, so even with both values at 0 an instance encodes to four bytes:
	/// a one-byte key and a one-byte value for each field. This is the element type of the
	/// rewardRecovery list in message 631.
	/// </summary>
	[Serializable, ProtoContract(Name = @"ActivityRewardRecoveryInfo")]
	public class ActivityRewardRecoveryInfo : IExtensible
	{
		private int _activityId;
		[ProtoMember(1, IsRequired = true, Name = @"activityId", DataFormat = DataFormat.TwosComplement)]
		public int activityId
		{
			get { return _activityId; }
			set { _activityId = value; }
		}
		
		private int _surplusTimes;
		[ProtoMember(2, IsRequired = true, Name = @"surplusTimes", DataFormat = DataFormat.TwosComplement)]
		public int surplusTimes
		{
			get { return _surplusTimes; }
			set { _surplusTimes = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Element type of the instancdAward list. Its two required ints are always written, so each
	/// list entry carries both an id and a state even when either one is 0.
	/// </summary>
	[Serializable, ProtoContract(Name = @"InstanceWelfTakeState")]
	public class InstanceWelfTakeState : IExtensible
	{
		private int _id;
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private int _state;
		[ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
