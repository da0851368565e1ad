/*
 * Defines protobuf-net data contracts for a block of messages: item pickup and drops, bag
 * equipment queries, item use, organ triggers and transfers, floating damage, battle state, combat
 * power, experience and level-up. Each class only holds values. The ProtoMember tag numbers, not
 * the property or contract names, fix the wire layout, so renumbering a tag breaks compatibility
 * with any peer built from the old layout. Nested types such as FloatingHurt, CombatPowerInfo,
 * EquipItemInfo and Vector2Msg are embedded as length-delimited sub-messages. Every class
 * implements IExtensible, so fields it does not declare are kept in a per-instance extension
 * object rather than dropped.
 */
namespace message  
{
	using System;
	using System.Collections.Generic;


	[Serializable, ProtoBuf.ProtoContract(Name=@"CPickItemMsg133")]
	public partial class CPickItemMsg133 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds fields read from the wire whose tags this class does not declare. It stays null
		/// until ProtoBuf.Extensible creates it, and it lets a decoded message be re-encoded with
		/// that extra data intact.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Readonly and created up front, so spriteIds is never null. protobuf-net adds decoded
		/// items to this existing list instead of assigning a new one, which is why the property
		/// needs no setter.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _spriteIds = new System.Collections.Generic.List<int>();
		/// <summary>
		/// Without IsPacked each id is written as its own tag-1 varint. An empty list writes
		/// nothing, so a reader cannot tell an empty list from an absent one. With TwosComplement,
		/// a negative id costs ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, Name=@"spriteIds", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> spriteIds {
			get { return _spriteIds; }
		}

		/// <summary>
		/// Explicit IExtensible member called by protobuf-net. With createIfMissing false it
		/// returns the current extension object, which may be null. With true it allocates one
		/// through the ref to extensionObject, so later calls see the same instance.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoBuf.ProtoContract(Name=@"BPickResultMsg134")]
	public partial class BPickResultMsg134 : ProtoBuf.IExtensible
	{
		private int _roleId;
		private int _spriteId;
		private bool _success;
		private int _itemModelId = default(int);
		private int _num = default(int);
		private string _uuid = "";
		private Vector2Msg _pos = default(Vector2Msg);
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// IsRequired makes roleId, spriteId and success always written, even when they hold 0 or
		/// false, so tags 1 to 3 are present in every encoded result.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}

		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"success", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}

		/// <summary>
		/// Optional, with a DefaultValue equal to the field initializer. A 0 is skipped on write,
		/// and a missing tag leaves the initializer's 0, so both cases read back identically. num
		/// follows the same rule.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"itemModelId", DataFormat = ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
		public int itemModelId
		{
			get { return _itemModelId; }
			set { _itemModelId = value; }
		}

		[ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}

		/// <summary>
		/// The initializer and DefaultValue agree, so a uuid that was never changed omits tag 6
		/// entirely.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"uuid", DataFormat = ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue("")]
		public string uuid
		{
			get { return _uuid; }
			set { _uuid = value; }
		}

		/// <summary>
		/// pos is a nested Vector2Msg whose default is null. A null pos omits tag 7, so code
		/// reading this message has to allow for pos being null.
		/// </summary>
		[ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pos", DataFormat = ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(null)]
		public Vector2Msg pos
		{
			get { return _pos; }
			set { _pos = value; }		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoBuf.ProtoContract(Name=@"CSendToInstanceEntryMsg135")]
	public partial class CSendToInstanceEntryMsg135 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Declares no members, so an instance encodes to zero bytes unless extension data was
		/// captured when it was read.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoBuf.ProtoContract(Name=@"SSendToInstanceEntryResultMsg136")]
	public partial class SSendToInstanceEntryResultMsg136 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// success is required, so false is written explicitly rather than being left out the way
		/// optional defaults are.
		/// </summary>
		private bool _success;
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"success", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoBuf.ProtoContract(Name=@"SMoveToTeamLeaderResultMsg137")]
	public partial class SMoveToTeamLeaderResultMsg137 : ProtoBuf.IExtensible
	{
		private bool _success;
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Same single required bool shape as the previous result message; the two are
		/// distinguished only by their contract type, not by their bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"success", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoBuf.ProtoContract(Name=@"BDropSpriteEnterMsg138")]
	public partial class BDropSpriteEnterMsg138 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Fields are declared in a different order from their tags: equipId sits before
		/// protectTime but is tag 11. protobuf-net writes by tag number, so reordering declarations
		/// changes nothing on the wire.
		/// </summary>
		private int _id;
		private int _modelId;
		private Vector2Msg _curPos;
		private Vector2Msg _bornEffectStartPos;
		private int _currState;
		private int _ownerId;
		private string _equipId = "";
		private int _protectTime;
		private int _count;
		private int _belongType;
		private int _belongValue;
		private bool _itemIsBind = default(bool);
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"modelId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int modelId
		{
			get { return _modelId; }
			set { _modelId = value; }
		}

		/// <summary>
		/// curPos and bornEffectStartPos are required nested Vector2Msg values with no initializer,
		/// so a newly built instance holds null for both until they are assigned.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"curPos", DataFormat = ProtoBuf.DataFormat.Default)]
		public Vector2Msg curPos
		{
			get { return _curPos; }
			set { _curPos = value; }
		}

		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bornEffectStartPos", DataFormat = ProtoBuf.DataFormat.Default)]
		public Vector2Msg bornEffectStartPos
		{
			get { return _bornEffectStartPos; }
			set { _bornEffectStartPos = value; }
		}

		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currState
		{
			get { return _currState; }
			set { _currState = value; }
		}

		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"ownerId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int ownerId
		{
			get { return _ownerId; }
			set { _ownerId = value; }
		}

		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"protectTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int protectTime
		{
			get { return _protectTime; }
			set { _protectTime = value; }
		}

		/// <summary>
		/// count, belongType and belongValue are plain required ints. Nothing here limits their
		/// range, so any bounds have to be checked by the code that fills or reads them.
		/// </summary>
		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"count", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"belongType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int belongType
		{
			get { return _belongType; }
			set { _belongType = value; }
		}

		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"belongValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int belongValue
		{
			get { return _belongValue; }
			set { _belongValue = value; }
		}

		/// <summary>
		/// Tags 11 and 12 are the only optional members of this message. An itemIsBind of false is
		/// not written, and a reader that finds no tag 12 keeps false.
		/// </summary>
		[ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"equipId", DataFormat = ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue("")]
		public string equipId
		{
			get { return _equipId; }
			set { _equipId = value; }
		}

		[ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"itemIsBind", DataFormat = ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
		public bool itemIsBind
		{
			get { return _itemIsBind; }
			set { _itemIsBind = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	[Serializable, ProtoBuf.ProtoContract(Name=@"CAuthenticateMoreEquip139")]
	public partial class CAuthenticateMoreEquip139 : ProtoBuf.IExtensible
	{
		private int _bagType;
		private readonly System.Collections.Generic.List<int> _qualityType = new System.Collections.Generic.List<int>();
		private bool _onlySuitable = default(bool);
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// bagType is required, while the list and onlySuitable after it are optional.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int bagType
		{
			get { return _bagType; }
			set { _bagType = value; }
		}

		/// <summary>
		/// Repeated and not packed, so each entry is its own tag-2 varint. A reader appends into
		/// the existing list, so deserializing into a reused instance adds to the entries it
		/// already held.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"qualityType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> qualityType {
			get { return _qualityType; }
		}

		/// <summary>
		/// An onlySuitable of false is omitted, and a missing tag reads back as false.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"onlySuitable", DataFormat = ProtoBuf.DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
		public bool onlySuitable
		{
			get { return _onlySuitable; }
			set { _onlySuitable = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 发送血量掉落信息
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"BFloatingHurtMsg140")]
	public partial class BFloatingHurtMsg140 : ProtoBuf.IExtensible
	{
		private int _targetId;
		private readonly System.Collections.Generic.List<FloatingHurt> _hurts = new System.Collections.Generic.List<FloatingHurt>();
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// targetId is required and always written, even when no hurts are listed.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int targetId
		{
			get { return _targetId; }
			set { _targetId = value; }
		}

		/// <summary>
		/// Each FloatingHurt is written as a separate length-delimited tag-2 entry in list order,
		/// and the receiver rebuilds the list in that same order.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"hurts", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<FloatingHurt> hurts {
			get { return _hurts; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 伤害
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"FloatingHurt")]
	public partial class FloatingHurt : ProtoBuf.IExtensible
	{
		private int _spriteId;
		/// <summary>
		/// name is required but has no initializer, so it is null until assigned, unlike the
		/// optional strings elsewhere in this namespace that start from their DefaultValue.
		/// </summary>
		private string _name;
		private int _hurt;
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// hurt is a signed varint; a negative value is allowed by the type but takes ten bytes on
		/// the wire.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hurt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int hurt
		{
			get { return _hurt; }
			set { _hurt = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// （外形）装备列表
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"SRoleEquipItemList141")]
	public partial class SRoleEquipItemList141 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Never null. Each EquipItemInfo becomes its own tag-1 sub-message, and an empty list
		/// produces an empty body.
		/// </summary>
		private readonly System.Collections.Generic.List<EquipItemInfo> _equipItemInfos = new System.Collections.Generic.List<EquipItemInfo>();
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, Name=@"equipItemInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<EquipItemInfo> equipItemInfos {
			get { return _equipItemInfos; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 请求使用道具
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"CRoleUseItem142")]
	public partial class CRoleUseItem142 : ProtoBuf.IExtensible
	{
		private int _itemId;
		/// <summary>
		/// isBind here is an int, not a bool as itemIsBind is in BDropSpriteEnterMsg138, so any
		/// integer value passes through unchanged.
		/// </summary>
		private int _isBind;
		/// <summary>
		/// itemNum and bagType default to 0 and are omitted when 0, so a receiver cannot
		/// distinguish an explicit 0 from a value that was never set.
		/// </summary>
		private int _itemNum = default(int);
		private int _bagType = default(int);
		private readonly System.Collections.Generic.List<int> _mParams = new System.Collections.Generic.List<int>();
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isBind", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int isBind
		{
			get { return _isBind; }
			set { _isBind = value; }
		}

		[ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"itemNum", DataFormat = ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
		public int itemNum
		{
			get { return _itemNum; }
			set { _itemNum = value; }
		}
		[ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bagType", DataFormat = ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
		public int bagType
		{
			get { return _bagType; }
			set { _bagType = value; }
		}

		/// <summary>
		/// mParams is an open list of ints kept in order, one tag-5 varint per element; the type
		/// itself gives no meaning to any position.
		/// </summary>
		[ProtoBuf.ProtoMember(5, Name=@"mParams", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> mParams {
			get { return _mParams; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 使用道具结果
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"SRoleUseItemResult143")]
	public partial class SRoleUseItemResult143 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Tags 1, 2, 4 and 5 have the same names and types as in CRoleUseItem142. Tag 3 differs,
		/// and tag 6 is added.
		/// </summary>
		private int _itemId;
		private int _isBind;
		private int _result;
		private int _bagType = default(int);
		private readonly System.Collections.Generic.List<int> _mParams = new System.Collections.Generic.List<int>();
		private int _usenum = default(int);
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isBind", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int isBind
		{
			get { return _isBind; }
			set { _isBind = value; }
		}

		/// <summary>
		/// Tag 3 is the required result here but the optional itemNum in CRoleUseItem142. Bytes
		/// encoded as one of these classes therefore decode wrongly as the other.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		[ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bagType", DataFormat = ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
		public int bagType
		{
			get { return _bagType; }
			set { _bagType = value; }
		}

		[ProtoBuf.ProtoMember(5, Name=@"mParams", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> mParams {
			get { return _mParams; }
		}

		/// <summary>
		/// usenum is optional with default 0, so a result without tag 6 reads back as 0.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"usenum", DataFormat = ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
		public int usenum
		{
			get { return _usenum; }
			set { _usenum = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 广播机关子状态改变
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"BOrganChangeSubStateMsg144")]
	public partial class BOrganChangeSubStateMsg144 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Both members are required, so every encoded message carries spriteId and subState, even
		/// when either is 0.
		/// </summary>
		private int _spriteId;
		private int _subState;
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"subState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int subState
		{
			get { return _subState; }
			set { _subState = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 触发机关
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"CTriggerOrganMsg145")]
	public partial class CTriggerOrganMsg145 : ProtoBuf.IExtensible
	{
		private int _organId;
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// organId is the only member and is always written.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"organId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int organId
		{
			get { return _organId; }
			set { _organId = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 广播机关传送效果
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"BOrganTransmitMsg146")]
	public partial class BOrganTransmitMsg146 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Three required ints and a required nested Vector2Msg. targetPos has no initializer, so
		/// it must be assigned before the message is sent.
		/// </summary>
		private int _spriteId;
		private int _fromOrganModelId;
		private int _targetOrganId;
		private Vector2Msg _targetPos;
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}

		/// <summary>
		/// fromOrganModelId and targetOrganId are separate ints, so the source and target are
		/// carried independently in each message.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fromOrganModelId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fromOrganModelId
		{
			get { return _fromOrganModelId; }
			set { _fromOrganModelId = value; }
		}

		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetOrganId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int targetOrganId
		{
			get { return _targetOrganId; }
			set { _targetOrganId = value; }
		}

		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"targetPos", DataFormat = ProtoBuf.DataFormat.Default)]
		public Vector2Msg targetPos
		{
			get { return _targetPos; }
			set { _targetPos = value; }		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 战斗状态改变
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"SRoleBattleStateChangeMsg147")]
	public partial class SRoleBattleStateChangeMsg147 : ProtoBuf.IExtensible
	{
		private bool _battleState;
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// battleState is required, so both true and false are sent explicitly.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleState", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool battleState
		{
			get { return _battleState; }
			set { _battleState = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 战力信息
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"CombatPowerInfo")]
	public partial class CombatPowerInfo : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Two required ints followed by two optional members that are left out when they hold 0.
		/// </summary>
		private int _combatPowerType;
		private int _combatPowerValue;
		private int _rankNum = default(int);
		private float _transcendNum = default(float);
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"combatPowerType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int combatPowerType
		{
			get { return _combatPowerType; }
			set { _combatPowerType = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"combatPowerValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int combatPowerValue
		{
			get { return _combatPowerValue; }
			set { _combatPowerValue = value; }
		}

		[ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rankNum", DataFormat = ProtoBuf.DataFormat.TwosComplement), System.ComponentModel.DefaultValue(default(int))]
		public int rankNum
		{
			get { return _rankNum; }
			set { _rankNum = value; }
		}

		/// <summary>
		/// FixedSize writes transcendNum as a four-byte float, the only encoding protobuf defines
		/// for float. A value of 0 is omitted and reads back as 0.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"transcendNum", DataFormat = ProtoBuf.DataFormat.FixedSize), System.ComponentModel.DefaultValue(default(float))]
		public float transcendNum
		{
			get { return _transcendNum; }
			set { _transcendNum = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 发送战力信息更新
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"SSendCombatPowerInfoUpdate148")]
	public partial class SSendCombatPowerInfoUpdate148 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Never null. Each CombatPowerInfo is a separate tag-1 sub-message, so one update can
		/// carry any number of entries, including none.
		/// </summary>
		private readonly System.Collections.Generic.List<CombatPowerInfo> _combatPowerInfo = new System.Collections.Generic.List<CombatPowerInfo>();
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, Name=@"combatPowerInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<CombatPowerInfo> combatPowerInfo {
			get { return _combatPowerInfo; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 经验改变
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"SRoleExpUpdate149")]
	public partial class SRoleExpUpdate149 : ProtoBuf.IExtensible
	{
		private int _exp;
		private ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// exp is a 32-bit signed int, so it cannot hold values above 2147483647.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// 升级
	/// </summary>
	[Serializable, ProtoBuf.ProtoContract(Name=@"SAccLevelUpMsg150")]
	public partial class SAccLevelUpMsg150 : ProtoBuf.IExtensible
	{
		/// <summary>
		/// All three members are required, so oldlevel, newlevel and currExp are written even when
		/// equal.
		/// </summary>
		private int _oldlevel;
		private int _newlevel;
		private int _currExp;
		private ProtoBuf.IExtension extensionObject;

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"oldlevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int oldlevel
		{
			get { return _oldlevel; }
			set { _oldlevel = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"newlevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int newlevel
		{
			get { return _newlevel; }
			set { _newlevel = value; }
		}

		/// <summary>
		/// currExp travels with the level change, so a receiver can set experience from this
		/// message without a separate SRoleExpUpdate149.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currExp
		{
			get { return _currExp; }
			set { _currExp = value; }
		}

		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
