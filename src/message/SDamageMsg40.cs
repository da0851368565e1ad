/*
 * Protobuf-net contract that wraps a repeated list of DamageInfo entries and nothing else.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"SDamageMsg40")]
	public class SDamageMsg40 : IExtensible {
		/// <summary>
		/// The list is never null, and an empty list writes no bytes, so an empty message
		/// round-trips to an empty list.
		/// </summary>
		private readonly System.Collections.Generic.List<DamageInfo> _infos = new System.Collections.Generic.List<DamageInfo>();
		[ProtoMember(1, Name=@"infos", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<DamageInfo> infos {
			get { return _infos; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
