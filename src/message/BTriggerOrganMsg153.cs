/*
 * Groups triggerId, organId and organModelId as three required varint ints under tags 1 to 3 of a
 * protobuf-net contract. Each one is written on every serialization even when zero. Any other tags
 * met while reading are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BTriggerOrganMsg153")]
    public partial class BTriggerOrganMsg153 : global::ProtoBuf.IExtensible
    {
        private int _triggerId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"triggerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int triggerId
        {
            get { return _triggerId; }
            set { _triggerId = value; }
        }

        private int _organId;
        /// <summary>
        /// organId is tag 2 here, while the same name is tag 1 in CEnterDungeonMsg160. The tag
        /// numbers, not the names, decide which bytes each value reads from.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"organId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int organId
        {
            get { return _organId; }
            set { _organId = value; }
        }

        private int _organModelId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"organModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int organModelId
        {
            get { return _organModelId; }
            set { _organModelId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
