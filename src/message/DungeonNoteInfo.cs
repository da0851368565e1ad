/*
 * Defines a protobuf-net contract that SDungeonInfoMsg157.notes uses as a repeated element, and it
 * nests its own list of DungeonEventInfo. The three ints are required and always written. Each
 * list entry is written as its own block, and reading fills the list in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DungeonNoteInfo")]
    public partial class DungeonNoteInfo : global::ProtoBuf.IExtensible
    {
        private int _nodeId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nodeId
        {
            get { return _nodeId; }
            set { _nodeId = value; }
        }

        private int _worldId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldId
        {
            get { return _worldId; }
            set { _worldId = value; }
        }

        /// <summary>
        /// Each DungeonEventInfo is written as its own length-prefixed block under tag 3. An empty
        /// list adds no bytes, and the order read in is kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DungeonEventInfo> _eventInfo = new global::System.Collections.Generic.List<DungeonEventInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = @"eventInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DungeonEventInfo> eventInfo
        {
            get { return _eventInfo; }
        }

        /// <summary>
        /// Written after the eventInfo entries, because protobuf-net sends members in tag order.
        /// </summary>
        private int _exWorldId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"exWorldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int exWorldId
        {
            get { return _exWorldId; }
            set { _exWorldId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
