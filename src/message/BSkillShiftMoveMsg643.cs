/*
 * Declares a protobuf-net message that pairs a sprite id with a target position, an int time and
 * an optional action string. The first three fields are required and always written. The action
 * field is dropped from the wire while it equals its DefaultValue, and a reader that gets no
 * action keeps the initializer value.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BSkillShiftMoveMsg643")]
    public class BSkillShiftMoveMsg643 : global::ProtoBuf.IExtensible
    {
        private int _spriteId;
        /// <summary>
        /// The id goes out as a varint even when it is 0, and a negative id takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }
        private Vector2Msg _targetPos;
        /// <summary>
        /// Written as a length-prefixed embedded message using Vector2Msg's own contract. The field
        /// has no initializer, so it holds default(Vector2Msg) until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }
        private int _time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        private string _action = "";
        /// <summary>
        /// While action still equals the DefaultValue, it is not written; once set to anything
        /// else, it is sent as a length-prefixed UTF-8 string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string action
        {
            get { return _action; }
            set { _action = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
