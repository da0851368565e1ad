/*
 * Defines a protobuf-net message holding two optional MarrySouvenirInfo records, marrySouvenirWeek
 * at tag 1 and marrySouvenirMonth at tag 2, plus the MarrySouvenirInfo contract itself. Either
 * record may be null: a null one is not written, and a missing tag leaves it null after reading,
 * so readers must check both. MarrySouvenirInfo mixes required ints, which are always written,
 * with optional longs, bools and an int whose zero or false values are omitted.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SMarrySouvenirWeek2611")]
	public class SMarrySouvenirWeek2611 : IExtensible
	{
		/// <summary>
		/// Null by default; a reader sees null whenever the sender left this record out.
		/// </summary>
		private MarrySouvenirInfo _marrySouvenirWeek = null;
		[ProtoMember(1, IsRequired = false, Name=@"marrySouvenirWeek", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MarrySouvenirInfo marrySouvenirWeek
		{
			get { return _marrySouvenirWeek; }
			set { _marrySouvenirWeek = value; }
		}
	
		private MarrySouvenirInfo _marrySouvenirMonth = null;
		[ProtoMember(2, IsRequired = false, Name=@"marrySouvenirMonth", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MarrySouvenirInfo marrySouvenirMonth
		{
			get { return _marrySouvenirMonth; }
			set { _marrySouvenirMonth = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}

	[Serializable, ProtoContract(Name=@"MarrySouvenirInfo")]
	public class MarrySouvenirInfo : IExtensible
	{
		private int _modelId;
		[ProtoMember(1, IsRequired = true, Name=@"modelId", DataFormat = DataFormat.TwosComplement)]
		public int modelId
		{
			get { return _modelId; }
			set { _modelId = value; }
		}

		private int _dayRewardState;
		[ProtoMember(2, IsRequired = true, Name=@"dayRewardState", DataFormat = DataFormat.TwosComplement)]
		public int dayRewardState
		{
			get { return _dayRewardState; }
			set { _dayRewardState = value; }
		}

		/// <summary>
		/// Optional long with default 0: a zero is not sent, and an absent tag 3 reads back as 0,
		/// so zero and missing cannot be told apart.
		/// </summary>
		private long _surplusWeekDay = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"surplusWeekDay", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long surplusWeekDay
		{
			get { return _surplusWeekDay; }
			set { _surplusWeekDay = value; }
		}

		/// <summary>
		/// Required, so it is written even when zero, unlike its optional neighbours at tags 3 and
		/// 5.
		/// </summary>
		private int _souvenirDayBuyNum;
		[ProtoMember(4, IsRequired = true, Name=@"souvenirDayBuyNum", DataFormat = DataFormat.TwosComplement)]
		public int souvenirDayBuyNum
		{
			get { return _souvenirDayBuyNum; }
			set { _souvenirDayBuyNum = value; }
		}

		private long _monthDaySurplus = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"monthDaySurplus", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long monthDaySurplus
		{
			get { return _monthDaySurplus; }
			set { _monthDaySurplus = value; }
		}

		/// <summary>
		/// Default false; only a true value reaches the wire, and the same holds for showPlayFace
		/// at tag 7.
		/// </summary>
		private bool _showBuyInfo = default(bool);
		[ProtoMember(6, IsRequired = false, Name=@"showBuyInfo", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool showBuyInfo
		{
			get { return _showBuyInfo; }
			set { _showBuyInfo = value; }
		}

		private bool _showPlayFace = default(bool);
		[ProtoMember(7, IsRequired = false, Name=@"showPlayFace", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool showPlayFace
		{
			get { return _showPlayFace; }
			set { _showPlayFace = value; }
		}

		/// <summary>
		/// The backing field has no initializer, but its implicit zero matches DefaultValue(0), so
		/// an unset rewardInfo is omitted when written.
		/// </summary>
		private int _rewardInfo;
		[ProtoMember(8, IsRequired = false, Name=@"rewardInfo", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rewardInfo
		{
			get { return _rewardInfo; }
			set { _rewardInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
