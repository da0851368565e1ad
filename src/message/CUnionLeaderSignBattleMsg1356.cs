/*
 * A contract with no fields whose encoded form is empty; instances differ only in unknown fields
 * they may have picked up on a read.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CUnionLeaderSignBattleMsg1356")]
    public class CUnionLeaderSignBattleMsg1356 : IExtensible
    {
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
