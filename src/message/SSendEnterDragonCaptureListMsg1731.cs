/*
 * Protobuf-net contract pairing a repeated list of DragonBattlePlayerInfo messages at tag 1 with a
 * required captureId at tag 2. The list is created with the object and has no setter, so
 * protobuf-net adds decoded entries to it.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;
using System.Collections.Generic;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SSendEnterDragonCaptureListMsg1731")]
    public class SSendEnterDragonCaptureListMsg1731 : global::ProtoBuf.IExtensible
    {
        public SSendEnterDragonCaptureListMsg1731() { }

        /// <summary>
        /// Never null. Entries arriving across several tag 1 occurrences, or from a second read
        /// into the same instance, all accumulate here.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.DragonBattlePlayerInfo> _enterPlayInfo = new global::System.Collections.Generic.List<message.DragonBattlePlayerInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"enterPlayInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.DragonBattlePlayerInfo> enterPlayInfo
        {
            get { return _enterPlayInfo; }
        }

        private int _captureId;

        /// <summary>
        /// Tag 2 gives key byte 16. Protobuf-net writes it after the list entries, in tag order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612
