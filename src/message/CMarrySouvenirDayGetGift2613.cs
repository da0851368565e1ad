/*
 * Protobuf-net message with three required integer fields, modelId, getType and getNum, at tags 1
 * to 3, each written even when zero.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"CMarrySouvenirDayGetGift2613")]
	public class CMarrySouvenirDayGetGift2613 : IExtensible
	{
		/// <summary>
		/// TwosComplement encodes ints as plain varints, so a negative value costs ten bytes on the
		/// wire rather than the shorter zigzag form.
		/// </summary>
		private int _modelId;
		[ProtoMember(1, IsRequired = true, Name=@"modelId", DataFormat = DataFormat.TwosComplement)]
		public int modelId
		{
			get { return _modelId; }
			set { _modelId = value; }
		}

		private int _getType;
		[ProtoMember(2, IsRequired = true, Name=@"getType", DataFormat = DataFormat.TwosComplement)]
		public int getType
		{
			get { return _getType; }
			set { _getType = value; }
		}

		private int _getNum;
		[ProtoMember(3, IsRequired = true, Name=@"getNum", DataFormat = DataFormat.TwosComplement)]
		public int getNum
		{
			get { return _getNum; }
			set { _getNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
