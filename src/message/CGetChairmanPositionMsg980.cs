/*
 * Defines a protobuf-net contract carrying two required integers, unionId and chairmanId, under
 * tags 1 and 2; SGetChairmanPositionResultMsg981 uses the same tags and adds a result flag.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetChairmanPositionMsg980")]
    public class CGetChairmanPositionMsg980 : global::ProtoBuf.IExtensible {
        private int _unionId;

        /// <summary>
        /// IsRequired makes the serializer write this field even when it is 0, so the receiver gets
        /// an explicit value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unionId {
            get { return _unionId; }
            set { _unionId = value; }
        }

        private int _chairmanId;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"chairmanId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chairmanId {
            get { return _chairmanId; }
            set { _chairmanId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
