/*
 * Declares protobuf-net wire contracts for a group of messages and for the small record types
 * nested inside them. Each class only holds data: the serializer reads and writes its properties
 * by ProtoMember tag number, so the tags, not declaration order or property names, decide whether
 * this code and the peer understand each other. Repeated fields are get-only lists that are
 * created once per instance and filled in place while decoding. Every class keeps an extension
 * slot, so fields with unrecognised tags are kept through a decode and re-encode. No class
 * validates or transforms what it stores.
 */
namespace message {
	/// <summary>
	/// Contract with one required int at tag 1, twelve optional scalars at tags 2 to 10 and 12 to
	/// 14, and a repeated list of LanderTeamRewardInfo at tag 11.
	/// </summary>
	[global::System.Serializable]
	[global::ProtoBuf.ProtoContract(Name=@"SLanderTeamMatchResponseMsg596")]
	public class SLanderTeamMatchResponseMsg596 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The public parameterless constructor gives the serializer an instance to fill before it
		/// assigns decoded fields; every field keeps its initializer value until a matching tag
		/// arrives.
		/// </summary>
		public SLanderTeamMatchResponseMsg596() {}
		
		/// <summary>
		/// This field has no initializer, so it starts at 0; because its member is required, that 0
		/// is still written on encode.
		/// </summary>
		private int _landerType;
		/// <summary>
		/// Each optional field starts at the same value its DefaultValue attribute names. Encoding
		/// skips a field equal to that value, and a field absent on decode keeps it, so 0
		/// round-trips as "not sent" and reads back as 0.
		/// </summary>
		private int _landerGrade = default(int);
		private int _landerStar = default(int);
		private int _landerPoint = default(int);
		private bool _isLevelMatch = default(bool);
		private int _levelMatchWinNum = default(int);
		private int _levelMatchFailNum = default(int);
		private int _dayMultReward = default(int);
		private int _currSeasonId = default(int);
		private int _activeBaseId = default(int);
		/// <summary>
		/// The list is created with the instance and never replaced, so the property needs no
		/// setter and is never null. Decoding appends items to it, and merging into an existing
		/// instance adds to the entries already there rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<LanderTeamRewardInfo> _ladderReward = new global::System.Collections.Generic.List<LanderTeamRewardInfo>();
		private bool _isFirstEnter = default(bool);
		private int _battleRewardCount = default(int);
		private int _canReceiveReward = default(int);

		/// <summary>
		/// A required member is written even when it holds 0. The key for tag 1 as a varint is
		/// 0x08, so landerType = 3 encodes as the two bytes 08 03.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"landerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int landerType
		{
			get { return _landerType; }
			set { _landerType = value; }
		}

		/// <summary>
		/// An optional member equal to its default produces no bytes: landerGrade = 0 adds nothing,
		/// while landerGrade = 5 adds 10 05 (key 0x10 for tag 2).
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"landerGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int landerGrade
		{
			get { return _landerGrade; }
			set { _landerGrade = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"landerStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int landerStar
		{
			get { return _landerStar; }
			set { _landerStar = value; }
		}

		/// <summary>
		/// TwosComplement is a plain varint, so a negative value such as landerPoint = -1 takes ten
		/// bytes after the key, while small non-negative values take one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"landerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int landerPoint
		{
			get { return _landerPoint; }
			set { _landerPoint = value; }
		}

		/// <summary>
		/// A bool with the default format is a varint 0 or 1. Because false equals the
		/// DefaultValue, false is never sent and an absent tag 5 reads as false.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isLevelMatch", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isLevelMatch
		{
            get { return _isLevelMatch; }
            set { _isLevelMatch = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"levelMatchWinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int levelMatchWinNum
		{
			get { return _levelMatchWinNum; }
			set { _levelMatchWinNum = value; }
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"levelMatchFailNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int levelMatchFailNum
		{
			get { return _levelMatchFailNum; }
			set { _levelMatchFailNum = value; }
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"dayMultReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dayMultReward
		{
			get { return _dayMultReward; }
			set { _dayMultReward = value; }
		}

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"currSeasonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currSeasonId
        {
            get { return _currSeasonId; }
            set { _currSeasonId = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"activeBaseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int activeBaseId
		{
			get { return _activeBaseId; }
			set { _activeBaseId = value; }
		}

		/// <summary>
		/// Each item is written as its own length-delimited record under tag 11, with key byte
		/// 0x5A. An empty list writes nothing, so a receiver cannot tell an empty list from one
		/// that was never sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, Name=@"ladderReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<LanderTeamRewardInfo> ladderReward
		{
			get { return _ladderReward; }
		}

		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"isFirstEnter", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isFirstEnter
		{
			get { return _isFirstEnter; }
			set { _isFirstEnter = value; }
		}

		/// <summary>
		/// Tags up to 15 fit in a one-byte key: tag 13 uses 0x68 and tag 14 uses 0x70.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"battleRewardCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
		public int battleRewardCount
		{
			get { return _battleRewardCount; }
			set { _battleRewardCount = value; }
		}

		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"canReceiveReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int canReceiveReward
		{
			get { return _canReceiveReward; }
			set { _canReceiveReward = value; }
		}

		/// <summary>
		/// The library helper creates this holder of unrecognised tags only when createIfMissing is
		/// true; until then the field stays null.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Nested record in the ladderReward list. Both members are required, so an entry of {0, 0}
	/// still encodes as 08 00 10 00, four bytes inside its length-delimited wrapper.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LanderTeamRewardInfo")]
	public class LanderTeamRewardInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts at 0 and is always written.
		/// </summary>
		private int _smallLadderId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"smallLadderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int smallLadderId
		{
			get { return _smallLadderId; }
			set { _smallLadderId = value; }
		}
		private int _rewardState;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardState
		{
			get { return _rewardState; }
			set { _rewardState = value; }
		}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Contract with one required int at tag 1, optional scalars, and two repeated lists of the
    /// same item type at tags 4 and 5. Only the tag number tells a season entry from a week entry
    /// on the wire.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SLanderCampMatchResponseMsg597")]
    public class SLanderCampMatchResponseMsg597 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Parameterless constructor so the serializer can create the instance before filling it.
        /// </summary>
        public SLanderCampMatchResponseMsg597() { }

        /// <summary>
        /// No initializer and a required member, so 0 is sent explicitly.
        /// </summary>
        private int _landerType;
        /// <summary>
        /// Initializers match the DefaultValue attributes, so 0 is omitted on encode and restored
        /// on decode.
        /// </summary>
        private int _campSeasonPoint = default(int);
        private int _campWeekPoint = default(int);
        private int _dayMultReward = default(int);
        private int _currSeasonId = default(int);
        private int _activeBaseId = default(int);
        private bool _isFirstEnter = default(bool);
        private int _battleRewardCount = default(int);
        /// <summary>
        /// Both lists are readonly and never null. Decoding appends to them, so two frames merged
        /// into one instance add together.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LanderCampRewardInfo> _seasonReward = new global::System.Collections.Generic.List<LanderCampRewardInfo>();
        private readonly global::System.Collections.Generic.List<LanderCampRewardInfo> _weekReward = new global::System.Collections.Generic.List<LanderCampRewardInfo>();

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"landerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int landerType
        {
            get { return _landerType; }
            set { _landerType = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"campSeasonPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int campSeasonPoint
        {
            get { return _campSeasonPoint; }
            set { _campSeasonPoint = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"campWeekPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int campWeekPoint
        {
            get { return _campWeekPoint; }
            set { _campWeekPoint = value; }
        }

        /// <summary>
        /// Items of this list share LanderCampRewardInfo with weekReward; moving an entry between
        /// the lists changes only its outer tag, 4 (key 0x22) or 5 (key 0x2A).
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"seasonReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LanderCampRewardInfo> seasonReward
        {
            get { return _seasonReward; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"weekReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LanderCampRewardInfo> weekReward
        {
            get { return _weekReward; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"dayMultReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dayMultReward
        {
            get { return _dayMultReward; }
            set { _dayMultReward = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"currSeasonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currSeasonId
        {
            get { return _currSeasonId; }
            set { _currSeasonId = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"activeBaseId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int activeBaseId
        {
            get { return _activeBaseId; }
            set { _activeBaseId = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"isFirstEnter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isFirstEnter
        {
            get { return _isFirstEnter; }
            set { _isFirstEnter = value; }
        }

        /// <summary>
        /// This member uses tag 13, as battleRewardCount does in the team contract above. Tags 10
        /// to 12 are unused in this class, so a field later given one of those tags would not clash
        /// with it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"battleRewardCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleRewardCount
        {
            get { return _battleRewardCount; }
            set { _battleRewardCount = value; }
        }

        /// <summary>
        /// Keeps fields with unrecognised tags, such as the ones tags 10 to 12 would carry, so
        /// re-encoding the instance does not drop them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Record with two optional ints, both defaulting to 0; an instance with both at 0 encodes to
    /// zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DragonGroupLanderGloryInfo")]
    public class DragonGroupLanderGloryInfo : global::ProtoBuf.IExtensible
    {
        public DragonGroupLanderGloryInfo() { }

        private int _gloryPoint = default(int);
        private int _needFightNum = default(int);

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"gloryPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gloryPoint
        {
            get { return _gloryPoint; }
            set { _gloryPoint = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"needFightNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int needFightNum
        {
            get { return _needFightNum; }
            set { _needFightNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Record with members at tags 2 and 3 and nothing at tag 1. Data a peer sends under tag 1 does
    /// not fill rewardId; it goes into the extension slot and rewardId stays 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LanderCampRewardInfo")]
    public class LanderCampRewardInfo : global::ProtoBuf.IExtensible
    {
        public LanderCampRewardInfo() { }

        private int _rewardId;
        /// <summary>
        /// Required, so rewardId = 0 is still written as 10 00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rewardId
        {
            get { return _rewardId; }
            set { _rewardId = value; }
        }

        private int _rewardState;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rewardState
        {
            get { return _rewardState; }
            set { _rewardState = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// Contract with a single required rewardId at tag 1; an instance encodes to at least two
	/// bytes, for example 08 00 for rewardId 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetLanderCampRewardMsg598")]
	public class CGetLanderCampRewardMsg598 : global::ProtoBuf.IExtensible
	{
		public CGetLanderCampRewardMsg598() {}
		
		private int _rewardId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rewardId
        {
            get { return _rewardId; }
            set { _rewardId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries the same rewardId and rewardState pair as LanderCampRewardInfo but at tags 1 and 2
    /// instead of 2 and 3, so bytes of one decode as the other only with the fields shifted or
    /// dropped.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SGetLanderCampRewardResultMsg599")]
    public class SGetLanderCampRewardResultMsg599 : global::ProtoBuf.IExtensible
    {
        public SGetLanderCampRewardResultMsg599() { }

        private int _rewardId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rewardId
        {
            get { return _rewardId; }
            set { _rewardId = value; }
        }

        /// <summary>
        /// Required like rewardId, so both members are always present in the encoded body.
        /// </summary>
        private int _rewardState;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rewardState
        {
            get { return _rewardState; }
            set { _rewardState = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// Contract with two required ints at tags 1 and 2 and an optional int at tag 3.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CStartLanderMatchMsg600")]
	public class CStartLanderMatchMsg600 : global::ProtoBuf.IExtensible
	{
		public CStartLanderMatchMsg600() {}
		
		private int _landerMatchType;
		
		/// <summary>
		/// Required: the value is written even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"landerMatchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int landerMatchType
		{
            get { return _landerMatchType; }
            set { _landerMatchType = value; }
		}

		private int _landerTeamType;
		
		/// <summary>
		/// Required as well, so an encoded instance is never shorter than four bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"landerTeamType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int landerTeamType
		{
            get { return _landerTeamType; }
            set { _landerTeamType = value; }
		}

        /// <summary>
        /// Stored as an int rather than a bool, so any int value passes through unchanged; only 0
        /// is left out of the encoded body.
        /// </summary>
        private int _isTempTeam = default(int);

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isTempTeam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isTempTeam
		{
			get { return _isTempTeam; }
			set { _isTempTeam = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Uses the same names at tags 1 and 2 as the request contract above, plus a required bool at
	/// tag 3.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SLanderMatchResultMsg601")]
	public class SLanderMatchResultMsg601 : global::ProtoBuf.IExtensible
	{
		public SLanderMatchResultMsg601() {}
		
		private int _landerMatchType;
		
		/// <summary>
		/// Required; written even when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"landerMatchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int landerMatchType
		{
            get { return _landerMatchType; }
            set { _landerMatchType = value; }
		}

		private int _landerTeamType;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"landerTeamType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int landerTeamType
		{
            get { return _landerTeamType; }
            set { _landerTeamType = value; }
		}

        /// <summary>
        /// The initializer makes the starting value false; the member below has no DefaultValue
        /// attribute.
        /// </summary>
        private bool _result = default(bool);

        /// <summary>
        /// Because the member is required, false is still encoded, as 18 00 with key 0x18 for tag
        /// 3, so the receiver always sees an explicit value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    /// <summary>
    /// Contract with no data members; an instance encodes to zero bytes, so nothing in the body
    /// identifies it and its type must be known from outside the body.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCancelLanderMatchMsg602")]
    public class CCancelLanderMatchMsg602 : global::ProtoBuf.IExtensible
    {
        public CCancelLanderMatchMsg602() { }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// Contract with one optional int. With cancelType = 0 the body is empty and matches an encoded
	/// instance of the cancel request above byte for byte.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SCancelLanderMatchResultMsg603")]
	public class SCancelLanderMatchResultMsg603 : global::ProtoBuf.IExtensible
	{
		public SCancelLanderMatchResultMsg603() {}
		
		private int _cancelType = default(int);
		
		/// <summary>
		/// Optional with default 0: only non-zero values are sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cancelType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cancelType
		{
			get { return _cancelType; }
			set { _cancelType = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    /// <summary>
    /// Another contract with no members and an empty encoded body.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CAgreeLanderMatchMsg604")]
    public class CAgreeLanderMatchMsg604 : global::ProtoBuf.IExtensible
    {
        public CAgreeLanderMatchMsg604() { }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Contract with one optional int at tag 1; agreeNum = 0 is omitted, unlike the required
    /// agreeNum in the next contract.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SAgreeLanderMatchResult605")]
    public class SAgreeLanderMatchResult605 : global::ProtoBuf.IExtensible
    {
        public SAgreeLanderMatchResult605() { }

        private int _agreeNum = default(int);

        /// <summary>
        /// An absent tag 1 leaves agreeNum at its initializer value of 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"agreeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int agreeNum
        {
            get { return _agreeNum; }
            set { _agreeNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Contract with the same name and tag as the previous agreeNum, but required, so its body is
    /// never empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SUpdateAgreeNumMsg606")]
    public class SUpdateAgreeNumMsg606 : global::ProtoBuf.IExtensible
    {
        public SUpdateAgreeNumMsg606() { }

        private int _agreeNum;
        /// <summary>
        /// Required, so agreeNum = 0 is still sent as 08 00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"agreeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int agreeNum
        {
            get { return _agreeNum; }
            set { _agreeNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Contract with required ints at tags 1 and 3 and an optional long at tag 2. The serializer
    /// writes members in tag order, so the declaration order of the backing fields does not affect
    /// the bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SLanderBattleUpdateStateMsg607")]
    public class SLanderBattleUpdateStateMsg607 : global::ProtoBuf.IExtensible
    {
        public SLanderBattleUpdateStateMsg607() { }

        /// <summary>
        /// No initializer, so it starts at 0; required, so it is always written.
        /// </summary>
        private int _battleState;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battleState
        {
            get { return _battleState; }
            set { _battleState = value; }
        }

        /// <summary>
        /// A 64-bit value encoded as a varint: countDownTime = 1000 adds 10 E8 07, and 0 is omitted
        /// because it equals the default.
        /// </summary>
        private long _countDownTime = default(long);

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"countDownTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long countDownTime
        {
            get { return _countDownTime; }
            set { _countDownTime = value; }
        }

        /// <summary>
        /// Required, so it is written even though it sits after the optional member in tag order.
        /// </summary>
        private int _landerType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"landerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int landerType
        {
            get { return _landerType; }
            set { _landerType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// Contract with three required ints, a repeated list at tag 4, an optional bool at tag 5 and
	/// an optional int at tag 6.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SLanderBattleProgressMsg608")]
	public class SLanderBattleProgressMsg608 : global::ProtoBuf.IExtensible
	{
		public SLanderBattleProgressMsg608() {}

		private int _landerType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"landerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int landerType
		{
			get { return _landerType; }
			set { _landerType = value; }
		}

		/// <summary>
		/// leftPoint and rightPoint are both required, so a 0 on either side is still sent
		/// explicitly.
		/// </summary>
		private int _leftPoint;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"leftPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int leftPoint
		{
			get { return _leftPoint; }
			set { _leftPoint = value; }
		}

		private int _rightPoint;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rightPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rightPoint
		{
			get { return _rightPoint; }
			set { _rightPoint = value; }
		}

		/// <summary>
		/// The readonly list is never null. Decoding appends to it, so merging two frames into one
		/// instance combines their entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<LanderBattlePointList> _campPoints = new global::System.Collections.Generic.List<LanderBattlePointList>();
		[global::ProtoBuf.ProtoMember(4, Name=@"campPoints", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<LanderBattlePointList> campPoints
		{
			get { return _campPoints; }
		}

		/// <summary>
		/// Optional with default false; only true is sent, as 28 01.
		/// </summary>
		private bool _isInleft = default(bool);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isInleft", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isInleft
		{
			get { return _isInleft; }
			set { _isInleft = value; }
		}

		/// <summary>
		/// Optional int with default 0. An absent tag 6 reads back as 0, so the receiver cannot
		/// tell an explicit 0 from an unsent value.
		/// </summary>
		private int _endTime = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}

		/// <summary>
		/// Keeps unrecognised fields so re-encoding this instance carries them forward.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
