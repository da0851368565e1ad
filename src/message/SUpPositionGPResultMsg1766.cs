/*
 * Reports an outcome as five protobuf fields: a required bool result, optional
 * GhostPetSpecificInfo members gpInfo and srcgpInfo at tags 2 and 3, an optional int positionIndex
 * at tag 4 and a repeated int list activeFetters at tag 5. protobuf-net writes the optional
 * members only when they differ from their defaults.
 */
using System;
using System.Collections.Generic;
                        
namespace message
{
        
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpPositionGPResultMsg1766")]
    public class SUpPositionGPResultMsg1766 : global::ProtoBuf.IExtensible
    {
        public SUpPositionGPResultMsg1766() {}
        
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private GhostPetSpecificInfo _gpInfo = null;
        /// <summary>
        /// Both sub-messages start null and stay null when absent from the wire, so readers must
        /// null-check gpInfo and srcgpInfo.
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
        private int _positionIndex = default(int);
        /// <summary>
        /// Because the default is 0 and the field is optional, an index of 0 is never written, so a
        /// decoded 0 cannot be told apart from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"positionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int positionIndex
        {
            get { return _positionIndex; }
            set { _positionIndex = value; }
        }
        /// <summary>
        /// Each unpacked int at tag 5 carries key byte 0x28. The list is never null, and decoding
        /// appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _activeFetters = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name=@"activeFetters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> activeFetters
        {
            get { return _activeFetters; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
