/*
 * Holds the reply to a pre-login step as a protobuf-net message. preResult is the one required
 * member and is written even at 0. The queue counters, leftTime, errMsgId and the two strings are
 * left off the wire whenever they equal their defaults, so a reader sees 0 or an empty string for
 * anything the sender left out.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SPreLoginResult2")]
    public partial class SPreLoginResult2 : global::ProtoBuf.IExtensible
    {
        private int _preResult;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"preResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int preResult
        {
            get { return _preResult; }
            set { _preResult = value; }
        }

        /// <summary>
        /// curNum, queueNum and leftTime share the same rule: a sent 0 and a missing field both
        /// deserialize to 0.
        /// </summary>
        private int _curNum;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"curNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curNum
        {
            get { return _curNum; }
            set { _curNum = value; }
        }

        private int _queueNum;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"queueNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int queueNum
        {
            get { return _queueNum; }
            set { _queueNum = value; }
        }

        private int _leftTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"leftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int leftTime
        {
            get { return _leftTime; }
            set { _leftTime = value; }
        }

        /// <summary>
        /// gameToken and usr are optional strings, written under keys (5 &lt;&lt; 3) | 2 = 42 and
        /// (6 &lt;&lt; 3) | 2 = 50 only when they differ from their default.
        /// </summary>
        private string _gameToken = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"gameToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string gameToken
        {
            get { return _gameToken; }
            set { _gameToken = value; }
        }

        private string _usr = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"usr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string usr
        {
            get { return _usr; }
            set { _usr = value; }
        }

        private int _errMsgId;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"errMsgId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int errMsgId
        {
            get { return _errMsgId; }
            set { _errMsgId = value; }
        }
        /// <summary>
        /// Keeps fields with numbers this reply does not declare, so they survive if the message is
        /// deserialized and then serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
