/*
 * Carries one required integer, type, as protobuf field 1. Any fields this class does not declare
 * are kept in the extension object, so they survive a read followed by a re-write.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"CFirstEnterTrialMsg1370")]
    public class CFirstEnterTrialMsg1370 : IExtensible
    {
        private int _type;
        private IExtension extensionObject;
        public CFirstEnterTrialMsg1370() { }

        /// <summary>
        /// IsRequired makes protobuf-net write this varint even when it is 0. Under TwosComplement
        /// a negative value takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
