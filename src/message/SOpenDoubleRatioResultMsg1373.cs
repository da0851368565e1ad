/*
 * Returns a single required boolean, result, as protobuf field 1, and keeps unknown fields in its
 * extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SOpenDoubleRatioResultMsg1373")]
    public class SOpenDoubleRatioResultMsg1373 : IExtensible
    {
        private bool _result;
        private IExtension extensionObject;
        public SOpenDoubleRatioResultMsg1373() { }

        /// <summary>
        /// Required, so false is still written. A bool is encoded as a one-byte varint holding 0 or
        /// 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
