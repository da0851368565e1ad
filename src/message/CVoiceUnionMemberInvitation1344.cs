/*
 * Has no payload of its own, unlike BVoiceUnionMemberInvitation1345, which adds an optional
 * string; a new instance encodes to zero bytes.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CVoiceUnionMemberInvitation1344")]
    public class CVoiceUnionMemberInvitation1344 : IExtensible
    {
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
