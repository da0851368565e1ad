/*
 * A protobuf contract with no fields of its own, so it serializes to an empty payload apart from
 * any extension data it holds.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"CRequestUnionBattleHistoryInfoMsg1368")]
    public class CRequestUnionBattleHistoryInfoMsg1368 : IExtensible
    {
        private IExtension extensionObject;
        public CRequestUnionBattleHistoryInfoMsg1368() { }
        /// <summary>
        /// Returns the lazily created store for unknown fields, or null when none exists and
        /// createIfMissing is false.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
