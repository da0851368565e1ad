namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SVoiceUnionMemberSpeaker1347")]
    public class SVoiceUnionMemberSpeaker1347 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and created up front, so protobuf-net appends decoded items into it; the getter
        /// never returns null.
        /// </summary>
        private readonly List<VoiceUnionMember> _upMembers = new List<VoiceUnionMember>();
        
        /// <summary>
        /// Repeated field with no setter; an empty list writes nothing and decodes as an empty
        /// list, not null.
        /// </summary>
        [ProtoMember(1, Name="upMembers", DataFormat=DataFormat.Default)]
        public List<VoiceUnionMember> upMembers
        {
            get
            {
                return this._upMembers;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
