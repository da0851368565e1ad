/*
 * Carries a single required int result at tag 1, which protobuf-net encodes as a varint.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRewardCaptureDailyRewardResultMsg1774")]
    public class SRewardCaptureDailyRewardResultMsg1774 : global::ProtoBuf.IExtensible
    {
        public SRewardCaptureDailyRewardResultMsg1774() {}
        
        private int _result;
        /// <summary>
        /// Unlike the bool results in other messages, this result is an int, and no set of allowed
        /// codes is defined here. A 0 is still written because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
