/*
 * Protobuf-net contract with three required fields, a sprite id, a float height and an integer
 * time, plus two optional Vector2Msg positions and an optional move time.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"BFloatingStateChangeMsg44")]
	public class BFloatingStateChangeMsg44 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		private float _height;
		/// <summary>
		/// The float is written as a fixed four-byte value.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"height", DataFormat = DataFormat.FixedSize)]
		public float height {
			get { return _height; }
			set { _height = value; }
		}
		private int _time;
		[ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public int time {
			get { return _time; }
			set { _time = value; }
		}
		/// <summary>
		/// Both positions start as null, and a null nested message is left off the wire, so a
		/// reader sees null for any position that was not sent. The source and destination are
		/// separate optional fields, so either can arrive without the other, and a moveTime of zero
		/// is likewise omitted.
		/// </summary>
		private Vector2Msg _moveSrcPos = null;
		[ProtoMember(4, IsRequired = false, Name=@"moveSrcPos", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public Vector2Msg moveSrcPos {
			get { return _moveSrcPos; }
			set { _moveSrcPos = value; }
		}
		private Vector2Msg _moveDestPos = null;
		[ProtoMember(5, IsRequired = false, Name=@"moveDestPos", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public Vector2Msg moveDestPos {
			get { return _moveDestPos; }
			set { _moveDestPos = value; }
		}
		private int _moveTime = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"moveTime", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int moveTime {
			get { return _moveTime; }
			set { _moveTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
