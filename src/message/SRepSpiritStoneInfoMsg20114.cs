/*
 * Carries only a repeated list of SpiritStonePosInfo messages under tag 1 for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SRepSpiritStoneInfoMsg20114")]
        public class SRepSpiritStoneInfoMsg20114 : IExtensible
        {
                /// <summary>
                /// The list is read-only and never null. Each position is one length-prefixed
                /// entry, and an empty list leaves the output empty.
                /// </summary>
                private readonly List<message.SpiritStonePosInfo> _spiritStoneInfo = new List<message.SpiritStonePosInfo>();

                [ProtoMember(1, Name = @"spiritStoneInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public List<message.SpiritStonePosInfo> spiritStoneInfo
                {
                    get { return _spiritStoneInfo; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
