/*
 * Protobuf-net contract whose fields are all optional: two strings, a long, an int and a repeated
 * ItemPair list. Each scalar is left off the wire when it equals its default. An object holding
 * only defaults therefore encodes to its list entries alone, or to zero bytes if the list is
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SGMGiftInfo2070")]
	public class SGMGiftInfo2070 : IExtensible
	{
		/// <summary>
		/// Both strings start empty to match their DefaultValue(""), so unset strings are not null
		/// and are not sent.
		/// </summary>
		private string _gmName = "";
		private string _gmChat = "";
		private long _gmQQ;
		private int _itemId;
		private IExtension extensionObject;
		/// <summary>
		/// Readonly and never null. protobuf-net appends each tag-5 element it receives to this
		/// list through the getter.
		/// </summary>
		private readonly List<ItemPair> _itemPairs = new List<ItemPair>();

		public SGMGiftInfo2070(){}

		[ProtoBuf.ProtoMember(1, IsRequired = false, Name="gmName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string gmName
		{
			get { return this._gmName; }
			set { this._gmName = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = false, Name="gmChat", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string gmChat
		{
			get { return this._gmChat; }
			set { this._gmChat = value; }
		}

		/// <summary>
		/// A long with TwosComplement is written as a 64-bit varint, and protobuf-net omits it when
		/// it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="gmQQ", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long gmQQ
		{
			get { return this._gmQQ; }
			set { this._gmQQ = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="itemId", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int itemId
		{
			get { return this._itemId; }
			set { this._itemId = value; }
		}

		[ProtoMember(5, Name="itemPairs", DataFormat = DataFormat.Default)]
		public List<ItemPair> itemPairs
		{
			get { return this._itemPairs; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
