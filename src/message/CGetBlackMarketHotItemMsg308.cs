/*
 * Declares a protobuf-net contract carrying a single page index. SGetBlackMarketHotResultMsg309
 * declares a field with the same name and number.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    /// <summary>
    ///获取黑市当前拍卖中的物品
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetBlackMarketHotItemMsg308")]
    public class CGetBlackMarketHotItemMsg308 : pb::IExtensible {
        private int _pageIndex;
        /// <summary>
        /// Always written, even at 0. The code here puts no bound on the value, so any page range
        /// is left to the code that reads it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pageIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pageIndex {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
