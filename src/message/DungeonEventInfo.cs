/*
 * Defines a protobuf-net contract that DungeonNoteInfo.eventInfo uses as a repeated element. It
 * holds a required eventId, a list of ints, and an optional sEventId that is skipped when 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"DungeonEventInfo")]
    public partial class DungeonEventInfo : global::ProtoBuf.IExtensible
    {
        private int _eventId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int eventId
        {
            get { return _eventId; }
            set { _eventId = value; }
        }

        /// <summary>
        /// Not packed, so each int is written with its own key: three entries cost three key bytes
        /// plus their varints. Reading appends to this list rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _finishNum = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"finishNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> finishNum
        {
            get { return _finishNum; }
        }

        /// <summary>
        /// Optional with an implicit default of 0, so a reader sees 0 both when the value was 0 and
        /// when tag 3 was absent.
        /// </summary>
        private int _sEventId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sEventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sEventId
        {
            get { return _sEventId; }
            set { _sEventId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
