/*
 * Protobuf-net message wrapping a single MultiplyData record, with its nested MultiplyItem list,
 * under required tag 1.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SMultiplyActiveDayVote2628")]
	public class SMultiplyActiveDayVote2628 : IExtensible
	{
		/// <summary>
		/// Null until set; assign a MultiplyData before serializing, or tag 1 is left out.
		/// </summary>
		private MultiplyData _multiplyData;
		[ProtoMember(1, IsRequired = true, Name=@"multiplyData", DataFormat = DataFormat.Default)]
		public MultiplyData multiplyData
		{
			get { return _multiplyData; }
			set { _multiplyData = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
