/*
 * Carries login-queue status as a protobuf-net message with four required fields: the string
 * serverName and three ints, curNum, queueNum and leftTime. Every field is written on each send,
 * zero values included, so a reader always receives all four.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SLoginQueueMsg609")]
    public partial class SLoginQueueMsg609 : IExtensible
    {
        public SLoginQueueMsg609() { }
		
        private string _serverName;
        [ProtoMember(1, IsRequired = true, Name = @"serverName", DataFormat = DataFormat.Default)]
        public string serverName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }
        private int _curNum;
        [ProtoMember(2, IsRequired = true, Name = @"curNum", DataFormat = DataFormat.TwosComplement)]
        public int curNum
        {
            get { return _curNum; }
            set { _curNum = value; }
        }
        private int _queueNum;
        /// <summary>
        /// queueNum and leftTime are plain ints with no unit or range checks here; a negative value
        /// is legal and encodes as a ten-byte varint under TwosComplement.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"queueNum", DataFormat = DataFormat.TwosComplement)]
        public int queueNum
        {
            get { return _queueNum; }
            set { _queueNum = value; }
        }
        private int _leftTime;
        [ProtoMember(4, IsRequired = true, Name = @"leftTime", DataFormat = DataFormat.TwosComplement)]
        public int leftTime
        {
            get { return _leftTime; }
            set { _leftTime = value; }
        }
  
        /// <summary>
        /// Stores any tags beyond the four declared ones so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
