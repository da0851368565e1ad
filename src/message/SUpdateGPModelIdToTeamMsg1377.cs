/*
 * Pairs two required integers, roleId and gpModelId, as protobuf fields 1 and 2. Both are always
 * written, and unknown fields are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SUpdateGPModelIdToTeamMsg1377")]
    public class SUpdateGPModelIdToTeamMsg1377 : IExtensible
    {
        /// <summary>
        /// Both ids are plain ints with no default rule. A value of 0 is sent explicitly rather
        /// than omitted.
        /// </summary>
        private int _roleId;
        private int _gpModelId;
        private IExtension extensionObject;
        public SUpdateGPModelIdToTeamMsg1377() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// gpModelId is tag 2. Swapping the tag numbers of the two fields would silently exchange
        /// their values for peers using the other numbering.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"gpModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gpModelId
        {
            get { return _gpModelId; }
            set { _gpModelId = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
