/*
 * Protobuf-net contract for one card entry, sent as an element of the cardData list in
 * SRspGrowthCardMainMsg2059. Eleven fields are required and only remainDay is optional. Required
 * fields are written even when they hold their default value. None of the five string fields has
 * an initializer, so each starts as null on a newly constructed object until it is assigned.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="GrowthCardData")]
	public class GrowthCardData : IExtensible
	{
		private int _id;
		private int _priority;
		private int _duration;
		private string _name;
		private string _namePicture;
		private string _describe;
		private string _icon;
		private int _rechargeId;
		private int _rechargeFront;
		/// <summary>
		/// dailyReward is carried as an opaque string. This type does not parse or check its
		/// content.
		/// </summary>
		private string _dailyReward;
		private bool _buyFlag;
		private int _remainDay;
		private IExtension extensionObject;

		public GrowthCardData(){}

		/// <summary>
		/// Fields 1 to 3 use TwosComplement, which is a plain varint, so a negative id, priority or
		/// duration takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="priority", DataFormat = DataFormat.TwosComplement)]
		public int priority
		{
			get { return this._priority; }
			set { this._priority = value; }
		}

		[ProtoMember(3, IsRequired = true, Name="duration", DataFormat = DataFormat.TwosComplement)]
		public int duration
		{
			get { return this._duration; }
			set { this._duration = value; }
		}

		[ProtoMember(4, IsRequired = true, Name="name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		[ProtoMember(5, IsRequired = true, Name="namePicture", DataFormat = DataFormat.Default)]
		public string namePicture
		{
			get { return this._namePicture; }
			set { this._namePicture = value; }
		}

		[ProtoMember(6, IsRequired = true, Name="describe", DataFormat = DataFormat.Default)]
		public string describe
		{
			get { return this._describe; }
			set { this._describe = value; }
		}

		[ProtoMember(7, IsRequired = true, Name="icon", DataFormat = DataFormat.Default)]
		public string icon
		{
			get { return this._icon; }
			set { this._icon = value; }
		}

		[ProtoMember(8, IsRequired = true, Name="rechargeId", DataFormat = DataFormat.TwosComplement)]
		public int rechargeId
		{
			get { return this._rechargeId; }
			set { this._rechargeId = value; }
		}

		[ProtoMember(9, IsRequired = true, Name="rechargeFront", DataFormat = DataFormat.TwosComplement)]
		public int rechargeFront
		{
			get { return this._rechargeFront; }
			set { this._rechargeFront = value; }
		}

		[ProtoMember(10, IsRequired = true, Name="dailyReward", DataFormat = DataFormat.Default)]
		public string dailyReward
		{
			get { return this._dailyReward; }
			set { this._dailyReward = value; }
		}

		/// <summary>
		/// With DataFormat.Default a bool is encoded as a varint of 0 or 1. Because the field is
		/// required, a false buyFlag is still written.
		/// </summary>
		[ProtoMember(11, IsRequired = true, Name="buyFlag", DataFormat = DataFormat.Default)]
		public bool buyFlag
		{
			get { return this._buyFlag; }
			set { this._buyFlag = value; }
		}

		/// <summary>
		/// The only optional field in this type: remainDay is omitted when it is 0, so a zero value
		/// and an absent field read back the same. DefaultValue here is the short form of the
		/// DefaultValueAttribute used on other fields.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="remainDay", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int remainDay
		{
			get { return this._remainDay; }
			set { this._remainDay = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
