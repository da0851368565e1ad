/*
 * Holds no declared fields, so protobuf-net writes an empty body for it. Decoding tolerates extra
 * fields by storing them through GetExtensionObject so they can be re-encoded.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRewardCaptureDailyRewardMsg1773")]
    public class CRewardCaptureDailyRewardMsg1773 : global::ProtoBuf.IExtensible
    {
        public CRewardCaptureDailyRewardMsg1773() {}
        
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
