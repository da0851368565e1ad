/*
 * Declares a protobuf-net message with three optional fields: an int mapId, an embedded Vector2Msg
 * position and a bool canFollow. Each is omitted on write while it equals its DefaultValue, and a
 * reader that misses one keeps the initial value. So 0, default(Vector2Msg) and false cannot be
 * told apart from absent.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SFollowInfoMsg646")]
    public class SFollowInfoMsg646 : global::ProtoBuf.IExtensible
    {
        private int _mapId = default;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mapId
        {
            get { return _mapId; }
            set { _mapId = value; }
        }
        private Vector2Msg _position = default;
        /// <summary>
        /// The DefaultValue of default(Vector2Msg) matches the field's initial value. Once a
        /// position is set, it is written as a length-prefixed embedded message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(Vector2Msg))]
        public Vector2Msg position
        {
            get { return _position; }
            set { _position = value; }
        }
        private bool _canFollow = default;
        /// <summary>
        /// A false value is never transmitted; only true reaches the wire, as tag 0x18 followed by
        /// 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"canFollow", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool canFollow
        {
            get { return _canFollow; }
            set { _canFollow = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
