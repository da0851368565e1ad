/*
 * Protobuf-net contract holding a single required monster id, written as a plain varint, so a
 * negative id takes ten bytes on the wire.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"BMonsterStiffMsg45")]
	public class BMonsterStiffMsg45 : IExtensible {
		private int _monsterId;
		[ProtoMember(1, IsRequired = true, Name=@"monsterId", DataFormat = DataFormat.TwosComplement)]
		public int monsterId {
			get { return _monsterId; }
			set { _monsterId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
