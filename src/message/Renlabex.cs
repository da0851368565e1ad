/*
 * Declares the protobuf-net contracts for a group of messages: each class maps its properties to
 * fixed wire tags through ProtoMember attributes, so the serializer reads and writes them by tag
 * number and never by property name. Five classes declare no fields and encode to an empty payload
 * unless they hold extension data, so only their type carries meaning. The result types nest one
 * another: SExpeditionResultInfoMsg1461 holds a list of ExpeditionRoleIndexNoInfo, each wrapping a
 * RoleShowInfo, and three messages carry openBoxItem lists. Every class implements IExtensible, so
 * fields with tags it does not declare are kept and written back rather than dropped.
 */
namespace message
{
	//SLoginSayHellowMsg1445
	/// <summary>
	///  系统广播，预约提醒等
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SLoginSayHellowMsg1445")]
	public class SLoginSayHellowMsg1445 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required, so protobuf-net writes tag 1 even when the value is 0. TwosComplement encodes
		/// it as a plain varint: 5 costs one byte, 300 costs two, and any negative value costs ten.
		/// </summary>
		private int _ctype;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ctype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ctype
		{
			get { return _ctype; }
			set { _ctype = value; }
		}

		/// <summary>
		/// Like ctype, tags 2 and 3 are required and always written by this class, whatever their
		/// value.
		/// </summary>
		private int _txtId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"txtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int txtId
		{
			get { return _txtId; }
			set { _txtId = value; }
		}

		private int _sendTime;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"sendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sendTime
		{
			get { return _sendTime; }
			set { _sendTime = value; }
		}

		/// <summary>
		/// Optional with DefaultValue(""): the serializer skips the field when it equals "", and an
		/// absent field leaves this initializer in place. The initializer and DefaultValue must
		/// stay equal. If the initializer were "x", a sender holding "" would write nothing and the
		/// reader would end up with "x".
		/// </summary>
		private string _fromName = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"fromName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string fromName
		{
			get { return _fromName; }
			set { _fromName = value; }
		}

		/// <summary>
		/// Optional ints use the same pattern with 0. A sender that sets 0 writes nothing for tag
		/// 5, so a reader cannot tell an explicit 0 from an absent field.
		/// </summary>
		private int _fromRoleId = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"fromRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fromRoleId
		{
			get { return _fromRoleId; }
			set { _fromRoleId = value; }
		}

		private int _fromSex = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"fromSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fromSex
		{
			get { return _fromSex; }
			set { _fromSex = value; }
		}

		private string _fromHeadIcon = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"fromHeadIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string fromHeadIcon
		{
			get { return _fromHeadIcon; }
			set { _fromHeadIcon = value; }
		}

		private int _fromCareer = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"fromCareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fromCareer
		{
			get { return _fromCareer; }
			set { _fromCareer = value; }
		}

		private int _fromCampId = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"fromCampId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fromCampId
		{
			get { return _fromCampId; }
			set { _fromCampId = value; }
		}

		private string _url = "";
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string url
		{
			get { return _url; }
			set { _url = value; }
		}

		private int _receiveRoleId = default(int);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"receiveRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int receiveRoleId
		{
			get { return _receiveRoleId; }
			set { _receiveRoleId = value; }
		}

		/// <summary>
		/// Nested message at tag 12, written length-prefixed. Null is both the initializer and the
		/// DefaultValue, so the field is left out when unset and stays null after reading a message
		/// that omitted it. Check for null before using its members.
		/// </summary>
		private CreateTeamInfo _teamInfo = null;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"teamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CreateTeamInfo teamInfo
		{
			get { return _teamInfo; }
			set { _teamInfo = value; }
		}

		private int _second = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int second
		{
			get { return _second; }
			set { _second = value; }
		}

		private int _battlePower = default(int);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battlePower
		{
			get { return _battlePower; }
			set { _battlePower = value; }
		}

		private int _level = default(int);
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		private int _peakLevel = default(int);
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int peakLevel
		{
			get { return _peakLevel; }
			set { _peakLevel = value; }
		}

		/// <summary>
		/// Named unionName here, while RoleShowInfo uses unionNmae at tag 15. Only the tag numbers
		/// reach the wire, so the two property names are independent of each other and of the data.
		/// </summary>
		private string _unionName = "";
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}

		/// <summary>
		/// Tag 18 here, while the same name sits at tag 17 in RoleShowInfo. Tag numbers are per
		/// class, so they need not agree.
		/// </summary>
		private int _powerRankLevel = default(int);
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int powerRankLevel
		{
			get { return _powerRankLevel; }
			set { _powerRankLevel = value; }
		}

		/// <summary>
		/// Lazily created store for fields whose tags this class does not declare.
		/// GetExtensionObject passes it by ref so protobuf-net can create it on first need when
		/// createIfMissing is true and keep it here. While it is unset and createIfMissing is
		/// false, it stays null.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IExtensible
		/// reference. The serializer uses that reference to stash and replay unknown fields.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//CDartTeamListMsg1446
	/// <summary>
	///  请求运镖队伍列表
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CDartTeamListMsg1446")]
	public class CDartTeamListMsg1446 : global::ProtoBuf.IExtensible
	{

		/// <summary>
		/// No members are declared, so this store is the only state. Any fields received are kept
		/// here and emitted again on serialization; otherwise the message serializes to zero bytes.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//SDartTeamListResultMsg1447
	/// <summary>
	///  运镖队伍列表结果
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SDartTeamListResultMsg1447")]
	public class SDartTeamListResultMsg1447 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Repeated field with a getter only. protobuf-net appends decoded items to this existing
		/// list, so it is never null and starts empty. Merging into an instance that already has
		/// items adds to them rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<TeamListItemInfo> _dartTeamInfo = new global::System.Collections.Generic.List<TeamListItemInfo>();
		/// <summary>
		/// Repeated fields take no IsRequired. An empty list writes nothing, and a message with no
		/// tag-1 entries reads back as an empty list, not null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = @"dartTeamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TeamListItemInfo> dartTeamInfo
		{
			// Returns the same list instance on every call. Callers fill or clear it through this
			// reference because there is no setter.
			get { return _dartTeamInfo; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//CTeamToDartMsg1448
	/// <summary>
	///  申请组镖队伍
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CTeamToDartMsg1448")]
	public class CTeamToDartMsg1448 : global::ProtoBuf.IExtensible
	{

		/// <summary>
		/// Field-less like CDartTeamListMsg1446, so the payload is empty apart from any extension
		/// data held here.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//SUpdateTeamDartStateMsg1453
	/// <summary>
	///  更新组队运镖状态成功
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SUpdateTeamDartStateMsg1453")]
	public class SUpdateTeamDartStateMsg1453 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A bool is written as a one-byte varint, 0 or 1. Being required, it is present on the
		/// wire even when false.
		/// </summary>
		private bool _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//CDissolveDartTeamMsg1454
	/// <summary>
	///  解散运镖队伍
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CDissolveDartTeamMsg1454")]
	public class CDissolveDartTeamMsg1454 : global::ProtoBuf.IExtensible
	{

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//CGetTeamDartInfoMsg1456
	/// <summary>
	/// 获取组镖信息
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetTeamDartInfoMsg1456")]
	public class CGetTeamDartInfoMsg1456 : global::ProtoBuf.IExtensible
	{

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//CGetExpeditionRewardMsg1458
	/// <summary>
	///  领取远征奖励
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetExpeditionRewardMsg1458")]
	public class CGetExpeditionRewardMsg1458 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required, so the value is sent even when it is 0. SGetExpeditionRewardResultMsg1457 and
		/// ExpeditionRoleIndexNoInfo carry an int of the same name, at tags 1 and 4, so a handler
		/// can match them by value.
		/// </summary>
		private int _indexNo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"indexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int indexNo
		{
			get { return _indexNo; }
			set { _indexNo = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//SGetExpeditionRewardResultMsg1457
	/// <summary>
	///  领取结果
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SGetExpeditionRewardResultMsg1457")]
	public class SGetExpeditionRewardResultMsg1457 : global::ProtoBuf.IExtensible
	{
		private int _indexNo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"indexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int indexNo
		{
			get { return _indexNo; }
			set { _indexNo = value; }
		}

		/// <summary>
		/// Each openBoxItem is written as its own length-prefixed entry under tag 2, in list order,
		/// and read back in that order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<openBoxItem> _dropItems = new global::System.Collections.Generic.List<openBoxItem>();
		[global::ProtoBuf.ProtoMember(2, Name = @"dropItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<openBoxItem> dropItems
		{
			get { return _dropItems; }
		}

		/// <summary>
		/// Required int, so the result always carries tag 3. In ExpeditionRoleIndexNoInfo and
		/// SExpeditionInstanceEndMsg1462 the same name is optional and omitted at 0.
		/// </summary>
		private int _isGetReward;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"isGetReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int isGetReward
		{
			get { return _isGetReward; }
			set { _isGetReward = value; }
		}

		/// <summary>
		/// Required bool at tag 4, written even when false.
		/// </summary>
		private bool _result;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Tag 5 is not declared in this class, so numbering jumps to 6. A tag-5 field from a
		/// sender lands in the extension store instead of failing the read.
		/// </summary>
		private int _point = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}

		/// <summary>
		/// Tags 6 and 7 match point and weekPoint in SExpeditionResultInfoMsg1461, though each
		/// class's tags stand on their own.
		/// </summary>
		private int _weekPoint = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"weekPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int weekPoint
		{
			get { return _weekPoint; }
			set { _weekPoint = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//SExpeditionRedInfoMsg1459
	/// <summary>
	///  全副本红点
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SExpeditionRedInfoMsg1459")]
	public class SExpeditionRedInfoMsg1459 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Optional bool with default false. False is never written; only true puts tag 1 on the
		/// wire, and an empty message reads as false.
		/// </summary>
		private bool _hasRedPoint = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"hasRedPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool hasRedPoint
		{
			get { return _hasRedPoint; }
			set { _hasRedPoint = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//CExpeditionInfoMsg1460
	/// <summary>
	///  请求远征副本信息
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CExpeditionInfoMsg1460")]
	public class CExpeditionInfoMsg1460 : global::ProtoBuf.IExtensible
	{

		/// <summary>
		/// Empty contract; this store is its only state.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//SExpeditionResultInfoMsg1461
	/// <summary>
	///  远征副本信息结果
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SExpeditionResultInfoMsg1461")]
	public class SExpeditionResultInfoMsg1461 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Each element is a full ExpeditionRoleIndexNoInfo, which in turn nests a RoleShowInfo.
		/// Items keep their wire order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ExpeditionRoleIndexNoInfo> _info = new global::System.Collections.Generic.List<ExpeditionRoleIndexNoInfo>();
		[global::ProtoBuf.ProtoMember(1, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ExpeditionRoleIndexNoInfo> info
		{
			get { return _info; }
		}

		/// <summary>
		/// Required, so 0 is still sent, unlike the optional hasChallengeNum and hasBuyNum below.
		/// </summary>
		private int _challengeNum;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"challengeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int challengeNum
		{
			get { return _challengeNum; }
			set { _challengeNum = value; }
		}

		/// <summary>
		/// Repeated int without IsPacked, so each element gets its own tag-3 key. The list [2, 5]
		/// encodes as four bytes: key, 2, key, 5.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _getRewardWinNum = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(3, Name = @"getRewardWinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> getRewardWinNum
		{
			get { return _getRewardWinNum; }
		}

		/// <summary>
		/// Encoded the same way as getRewardWinNum but under tag 4. Nothing in this class ties the
		/// two lists' lengths or orders together; any pairing is up to the code that fills them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _getRewardWinning = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(4, Name = @"getRewardWinning", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> getRewardWinning
		{
			get { return _getRewardWinning; }
		}

		/// <summary>
		/// Optional: 0 is not written, and an absent tag 5 reads as 0.
		/// </summary>
		private int _winning = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"winning", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int winning
		{
			get { return _winning; }
			set { _winning = value; }
		}

		private int _point = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}

		private int _weekPoint = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"weekPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int weekPoint
		{
			get { return _weekPoint; }
			set { _weekPoint = value; }
		}

		private int _hasChallengeNum = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"hasChallengeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hasChallengeNum
		{
			get { return _hasChallengeNum; }
			set { _hasChallengeNum = value; }
		}

		/// <summary>
		/// Like hasChallengeNum, this optional int collapses 0 and absent into the same value.
		/// </summary>
		private int _hasBuyNum = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"hasBuyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hasBuyNum
		{
			get { return _hasBuyNum; }
			set { _hasBuyNum = value; }
		}

		/// <summary>
		/// Optional bool at tag 10; only true is transmitted.
		/// </summary>
		private bool _hasReqed = default(bool);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"hasReqed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool hasReqed
		{
			get { return _hasReqed; }
			set { _hasReqed = value; }
		}

		/// <summary>
		/// Keeps unknown fields of this result message so that a decode followed by an encode
		/// preserves them.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//ExpeditionRoleIndexNoInfo
	/// <summary>
	///  根据序号获取信息
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ExpeditionRoleIndexNoInfo")]
	public class ExpeditionRoleIndexNoInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required nested message with no initializer and no DefaultValue, so a newly built
		/// instance holds null until it is assigned.
		/// </summary>
		private RoleShowInfo _info;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RoleShowInfo info
		{
			get { return _info; }
			set { _info = value; }
		}

		/// <summary>
		/// Optional int; 0 is dropped on write and restored as 0 on read.
		/// </summary>
		private int _isFinish = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isFinish", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isFinish
		{
			get { return _isFinish; }
			set { _isFinish = value; }
		}

		/// <summary>
		/// Optional here with default 0, while the same name is required in
		/// SGetExpeditionRewardResultMsg1457. Only that message always writes it.
		/// </summary>
		private int _isGetReward = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isGetReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isGetReward
		{
			get { return _isGetReward; }
			set { _isGetReward = value; }
		}

		/// <summary>
		/// Declared after optional tags 2 and 3 but numbered 4. protobuf-net writes members in tag
		/// order, so declaration order does not affect the bytes.
		/// </summary>
		private int _indexNo;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"indexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int indexNo
		{
			get { return _indexNo; }
			set { _indexNo = value; }
		}

		/// <summary>
		/// Same openBoxItem list shape as SGetExpeditionRewardResultMsg1457, at tag 5 here. Getter
		/// only, starts empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<openBoxItem> _dropItems = new global::System.Collections.Generic.List<openBoxItem>();
		[global::ProtoBuf.ProtoMember(5, Name = @"dropItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<openBoxItem> dropItems
		{
			get { return _dropItems; }
		}

		private int _type = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Optional bool at tag 7; false is not written.
		/// </summary>
		private bool _isFrenzy = default(bool);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"isFrenzy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isFrenzy
		{
			get { return _isFrenzy; }
			set { _isFrenzy = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//RoleShowInfo
	/// <summary>
	///  --个人信息
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RoleShowInfo")]
	public class RoleShowInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Tags 1 to 5 form the required part of this contract and are always written. Every tag
		/// from 6 on is optional and skipped at its default.
		/// </summary>
		private int _spriteId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}

		/// <summary>
		/// Required string with no initializer, so it is null until assigned. The optional strings
		/// below start as "" instead.
		/// </summary>
		private string _roleName;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string roleName
		{
			get { return _roleName; }
			set { _roleName = value; }
		}

		private int _careerId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int careerId
		{
			get { return _careerId; }
			set { _careerId = value; }
		}

		private int _sex;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sex
		{
			get { return _sex; }
			set { _sex = value; }
		}

		private int _level;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}

		private int _battlePower = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battlePower
		{
			get { return _battlePower; }
			set { _battlePower = value; }
		}

		private bool _isOnLine = default(bool);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"isOnLine", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isOnLine
		{
			get { return _isOnLine; }
			set { _isOnLine = value; }
		}

		/// <summary>
		/// Tags 8, 10, 11, 13, 14, 16, 18, 20 and 22 to 24 are not declared in this class. If a
		/// sender includes them, they are held in the extension store and written back unchanged.
		/// </summary>
		private Avatar _avatar = null;
		/// <summary>
		/// Nested Avatar, written length-prefixed. Null is the default, so it is omitted when unset
		/// and stays null if absent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public Avatar avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}

		private int _peakLevel = default(int);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int peakLevel
		{
			get { return _peakLevel; }
			set { _peakLevel = value; }
		}

		/// <summary>
		/// Spelled unionNmae in both the property and the wire Name. Renaming the property alone
		/// leaves tag 15 and the bytes unchanged.
		/// </summary>
		private string _unionNmae = "";
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"unionNmae", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string unionNmae
		{
			get { return _unionNmae; }
			set { _unionNmae = value; }
		}

		private int _powerRankLevel = default(int);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int powerRankLevel
		{
			get { return _powerRankLevel; }
			set { _powerRankLevel = value; }
		}

		private int _gpModelId = default(int);
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"gpModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int gpModelId
		{
			get { return _gpModelId; }
			set { _gpModelId = value; }
		}

		/// <summary>
		/// Optional string at tag 21; "" is skipped on write and restored from the initializer on
		/// read.
		/// </summary>
		private string _dragongroup = "";
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"dragongroup", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string dragongroup
		{
			get { return _dragongroup; }
			set { _dragongroup = value; }
		}

		/// <summary>
		/// Tag 25 follows 21 with 22 to 24 undeclared, as the gaps elsewhere in this class.
		/// </summary>
		private int _mountId = default(int);
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"mountId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mountId
		{
			get { return _mountId; }
			set { _mountId = value; }
		}

		private int _unionRelationship = default(int);
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"unionRelationship", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int unionRelationship
		{
			get { return _unionRelationship; }
			set { _unionRelationship = value; }
		}

		/// <summary>
		/// Highest declared tag, 27. Keys for tags up to 15 fit in one byte, while tags 16 and
		/// above, such as this one, need two.
		/// </summary>
		private int _favor = default(int);
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"favor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int favor
		{
			get { return _favor; }
			set { _favor = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//SExpeditionInstanceEndMsg1462
	/// <summary>
	///  远征结算
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SExpeditionInstanceEndMsg1462")]
	public class SExpeditionInstanceEndMsg1462 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required bool at tag 1, always written even when false.
		/// </summary>
		private bool _result;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		private int _isGetReward = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isGetReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isGetReward
		{
			get { return _isGetReward; }
			set { _isGetReward = value; }
		}

		/// <summary>
		/// Named IndexNo with a capital I, unlike indexNo elsewhere. The wire uses only tag 3, so
		/// the case matters only for code and schema names. Optional here, so 0 is not sent.
		/// </summary>
		private int _IndexNo = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"IndexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int IndexNo
		{
			get { return _IndexNo; }
			set { _IndexNo = value; }
		}

		/// <summary>
		/// Getter-only openBoxItem list at tag 4. It starts empty and is filled by appending during
		/// deserialization.
		/// </summary>
		private readonly global::System.Collections.Generic.List<openBoxItem> _dropItems = new global::System.Collections.Generic.List<openBoxItem>();
		[global::ProtoBuf.ProtoMember(4, Name = @"dropItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<openBoxItem> dropItems
		{
			get { return _dropItems; }
		}

		/// <summary>
		/// Optional int at tag 5 that shares its name with winning in SExpeditionResultInfoMsg1461;
		/// 0 is not written.
		/// </summary>
		private int _winning = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"winning", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int winning
		{
			get { return _winning; }
			set { _winning = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//SExpeditionInstanceBeforeMsg1463
	/// <summary>
	///  远征开始计时前
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SExpeditionInstanceBeforeMsg1463")]
	public class SExpeditionInstanceBeforeMsg1463 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A long with TwosComplement is an int64 varint. 2^35 takes six bytes, and any negative
		/// value takes ten. Required, so 0 is still written.
		/// </summary>
		private long _closeTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"closeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long closeTime
		{
			get { return _closeTime; }
			set { _closeTime = value; }
		}

		/// <summary>
		/// Optional bool; only true is written, and an absent tag 2 reads as false.
		/// </summary>
		private bool _isInviter = default(bool);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isInviter", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isInviter
		{
			get { return _isInviter; }
			set { _isInviter = value; }
		}

		/// <summary>
		/// Unknown-field store for this message, created on first use by the serializer.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
