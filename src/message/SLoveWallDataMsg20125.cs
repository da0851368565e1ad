/*
 * Pairs a required type with a repeated list of LoveContent entries, hots, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"SLoveWallDataMsg20125")]
        public class SLoveWallDataMsg20125 : IExtensible
        {
                private int _type;
                /// <summary>
                /// Each LoveContent is written in list order as its own length-prefixed embedded
                /// message under tag 2. The list is never null, and an empty one writes nothing,
                /// which the receiver sees as an empty list.
                /// </summary>
                private readonly List<message.LoveContent> _hots = new List<message.LoveContent>();

                [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int type
                {
                    get { return _type; }
                    set { _type = value; }
                }
                [ProtoMember(2, Name = @"hots", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public List<message.LoveContent> hots
                {
                    get { return _hots; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
