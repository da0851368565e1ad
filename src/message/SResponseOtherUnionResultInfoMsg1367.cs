/*
 * Describes one union through four required fields, unionId, unionName, unionLevel and
 * unionLeaderName, plus a repeated list of UnionMemberInfo entries as field 5. The scalars are
 * always written. The list adds one length-delimited entry per member and nothing when empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SResponseOtherUnionResultInfoMsg1367")]
    public class SResponseOtherUnionResultInfoMsg1367 : IExtensible
    {
        private int _unionId;
        /// <summary>
        /// Unlike the optional strings in other contracts here, the two name fields have no
        /// initializer. They stay null until set or read from the wire.
        /// </summary>
        private string _unionName;
        private int _unionLevel;
        private string _unionLeaderName;
        /// <summary>
        /// The list is created once and is readonly behind a get-only property. Protobuf-net fills
        /// it in place while reading, and callers add to it rather than replace it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::message.UnionMemberInfo> _memberInfo = new global::System.Collections.Generic.List<global::message.UnionMemberInfo>();
        private IExtension extensionObject;
        public SResponseOtherUnionResultInfoMsg1367() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"unionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unionLevel
        {
            get { return _unionLevel; }
            set { _unionLevel = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"unionLeaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string unionLeaderName
        {
            get { return _unionLeaderName; }
            set { _unionLeaderName = value; }
        }
        /// <summary>
        /// A repeated field has no IsRequired flag. Each element's layout comes from
        /// UnionMemberInfo's own contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"memberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.UnionMemberInfo> memberInfo
        {
            get { return _memberInfo; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
