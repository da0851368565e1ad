/*
 * Reports an outcome with a required bool result, an optional GhostPetSpecificInfo gpInfo and a
 * repeated int list activeFetters, at tags 1 to 3.
 */
using System;
using System.Collections.Generic;
                        
namespace message
{
        
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPositionUpLevelResultMsg1770")]
    public class SPositionUpLevelResultMsg1770 : global::ProtoBuf.IExtensible
    {
        public SPositionUpLevelResultMsg1770() {}
        
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private GhostPetSpecificInfo _gpInfo = null;
        /// <summary>
        /// gpInfo is written only when non-null, and it stays null after decoding if tag 2 was
        /// absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public GhostPetSpecificInfo gpInfo
        {
            get { return _gpInfo; }
            set { _gpInfo = value; }
        }
        /// <summary>
        /// The readonly list is never null and has no setter, and protobuf-net appends each decoded
        /// element to it. IsPacked is not set, so each int goes out with its own key and [4, 7]
        /// encodes as 0x18 0x04 0x18 0x07.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _activeFetters = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"activeFetters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> activeFetters
        {
            get { return _activeFetters; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
