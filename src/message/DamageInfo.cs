/*
 * Protobuf-net contract for one damage entry, the element type that SDamageMsg40 repeats. It has
 * six required fields: attacker id, sprite id, type, two flags and an integer value. Required
 * fields are written even at zero or false, while the optional useTmpAtk and hitBlock flags are
 * left off the wire when false.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"DamageInfo")]
	public class DamageInfo : IExtensible {
		private int _attackerId;
		[ProtoMember(1, IsRequired = true, Name=@"attackerId", DataFormat = DataFormat.TwosComplement)]
		public int attackerId {
			get { return _attackerId; }
			set { _attackerId = value; }
		}
		private int _spriteId;
		[ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		private int _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type {
			get { return _type; }
			set { _type = value; }
		}
		private bool _minAttack;
		[ProtoMember(4, IsRequired = true, Name=@"minAttack", DataFormat = DataFormat.Default)]
		public bool minAttack {
			get { return _minAttack; }
			set { _minAttack = value; }
		}
		private bool _ignoreDef;
		[ProtoMember(5, IsRequired = true, Name=@"ignoreDef", DataFormat = DataFormat.Default)]
		public bool ignoreDef {
			get { return _ignoreDef; }
			set { _ignoreDef = value; }
		}
		/// <summary>
		/// Inside the setter of the property named value, the word value is the setter's implicit
		/// parameter, and the backing field's underscore keeps the two names apart.
		/// </summary>
		private int _value;
		[ProtoMember(6, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		public int value {
			get { return _value; }
			set { _value = value; }
		}
		/// <summary>
		/// Tags 7 and 8 are optional, so a message without them deserializes with both useTmpAtk
		/// and hitBlock false.
		/// </summary>
		private bool _useTmpAtk = default(bool);
		[ProtoMember(7, IsRequired = false, Name=@"useTmpAtk", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool useTmpAtk {
			get { return _useTmpAtk; }
			set { _useTmpAtk = value; }
		}
		private bool _hitBlock = default(bool);
		[ProtoMember(8, IsRequired = false, Name=@"hitBlock", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool hitBlock {
			get { return _hitBlock; }
			set { _hitBlock = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
