/*
 * Protobuf-net contract with a required sprite id and state id plus an optional fight flag.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"BSpriteStateChangeMsg43")]
	public class BSpriteStateChangeMsg43 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		private int _stateId;
		[ProtoMember(2, IsRequired = true, Name=@"stateId", DataFormat = DataFormat.TwosComplement)]
		public int stateId {
			get { return _stateId; }
			set { _stateId = value; }
		}
		/// <summary>
		/// The flag starts as false and carries a matching DefaultValue. As a result, false is left
		/// out when writing and an absent field reads back as false, so only a true value costs any
		/// bytes on the wire.
		/// </summary>
		private bool _fight = default(bool);
		[ProtoMember(3, IsRequired = false, Name=@"fight", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool fight {
			get { return _fight; }
			set { _fight = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
