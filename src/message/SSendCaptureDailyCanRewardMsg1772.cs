/*
 * Defines a protobuf-net contract with no declared fields, so encoding yields an empty body. Any
 * unknown fields received are stored through GetExtensionObject and written back when the message
 * is re-encoded.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendCaptureDailyCanRewardMsg1772")]
    public class SSendCaptureDailyCanRewardMsg1772 : global::ProtoBuf.IExtensible
    {
        public SSendCaptureDailyCanRewardMsg1772() {}
        
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
