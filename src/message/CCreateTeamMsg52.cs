/*
 * Protobuf-net contract with a required team type and an optional difficulty id.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"CCreateTeamMsg52")]
	public class CCreateTeamMsg52 : IExtensible {
		private int _teamType;
		[ProtoMember(1, IsRequired = true, Name=@"teamType", DataFormat = DataFormat.TwosComplement)]
		public int teamType {
			get { return _teamType; }
			set { _teamType = value; }
		}
		/// <summary>
		/// A difficulty id of zero equals its DefaultValue, so it is not written, and a reader
		/// cannot tell it from a message that never set it. Any other value, negative ones
		/// included, is sent as a varint.
		/// </summary>
		private int _difficultyId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"difficultyId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int difficultyId {
			get { return _difficultyId; }
			set { _difficultyId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
