/*
 * Carries one required roleId as a protobuf-net message; the value is written as a varint under
 * tag 1 even when it is zero.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CPrivateChatInfoMsg343")]
	public class CPrivateChatInfoMsg343 : global::ProtoBuf.IExtensible
	{
		private int _roleId;

		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleId
		{
			get
			{
				return this._roleId;
			}
			set
			{
				this._roleId = value;
			}
		}

		/// <summary>
		/// Returns the lazily made store for unknown fields; with createIfMissing false it gives
		/// back whatever is stored, which stays null until any are present.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
