/*
 * Nests two sub-messages, a GroupBuyData at tag 1 and a PlayerGroupBuyData at tag 2, each
 * serialized by protobuf-net as a length-delimited block.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GroupBuyInfo")]
    public class GroupBuyInfo : global::ProtoBuf.IExtensible
    {
        public GroupBuyInfo() {}
        
        private GroupBuyData _data;
        /// <summary>
        /// Neither member has an initializer, so a new instance holds null in both until they are
        /// assigned or filled by decoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public GroupBuyData data
        {
            get { return _data; }
            set { _data = value; }
        }
        private PlayerGroupBuyData _playerData;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PlayerGroupBuyData playerData
        {
            get { return _playerData; }
            set { _playerData = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
