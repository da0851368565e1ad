/*
 * Protobuf-net contract pairing a required sprite id with a repeated list of PropPairMsg entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"BPropUpdateMsg33")]
	public class BPropUpdateMsg33 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		/// <summary>
		/// The list is readonly and created with the object, so it is never null and has no setter.
		/// Deserialization adds to it in place, each entry is written as its own tag-2 element, and
		/// an empty list writes nothing.
		/// </summary>
		private readonly System.Collections.Generic.List<PropPairMsg> _props = new System.Collections.Generic.List<PropPairMsg>();
		[ProtoMember(2, Name=@"props", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PropPairMsg> props {
			get { return _props; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
