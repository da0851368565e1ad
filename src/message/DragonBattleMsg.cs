/*
 * Declares protobuf-net message contracts for a dragon battle mode, covering born point choice,
 * leader choice and vote counts, target changes, score updates, an MVP summary, countdowns, end
 * times, interface animations and stage updates. Each class is a plain holder whose properties
 * wrap private fields and carry ProtoMember numbers. The numbers, not the property or Name
 * strings, identify fields on the wire. DragonRoleInfo is the shared role record and is nested,
 * singly or in repeated lists, inside the leader selection and MVP messages. Every class keeps a
 * lazily created extension object, so fields it does not declare survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BBeginSelectBornPointMsg481")]
	public partial class BBeginSelectBornPointMsg481 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net needs a parameterless constructor. It builds the instance first and then
		/// assigns each decoded member through its setter, so no constructor logic may depend on
		/// field values.
		/// </summary>
		public BBeginSelectBornPointMsg481() {}
		private int _lastSelectTime;
		/// <summary>
		/// IsRequired forces this field to be written even when it holds 0. With TwosComplement the
		/// int is a plain varint: field 1 value 300 encodes as key byte 0x08 followed by 0xAC 0x02,
		/// while a negative value always takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="lastSelectTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lastSelectTime
		{
			get { return _lastSelectTime; }
			set { _lastSelectTime = value; }
		}
		/// <summary>
		/// The initializer matches the DefaultValue below. Because of that, 0 is skipped on write
		/// and an absent field reads back as 0, so a receiver cannot tell an explicit 0 from a
		/// value that was never sent.
		/// </summary>
		private int _defendCamp = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="defendCamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int defendCamp
		{
			get { return _defendCamp; }
			set { _defendCamp = value; }
		}

		/// <summary>
		/// This holds unknown fields captured during deserialization so they can be written back
		/// out. It stays null until protobuf-net asks for it with createIfMissing set.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Delegates to Extensible.GetExtensionObject, which creates and stores a buffer in the ref
		/// field only when createIfMissing is true. Otherwise it returns whatever is stored, which
		/// may be null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSelectBornPointMsg482")]
	public partial class CSelectBornPointMsg482 : global::ProtoBuf.IExtensible
	{
		public CSelectBornPointMsg482() {}
		/// <summary>
		/// Backs the single required field of this message. It is always serialized, so an index of
		/// 0 still produces the two bytes 0x08 0x00 rather than an empty body.
		/// </summary>
		private int _pointIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="pointIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pointIndex
		{
			get { return _pointIndex; }
			set { _pointIndex = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SSelectBornPointResultMsg483")]
	public partial class SSelectBornPointResultMsg483 : global::ProtoBuf.IExtensible
	{
		public SSelectBornPointResultMsg483() {}
		/// <summary>
		/// The only field here is required, so every encoded instance carries it, including a zero
		/// result.
		/// </summary>
		private int _resultPoint;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="resultPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int resultPoint
		{
			get { return _resultPoint; }
			set { _resultPoint = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DragonRoleInfo")]
	public partial class DragonRoleInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Fields 1 to 7 of this record are required and always written. Fields 8 to 21 are
		/// optional and are written only when they differ from their defaults (null, 0). A record
		/// with only the basics set stays compact.
		/// </summary>
		public DragonRoleInfo() {}
		private int _roleId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private string _name;
		/// <summary>
		/// DataFormat.Default for a string means a length-prefixed UTF-8 value under wire type 2. A
		/// five-character ASCII name costs one key byte, one length byte and five data bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _career;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int career
		{
			get { return _career; }
			set { _career = value; }
		}
		private int _camp;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int camp
		{
			get { return _camp; }
			set { _camp = value; }
		}
		private string _unionName;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		/// <summary>
		/// An int32 varint like every TwosComplement field here. Values up to 127 fit in one byte
		/// after the key, and larger power figures grow by one byte per seven bits.
		/// </summary>
		private int _compower;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="compower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int compower
		{
			get { return _compower; }
			set { _compower = value; }
		}
		private int _sex;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sex
		{
			get { return _sex; }
			set { _sex = value; }
		}
		/// <summary>
		/// An optional nested message with a null default, so nothing is written while it is null.
		/// Decoding a record without field 8 leaves it null, and readers must check before
		/// dereferencing it.
		/// </summary>
		private Avatar _avatar = null;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(Avatar))]
		public Avatar avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}
		/// <summary>
		/// This and the following counters all default to 0 and are omitted from the output at 0. A
		/// record for a role with no kills carries no bytes for them.
		/// </summary>
		private int _killNum = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="killNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int killNum
		{
			get { return _killNum; }
			set { _killNum = value; }
		}
		private int _deadNum = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="deadNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int deadNum
		{
			get { return _deadNum; }
			set { _deadNum = value; }
		}
		private int _helpKillNum = default(int);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="helpKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int helpKillNum
		{
			get { return _helpKillNum; }
			set { _helpKillNum = value; }
		}
		private int _contKillNum = default(int);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="contKillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int contKillNum
		{
			get { return _contKillNum; }
			set { _contKillNum = value; }
		}
		private int _rank = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private int _point = default(int);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
		/// <summary>
		/// A repeated field exposed through a getter over a readonly list. protobuf-net adds
		/// decoded elements to this existing list rather than replacing it, so the list is never
		/// null. Decoding into an instance that is reused appends to the entries it already holds,
		/// and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _items = new global::System.Collections.Generic.List<AtInstanceDropItems>();
		[global::ProtoBuf.ProtoMember(15, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AtInstanceDropItems> items
		{
			get { return _items; }
		}

		private int _selectLeaderNum = default(int);
		/// <summary>
		/// Field numbers 16 and above need a two-byte key. Field 16 as a varint has key 0x80 0x01,
		/// so each of fields 16 to 21 costs one byte more than fields 1 to 15 when present.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="selectLeaderNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int selectLeaderNum
		{
			get { return _selectLeaderNum; }
			set { _selectLeaderNum = value; }
		}
		private int _leaderWinRatio = default(int);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="leaderWinRatio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int leaderWinRatio
		{
			get { return _leaderWinRatio; }
			set { _leaderWinRatio = value; }
		}
		private int _beSelectNum = default(int);
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="beSelectNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int beSelectNum
		{
			get { return _beSelectNum; }
			set { _beSelectNum = value; }
		}
		private int _unionId = default(int);
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		/// <summary>
		/// Stored as an int, not a bool. Any nonzero value is written, and 0 is omitted like the
		/// other optional counters.
		/// </summary>
		private int _isAttack = default(int);
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="isAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isAttack
		{
			get { return _isAttack; }
			set { _isAttack = value; }
		}
		/// <summary>
		/// The last member of the record at field 21. New members must take unused numbers, because
		/// reusing or renumbering one would make older encoded data decode into the wrong property.
		/// </summary>
		private int _powerRankLevel = default(int);
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int powerRankLevel
		{
			get { return _powerRankLevel; }
			set { _powerRankLevel = value; }
		}

		/// <summary>
		/// Keeps any fields above 21, or others this class does not declare, so a record passed
		/// through this code loses nothing.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BBeginSelectLeaderMsg484")]
	public partial class BBeginSelectLeaderMsg484 : global::ProtoBuf.IExtensible
	{
		public BBeginSelectLeaderMsg484() {}
		/// <summary>
		/// Each DragonRoleInfo in this list is written as its own length-delimited entry under
		/// field 1, in list order, and decoding appends them back in the same order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<DragonRoleInfo> _selectInfo = new global::System.Collections.Generic.List<DragonRoleInfo>();
		[global::ProtoBuf.ProtoMember(1, Name="selectInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DragonRoleInfo> selectInfo
		{
			get { return _selectInfo; }
		}
  
		/// <summary>
		/// Field numbers are scoped per message. This lastSelectTime is field 2 here although the
		/// same-named property is field 1 in BBeginSelectBornPointMsg481, and the two must not be
		/// assumed to line up.
		/// </summary>
		private int _lastSelectTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="lastSelectTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lastSelectTime
		{
			get { return _lastSelectTime; }
			set { _lastSelectTime = value; }
		}
		/// <summary>
		/// Required, like leaderId below, so both always appear even when 0. A receiver cannot use
		/// 0 to mean absent for them.
		/// </summary>
		private int _selectRoleId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="selectRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int selectRoleId
		{
			get { return _selectRoleId; }
			set { _selectRoleId = value; }
		}
		private int _leaderId;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="leaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int leaderId
		{
			get { return _leaderId; }
			set { _leaderId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSelectDragonLeaderMsg485")]
	public partial class CSelectDragonLeaderMsg485 : global::ProtoBuf.IExtensible
	{
		public CSelectDragonLeaderMsg485() {}
		/// <summary>
		/// The two required ints here are always sent together. A message with roleId 7 and
		/// roleIndex 0 still encodes both fields: 0x08 0x07 0x10 0x00.
		/// </summary>
		private int _roleId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private int _roleIndex;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="roleIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleIndex
		{
			get { return _roleIndex; }
			set { _roleIndex = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BSelectDragonLeaderResult486")]
	public partial class BSelectDragonLeaderResult486 : global::ProtoBuf.IExtensible
	{
		public BSelectDragonLeaderResult486() {}
		/// <summary>
		/// Required and always present, while addSkillId below is optional and is dropped from the
		/// output when it is 0.
		/// </summary>
		private int _hitRoleId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="hitRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hitRoleId
		{
			get { return _hitRoleId; }
			set { _hitRoleId = value; }
		}
		/// <summary>
		/// The default of 0 doubles as the skip value, so a receiver sees 0 both when it was sent
		/// as 0 and when it was left out.
		/// </summary>
		private int _addSkillId = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="addSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int addSkillId
		{
			get { return _addSkillId; }
			set { _addSkillId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="LeaderSelectCount")]
	public partial class LeaderSelectCount : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The element type for the countInfo list of SDragonLeaderSelectCountMsg488. Each entry
		/// pairs a roleId with a count, and both are required.
		/// </summary>
		public LeaderSelectCount() {}
		private int _roleId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private int _count;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CRequestLeaderSelectCountMsg487")]
	public partial class CRequestLeaderSelectCountMsg487 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// This message declares no fields. An instance encodes to zero bytes unless extension data
		/// has been stored, so only its type distinguishes it from other messages.
		/// </summary>
		public CRequestLeaderSelectCountMsg487() {}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SDragonLeaderSelectCountMsg488")]
	public partial class SDragonLeaderSelectCountMsg488 : global::ProtoBuf.IExtensible
	{
		public SDragonLeaderSelectCountMsg488() {}
		/// <summary>
		/// A repeated list of LeaderSelectCount entries. As with the other getter-only lists,
		/// decoding appends to it, and an empty list produces an empty message body.
		/// </summary>
		private readonly global::System.Collections.Generic.List<LeaderSelectCount> _countInfo = new global::System.Collections.Generic.List<LeaderSelectCount>();
		[global::ProtoBuf.ProtoMember(1, Name="countInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<LeaderSelectCount> countInfo
		{
			get { return _countInfo; }
		}
  
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSelectChangeTargetMsg489")]
	public partial class CSelectChangeTargetMsg489 : global::ProtoBuf.IExtensible
	{
		public CSelectChangeTargetMsg489() {}
		/// <summary>
		/// Required, so an index of 0 is still transmitted rather than omitted.
		/// </summary>
		private int _targetIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="targetIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int targetIndex
		{
			get { return _targetIndex; }
			set { _targetIndex = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BSelectTargetResultMsg490")]
	public partial class BSelectTargetResultMsg490 : global::ProtoBuf.IExtensible
	{
		public BSelectTargetResultMsg490() {}
		/// <summary>
		/// The property and its Name string are spelled tragetIndexId. Renaming either changes only
		/// the C# surface or the schema label, and wire compatibility rests on field number 1
		/// alone.
		/// </summary>
		private int _tragetIndexId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="tragetIndexId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int tragetIndexId
		{
			get { return _tragetIndexId; }
			set { _tragetIndexId = value; }
		}
		/// <summary>
		/// Optional with a 0 default. It is omitted when 0, and absent reads back as 0.
		/// </summary>
		private int _spriteId = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int spriteId
		{
			get { return _spriteId; }
			set { _spriteId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BSendTopDragonPointsMsg491")]
	public partial class BSendTopDragonPointsMsg491 : global::ProtoBuf.IExtensible
	{
		public BSendTopDragonPointsMsg491() {}
		/// <summary>
		/// Fields 1 to 5 of this message are required and always written, while battlePoint at
		/// field 6 is optional. A message with all zeros and no battlePoint still carries five key
		/// and value pairs, ten bytes in total.
		/// </summary>
		private int _ownerKills;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ownerKills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ownerKills
		{
			get { return _ownerKills; }
			set { _ownerKills = value; }
		}
		private int _enemyKills;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="enemyKills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int enemyKills
		{
			get { return _enemyKills; }
			set { _enemyKills = value; }
		}
		private int _killNum;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="killNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int killNum
		{
			get { return _killNum; }
			set { _killNum = value; }
		}
		private int _deadNum;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="deadNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int deadNum
		{
			get { return _deadNum; }
			set { _deadNum = value; }
		}
		/// <summary>
		/// Spelled helpkillNum with a lowercase k, unlike helpKillNum in DragonRoleInfo. The two
		/// are separate properties in separate contracts, and code mapping between them must use
		/// each spelling as it stands.
		/// </summary>
		private int _helpkillNum;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="helpkillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int helpkillNum
		{
			get { return _helpkillNum; }
			set { _helpkillNum = value; }
		}
		private int _battlePoint = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="battlePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battlePoint
		{
			get { return _battlePoint; }
			set { _battlePoint = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CRequestDragonMvpMsg492")]
	public partial class CRequestDragonMvpMsg492 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Another message with no fields. It encodes to an empty body unless extension data is
		/// present.
		/// </summary>
		public CRequestDragonMvpMsg492() {}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SSendDragonMvpMsg493")]
	public partial class SSendDragonMvpMsg493 : global::ProtoBuf.IExtensible
	{
		public SSendDragonMvpMsg493() {}
		/// <summary>
		/// Required, but declared without a null initializer or DefaultValue, unlike the optional
		/// ownerInfo below. A newly constructed message holds null here until a DragonRoleInfo is
		/// assigned.
		/// </summary>
		private DragonRoleInfo _mvpInfo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="mvpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public DragonRoleInfo mvpInfo
		{
			get { return _mvpInfo; }
			set { _mvpInfo = value; }
		}
		/// <summary>
		/// Holds DragonRoleInfo entries under field 2. The repeated fields 2 to 5 follow the same
		/// append-on-decode rule, and each may be empty, in which case it writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<DragonRoleInfo> _killMost = new global::System.Collections.Generic.List<DragonRoleInfo>();
		[global::ProtoBuf.ProtoMember(2, Name="killMost", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DragonRoleInfo> killMost
		{
			get { return _killMost; }
		}
  
		private readonly global::System.Collections.Generic.List<DragonRoleInfo> _contKillMost = new global::System.Collections.Generic.List<DragonRoleInfo>();
		[global::ProtoBuf.ProtoMember(3, Name="contKillMost", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DragonRoleInfo> contKillMost
		{
			get { return _contKillMost; }
		}
  
		private readonly global::System.Collections.Generic.List<DragonRoleInfo> _helpKillMost = new global::System.Collections.Generic.List<DragonRoleInfo>();
		[global::ProtoBuf.ProtoMember(4, Name="helpKillMost", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DragonRoleInfo> helpKillMost
		{
			get { return _helpKillMost; }
		}
  
		private readonly global::System.Collections.Generic.List<DragonRoleInfo> _pointMost = new global::System.Collections.Generic.List<DragonRoleInfo>();
		[global::ProtoBuf.ProtoMember(5, Name="pointMost", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<DragonRoleInfo> pointMost
		{
			get { return _pointMost; }
		}
  
		/// <summary>
		/// An optional nested record. It stays null, and nothing is written, unless it is set.
		/// After a decode without field 6 it is still null.
		/// </summary>
		private DragonRoleInfo _ownerInfo = null;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="ownerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(DragonRoleInfo))]
		public DragonRoleInfo ownerInfo
		{
			get { return _ownerInfo; }
			set { _ownerInfo = value; }
		}
		/// <summary>
		/// The empty-string initializer matches DefaultValue(""), so an empty name is not written,
		/// and an absent field decodes as "" rather than null.
		/// </summary>
		private string _attackUnionName = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="attackUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string attackUnionName
		{
			get { return _attackUnionName; }
			set { _attackUnionName = value; }
		}
		private string _defendUnionName = "";
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="defendUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string defendUnionName
		{
			get { return _defendUnionName; }
			set { _defendUnionName = value; }
		}
		/// <summary>
		/// Optional with a 0 default, so a 0 here is indistinguishable from the field being absent.
		/// </summary>
		private int _isWin = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="isWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int isWin
		{
			get { return _isWin; }
			set { _isWin = value; }
		}
		/// <summary>
		/// A repeated list of ItemInfo under field 10. It is never null, and decoding appends to
		/// whatever entries it already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ItemInfo> _rewardItem = new global::System.Collections.Generic.List<ItemInfo>();
		[global::ProtoBuf.ProtoMember(10, Name="rewardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ItemInfo> rewardItem
		{
			get { return _rewardItem; }
		}

		/// <summary>
		/// Preserves fields beyond 10 that this class does not declare, including unknown fields
		/// inside this message's own body.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BBeginDragonCountDownMsg494")]
	public partial class BBeginDragonCountDownMsg494 : global::ProtoBuf.IExtensible
	{
		public BBeginDragonCountDownMsg494() {}
		/// <summary>
		/// The single required int of this message. It is always written, including when it is 0.
		/// </summary>
		private int _countTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="countTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int countTime
		{
			get { return _countTime; }
			set { _countTime = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SLeaderSelectTargetResultMsg495")]
	public partial class SLeaderSelectTargetResultMsg495 : global::ProtoBuf.IExtensible
	{
		public SLeaderSelectTargetResultMsg495() {}
		private int _targetIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="targetIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int targetIndex
		{
			get { return _targetIndex; }
			set { _targetIndex = value; }
		}
		/// <summary>
		/// Required alongside targetIndex, so both values travel in every instance even when either
		/// is 0.
		/// </summary>
		private int _selectCd;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="selectCd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int selectCd
		{
			get { return _selectCd; }
			set { _selectCd = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SUpdateDragonEndTimeMsg496")]
	public partial class SUpdateDragonEndTimeMsg496 : global::ProtoBuf.IExtensible
	{
		public SUpdateDragonEndTimeMsg496() {}
		/// <summary>
		/// Always serialized. A 0 end time still appears on the wire, as 0x08 0x00.
		/// </summary>
		private int _endTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BPlayInterfaceAnimMsg497")]
	public partial class BPlayInterfaceAnimMsg497 : global::ProtoBuf.IExtensible
	{
		public BPlayInterfaceAnimMsg497() {}
		/// <summary>
		/// Required, so the message is never empty on the wire. A sourceId of 0 still encodes as
		/// two bytes.
		/// </summary>
		private int _sourceId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="sourceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sourceId
		{
			get { return _sourceId; }
			set { _sourceId = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SDragonBattleStageUpdateMsg498")]
	public partial class SDragonBattleStageUpdateMsg498 : global::ProtoBuf.IExtensible
	{
		public SDragonBattleStageUpdateMsg498() {}
		/// <summary>
		/// Both fields of this message are required, so stageIndex and stageLastTime are always
		/// written together.
		/// </summary>
		private int _stageIndex;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="stageIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stageIndex
		{
			get { return _stageIndex; }
			set { _stageIndex = value; }
		}
		/// <summary>
		/// A plain int32 varint. A negative value would be sign-extended to ten bytes under
		/// TwosComplement, while non-negative values up to 127 fit in one byte.
		/// </summary>
		private int _stageLastTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="stageLastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stageLastTime
		{
			get { return _stageLastTime; }
			set { _stageLastTime = value; }
		}

		/// <summary>
		/// As in every class here, this holds unknown fields so they round-trip through decode and
		/// re-encode.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
