/*
 * Defines a protobuf-net message that repeats unionId and chairmanId from
 * CGetChairmanPositionMsg980 under the same tags 1 and 2, and adds a required result flag at tag
 * 3.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SGetChairmanPositionResultMsg981")]
    public class SGetChairmanPositionResultMsg981 : global::ProtoBuf.IExtensible {
        private int _unionId;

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

        private bool _result;

        /// <summary>
        /// Because result is required, a false value is still written, as a key byte plus a zero
        /// byte, two bytes in total.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result {
            get { return _result; }
            set { _result = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Unknown tags read from the wire are kept in extensionObject, which this method allocates
        /// only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
