/*
 * A protobuf-net contract with one required int, multiplyActiveId, as field 1, written as a varint
 * on every serialize.
 */
using System;
using ProtoBuf;

namespace message
{
	/// <summary>
	/// Client vote for one multiplier activity by its id.
	/// </summary>
	[Serializable, ProtoContract(Name=@"CMultiplyActiveDayVote2626")]
	public class CMultiplyActiveDayVote2626 : IExtensible
	{
		/// <summary>
		/// The field is required, so 0 is also sent. The class puts no bound on the id.
		/// </summary>
		private int _multiplyActiveId;
		[ProtoMember(1, IsRequired = true, Name=@"multiplyActiveId", DataFormat = DataFormat.TwosComplement)]
		public int multiplyActiveId
		{
			get { return _multiplyActiveId; }
			set { _multiplyActiveId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
