/*
 * Defines protobuf-net data contracts that are turned into and out of Protocol Buffers bytes, with
 * one class for each message or nested record. Each property is bound to a fixed field number
 * through ProtoMember. Required fields are written on every serialization. Optional fields marked
 * with a DefaultValue are left out while they hold that default, so a receiver can't tell such a
 * default from a field that was never sent. Repeated fields are read-only list properties that the
 * deserializer fills in place, and each instance keeps its own extension object for fields the
 * contract doesn't declare; the classes share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace message
{
	
	/// <summary>
	/// Both members are required, so they are encoded even when usedTimes is 0 and
	/// additionRewardReceived is false, rather than being dropped like a defaulted optional field.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SRespInvadeInfoMsg1199")]
	public class SRespInvadeInfoMsg1199 : IExtensible
	{
		private int _usedTimes;
		/// <summary>
		/// TwosComplement writes a plain varint. A value of 5 takes one byte after the tag, but a
		/// negative value such as -1 is sign-extended to 64 bits and takes ten bytes, because no
		/// ZigZag step is applied.
		/// </summary>
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int usedTimes
		{
			get { return _usedTimes; }
			set { _usedTimes = value; }
		}
		
		private bool _additionRewardReceived;
		/// <summary>
		/// DataFormat.Default for a bool writes a varint of 0 or 1 under tag 2.
		/// </summary>
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool additionRewardReceived
		{
			get { return _additionRewardReceived; }
			set { _additionRewardReceived = value; }
		}
	
		/// <summary>
		/// Stays null until Extensible.GetExtensionObject is called with createIfMissing true,
		/// which allocates it. It then holds, per instance, any wire fields this contract doesn't
		/// map, so they can be written out again.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so the method is reachable only through an
		/// IExtensible reference and not as a public member of the class.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// The single count is required, so a num of 0 is still sent with its tag.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CExchangeInvadeItemMsg1200")]
	public class CExchangeInvadeItemMsg1200 : IExtensible
	{
		private int _num;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// result is always written, so false arrives as an explicit value rather than as a missing
	/// field.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SExchangeInvadeItemResultMsg1201")]
	public class SExchangeInvadeItemResultMsg1201 : IExtensible
	{
		private bool _result;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CLogReportMsg1202")]
	public class CLogReportMsg1202 : IExtensible
	{
		/// <summary>
		/// type is required and goes out as a varint even when 0.
		/// </summary>
		private int _type;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
			  
		/// <summary>
		/// The list is created with the object and never replaced, because protobuf-net fills a
		/// getter-only collection by adding to the existing instance; callers add or clear items
		/// instead of assigning a new list. An empty list writes nothing, and the reader then sees
		/// an empty list, not null.
		/// </summary>
		private readonly List<string> _paramList = new List<string>();
		/// <summary>
		/// Each string is written as its own length-delimited entry under tag 2, in list order, so
		/// the receiver reads the entries in the order the sender added them.
		/// </summary>
		[ProtoMember(2, Name=@"paramList", DataFormat = DataFormat.Default)]
		public List<string> paramList
		{
			get { return _paramList; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SGiveTaskFailMsg1203")]
	public class SGiveTaskFailMsg1203 : IExtensible
	{
		/// <summary>
		/// taskId and progress are both required, so a progress of 0 is encoded explicitly with its
		/// tag.
		/// </summary>
		private int _taskId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int taskId
		{
			get { return _taskId; }
			set { _taskId = value; }
		}
		
		private int _progress;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries only the required id under field 1.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CTakeFirstRechargeAwardMsg1204")]
	public class CTakeFirstRechargeAwardMsg1204 : IExtensible
	{
		private int _id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Uses field 1 for id as CTakeFirstRechargeAwardMsg1204 does, so both encode id with the same
	/// tag, and adds a required bool at field 2.
	/// </summary>
	[Serializable, ProtoContract(Name=@"STakeFirstRechargeAwardResult1205")]
	public class STakeFirstRechargeAwardResult1205 : IExtensible
	{
		private int _id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private bool _result;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Two required ints sit alongside many optional members. The optional ints start at 0 and the
	/// optional strings start as "", matching their DefaultValue attributes. A freshly built
	/// instance with nothing else set therefore serializes only id and state.
	/// </summary>
	[Serializable, ProtoContract(Name=@"FirstRechageInfo")]
	public class FirstRechageInfo : IExtensible
	{
		private int _id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private int _state;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		
		private int _rechargeType;
		/// <summary>
		/// With DefaultValue(0), a rechargeType of 0 writes nothing. A reader that sees no field 3
		/// keeps 0, so 0 and absent decode to the same value.
		/// </summary>
		[ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int rechargeType
		{
			get { return _rechargeType; }
			set { _rechargeType = value; }
		}
		
		private int _conditionsDays;
		[ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int conditionsDays
		{
			get { return _conditionsDays; }
			set { _conditionsDays = value; }
		}
		
		/// <summary>
		/// Because the "" initializer equals DefaultValue(""), an empty headline is skipped on
		/// write and decodes back as "" on read, not null.
		/// </summary>
		private string _headline = "";
		[ProtoMember(5, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string headline
		{
			get { return _headline; }
			set { _headline = value; }
		}
		
		private string _model = "";
		[ProtoMember(6, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string model
		{
			get { return _model; }
			set { _model = value; }
		}
		
		private string _advertising = "";
		[ProtoMember(7, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string advertising
		{
			get { return _advertising; }
			set { _advertising = value; }
		}
			  
		/// <summary>
		/// Field numbers go from 7 to 9 here and number 8 isn't mapped by this contract, so a field
		/// 8 arriving on the wire lands in the extension object instead of in a property.
		/// </summary>
		private readonly List<Int32> _label = new List<Int32>();
		/// <summary>
		/// Without IsPacked, each entry carries its own tag, so three labels cost three
		/// tag-plus-varint pairs instead of one length-prefixed block.
		/// </summary>
		[ProtoMember(9, Name=@"label", DataFormat = DataFormat.TwosComplement)]
		public List<Int32> label
		{
			get { return _label; }
		}
		private string _rewardFigure = "";
		[ProtoMember(10, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string rewardFigure
		{
			get { return _rewardFigure; }
			set { _rewardFigure = value; }
		}
			  
		/// <summary>
		/// Each IntIntKeyVal is written as a separate length-delimited nested message under tag 11,
		/// and on read the decoded items are appended to this same list.
		/// </summary>
		private readonly List<IntIntKeyVal> _itemList = new List<IntIntKeyVal>();
		[ProtoMember(11, Name=@"itemList", DataFormat = DataFormat.Default)]
		public List<IntIntKeyVal> itemList
		{
			get { return _itemList; }
		}
		/// <summary>
		/// The _2 members are independent fields 12 to 14. They have the same empty-string default
		/// as their unsuffixed counterparts at fields 6, 7 and 10, and neither set affects the
		/// other.
		/// </summary>
		private string _model_2 = "";
		[ProtoMember(12, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string model_2
		{
			get { return _model_2; }
			set { _model_2 = value; }
		}
		
		private string _advertising_2 = "";
		[ProtoMember(13, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string advertising_2
		{
			get { return _advertising_2; }
			set { _advertising_2 = value; }
		}
		
		private string _rewardFigure_2 = "";
		[ProtoMember(14, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string rewardFigure_2
		{
			get { return _rewardFigure_2; }
			set { _rewardFigure_2 = value; }
		}
		
		private string _rewardDescription = "";
		[ProtoMember(15, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string rewardDescription
		{
			get { return _rewardDescription; }
			set { _rewardDescription = value; }
		}
			  
		/// <summary>
		/// Works like itemList: nested EquipItemInfo messages go under tag 16, and the reader
		/// appends them in place.
		/// </summary>
		private readonly List<EquipItemInfo> _equipList = new List<EquipItemInfo>();
		[ProtoMember(16, Name=@"equipList", DataFormat = DataFormat.Default)]
		public List<EquipItemInfo> equipList
		{
			get { return _equipList; }
		}
		private string _seal = "";
		[ProtoMember(17, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string seal
		{
			get { return _seal; }
			set { _seal = value; }
		}
		
		/// <summary>
		/// rewardDesc is an int at field 18, separate from the string rewardDescription at field
		/// 15. Each has its own default of 0 or "".
		/// </summary>
		private int _rewardDesc;
		[ProtoMember(18, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int rewardDesc
		{
			get { return _rewardDesc; }
			set { _rewardDesc = value; }
		}
		
		/// <summary>
		/// A needRechargeNum of 0 is omitted, so a receiver reading no field 19 also gets 0.
		/// </summary>
		private int _needRechargeNum;
		[ProtoMember(19, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int needRechargeNum
		{
			get { return _needRechargeNum; }
			set { _needRechargeNum = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// All three ints are required, so a captureTime of 0 is still encoded with its tag.
	/// </summary>
	[Serializable, ProtoContract(Name=@"SDragonSmallBattleCaptureMsg1206")]
	public class SDragonSmallBattleCaptureMsg1206 : IExtensible
	{
		private int _unionId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		
		private int _unionType;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int unionType
		{
			get { return _unionType; }
			set { _unionType = value; }
		}
		
		private int _captureTime;
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int captureTime
		{
			get { return _captureTime; }
			set { _captureTime = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"STrialFourCarSpriteUpdate1207")]
	public class STrialFourCarSpriteUpdate1207 : IExtensible
	{
		/// <summary>
		/// The only member, so the encoded message is one tag byte plus a varint. For example, a
		/// carSpriteId of 300 needs two varint bytes.
		/// </summary>
		private int _carSpriteId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int carSpriteId
		{
			get { return _carSpriteId; }
			set { _carSpriteId = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SUpdateAchievementRedPointMsg1208")]
	public class SUpdateAchievementRedPointMsg1208 : IExtensible
	{
		/// <summary>
		/// Required, so false is sent explicitly rather than inferred from a missing field.
		/// </summary>
		private bool _isHave;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool isHave
		{
			get { return _isHave; }
			set { _isHave = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// All three counters are required, so a timeRemaining or canGetTimes of 0 is written rather
	/// than left out.
	/// </summary>
	[Serializable, ProtoContract(Name=@"MonthCardInfo")]
	public class MonthCardInfo : IExtensible
	{
		private int _id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private int _timeRemaining;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int timeRemaining
		{
			get { return _timeRemaining; }
			set { _timeRemaining = value; }
		}
		
		private int _canGetTimes;
		[ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int canGetTimes
		{
			get { return _canGetTimes; }
			set { _canGetTimes = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CTakeMonthCardAwardMsg1209")]
	public class CTakeMonthCardAwardMsg1209 : IExtensible
	{
		/// <summary>
		/// The id is required and is the only member.
		/// </summary>
		private int _id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"STakeMonthCardAwardResultMsg1210")]
	public class STakeMonthCardAwardResultMsg1210 : IExtensible
	{
		/// <summary>
		/// Pairs the required id with a required bool, laid out the same way as
		/// STakeFirstRechargeAwardResult1205.
		/// </summary>
		private int _id;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private bool _result;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CGhostPetReRandomSkill1211")]
	public class CGhostPetReRandomSkill1211 : IExtensible
	{
		/// <summary>
		/// Has no initializer, so petId starts null, unlike the optional strings in
		/// FirstRechageInfo, which start as "".
		/// </summary>
		private string _petId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public string petId
		{
			get { return _petId; }
			set { _petId = value; }
		}
		
		/// <summary>
		/// This is an optional single int: a lockPosition of 0 is omitted and decodes as 0.
		/// CGhostPetLearnRandomSkill1215 uses the same name for a repeated field.
		/// </summary>
		private int _lockPosition;
		[ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int lockPosition
		{
			get { return _lockPosition; }
			set { _lockPosition = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SGhostPetReRandomSkillResult1212")]
	public class SGhostPetReRandomSkillResult1212 : IExtensible
	{
		private string _petId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public string petId
		{
			get { return _petId; }
			set { _petId = value; }
		}
		
		private int _resultCode;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
			  
		/// <summary>
		/// The reader appends each decoded GhostPetRandomSkill to this list, and an empty list
		/// sends nothing under tag 3.
		/// </summary>
		private readonly List<GhostPetRandomSkill> _ghostPetRandomResult = new List<GhostPetRandomSkill>();
		[ProtoMember(3, Name=@"ghostPetRandomResult", DataFormat = DataFormat.Default)]
		public List<GhostPetRandomSkill> ghostPetRandomResult
		{
			get { return _ghostPetRandomResult; }
		}
		/// <summary>
		/// This is optional with a default of 0. A negative difference still encodes, but as a
		/// ten-byte TwosComplement varint.
		/// </summary>
		private int _skillPowerDifference;
		[ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int skillPowerDifference
		{
			get { return _skillPowerDifference; }
			set { _skillPowerDifference = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CGhostPetReRandomSkillReplace1213")]
	public class CGhostPetReRandomSkillReplace1213 : IExtensible
	{
		private string _petId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public string petId
		{
			get { return _petId; }
			set { _petId = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SGhostPetReRandomSkillReplaceResult1214")]
	public class SGhostPetReRandomSkillReplaceResult1214 : IExtensible
	{
		private string _petId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public string petId
		{
			get { return _petId; }
			set { _petId = value; }
		}
		
		private int _resultCode;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		
		/// <summary>
		/// This nested message may be absent. A null value matches DefaultValue(null), so nothing
		/// is written for it, and a reader that gets no field 3 leaves it null. Code reading
		/// specificInfo has to handle null.
		/// </summary>
		private GhostPetSpecificInfo _specificInfo = null;
		[ProtoMember(3, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public GhostPetSpecificInfo specificInfo
		{
			get { return _specificInfo; }
			set { _specificInfo = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"CGhostPetLearnRandomSkill1215")]
	public class CGhostPetLearnRandomSkill1215 : IExtensible
	{
		private string _petId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public string petId
		{
			get { return _petId; }
			set { _petId = value; }
		}
		
		/// <summary>
		/// Both petId and itemId are required, but the lockPosition list may be empty.
		/// </summary>
		private int _itemId;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
			  
		/// <summary>
		/// This is the repeated form of lockPosition. Each position is written as its own
		/// tag-plus-varint entry, and an empty list sends no field 3 at all.
		/// </summary>
		private readonly List<Int32> _lockPosition = new List<Int32>();
		[ProtoMember(3, Name=@"lockPosition", DataFormat = DataFormat.TwosComplement)]
		public List<Int32> lockPosition
		{
			get { return _lockPosition; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SGhostPetLearnRandomSkillResult1216")]
	public class SGhostPetLearnRandomSkillResult1216 : IExtensible
	{
		private string _petId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
		public string petId
		{
			get { return _petId; }
			set { _petId = value; }
		}
		
		private int _resultCode;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		
		/// <summary>
		/// Behaves like the specificInfo in SGhostPetReRandomSkillReplaceResult1214: it stays null
		/// unless field 3 is present.
		/// </summary>
		private GhostPetSpecificInfo _specificInfo = null;
		[ProtoMember(3, IsRequired = false, DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public GhostPetSpecificInfo specificInfo
		{
			get { return _specificInfo; }
			set { _specificInfo = value; }
		}
		/// <summary>
		/// An index of 0 is skipped on write, so a receiver sees bePlacedIndex 0 both when 0 was
		/// sent and when nothing was.
		/// </summary>
		private int _bePlacedIndex;
		[ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int bePlacedIndex
		{
			get { return _bePlacedIndex; }
			set { _bePlacedIndex = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"BGhostPetReleaseCaptainSkill1217")]
	public class BGhostPetReleaseCaptainSkill1217 : IExtensible
	{
		/// <summary>
		/// roleId and buffId are both required varints, written even when 0.
		/// </summary>
		private int _roleId;
		[ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		
		private int _buffId;
		[ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
		public int buffId
		{
			get { return _buffId; }
			set { _buffId = value; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Declares no fields, so it serializes to zero bytes; only content stored in the extension
	/// object could add to it.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CReqPokedexInfo1218")]
	public class CReqPokedexInfo1218 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable, ProtoContract(Name=@"SSendPokedexInfo1219")]
	public class SSendPokedexInfo1219 : IExtensible
	{
			  
		/// <summary>
		/// Both lists start empty. A message with no entries also serializes to zero bytes, and the
		/// receiver gets two empty lists, not nulls.
		/// </summary>
		private readonly List<Int32> _everHadPetModelIds = new List<Int32>();
		[ProtoMember(1, Name=@"everHadPetModelIds", DataFormat = DataFormat.TwosComplement)]
		public List<Int32> everHadPetModelIds
		{
			get { return _everHadPetModelIds; }
		}
			  
		/// <summary>
		/// Each CanSeeGhostPet is a length-delimited nested message under tag 2, and the reader
		/// appends it to this list.
		/// </summary>
		private readonly List<CanSeeGhostPet> _canSeeGhostPet = new List<CanSeeGhostPet>();
		[ProtoMember(2, Name=@"canSeeGhostPet", DataFormat = DataFormat.Default)]
		public List<CanSeeGhostPet> canSeeGhostPet
		{
			get { return _canSeeGhostPet; }
		}
	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
