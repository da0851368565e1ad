/*
 * Defines a protobuf-net contract whose one field is a repeated list of MallItemData at tag 1.
 * Each element is written as a length-prefixed nested message, in list order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

    
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendMallListMsg218")]
    public partial class SSendMallListMsg218 : global::ProtoBuf.IExtensible
    {
        public SSendMallListMsg218() {}
        
        /// <summary>
        /// Created with the object, so it is empty rather than null when no tag 1 entries arrive. A
        /// read appends to it.
        /// </summary>
        private readonly List<message.MallItemData> _item = new List<message.MallItemData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.MallItemData> item
        {
            get { return _item; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
