/*
 * Protobuf-net contract whose only content is a repeated list of DragonWarAuctionListInfo messages
 * at tag 1. An empty list yields an empty payload.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;
using System.Collections.Generic;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SResponseDragonWarAuctionListResultMsg1725")]
    public class SResponseDragonWarAuctionListResultMsg1725 : global::ProtoBuf.IExtensible
    {
        public SResponseDragonWarAuctionListResultMsg1725() { }

        private readonly global::System.Collections.Generic.List<message.DragonWarAuctionListInfo> _recordInfo = new global::System.Collections.Generic.List<message.DragonWarAuctionListInfo>();

        /// <summary>
        /// Each entry is written as key byte 10 followed by its own length-prefixed encoding, one
        /// record after another. The getter-only list is filled in place on read, so reusing an
        /// instance appends.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"recordInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.DragonWarAuctionListInfo> recordInfo
        {
            get { return _recordInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612
