/*
 * A protobuf-net contract with no data fields; an instance encodes to zero bytes.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CMirrorInstanceMopUpMsg1350")]
    public class CMirrorInstanceMopUpMsg1350 : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// Creates the store on the first call with createIfMissing true; otherwise it returns the
        /// current store, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
