/*
 * Protobuf-net message with a required bool result at tag 1 and a required 32-bit integer
 * beginPlayTime at tag 2.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SStartSignRaidersLostArkResultMsg2630")]
	public class SStartSignRaidersLostArkResultMsg2630 : IExtensible
	{
		private bool _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Stored as int, not long, and encoded as a plain varint, so values outside the int range
		/// cannot be carried.
		/// </summary>
		private int _beginPlayTime;
		[ProtoMember(2, IsRequired = true, Name=@"beginPlayTime", DataFormat = DataFormat.TwosComplement)]
		public int beginPlayTime
		{
			get { return _beginPlayTime; }
			set { _beginPlayTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
