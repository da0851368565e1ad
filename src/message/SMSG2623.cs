/*
 * Defines a three-level protobuf-net message: SMultiplyActiveDay2623 carries a required
 * activeDayType and a repeated list of MultiplyData, and each MultiplyData in turn carries a
 * repeated list of MultiplyItem. MultiplyData is also used alone by SMultiplyActiveDayVote2628,
 * and MultiplyItem by SMultiplyActiveDayBuyOrGet2625. Both lists are getter-only and created empty
 * at construction, so deserialization adds entries to them, and a message with no entries yields
 * empty lists, not null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"SMultiplyActiveDay2623")]
	public class SMultiplyActiveDay2623 : IExtensible
	{
		private int _activeDayType;
		[ProtoMember(1, IsRequired = true, Name=@"activeDayType", DataFormat = DataFormat.TwosComplement)]
		public int activeDayType
		{
			get { return _activeDayType; }
			set { _activeDayType = value; }
		}

		/// <summary>
		/// Repeated tag 2; each element is written as its own length-delimited MultiplyData in list
		/// order and read back in the same order.
		/// </summary>
		private readonly List<MultiplyData> _multiplyData = new List<MultiplyData>();
		[ProtoMember(2, Name=@"multiplyData", DataFormat = DataFormat.Default)]
		public List<MultiplyData> multiplyData
		{
			get { return _multiplyData; }
		}	
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	[Serializable, ProtoContract(Name=@"MultiplyData")]
	public class MultiplyData : IExtensible
	{
		private int _multiplyActiveId;
		[ProtoMember(1, IsRequired = true, Name=@"multiplyActiveId", DataFormat = DataFormat.TwosComplement)]
		public int multiplyActiveId
		{
			get { return _multiplyActiveId; }
			set { _multiplyActiveId = value; }
		}
	
		private int _multiplyActiveNum;
		[ProtoMember(2, IsRequired = true, Name=@"multiplyActiveNum", DataFormat = DataFormat.TwosComplement)]
		public int multiplyActiveNum
		{
			get { return _multiplyActiveNum; }
			set { _multiplyActiveNum = value; }
		}
	
		/// <summary>
		/// Starts null, and protobuf-net skips null strings when writing, so tag 3 is only sent
		/// after this is set.
		/// </summary>
		private string _multiplyActiveValue;
		[ProtoMember(3, IsRequired = true, Name=@"multiplyActiveValue", DataFormat = DataFormat.Default)]
		public string multiplyActiveValue
		{
			get { return _multiplyActiveValue; }
			set { _multiplyActiveValue = value; }
		}
	
		/// <summary>
		/// successFul and successComplete are both required, so false values are still sent for
		/// each.
		/// </summary>
		private bool _successFul;
		[ProtoMember(4, IsRequired = true, Name=@"successFul", DataFormat = DataFormat.Default)]
		public bool successFul
		{
			get { return _successFul; }
			set { _successFul = value; }
		}
	
		private bool _successComplete;
		[ProtoMember(5, IsRequired = true, Name=@"successComplete", DataFormat = DataFormat.Default)]
		public bool successComplete
		{
			get { return _successComplete; }
			set { _successComplete = value; }
		}

		/// <summary>
		/// Optional long defaulting to 0; zero is omitted on write, and a missing tag 6 reads back
		/// as 0.
		/// </summary>
		private long _endSurplusTime = default(long);
		[ProtoMember(6, IsRequired = false, Name=@"endSurplusTime", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long endSurplusTime
		{
			get { return _endSurplusTime; }
			set { _endSurplusTime = value; }
		}
			
		/// <summary>
		/// Nested repeated field at tag 7; because there is no setter, adding to this list before
		/// serializing is the only way to fill it.
		/// </summary>
		private readonly List<MultiplyItem> _multiplyItem = new List<MultiplyItem>();
		[ProtoMember(7, Name=@"multiplyItem", DataFormat = DataFormat.Default)]
		public List<MultiplyItem> multiplyItem
		{
			get { return _multiplyItem; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	[Serializable, ProtoContract(Name=@"MultiplyItem")]
	public class MultiplyItem : IExtensible
	{
		private int _multiplyItemId;
		[ProtoMember(1, IsRequired = true, Name=@"multiplyItemId", DataFormat = DataFormat.TwosComplement)]
		public int multiplyItemId
		{
			get { return _multiplyItemId; }
			set { _multiplyItemId = value; }
		}
	
		private int _multiplyCount;
		[ProtoMember(2, IsRequired = true, Name=@"multiplyCount", DataFormat = DataFormat.TwosComplement)]
		public int multiplyCount
		{
			get { return _multiplyCount; }
			set { _multiplyCount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
