/*
 * Sends two required string ids, targetPetId at tag 1 and srcPetId at tag 2, as a protobuf-net
 * contract. Both are length-delimited, and IsRequired makes protobuf-net emit them even when
 * empty.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGhostPetExtendsMsg1775")]
    public class CGhostPetExtendsMsg1775 : global::ProtoBuf.IExtensible
    {
        public CGhostPetExtendsMsg1775() {}
        
        private string _targetPetId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetPetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetPetId
        {
            get { return _targetPetId; }
            set { _targetPetId = value; }
        }
        private string _srcPetId;
        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire, so swapping tags 1 and 2
        /// would silently exchange target and source on the peer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"srcPetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string srcPetId
        {
            get { return _srcPetId; }
            set { _srcPetId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
