/*
 * Declares a protobuf-net contract with four always-written integer fields: a result id, a world
 * id and two time values. This code sets no unit or epoch for the times, and both are 32-bit ints.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///派发占卜结果
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SDivinationResultMsg313")]
    public class SDivinationResultMsg313 : pb::IExtensible {
        private int _divinationId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"divinationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int divinationId {
            get { return _divinationId; }
            set { _divinationId = value; }
        }

        private int _currTime;
        /// <summary>
        /// int.MaxValue is 2,147,483,647. A count of milliseconds would therefore overflow after
        /// about 24.8 days, while a count of seconds reaches about 68 years.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currTime {
            get { return _currTime; }
            set { _currTime = value; }
        }

        private int _worldId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldId {
            get { return _worldId; }
            set { _worldId = value; }
        }

        private int _lastTime;
        /// <summary>
        /// Written as a plain varint like the other fields. A negative value here would take ten
        /// bytes rather than at most five.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastTime {
            get { return _lastTime; }
            set { _lastTime = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
