/*
 * Defines protobuf-net data contracts for the message numbers 1413 to 1433. They cover three
 * areas: a gathering reward, an invasion activity with rankings, boss state and skill timers, and
 * a boss-fight listing of unions. Each class is a plain property bag. protobuf-net encodes and
 * decodes it by the ProtoMember field numbers, so those numbers, not the property names, are the
 * wire identity and must not change. Several numbers form pairs that share a summary, and the
 * second of a pair often carries a result flag. InvadeRankInfo, InvadeBossInfo and GuardSkillInfo
 * are nested in several messages, so changing one changes the wire form of every message that
 * holds it.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System;

namespace message
{
		///<summary>
		///领取集合奖励
		///</summary>
		[ProtoContract(Name=@"CGetJoinRewardMsg1413")]
    [Serializable()]
		public class CGetJoinRewardMsg1413 : IExtensible
		{
				public CGetJoinRewardMsg1413() {}
				private int _unionActId;
				/// <summary>
				/// IsRequired = true makes protobuf-net write field 1 even when unionActId is 0; an
				/// optional int at its default would be left out. TwosComplement encodes it as a
				/// plain varint, so a negative id takes ten bytes on the wire while small positive
				/// ids take one or two.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"unionActId", DataFormat = DataFormat.TwosComplement)]
				public int unionActId
				{
						get { return _unionActId; }
						set { _unionActId = value; }
				}
				/// <summary>
				/// Slot for fields whose numbers this class does not declare, which lets them
				/// survive a decode followed by a re-encode. It stays null until
				/// Extensible.GetExtensionObject is called with createIfMissing set to true.
				/// </summary>
				private ProtoBuf.IExtension extensionObject;
				/// <summary>
				/// Explicit interface implementation, so it is reachable only through an
				/// IExtensible reference, which is how protobuf-net calls it. With createIfMissing
				/// false it returns the current slot, possibly null, without allocating.
				/// </summary>
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///领取集合奖励，返回
		///</summary>
		[ProtoContract(Name=@"SUpdateRewardStateMsg1414")]
    [Serializable()]
		public class SUpdateRewardStateMsg1414 : IExtensible
		{
				public SUpdateRewardStateMsg1414() {}

				private bool _result;
				/// <summary>
				/// Required bool: false is still written as field 1 with a zero varint rather than
				/// dropped. A payload without field 1 leaves result at false, its field default.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
				public bool result
				{
						get { return _result; }
						set { _result = value; }
				}
				/// <summary>
				/// Optional nested message. While it is null, nothing is written for field 2. After
				/// decoding it stays null unless the payload carried field 2, so readers must check
				/// it before use.
				/// </summary>
				private UnionActiveStateInfo _info = null;
				[ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
				public UnionActiveStateInfo info
				{
						get { return _info; }
						set { _info = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///集合前判断
		///</summary>
		[ProtoContract(Name=@"CBeforeJoinMsg1415")]
    [Serializable()]
		public class CBeforeJoinMsg1415 : IExtensible
		{
				/// <summary>
				/// Declares no fields, so an instance encodes to an empty payload. Its meaning
				/// comes only from the type the receiver decodes it as, and the extension slot is
				/// its only state.
				/// </summary>
				public CBeforeJoinMsg1415() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///集合前判断
		///</summary>
		[ProtoContract(Name=@"SUpdateBeforeJoinMsg1416")]
    [Serializable()]
		public class SUpdateBeforeJoinMsg1416 : IExtensible
		{
				public SUpdateBeforeJoinMsg1416() {}

				private int _joinNum;
				/// <summary>
				/// Optional with DefaultValue 0: protobuf-net omits field 1 when joinNum is 0, and
				/// a missing field decodes back to 0, so zero and absent look the same. For joinNum
				/// = 3, two bytes are written: the tag byte for field 1 and the one-byte varint 3.
				/// </summary>
				[ProtoMember(1, IsRequired = false, Name=@"joinNum", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int joinNum
				{
						get { return _joinNum; }
						set { _joinNum = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///参加入侵
		///</summary>
		[ProtoContract(Name=@"CJoinInvadeMsg1417")]
    [Serializable()]
		public class CJoinInvadeMsg1417 : IExtensible
		{
				/// <summary>
				/// Like CBeforeJoinMsg1415, it has no fields and encodes to an empty payload.
				/// </summary>
				public CJoinInvadeMsg1417() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///参加入侵
		///</summary>
		[ProtoContract(Name=@"SJoinInvadeResultMsg1418")]
    [Serializable()]
		public class SJoinInvadeResultMsg1418 : IExtensible
		{
				public SJoinInvadeResultMsg1418() {}

				private bool _result;
				/// <summary>
				/// Required result flag, written even when false.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
				public bool result
				{
						get { return _result; }
						set { _result = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		/// <summary>
		/// One ranking row, used in the invade, guard, owner and union money fields of 1419 and in
		/// the rank lists of 1420 and 1423. Only value is required, so a row whose other fields sit
		/// at their defaults encodes as field 3 alone.
		/// </summary>
		[ProtoContract(Name=@"InvadeRankInfo")]
    [Serializable()]
		public class InvadeRankInfo : IExtensible
		{
				public InvadeRankInfo() {}

				private int _roleId;
				[ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int roleId
				{
						get { return _roleId; }
						set { _roleId = value; }
				}
				/// <summary>
				/// Starts as an empty string, matching its DefaultValue. An unset name is therefore
				/// not written and decodes back as empty rather than null.
				/// </summary>
				private string _roleName = "";
				[ProtoMember(2, IsRequired = false, Name=@"roleName", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
				public string roleName
				{
						get { return _roleName; }
						set { _roleName = value; }
				}
				private int _value;
				/// <summary>
				/// Required, so a value of 0 is still written as field 3.
				/// </summary>
				[ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
				public int value
				{
						get { return _value; }
						// Inside this setter the name value means the implicit setter parameter,
						// not the property, so the assignment stores the incoming number. Reaching
						// the property itself from here would need this.value.
						set { _value = value; }
				}
				private string _unionName = "";
				/// <summary>
				/// Same empty-string default as roleName: an empty union name is omitted and comes
				/// back as an empty string.
				/// </summary>
				[ProtoMember(4, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
				public string unionName
				{
						get { return _unionName; }
						set { _unionName = value; }
				}
				private int _index;
				/// <summary>
				/// Optional int defaulting to 0, so an index of 0 is never written. A receiver
				/// cannot tell a row at index 0 from one whose index was never set.
				/// </summary>
				[ProtoMember(5, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int index
				{
						get { return _index; }
						set { _index = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///更新信息
		///</summary>
		[ProtoContract(Name=@"SUpdateInvadeInfoMsg1419")]
    [Serializable()]
		public class SUpdateInvadeInfoMsg1419 : IExtensible
		{
				public SUpdateInvadeInfoMsg1419() {}
				
				/// <summary>
				/// Readonly and getter-only, so protobuf-net appends decoded rows to this existing
				/// list instead of replacing it. Decoding into an instance that already holds rows
				/// adds to them. An empty list writes nothing; otherwise each row becomes its own
				/// field 1 entry, in list order.
				/// </summary>
				private readonly List<InvadeRankInfo> _invadeInfo = new List<InvadeRankInfo>();
				[ProtoMember(1, Name=@"invadeInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> invadeInfo
				{
						get { return _invadeInfo; }
				}
				
				/// <summary>
				/// Same append-on-decode and skip-when-empty rules as invadeInfo, under field 2.
				/// </summary>
				private readonly List<InvadeRankInfo> _guardInfo = new List<InvadeRankInfo>();
				[ProtoMember(2, Name=@"guardInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> guardInfo
				{
						get { return _guardInfo; }
				}
				
				private InvadeRankInfo _ownerInfo = null;
				/// <summary>
				/// Single optional row under field 3. It is null when absent, unlike the lists,
				/// which are never null and only empty.
				/// </summary>
				[ProtoMember(3, IsRequired = false, Name=@"ownerInfo", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
				public InvadeRankInfo ownerInfo
				{
						get { return _ownerInfo; }
						set { _ownerInfo = value; }
				}
				
				/// <summary>
				/// Reuses InvadeRankInfo rows under field 4. Whichever of roleId, roleName,
				/// unionName or index a row leaves at its default is not written.
				/// </summary>
				private readonly List<InvadeRankInfo> _unionMoneyInfo = new List<InvadeRankInfo>();
				[ProtoMember(4, Name=@"unionMoneyInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> unionMoneyInfo
				{
						get { return _unionMoneyInfo; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///入侵结束
		///</summary>
		[ProtoContract(Name=@"SInvadeEndMsg1420")]
    [Serializable()]
		public class SInvadeEndMsg1420 : IExtensible
		{
				public SInvadeEndMsg1420() {}

				private bool _result;
				/// <summary>
				/// Required result flag for 1420, written even when false.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
				public bool result
				{
						get { return _result; }
						set { _result = value; }
				}
				private RoleShowInfo _info = null;
				/// <summary>
				/// Optional nested RoleShowInfo that stays null unless field 2 was present in the
				/// payload.
				/// </summary>
				[ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
				public RoleShowInfo info
				{
						get { return _info; }
						set { _info = value; }
				}
				
				private readonly List<InvadeRankInfo> _invadeInfo = new List<InvadeRankInfo>();
				/// <summary>
				/// Fields 3 and 4 carry the same kinds of ranking lists as fields 1 and 2 of
				/// SUpdateInvadeInfoMsg1419, but the field numbers differ, so the two messages are
				/// not wire-compatible with each other.
				/// </summary>
				[ProtoMember(3, Name=@"invadeInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> invadeInfo
				{
						get { return _invadeInfo; }
				}
				
				private readonly List<InvadeRankInfo> _guardInfo = new List<InvadeRankInfo>();
				[ProtoMember(4, Name=@"guardInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> guardInfo
				{
						get { return _guardInfo; }
				}
				
				private readonly List<AtInstanceDropItems> _reward = new List<AtInstanceDropItems>();
				/// <summary>
				/// List of AtInstanceDropItems entries under field 5. It is empty, not null, when
				/// the payload has none.
				/// </summary>
				[ProtoMember(5, Name=@"reward", DataFormat = DataFormat.Default)]
				public List<AtInstanceDropItems> reward
				{
						get { return _reward; }
				}
				private int _moneyInfo;
				/// <summary>
				/// Optional int: a moneyInfo of 0 is not written and decodes back as 0.
				/// </summary>
				[ProtoMember(6, IsRequired = false, Name=@"moneyInfo", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int moneyInfo
				{
						get { return _moneyInfo; }
						set { _moneyInfo = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		/// <summary>
		/// Groups bossId, residueBoold and maxBoold, which 1423 and 1428 both embed.
		/// </summary>
		[ProtoContract(Name=@"InvadeBossInfo")]
    [Serializable()]
		public class InvadeBossInfo : IExtensible
		{
				public InvadeBossInfo() {}

				private int _bossId;
				/// <summary>
				/// All three fields of InvadeBossInfo are required, so each is written even at 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = DataFormat.TwosComplement)]
				public int bossId
				{
						get { return _bossId; }
						set { _bossId = value; }
				}
				private int _residueBoold;
				[ProtoMember(2, IsRequired = true, Name=@"residueBoold", DataFormat = DataFormat.TwosComplement)]
				public int residueBoold
				{
						get { return _residueBoold; }
						set { _residueBoold = value; }
				}
				private int _maxBoold;
				[ProtoMember(3, IsRequired = true, Name=@"maxBoold", DataFormat = DataFormat.TwosComplement)]
				public int maxBoold
				{
						get { return _maxBoold; }
						set { _maxBoold = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///入侵技能
		///</summary>
		[ProtoContract(Name=@"CInvadeSkillMsg1421")]
    [Serializable()]
		public class CInvadeSkillMsg1421 : IExtensible
		{
				/// <summary>
				/// Empty message with no fields; it encodes to an empty payload.
				/// </summary>
				public CInvadeSkillMsg1421() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		/// <summary>
		/// Timer pair embedded in SEnterInvadeWorldMsg1423 and BGuardSkillResultMsg1425.
		/// </summary>
		[ProtoContract(Name=@"GuardSkillInfo")]
    [Serializable()]
		public class GuardSkillInfo : IExtensible
		{
				public GuardSkillInfo() {}

				private long _cd;
				/// <summary>
				/// cd is a 64-bit long while currTime is a 32-bit int. Both use TwosComplement
				/// varints, so small values take the same few bytes. Copying cd into an int needs
				/// an explicit cast and can truncate values above int.MaxValue.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"cd", DataFormat = DataFormat.TwosComplement)]
				public long cd
				{
						get { return _cd; }
						set { _cd = value; }
				}
				private int _currTime;
				[ProtoMember(2, IsRequired = true, Name=@"currTime", DataFormat = DataFormat.TwosComplement)]
				public int currTime
				{
						get { return _currTime; }
						set { _currTime = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///入侵技能
		///</summary>
		[ProtoContract(Name=@"SInvadeSkillResultMsg1422")]
    [Serializable()]
		public class SInvadeSkillResultMsg1422 : IExtensible
		{
				public SInvadeSkillResultMsg1422() {}

				private bool _result;
				[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
				public bool result
				{
						get { return _result; }
						set { _result = value; }
				}
				private int _currTime;
				/// <summary>
				/// Required here, so a currTime of 0 is still sent beside the result flag.
				/// </summary>
				[ProtoMember(2, IsRequired = true, Name=@"currTime", DataFormat = DataFormat.TwosComplement)]
				public int currTime
				{
						get { return _currTime; }
						set { _currTime = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///进入入侵世界
		///</summary>
		[ProtoContract(Name=@"SEnterInvadeWorldMsg1423")]
    [Serializable()]
		public class SEnterInvadeWorldMsg1423 : IExtensible
		{
				public SEnterInvadeWorldMsg1423() {}

				private int _campId;
				/// <summary>
				/// Required campId, written even when 0.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"campId", DataFormat = DataFormat.TwosComplement)]
				public int campId
				{
						get { return _campId; }
						set { _campId = value; }
				}
				private long _surplusTime;
				/// <summary>
				/// A 64-bit required field, so it is written even when 0, and values beyond the int
				/// range fit without truncation.
				/// </summary>
				[ProtoMember(2, IsRequired = true, Name=@"surplusTime", DataFormat = DataFormat.TwosComplement)]
				public long surplusTime
				{
						get { return _surplusTime; }
						set { _surplusTime = value; }
				}
				
				/// <summary>
				/// Fields 3 and 4 repeat the invade and guard list pattern; both lists start empty
				/// and fill only by appending during decode or by caller code.
				/// </summary>
				private readonly List<InvadeRankInfo> _invadeInfo = new List<InvadeRankInfo>();
				[ProtoMember(3, Name=@"invadeInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> invadeInfo
				{
						get { return _invadeInfo; }
				}
				
				private readonly List<InvadeRankInfo> _guardInfo = new List<InvadeRankInfo>();
				[ProtoMember(4, Name=@"guardInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> guardInfo
				{
						get { return _guardInfo; }
				}
				
				private InvadeBossInfo _invadeBossInfo = null;
				/// <summary>
				/// Marked required yet initialised to null, so it holds null until assigned or
				/// decoded from field 5.
				/// </summary>
				[ProtoMember(5, IsRequired = true, Name=@"invadeBossInfo", DataFormat = DataFormat.Default)]
				public InvadeBossInfo invadeBossInfo
				{
						get { return _invadeBossInfo; }
						set { _invadeBossInfo = value; }
				}
				private int _currTime;
				/// <summary>
				/// Unlike currTime in SInvadeSkillResultMsg1422 and GuardSkillInfo, this one is
				/// optional, so a 0 here is left out and decodes back as 0.
				/// </summary>
				[ProtoMember(6, IsRequired = false, Name=@"currTime", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int currTime
				{
						get { return _currTime; }
						set { _currTime = value; }
				}
				private GuardSkillInfo _guardSkillInfo = null;
				/// <summary>
				/// Optional GuardSkillInfo under field 7, null when the payload does not carry it.
				/// </summary>
				[ProtoMember(7, IsRequired = false, Name=@"guardSkillInfo", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
				public GuardSkillInfo guardSkillInfo
				{
						get { return _guardSkillInfo; }
						set { _guardSkillInfo = value; }
				}
				private InvadeRankInfo _ownerInfo = null;
				/// <summary>
				/// Fields 8 and 9 repeat the owner row and union money list of
				/// SUpdateInvadeInfoMsg1419, but under different field numbers.
				/// </summary>
				[ProtoMember(8, IsRequired = false, Name=@"ownerInfo", DataFormat = DataFormat.Default)]
    [DefaultValue(null)]
				public InvadeRankInfo ownerInfo
				{
						get { return _ownerInfo; }
						set { _ownerInfo = value; }
				}
				
				private readonly List<InvadeRankInfo> _unionMoneyInfo = new List<InvadeRankInfo>();
				[ProtoMember(9, Name=@"unionMoneyInfo", DataFormat = DataFormat.Default)]
				public List<InvadeRankInfo> unionMoneyInfo
				{
						get { return _unionMoneyInfo; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///防守技能
		///</summary>
		[ProtoContract(Name=@"CGuardSkillMsg1424")]
    [Serializable()]
		public class CGuardSkillMsg1424 : IExtensible
		{
				/// <summary>
				/// Empty message; it encodes to an empty payload.
				/// </summary>
				public CGuardSkillMsg1424() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///防守技能
		///</summary>
		[ProtoContract(Name=@"BGuardSkillResultMsg1425")]
    [Serializable()]
		public class BGuardSkillResultMsg1425 : IExtensible
		{
				public BGuardSkillResultMsg1425() {}

				private bool _result;
				/// <summary>
				/// Required result flag, written even when false.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
				public bool result
				{
						get { return _result; }
						set { _result = value; }
				}
				private GuardSkillInfo _info = null;
				/// <summary>
				/// Required nested GuardSkillInfo that starts as null; it carries cd and currTime
				/// back together with the result flag.
				/// </summary>
				[ProtoMember(2, IsRequired = true, Name=@"info", DataFormat = DataFormat.Default)]
				public GuardSkillInfo info
				{
						get { return _info; }
						set { _info = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///请求公会信息
		///</summary>
		[ProtoContract(Name=@"CBeInvadeUnionInfoMsg1426")]
    [Serializable()]
		public class CBeInvadeUnionInfoMsg1426 : IExtensible
		{
				/// <summary>
				/// Empty message; it encodes to an empty payload.
				/// </summary>
				public CBeInvadeUnionInfoMsg1426() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///请求公会信息
		///</summary>
		[ProtoContract(Name=@"SBeInvadeUnionResultMsg1427")]
    [Serializable()]
		public class SBeInvadeUnionResultMsg1427 : IExtensible
		{
				public SBeInvadeUnionResultMsg1427() {}

				private bool _isEnd;
				/// <summary>
				/// Required bool, so an isEnd of false is still written as field 1.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"isEnd", DataFormat = DataFormat.Default)]
				public bool isEnd
				{
						get { return _isEnd; }
						set { _isEnd = value; }
				}
				private string _beInvadeUnionName = "";
				/// <summary>
				/// Optional string that defaults to empty and is omitted when empty.
				/// </summary>
				[ProtoMember(2, IsRequired = false, Name=@"beInvadeUnionName", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
				public string beInvadeUnionName
				{
						get { return _beInvadeUnionName; }
						set { _beInvadeUnionName = value; }
				}
				
				/// <summary>
				/// List of plain strings under field 3. Each name is written as its own field 3
				/// entry in list order, and an empty list writes nothing.
				/// </summary>
				private readonly List<string> _invadeUnionName = new List<string>();
				[ProtoMember(3, Name=@"invadeUnionName", DataFormat = DataFormat.Default)]
				public List<string> invadeUnionName
				{
						get { return _invadeUnionName; }
				}
				private int _identity;
				/// <summary>
				/// identity, maxInvadeNum and currInvadeNum are all optional ints with DefaultValue
				/// 0. Any of them that is 0 is skipped on encode and reads back as 0.
				/// </summary>
				[ProtoMember(4, IsRequired = false, Name=@"identity", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int identity
				{
						get { return _identity; }
						set { _identity = value; }
				}
				private int _maxInvadeNum;
				[ProtoMember(5, IsRequired = false, Name=@"maxInvadeNum", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int maxInvadeNum
				{
						get { return _maxInvadeNum; }
						set { _maxInvadeNum = value; }
				}
				private int _currInvadeNum;
				[ProtoMember(6, IsRequired = false, Name=@"currInvadeNum", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
				public int currInvadeNum
				{
						get { return _currInvadeNum; }
						set { _currInvadeNum = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///入侵更新
		///</summary>
		[ProtoContract(Name=@"BUpdateInvadeBossInfoMsg1428")]
    [Serializable()]
		public class BUpdateInvadeBossInfoMsg1428 : IExtensible
		{
				public BUpdateInvadeBossInfoMsg1428() {}

				private InvadeBossInfo _bossInfo = null;
				/// <summary>
				/// Required nested InvadeBossInfo under field 1; it starts as null until assigned
				/// or decoded.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"bossInfo", DataFormat = DataFormat.Default)]
				public InvadeBossInfo bossInfo
				{
						get { return _bossInfo; }
						set { _bossInfo = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///关于公会入侵
		///</summary>
		[ProtoContract(Name=@"SAboutOpenUnionInvadeMsg1429")]
    [Serializable()]
		public class SAboutOpenUnionInvadeMsg1429 : IExtensible
		{
				/// <summary>
				/// Declares no fields, so it encodes to an empty payload.
				/// </summary>
				public SAboutOpenUnionInvadeMsg1429() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///请求公会领地
		///</summary>
		[ProtoContract(Name=@"CBossFightUpMsg1430")]
    [Serializable()]
		public class CBossFightUpMsg1430 : IExtensible
		{
				/// <summary>
				/// Empty message; it encodes to an empty payload.
				/// </summary>
				public CBossFightUpMsg1430() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///返回
		///</summary>
		[ProtoContract(Name=@"SBossFightDownMsg1431")]
    [Serializable()]
		public class SBossFightDownMsg1431 : IExtensible
		{
				public SBossFightDownMsg1431() {}
				
				/// <summary>
				/// Getter-only list of BossFightUnionInfo entries: it is appended to on decode and
				/// omitted entirely when empty.
				/// </summary>
				private readonly List<BossFightUnionInfo> _infos = new List<BossFightUnionInfo>();
				[ProtoMember(1, Name=@"infos", DataFormat = DataFormat.Default)]
				public List<BossFightUnionInfo> infos
				{
						get { return _infos; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		/// <summary>
		/// Every field in this class is marked required, so each is written even when it holds 0.
		/// </summary>
		[ProtoContract(Name=@"BossFightUnionInfo")]
    [Serializable()]
		public class BossFightUnionInfo : IExtensible
		{
				public BossFightUnionInfo() {}

				private int _unionId;
				[ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
				public int unionId
				{
						get { return _unionId; }
						set { _unionId = value; }
				}
				/// <summary>
				/// Unlike the string fields of InvadeRankInfo and SBeInvadeUnionResultMsg1427, this
				/// one has no initialiser and no DefaultValue, so it starts as null rather than an
				/// empty string.
				/// </summary>
				private string _unionName;
				[ProtoMember(2, IsRequired = true, Name=@"unionName", DataFormat = DataFormat.Default)]
				public string unionName
				{
						get { return _unionName; }
						set { _unionName = value; }
				}
				private int _currNum;
				/// <summary>
				/// currNum and maxNum are both required ints, so both are sent even when they are
				/// 0.
				/// </summary>
				[ProtoMember(3, IsRequired = true, Name=@"currNum", DataFormat = DataFormat.TwosComplement)]
				public int currNum
				{
						get { return _currNum; }
						set { _currNum = value; }
				}
				private int _maxNum;
				[ProtoMember(4, IsRequired = true, Name=@"maxNum", DataFormat = DataFormat.TwosComplement)]
				public int maxNum
				{
						get { return _maxNum; }
						set { _maxNum = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///进入领地
		///</summary>
		[ProtoContract(Name=@"CGoBossFightMsg1432")]
    [Serializable()]
		public class CGoBossFightMsg1432 : IExtensible
		{
				/// <summary>
				/// Empty message; it encodes to an empty payload.
				/// </summary>
				public CGoBossFightMsg1432() {}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

		///<summary>
		///进入领地
		///</summary>
		[ProtoContract(Name=@"SGoBossFightResultMsg1433")]
    [Serializable()]
		public class SGoBossFightResultMsg1433 : IExtensible
		{
				public SGoBossFightResultMsg1433() {}

				private bool _result;
				/// <summary>
				/// Required result flag for 1433, written even when false.
				/// </summary>
				[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
				public bool result
				{
						get { return _result; }
						set { _result = value; }
				}
				private ProtoBuf.IExtension extensionObject;
				ProtoBuf.IExtension IExtensible.GetExtensionObject(bool createIfMissing)
				{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
}
