/*
 * Describes one entry for protobuf-net. uuid, txtId, fromId, fromName, serverId, like and likeNum
 * are required, and atIds and atNames are repeated. SLoveWallDataMsg20125 carries a list of these
 * as its hots field, where each instance is written as a length-prefixed embedded message. Unknown
 * fields are kept in the extension object for re-serialisation.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
        [Serializable, ProtoContract(Name = @"LoveContent")]
        public class LoveContent : IExtensible
        {
                /// <summary>
                /// uuid and fromName have no initializer, so they start as null on a new instance.
                /// </summary>
                private string _uuid;
                private int _txtId;
                private int _fromId;
                private string _fromName;
                private int _serverId;
                /// <summary>
                /// atIds and atNames are separate lists, and nothing in this class ties their
                /// lengths or order together. Any pairing between them must be kept by the code
                /// that fills them.
                /// </summary>
                private readonly List<int> _atIds = new List<int>();
                private readonly List<string> _atNames = new List<string>();
                private bool _like;
                private int _likeNum;

                [ProtoMember(1, IsRequired = true, Name = @"uuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string uuid
                {
                    get { return _uuid; }
                    set { _uuid = value; }
                }
                [ProtoMember(2, IsRequired = true, Name = @"txtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int txtId
                {
                    get { return _txtId; }
                    set { _txtId = value; }
                }
                [ProtoMember(3, IsRequired = true, Name = @"fromId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int fromId
                {
                    get { return _fromId; }
                    set { _fromId = value; }
                }
                [ProtoMember(4, IsRequired = true, Name = @"fromName", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public string fromName
                {
                    get { return _fromName; }
                    set { _fromName = value; }
                }
                [ProtoMember(5, IsRequired = true, Name = @"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int serverId
                {
                    get { return _serverId; }
                    set { _serverId = value; }
                }
                /// <summary>
                /// Ids use varint encoding and names are length-prefixed strings. Both lists are
                /// written unpacked, one tag per item, and an empty list emits nothing.
                /// </summary>
                [ProtoMember(6, Name = @"atIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public List<int> atIds
                {
                    get { return _atIds; }
                }
                [ProtoMember(7, Name = @"atNames", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public List<string> atNames
                {
                    get { return _atNames; }
                }
                /// <summary>
                /// This is a required bool, so false is still written as a 0 byte under tag 8.
                /// </summary>
                [ProtoMember(8, IsRequired = true, Name = @"like", DataFormat = global::ProtoBuf.DataFormat.Default)]
                public bool like
                {
                    get { return _like; }
                    set { _like = value; }
                }
                /// <summary>
                /// likeNum is a separate int with no link to like in this class, so updating one
                /// does not change the other.
                /// </summary>
                [ProtoMember(9, IsRequired = true, Name = @"likeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                public int likeNum
                {
                    get { return _likeNum; }
                    set { _likeNum = value; }
                }
                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                {
                    return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
                }
        }
}
