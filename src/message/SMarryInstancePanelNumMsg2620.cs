/*
 * Protobuf-net message with two required integers, num at tag 1 and agreeRoleId at tag 2, each
 * sent even when zero.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SMarryInstancePanelNumMsg2620")]
	public class SMarryInstancePanelNumMsg2620 : IExtensible
	{
		private int _num;
		[ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}

		/// <summary>
		/// TwosComplement gives a plain varint, so a negative role id encodes in ten bytes instead
		/// of a short zigzag form.
		/// </summary>
		private int _agreeRoleId;
		[ProtoMember(2, IsRequired = true, Name=@"agreeRoleId", DataFormat = DataFormat.TwosComplement)]
		public int agreeRoleId
		{
			get { return _agreeRoleId; }
			set { _agreeRoleId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
