/*
 * Protobuf-net contract pairing a required sprite id with a nested BuffInfo message; fields with
 * unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"BBuffUpdateMsg34")]
	public class BBuffUpdateMsg34 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		private BuffInfo _info;
		/// <summary>
		/// The info field uses tag 6, not 2, so the peer's schema must use the same number; the
		/// nested message is written length-prefixed.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name=@"info", DataFormat = DataFormat.Default)]
		public BuffInfo info {
			get { return _info; }
			set { _info = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
