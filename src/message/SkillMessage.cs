/*
 * Declares the protobuf-net message contracts for one family of request and result messages, plus
 * the nested records they carry. Each class is a plain data holder: private backing fields behind
 * public properties, each property mapped to a protobuf field number by its ProtoMember attribute.
 * Scalar members are marked IsRequired and have setters. Repeated members are getter-only lists
 * created with the object. Every class implements IExtensible through a private extension field,
 * so unknown fields read from the wire are kept and written back out again rather than dropped.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	/// <summary>
	/// Three required int fields with tags 1 to 3. With TwosComplement each value is a plain
	/// varint: slotPositionId = 5 is written as the key byte 0x08, which is (1 &lt;&lt; 3) | 0,
	/// followed by 0x05. Small non-negative values stay short, but any negative value always takes
	/// ten bytes.
	/// </summary>
	[ProtoContract(Name = "CRequestAddSlotPositionItemIdMsg1790")]
	[global::System.Serializable]
	public class CRequestAddSlotPositionItemIdMsg1790 : IExtensible
	{
		private int _slotPositionId;
		/// <summary>
		/// IsRequired makes protobuf-net write this field even when it holds 0, so a receiver
		/// always sees an explicit value and never a missing field.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "slotPositionId", DataFormat = DataFormat.TwosComplement)]
		public int slotPositionId
		{
			get
			{
				return _slotPositionId;
			}
			set
			{
				_slotPositionId = value;
			}
		}

		private int _skillId;
		[ProtoMember(2, IsRequired = true, Name = "skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}

		private int _armId;
		[ProtoMember(3, IsRequired = true, Name = "armId", DataFormat = DataFormat.TwosComplement)]
		public int armId
		{
			get
			{
				return _armId;
			}
			set
			{
				_armId = value;
			}
		}
		/// <summary>
		/// Holds the fields the serializer read but could not map to a ProtoMember of this class.
		/// It stays null until something asks for it with createIfMissing set.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so the method is reached only through an IExtensible
		/// reference. Extensible.GetExtensionObject creates the store on first demand when
		/// createIfMissing is true; otherwise it returns whatever is already there, which may be
		/// null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Repeats tags 1 to 3 of the request above with the same names and formats, then adds a
	/// required bool at tag 4 and a repeated int at tag 5. A reader that only knows tags 1 to 3 can
	/// still parse this message, and it keeps tags 4 and 5 as unknown fields.
	/// </summary>
	[ProtoContract(Name = "SRequestAddSlotPositionItemIdResultMsg1791")]
	[global::System.Serializable]
	public class SRequestAddSlotPositionItemIdResultMsg1791 : IExtensible
	{
		private int _slotPositionId;
		[ProtoMember(1, IsRequired = true, Name = "slotPositionId", DataFormat = DataFormat.TwosComplement)]
		public int slotPositionId
		{
			get
			{
				return _slotPositionId;
			}
			set
			{
				_slotPositionId = value;
			}
		}

		private int _skillId;
		[ProtoMember(2, IsRequired = true, Name = "skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}

		private int _armId;
		[ProtoMember(3, IsRequired = true, Name = "armId", DataFormat = DataFormat.TwosComplement)]
		public int armId
		{
			get
			{
				return _armId;
			}
			set
			{
				_armId = value;
			}
		}

		private bool _result;
		/// <summary>
		/// DataFormat.Default encodes the bool as a varint 0 or 1. Because the field is required,
		/// false is written as key 0x20 followed by 0x00 instead of being omitted.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		/// <summary>
		/// The list is created with the object and has no setter, so the property is never null.
		/// Deserializing fills it by adding elements to this same instance, and merging into an
		/// existing object appends to the current contents.
		/// </summary>
		private readonly List<int> _armBags = new List<int>();
		/// <summary>
		/// Not marked IsPacked, so each element goes out as its own key and value pair, key 0x28
		/// per element for tag 5. An empty list writes nothing at all.
		/// </summary>
		[ProtoMember(5, Name = "armBags", DataFormat = DataFormat.TwosComplement)]
		public List<int> armBags
		{
			get
			{
				return _armBags;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Has the same three tags, names and formats as CRequestAddSlotPositionItemIdMsg1790. Equal
	/// values therefore give identical bytes, and the two can only be told apart by whatever frames
	/// the message outside this class.
	/// </summary>
	[ProtoContract(Name = "CRequestUpLevelArmMsg1792")]
	[global::System.Serializable]
	public class CRequestUpLevelArmMsg1792 : IExtensible
	{
		private int _slotPositionId;
		[ProtoMember(1, IsRequired = true, Name = "slotPositionId", DataFormat = DataFormat.TwosComplement)]
		public int slotPositionId
		{
			get
			{
				return _slotPositionId;
			}
			set
			{
				_slotPositionId = value;
			}
		}

		private int _skillId;
		[ProtoMember(2, IsRequired = true, Name = "skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}

		private int _armId;
		[ProtoMember(3, IsRequired = true, Name = "armId", DataFormat = DataFormat.TwosComplement)]
		public int armId
		{
			get
			{
				return _armId;
			}
			set
			{
				_armId = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Same layout as SRequestAddSlotPositionItemIdResultMsg1791 through tag 4, but it has no
	/// repeated tag 5.
	/// </summary>
	[ProtoContract(Name = "SRequestUpLevelArmResultMsg1793")]
	[global::System.Serializable]
	public class SRequestUpLevelArmResultMsg1793 : IExtensible
	{
		private int _slotPositionId;
		[ProtoMember(1, IsRequired = true, Name = "slotPositionId", DataFormat = DataFormat.TwosComplement)]
		public int slotPositionId
		{
			get
			{
				return _slotPositionId;
			}
			set
			{
				_slotPositionId = value;
			}
		}

		private int _skillId;
		[ProtoMember(2, IsRequired = true, Name = "skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}

		private int _armId;
		[ProtoMember(3, IsRequired = true, Name = "armId", DataFormat = DataFormat.TwosComplement)]
		public int armId
		{
			get
			{
				return _armId;
			}
			set
			{
				_armId = value;
			}
		}

		private bool _result;
		[ProtoMember(4, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Declares no fields. A fresh instance serializes to zero bytes, and anything received is kept
	/// in the extension object.
	/// </summary>
	[ProtoContract(Name = "CRequestFuseArmMsg1794")]
	[global::System.Serializable]
	public class CRequestFuseArmMsg1794 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// The tags are set by the ProtoMember numbers, not by the order of declaration. armIds is a
	/// repeated int at tag 1, result a required bool at tag 2 and stars repeated nested records at
	/// tag 3.
	/// </summary>
	[ProtoContract(Name = "SRequestFuseArmResultMsg1795")]
	[global::System.Serializable]
	public class SRequestFuseArmResultMsg1795 : IExtensible
	{
		private readonly List<int> _armIds = new List<int>();
		/// <summary>
		/// Written unpacked like the other int lists in this file, with key 0x08 before every
		/// element.
		/// </summary>
		[ProtoMember(1, Name = "armIds", DataFormat = DataFormat.TwosComplement)]
		public List<int> armIds
		{
			get
			{
				return _armIds;
			}
		}

		private bool _result;
		[ProtoMember(2, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		/// <summary>
		/// Each SkillStarTrayInfo element is written as its own length-delimited entry under tag 3.
		/// An empty list produces no bytes, and a reader then sees an empty list, not null.
		/// </summary>
		private readonly List<SkillStarTrayInfo> _stars = new List<SkillStarTrayInfo>();
		[ProtoMember(3, Name = "stars", DataFormat = DataFormat.Default)]
		public List<SkillStarTrayInfo> stars
		{
			get
			{
				return _stars;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Two required ints. Both are written even when zero, so a type of 0 is sent explicitly.
	/// </summary>
	[ProtoContract(Name = "CRequestLightUpByTypeMsg1796")]
	[global::System.Serializable]
	public class CRequestLightUpByTypeMsg1796 : IExtensible
	{
		private int _type;
		[ProtoMember(1, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		private int _starTrayId;
		[ProtoMember(2, IsRequired = true, Name = "starTrayId", DataFormat = DataFormat.TwosComplement)]
		public int starTrayId
		{
			get
			{
				return _starTrayId;
			}
			set
			{
				_starTrayId = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// The members are declared in the order 1, 4, 5, 2, 3, 6. protobuf-net identifies each field
	/// by its tag, so moving a declaration changes nothing, but changing a number breaks
	/// compatibility with existing peers. Tags 4 and 5 here have the same names, types and formats
	/// as in SSkillArmSlotInfoMsg1802.
	/// </summary>
	[ProtoContract(Name = "SRequestLightUpByTypeResultMsg1797")]
	[global::System.Serializable]
	public class SRequestLightUpByTypeResultMsg1797 : IExtensible
	{
		private readonly List<SkillStarTrayInfo> _infos = new List<SkillStarTrayInfo>();
		[ProtoMember(1, Name = "infos", DataFormat = DataFormat.Default)]
		public List<SkillStarTrayInfo> infos
		{
			get
			{
				return _infos;
			}
		}

		private long _lastLightUpTime;
		/// <summary>
		/// A 64-bit varint, key 0x20. TwosComplement keeps large positive values compact, while
		/// negative values cost ten bytes.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = "lastLightUpTime", DataFormat = DataFormat.TwosComplement)]
		public long lastLightUpTime
		{
			get
			{
				return _lastLightUpTime;
			}
			set
			{
				_lastLightUpTime = value;
			}
		}

		private int _todayLightUpNum;
		/// <summary>
		/// Required int at tag 5, key 0x28. It is written even when the value is 0.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = "todayLightUpNum", DataFormat = DataFormat.TwosComplement)]
		public int todayLightUpNum
		{
			get
			{
				return _todayLightUpNum;
			}
			set
			{
				_todayLightUpNum = value;
			}
		}

		private int _type;
		[ProtoMember(2, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		private bool _result;
		[ProtoMember(3, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		private readonly List<int> _essenceList = new List<int>();
		/// <summary>
		/// Repeated int at tag 6, written unpacked with key 0x30 before each element.
		/// </summary>
		[ProtoMember(6, Name = "essenceList", DataFormat = DataFormat.TwosComplement)]
		public List<int> essenceList
		{
			get
			{
				return _essenceList;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// A nested record with three required ints. It is reused as the element type of the lists in
	/// SRequestFuseArmResultMsg1795, SRequestLightUpByTypeResultMsg1797,
	/// SRequestExchangeOfEssenceResultMsg1799 and SSkillArmSlotInfoMsg1802. Changing its tags
	/// changes how all four of those messages are read.
	/// </summary>
	[ProtoContract(Name = "SkillStarTrayInfo")]
	[global::System.Serializable]
	public class SkillStarTrayInfo : IExtensible
	{
		private int _starTrayId;
		[ProtoMember(1, IsRequired = true, Name = "starTrayId", DataFormat = DataFormat.TwosComplement)]
		public int starTrayId
		{
			get
			{
				return _starTrayId;
			}
			set
			{
				_starTrayId = value;
			}
		}

		private int _starTrayState;
		/// <summary>
		/// starTrayState is a plain int on the wire, so the serializer accepts any value. Checking
		/// the range is up to the code that reads it.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "starTrayState", DataFormat = DataFormat.TwosComplement)]
		public int starTrayState
		{
			get
			{
				return _starTrayState;
			}
			set
			{
				_starTrayState = value;
			}
		}

		private int _starTrayNum;
		[ProtoMember(3, IsRequired = true, Name = "starTrayNum", DataFormat = DataFormat.TwosComplement)]
		public int starTrayNum
		{
			get
			{
				return _starTrayNum;
			}
			set
			{
				_starTrayNum = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Declares no fields, so a new instance serializes to zero bytes.
	/// </summary>
	[ProtoContract(Name = "CRequestExchangeOfEssenceMsg1798")]
	[global::System.Serializable]
	public class CRequestExchangeOfEssenceMsg1798 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Only tags 1 and 3 are declared. A field 2 arriving on the wire matches no member, so it is
	/// stored in the extension object and written back when the object is serialized again.
	/// </summary>
	[ProtoContract(Name = "SRequestExchangeOfEssenceResultMsg1799")]
	[global::System.Serializable]
	public class SRequestExchangeOfEssenceResultMsg1799 : IExtensible
	{
		private readonly List<SkillStarTrayInfo> _infos = new List<SkillStarTrayInfo>();
		[ProtoMember(1, Name = "infos", DataFormat = DataFormat.Default)]
		public List<SkillStarTrayInfo> infos
		{
			get
			{
				return _infos;
			}
		}

		private bool _result;
		[ProtoMember(3, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Carries only a repeated list of IntIntKeyVal at tag 1, each element written with
	/// DataFormat.Default. If the list is empty, the message serializes to zero bytes, just like
	/// the field-less requests.
	/// </summary>
	[ProtoContract(Name = "CRequestEecomposeArmMsg1800")]
	[global::System.Serializable]
	public class CRequestEecomposeArmMsg1800 : IExtensible
	{
		private readonly List<IntIntKeyVal> _infos = new List<IntIntKeyVal>();
		[ProtoMember(1, Name = "infos", DataFormat = DataFormat.Default)]
		public List<IntIntKeyVal> infos
		{
			get
			{
				return _infos;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Echoes an IntIntKeyVal list at tag 1, then adds a required bool at tag 2 and an unpacked
	/// repeated int at tag 3.
	/// </summary>
	[ProtoContract(Name = "SRequestEecomposeArmResultMsg1801")]
	[global::System.Serializable]
	public class SRequestEecomposeArmResultMsg1801 : IExtensible
	{
		private readonly List<IntIntKeyVal> _infos = new List<IntIntKeyVal>();
		[ProtoMember(1, Name = "infos", DataFormat = DataFormat.Default)]
		public List<IntIntKeyVal> infos
		{
			get
			{
				return _infos;
			}
		}

		private bool _result;
		[ProtoMember(2, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		private readonly List<int> _armBags = new List<int>();
		[ProtoMember(3, Name = "armBags", DataFormat = DataFormat.TwosComplement)]
		public List<int> armBags
		{
			get
			{
				return _armBags;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Two required ints. It appears only as the element type of SkillSlotInfo.infos, so it is
	/// always nested inside a SkillSlotInfo entry.
	/// </summary>
	[ProtoContract(Name = "SkillSlotPositionInfo")]
	[global::System.Serializable]
	public class SkillSlotPositionInfo : IExtensible
	{
		private int _slotPositionId;
		[ProtoMember(1, IsRequired = true, Name = "slotPositionId", DataFormat = DataFormat.TwosComplement)]
		public int slotPositionId
		{
			get
			{
				return _slotPositionId;
			}
			set
			{
				_slotPositionId = value;
			}
		}

		private int _itemConfigId;
		[ProtoMember(2, IsRequired = true, Name = "itemConfigId", DataFormat = DataFormat.TwosComplement)]
		public int itemConfigId
		{
			get
			{
				return _itemConfigId;
			}
			set
			{
				_itemConfigId = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// A two-level nesting: one required skillId and a list of SkillSlotPositionInfo entries.
	/// SSkillArmSlotInfoMsg1802 carries these records in its repeated slots field.
	/// </summary>
	[ProtoContract(Name = "SkillSlotInfo")]
	[global::System.Serializable]
	public class SkillSlotInfo : IExtensible
	{
		private int _skillId;
		[ProtoMember(1, IsRequired = true, Name = "skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}
		/// <summary>
		/// Read-only and never null. On deserialize, each nested entry under tag 2 is parsed and
		/// added to this list in the order it arrives.
		/// </summary>
		private readonly List<SkillSlotPositionInfo> _infos = new List<SkillSlotPositionInfo>();
		[ProtoMember(2, Name = "infos", DataFormat = DataFormat.Default)]
		public List<SkillSlotPositionInfo> infos
		{
			get
			{
				return _infos;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Combines several shapes used elsewhere in the file: a SkillStarTrayInfo list at tag 1,
	/// nested SkillSlotInfo records at tag 2 and an int list at tag 3. Tags 4 and 5 carry the same
	/// names, types and formats as in SRequestLightUpByTypeResultMsg1797.
	/// </summary>
	[ProtoContract(Name = "SSkillArmSlotInfoMsg1802")]
	[global::System.Serializable]
	public class SSkillArmSlotInfoMsg1802 : IExtensible
	{
		private readonly List<SkillStarTrayInfo> _stars = new List<SkillStarTrayInfo>();
		[ProtoMember(1, Name = "stars", DataFormat = DataFormat.Default)]
		public List<SkillStarTrayInfo> stars
		{
			get
			{
				return _stars;
			}
		}

		private readonly List<SkillSlotInfo> _slots = new List<SkillSlotInfo>();
		[ProtoMember(2, Name = "slots", DataFormat = DataFormat.Default)]
		public List<SkillSlotInfo> slots
		{
			get
			{
				return _slots;
			}
		}
		private readonly List<int> _armBags = new List<int>();
		/// <summary>
		/// The same name and format as armBags in the 1791 and 1801 results, but under tag 3 here.
		/// Field numbers only apply within their own message, so matching names do not mean
		/// matching tags.
		/// </summary>
		[ProtoMember(3, Name = "armBags", DataFormat = DataFormat.TwosComplement)]
		public List<int> armBags
		{
			get
			{
				return _armBags;
			}
		}

		private long _lastLightUpTime;
		[ProtoMember(4, IsRequired = true, Name = "lastLightUpTime", DataFormat = DataFormat.TwosComplement)]
		public long lastLightUpTime
		{
			get
			{
				return _lastLightUpTime;
			}
			set
			{
				_lastLightUpTime = value;
			}
		}

		private int _todayLightUpNum;
		[ProtoMember(5, IsRequired = true, Name = "todayLightUpNum", DataFormat = DataFormat.TwosComplement)]
		public int todayLightUpNum
		{
			get
			{
				return _todayLightUpNum;
			}
			set
			{
				_todayLightUpNum = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Here armBags is the only field and uses tag 1. The bytes are therefore not interchangeable
	/// with the armBags field in other messages of this file.
	/// </summary>
	[ProtoContract(Name = "SSkillBagInfoMsg1803")]
	[global::System.Serializable]
	public class SSkillBagInfoMsg1803 : IExtensible
	{
		private readonly List<int> _armBags = new List<int>();
		[ProtoMember(1, Name = "armBags", DataFormat = DataFormat.TwosComplement)]
		public List<int> armBags
		{
			get
			{
				return _armBags;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// A single required int at tag 1. Unlike the other classes, this name carries no Msg infix.
	/// </summary>
	[ProtoContract(Name = "CClientModeChange1804")]
	[global::System.Serializable]
	public class CClientModeChange1804 : IExtensible
	{
		private int _modeType;
		[ProtoMember(1, IsRequired = true, Name = "modeType", DataFormat = DataFormat.TwosComplement)]
		public int modeType
		{
			get
			{
				return _modeType;
			}
			set
			{
				_modeType = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// No fields. An instance serializes to zero bytes.
	/// </summary>
	[ProtoContract(Name = "CTurnJobMsg1898")]
	[global::System.Serializable]
	public class CTurnJobMsg1898 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Three required scalars: two ints at tags 1 and 2 and a bool at tag 3. All three are always
	/// written, so a job of 0 or a result of false still appears on the wire.
	/// </summary>
	[ProtoContract(Name = "STurnJobResultMsg1899")]
	[global::System.Serializable]
	public class STurnJobResultMsg1899 : IExtensible
	{
		private int _job;
		[ProtoMember(1, IsRequired = true, Name = "job", DataFormat = DataFormat.TwosComplement)]
		public int job
		{
			get
			{
				return _job;
			}
			set
			{
				_job = value;
			}
		}

		private int _jobLv;
		[ProtoMember(2, IsRequired = true, Name = "jobLv", DataFormat = DataFormat.TwosComplement)]
		public int jobLv
		{
			get
			{
				return _jobLv;
			}
			set
			{
				_jobLv = value;
			}
		}

		private bool _result;
		[ProtoMember(3, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// A single required int. Its tag and name match field 1 of SChangeJobResultMsg1901.
	/// </summary>
	[ProtoContract(Name = "CChangeJobMsg1900")]
	[global::System.Serializable]
	public class CChangeJobMsg1900 : IExtensible
	{
		private int _newJob;
		[ProtoMember(1, IsRequired = true, Name = "newJob", DataFormat = DataFormat.TwosComplement)]
		public int newJob
		{
			get
			{
				return _newJob;
			}
			set
			{
				_newJob = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// The declared tags are 1, 2, 4 and 5. A field 3 on the wire is kept in the extension object
	/// rather than mapped to a member. Both lists are read-only and start empty, so a reply without
	/// them still gives empty, non-null collections.
	/// </summary>
	[ProtoContract(Name = "SChangeJobResultMsg1901")]
	[global::System.Serializable]
	public class SChangeJobResultMsg1901 : IExtensible
	{
		private int _newJob;
		[ProtoMember(1, IsRequired = true, Name = "newJob", DataFormat = DataFormat.TwosComplement)]
		public int newJob
		{
			get
			{
				return _newJob;
			}
			set
			{
				_newJob = value;
			}
		}

		private bool _result;
		[ProtoMember(2, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		private readonly List<SkillUpdateInfo> _skills = new List<SkillUpdateInfo>();
		[ProtoMember(4, Name = "skills", DataFormat = DataFormat.Default)]
		public List<SkillUpdateInfo> skills
		{
			get
			{
				return _skills;
			}
		}

		private readonly List<SkillPositionInfo> _skillPositionInfos = new List<SkillPositionInfo>();
		[ProtoMember(5, Name = "skillPositionInfos", DataFormat = DataFormat.Default)]
		public List<SkillPositionInfo> skillPositionInfos
		{
			get
			{
				return _skillPositionInfos;
			}
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Two required ints. Their tags and names match fields 1 and 2 of SUpLvSkillHexResultMsg1903.
	/// </summary>
	[ProtoContract(Name = "CUpLvSkillHexMsg1902")]
	[global::System.Serializable]
	public class CUpLvSkillHexMsg1902 : IExtensible
	{
		private int _skillId;
		[ProtoMember(1, IsRequired = true, Name = "skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}

		private int _hexId;
		[ProtoMember(2, IsRequired = true, Name = "hexId", DataFormat = DataFormat.TwosComplement)]
		public int hexId
		{
			get
			{
				return _hexId;
			}
			set
			{
				_hexId = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Echoes skillId and hexId under the same tags as CUpLvSkillHexMsg1902 and adds a required
	/// bool at tag 3.
	/// </summary>
	[ProtoContract(Name = "SUpLvSkillHexResultMsg1903")]
	[global::System.Serializable]
	public class SUpLvSkillHexResultMsg1903 : IExtensible
	{
		private int _skillId;
		[ProtoMember(1, IsRequired = true, Name = "skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get
			{
				return _skillId;
			}
			set
			{
				_skillId = value;
			}
		}

		private int _hexId;
		[ProtoMember(2, IsRequired = true, Name = "hexId", DataFormat = DataFormat.TwosComplement)]
		public int hexId
		{
			get
			{
				return _hexId;
			}
			set
			{
				_hexId = value;
			}
		}

		private bool _result;
		[ProtoMember(3, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// No fields. A new instance serializes to zero bytes, and any fields received on the wire
	/// survive only in the extension object.
	/// </summary>
	[ProtoContract(Name = "CRequestAmuletInfoMsg1908")]
	[global::System.Serializable]
	public class CRequestAmuletInfoMsg1908 : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

}
