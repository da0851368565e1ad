/*
 * Carries two required integers, spriteId and stateId, as a protobuf-net message. Both are
 * varint-encoded and always written, even when zero.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "BNPCInteractiveStateMsg339")]
	public class BNPCInteractiveStateMsg339 : global::ProtoBuf.IExtensible
	{
		private int _spriteId;

		private int _stateId;

		/// <summary>
		/// Holds fields read from the wire that match no member here, in a store created lazily by
		/// the extension call below, so they survive a read-then-write round trip.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int spriteId
		{
			get
			{
				return this._spriteId;
			}
			set
			{
				this._spriteId = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "stateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stateId
		{
			get
			{
				return this._stateId;
			}
			set
			{
				this._stateId = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
