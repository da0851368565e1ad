/*
 * Defines a protobuf-net message with a reasonType and a time value as required varint fields at
 * tags 1 and 2. Both fields are written in every serialized instance, even when zero.
 */
using System;

using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SLeaveInstanceCountDownMsg111")]
    public class SLeaveInstanceCountDownMsg111 : global::ProtoBuf.IExtensible
    {
        public SLeaveInstanceCountDownMsg111()
        {
        }
        
        private int _reasonType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"reasonType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int reasonType
        {
            get { return _reasonType; }
            set { _reasonType = value; }
        }
        private int _time;
        /// <summary>
        /// TwosComplement varint encoding sends small non-negative values in one or two bytes, but
        /// any negative value takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// Holds unknown tags read from the wire so they are written back on reserialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
