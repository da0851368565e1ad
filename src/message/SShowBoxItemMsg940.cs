/*
 * Describes two protobuf-net contracts: a message with an optional item id, a repeated list of
 * item entries and an optional drop type, and the entry type holding an item id, a count and a
 * bool. The message's own item id is optional and skipped when zero, while each entry's id, count
 * and flag are all required and always written.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"SShowBoxItemMsg940")]
	public partial class SShowBoxItemMsg940 : IExtensible
	{
		public SShowBoxItemMsg940() {}
		
		private int _itemId = default(int);
		[ProtoMember(1, IsRequired = false, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		/// <summary>
		/// Each entry is a length-delimited sub-message under tag 2; the list starts empty and
		/// cannot be replaced.
		/// </summary>
		private readonly List<openBoxItem> _itemList = new List<openBoxItem>();
		[ProtoMember(2, Name = @"itemList", DataFormat = DataFormat.Default)]
		public List<openBoxItem> itemList
		{
			get { return _itemList; }
		}
		
		private int _dropType = default(int);
		[ProtoMember(3, IsRequired = false, Name = @"dropType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int dropType
		{
			get { return _dropType; }
			set { _dropType = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"openBoxItem")]
	public partial class openBoxItem : IExtensible
	{
		public openBoxItem() {}
		
		private int _itemId;
		[ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
		/// <summary>
		/// A negative count is written as a ten-byte varint.
		/// </summary>
		private int _num;
		[ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		/// <summary>
		/// Written as a varint 0 or 1 even when false, because the field is required.
		/// </summary>
		private bool _isbind;
		[ProtoMember(3, IsRequired = true, Name = @"isbind", DataFormat = DataFormat.Default)]
		public bool isbind
		{
			get { return _isbind; }
			set { _isbind = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
