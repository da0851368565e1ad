/*
 * Carries a spriteId and a boolean result in a protobuf-net message, both required.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SStopNPCResultMsg338")]
	public class SStopNPCResultMsg338 : global::ProtoBuf.IExtensible
	{
		private int _spriteId;

		private bool _result;

		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// spriteId uses the same tag and encoding as in CStopNPCMsg337.
		/// </summary>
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

		/// <summary>
		/// DataFormat.Default encodes the bool as a varint 0 or 1; because it is required, a false
		/// result is still written rather than dropped.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
