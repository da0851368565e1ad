/*
 * Bundles three required integers, id, process and state, as protobuf fields 1 to 3.
 * SevenGoalsInfo stores lists of these in its goalState and growState fields.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"GoalState")]
    public class GoalState : IExtensible
    {
        private int _id;
        private int _process;
        private int _state;
        private IExtension extensionObject;
        public GoalState() { }

        /// <summary>
        /// All three fields are required, so each is written even when it is 0. Their wire tags are
        /// 1, 2 and 3, and renumbering them breaks compatibility with peers that use the same
        /// contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int process
        {
            get { return _process; }
            set { _process = value; }
        }

        /// <summary>
        /// Nothing here limits state or process to a range. Any int round-trips, and a negative
        /// value costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
