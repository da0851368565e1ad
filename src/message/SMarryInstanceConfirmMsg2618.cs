/*
 * Protobuf-net message with a required integer type under tag 1 and a repeated list of
 * MatchResultMemberInfo under tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SMarryInstanceConfirmMsg2618")]
	public class SMarryInstanceConfirmMsg2618 : IExtensible
	{
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Getter-only list created empty, so callers add members to it, and a message with no
		/// members reads back as an empty list.
		/// </summary>
		private readonly List<MatchResultMemberInfo> _member = new List<MatchResultMemberInfo>();
		[ProtoMember(2, Name=@"member", DataFormat = DataFormat.Default)]
		public List<MatchResultMemberInfo> member
		{
			get { return _member; }
		}
			
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
