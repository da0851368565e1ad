/*
 * Sends a required txtId plus a repeated int list, atIds, through protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"CLoveWallJoinMsg20126")]
        public class CLoveWallJoinMsg20126 : IExtensible
        {
                private int _txtId;
                /// <summary>
                /// The list is created once and exposed without a setter, and protobuf-net fills it
                /// by adding items. It is therefore never null, an empty list writes nothing for
                /// tag 2, and merging into an existing instance appends.
                /// </summary>
                private readonly List<int> _atIds = new List<int>();

                [ProtoMember(1, IsRequired = true, Name = @"txtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int txtId
                {
                    get { return _txtId; }
                    set { _txtId = value; }
                }
                /// <summary>
                /// There is no IsPacked, so each id is written with its own tag.
                /// </summary>
                [ProtoMember(2, Name = @"atIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public List<int> atIds
                {
                    get { return _atIds; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
