/*
 * Protobuf-net contract carrying two required integers, a sprite id and a buff id, both written as
 * plain varints even when zero. Fields with tags the contract does not know are kept in the
 * extension object, so they survive a read and re-write.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"BBuffDelMsg35")]
	public class BBuffDelMsg35 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		private int _buffId;
		[ProtoMember(2, IsRequired = true, Name=@"buffId", DataFormat = DataFormat.TwosComplement)]
		public int buffId {
			get { return _buffId; }
			set { _buffId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
