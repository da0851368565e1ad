/*
 * Protobuf-net contract with three required fields: a sprite id, a scene id and a nested
 * Vector2Msg position.
 */
using System;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"BSpriteReliveMsg38")]
	public class BSpriteReliveMsg38 : IExtensible {
		private int _spriteId;
		[ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = DataFormat.TwosComplement)]
		public int spriteId {
			get { return _spriteId; }
			set { _spriteId = value; }
		}
		private int _sceneId;
		[ProtoMember(2, IsRequired = true, Name=@"sceneId", DataFormat = DataFormat.TwosComplement)]
		public int sceneId {
			get { return _sceneId; }
			set { _sceneId = value; }
		}
		/// <summary>
		/// The position is a length-prefixed nested message with no initializer, so it stays null
		/// until set. The two integers are plain varints and, being required, are written even when
		/// zero.
		/// </summary>
		private Vector2Msg _position;
		[ProtoMember(3, IsRequired = true, Name=@"position", DataFormat = DataFormat.Default)]
		public Vector2Msg position {
			get { return _position; }
			set { _position = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
