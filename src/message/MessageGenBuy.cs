/*
 * Declares protobuf-net message contracts. Each class only stores field values and has no
 * behaviour of its own. protobuf-net reads and writes each property by its ProtoMember number, so
 * those numbers, not the C# or Name strings, set the binary layout. The classes link through
 * nested messages: FashionBuyInfo embeds RechargeInfo, STreasureList2480 and SCommonTreasure2482
 * carry TreasureInformation, which lists UnlockCondition entries, and SResponseBoxPreviewMsg2800
 * lists BoxPreviewInfo. Every class implements IExtensible, so fields that a reader has no
 * property for are kept instead of discarded.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using System.Collections.Generic;
namespace message
{
	/// <summary>
	/// Fields 1 to 12, apart from the list at 3, are marked required and are written even when
	/// zero. Fields 13 to 16 are optional and are skipped when they equal their DefaultValue. For
	/// example, an offer with skillShow 0 and endTime 0 spends no bytes on those two fields.
	/// </summary>
	[Serializable, ProtoContract(Name = @"FashionBuyInfo")]
	public class FashionBuyInfo : IExtensible
	{
		/// <summary>
		/// With TwosComplement the int is encoded as a plain varint. A value of 5 takes one byte
		/// after the tag byte 0x08, but a negative value takes ten bytes because it is
		/// sign-extended to 64 bits first.
		/// </summary>
		private int _fashionBuyId;
		private string _tabTxt;
		/// <summary>
		/// The list is readonly and has no setter. protobuf-net fills it by adding to this same
		/// instance, so every FashionBuyInfo owns one list that is never null. Each element is
		/// written under its own tag 3, and an empty list writes nothing. Deserializing into an
		/// object that already holds items appends to them rather than replacing them.
		/// </summary>
		private readonly List<ItemInfo> _sellItems = new List<ItemInfo>();
		private ItemInfo _costItem;
		private int _powerShow;
		private string _returnTxt;
		private string _modelIdStr;
		private string _displayNameUrl;
		private string _messageUrl;
		private string _titleUrl;
		private int _buyState;
		private int _lastDay;
		private int _skillShow;
		/// <summary>
		/// This initializer equals the DefaultValue on field 14. The writer therefore omits an
		/// unchanged value, and a reader that finds no field 14 keeps this same value.
		/// </summary>
		private string _buttonTxt = "";
		private int _endTime;
		/// <summary>
		/// For a class, default(RechargeInfo) is null. Together with DefaultValue(null) on field
		/// 16, this means the field is omitted until a value is assigned.
		/// </summary>
		private RechargeInfo _rechangeInfo = default(RechargeInfo);
		/// <summary>
		/// Changing this number, or any other ProtoMember number, breaks the exchange with peers
		/// that use the old number. Renaming the property does not.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"fashionBuyId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fashionBuyId
		{
			get { return _fashionBuyId; }
			set { _fashionBuyId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"tabTxt", DataFormat = ProtoBuf.DataFormat.Default)]
		public string tabTxt
		{
			get { return _tabTxt; }
			set { _tabTxt = value; }
		}
		/// <summary>
		/// No IsRequired here. Repeated fields have no required form, and their presence depends
		/// only on whether the list has items.
		/// </summary>
		[ProtoMember(3, Name = @"sellItems", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<ItemInfo> sellItems
		{
			get { return _sellItems; }
		}
		[ProtoMember(4, IsRequired = true, Name = @"costItem", DataFormat = ProtoBuf.DataFormat.Default)]
		public ItemInfo costItem
		{
			get { return _costItem; }
			set { _costItem = value; }
		}
		[ProtoMember(5, IsRequired = true, Name = @"powerShow", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int powerShow
		{
			get { return _powerShow; }
			set { _powerShow = value; }
		}
		[ProtoMember(6, IsRequired = true, Name = @"returnTxt", DataFormat = ProtoBuf.DataFormat.Default)]
		public string returnTxt
		{
			get { return _returnTxt; }
			set { _returnTxt = value; }
		}
		[ProtoMember(7, IsRequired = true, Name = @"modelIdStr", DataFormat = ProtoBuf.DataFormat.Default)]
		public string modelIdStr
		{
			get { return _modelIdStr; }
			set { _modelIdStr = value; }
		}
		[ProtoMember(8, IsRequired = true, Name = @"displayNameUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string displayNameUrl
		{
			get { return _displayNameUrl; }
			set { _displayNameUrl = value; }
		}
		[ProtoMember(9, IsRequired = true, Name = @"messageUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string messageUrl
		{
			get { return _messageUrl; }
			set { _messageUrl = value; }
		}
		[ProtoMember(10, IsRequired = true, Name = @"titleUrl", DataFormat = ProtoBuf.DataFormat.Default)]
		public string titleUrl
		{
			get { return _titleUrl; }
			set { _titleUrl = value; }
		}
		[ProtoMember(11, IsRequired = true, Name = @"buyState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int buyState
		{
			get { return _buyState; }
			set { _buyState = value; }
		}
		[ProtoMember(12, IsRequired = true, Name = @"lastDay", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int lastDay
		{
			get { return _lastDay; }
			set { _lastDay = value; }
		}
		[ProtoMember(13, IsRequired = false, Name = @"skillShow", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int skillShow
		{
			get { return _skillShow; }
			set { _skillShow = value; }
		}
		[ProtoMember(14, IsRequired = false, Name = @"buttonTxt", DataFormat = ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string buttonTxt
		{
			get { return _buttonTxt; }
			set { _buttonTxt = value; }
		}
		[ProtoMember(15, IsRequired = false, Name = @"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		/// <summary>
		/// Field numbers above 15 need a two-byte tag. For this length-delimited field the key is
		/// (16 &lt;&lt; 3) | 2 = 130, which does not fit in one varint byte, while fields 1 to 15
		/// take one byte.
		/// </summary>
		[ProtoMember(16, IsRequired = false, Name = @"rechangeInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RechargeInfo rechangeInfo
		{
			get { return _rechangeInfo; }
			set { _rechangeInfo = value; }
		}
		/// <summary>
		/// Holds fields read from the stream that match no property here.
		/// Extensible.GetExtensionObject creates the holder lazily, only when createIfMissing is
		/// true. The held fields are written back when the object is serialized again, so data
		/// passes through unchanged.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Both fields are optional with default zero, so an all-zero RechargeInfo has an empty body.
	/// Its parent still writes tag 16 with length 0, which lets a reader tell an assigned but empty
	/// instance apart from an absent one.
	/// </summary>
	[Serializable, ProtoContract(Name = @"RechargeInfo")]
	public class RechargeInfo : IExtensible
	{
		private int _rechargeId;
		private int _rechargeEx;
		[ProtoMember(1, IsRequired = false, Name = @"rechargeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int rechargeId
		{
			get { return _rechargeId; }
			set { _rechargeId = value; }
		}
		[ProtoMember(2, IsRequired = false, Name = @"rechargeEx", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int rechargeEx
		{
			get { return _rechargeEx; }
			set { _rechargeEx = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/// <summary>
	/// Both fields are required, so the body always has two entries. With fashionBuyId 3 and
	/// buyType 1 the bytes are 08 03 10 01, four bytes in all.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CBuyFashionOnFashionBuyActMsg2461")]
	public class CBuyFashionOnFashionBuyActMsg2461 : IExtensible
	{
		private int _fashionBuyId;
		private int _buyType;
		[ProtoMember(1, IsRequired = true, Name = @"fashionBuyId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fashionBuyId
		{
			get { return _fashionBuyId; }
			set { _fashionBuyId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"buyType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int buyType
		{
			get { return _buyType; }
			set { _buyType = value; }
		}
        private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// The property names match FashionBuyInfo fields 1, 11 and 12, but here they are numbered 1, 2
	/// and 3. The two messages are therefore not wire-compatible, and values must be copied
	/// property by property rather than reparsed.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SFashionBuyActbuyStateUpdateMsg2462")]
	public class SFashionBuyActbuyStateUpdateMsg2462 : IExtensible
	{
		private int _fashionBuyId;
		private int _buyState;
		private int _lastDay;
		[ProtoMember(1, IsRequired = true, Name = @"fashionBuyId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int fashionBuyId
		{
			get { return _fashionBuyId; }
			set { _fashionBuyId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"buyState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int buyState
		{
			get { return _buyState; }
			set { _buyState = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"lastDay", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int lastDay
		{
			get { return _lastDay; }
			set { _lastDay = value; }
		}
        private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Both fields are optional and default to zero. A request with both values at 0 serializes to
	/// zero bytes, and the reader rebuilds it as zeros.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CFirstPassReward2465")]
	public class CFirstPassReward2465 : IExtensible
	{
		private int _passType;
		private int _instacneId;
		[ProtoMember(1, IsRequired = false, Name = @"passType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int passType
		{
			get { return _passType; }
			set { _passType = value; }
		}
		[ProtoMember(2, IsRequired = false, Name = @"instacneId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int instacneId
		{
			get { return _instacneId; }
			set { _instacneId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Field 1 differs in name from field 1 of CFirstPassReward2465, but the number, type and
	/// encoding match. Field 2 matches fully. Bytes from either class decode into the other.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SFirstPassReward2466")]
	public class SFirstPassReward2466 : IExtensible
	{
		private int _instanceType;
		private int _instacneId;
		[ProtoMember(1, IsRequired = false, Name = @"instanceType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int instanceType
		{
			get { return _instanceType; }
			set { _instanceType = value; }
		}
		[ProtoMember(2, IsRequired = false, Name = @"instacneId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int instacneId
		{
			get { return _instacneId; }
			set { _instacneId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// This class has no fields, so it always serializes to an empty body. Any bytes it receives
	/// end up in the extension holder.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CRequestPulseBaseMsg2467")]
	public class CRequestPulseBaseMsg2467 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// All six ints are required and always written. The smallest body, with every value 0, is
	/// twelve bytes: one tag byte and one value byte per field.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SResponsePulseBaseMsg2468")]
	public class SResponsePulseBaseMsg2468 : IExtensible
	{
		private int _currType;
		private int _currLevel;
		private int _currLevelExp;
		private int _currGrade;
		private int _currGradeValue;
		private int _currChapterId;
		[ProtoMember(1, IsRequired = true, Name = @"currType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currType
		{
			get { return _currType; }
			set { _currType = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"currLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currLevel
		{
			get { return _currLevel; }
			set { _currLevel = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"currLevelExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currLevelExp
		{
			get { return _currLevelExp; }
			set { _currLevelExp = value; }
		}
		[ProtoMember(4, IsRequired = true, Name = @"currGrade", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currGrade
		{
			get { return _currGrade; }
			set { _currGrade = value; }
		}
		[ProtoMember(5, IsRequired = true, Name = @"currGradeValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currGradeValue
		{
			get { return _currGradeValue; }
			set { _currGradeValue = value; }
		}
		[ProtoMember(6, IsRequired = true, Name = @"currChapterId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currChapterId
		{
			get { return _currChapterId; }
			set { _currChapterId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// isAutoBuy is required, so false is still written as 10 00. isOneKey is omitted when false.
	/// For example, currType 2 with both flags false encodes as 08 02 10 00, and setting isOneKey
	/// adds 18 01.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CUpPulseBaseLevelMsg2469")]
	public class CUpPulseBaseLevelMsg2469 : IExtensible
	{
		/// <summary>
		/// currType is encoded as field 1 here, just as in SResponsePulseBaseMsg2468 and
		/// SUpPulseBaseLevelResultMsg2470.
		/// </summary>
		private int _currType;
		private bool _isAutoBuy;
		private bool _isOneKey;
		[ProtoMember(1, IsRequired = true, Name = @"currType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currType
		{
			get { return _currType; }
			set { _currType = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"isAutoBuy", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isAutoBuy
		{
			get { return _isAutoBuy; }
			set { _isAutoBuy = value; }
		}
		[ProtoMember(3, IsRequired = false, Name = @"isOneKey", DataFormat = ProtoBuf.DataFormat.Default)]
		[DefaultValue(false)]
		public bool isOneKey
		{
			get { return _isOneKey; }
			set { _isOneKey = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// The numbers, names and types match SResponsePulseBaseMsg2468 field for field. A payload of
	/// either class decodes into the other without loss.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SUpPulseBaseLevelResultMsg2470")]
	public class SUpPulseBaseLevelResultMsg2470 : IExtensible
	{
		private int _currType;
		private int _currLevel;
		private int _currLevelExp;
		private int _currGrade;
		private int _currGradeValue;
		private int _currChapterId;
		[ProtoMember(1, IsRequired = true, Name = @"currType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currType
		{
			get { return _currType; }
			set { _currType = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"currLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currLevel
		{
			get { return _currLevel; }
			set { _currLevel = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"currLevelExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currLevelExp
		{
			get { return _currLevelExp; }
			set { _currLevelExp = value; }
		}
		[ProtoMember(4, IsRequired = true, Name = @"currGrade", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currGrade
		{
			get { return _currGrade; }
			set { _currGrade = value; }
		}
		[ProtoMember(5, IsRequired = true, Name = @"currGradeValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currGradeValue
		{
			get { return _currGradeValue; }
			set { _currGradeValue = value; }
		}
		[ProtoMember(6, IsRequired = true, Name = @"currChapterId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currChapterId
		{
			get { return _currChapterId; }
			set { _currChapterId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// The body holds only repeated field 1. An empty list gives zero bytes, and a reader then sees
	/// an empty list rather than null because the list is created with the object.
	/// </summary>
	[Serializable, ProtoContract(Name = @"STreasureList2480")]
	public class STreasureList2480 : IExtensible
	{
		/// <summary>
		/// The list is get-only and created per instance. protobuf-net adds one TreasureInformation
		/// for each field-1 entry it reads, in stream order.
		/// </summary>
		private readonly List<TreasureInformation> _treasureInformation = new List<TreasureInformation>();
		[ProtoMember(1, Name = @"treasureInformation", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<TreasureInformation> treasureInformation
		{
			get { return _treasureInformation; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Shared by STreasureList2480, as list elements, and by SCommonTreasure2482, as a single
	/// value. A change to its fields affects both messages. Five scalars are required, and the
	/// condition list is repeated.
	/// </summary>
	[Serializable, ProtoContract(Name = @"TreasureInformation")]
	public class TreasureInformation : IExtensible
	{
		private int _treasureId;
		private int _currLevel;
		private int _currDevourExp;
		private bool _isUnlock;
		private bool _isActivation;
		/// <summary>
		/// Filled in place like the other get-only lists. An entry with no conditions writes
		/// nothing for field 6, and it reads back as an empty list.
		/// </summary>
		private readonly List<UnlockCondition> _unlockCondition = new List<UnlockCondition>();
		[ProtoMember(1, IsRequired = true, Name = @"treasureId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int treasureId
		{
			get { return _treasureId; }
			set { _treasureId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"currLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currLevel
		{
			get { return _currLevel; }
			set { _currLevel = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"currDevourExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int currDevourExp
		{
			get { return _currDevourExp; }
			set { _currDevourExp = value; }
		}
		/// <summary>
		/// Bools use varint 0 or 1. Because the field is required, false is still sent as 20 00.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"isUnlock", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isUnlock
		{
			get { return _isUnlock; }
			set { _isUnlock = value; }
		}
		[ProtoMember(5, IsRequired = true, Name = @"isActivation", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isActivation
		{
			get { return _isActivation; }
			set { _isActivation = value; }
		}
		[ProtoMember(6, Name = @"unlockCondition", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<UnlockCondition> unlockCondition
		{
			get { return _unlockCondition; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Both fields are required, so each condition costs at least four bytes: tag and value for
	/// upId and for isComplete.
	/// </summary>
	[Serializable, ProtoContract(Name = @"UnlockCondition")]
	public class UnlockCondition : IExtensible
	{
		private int _upId;
		private bool _isComplete;
		[ProtoMember(1, IsRequired = true, Name = @"upId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int upId
		{
			get { return _upId; }
			set { _upId = value; }
		}

		[ProtoMember(2, IsRequired = true, Name = @"isComplete", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isComplete
		{
			get { return _isComplete; }
			set { _isComplete = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// One required int, so the body is never empty. For example, treasureId 7 gives 08 07.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CActivatedTreasure2481")]
	public class CActivatedTreasure2481 : IExtensible
	{
		private int _treasureId;

		[ProtoMember(1, IsRequired = true, Name = @"treasureId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int treasureId
		{
			get { return _treasureId; }
			set { _treasureId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Wraps a single TreasureInformation instead of a list. The field starts as null, and
	/// protobuf-net sets it when field 1 is read.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SCommonTreasure2482")]
	public class SCommonTreasure2482 : IExtensible
	{
		private TreasureInformation _treasureInformation = default(TreasureInformation);
		[ProtoMember(1, IsRequired = true, Name = @"treasureInformation", DataFormat = ProtoBuf.DataFormat.Default)]
		public TreasureInformation treasureInformation
		{
			get { return _treasureInformation; }
			set { _treasureInformation = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// A single required box number, written even when it is 0.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CRequestBoxPreviewMsg2799")]
	public class CRequestBoxPreviewMsg2799 : IExtensible
	{
		private int _boxId;
		[ProtoMember(1, IsRequired = true, Name = @"boxId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int boxId
		{
			get { return _boxId; }
			set { _boxId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// result and boxid are always written. infos is repeated, so a response with no entries
	/// carries only the two scalars.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SResponseBoxPreviewMsg2800")]
	public class SResponseBoxPreviewMsg2800 : IExtensible
	{
		private int _result;
		private int _boxid;
		/// <summary>
		/// Created per instance and filled in place, so callers can iterate over it without a null
		/// check.
		/// </summary>
		private readonly List<BoxPreviewInfo> _infos = new List<BoxPreviewInfo>();
		[ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"boxid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int boxid
		{
			get { return _boxid; }
			set { _boxid = value; }
		}
		[ProtoMember(3, Name = @"infos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<BoxPreviewInfo> infos
		{
			get { return _infos; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// isHad is an int with TwosComplement encoding, not a bool. Any int round-trips, including
	/// values other than 0 and 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"BoxPreviewInfo")]
	public class BoxPreviewInfo : IExtensible
	{
		private int _itemId;
		private int _num;
		private int _isHad;

		[ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"isHad", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int isHad
		{
			get { return _isHad; }
			set { _isHad = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// All three fields are required. The smallest body, with every value zero, is six bytes.
	/// </summary>
	[Serializable, ProtoContract(Name = @"SNewServerRankInfoMsg2801")]
	public class SNewServerRankInfoMsg2801 : IExtensible
	{
		private int _rankType;
		private int _rank;
		private int _rewardTime;
		[ProtoMember(1, IsRequired = true, Name = @"rankType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rankType
		{
			get { return _rankType; }
			set { _rankType = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"rewardTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rewardTime
		{
			get { return _rewardTime; }
			set { _rewardTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// rank and isCheck are required and roleId is optional. With rank 1, roleId 0 and isCheck
	/// false, the bytes are 08 01 18 00: field 2 is skipped because it equals its default.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CExpeditionQuickMsg2808")]
	public class CExpeditionQuickMsg2808 : IExtensible
	{
		private int _rank;
		private int _roleId;
		private bool _isCheck;
		[ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		/// <summary>
		/// Optional with default 0, so a nonzero roleId is the only way this field appears on the
		/// wire. A reader that gets no field 2 sees 0.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"isCheck", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isCheck
		{
			get { return _isCheck; }
			set { _isCheck = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
