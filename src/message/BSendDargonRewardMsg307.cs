/*
 * Declares a protobuf-net contract for a reward result: seven integer fields that are always
 * written, plus a repeated list of NormalItemInfo entries. Field numbers 1 to 8 are the only wire
 * identity, so renumbering or reusing them breaks decoding by any peer built from the same schema.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///奖励消息
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BSendDargonRewardMsg307")]
    public class BSendDargonRewardMsg307 : pb::IExtensible {
        private int _drognId;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative value takes ten bytes on the wire.
        /// IsRequired makes protobuf-net write it even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"drognId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int drognId {
            get { return _drognId; }
            set { _drognId = value; }
        }

        private int _result;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result {
            get { return _result; }
            set { _result = value; }
        }

        private int _defendCamp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"defendCamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int defendCamp {
            get { return _defendCamp; }
            set { _defendCamp = value; }
        }

        /// <summary>
        /// The list is created once and exposed without a setter. protobuf-net adds decoded items
        /// to this same instance, so it is never null, and an empty list puts nothing on the wire.
        /// </summary>
        private readonly scg::List<NormalItemInfo> _itemList = new scg::List<NormalItemInfo>();
        /// <summary>
        /// Not packed: each element is written as its own length-delimited entry under field 4.
        /// Reading into an instance that already holds items appends to them rather than replacing
        /// them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<NormalItemInfo> itemList {
            get { return _itemList; }
        }

        private int _rolePoints;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rolePoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rolePoints {
            get { return _rolePoints; }
            set { _rolePoints = value; }
        }

        private int _totalKill;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"totalKill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int totalKill {
            get { return _totalKill; }
            set { _totalKill = value; }
        }

        private int _mostKill;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"mostKill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mostKill {
            get { return _mostKill; }
            set { _mostKill = value; }
        }

        private int _leaderKill;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"leaderKill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int leaderKill {
            get { return _leaderKill; }
            set { _leaderKill = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
