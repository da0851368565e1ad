/*
 * Forms the outer level of three nested protobuf-net contracts: this message holds a list of
 * DungeonNoteInfo, and each of those holds a list of DungeonEventInfo. dungeonId and dungeonState
 * are required varints. Reading appends notes to the readonly list in wire order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SDungeonInfoMsg157")]
    public partial class SDungeonInfoMsg157 : global::ProtoBuf.IExtensible
    {
        private int _dungeonId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"dungeonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dungeonId
        {
            get { return _dungeonId; }
            set { _dungeonId = value; }
        }

        private int _dungeonState;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"dungeonState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dungeonState
        {
            get { return _dungeonState; }
            set { _dungeonState = value; }
        }

        /// <summary>
        /// An empty notes list writes nothing for tag 3, so a reader cannot tell an empty list from
        /// an absent one.
        /// </summary>
        private readonly global::System.Collections.Generic.List<DungeonNoteInfo> _notes = new global::System.Collections.Generic.List<DungeonNoteInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = @"notes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<DungeonNoteInfo> notes
        {
            get { return _notes; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
