/*
 * Carries two required integers, spriteId and type, as a protobuf-net message under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CStopNPCMsg337")]
	public class CStopNPCMsg337 : global::ProtoBuf.IExtensible
	{
		private int _spriteId;

		private int _type;

		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Required means protobuf-net always writes this tag, so a zero id still goes on the wire.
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
		/// TwosComplement encodes as a plain varint, so a negative type costs ten bytes rather than
		/// being zigzag-compressed.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
