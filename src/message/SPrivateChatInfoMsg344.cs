/*
 * Pairs a list of ChatInfo entries with a required otherRoleId in a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SPrivateChatInfoMsg344")]
	public class SPrivateChatInfoMsg344 : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<ChatInfo> _chatInfo = new global::System.Collections.Generic.List<ChatInfo>();

		private int _otherRoleId;

		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Each ChatInfo is written as its own length-delimited submessage under tag 1; an empty
		/// list writes nothing, and reading appends to the existing list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = "chatInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ChatInfo> chatInfo
		{
			get
			{
				return this._chatInfo;
			}
		}

		/// <summary>
		/// Written after the list because protobuf-net orders output by tag number, not by
		/// declaration order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "otherRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int otherRoleId
		{
			get
			{
				return this._otherRoleId;
			}
			set
			{
				this._otherRoleId = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
