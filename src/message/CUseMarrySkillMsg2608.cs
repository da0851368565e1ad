/*
 * Protobuf-net message with two required integers, id under tag 1 and skillId under tag 2, both
 * written even when zero.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"CUseMarrySkillMsg2608")]
	public class CUseMarrySkillMsg2608 : IExtensible
	{
		/// <summary>
		/// Plain varint encoding, so a negative id takes ten bytes.
		/// </summary>
		private int _id;
		[ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private int _skillId;
		[ProtoMember(2, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get { return _skillId; }
			set { _skillId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
