/*
 * Protobuf-net message with a required multiplyActiveId, a required bool result and a required
 * nested MultiplyItem, the same item type listed inside MultiplyData in SMSG2623.cs.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SMultiplyActiveDayBuyOrGet2625")]
	public class SMultiplyActiveDayBuyOrGet2625 : IExtensible
	{
		private int _multiplyActiveId;
		[ProtoMember(1, IsRequired = true, Name=@"multiplyActiveId", DataFormat = DataFormat.TwosComplement)]
		public int multiplyActiveId
		{
			get { return _multiplyActiveId; }
			set { _multiplyActiveId = value; }
		}

		private bool _result;
		[ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// No initializer, so it is null until assigned; a null item is not written despite
		/// IsRequired, which leaves tag 3 absent.
		/// </summary>
		private MultiplyItem _multiplyItem;
		[ProtoMember(3, IsRequired = true, Name=@"multiplyItem", DataFormat = DataFormat.Default)]
		public MultiplyItem multiplyItem
		{
			get { return _multiplyItem; }
			set { _multiplyItem = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
