/*
 * Describes a protobuf-net message of two required integers. It is serialized the same way as the
 * other message types but refers to them through imported namespaces instead of fully qualified
 * names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CombineInfo")]
    public partial class CombineInfo : IExtensible
    {
        public CombineInfo() { }

        private int _combineId;
        [ProtoMember(1, IsRequired = true, Name = @"combineId", DataFormat = DataFormat.TwosComplement)]
        public int combineId
        {
            get { return _combineId; }
            set { _combineId = value; }
        }
        private int _combineNum;
        [ProtoMember(2, IsRequired = true, Name = @"combineNum", DataFormat = DataFormat.TwosComplement)]
        public int combineNum
        {
            get { return _combineNum; }
            set { _combineNum = value; }
        }

        /// <summary>
        /// Unknown wire fields land here, so they are written back out when the object is
        /// serialized again.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
