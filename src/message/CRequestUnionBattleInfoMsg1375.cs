/*
 * A field-less protobuf contract whose payload is empty apart from unknown fields kept in its
 * extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"CRequestUnionBattleInfoMsg1375")]
    public class CRequestUnionBattleInfoMsg1375 : IExtensible
    {
        private IExtension extensionObject;
        public CRequestUnionBattleInfoMsg1375() { }
        /// <summary>
        /// Extension storage is created only when protobuf-net asks with createIfMissing set,
        /// usually while reading unknown fields.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
