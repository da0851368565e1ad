/*
 * Declares a protobuf-net message with the same first two fields as BSkillShiftMoveMsg643, a
 * sprite id and a target position under field numbers 1 and 2, but without time or action. Both
 * fields are required and therefore always written.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BSkillShiftStopMsg644")]
    public class BSkillShiftStopMsg644 : global::ProtoBuf.IExtensible
    {
        private int _spriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int spriteId
        {
            get { return _spriteId; }
            set { _spriteId = value; }
        }
        private Vector2Msg _targetPos;
        /// <summary>
        /// An embedded Vector2Msg that holds default(Vector2Msg) until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
