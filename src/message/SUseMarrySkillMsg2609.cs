/*
 * Protobuf-net message with a required bool result at tag 1 and an optional MarrySkillPosition
 * info at tag 2.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SUseMarrySkillMsg2609")]
	public class SUseMarrySkillMsg2609 : IExtensible
	{
		private bool _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}

		/// <summary>
		/// Defaults to null and is only written when set, so a reader gets null whenever tag 2 was
		/// not sent and must check before use.
		/// </summary>
		private MarrySkillPosition _info = null;
		[ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MarrySkillPosition info
		{
			get { return _info; }
			set { _info = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
