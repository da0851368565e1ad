/*
 * A protobuf-net message with no fields: any bytes read into it go to the extension store, and a
 * new instance writes an empty buffer.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CRequestUnionBattlePointRankMsg1360")]
    public class CRequestUnionBattlePointRankMsg1360 : IExtensible
    {
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
