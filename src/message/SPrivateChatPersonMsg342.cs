/*
 * Wraps a repeated list of PrivateChatPersonInfo entries under tag 1, with no other members.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SPrivateChatPersonMsg342")]
	public class SPrivateChatPersonMsg342 : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Readonly and filled in place: deserializing adds entries to this list, so callers read
		/// or append to info rather than replace it. An empty list sends no bytes for tag 1.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PrivateChatPersonInfo> _info = new global::System.Collections.Generic.List<PrivateChatPersonInfo>();

		public SPrivateChatPersonMsg342()
		{
		}

		[global::ProtoBuf.ProtoMember(1, Name = "info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PrivateChatPersonInfo> info
		{
			get
			{
				return this._info;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
