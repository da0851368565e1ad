/*
 * Protobuf-net contract with a required relive type integer and an optional autoBuyRelive flag.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"CRoleReliveMsg39")]
	public class CRoleReliveMsg39 : IExtensible {
		private int _reliveType;
		[ProtoMember(1, IsRequired = true, Name=@"reliveType", DataFormat = DataFormat.TwosComplement)]
		public int reliveType {
			get { return _reliveType; }
			set { _reliveType = value; }
		}
		/// <summary>
		/// The flag starts false and is written only when true. A message that lacks tag 2
		/// deserializes with autoBuyRelive false, the same as one where it was explicitly false.
		/// </summary>
		private bool _autoBuyRelive = default(bool);
		[ProtoMember(2, IsRequired = false, Name=@"autoBuyRelive", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool autoBuyRelive {
			get { return _autoBuyRelive; }
			set { _autoBuyRelive = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
