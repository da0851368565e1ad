/*
 * Holds a single required dungeonId under tag 1 of a protobuf-net contract, written as a varint
 * even when 0. Unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CTransmitToDungeonEntryMsg158")]
    public partial class CTransmitToDungeonEntryMsg158 : global::ProtoBuf.IExtensible
    {
        private int _dungeonId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"dungeonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dungeonId
        {
            get { return _dungeonId; }
            set { _dungeonId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
