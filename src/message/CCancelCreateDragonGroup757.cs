/*
 * A protobuf-net message with no data fields, so its body is empty; any unknown fields met while
 * reading are kept in extensionObject and written back out.
 */
using System;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"CCancelCreateDragonGroup757")]
    public class CCancelCreateDragonGroup757 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
