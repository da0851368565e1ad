/*
 * Protobuf-net contract whose only required field is a sprite id, followed by six optional fields
 * that start as an empty string, zero or false. Each optional member carries a matching
 * DefaultValue, so a value equal to its default is left off the wire and a reader gets the default
 * back. As a result, a receiver cannot tell zero, false or an empty name apart from a field that
 * was never set.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"BDieMsg36")]
	public class BDieMsg36 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		/// <summary>
		/// The killer string starts as "" rather than null, matching its DefaultValue, so an empty
		/// name is not written and an absent field reads back as "".
		/// </summary>
		private string _killer = "";
		[ProtoMember(2, IsRequired = false, Name=@"killer", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string killer {
			get { return _killer; }
			set { _killer = value; }
		}
		private int _dieContinueTime = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"dieContinueTime", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int dieContinueTime {
			get { return _dieContinueTime; }
			set { _dieContinueTime = value; }
		}
		private int _killerId = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"killerId", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int killerId {
			get { return _killerId; }
			set { _killerId = value; }
		}
		private int _dragonLeaderCd = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"dragonLeaderCd", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int dragonLeaderCd {
			get { return _dragonLeaderCd; }
			set { _dragonLeaderCd = value; }
		}
		private int _reviveCount = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"reviveCount", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int reviveCount {
			get { return _reviveCount; }
			set { _reviveCount = value; }
		}
		/// <summary>
		/// As with the other optional fields, false is not written here; only true appears on the
		/// wire.
		/// </summary>
		private bool _diePanelState = default(bool);
		[ProtoMember(7, IsRequired = false, Name=@"diePanelState", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool diePanelState {
			get { return _diePanelState; }
			set { _diePanelState = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
