/*
 * Protobuf-net message of three required integers: multiplyActiveId, type and multiplyItemId under
 * tags 1 to 3. The first and third share names with fields of MultiplyData and MultiplyItem in
 * SMSG2623.cs, though multiplyItemId sits under tag 3 here and tag 1 there.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"CMultiplyActiveDayBuyOrGet2624")]
	public class CMultiplyActiveDayBuyOrGet2624 : IExtensible
	{
		private int _multiplyActiveId;
		[ProtoMember(1, IsRequired = true, Name=@"multiplyActiveId", DataFormat = DataFormat.TwosComplement)]
		public int multiplyActiveId
		{
			get { return _multiplyActiveId; }
			set { _multiplyActiveId = value; }
		}

		/// <summary>
		/// Required, so a zero type is still sent rather than omitted.
		/// </summary>
		private int _type;
		[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private int _multiplyItemId;
		[ProtoMember(3, IsRequired = true, Name=@"multiplyItemId", DataFormat = DataFormat.TwosComplement)]
		public int multiplyItemId
		{
			get { return _multiplyItemId; }
			set { _multiplyItemId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
