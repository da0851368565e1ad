/*
 * Carries a required bool result, optional GhostPetSpecificInfo members gpInfo and srcgpInfo at
 * tags 2 and 3, and a repeated int list activeFetters at tag 4. It matches
 * SUpPositionGPResultMsg1766 except that it has no positionIndex, so activeFetters sits at tag 4
 * instead of tag 5.
 */
using System;
using System.Collections.Generic;
                        
namespace message
{
        
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpPositionGPResultMsg1768")]
    public class SUpPositionGPResultMsg1768 : global::ProtoBuf.IExtensible
    {
        public SUpPositionGPResultMsg1768() {}
        
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private GhostPetSpecificInfo _gpInfo = null;
        /// <summary>
        /// gpInfo and srcgpInfo are skipped while null and remain null after decoding if their tags
        /// are absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GhostPetSpecificInfo gpInfo
        {
            get { return _gpInfo; }
            set { _gpInfo = value; }
        }
        private GhostPetSpecificInfo _srcgpInfo = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"srcgpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GhostPetSpecificInfo srcgpInfo
        {
            get { return _srcgpInfo; }
            set { _srcgpInfo = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _activeFetters = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// The readonly list is filled by Add or by protobuf-net appending to it. Each int is
        /// written unpacked with key byte 0x20, so [1] encodes as 0x20 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name=@"activeFetters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> activeFetters
        {
            get { return _activeFetters; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
