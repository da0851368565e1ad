/*
 * Declares protobuf-net data contracts for several message exchanges. They include empty request
 * types, types that send a single id or code, and response types that carry a code string with
 * lists of PopularizeRoleData and PopularizeRewardData; SResponseOldPlayerRecruit2757 adds endTime
 * and activityId. SResponseBackRewardResult2760 nests BackRewardDayInfo entries, each holding its
 * own ItemPair list. Every type keeps a protobuf-net extension object, so fields with tags it does
 * not declare survive a read and rewrite. No type holds logic, and the wire layout comes only from
 * the ProtoMember tags and DataFormat values, so every peer must use these tags exactly.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace message
{
	/// <summary>
	/// CRequestNewPlayerRecruit2751 declares no ProtoMember fields, so its serialized body is empty
	/// and every instance looks the same on the wire.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestNewPlayerRecruit2751")]
	public class CRequestNewPlayerRecruit2751 : ProtoBuf.IExtensible
	{
		public CRequestNewPlayerRecruit2751() {}
		
		/// <summary>
		/// Backing store for protobuf-net extension data; it stays null until GetExtensionObject is
		/// called with createIfMissing true, so an instance that never meets an unknown field
		/// allocates nothing here.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IExtensible reference; every
		/// type in these files repeats this same pair of members.
		/// </summary>
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SResponseNewPlayerRecruit2752")]
	public class SResponseNewPlayerRecruit2752 : ProtoBuf.IExtensible
	{
		public SResponseNewPlayerRecruit2752() {}
		
		private string _code;
		/// <summary>
		/// On the wire this member is identified by tag 1, not by its Name, so renumbering it
		/// breaks decoding by any peer that still uses the old number.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = ProtoBuf.DataFormat.Default)]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		/// <summary>
		/// The list is created with the object and has no setter, so protobuf-net fills it in place
		/// by appending decoded items; deserializing into a reused instance adds to the entries
		/// already there instead of replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PopularizeRoleData> _subRoles = new global::System.Collections.Generic.List<PopularizeRoleData>();
		/// <summary>
		/// An empty list writes nothing for tag 2, and a receiver then sees an empty list, never
		/// null.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"subRoles", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<PopularizeRoleData> subRoles
		{
			get { return _subRoles; }
		}
			
		/// <summary>
		/// Filled in place like subRoles; entries keep their wire order, which is the order they
		/// were added before sending.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PopularizeRewardData> _rewardDatas = new global::System.Collections.Generic.List<PopularizeRewardData>();
		[ProtoBuf.ProtoMember(3, Name=@"rewardDatas", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<PopularizeRewardData> rewardDatas
		{
			get { return _rewardDatas; }
		}
			
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Element type of subRoles in both SResponseNewPlayerRecruit2752 and
	/// SResponseOldPlayerRecruit2757, so any change to its tags affects both responses.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PopularizeRoleData")]
	public class PopularizeRoleData : ProtoBuf.IExtensible
	{
		public PopularizeRoleData() {}
		
		private int _roleId;
		/// <summary>
		/// TwosComplement encodes the int as a plain varint: an id of 5 takes one byte, 300 takes
		/// two, and any negative id takes ten.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		private string _roleName;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleName", DataFormat = ProtoBuf.DataFormat.Default)]
		public string roleName
		{
			get { return _roleName; }
			set { _roleName = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Element type of rewardDatas in both recruit responses; all four int members are required, so
	/// each entry always carries all four tags.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PopularizeRewardData")]
	public class PopularizeRewardData : ProtoBuf.IExtensible
	{
		public PopularizeRewardData() {}
		
		private int _rewardId;
		/// <summary>
		/// Because IsRequired is true, a rewardId of 0 is still written, as the two bytes 0x08
		/// 0x00, instead of being left out.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rewardId
		{
			get { return _rewardId; }
			set { _rewardId = value; }
		}
		private int _maxRewardTimes;
		/// <summary>
		/// Nothing in this type ties maxRewardTimes, rewardTimes and canRewardTimes together;
		/// whatever code fills them must keep them consistent.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxRewardTimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int maxRewardTimes
		{
			get { return _maxRewardTimes; }
			set { _maxRewardTimes = value; }
		}
		private int _rewardTimes;
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardTimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rewardTimes
		{
			get { return _rewardTimes; }
			set { _rewardTimes = value; }
		}
		private int _canRewardTimes;
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"canRewardTimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int canRewardTimes
		{
			get { return _canRewardTimes; }
			set { _canRewardTimes = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Sends one required rewardId; for example, rewardId 7 encodes as the two bytes 0x08 0x07.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CGetNewPlayerRecruitReward2753")]
	public class CGetNewPlayerRecruitReward2753 : ProtoBuf.IExtensible
	{
		public CGetNewPlayerRecruitReward2753() {}
		
		private int _rewardId;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rewardId
		{
			get { return _rewardId; }
			set { _rewardId = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// codeType goes out as a varint under tag 1, and code as a length-prefixed UTF-8 string under
	/// tag 2; both are required.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CUsePopularizeCode2754")]
	public class CUsePopularizeCode2754 : ProtoBuf.IExtensible
	{
		public CUsePopularizeCode2754() {}
		
		private int _codeType;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"codeType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int codeType
		{
			get { return _codeType; }
			set { _codeType = value; }
		}
		private string _code;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"code", DataFormat = ProtoBuf.DataFormat.Default)]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries a codeType next to an int result; the type itself places no limit on which result
	/// values can occur.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SUsePopularizeCode2755")]
	public class SUsePopularizeCode2755 : ProtoBuf.IExtensible
	{
		public SUsePopularizeCode2755() {}
		
		private int _codeType;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"codeType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int codeType
		{
			get { return _codeType; }
			set { _codeType = value; }
		}
		private int _result;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Empty like CRequestNewPlayerRecruit2751, so the two differ only by which type is used.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestOldPlayerRecruit2756")]
	public class CRequestOldPlayerRecruit2756 : ProtoBuf.IExtensible
	{
		public CRequestOldPlayerRecruit2756() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Uses the same tags 1 to 3 as SResponseNewPlayerRecruit2752 and adds endTime and activityId
	/// as tags 4 and 5, so those first three fields are encoded identically in both responses.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SResponseOldPlayerRecruit2757")]
	public class SResponseOldPlayerRecruit2757 : ProtoBuf.IExtensible
	{
		public SResponseOldPlayerRecruit2757() {}
		
		private string _code;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = ProtoBuf.DataFormat.Default)]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		private readonly global::System.Collections.Generic.List<PopularizeRoleData> _subRoles = new global::System.Collections.Generic.List<PopularizeRoleData>();
		[ProtoBuf.ProtoMember(2, Name=@"subRoles", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<PopularizeRoleData> subRoles
		{
			get { return _subRoles; }
		}
			
		private readonly global::System.Collections.Generic.List<PopularizeRewardData> _rewardDatas = new global::System.Collections.Generic.List<PopularizeRewardData>();
		[ProtoBuf.ProtoMember(3, Name=@"rewardDatas", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<PopularizeRewardData> rewardDatas
		{
			get { return _rewardDatas; }
		}
			
		/// <summary>
		/// A 32-bit varint; this contract assigns endTime no unit or epoch.
		/// </summary>
		private int _endTime;
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private int _activityId;
		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"activityId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int activityId
		{
			get { return _activityId; }
			set { _activityId = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Unlike CGetNewPlayerRecruitReward2753, where rewardId is tag 1, here rewardId is tag 2
	/// behind activityId, so the two messages cannot be decoded as each other.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CGetOldPlayerRecruitReward2758")]
	public class CGetOldPlayerRecruitReward2758 : ProtoBuf.IExtensible
	{
		public CGetOldPlayerRecruitReward2758() {}
		
		private int _activityId;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activityId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int activityId
		{
			get { return _activityId; }
			set { _activityId = value; }
		}
		private int _rewardId;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int rewardId
		{
			get { return _rewardId; }
			set { _rewardId = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Empty body; only the type carries meaning.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestBackRewardMsg2759")]
	public class CRequestBackRewardMsg2759 : ProtoBuf.IExtensible
	{
		public CRequestBackRewardMsg2759() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// protobuf-net writes members in ascending tag order, so the body holds endTime, then one
	/// length-prefixed tag-2 record per BackRewardDayInfo, then loginTimes.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SResponseBackRewardResult2760")]
	public class SResponseBackRewardResult2760 : ProtoBuf.IExtensible
	{
		public SResponseBackRewardResult2760() {}
		
		private int _endTime;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"endTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		/// <summary>
		/// Filled in place on decode and empty rather than null when no day entries arrive.
		/// </summary>
		private readonly global::System.Collections.Generic.List<BackRewardDayInfo> _dayInfos = new global::System.Collections.Generic.List<BackRewardDayInfo>();
		[ProtoBuf.ProtoMember(2, Name=@"dayInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<BackRewardDayInfo> dayInfos
		{
			get { return _dayInfos; }
		}
			
		private int _loginTimes;
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"loginTimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int loginTimes
		{
			get { return _loginTimes; }
			set { _loginTimes = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// A day entry with no items still carries day and state, because both are required while the
	/// itemPairs list writes nothing when empty.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"BackRewardDayInfo")]
	public class BackRewardDayInfo : ProtoBuf.IExtensible
	{
		public BackRewardDayInfo() {}
		
		private int _day;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"day", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int day
		{
			get { return _day; }
			set { _day = value; }
		}
		/// <summary>
		/// Appended to on decode, in wire order; the ItemPair contract is defined elsewhere in this
		/// namespace.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ItemPair> _itemPairs = new global::System.Collections.Generic.List<ItemPair>();
		[ProtoBuf.ProtoMember(2, Name=@"itemPairs", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<ItemPair> itemPairs
		{
			get { return _itemPairs; }
		}
			
		private int _state;
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CGetBackRewardMsg2761")]
	public class CGetBackRewardMsg2761 : ProtoBuf.IExtensible
	{
		public CGetBackRewardMsg2761() {}
		
		/// <summary>
		/// Sends only the one required day number that picks the day.
		/// </summary>
		private int _day;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"day", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int day
		{
			get { return _day; }
			set { _day = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
