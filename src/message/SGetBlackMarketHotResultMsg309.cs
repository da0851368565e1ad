/*
 * Declares a protobuf-net contract for a page of black market results: a page index, a page count
 * and a list of BlackMarketItemInfo entries. The two counters are always written, and the list
 * writes one entry per element.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///获取黑市当前拍卖中的物品结果
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SGetBlackMarketHotResultMsg309")]
    public class SGetBlackMarketHotResultMsg309 : pb::IExtensible {
        private int _pageIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pageIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pageIndex {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        private int _pageCount;
        /// <summary>
        /// No check in this class keeps pageIndex below pageCount, so both values arrive exactly as
        /// the sender set them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pageCount {
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        /// <summary>
        /// Getter-only and created once, so it is empty rather than null when no field 3 arrived.
        /// </summary>
        private readonly scg::List<BlackMarketItemInfo> _infos = new scg::List<BlackMarketItemInfo>();
        [global::ProtoBuf.ProtoMember(3, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<BlackMarketItemInfo> infos {
            get { return _infos; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
