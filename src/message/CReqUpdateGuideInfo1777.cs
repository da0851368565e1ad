/*
 * Defines an empty protobuf-net contract whose encoded body is zero bytes; any fields a peer adds
 * are kept in the extension object rather than rejected.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqUpdateGuideInfo1777")]
    public class CReqUpdateGuideInfo1777 : global::ProtoBuf.IExtensible
    {
        public CReqUpdateGuideInfo1777() {}
        
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
