/*
 * A protobuf contract with no declared fields, so its payload is empty unless extension data was
 * read into it. That data is held by the extension object and written back out.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"COpenDoubleRatioMsg1372")]
    public class COpenDoubleRatioMsg1372 : IExtensible
    {
        private IExtension extensionObject;
        public COpenDoubleRatioMsg1372() { }
        /// <summary>
        /// Extensible.GetExtensionObject creates the store on first use only when createIfMissing
        /// is true; otherwise it may return null.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
