/*
 * Protobuf-net contract with a required dataid, an optional openServerDay, a repeated list of
 * integers named rewardDay, and an optional nested ItemPair named rewardItem.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SRewardZeroBuyItemResult2069")]
	public class SRewardZeroBuyItemResult2069 : IExtensible
	{
		private int _dataid;
		private int _openServerDay;
		/// <summary>
		/// Readonly and never null. IsPacked is not set, so each rewardDay value is written under
		/// its own tag 3. Values received are appended in order, and duplicates are kept.
		/// </summary>
		private readonly List<int> _rewardDay = new List<int>();
		private ItemPair _rewardItem;
		private IExtension extensionObject;

		public SRewardZeroBuyItemResult2069(){}

		[ProtoMember(1, IsRequired = true, Name="dataid", DataFormat = DataFormat.TwosComplement)]
		public int dataid
		{
			get { return this._dataid; }
			set { this._dataid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="openServerDay", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int openServerDay
		{
			get { return this._openServerDay; }
			set { this._openServerDay = value; }
		}

		[ProtoMember(3, Name="rewardDay", DataFormat = DataFormat.TwosComplement)]
		public List<int> rewardDay
		{
			get { return this._rewardDay; }
		}

		/// <summary>
		/// Null by default and written only when assigned, so a receiver sees null when no reward
		/// item was sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="rewardItem", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public ItemPair rewardItem
		{
			get { return this._rewardItem; }
			set { this._rewardItem = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
