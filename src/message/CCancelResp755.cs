/*
 * A field-free protobuf-net message whose serialized body is empty apart from unknown fields
 * retained through extensionObject.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CCancelResp755")]
    public class CCancelResp755 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
