/*
 * Wraps a list of BagItemDataInfo entries under tag 1 as a protobuf-net message. Each entry is
 * sent as a nested length-delimited sub-message, and an empty list writes no bytes for tag 1.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SBagItemList112")]
    public class SBagItemList112 : global::ProtoBuf.IExtensible
    {
        public SBagItemList112()
        {
        }
        
        /// <summary>
        /// The list is readonly and never null. protobuf-net appends decoded bags to it, so reusing
        /// an instance for a second read adds to the bags already held.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.BagItemDataInfo> _bagItemInfos = new global::System.Collections.Generic.List<message.BagItemDataInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"bagItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.BagItemDataInfo> bagItemInfos
        {
            get { return _bagItemInfos; }
        }
            
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
