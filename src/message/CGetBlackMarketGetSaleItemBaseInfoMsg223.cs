/*
 * Defines a protobuf-net contract whose one field is a repeated string list under tag 1. Each
 * string is written as its own entry, and an empty list writes nothing at all.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetBlackMarketGetSaleItemBaseInfoMsg223")]
    public partial class CGetBlackMarketGetSaleItemBaseInfoMsg223 : global::ProtoBuf.IExtensible
    {
        public CGetBlackMarketGetSaleItemBaseInfoMsg223() {}
        
        /// <summary>
        /// The list is getter-only and readonly, so a read appends to it. Reusing one instance for
        /// a second read keeps the earlier ids.
        /// </summary>
        private readonly List<string> _ids = new List<string>();
        [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> ids
        {
            get { return _ids; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }    
}
