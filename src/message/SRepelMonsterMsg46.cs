/*
 * Protobuf-net contract with three required fields: a monster id, a nested Vector2Msg position and
 * an integer time.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"SRepelMonsterMsg46")]
	public class SRepelMonsterMsg46 : IExtensible {
		private int _monsterId;
		[ProtoMember(1, IsRequired = true, Name=@"monsterId", DataFormat = DataFormat.TwosComplement)]
		public int monsterId {
			get { return _monsterId; }
			set { _monsterId = value; }
		}
		/// <summary>
		/// pos has no initializer and stays null until assigned, and it is written as a
		/// length-prefixed nested message. monsterId and time are plain varints that are written
		/// even when zero.
		/// </summary>
		private Vector2Msg _pos;
		[ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = DataFormat.Default)]
		public Vector2Msg pos {
			get { return _pos; }
			set { _pos = value; }
		}
		private int _time;
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time {
			get { return _time; }
			set { _time = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
