/*
 * Protobuf-net contract pairing a required sprite id with a repeated list of BuffInfo messages.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"BUpdateBuffListMsg37")]
	public class BUpdateBuffListMsg37 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		/// <summary>
		/// The readonly list is allocated with the object and has no setter, so callers add to it
		/// rather than replace it. Deserialization appends to it, and each BuffInfo is written as a
		/// separate length-prefixed tag-2 entry.
		/// </summary>
		private readonly System.Collections.Generic.List<BuffInfo> _buffs = new System.Collections.Generic.List<BuffInfo>();
		[ProtoMember(2, Name=@"buffs", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<BuffInfo> buffs {
			get { return _buffs; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
