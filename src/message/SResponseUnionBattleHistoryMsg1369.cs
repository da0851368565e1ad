/*
 * Reports a win count, a failure count, a point total and a list of UnionBattleCreateInfo entries
 * as protobuf fields 1 to 4. The three counts are required and always written; the list adds one
 * entry per item.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SResponseUnionBattleHistoryMsg1369")]
    public class SResponseUnionBattleHistoryMsg1369 : IExtensible
    {
        /// <summary>
        /// Nothing here ties winNum and failNum to the length of battleList; each count is sent as
        /// its own value.
        /// </summary>
        private int _winNum;
        private int _failNum;
        private int _allPoint;
        /// <summary>
        /// Readonly and exposed without a setter, so deserializing fills this instance's list.
        /// Merging into an already filled instance appends to the existing items, following
        /// protobuf's rule for repeated fields.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::message.UnionBattleCreateInfo> _battleList = new global::System.Collections.Generic.List<global::message.UnionBattleCreateInfo>();
        private IExtension extensionObject;
        public SResponseUnionBattleHistoryMsg1369() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"winNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int winNum
        {
            get { return _winNum; }
            set { _winNum = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"failNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int failNum
        {
            get { return _failNum; }
            set { _failNum = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"allPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int allPoint
        {
            get { return _allPoint; }
            set { _allPoint = value; }
        }
        /// <summary>
        /// Repeated message field 4. An empty list writes nothing, so an empty history and an
        /// absent field look the same to a reader.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"battleList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.UnionBattleCreateInfo> battleList
        {
            get { return _battleList; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
