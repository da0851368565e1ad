/*
 * Protobuf-net message with a repeated BossHurtInfo list roleRank, an optional single BossHurtInfo
 * myself, an optional int rewardLastNum and an optional string summonRoleName.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SSummonBossHurtInfo2627")]
	public class SSummonBossHurtInfo2627 : IExtensible
	{
		
		/// <summary>
		/// Getter-only list, empty at construction; deserialization appends to it, and a message
		/// with no entries yields an empty list.
		/// </summary>
		private readonly List<BossHurtInfo> _roleRank = new List<BossHurtInfo>();
		[ProtoMember(1, Name=@"roleRank", DataFormat = DataFormat.Default)]
		public List<BossHurtInfo> roleRank
		{
			get { return _roleRank; }
		}
	
		/// <summary>
		/// Null unless sent, so readers must check for null before use.
		/// </summary>
		private BossHurtInfo _myself = null;
		[ProtoMember(2, IsRequired = false, Name=@"myself", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public BossHurtInfo myself
		{
			get { return _myself; }
			set { _myself = value; }
		}

		/// <summary>
		/// Optional with default 0, so a zero count is not written and a missing tag 3 reads back
		/// as 0.
		/// </summary>
		private int _rewardLastNum = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"rewardLastNum", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rewardLastNum
		{
			get { return _rewardLastNum; }
			set { _rewardLastNum = value; }
		}

		/// <summary>
		/// The initializer matches its DefaultValue, so an unset name is omitted when written, and
		/// an absent tag 4 leaves the initial value in place.
		/// </summary>
		private string _summonRoleName = "";
		[ProtoMember(4, IsRequired = false, Name=@"summonRoleName", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string summonRoleName
		{
			get { return _summonRoleName; }
			set { _summonRoleName = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
