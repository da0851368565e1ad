/*
 * Protobuf-net message with a required bool result at tag 1 and a required integer id at tag 2.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SUnlockMarrySkillPositionMsg2607")]
	public class SUnlockMarrySkillPositionMsg2607 : IExtensible
	{
		private bool _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Shares its name with tag 1 of CUseMarrySkillMsg2608 but sits under tag 2 here, and is
		/// written even when zero.
		/// </summary>
		private int _id;
		[ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
