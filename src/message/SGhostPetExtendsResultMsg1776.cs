/*
 * Returns a required bool result at tag 1 plus two optional GhostPetSpecificInfo sub-messages,
 * targetPetInfo at tag 2 and srcPetInfo at tag 3. protobuf-net writes the optional members only
 * when they are non-null, so either may be absent after decoding.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGhostPetExtendsResultMsg1776")]
    public class SGhostPetExtendsResultMsg1776 : global::ProtoBuf.IExtensible
    {
        public SGhostPetExtendsResultMsg1776() {}
        
        private bool _result;
        /// <summary>
        /// A bool is a one-byte varint, so true on tag 1 encodes as 0x08 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private GhostPetSpecificInfo _targetPetInfo = null;
        /// <summary>
        /// When tag 2 is not on the wire, the property keeps its null initializer, so readers must
        /// check targetPetInfo and srcPetInfo for null before using them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetPetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GhostPetSpecificInfo targetPetInfo
        {
            get { return _targetPetInfo; }
            set { _targetPetInfo = value; }
        }
        private GhostPetSpecificInfo _srcPetInfo = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"srcPetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GhostPetSpecificInfo srcPetInfo
        {
            get { return _srcPetInfo; }
            set { _srcPetInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
