/*
 * Carries a bag's required bagType and bagSize together with a repeated list of NormalItemInfo
 * entries, as a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "STypeBagItemList345")]
	public class STypeBagItemList345 : global::ProtoBuf.IExtensible
	{
		        /// <summary>
		        /// Declared before the other fields, but protobuf-net writes by tag number, so this
		        /// list still goes out last under tag 3.
		        /// </summary>
		        private readonly global::System.Collections.Generic.List<NormalItemInfo> _itemInfos = new global::System.Collections.Generic.List<NormalItemInfo>();
        private int _bagType;
        private int _bagSize;
        private global::ProtoBuf.IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bagType
		{
			get { return this._bagType; }
			set { this._bagType = value; }
		}

		/// <summary>
		/// The class does not check bagSize against the number of entries in itemInfos; the two are
		/// sent independently.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "bagSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bagSize
		{
			get { return this._bagSize; }
			set { this._bagSize = value; }
		}

		/// <summary>
		/// Get-only, so decoding appends to the existing list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name = "itemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<NormalItemInfo> itemInfos
		{
			get { return this._itemInfos; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
