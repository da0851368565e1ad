/*
 * System supplies the Serializable attribute and System.ComponentModel the DefaultValue attribute.
 * protobuf-net compares a member against its DefaultValue to decide whether that member can be
 * left out when writing. ProtoBuf supplies the contract attributes and the IExtensible support
 * that every class below shares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
	/// <summary>
	/// On the wire only the ProtoMember numbers identify members; contract and member names are
	/// used only for schema output. Renaming a property keeps old bytes readable, but renumbering a
	/// member does not. Numbers must be unique within a class. Here 17 and 18 are declared between
	/// 11 and 12, but protobuf-net orders members by number, so declaration order does not change
	/// the bytes.
	/// </summary>
	[ProtoContract(Name = @"MailInfo")]
	[Serializable]
	public class MailInfo : IExtensible
	{
		/// <summary>
		/// Starts as null because it has no initializer, unlike the optional strings below that
		/// start as the empty string.
		/// </summary>
		private string _mailId;
		/// <summary>
		/// IsRequired makes protobuf-net write this member even when it holds its type's default,
		/// so every required member is always present in the output. For example, mailReadState 0
		/// still costs two bytes: a tag byte of 56 and a value byte of 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
		public string mailId
		{
			get { return this._mailId; }
			set { this._mailId = value; }
		}
		private int _sender;
		/// <summary>
		/// TwosComplement writes the int as a plain varint. A value of 300 takes two bytes, but any
		/// negative value is sign-extended to 64 bits and takes ten bytes, so negative ids or times
		/// are the costly case.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"sender", DataFormat = DataFormat.TwosComplement)]
		public int sender
		{
			get { return this._sender; }
			set { this._sender = value; }
		}
		private int _mailTitleId;
		[ProtoMember(3, IsRequired = true, Name = @"mailTitleId", DataFormat = DataFormat.TwosComplement)]
		public int mailTitleId
		{
			get { return this._mailTitleId; }
			set { this._mailTitleId = value; }
		}
		private int _mailContentId;
		[ProtoMember(4, IsRequired = true, Name = @"mailContentId", DataFormat = DataFormat.TwosComplement)]
		public int mailContentId
		{
			get { return this._mailContentId; }
			set { this._mailContentId = value; }
		}
		/// <summary>
		/// This list is get-only and is created together with the object. protobuf-net appends each
		/// decoded element to this existing list rather than replacing it. A message without such
		/// elements therefore leaves the list empty, not null, and deserializing into an instance
		/// that already holds entries adds to them. An empty list writes nothing.
		/// </summary>
		private readonly List<TxtParaDataMsg> _mailContentParm = new List<TxtParaDataMsg>();
		[ProtoMember(5, Name = @"mailContentParm", DataFormat = DataFormat.Default)]
		public List<TxtParaDataMsg> mailContentParm
		{
			get { return this._mailContentParm; }
		}
		/// <summary>
		/// The initializer and DefaultValue are both the empty string. An empty value is therefore
		/// not written, and when the field is absent on reading the empty string stays in place. If
		/// one of the two is changed without the other, writer and reader disagree about what an
		/// omitted field means.
		/// </summary>
		private string _mailContentStr = @"";
		[ProtoMember(6, IsRequired = false, Name = @"mailContentStr", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string mailContentStr
		{
			get { return this._mailContentStr; }
			set { this._mailContentStr = value; }
		}
		private int _mailReadState;
		[ProtoMember(7, IsRequired = true, Name = @"mailReadState", DataFormat = DataFormat.TwosComplement)]
		public int mailReadState
		{
			get { return this._mailReadState; }
			set { this._mailReadState = value; }
		}
		private int _mailPickState;
		[ProtoMember(8, IsRequired = true, Name = @"mailPickState", DataFormat = DataFormat.TwosComplement)]
		public int mailPickState
		{
			get { return this._mailPickState; }
			set { this._mailPickState = value; }
		}
		private int _hasAttachment;
		[ProtoMember(9, IsRequired = true, Name = @"hasAttachment", DataFormat = DataFormat.TwosComplement)]
		public int hasAttachment
		{
			get { return this._hasAttachment; }
			set { this._hasAttachment = value; }
		}
		/// <summary>
		/// Each element of a repeated message member is written as its own length-prefixed entry
		/// under number 10. Every element is encoded by its own contract.
		/// </summary>
		private readonly List<NormalItemInfo> _itemInfo = new List<NormalItemInfo>();
		[ProtoMember(10, Name = @"itemInfo", DataFormat = DataFormat.Default)]
		public List<NormalItemInfo> itemInfo
		{
			get { return this._itemInfo; }
		}
		private readonly List<EquipItemInfo> _equipItem = new List<EquipItemInfo>();
		[ProtoMember(11, Name = @"equipItem", DataFormat = DataFormat.Default)]
		public List<EquipItemInfo> equipItem
		{
			get { return this._equipItem; }
		}
		private readonly List<AntiqueItemInfo> _antiqueItem = new List<AntiqueItemInfo>();
		/// <summary>
		/// Number 17 is written after numbers 12 to 16 even though it is declared here, because
		/// output follows number order.
		/// </summary>
		[ProtoMember(17, Name = @"antiqueItem", DataFormat = DataFormat.Default)]
		public List<AntiqueItemInfo> antiqueItem
		{
			get { return this._antiqueItem; }
		}
		private readonly List<MountEquipInfo> _mountEquipItem = new List<MountEquipInfo>();
		[ProtoMember(18, Name = @"mountEquipItem", DataFormat = DataFormat.Default)]
		public List<MountEquipInfo> mountEquipItem
		{
			get { return this._mountEquipItem; }
		}
		/// <summary>
		/// Required like the other int members, so a value of 0 is still sent. A negative value
		/// takes the full ten bytes.
		/// </summary>
		private int _mailDeadTime;
		[ProtoMember(12, IsRequired = true, Name = @"mailDeadTime", DataFormat = DataFormat.TwosComplement)]
		public int mailDeadTime
		{
			get { return this._mailDeadTime; }
			set { this._mailDeadTime = value; }
		}
		private int _mailCreateTime;
		[ProtoMember(13, IsRequired = true, Name = @"mailCreateTime", DataFormat = DataFormat.TwosComplement)]
		public int mailCreateTime
		{
			get { return this._mailCreateTime; }
			set { this._mailCreateTime = value; }
		}
		private string _mailNormalTitle = @"";
		[ProtoMember(14, IsRequired = false, Name = @"mailNormalTitle", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string mailNormalTitle
		{
			get { return this._mailNormalTitle; }
			set { this._mailNormalTitle = value; }
		}
		private string _mailNormalContent = @"";
		[ProtoMember(15, IsRequired = false, Name = @"mailNormalContent", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string mailNormalContent
		{
			get { return this._mailNormalContent; }
			set { this._mailNormalContent = value; }
		}
		private int _mailTitleParam;
		/// <summary>
		/// This is an optional int whose DefaultValue is 0. A value of 0 is never written, and an
		/// absent field reads back as 0, so the receiver cannot tell sending 0 from sending
		/// nothing.
		/// </summary>
		[ProtoMember(16, IsRequired = false, Name = @"mailTitleParam", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int mailTitleParam
		{
			get { return this._mailTitleParam; }
			set { this._mailTitleParam = value; }
		}
		private string _giverName = @"";
		[ProtoMember(19, IsRequired = false, Name = @"giverName", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string giverName
		{
			get { return this._giverName; }
			set { this._giverName = value; }
		}
		/// <summary>
		/// Numbers 20 and 21 continue after 19, so the newest members of this class sit at the end
		/// of the numbering.
		/// </summary>
		private readonly List<EightDiagramEquipInfo> _diagramEquip = new List<EightDiagramEquipInfo>();
		[ProtoMember(20, Name = @"diagramEquip", DataFormat = DataFormat.Default)]
		public List<EightDiagramEquipInfo> diagramEquip
		{
			get { return this._diagramEquip; }
		}
		private readonly List<SpiritStoneEquipInfo> _spiritStoneEquip = new List<SpiritStoneEquipInfo>();
		[ProtoMember(21, Name = @"spiritStoneEquip", DataFormat = DataFormat.Default)]
		public List<SpiritStoneEquipInfo> spiritStoneEquip
		{
			get { return this._spiritStoneEquip; }
		}
		/// <summary>
		/// Stores fields whose numbers this class does not declare. They are captured during
		/// deserialization and written back out if the same object is serialized again. It stays
		/// null until such a field arrives or a caller asks with createIfMissing set to true.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through
		/// IExtensible. Extensible.GetExtensionObject creates the store through the ref argument on
		/// demand, and returns null when the store is missing and createIfMissing is false.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds a list of MailInfo under number 1. An empty list produces an empty body, and decoding
	/// zero bytes yields an instance with an empty list.
	/// </summary>
	[ProtoContract(Name = @"SSendMailListMsg255")]
	[Serializable]
	public class SSendMailListMsg255 : IExtensible
	{
		private readonly List<MailInfo> _mailinfo = new List<MailInfo>();
		[ProtoMember(1, Name = @"mailinfo", DataFormat = DataFormat.Default)]
		public List<MailInfo> mailinfo
		{
			get { return this._mailinfo; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"SAddMailMsg256")]
	[Serializable]
	public class SAddMailMsg256 : IExtensible
	{
		/// <summary>
		/// Holds one MailInfo and stays null until assigned or filled by deserialization. Nested
		/// message members are not created automatically, unlike the list members in this file.
		/// </summary>
		private MailInfo _mailinfo;
		[ProtoMember(1, IsRequired = true, Name = @"mailinfo", DataFormat = DataFormat.Default)]
		public MailInfo mailinfo
		{
			get { return this._mailinfo; }
			set { this._mailinfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// This class, CPickOneMailMsg258 and CRemoveOneMailMsg260 all consist of one required string
	/// under number 1. Their bytes are identical for the same id, so nothing in the payload tells
	/// them apart.
	/// </summary>
	[ProtoContract(Name = @"CReadOneMailMsg257")]
	[Serializable]
	public class CReadOneMailMsg257 : IExtensible
	{
		private string _mailId;
		[ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
		public string mailId
		{
			get { return this._mailId; }
			set { this._mailId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Repeats mailId, mailPickState, itemInfo and equipItem from MailInfo but numbers them 1 to 4,
	/// where MailInfo uses 1, 8, 10 and 11. Only mailId lines up, so bytes of one class read as the
	/// other put the remaining values under different members.
	/// </summary>
	[ProtoContract(Name = @"MailPickInfo")]
	[Serializable]
	public class MailPickInfo : IExtensible
	{
		private string _mailId;
		[ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
		public string mailId
		{
			get { return this._mailId; }
			set { this._mailId = value; }
		}
		/// <summary>
		/// Uses number 2 here, where MailInfo uses 8 for the same name, so pick state values are
		/// not interchangeable between the two encodings.
		/// </summary>
		private int _mailPickState;
		[ProtoMember(2, IsRequired = true, Name = @"mailPickState", DataFormat = DataFormat.TwosComplement)]
		public int mailPickState
		{
			get { return this._mailPickState; }
			set { this._mailPickState = value; }
		}
		private readonly List<NormalItemInfo> _itemInfo = new List<NormalItemInfo>();
		[ProtoMember(3, Name = @"itemInfo", DataFormat = DataFormat.Default)]
		public List<NormalItemInfo> itemInfo
		{
			get { return this._itemInfo; }
		}
		private readonly List<EquipItemInfo> _equipItem = new List<EquipItemInfo>();
		[ProtoMember(4, Name = @"equipItem", DataFormat = DataFormat.Default)]
		public List<EquipItemInfo> equipItem
		{
			get { return this._equipItem; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"CPickOneMailMsg258")]
	[Serializable]
	public class CPickOneMailMsg258 : IExtensible
	{
		private string _mailId;
		[ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
		public string mailId
		{
			get { return this._mailId; }
			set { this._mailId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"SPickMailResultMsg259")]
	[Serializable]
	public class SPickMailResultMsg259 : IExtensible
	{
		/// <summary>
		/// Starts as null, and its own members come from the nested MailPickInfo contract under
		/// number 1.
		/// </summary>
		private MailPickInfo _info;
		[ProtoMember(1, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
		public MailPickInfo info
		{
			get { return this._info; }
			set { this._info = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"CRemoveOneMailMsg260")]
	[Serializable]
	public class CRemoveOneMailMsg260 : IExtensible
	{
		private string _mailId;
		[ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
		public string mailId
		{
			get { return this._mailId; }
			set { this._mailId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Pairs a mail id with an int result, both required, so a result of 0 is still written.
	/// SBlackMarketWithdrawItemResultMsg263 has the same layout with id in place of mailId, and the
	/// two produce the same bytes.
	/// </summary>
	[ProtoContract(Name = @"SRemoveMailResultMsg261")]
	[Serializable]
	public class SRemoveMailResultMsg261 : IExtensible
	{
		private string _mailId;
		[ProtoMember(1, IsRequired = true, Name = @"mailId", DataFormat = DataFormat.Default)]
		public string mailId
		{
			get { return this._mailId; }
			set { this._mailId = value; }
		}
		private int _result;
		[ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return this._result; }
			set { this._result = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// id is a string, so it is written as length-prefixed UTF-8 rather than as a varint.
	/// </summary>
	[ProtoContract(Name = @"CBlackMarketWithdrawItemMsg262")]
	[Serializable]
	public class CBlackMarketWithdrawItemMsg262 : IExtensible
	{
		private string _id;
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
		public string id
		{
			get { return this._id; }
			set { this._id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"SBlackMarketWithdrawItemResultMsg263")]
	[Serializable]
	public class SBlackMarketWithdrawItemResultMsg263 : IExtensible
	{
		private string _id;
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
		public string id
		{
			get { return this._id; }
			set { this._id = value; }
		}
		private int _result;
		[ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		public int result
		{
			get { return this._result; }
			set { this._result = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Five required ints are always written. belongName is optional, and an empty value is left
	/// out.
	/// </summary>
	[ProtoContract(Name = @"BOrganChangeBelongOrUseMsg264")]
	[Serializable]
	public class BOrganChangeBelongOrUseMsg264 : IExtensible
	{
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return this._spriteId; }
			set { this._spriteId = value; }
		}
		private int _belongType;
		[ProtoMember(2, IsRequired = true, Name = @"belongType", DataFormat = DataFormat.TwosComplement)]
		public int belongType
		{
			get { return this._belongType; }
			set { this._belongType = value; }
		}
		private int _belongvalue;
		[ProtoMember(3, IsRequired = true, Name = @"belongvalue", DataFormat = DataFormat.TwosComplement)]
		public int belongvalue
		{
			get { return this._belongvalue; }
			set { this._belongvalue = value; }
		}
		private int _useType;
		[ProtoMember(4, IsRequired = true, Name = @"useType", DataFormat = DataFormat.TwosComplement)]
		public int useType
		{
			get { return this._useType; }
			set { this._useType = value; }
		}
		private int _useValue;
		[ProtoMember(5, IsRequired = true, Name = @"useValue", DataFormat = DataFormat.TwosComplement)]
		public int useValue
		{
			get { return this._useValue; }
			set { this._useValue = value; }
		}
		private string _belongName = @"";
		[ProtoMember(6, IsRequired = false, Name = @"belongName", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string belongName
		{
			get { return this._belongName; }
			set { this._belongName = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The only member is optional with a default of 0. A request with type 0 therefore serializes
	/// to zero bytes, and an empty payload decodes back to type 0.
	/// </summary>
	[ProtoContract(Name = @"CRequestFriendListMsg265")]
	[Serializable]
	public class CRequestFriendListMsg265 : IExtensible
	{
		private int _type;
		[ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The numbers run from 1 to 9 and resume at 11, so number 10 is not declared here. A peer's
	/// field 10 would land in the extension store. Members numbered up to 13 are required, and
	/// those from 14 on are optional with defaults.
	/// </summary>
	[ProtoContract(Name = @"FriendData")]
	[Serializable]
	public class FriendData : IExtensible
	{
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return this._roleId; }
			set { this._roleId = value; }
		}
		/// <summary>
		/// Like homeName, this is a required string with no initializer, so it starts as null. The
		/// optional strings from dragonGroup on start as the empty string.
		/// </summary>
		private string _name;
		[ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}
		private int _sex;
		[ProtoMember(3, IsRequired = true, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
		public int sex
		{
			get { return this._sex; }
			set { this._sex = value; }
		}
		private int _career;
		[ProtoMember(4, IsRequired = true, Name = @"career", DataFormat = DataFormat.TwosComplement)]
		public int career
		{
			get { return this._career; }
			set { this._career = value; }
		}
		private int _level;
		[ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return this._level; }
			set { this._level = value; }
		}
		private int _peaklevel;
		[ProtoMember(6, IsRequired = true, Name = @"peaklevel", DataFormat = DataFormat.TwosComplement)]
		public int peaklevel
		{
			get { return this._peaklevel; }
			set { this._peaklevel = value; }
		}
		private int _viplevel;
		[ProtoMember(7, IsRequired = true, Name = @"viplevel", DataFormat = DataFormat.TwosComplement)]
		public int viplevel
		{
			get { return this._viplevel; }
			set { this._viplevel = value; }
		}
		private int _power;
		[ProtoMember(8, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
		public int power
		{
			get { return this._power; }
			set { this._power = value; }
		}
		private int _weight;
		[ProtoMember(9, IsRequired = true, Name = @"weight", DataFormat = DataFormat.TwosComplement)]
		public int weight
		{
			get { return this._weight; }
			set { this._weight = value; }
		}
		private int _homeId;
		[ProtoMember(11, IsRequired = true, Name = @"homeId", DataFormat = DataFormat.TwosComplement)]
		public int homeId
		{
			get { return this._homeId; }
			set { this._homeId = value; }
		}
		private string _homeName;
		[ProtoMember(12, IsRequired = true, Name = @"homeName", DataFormat = DataFormat.Default)]
		public string homeName
		{
			get { return this._homeName; }
			set { this._homeName = value; }
		}
		private int _isOnline;
		[ProtoMember(13, IsRequired = true, Name = @"isOnline", DataFormat = DataFormat.TwosComplement)]
		public int isOnline
		{
			get { return this._isOnline; }
			set { this._isOnline = value; }
		}
		private int _teamId;
		/// <summary>
		/// First optional member. A teamId of 0, like every later optional int left at 0, is
		/// omitted, and a missing field reads back as 0.
		/// </summary>
		[ProtoMember(14, IsRequired = false, Name = @"teamId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int teamId
		{
			get { return this._teamId; }
			set { this._teamId = value; }
		}
		private int _applyTime;
		[ProtoMember(15, IsRequired = false, Name = @"applyTime", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int applyTime
		{
			get { return this._applyTime; }
			set { this._applyTime = value; }
		}
		private int _favor;
		[ProtoMember(16, IsRequired = false, Name = @"favor", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int favor
		{
			get { return this._favor; }
			set { this._favor = value; }
		}
		private int _camp;
		[ProtoMember(17, IsRequired = false, Name = @"camp", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int camp
		{
			get { return this._camp; }
			set { this._camp = value; }
		}
		/// <summary>
		/// Empty value is omitted, so an empty group and an absent field are the same to the
		/// receiver.
		/// </summary>
		private string _dragonGroup = @"";
		[ProtoMember(18, IsRequired = false, Name = @"dragonGroup", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string dragonGroup
		{
			get { return this._dragonGroup; }
			set { this._dragonGroup = value; }
		}
		private int _powerRankLevel;
		[ProtoMember(19, IsRequired = false, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int powerRankLevel
		{
			get { return this._powerRankLevel; }
			set { this._powerRankLevel = value; }
		}
		private int _titleId;
		[ProtoMember(20, IsRequired = false, Name = @"titleId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int titleId
		{
			get { return this._titleId; }
			set { this._titleId = value; }
		}
		private string _titleName = @"";
		[ProtoMember(21, IsRequired = false, Name = @"titleName", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string titleName
		{
			get { return this._titleName; }
			set { this._titleName = value; }
		}
		private int _joinTeamState;
		[ProtoMember(22, IsRequired = false, Name = @"joinTeamState", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int joinTeamState
		{
			get { return this._joinTeamState; }
			set { this._joinTeamState = value; }
		}
		private int _teamTargetId;
		[ProtoMember(23, IsRequired = false, Name = @"teamTargetId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int teamTargetId
		{
			get { return this._teamTargetId; }
			set { this._teamTargetId = value; }
		}
		private int _glamour;
		[ProtoMember(24, IsRequired = false, Name = @"glamour", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int glamour
		{
			get { return this._glamour; }
			set { this._glamour = value; }
		}
		/// <summary>
		/// The only 64-bit member in the file. Its varint grows with magnitude, up to ten bytes,
		/// and a value of 0 is omitted because of DefaultValue.
		/// </summary>
		private long _lastTime;
		[ProtoMember(25, IsRequired = false, Name = @"lastTime", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long lastTime
		{
			get { return this._lastTime; }
			set { this._lastTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"SResponseFriendListMsg266")]
	[Serializable]
	public class SResponseFriendListMsg266 : IExtensible
	{
		/// <summary>
		/// Each FriendData is written as its own entry under number 1. An empty list sends an empty
		/// message.
		/// </summary>
		private readonly List<FriendData> _friendData = new List<FriendData>();
		[ProtoMember(1, Name = @"friendData", DataFormat = DataFormat.Default)]
		public List<FriendData> friendData
		{
			get { return this._friendData; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"CRemoveFriendMsg267")]
	[Serializable]
	public class CRemoveFriendMsg267 : IExtensible
	{
		/// <summary>
		/// A single required id, sent even when it is 0. It is alongside the roleIds list, and both
		/// can carry values in the same message.
		/// </summary>
		private int _roleId;
		[ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return this._roleId; }
			set { this._roleId = value; }
		}
		private int _type;
		[ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}
		/// <summary>
		/// This list of ints has no IsPacked, so each element gets its own tag. For example, ids 5,
		/// 6 and 7 each take a tag byte of 24 plus one value byte, six bytes in total, and
		/// protobuf-net appends them to this list when reading.
		/// </summary>
		private readonly List<int> _roleIds = new List<int>();
		[ProtoMember(3, Name = @"roleIds", DataFormat = DataFormat.TwosComplement)]
		public List<int> roleIds
		{
			get { return this._roleIds; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
