/*
 * Protobuf-net contract with a required sprite id and a required nested Vector2Msg position;
 * fields with unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"BFlushSpritePosMsg47")]
	public class BFlushSpritePosMsg47 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		/// <summary>
		/// Unlike the optional positions in other messages, pos has no initializer, so it is null
		/// until assigned even though it is marked required.
		/// </summary>
		private Vector2Msg _pos;
		[ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = DataFormat.Default)]
		public Vector2Msg pos {
			get { return _pos; }
			set { _pos = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
