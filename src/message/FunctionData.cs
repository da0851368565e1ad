/*
 * Describes one function entry as a protobuf-net message: an integer functionId, an integer gotoId
 * and four boolean flags, all required, on tags 1 to 6. The using directives only let the
 * attributes drop the global::ProtoBuf prefix; the attribute values, and so the wire layout, are
 * unaffected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"FunctionData")]
    public partial class FunctionData : IExtensible
    {
        public FunctionData() { }

        private int _functionId;
        [ProtoMember(1, IsRequired = true, Name = @"functionId", DataFormat = DataFormat.TwosComplement)]
        public int functionId
        {
            get { return _functionId; }
            set { _functionId = value; }
        }
        private bool _flag;
        /// <summary>
        /// A bool with DataFormat.Default is written as a varint of 0 or 1. Because the field is
        /// required, false is still written rather than omitted.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"flag", DataFormat = DataFormat.Default)]
        public bool flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        private int _gotoId;
        [ProtoMember(3, IsRequired = true, Name = @"gotoId", DataFormat = DataFormat.TwosComplement)]
        public int gotoId
        {
            get { return _gotoId; }
            set { _gotoId = value; }
        }
        private bool _interestFlag;
        [ProtoMember(4, IsRequired = true, Name = @"interestFlag", DataFormat = DataFormat.Default)]
        public bool interestFlag
        {
            get { return _interestFlag; }
            set { _interestFlag = value; }
        }
        private bool _levelFlag;
        [ProtoMember(5, IsRequired = true, Name = @"levelFlag", DataFormat = DataFormat.Default)]
        public bool levelFlag
        {
            get { return _levelFlag; }
            set { _levelFlag = value; }
        }
        private bool _taskFlag;
        [ProtoMember(6, IsRequired = true, Name = @"taskFlag", DataFormat = DataFormat.Default)]
        public bool taskFlag
        {
            get { return _taskFlag; }
            set { _taskFlag = value; }
        }

        /// <summary>
        /// Holds wire fields that match none of tags 1 to 6. It stays null until protobuf-net asks
        /// for it with createIfMissing set.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
