/*
 * Holds no fields, so a new instance encodes to zero bytes.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CRequestUnionBattleRolePointRankMsg1362")]
    public class CRequestUnionBattleRolePointRankMsg1362 : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// The lazily created store keeps unrecognised tags from a read, so writing the same
        /// instance again emits them as they were.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
