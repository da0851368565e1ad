/*
 * Protobuf-net contract with a required sprite id and integer value plus an optional type.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"SHealthRecoveryMsg42")]
	public class SHealthRecoveryMsg42 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		/// <summary>
		/// The setter of the property named value assigns its implicit parameter to _value; the
		/// property name does not shadow that parameter inside the accessor.
		/// </summary>
		private int _value;
		[ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		public int value {
			get { return _value; }
			set { _value = value; }
		}
		/// <summary>
		/// A type of zero is the DefaultValue and is not written, so a reader cannot tell it from
		/// an unset type.
		/// </summary>
		private int _type = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int type {
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
