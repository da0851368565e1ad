/*
 * Defines no fields, so an instance writes zero bytes; the extension store is created only when
 * protobuf-net asks for it with createIfMissing set.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SUnionLeaderSignBattleResultMsg1357")]
    public class SUnionLeaderSignBattleResultMsg1357 : IExtensible
    {
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
