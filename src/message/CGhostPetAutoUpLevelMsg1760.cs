/*
 * Wraps a single required string, gpId at protobuf tag 1, as a one-field protobuf-net contract;
 * its tag must match the peer's schema for the message to decode.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGhostPetAutoUpLevelMsg1760")]
    public class CGhostPetAutoUpLevelMsg1760 : global::ProtoBuf.IExtensible
    {
        public CGhostPetAutoUpLevelMsg1760() {}
        
        private string _gpId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gpId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gpId
        {
            get { return _gpId; }
            set { _gpId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Unknown fields read from the wire are parked in extensionObject, which is created only
        /// when createIfMissing is true, so they are written back unchanged.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
