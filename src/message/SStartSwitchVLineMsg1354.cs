/*
 * Has no payload: the contract lists no ProtoMember, so writing it emits zero bytes unless an
 * earlier read stored unknown tags.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SStartSwitchVLineMsg1354")]
    public class SStartSwitchVLineMsg1354 : IExtensible
    {
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
