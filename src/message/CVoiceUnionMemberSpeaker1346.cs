/*
 * Has no fields, while SVoiceUnionMemberSpeaker1347 carries a member list; this one encodes to
 * nothing beyond any unknown fields it holds.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CVoiceUnionMemberSpeaker1346")]
    public class CVoiceUnionMemberSpeaker1346 : IExtensible
    {
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
